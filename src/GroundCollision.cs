using UnityEngine;

/// <summary>
/// Keeps each player's grounded flag by matching body-part collider names. Renaming a part in a
/// scene stops that player jumping.
/// </summary>
public class GroundCollision : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collider)
    {
        // R parts set the Left flags and G parts set the Right flags. The suffix 1 or 2 picks the
        // player.
        if (collider.name.Equals("RBody1") || collider.name.Equals("RFLeg1")|| collider.name.Equals("RLArm1") || collider.name.Equals("RRArm1"))
        {
            GlobalValues.onGroundLeft1 = true;
        }
        else if (collider.name.Equals("RBody2") || collider.name.Equals("RFLeg2") || collider.name.Equals("RLArm2") || collider.name.Equals("RRArm2"))
        {
            GlobalValues.onGroundLeft2 = true;
        }
        else if (collider.name.Equals("GBody1") || collider.name.Equals("GFLeg1") || collider.name.Equals("GRArm1") || collider.name.Equals("GLArm1"))
        {
            GlobalValues.onGroundRight1 = true;
        }
        else if (collider.name.Equals("GBody2") || collider.name.Equals("GFLeg2") || collider.name.Equals("GRArm2") || collider.name.Equals("GLArm2"))
        {
            GlobalValues.onGroundRight2 = true;
        }
    }

    /// <summary>
    /// Any one part leaving clears the flag, even while another part of the same player still
    /// touches the ground.
    /// </summary>
    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name.Equals("RBody1") || collider.name.Equals("RFLeg1")|| collider.name.Equals("RLArm1") || collider.name.Equals("RRArm1"))
        {
            GlobalValues.onGroundLeft1 = false;
        }
        else if (collider.name.Equals("RBody2") || collider.name.Equals("RFLeg2") || collider.name.Equals("RLArm2") || collider.name.Equals("RRArm2"))
        {
            GlobalValues.onGroundLeft2 = false;
        }
        else if (collider.name.Equals("GBody1") || collider.name.Equals("GFLeg1") || collider.name.Equals("GRArm1") || collider.name.Equals("GLArm1"))
        {
            GlobalValues.onGroundRight1 = false;
        }
        else if (collider.name.Equals("GBody2") || collider.name.Equals("GFLeg2") || collider.name.Equals("GRArm2") || collider.name.Equals("GLArm2"))
        {
            GlobalValues.onGroundRight2 = false;
        }
    }
}
