using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Pause, resume, restart and share controls for a match scene. It relies on the persistent
/// "AdManager" object that MainUI creates.
/// </summary>
public class GameplayUI : MonoBehaviour {

    //Panels
    public GameObject pausePanel;
    public GameObject playUI;

    //Ad
    Ads_Script ads;

    // Use this for initialization
    void Start () {
        //Instantiate Ad File
        ads = GameObject.Find("AdManager").GetComponent<Ads_Script>();

        playUI.SetActive(true);
        // Goal slows time to 0.25 before reloading, and Time.timeScale carries across scene loads,
        // so it is reset here.
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update () {
       
    }

    public void onShare()
    {
        string subject = "Let's have some fun while competing with your friends";
        string filePath = Application.persistentDataPath + "/ScreenShot.png";
        // On device a relative name is saved under persistentDataPath, which matches filePath.
        Application.CaptureScreenshot("ScreenShot.png");
        // The screenshot is written at the end of the frame, so the intent is sent after that.
        StartCoroutine(SendWhenSaved());

        IEnumerator SendWhenSaved()
        {
            yield return new WaitForEndOfFrame();

            // Every JNI call sits inside the catch, so any failure is logged and the share goes
            // no further.
            try
            {
                // Create vars for intent and text message to share
                string sharemessage = GlobalValues.shareLink;
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                AndroidJavaObject uriFile = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + filePath);

                // Add file and message to intent
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriFile);
                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), subject + "\n" + sharemessage);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
                // setType replaces the earlier "text/plain", so the intent goes out as image/png.
                intentObject.Call<AndroidJavaObject>("setType", "image/png");

                // Call activity for intent
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);

            }
            catch (System.Exception e) { Debug.LogException(e); }
        }
    }

    public void onPause()
    {
        playUI.SetActive(false);
        // Only the UI changes here. Time.timeScale is left as it is.
        iTween.ScaleTo(pausePanel, Vector3.one, 1f);
    }

    public void onResume()
    {
        playUI.SetActive(true);
        iTween.ScaleTo(pausePanel, Vector3.zero, 1f);
    }

    public void onRestart()
    {
        //Reset Values and Reload Scene
        GlobalValues.redScore = 0;
        // Scores are static and outlive scene loads, so they are zeroed before the reload.
        GlobalValues.greenScore = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void onMainMenu()
    {
        GlobalValues.redScore = 0;
        GlobalValues.greenScore = 0;
        // AdManager survives the scene load through DontDestroyOnLoad.
        ads.ShowFullScreenAd();
        SceneManager.LoadScene("MainMenu");
    }
}
