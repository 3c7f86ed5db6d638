// The start, doing Unity's part and no more: it builds the three scenes' objects (just those the
// scripts look up or bind; art is blank placeholders), loads "MainMenu", and turns each typed
// line into what a player or the physics engine would do, with one frame after each line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main only reads lines. Start builds the first scene, and Play turns each line into a message, a
/// contact, a key or a run of frames.
/// </summary>
public static class Program
{
    /// <summary>
    /// Lines are read until stdin ends or a script calls Application.Quit, which sets Engine.Quit.
    /// A quit therefore stops the loop before the next line is read.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null) Play(line);
    }

    /// <summary>Loads "MainMenu" afresh and runs its first frame.</summary>
    public static void Start()
    {
        // Engine.Load calls the builder registered under each scene's name. "Single" and "Double"
        // share Match, so both scenes get the same objects and only the active scene's name tells
        // them apart.
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["Single"] = Engine.Scenes["Double"] = Match;
        // Reset clears the objects, coroutines and nextScene left by an earlier Start, as happens
        // when each test calls Start. LoadScene must come after it, or the pending load would be
        // wiped.
        Engine.Reset();
        // LoadScene only records the name. The Frame below does the load, builds MainMenu's
        // objects and runs their scripts' Start, then Update in the same frame.
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    /// <summary>Does what one typed line says, then runs a frame.</summary>
    public static void Play(string line)
    {
        // Runs of spaces count as one. A blank line leaves words empty, so words[0] throws, and
        // the catch reports the line.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                // Calls the named method on every script of the object, as a UI button would. For
                // example, "tap MainUI on2P" calls MainUI.on2P. A method no script has only prints
                // a "no receiver" line.
                case "tap": Find(words[1]).SendMessage(words[2]); break;
                // The Collider2D is never added to the other object's components. Its gameObject
                // field is set so the receiving script can read which object touched it.
                case "enter": Find(words[1]).SendMessage("OnTriggerEnter2D", new Collider2D { gameObject = Find(words[2]) }); break;
                case "exit": Find(words[1]).SendMessage("OnTriggerExit2D", new Collider2D { gameObject = Find(words[2]) }); break;
                case "hit": Find(words[1]).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find(words[2]) }); break;
                case "stay": Find(words[1]).SendMessage("OnCollisionStay2D", new Collision2D { gameObject = Find(words[2]) }); break;
                // The key stays held only until the end of the frame that Play runs at the bottom,
                // so Update sees it exactly once.
                case "key": Engine.Keys.Add(Enum.Parse<KeyCode>(words[1])); break;
                // Counts frames, not game seconds, and truncates. For example, "wait 0.5" runs 30
                // frames and "wait 0.01" runs none, plus the frame after every line. If the time
                // scale is 0, these frames pass no game time.
                case "wait": for (int i = (int)(float.Parse(words[1]) * 60); i > 0; i--) Engine.Frame(); break;
                // Prints inactive objects too, but not prefabs, since those were taken out of
                // Engine.Objects.
                case "show": foreach (GameObject o in Engine.Objects) Console.WriteLine(o); break;
                default: Console.WriteLine("No such command: " + line); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"Cannot do \"{line}\": {e.Message}");
        }
        // A frame runs after every line, even one that failed or was not understood.
        Engine.Frame();
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so a hidden object counts as missing here. The
    /// exception is caught by Play and printed.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>
    /// The GameObject constructor adds the object to Engine.Objects, so whatever Make builds
    /// belongs to the scene being built. A scene load removes it unless it is kept.
    /// </summary>
    static GameObject Make(string name, float x, float y, float scale, params Component[] parts)
    {
        GameObject made = new GameObject(name, parts);
        made.transform.position = new Vector3(x, y, 0);
        made.transform.localScale = Vector3.one * scale;
        return made;
    }

    /// <summary>A panel or menu item, at scale zero until a script zooms it in.</summary>
    static GameObject Hidden(string name, params Component[] parts) => Make(name, 0, 0, 0, parts);

    /// <summary>
    /// Builds a one-component object at height 0 and returns the component, so it can be assigned
    /// straight to a script's field.
    /// </summary>
    static T On<T>(string name, T part, float x = 0) where T : Component
    {
        Make(name, x, 0, 1, part);
        return part;
    }

    /// <summary>An object kept out of the scene, for Instantiate to copy.</summary>
    static GameObject Prefab(string name, params Component[] parts)
    {
        // Removing the object from Engine.Objects hides it from Find and from frames, so its
        // scripts never start. Instantiate can still copy it.
        GameObject prefab = Make(name, 0, 0, 1, parts);
        Engine.Objects.Remove(prefab);
        return prefab;
    }

    /// <summary>
    /// Index 0 is the "On" sprite and index 1 the "Off" sprite. A toggled-off sound button is
    /// expected to show "SoundOff".
    /// </summary>
    static Sprite[] Art(string name) => new[] { new Sprite { name = name + "On" }, new Sprite { name = name + "Off" } };

    static void MainMenu()
    {
        On("MainUI", new MainUI
        {
            musicManagerPrefab = Prefab("Music", new AudioSource { isPlaying = true }, new musicManager()),
            adManagerPrefab = Prefab("AdManager", new Ads_Script()),
            sound = On("SoundButton", new Image()),
            music = On("MusicButton", new Image()),
            Sound = Art("Sound"),
            Music = Art("Music"),
            AdsPanel = Hidden("AdsPanel"),
            SettingPanel = Hidden("SettingPanel"),
            title = Hidden("Title"),
            p1 = Hidden("1P"),
            p2 = Hidden("2P"),
            removeAds = Hidden("RemoveAdsButton"),
            share = Hidden("ShareButton"),
            setting = Hidden("SettingButton"),
        });
    }

    /// <summary>"Single" and "Double": red on the left, green on the right.</summary>
    static void Match()
    {
        // The ball's Rigidbody2D is created here and passed to Make as a component. ballKicking
        // and the Ball object therefore share one body, so kicks change the ball's velocity.
        ballKicking kicking = new ballKicking { ballBody = new Rigidbody2D(), speed = 500 };
        GameObject ball = Make("Ball", 0, 2, 1, kicking.ballBody, kicking);
        Make("Ground", 0, -1, 1, new GroundCollision());
        // Makes a component-less body object, which exists only to be named in contact lines, and
        // three Animator objects at the same x. The callers rely on the returned order LArm, RArm,
        // FLeg for a[0], a[1], a[2].
        Animator[] parts(string side, int n, float x)
        {
            Make(side + "Body" + n, x, 0, 1);
            return new[] { "LArm", "RArm", "FLeg" }.Select(part => On(side + part + n, new Animator(), x)).ToArray();
        }
        GameObject player(string name, float x, MonoBehaviour script) => Make(name, x, 0, 1, new Rigidbody2D(), new AudioSource(), script);
        // Parts numbered 1 belong to the front player and parts numbered 2 to the rear player, on
        // each side.
        Animator[] a = parts("R", 1, -3);
        kicking.left1 = player("RFPlayer", -3, new RedFPlayer { lArm = a[0], rArm = a[1], leg = a[2], ball = ball });
        a = parts("R", 2, -6);
        kicking.left2 = player("RRPlayer", -6, new RedRPlayer { lArm = a[0], rArm = a[1], leg = a[2], ball = ball });
        a = parts("G", 1, 3);
        kicking.right1 = player("GFPlayer", 3, new GreenFPlayer { lArm = a[0], rArm = a[1], leg = a[2], ball = ball });
        a = parts("G", 2, 6);
        kicking.right2 = player("GRPlayer", 6, new GreenRPlayer { lArm = a[0], rArm = a[1], leg = a[2], ball = ball });
        // Side colliders and baskets carry no scripts; they exist so lines and scripts can name
        // them.
        Make("LCollider", -9, 0, 1);
        Make("RCollider", 9, 0, 1);
        kicking.leftBasket = Make("LBasket", -8, 2, 1);
        kicking.rightBasket = Make("RBasket", 8, 2, 1);

        GameObject playUI = Make("PlayUI", 0, 0, 1);
        On("GameplayUI", new GameplayUI { pausePanel = Hidden("PausePanel"), playUI = playUI });
        Text goalText = new Text { text = "Goal!!!" };
        GameObject banner = Make("GoalBanner", 0, 0, 1, goalText), endMenu = Hidden("EndMenu");
        GameObject retry = Make("RewardedAdButton", 0, 0, 1);
        // Starts inactive, so Find and frames ignore it until a script activates it.
        retry.SetActive(false);
        Text red = On("RedScore", new Text()), green = On("GreenScore", new Text()), win = On("WinStatus", new Text());
        // Each call makes a separate Goal script. Both goal colliders therefore run their own copy
        // but share one banner, set of score texts, end menu and retry button.
        Goal goal() => new Goal
        {
            GoalObject = banner, GoalText = goalText, redScoreText = red, greenScoreText = green,
            WinStatus = win, EndMenu = endMenu, playUI = playUI, rewardedAdGameObject = retry,
        };
        Make("GGoalCollider", 8, 0, 1, goal());
        Make("RGoalCollider", -8, 0, 1, goal());
        Text outText = new Text { text = "Out of Bounds!" };
        GameObject outBanner = Make("OutOfBound", 0, 0, 1, outText);
        // Both ends share one banner and text, so either end shows the same message object.
        Make("LeftEnd", -10, 0, 1, new outOfBound { outOfBoundObject = outBanner, outOfBoundText = outText });
        Make("RightEnd", 10, 0, 1, new outOfBound { outOfBoundObject = outBanner, outOfBoundText = outText });
    }
}
