/*
 * Main menu controller. Start loads saved data and resets timeScale to 1, since Goal leaves
 * gameplay at 0.25. Using static guard flags, it creates the music and ad manager objects at most
 * once per run and keeps them across scene loads. Start also grows the menu objects to full scale.
 * Update quits on Escape and swaps the toggle icons to follow the sound and music flags. The
 * buttons flip those flags, scale panels in and out, open links, share a screenshot or load the
 * Single or Double scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainUI : MonoBehaviour {

    //Prefabs
    public GameObject musicManagerPrefab;
    public GameObject adManagerPrefab;

    public Image sound;
    public Image music;

    public Sprite[] Sound, Music;

    //Panels
    public GameObject AdsPanel, SettingPanel;

    //Objects
    public GameObject title, p1, p2, removeAds, share, setting;

    // Use this for initialization
    void Start () {

        //Load Config
        GlobalValues.LoadData();

        //InstantiateMusic
        if (!GlobalValues.isMusicPlaying && GlobalValues.isMusicON)
        {
            // The flag is static, so a return to the menu does not make a second music object. If
            // music is off at this Start, none is made until a later visit with music on.
            GlobalValues.isMusicPlaying = true;
            GameObject musicManager = Instantiate(musicManagerPrefab);
            DontDestroyOnLoad(musicManager);
            musicManager.name = "Music";
        }

        //InstantiateAds
        if (!GlobalValues.adsActive)
        {
            GlobalValues.adsActive = true;
            GameObject adManager = Instantiate(adManagerPrefab);
            DontDestroyOnLoad(adManager);
            // GameplayUI and Goal look this object up by the name AdManager, so the name must stay
            // the same.
            adManager.name = "AdManager";
        }

        //Scale Objects
        Time.timeScale = 1f;
        // Each object scales to Vector3.one over three seconds.
        iTween.ScaleTo(title, Vector3.one, 3.0f);
        iTween.ScaleTo(p1, Vector3.one, 3.0f);
        iTween.ScaleTo(p2, Vector3.one, 3.0f);
        iTween.ScaleTo(removeAds, Vector3.one, 3.0f);
        iTween.ScaleTo(share, Vector3.one, 3.0f);
        iTween.ScaleTo(setting, Vector3.one, 3.0f);
    }

    // Update is called once per frame
    void Update () {
        // On Android the back button arrives as Escape.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (GlobalValues.isMusicON)
        {
            // Index 0 is the on icon and 1 is the off icon, so each sprite array needs at least
            // two entries.
            music.sprite = Music[0];
        }
        else
        {
            music.sprite = Music[1];
        }

        if (GlobalValues.isSoundON)
        {
            sound.sprite = Sound[0];
        }
        else
        {
            sound.sprite = Sound[1];
        }
    }

    //Hide/Show Panels
    public void onCancel()
    {
        // Panels are hidden by scaling to zero rather than by deactivating them. onCancelSetting
        // and onBack do the same for SettingPanel.
        iTween.ScaleTo(AdsPanel, Vector3.zero, 0.5f);
    }

    public void onRemoveAds()
    {
        iTween.ScaleTo(AdsPanel, Vector3.one, 0.5f);
    }

    public void onCancelSetting()
    {
        iTween.ScaleTo(SettingPanel, Vector3.zero, 0.5f);
    }

    public void onSetting()
    {
        iTween.ScaleTo(SettingPanel, Vector3.one, 0.5f);
    }

    public void onSoundFX()
    {
        // The player scripts read isSoundON each frame to set their mute.
        if (GlobalValues.isSoundON)
        {
            GlobalValues.isSoundON = false;
        }
        else
        {
            GlobalValues.isSoundON = true;
        }
    }

    public void onMusic()
    {
        // Only the flag flips here; Update changes the icon on the next frame.
        if (GlobalValues.isMusicON)
        {
            GlobalValues.isMusicON = false;
        }
        else
        {
            GlobalValues.isMusicON = true;
        }
    }

    public void onBack()
    {
        iTween.ScaleTo(SettingPanel, Vector3.zero, 0.5f);
    }

    //Like Us Button
    public void likeUs()
    {
        Application.OpenURL(GlobalValues.likeLink);
    }
    //Rate Us Button
    public void rateUs()
    {
        // Opens the same link that is sent in the share message.
        Application.OpenURL(GlobalValues.shareLink);
    }
    //Share Button
    public void onShare()
    {
        string subject = "Let's have some fun while competing with your friends";
        string filePath = Application.persistentDataPath + "/ScreenShot.png";
        // On mobile, a relative name is saved under persistentDataPath, which filePath points to.
        Application.CaptureScreenshot("ScreenShot.png");
        // The screenshot is written at the end of the frame, so the intent is sent after that.
        StartCoroutine(SendWhenSaved());

        IEnumerator SendWhenSaved()
        {
            yield return new WaitForEndOfFrame();

            // Any exception from the JNI calls is logged, and the share stops there.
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
                // This replaces the earlier text/plain, so the intent is sent as image/png.
                intentObject.Call<AndroidJavaObject>("setType", "image/png");

                // Call activity for intent
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);

            }
            catch (System.Exception e) { Debug.LogException(e); }
        }
    }
    //One Player
    public void on1P()
    {
        // Goal and the red player scripts check for the scene name Single, so it must match.
        SceneManager.LoadScene("Single");
    }
    //Two Player
    public void on2P()
    {
        SceneManager.LoadScene("Double");
    }
}
