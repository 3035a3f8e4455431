// Stand-in for Unity's UnityEngine: what the stand-in player (and tests) use to drive the engine; game code must not.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerHooks
    {
        // Receives every Debug.Log line, "warning: ..." for Debug.LogWarning and "play CLIPNAME" for
        // AudioSource.PlayOneShot. While it is null those lines go to the console.
        public static Action<string> Log;

        internal static void Report(string line)
        {
            Action<string> log = Log;
            if (log != null)
            {
                log(line);
            }
            else
            {
                Console.WriteLine(line);
            }
        }

        // Every GameObject made since the last ClearObjects, in the order they were made.
        public static IReadOnlyList<GameObject> Objects
        {
            get { return GameObject.registry; }
        }

        // Unloads the scene: forgets every GameObject.
        public static void ClearObjects()
        {
            GameObject.registry.Clear();
        }

        // The keys held this frame (GetKeyDown: held now, not the frame before).
        public static void SetKeys(IEnumerable<KeyCode> held)
        {
            Input.heldBefore = Input.held;
            Input.held = new HashSet<KeyCode>(held);
        }

        // Application.Quit was called.
        public static bool QuitRequested
        {
            get { return Application.quitRequested; }
        }

        // The scene last given to SceneManager.LoadScene and not yet taken (null if none); taking it clears it.
        public static string TakePendingScene()
        {
            string scene = SceneManager.pendingScene;
            SceneManager.pendingScene = null;
            return scene;
        }

        // What SceneManager.GetActiveScene().name returns.
        public static void SetActiveScene(string name)
        {
            SceneManager.activeScene = name;
        }

        // End of a frame: sounds move on by one frame (1/50 s).
        public static void Tick()
        {
            foreach (GameObject g in GameObject.registry)
            {
                foreach (Component c in g.components)
                {
                    AudioSource source = c as AudioSource;
                    if (source != null && source.framesLeft > 0)
                    {
                        source.framesLeft -= 1;
                    }
                }
            }
        }

        // Every clip this source was asked to play, in order.
        public static IReadOnlyList<AudioClip> Played(AudioSource source)
        {
            return source.played;
        }

        public static bool IsActiveInHierarchy(GameObject gameObject)
        {
            for (Transform t = gameObject.transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeSelf)
                {
                    return false;
                }
            }
            return true;
        }

        // Back to a fresh engine: no objects, no keys, no quit, no scene asked for or running, default times.
        // Log is left as it is.
        public static void Reset()
        {
            GameObject.registry.Clear();
            Input.held = new HashSet<KeyCode>();
            Input.heldBefore = new HashSet<KeyCode>();
            Application.quitRequested = false;
            Application.targetFrameRate = -1;
            Time.fixedDeltaTime = 0.02f;
            SceneManager.pendingScene = null;
            SceneManager.activeScene = "";
        }
    }
}
