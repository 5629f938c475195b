/*
 * Drives one player through input names chosen by its tag. Each frame it sets the Rigidbody2D
 * velocity from the left stick, runs a cooldown-limited dash and a five-second sonar light, and
 * updates the score text. Score rises by collecting fruit or by dashing into another player.
 * Collisions read the other player's is_dashing and can_get_hit, and call that player's resetHit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class movement : MonoBehaviour
{
    public string myself;

    private Vector2 movementVector;
    private Rigidbody2D rigid;
    private float movementSpeed = 8;

    private string[] controls;

    private int cameraStart = 50;
    private int cameraEnd = 70;

    public Camera camera;

    private LightBat controldeluz;

    public int score;
    public Text textScore;

    private TrailRenderer trail;
    private bool is_dashing = false;
    public bool can_get_hit;
    public float dashSpeed = 2000;
    public float dashTime = 1;
    private float nextDash = 1.0f;
    private float dashCooldown = 2f;

    public AudioSource dash_sound;
    public AudioSource sonar_sound;
    public AudioSource fruit_sound;


    // Use this for initialization
    void Start()
    {
        can_get_hit = true;
        // Update indexes controls in the order A, B, stick X, stick Y, so Start must fill it
        // first.
        controls = gamePadButtonsFactory(gameObject.tag);
        trail = GetComponent<TrailRenderer>();
        rigid = GetComponent<Rigidbody2D>();
        controldeluz = GetComponent<LightBat>();
    }

    /// <summary>
    /// Any tag not listed falls back to the player-one input names.
    /// </summary>
    string[] gamePadButtonsFactory(string tag)
    {
        switch (tag)
        {
            case ("Pl02"):
                return new string[] { "PL02_A", "PL02_B", "PL02_LS_X", "PL02_LS_Y" };
            case ("Pl03"):
                return new string[] { "PL03_A", "PL03_B", "PL03_LS_X", "PL03_LS_Y" };
            case ("Pl04"):
                return new string[] { "PL04_A", "PL04_B", "PL04_LS_X", "PL04_LS_Y" };
            default:
                return new string[] { "PL01_A", "PL01_B", "PL01_LS_X", "PL01_LS_Y" };
        }
    }

    /// <summary>
    /// Five seconds after the sonar starts, this turns the red light off and swaps cameraStart and
    /// cameraEnd back.
    /// </summary>
    IEnumerator waitForDisable()
    {
        yield return new WaitForSeconds(5);      //How many seconds later disappears
        controldeluz.red.enabled = false;
        int temp = cameraEnd;
        cameraEnd = cameraStart;
        cameraStart = temp;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject.tag);
        // Destroy takes effect at the end of the frame, so the fruit component can still be read
        // on the next line.
        if (collision.gameObject.tag.Equals("fruit"))
        {
            fruit_sound.Play();
            Destroy(collision.gameObject);
            score += collision.gameObject.GetComponent<fruit>().value;
        }

        // myself must hold this object's own tag, or a player could match itself.
        if (collision.gameObject.tag.Contains("Pl") && !collision.gameObject.tag.Equals(myself))
        {
            movement player = collision.gameObject.GetComponent<movement>();
            // A hit needs this player dashing, and the other player hittable and not dashing.
            // Example: victim 3, attacker 1 becomes 2 and 2. The victim then stays immune for 2.5
            // seconds.
            if (is_dashing && player.can_get_hit && !player.is_dashing)
            {
                if (player.score > 0)
                {
                    player.score -= 1;
                    this.score += 1;
                }
                player.can_get_hit = false;
                player.Invoke("resetHit", 2.5f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        textScore.text = score.ToString();
        // The sonar can't restart while the red light is still on.
        if (Input.GetButtonDown(controls[1]) && controldeluz.red.enabled == false)
        {
            sonar_sound.Play();
            controldeluz.red.enabled = true;
            int temp = cameraEnd;
            cameraEnd = cameraStart;
            cameraStart = temp;
            StartCoroutine(waitForDisable());
        }
        //dash
        if (Input.GetButton(controls[0]) && Time.time > nextDash)
        {
            dash_sound.Play();
            is_dashing = true;
            nextDash = Time.time + dashCooldown;
        }

        // Each dashing frame schedules another DashReset. The first one fires dashTime seconds
        // after the dash began and ends it.
        if (is_dashing)
        {
            Dash();
            Invoke("DashReset", dashTime);
        }

        // Velocity is overwritten every frame. Full stick deflection gives 8 × 3 = 24 units per
        // second on that axis, and the Y input is negated.
        movementVector.x = Input.GetAxis(controls[2]) * movementSpeed;
        movementVector.y = Input.GetAxis(controls[3]) * -movementSpeed;
        rigid.velocity = movementVector * 3;

    }

    /// <summary>
    /// Pushes along the current stick direction, scaled by dashSpeed, with a green trail.
    /// </summary>
    void Dash()
    {
        trail.startColor = new Color(0, 1, 0);
        trail.endColor = new Color(0, 1, 0);
        rigid.AddForce(new Vector2(Input.GetAxis(controls[2]) * dashSpeed, Input.GetAxis(controls[3]) * -dashSpeed));
    }

    /// <summary>
    /// Returns the trail to white.
    /// </summary>
    void DashReset()
    {
        is_dashing = false;
        trail.startColor = new Color(1, 1, 1);
        trail.endColor = new Color(1, 1, 1);
    }

    /// <summary>
    /// Called through Invoke by the attacking player after a hit.
    /// </summary>
    public void resetHit() {
        can_get_hit = true;
    }
}
