using UnityEngine;

/// <summary>
/// Grows two spotlight cones each frame and snaps each back once it reaches its maximum, giving a
/// repeating pulse.
/// </summary>
public class LightBat : MonoBehaviour
{
    public int minWhite;
    public int maxWhite;
    public int maxRed;
    public Light white;
    public Light red;
    public float speedWhite;
    public float speedRed;
    // Use this for initialization
    void Start()
    {
        red.spotAngle = 10f;
        // Random offset so several lights start out of phase; the angle can begin above maxWhite
        // and reset on the first frame.
        white.spotAngle = minWhite + Random.Range(1, 100);
    }

    // Update is called once per frame
    void Update()
    {
        if (white.spotAngle < maxWhite)
        {
            white.spotAngle += speedWhite * Time.deltaTime;
        }
        if (white.spotAngle >= maxWhite)
        {
            white.spotAngle = minWhite;
        }
        if (red.spotAngle < maxRed)
        {
            red.spotAngle += speedRed * Time.deltaTime;
        }
        if (red.spotAngle >= maxRed)
        {
            // Red restarts from zero, white from minWhite.
            red.spotAngle = 0f;
        }
    }
}
