/*
 * Tests drive the same Engine as the example, one scene at a time. Open resets the static state
 * the tests share (prefs, the sound record, and the live objects through Load) and runs one frame
 * so every Start has already run. Look sends a mouse message and reads the button's look back, and
 * Hover pins the plane so positions stay predictable. xUnit runs the tests of one class one at a
 * time, so no test sees another's objects or prefs mid-run.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Engine;

public class GameTests
{
    /// <summary>
    /// DeleteAll followed by one SetInt leaves exactly one known pref, so values saved by other
    /// tests or runs do not carry over.
    /// </summary>
    static void Open(string scene, string key = "SoundBoolean", int value = 0)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt(key, value);
        AudioSource.played.Clear();
        Load(scene);
        Frame();
    }

    /// <summary>
    /// Returns null for a missing or inactive object, since GameObject.Find skips inactive ones.
    /// </summary>
    static Transform Find(string name) => GameObject.Find(name)?.transform;

    static (float, float) Look(string name, string message)
    {
        Send(GameObject.Find(name), message);
        // Green channel and y scale, read right after the message and before any frame.
        return (GameObject.Find(name).GetComponent<SpriteRenderer>().color.g, Find(name).localScale.y);
    }

    static Rigidbody2D Hover(float x, float y)
    {
        var plane = GameObject.Find("Player").GetComponent<Rigidbody2D>();
        // With zero gravity and zero velocity, the engine's own physics no longer moves the plane;
        // its scripts still can.
        plane.gravityScale = 0;
        plane.velocity = default;
        plane.transform.position = new Vector2(x, y);
        return plane;
    }

    [Fact]
    public void PlayButtonOpensTheCloudThenLoadsTheGame()
    {
        Open("Menu");
        Assert.Equal((0.7f, 0.9f), Look("PlayButton", "OnMouseDown"));
        Assert.Equal((1f, 1f), Look("PlayButton", "OnMouseUp"));
        Frames(35);
        Assert.Equal(("GameScene", "PlayButton"), (scene, AudioSource.played[0]));
    }

    [Fact]
    public void SoundButtonTogglesAfterItsCooldownSavesAndSilencesTheMenu()
    {
        Open("Menu", "SoundBoolean", 1);
        Frames(8);
        Assert.Equal((0.7f, 0.9f), Look("SoundButton", "OnMouseUp"));
        Frame();
        Assert.Equal((1f, 1f), Look("SoundButton", "OnMouseUp"));
        Assert.Equal((1f, 1f), Look("SoundButton", "OnMouseUp"));
        // This reads the file rather than the prefs in memory, so it holds only if the button has
        // saved.
        Assert.Contains("SoundBoolean=0", File.ReadAllLines(PlayerPrefs.path));
        Frames(10);
        Look("SoundButton", "OnMouseUp");
        Look("PlayButton", "OnMouseUp");
        Look("MoreAppsButton", "OnMouseUp");
        Assert.Contains("SoundBoolean=1", File.ReadAllLines(PlayerPrefs.path));
        Assert.Equal(new[] { "SoundButton" }, AudioSource.played);
    }

    [Fact]
    public void MoreAppsOpensTheStorePage()
    {
        Open("Menu");
        Assert.Equal((0.7f, 0.9f), Look("MoreAppsButton", "OnMouseDown"));
        Assert.Equal((1f, 1f), Look("MoreAppsButton", "OnMouseUp"));
        Assert.Equal(("MoreAppsButton", "https://play.google.com/store/apps/developer?id=braveVio"), (AudioSource.played[0], Application.openedURLs[^1]));
    }

    [Fact]
    public void HighscoreShowsTheSavedScoreAndTheDKeyDeletesThePrefs()
    {
        Open("Menu", "Highscore", 7);
        Assert.Equal("HIGHSCORE 7", GameObject.Find("Highscore").GetComponent<GUIText>().text);
        Input.keysDown.Add(KeyCode.D);
        Frame();
        Assert.False(PlayerPrefs.HasKey("Highscore"));
    }

    [Fact]
    public void EachMenuStartMovesTheLandscapeOnAndTheGameShowsIt()
    {
        Open("Menu");
        foreach (var next in new[] { "Menu", "Menu", "GameScene" })
        {
            Load(next);
            Frame();
        }
        Assert.NotNull(Find("landscape1"));
        Assert.Null(Find("landscape2") ?? Find("landscape3"));
    }

    [Fact]
    public void ThePlaneLiftsDivesAndOpensTheGameOverCloudOnce()
    {
        Open("GameScene");
        var plane = GameObject.Find("Player").GetComponent<Rigidbody2D>();
        // The player starts at x -3.3, so reaching -3.27 after one frame means an x velocity of
        // 1.5 (1.5 × 0.02 = 0.03).
        Assert.Equal(-3.27, plane.transform.position.x, 2);
        Assert.Equal(7.8, plane.velocity.y, 2);
        Input.mouseButtonsDown.Add(0);
        Frame();
        Assert.Equal(-12.2, plane.velocity.y, 1);
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved } };
        Frame();
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Frame();
        Assert.Equal(-12.2, plane.velocity.y, 1);
        Frames(20);
        Assert.Equal(new[] { "Player", "Player", "cloudOpen" }, AudioSource.played);
    }

    [Fact]
    public void TilesSpawnTheirNextOnceAndCloudsSpawnAheadAndGoBehind()
    {
        Open("GameScene");
        var plane = Hover(-1.9f, 4).transform;
        Frames(100, () => Find("Cloud(Clone)") != null);
        Assert.InRange(Find("Cloud(Clone)").position.x - plane.position.x, 8.98f, 9);
        Find("Cloud").position = new Vector2(plane.position.x - 10.1f, 3);
        Frame();
        Assert.Null(Find("Cloud"));
        Assert.Equal((new Vector3(6, 0.28f, 0), new Vector3(6.9f, 0, 0)), (Find("Background(Clone)").position, Find("Waves(Clone)").position));
        Assert.Equal(4, Object.FindObjectsOfType<BackgroundController>().Length + Object.FindObjectsOfType<WavesController>().Length);
    }

    [Fact]
    public void RocketsFlyLeftSpawnAheadBounceThePlaneAndGo()
    {
        Open("GameScene");
        var plane = Hover(-3, 4);
        var rocket = Find("Rocket");
        // The rocket starts at 5.5, so 5.43 after one frame means an x velocity of -3.5.
        Assert.Equal(5.43, rocket.position.x, 2);
        Frames(75, () => Find("Rocket(Clone)") != null);
        Assert.Equal(plane.transform.position.x + 9, Find("Rocket(Clone)").position.x, 2);
        // Offsets of 0.5 and 0.6 are inside the bound of 1 that two 1 × 1 boxes have on each axis,
        // so the next frame reports a collision.
        rocket.position = plane.transform.position + new Vector3(-0.5f, -0.6f, 0);
        Frames(2);
        Assert.Equal((10f, -0.9f, "Rocket"), (plane.velocity.y, rocket.gameObject.GetComponent<Rigidbody2D>().velocity.y, AudioSource.played[0]));
        Find("Rocket(Clone)").position = new Vector2(plane.transform.position.x - 15.1f, 0);
        Frames(40);
        Assert.Null(Find("Rocket") ?? Find("Rocket(Clone)"));
    }

    [Fact]
    public void TheExplosionTriggerHidesThePlaneAndRemovesItsRocket()
    {
        Open("GameScene");
        var plane = Hover(-3, 0);
        var trigger = Find("ExplosionTrigger");
        // Before the frame moves anything, the trigger is at -1.5 - 0.9 = -2.4, which is 0.6 from
        // the plane's x of -3 and inside the 0.7 bound for boxes 1 and 0.4 wide, while the rocket
        // body, 1.5 away, stays outside its bound of 1.
        Find("Rocket").position = new Vector2(-1.5f, 0);
        Frame();
        Assert.Equal((false, null, true, trigger.position), (plane.gameObject.activeSelf, Find("Rocket"), cloud2.activeInHierarchy, Find("Explosion(Clone)").position));
        Assert.Equal(new[] { "Bang" }, AudioSource.played);
    }

    [Fact]
    public void ScoreFollowsThePlaneAndRaisesOnlyABeatenHighscore()
    {
        Open("GameScene", "Highscore", 5);
        var plane = Hover(0.7f, 4);
        Frame();
        Assert.Equal(("4", 5), (GameObject.Find("Score").GetComponent<GUIText>().text, PlayerPrefs.GetInt("Highscore")));
        plane.transform.position = new Vector2(3, 4);
        Frame();
        Assert.Equal(6, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void TheCameraLeadsThePlaneAndReturnsToTheMenu()
    {
        Open("GameScene");
        var plane = Hover(2, 4);
        Frame();
        plane.transform.position = new Vector2(-2, 4);
        Frame();
        Assert.Equal(3.53, Find("Main Camera").position.x, 2);
        // Activating cloud2's parent shows the game-over cloud directly, without a crash.
        cloud2.transform.parent.gameObject.SetActive(true);
        Frames(35);
        Assert.Equal("Menu", scene);
    }

    [Fact]
    public void SoundOffSilencesThePlaneTheRocketsAndTheClouds()
    {
        Open("GameScene", "SoundBoolean", 1);
        var plane = Hover(-3, -4.2f);
        Input.mouseButtonsDown.Add(0);
        Frame();
        // The same overlap as in the rocket test, mirrored to the plane's right.
        Find("Rocket").position = plane.transform.position + new Vector3(0.5f, -0.6f, 0);
        Frame();
        Assert.Equal((-2, false), (System.Math.Round(plane.velocity.y), plane.gameObject.activeSelf));
        Assert.Empty(AudioSource.played);
    }
}
