// Stand-in for the Unity player loop: the host/test-only members (frames, keys, clicks, app and editor messages, scenes, reset) and the frame order.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Does the engine's part for a host or a test: runs frames, feeds keys, builds scenes.</summary>
    public static partial class EngineHost
    {
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static string pendingScene;
        internal static string activeScene = "";

        /// <summary>Raised each frame after FixedUpdate with the frame's scaled seconds (physics steps here).</summary>
        public static event Action<float> BeforeUpdate;

        /// <summary>Raised each frame after coroutines and Invoke timers with the frame's scaled seconds (tweens step here).</summary>
        public static event Action<float> AfterUpdate;

        /// <summary>Where Application.persistentDataPath points (saves and PlayerPrefs).</summary>
        public static string PersistentDataPath
        {
            set
            {
                Application.dataPath = value;
                PlayerPrefs.ClearCache();
            }
        }

        /// <summary>Every live scene GameObject, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> AllGameObjects => LiveObjects();

        /// <summary>Names a scene: SceneManager.LoadScene(name) destroys the old scene, then calls <paramref name="build"/>.</summary>
        public static void RegisterScene(string name, Action build) => sceneBuilders[name] = build;

        /// <summary>The key is down (and held) during the next frame only.</summary>
        public static void PressKey(KeyCode key) => Input.queued.Add(key);

        /// <summary>The left mouse button goes down and up at the screen point (pixels, y up) during the next frame.</summary>
        public static void ClickMouse(Vector2 position) => Input.queuedClick = position;

        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause to each running component.</summary>
        public static void PauseApplication(bool paused) => SendAll("OnApplicationPause", paused);

        /// <summary>The app quits: OnApplicationQuit to each running component.</summary>
        public static void QuitApplication() => SendAll("OnApplicationQuit", null);

        /// <summary>The editor's gizmo pass: OnDrawGizmos to each running component; returns what they drew, in world space.</summary>
        public static (List<(Color color, Vector3 from, Vector3 to)> lines, List<(Color color, Vector3 center, float radius)> spheres) DrawGizmos()
        {
            Gizmos.lines.Clear();
            Gizmos.spheres.Clear();
            SendAll("OnDrawGizmos", null);
            return (new List<(Color, Vector3, Vector3)>(Gizmos.lines), new List<(Color, Vector3, float)>(Gizmos.spheres));
        }

        static void SendAll(string message, object arg)
        {
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.components.ToArray())
                    if (IsRunning(c)) Send(c, message, arg);
        }

        /// <summary>A fresh run: destroys every object; forgets the registered scenes, timers, input, cached resources and prefs; time starts at 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in LiveObjects()) if (go.transformField.parentField == null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            sceneBuilders.Clear();
            pendingScene = null;
            activeScene = "";
            Time.timeD = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Clear();
            PlayerPrefs.ClearCache();
            Resources.ClearCache();
        }

        /// <summary>Runs one frame of <paramref name="dt"/> real seconds, in Unity's order.</summary>
        public static void Step(float dt)
        {
            LoadPendingScene();
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.timeD += Time.deltaTime;
            Input.NextFrame();

            RunPass(null);
            RunPass("FixedUpdate");
            BeforeUpdate?.Invoke(Time.deltaTime);
            RunPass("Update");
            RunCoroutines();
            RunInvokes();
            AfterUpdate?.Invoke(Time.deltaTime);
            RunPass("LateUpdate");
            RunPass("OnGUI");
            RunDestroys();
            LoadPendingScene();
        }

        /// <summary>Sends Start to each live, enabled component that has not had it, then the message (if any).</summary>
        static void RunPass(string message)
        {
            foreach (GameObject go in LiveObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!IsRunning(c)) continue;
                    if (!c.started)
                    {
                        c.started = true;
                        Send(c, "Start", null);
                        if (!IsRunning(c)) continue;
                    }
                    if (message != null) Send(c, message, null);
                }
            }
        }

        static bool IsRunning(Component c) => !c.destroyed && c.awoken && c.IsEnabled && c.gameObjectField.activeInHierarchy;

        /// <summary>SceneManager.LoadScene: as in Unity the load is not immediate; it happens at the end of the
        /// frame when asked during one, else at the start of the next frame.</summary>
        internal static void LoadScene(string name) => pendingScene = name;

        static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            if (!sceneBuilders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (GameObject go in LiveObjects())
                if (!go.destroyed && go.transformField.parentField == null && !go.keepOnLoad) DestroyNow(go);
            activeScene = name;
            build();
        }
    }
}
