using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Hides the inherited Object.name member.
    /// </summary>
    public string name = string.Empty;
    public int points;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
