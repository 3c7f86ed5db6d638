/*
 * When the object named Ball enters this trigger, shows a message colored by which end it crossed,
 * slows time and reloads the active scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class outOfBound : MonoBehaviour
{
    public GameObject outOfBoundObject;
    public Text outOfBoundText;

    // Start is called before the first frame update
    void Start()
    {
        outOfBoundObject.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.name.Equals("Ball"))
        {   
            if(this.gameObject.name.Equals("LeftEnd")){
                // Channel values are divided by 255 because Unity colors use the 0 to 1 range.
                outOfBoundText.color = new Color(245f/255f,70f/255f,57f/255f);
            }
            else if(this.gameObject.name.Equals("RightEnd")){
                outOfBoundText.color = new Color(0,195f/255f,139f/255f);
            }
            outOfBoundObject.SetActive(true);
            StartCoroutine(justDelay());
            
        
        }
    }
    IEnumerator justDelay(){
        Time.timeScale = 1f / 4f;
        // WaitForSeconds counts scaled time, so at a quarter time scale this quarter second lasts
        // about one real second.
        yield return new WaitForSeconds(1f /  4f);
         
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
