/*
 * Tracks which players touch this ground trigger. Each player is made of four named parts with
 * their own colliders, so a counter per player counts the parts inside the trigger. The matching
 * GlobalValues flag stays true while that count is above zero. Names starting with R set the Left
 * flags, names starting with G set the Right flags, and any other collider is ignored. The player
 * scripts read these flags to decide whether a press may jump.
 */
using UnityEngine;

public class GroundCollision : MonoBehaviour
{
    // Parts of each player touching the ground.
    int left1, left2, right1, right2;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name.Equals("RBody1") || collider.name.Equals("RFLeg1")|| collider.name.Equals("RLArm1") || collider.name.Equals("RRArm1"))
        {
            // Example: the body and then the leg enter, so the count goes 0→1→2. If the leg leaves
            // first, the count drops to 1 and the flag stays true.
            GlobalValues.onGroundLeft1 = ++left1 > 0;
        }
        else if (collider.name.Equals("RBody2") || collider.name.Equals("RFLeg2") || collider.name.Equals("RLArm2") || collider.name.Equals("RRArm2"))
        {
            GlobalValues.onGroundLeft2 = ++left2 > 0;
        }
        else if (collider.name.Equals("GBody1") || collider.name.Equals("GFLeg1") || collider.name.Equals("GRArm1") || collider.name.Equals("GLArm1"))
        {
            GlobalValues.onGroundRight1 = ++right1 > 0;
        }
        else if (collider.name.Equals("GBody2") || collider.name.Equals("GFLeg2") || collider.name.Equals("GRArm2") || collider.name.Equals("GLArm2"))
        {
            GlobalValues.onGroundRight2 = ++right2 > 0;
        }
    }

    /// <summary>
    /// The flag clears when the last part of that player leaves the ground.
    /// </summary>
    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name.Equals("RBody1") || collider.name.Equals("RFLeg1")|| collider.name.Equals("RLArm1") || collider.name.Equals("RRArm1"))
        {
            // Enter and exit must pair up for each part. The flag turns false only when the count
            // reaches zero.
            GlobalValues.onGroundLeft1 = --left1 > 0;
        }
        else if (collider.name.Equals("RBody2") || collider.name.Equals("RFLeg2") || collider.name.Equals("RLArm2") || collider.name.Equals("RRArm2"))
        {
            GlobalValues.onGroundLeft2 = --left2 > 0;
        }
        else if (collider.name.Equals("GBody1") || collider.name.Equals("GFLeg1") || collider.name.Equals("GRArm1") || collider.name.Equals("GLArm1"))
        {
            GlobalValues.onGroundRight1 = --right1 > 0;
        }
        else if (collider.name.Equals("GBody2") || collider.name.Equals("GFLeg2") || collider.name.Equals("GRArm2") || collider.name.Equals("GLArm2"))
        {
            GlobalValues.onGroundRight2 = --right2 > 0;
        }
    }
}
