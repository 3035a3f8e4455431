// Does the Unity player's part (stand-in for the Unity player): loads scenes, calls each scene script's Start once
// and FixedUpdate once a frame at 50 frames a second, holds keys given on the command line, prints what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Stands in for the Unity player. Each frame it sets the keys held by the command-line holds and,
/// if a scene was asked for on the frame before, makes a fresh camera and holder for that scene's
/// script. It then calls the script's Start once and FixedUpdate every frame, and stops on quit,
/// Ctrl-C or the frame count. Unlike Unity, this loop calls no Update or LateUpdate and draws
/// nothing. Without a frame count it paces frames at 50 a second, matching Unity's default fixed
/// step of 0.02 s.
/// </summary>
public class Player
{
    public const string FirstScene = "S02Zentevik";
    public const int FramesPerSecond = 50;

    // Scene name (as Functions.GotoFrame loads it) -> the script the scene holds.
    public static readonly IReadOnlyDictionary<string, Type> Scenes = new Dictionary<string, Type>
    {
        { "S02Zentevik", typeof(ZentevikIntro) },
        { "S03Factory", typeof(FactoryIntro) },
        { "S04GameIntro", typeof(GameIntro) },
        { "S05MainMenu", typeof(MainMenu) },
        { "S06Initialize", typeof(Initialize) },
        { "S07IntroSequence", typeof(IntroSequence) },
        { "S08Map", typeof(Map) },
        { "S10_14MainGame", typeof(MainGame) },
        { "S15Treasure", typeof(Treasure) },
        { "S16StartDream", typeof(StartDream) },
        { "S17GameOver", typeof(GameOver) },
        { "S18GameWon", typeof(GameWon) },
        { "S19HighScore", typeof(HighScore) },
        { "S20Credits", typeof(Credits) },
        { "onExitFrame", typeof(onExitFrame) },
    };

    private struct KeyHold
    {
        public int Frame;
        public KeyCode Key;
        public int Length;
    }

    private static volatile bool stopRequested;

    public static int Main(string[] args)
    {
        string scene = FirstScene;
        int frames = -1;
        List<string> keys = new List<string>();
        try
        {
            for (int i = 0; i < args.Length; i += 1)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--scene":
                        scene = value ?? throw new ArgumentException("--scene needs a scene name");
                        i += 1;
                        break;
                    case "--frames":
                        if (value == null || !int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out frames))
                        {
                            throw new ArgumentException("--frames needs a number of frames");
                        }
                        i += 1;
                        break;
                    case "--key":
                        if (value == null)
                        {
                            throw new ArgumentException("--key needs FRAME:KEYCODE:LENGTH");
                        }
                        ParseKey(value);
                        keys.Add(value);
                        i += 1;
                        break;
                    default:
                        throw new ArgumentException("unknown argument: " + args[i]);
                }
            }
        }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            Console.Error.WriteLine("usage: Player [--scene NAME] [--frames N] [--key FRAME:KEYCODE:LENGTH]...");
            Console.Error.WriteLine("  without --frames it plays in real time until Application.Quit or Ctrl-C");
            return 2;
        }

        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            stopRequested = true;
        };
        bool paced = frames < 0;
        RunLoop(scene, frames, keys, paced);
        return Scenes.ContainsKey(scene) ? 0 : 1;
    }

    // Runs `frames` frames as fast as it can from `scene` (null: S02Zentevik), with keys as "FRAME:KEYCODE:LENGTH".
    // Resets the stand-in engine (not the game's own static state) and returns every line printed.
    public static IList<string> Run(string scene, int frames, IList<string> keys)
    {
        return RunLoop(scene ?? FirstScene, frames, keys ?? new List<string>(), false);
    }

    private static IList<string> RunLoop(string scene, int frames, IList<string> keys, bool paced)
    {
        List<KeyHold> holds = new List<KeyHold>();
        foreach (string key in keys)
        {
            holds.Add(ParseKey(key));
        }

        List<string> lines = new List<string>();
        Action<string> print = line =>
        {
            Console.WriteLine(line);
            lines.Add(line);
        };
        int frame = 0;
        stopRequested = false;
        PlayerHooks.Reset();
        Action<string> previousLog = PlayerHooks.Log;
        PlayerHooks.Log = line => print(string.Format("frame {0}: {1}", frame, line));
        try
        {
            if (!Scenes.ContainsKey(scene))
            {
                print(string.Format("no scene {0} in the scene table", scene));
                return lines;
            }

            string next = scene;
            MonoBehaviour script = null;
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            for (frame = 0; frames < 0 || frame < frames; frame += 1)
            {
                if (stopRequested)
                {
                    print(string.Format("frame {0}: stopped", frame));
                    break;
                }
                if (paced)
                {
                    long wait = frame * 1000L / FramesPerSecond - clock.ElapsedMilliseconds;
                    if (wait > 0)
                    {
                        Thread.Sleep((int)wait);
                    }
                }

                // Held keys come from the --key holds rather than from a device. For example, the
                // hold 10:Space:3 is down in frames 10, 11 and 12, and up from frame 13.
                PlayerHooks.SetKeys(HeldAt(holds, frame));
                if (next != null)
                {
                    script = LoadScene(next, frame, print);
                    next = null;
                    // The script gets Start on its load frame, just before its first FixedUpdate,
                    // and Unity likewise calls Start once, before the first update. Unity also
                    // calls Awake and OnEnable earlier, and this loop does not call either of them
                    // itself.
                    Call(script, "Start", frame, print);
                }
                Call(script, "FixedUpdate", frame, print);
                PlayerHooks.Tick();

                if (PlayerHooks.QuitRequested)
                {
                    print(string.Format("frame {0}: quit", frame));
                    frame += 1;
                    break;
                }
                string asked = PlayerHooks.TakePendingScene();
                if (asked != null)
                {
                    if (Scenes.ContainsKey(asked))
                    {
                        next = asked;
                    }
                    else
                    {
                        print(string.Format("frame {0}: no scene {1} in the scene table; {2} goes on",
                            frame, asked, SceneManager.GetActiveScene().name));
                    }
                }
            }

            print(string.Format("end after {0} frames in {1}", frame, SceneManager.GetActiveScene().name));
            foreach (GameObject g in PlayerHooks.Objects)
            {
                if (PlayerHooks.IsActiveInHierarchy(g))
                {
                    print(Describe(g));
                }
            }
        }
        finally
        {
            PlayerHooks.Log = previousLog;
        }
        return lines;
    }

    // Unloads the running scene, makes the Main Camera and the GameObject holding the scene's script.
    private static MonoBehaviour LoadScene(string scene, int frame, Action<string> print)
    {
        print(string.Format("frame {0}: load {1}", frame, scene));
        PlayerHooks.ClearObjects();
        PlayerHooks.SetActiveScene(scene);
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        GameObject holder = new GameObject(scene);
        try
        {
            return (MonoBehaviour)holder.AddComponent(Scenes[scene]);
        }
        catch (TargetInvocationException e)
        {
            print(string.Format("frame {0}: exception making {1}: {2}", frame, Scenes[scene].Name, e.InnerException));
            return null;
        }
    }

    // Calls a script's own Start or FixedUpdate; what it throws is printed and play goes on, as in Unity.
    private static void Call(MonoBehaviour script, string method, int frame, Action<string> print)
    {
        if (script == null)
        {
            return;
        }
        MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
            null, Type.EmptyTypes, null);
        if (info == null)
        {
            return;
        }
        try
        {
            info.Invoke(script, null);
        }
        catch (TargetInvocationException e)
        {
            print(string.Format("frame {0}: exception in {1}.{2}: {3}", frame, script.GetType().Name, method, e.InnerException));
        }
    }

    private static KeyHold ParseKey(string text)
    {
        string[] parts = text.Split(':');
        KeyHold hold = new KeyHold();
        KeyCode key;
        if (parts.Length != 3
            || !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out hold.Frame)
            || !Enum.TryParse(parts[1], true, out key) || !Enum.IsDefined(typeof(KeyCode), key)
            || !int.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out hold.Length))
        {
            throw new ArgumentException("not a key hold FRAME:KEYCODE:LENGTH: " + text);
        }
        hold.Key = key;
        return hold;
    }

    private static List<KeyCode> HeldAt(List<KeyHold> holds, int frame)
    {
        List<KeyCode> held = new List<KeyCode>();
        foreach (KeyHold hold in holds)
        {
            if (frame >= hold.Frame && frame < hold.Frame + hold.Length)
            {
                held.Add(hold.Key);
            }
        }
        return held;
    }

    private static string Describe(GameObject g)
    {
        Vector3 p = g.transform.position;
        string text = string.Format("object {0}: at ({1}, {2}, {3})", g.name, Number(p.x), Number(p.y), Number(p.z));
        SpriteRenderer renderer = g.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            Sprite sprite = renderer.sprite;
            string spriteText = sprite == null ? "none"
                : string.Format("{0} {1}x{2}", sprite.name, Number(sprite.rect.width), Number(sprite.rect.height));
            text += string.Format(", sprite {0}, order {1}, alpha {2}", spriteText, renderer.sortingOrder,
                Number(renderer.material.color.a));
        }
        return text;
    }

    private static string Number(float value)
    {
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }
}
