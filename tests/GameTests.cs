/*
 * The tests play the game through Program.Play's typed lines and then inspect the objects, statics
 * and printed output. The constructor resets every GlobalValues field the game reads, points saved
 * prefs and screenshots at a fresh temporary folder, and loads "MainMenu". Helpers capture what is
 * printed while lines play and look up components of active objects by name. Because Engine,
 * GlobalValues and Console.Out are static, state set by one test must be undone in the constructor
 * of the next.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the game at "MainMenu", as a player does, and drives it with the host's typed
/// lines. The statics are shared, so the tests of this one class run one at a time.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // These statics outlive a scene load and a test, so each test sets them back to a new
        // game's values before Start runs any script.
        GlobalValues.isMusicON = GlobalValues.isSoundON = true;
        GlobalValues.isMusicPlaying = GlobalValues.adsActive = GlobalValues.rewardedAdViewed = GlobalValues.buttonPressed = false;
        GlobalValues.onGroundLeft1 = GlobalValues.onGroundLeft2 = GlobalValues.onGroundRight1 = GlobalValues.onGroundRight2 = false;
        GlobalValues.redScore = GlobalValues.greenScore = GlobalValues.RemoveAds = 0;
        Advertisement.result = ShowResult.Finished;
        // A new folder per test means prefs saved by one test, such as RemoveAds, are never read
        // by another. PlayerPrefs rebuilds its file path from this field on every call.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Program.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines) Program.Play(line);
    }

    /// <summary>What the game prints while these lines are played.</summary>
    static string Printed(params string[] lines) => Printed(new StringWriter(), lines);

    /// <summary>
    /// Console.Out is restored in finally, so a throwing line cannot leave later tests printing
    /// into this writer.
    /// </summary>
    static string Printed(StringWriter printed, params string[] lines)
    {
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try { Play(lines); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>
    /// Throws NullReferenceException if the object is inactive or absent, since GameObject.Find
    /// returns null then.
    /// </summary>
    static T Part<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Vector3 Scale(string name) => GameObject.Find(name).transform.localScale;
    static Vector2 Velocity(string name) => Part<Rigidbody2D>(name).velocity;
    static bool Pressed(string part) => Part<Animator>(part).GetBool("Pressed");
    /// <summary>
    /// Counts inactive objects as well, but not prefabs, which are not in Engine.Objects.
    /// </summary>
    static int Count(string name) => Engine.Objects.Count(o => o.name == name);

    [Fact]
    public void MenuStartLoadsRemoveAdsZoomsInAndMakesTheManagersOnce()
    {
        // Saves RemoveAds as 1, then clears it in memory. Only a reload from prefs can bring back
        // the 1 that is asserted.
        GlobalValues.RemoveAds = 1;
        GlobalValues.SaveData();
        GlobalValues.RemoveAds = 0;
        // Going to a match and back loads MainMenu a second time. "wait 3" gives the zoom-ins 180
        // frames to finish, and the counts of one show the managers were not made again.
        Play("tap MainUI on2P", "tap GameplayUI onMainMenu", "wait 3");
        Assert.Equal(1, GlobalValues.RemoveAds);
        Assert.Equal(Vector3.one, Scale("Title"));
        Assert.Equal(Vector3.one, Scale("SettingButton"));
        Assert.Equal(1, Count("Music"));
        Assert.Equal(1, Count("AdManager"));
    }

    [Fact]
    public void SettingsPanelOpensAndCloses()
    {
        // "wait 0.5" is 30 frames plus one, enough for the panel's scaling to reach its end value.
        Play("tap MainUI onSetting", "wait 0.5");
        Assert.Equal(Vector3.one, Scale("SettingPanel"));
        Play("tap MainUI onCancelSetting", "wait 0.5");
        Assert.Equal(Vector3.zero, Scale("SettingPanel"));
        Play("tap MainUI onSetting", "wait 0.5", "tap MainUI onBack", "wait 0.5");
        Assert.Equal(Vector3.zero, Scale("SettingPanel"));
    }

    [Fact]
    public void SoundToggleSwapsItsIconAndMutesJumpSounds()
    {
        Play("tap MainUI onSoundFX");
        Assert.Equal("SoundOff", Part<Image>("SoundButton").sprite.name);
        // "wait 0.1" is 6 frames, so the match's scripts have run Start and applied the sound
        // setting before the mute checks.
        Play("tap MainUI on2P", "wait 0.1");
        Assert.True(Part<AudioSource>("RRPlayer").mute);
        Assert.True(Part<AudioSource>("GFPlayer").mute);
    }

    [Fact]
    public void MusicToggleSwapsItsIconAndMutesTheMusic()
    {
        Assert.False(Part<AudioSource>("Music").mute);
        Play("tap MainUI onMusic");
        Assert.Equal("MusicOff", Part<Image>("MusicButton").sprite.name);
        Assert.True(Part<AudioSource>("Music").mute);
    }

    [Fact]
    public void RemoveAdsPanelOpensAndCloses()
    {
        Play("tap MainUI onRemoveAds", "wait 0.5");
        Assert.Equal(Vector3.one, Scale("AdsPanel"));
        Play("tap MainUI onCancel", "wait 0.5");
        Assert.Equal(Vector3.zero, Scale("AdsPanel"));
    }

    [Fact]
    public void LikeAndRateOpenTheirLinks()
    {
        Assert.Equal($"OpenURL {GlobalValues.likeLink}\nOpenURL {GlobalValues.shareLink}\n",
            Printed("tap MainUI likeUs", "tap MainUI rateUs"));
    }

    [Fact]
    public void ShareFromTheMenuAndFromAMatchSendsTheScreenshotAndMessage()
    {
        // The expected text is the AndroidJavaObject stub's ToString: the intent's class name and
        // each call made on it, in order.
        string screenshot = Path.Combine(Application.persistentDataPath, "ScreenShot.png");
        string intent = "startActivity android.content.Intent [setAction(ACTION_SEND); putExtra(EXTRA_STREAM, android.net.Uri.parse(file://"
            + screenshot + ")); setType(text/plain); putExtra(EXTRA_TEXT, Let's have some fun while competing with your friends\n"
            + GlobalValues.shareLink + "); putExtra(EXTRA_SUBJECT, SUBJECT); setType(image/png)]\n";
        // A "(no screenshot)" prefix would mean startActivity ran before the screenshot file
        // existed. The expected text has none, so the file must be written first.
        Assert.Equal(intent, Printed(new ScreenshotWatch(), "tap MainUI onShare"));
        // Deleting the file makes the in-match share prove it writes its own screenshot.
        File.Delete(screenshot);
        Play("tap MainUI on1P");
        Assert.Equal(intent, Printed(new ScreenshotWatch(), "tap GameplayUI onShare"));
    }

    /// <summary>Marks each line printed while the screenshot is not on disk, as a share target would find it.</summary>
    class ScreenshotWatch : StringWriter
    {
        public override void WriteLine(string value) => base.WriteLine(
            (File.Exists(Path.Combine(Application.persistentDataPath, "ScreenShot.png")) ? "" : "(no screenshot) ") + value);
    }

    [Fact]
    public void OneAndTwoPlayerButtonsLoadTheirScenes()
    {
        Play("tap MainUI on1P");
        Assert.Equal("Single", SceneManager.GetActiveScene().name);
        Play("tap GameplayUI onMainMenu", "tap MainUI on2P");
        Assert.Equal("Double", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapeOnTheMenuQuits()
    {
        // The key is held only for the frame that follows the line, so the quit must happen in
        // that frame's Update.
        Play("key Escape");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void GreenPlayersJumpWhilePressedAndRelease()
    {
        // The Ground contacts mark each green player as standing before the taps. Part GBody1
        // belongs to GFPlayer and part GFLeg2 to GRPlayer.
        Play("tap MainUI on2P", "enter Ground GBody1", "enter Ground GFLeg2", "tap GFPlayer onGreenButton", "tap GRPlayer onGreenButton");
        // Rigidbody2D's mass is 1, so each impulse adds its full size to the velocity. The two
        // players end with different jump velocities.
        Assert.Equal(new Vector2(-2, 7.5f), Velocity("GFPlayer"));
        Assert.Equal(new Vector2(-2, 10), Velocity("GRPlayer"));
        Assert.True(Pressed("GLArm1") && Pressed("GRArm1") && Pressed("GFLeg1"));
        Assert.True(Part<AudioSource>("GFPlayer").isPlaying);
        Play("tap GFPlayer offGreenButton");
        Assert.False(Pressed("GLArm1") || Pressed("GRArm1") || Pressed("GFLeg1"));
        Assert.False(GlobalValues.buttonPressed);
    }

    [Fact]
    public void RedPressReleasesItselfAndOnlyTheComputerPressesInSingle()
    {
        // No red button is tapped and "wait 1" runs 61 frames, so nothing may press the red front
        // leg in "Double".
        Play("tap MainUI on2P", "enter Ground RRArm1", "enter Ground RLArm2", "wait 1");
        Assert.False(Pressed("RFLeg1") || Part<AudioSource>("RFPlayer").isPlaying);
        Play("tap RFPlayer onRedButton", "tap RRPlayer onRedButton");
        Assert.Equal(new Vector2(2, 7.5f), Velocity("RFPlayer"));
        Assert.Equal(new Vector2(2, 10), Velocity("RRPlayer"));
        Assert.True(Pressed("RFLeg1") && Pressed("RFLeg2"));
        // 36 frames later, both red presses must have been released without an "off" tap.
        Play("wait 0.6");
        Assert.False(Pressed("RFLeg1") || Pressed("RFLeg2"));

        Play("tap GameplayUI onMainMenu", "tap MainUI on1P");
        // Records one character per frame for 90 frames, "P" while RLArm2 is pressed. The
        // unanchored pattern needs a press, a release and a second press somewhere in the run.
        string frames = string.Concat(Enumerable.Range(0, 90).Select(_ => { Engine.Frame(); return Pressed("RLArm2") ? "P" : "-"; }));
        Assert.Matches("P+-+P+", frames);
    }

    [Fact]
    public void GroundContactGatesTheJump()
    {
        Play("tap MainUI on2P", "enter Ground RBody1");
        Assert.True(GlobalValues.onGroundLeft1);
        // A leg leaving the ground while the body still touches it keeps the flag set.
        Play("enter Ground RFLeg1", "exit Ground RFLeg1");
        Assert.True(GlobalValues.onGroundLeft1);
        Play("exit Ground RBody1", "tap RFPlayer onRedButton");
        Assert.False(GlobalValues.onGroundLeft1);
        // With no ground contact the tap gives no jump, though the leg still shows as pressed.
        Assert.Equal(new Vector2(0, 0), Velocity("RFPlayer"));
        Assert.True(Pressed("RFLeg1"));
    }

    [Fact]
    public void BallIsPushedUpOffTheGroundAndHardOffTheSides()
    {
        Play("tap MainUI on2P", "hit Ball Ground");
        Assert.Equal(new Vector2(0, 10), Velocity("Ball"));
        // No step ever changes a velocity, so the 60 is the combined result of the ground hit, the
        // stay and the side hit.
        Play("stay Ball Ground", "hit Ball RCollider");
        Assert.Equal(new Vector2(0, 60), Velocity("Ball"));
    }

    [Fact]
    public void BallIsKickedAwayFromAPlayerOnlyWhileAButtonIsPressed()
    {
        // Without a held button the contact leaves the ball still.
        Play("tap MainUI on2P", "hit Ball GRPlayer");
        Assert.Equal(new Vector2(0, 0), Velocity("Ball"));
        Play("tap GRPlayer onGreenButton", "hit Ball GRPlayer");
        Vector2 kick = Velocity("Ball");
        // GRPlayer is built at (6, 0) and the ball at (0, 2), so a kick away from the player has
        // negative x and positive y.
        Assert.True(kick.x < 0 && kick.y > 0, "away from GRPlayer, which stands right of the ball and below it");
    }

    [Fact]
    public void GoalCountsShowsTheBannerAndReloadsThenTheFifthEndsTheMatch()
    {
        // Entering the red-side collider scores for green.
        Play("tap MainUI on2P", "enter RGoalCollider Ball");
        Assert.Equal(1, GlobalValues.greenScore);
        Assert.True(GameObject.Find("GoalBanner").activeSelf);
        // "wait 1.1" is 66 frames, enough for the reload to print its scene line.
        Assert.Contains("Scene Double", Printed("wait 1.1"));
        Assert.Equal("1", Part<Text>("GreenScore").text);
        // The rebuilt banner is made active, so a null here means a script hid it after the
        // reload.
        Assert.Null(GameObject.Find("GoalBanner"));

        // Red starts at 4, so this goal makes 5 and ends the match. "wait 4" lets the end menu
        // finish zooming in and the play UI be hidden.
        GlobalValues.redScore = 4;
        Play("enter GGoalCollider Ball", "wait 4");
        Assert.Equal("Red Wins!!!", Part<Text>("WinStatus").text);
        Assert.Equal(Vector3.one, Scale("EndMenu"));
        Assert.Null(GameObject.Find("PlayUI"));
    }

    [Fact]
    public void NoCountPassesFiveAndSingleShowsWinOrLose()
    {
        GlobalValues.greenScore = 4;
        // Green already has 4, so the first goal wins the match. The second goal must leave the
        // count at 5.
        Play("tap MainUI on1P", "enter RGoalCollider Ball", "wait 2", "enter RGoalCollider Ball", "wait 1");
        Assert.Equal(5, GlobalValues.greenScore);
        Assert.Equal("You Win!!!", Part<Text>("WinStatus").text);
        // The retry button stays inactive after a win in "Single"; after a loss it is found.
        Assert.Null(GameObject.Find("RewardedAdButton"));

        GlobalValues.redScore = 4;
        Play("enter GGoalCollider Ball", "wait 2");
        Assert.Equal("You Lose!!!", Part<Text>("WinStatus").text);
        Assert.NotNull(GameObject.Find("RewardedAdButton"));
    }

    [Fact]
    public void OutOfBoundsShowsTheSidesColourAndReloads()
    {
        Play("tap MainUI on2P", "enter RightEnd Ball");
        // The text must take RightEnd's colour, components 0, 195/255 and 139/255, with alpha 1.
        Assert.Equal(new Color(0, 195f / 255, 139f / 255), Part<Text>("OutOfBound").color);
        Assert.Contains("Scene Double", Printed("wait 1.1"));
        Assert.Null(GameObject.Find("OutOfBound"));
    }

    [Fact]
    public void PauseAndResumeSwapThePanelAndThePlayUI()
    {
        // A null from Find means PlayUI was made inactive, not removed.
        Play("tap MainUI on2P", "tap GameplayUI onPause", "wait 1");
        Assert.Equal(Vector3.one, Scale("PausePanel"));
        Assert.Null(GameObject.Find("PlayUI"));
        Play("tap GameplayUI onResume", "wait 1");
        Assert.Equal(Vector3.zero, Scale("PausePanel"));
        Assert.NotNull(GameObject.Find("PlayUI"));
    }

    [Fact]
    public void RestartZeroesTheScoresAndReloads()
    {
        Play("tap MainUI on1P");
        GlobalValues.redScore = 3;
        GlobalValues.greenScore = 2;
        // The reload's "Scene Single" line is printed by the frame that Play runs after the tap.
        Assert.Contains("Scene Single", Printed("tap GameplayUI onRestart"));
        Assert.Equal(0, GlobalValues.redScore + GlobalValues.greenScore);
    }

    [Fact]
    public void MainMenuZeroesTheScoresAndShowsAnAd()
    {
        Play("tap MainUI on2P");
        GlobalValues.redScore = 3;
        // The ad is printed during the tap, and the scene line by the frame after it. Their order
        // proves the ad comes before the load.
        Assert.Equal("Ad shown: video\nScene MainMenu\n", Printed("tap GameplayUI onMainMenu"));
        Assert.Equal(0, GlobalValues.redScore);
    }

    [Fact]
    public void OneWatchedRewardedAdGivesExactlyOneRetry()
    {
        GlobalValues.redScore = 4;
        Play("tap MainUI on1P", "enter GGoalCollider Ball", "wait 4");
        Assert.Equal("You Lose!!!", Part<Text>("WinStatus").text);
        // The ad stub reports Finished at once, which sets GlobalValues.rewardedAdViewed. The Goal
        // then reloads "Single" with the scores as they were before the losing goal.
        Assert.Contains("Scene Single", Printed("tap GGoalCollider onRewardAd", "wait 1"));
        Assert.Equal(4, GlobalValues.redScore);
        Assert.Equal("4", Part<Text>("RedScore").text);
    }

    [Fact]
    public void NoFullScreenAdWhileAdsAreRemoved()
    {
        GlobalValues.RemoveAds = 1;
        // Empty output means neither an ad line nor a "no receiver" line was printed.
        Assert.Equal("", Printed("tap AdManager ShowFullScreenAd"));
    }

    [Fact]
    public void RetryFlagIsSetOnlyWhenTheRewardedAdFinished()
    {
        // A skipped ad must leave the retry flag unset; only a Finished result sets it.
        Advertisement.result = ShowResult.Skipped;
        Play("tap AdManager Show_Reward_Ads");
        Assert.False(GlobalValues.rewardedAdViewed);
        Advertisement.result = ShowResult.Finished;
        Play("tap AdManager Show_Reward_Ads");
        Assert.True(GlobalValues.rewardedAdViewed);
    }
}
