/*
 * Drives red player 2. A press sets the Pressed animator flag on both arms and the leg, sets
 * buttonPressed and plays the jump sound. It adds force only while onGroundLeft2 is true. Every
 * press schedules its own release. In the Single scene, Update runs an automatic loop: while now
 * is false it sets it and schedules a press. The press schedules a release, and the release clears
 * now, so a new cycle starts. Update also matches the mute to isSoundON every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RedRPlayer : MonoBehaviour
{
    private Rigidbody2D player;
    private AudioSource jumpSound;
    public Animator lArm, rArm, leg;
    public GameObject ball;
    bool newDir;
    bool now;

    // Use this for initialization
    void Start()
    {
        player = gameObject.GetComponent<Rigidbody2D>();
        jumpSound = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {

    }

    private void Update()
    {
        // now allows only one pending automatic cycle at a time.
        if (SceneManager.GetActiveScene().name.Equals("Single") && !now)
        {
            now = true;
            StartCoroutine(justDelay_OnePlayer_Start());
        }
        if (GlobalValues.isSoundON)
        {
            jumpSound.mute = false;
        }
        else
        {
            jumpSound.mute = true;
        }
    }

    public void onRedButton()
    {
        if (ball.transform.position.x > transform.position.x + 1.0f)
        {
            newDir = false;
        }
        else if (ball.transform.position.x < transform.position.x - 1.0f)
        {
            newDir = true;
        }

        lArm.SetBool("Pressed", true);
        rArm.SetBool("Pressed", true);
        leg.SetBool("Pressed", true);
        GlobalValues.buttonPressed = true;
        jumpSound.Play();

        if (GlobalValues.onGroundLeft2)
        {
            // The momentum change is (2, 10): a higher jump than red player 1's 7.5, with the same
            // sideways push.
            player.AddForce(Vector2.up * 10.0f, ForceMode2D.Impulse);
            player.AddForce(Vector2.right * 2.0f, ForceMode2D.Impulse);
        }

        // This runs for manual presses too, so even a held button is released automatically.
        StartCoroutine(justDelay_OnePlayer_End());
    }

    public void offRedButton()
    {
        lArm.SetBool("Pressed", false);
        rArm.SetBool("Pressed", false);
        leg.SetBool("Pressed", false);
        GlobalValues.buttonPressed = false;
        now = false;
    }

    IEnumerator justDelay_OnePlayer_Start()
    {
        // Time.deltaTime is read when the wait starts. At 60 fps that is about 0.0167, so 3× is
        // about 0.05 s and the release at 30× is about 0.5 s, both in scaled time.
        yield return new WaitForSeconds(3.0f * Time.deltaTime);
        onRedButton();
    }

    IEnumerator justDelay_OnePlayer_End()
    {
        yield return new WaitForSeconds(30.0f * Time.deltaTime);
        offRedButton();
    }
}
