// Plays Unity's part for Angry Plane: builds its two scenes and runs their frames in one scripted session.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// Prints the step with every sound recorded since the previous call, then empties the record, so
// each printed line lists only its own step's sounds.
void Say(string what)
{
    Console.WriteLine($"{what}; heard [{string.Join(", ", AudioSource.played)}]");
    AudioSource.played.Clear();
}

// Delivers the message to the named button's behaviours, then reports the green channel of its
// sprite color and its x scale as they stand right after, before any frame runs.
string Send(string name, string message)
{
    var button = GameObject.Find(name);
    Engine.Send(button, message);
    return $"{name} {message}: color {button.GetComponent<SpriteRenderer>().color.g}, scale {button.transform.localScale.x}";
}

// Runs a frame first so that newly loaded menu behaviours get their Start call before the
// highscore text and the landscape counter are read.
void Menu()
{
    Engine.Frame();
    Console.WriteLine($"Menu: {GameObject.Find("Highscore").GetComponent<GUIText>().text}, numberLandscape {PlayerPrefs.GetInt("numberLandscape")}");
}

Engine.Load("Menu");
Menu();
Console.Write("Inside the cooldown: ");
// Three presses ten frames apart, each printing the button's look and the saved flag right after
// the press.
for (int i = 0; i < 3; i++)
{
    Say($"{Send("SoundButton", "OnMouseUp")}, SoundBoolean {PlayerPrefs.GetInt("SoundBoolean")}");
    Engine.Frames(10);
}
Say($"{Send("MoreAppsButton", "OnMouseUp")}, opened {Application.openedURLs[^1]}");
Say(Send("PlayButton", "OnMouseDown"));
Say(Send("PlayButton", "OnMouseUp"));

// Runs frames until the scene name changes. Frame loads a requested scene at its very end, so the
// count includes the frame that made the request, and the extra frame below lets the new scene's
// behaviours run Start.
var frames = Engine.Frames(1000, () => Engine.scene == "GameScene");
Engine.Frame();
// Find skips inactive objects, so this lists only the landscape children left active.
Console.WriteLine($"GameScene {frames} frames later, showing landscape {string.Join(", ", new[] { 1, 2, 3 }.Where(n => GameObject.Find("landscape" + n) != null))}");
var plane = GameObject.Find("Player");
var body = plane.GetComponent<Rigidbody2D>();
// AudioSource.played is empty after the last Say, so this waits at most 1000 frames for the first
// sound of the game scene.
Say($"Lands on a rocket {Engine.Frames(1000, () => AudioSource.played.Any())} frames later: velocity {body.velocity.y:0.0}");
// Input lists are cleared at the end of every frame, so each press set here lasts exactly one
// frame.
Input.mouseButtonsDown.Add(0);
Engine.Frame();
Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
Engine.Frame();
Say($"Dives by click and by touch: velocity {body.velocity.y:0.0}");
Say($"{Engine.Frames(1000, () => AudioSource.played.Any())} frames later: y {plane.transform.position.y:0.0}, game-over cloud {Engine.cloud2.activeInHierarchy}");
// Instantiate names copies with a "(Clone)" suffix, so the last figure counts the objects spawned
// during play.
Console.WriteLine($"Score {GameObject.Find("Score").GetComponent<GUIText>().text}, Highscore {PlayerPrefs.GetInt("Highscore")}, camera {GameObject.Find("Main Camera").transform.position.x - plane.transform.position.x:0.0} ahead; {Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name.EndsWith("(Clone)"))} spawned");
Console.WriteLine($"Menu {Engine.Frames(1000, () => Engine.scene == "Menu")} frames later");
Menu();
// Writes the prefs file, so the next run starts from this run's highscore and settings.
PlayerPrefs.Save();

/// <summary>
/// Stands in for Unity's player loop. Load builds a scene in code, Frame runs one fixed 0.02 s step
/// of Start, Update, simple gravity, box contacts and any pending scene change, and Send delivers a
/// message to scripts. Load must run before the first Frame, because Frame reads cloud2.
/// </summary>
public static class Engine
{
    public static string scene;
    /// <summary>
    /// The inner game-over cloud of the current scene, set by CloudOpen; Frame grows it while it is
    /// shown.
    /// </summary>
    public static GameObject cloud2;
    /// <summary>
    /// Behaviours that have had Start. The set only grows, and destroyed behaviours are never found
    /// again.
    /// </summary>
    static readonly HashSet<MonoBehaviour> started = new();
    /// <summary>
    /// Ordered collider pairs that overlapped at their last check; an enter message goes out only
    /// when a pair is newly added.
    /// </summary>
    static readonly HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Load(string name)
    {
        // Passing true also destroys inactive objects such as the hidden cloud. Destroy removes
        // objects at once, and the loop walks an array taken before any removal.
        foreach (var transform in Object.FindObjectsOfType<Transform>(true))
        {
            Object.Destroy(transform.gameObject);
        }
        // Clears the pending request, so the check at the end of Frame does not load this scene
        // again on the next frame.
        SceneManager.sceneToLoad = null;
        scene = name;
        if (name == "Menu")
        {
            BuildMenu();
        }
        else
        {
            BuildGameScene();
        }
    }

    public static void Send(GameObject gameObject, string message, params object[] args)
    {
        foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
        {
            Call(behaviour, message, args);
        }
    }

    /// <summary>
    /// Only non-public instance methods are looked up, and a behaviour without the method is
    /// skipped by the null-conditional call; a public method of that name would not be found.
    /// </summary>
    static void Call(MonoBehaviour behaviour, string message, object[] args = null)
        => behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, args);

    /// <summary>
    /// The stop test runs before each frame, so a condition already true returns 0 and one never
    /// met returns most; with no test, Frames(10) runs 10 frames.
    /// </summary>
    public static int Frames(int most, Func<bool> done = null)
    {
        int frames = 0;
        for (; frames < most && done?.Invoke() != true; frames++)
        {
            Frame();
        }
        return frames;
    }

    public static void Frame()
    {
        Time.deltaTime = 0.02f;
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        // FindObjectsOfType skips inactive objects, so Start runs in the first frame a behaviour
        // is found active; started.Add is true only once per behaviour.
        foreach (var behaviour in behaviours.Where(started.Add).ToList())
        {
            Call(behaviour, "Start");
        }
        // Active state is checked again because a Start may have deactivated objects. Objects
        // created during this frame are not in the snapshot and first run next frame.
        foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
        {
            Call(behaviour, "Update");
        }
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            // With gravityScale 1, each frame takes 9.81 × 0.02 = 0.1962 off the vertical velocity
            // before the position moves by velocity × 0.02; a gravityScale of 0 lets the body
            // glide at its set velocity.
            body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
            body.transform.position += body.velocity * Time.deltaTime;
        }
        var colliders = Object.FindObjectsOfType<Collider2D>();
        // Each unordered pair is checked once, in the order the objects were created.
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Contact(colliders[i], colliders[j]);
            }
        }
        if (cloud2.activeInHierarchy)
        {
            // Adds 0.1 per frame up to a cap of 4.1, so from a scale of 1 it reaches the cap after
            // 31 frames.
            var scale = Math.Min(cloud2.transform.localScale.x + 0.1f, 4.1f);
            cloud2.transform.localScale = new Vector3(scale, scale, scale);
        }
        // Pressed buttons, keys and touches last a single frame.
        Input.mouseButtonsDown.Clear();
        Input.keysDown.Clear();
        Input.touches = new Touch[0];
        // Scene changes requested during the frame happen only here, after everything else, so the
        // whole frame runs in the old scene.
        if (SceneManager.sceneToLoad != null)
        {
            Load(SceneManager.sceneToLoad);
        }
    }

    static void Contact(Collider2D a, Collider2D b)
    {
        var distance = a.transform.position - b.transform.position;
        // Colliders are axis-aligned boxes of their size around the transform's position, ignoring
        // scale. They overlap when both center gaps are under half the summed sizes, e.g. a 1×1
        // and a 0.4×0.2 box touch while |dx| < 0.7 and |dy| < 0.6.
        if (Math.Abs(distance.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(distance.y) >= (a.size.y + b.size.y) / 2)
        {
            touching.Remove((a, b));
        }
        else if (touching.Add((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
        {
            // A pair that starts overlapping while either object is inactive is still recorded, so
            // no enter message follows if that object becomes active while the pair still
            // overlaps. If either collider is a trigger, both sides get OnTriggerEnter2D with the
            // other collider; otherwise both get OnCollisionEnter2D with a Collision2D naming the
            // other object.
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                Send(self.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
            }
        }
    }

    static GameObject Create(string name, float x, float y, params Type[] components)
    {
        var gameObject = new GameObject(name, components);
        gameObject.transform.position = new Vector2(x, y);
        return gameObject;
    }

    /// <summary>
    /// The child keeps a zero local position, so it sits at its parent's position and moves with
    /// it.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// cloud2 is itself active but hidden under its inactive parent, so it shows only once
    /// something activates cloudOpen.
    /// </summary>
    static GameObject CloudOpen()
    {
        var cloudOpen = Create("cloudOpen", 0, 0, typeof(AudioSource));
        cloud2 = Child(cloudOpen, "cloud2");
        cloudOpen.SetActive(false);
        return cloudOpen;
    }

    static void Cloud(Transform player, bool menuScene)
    {
        var cloud = Create("Cloud", 3, 3);
        // Zero gravity keeps the cloud from falling; it has no collider.
        cloud.AddComponent<Rigidbody2D>().gravityScale = 0;
        cloud.AddComponent<CloudController>().player = player;
        cloud.GetComponent<CloudController>().menuScene = menuScene;
    }

    static void BuildMenu()
    {
        // Fields set here take the place of references the scripts expect to be wired up
        // beforehand.
        var play = Create("PlayButton", 0, 0, typeof(SpriteRenderer), typeof(AudioSource)).AddComponent<PlayButton>();
        play.cloudOpen = CloudOpen();
        play.cloud2 = cloud2;
        Create("SoundButton", 2, -2, typeof(SpriteRenderer), typeof(AudioSource), typeof(SoundButton));
        Create("MoreAppsButton", -2, -2, typeof(SpriteRenderer), typeof(AudioSource), typeof(MoreAPSButton));
        Create("Highscore", 0, 3, typeof(GUIText), typeof(HighscoreController));
        Cloud(Create("Main Camera", 0, 0, typeof(BackgroundSelection)).transform, true);
    }

    static void BuildGameScene()
    {
        var cloudOpen = CloudOpen();
        var player = Create("Player", -3.3f, 0, typeof(Rigidbody2D), typeof(Collider2D), typeof(AudioSource));
        player.AddComponent<PlayerController>().cloudOpen = cloudOpen;
        var camera = Create("Main Camera", -1.8f, 0).AddComponent<FollowPlayer>();
        camera.player = player.transform;
        camera.cloud2 = cloud2;
        Create("Score", 0, 4, typeof(GUIText)).AddComponent<ScoreController>().player = player;
        var background = Create("Background", 0, 0.28f).AddComponent<BackgroundController>();
        background.player = player.transform;
        background.landscape1 = Child(background.gameObject, "landscape1");
        background.landscape2 = Child(background.gameObject, "landscape2");
        background.landscape3 = Child(background.gameObject, "landscape3");
        Create("Waves", 0, 0).AddComponent<WavesController>().player = player.transform;
        Cloud(player.transform, false);
        // The rocket floats with zero gravity. Its child trigger sits 0.9 to its left, at x 4.6,
        // as a 0.4 × 0.2 box, smaller than the default 1 × 1 box of the rocket and the plane.
        var rocket = Create("Rocket", 5.5f, -1.5f, typeof(AudioSource));
        rocket.AddComponent<Rigidbody2D>().gravityScale = 0;
        rocket.AddComponent<Collider2D>();
        rocket.AddComponent<RocketController>().player = player.transform;
        var trigger = Child(rocket, "ExplosionTrigger");
        trigger.transform.localPosition = new Vector2(-0.9f, 0);
        var collider = trigger.AddComponent<Collider2D>();
        collider.size = new Vector2(0.4f, 0.2f);
        collider.isTrigger = true;
        var explosion = trigger.AddComponent<ExplosionTrigger>();
        // The explosion template starts at x -100.
        explosion.explosion = Create("Explosion", -100, 0);
        explosion.bangObject = Create("Bang", 0, 0, typeof(AudioSource));
        explosion.cloudOpen = cloudOpen;
    }
}
