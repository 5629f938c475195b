using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only caches the Button on start; no per-frame behaviour.
/// </summary>
public class FadeOut : MonoBehaviour
{

    Button oButton;
    // Use this for initialization
    void Start()
    {
        oButton = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
