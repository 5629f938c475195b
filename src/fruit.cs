using UnityEngine;

/// <summary>
/// Points added to a player's score when collected.
/// </summary>
public class fruit : MonoBehaviour
{
    public int value;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
