/*
 * Handles the on-screen button for green player 1. A press sets the Pressed animator flag on both
 * arms and the leg, sets the shared buttonPressed flag and plays the jump sound. It adds force
 * only while GroundCollision reports onGroundRight1. Release clears those flags, and Update
 * matches the sound's mute to isSoundON every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GreenFPlayer : MonoBehaviour
{
    private Rigidbody2D player;
    private AudioSource jumpSound;
    public Animator lArm, rArm, leg;
    public GameObject ball;
    bool newDir;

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
        if (GlobalValues.isSoundON)
        {
            jumpSound.mute = false;
        }
        else
        {
            jumpSound.mute = true;
        }
    }

    public void onGreenButton()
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

        // A press in the air still animates and plays the sound but adds no force.
        if (GlobalValues.onGroundRight1)
        {
            // The two impulses combine into a momentum change of (-2, 7.5): a jump up and to the
            // left.
            player.AddForce(Vector2.up * 7.5f, ForceMode2D.Impulse);
            player.AddForce(Vector2.left * 2.0f, ForceMode2D.Impulse);
        }

    }

    public void offGreenButton()
    {
        lArm.SetBool("Pressed", false);
        rArm.SetBool("Pressed", false);
        leg.SetBool("Pressed", false);
        GlobalValues.buttonPressed = false;
    }
}
