// Stand-in for the Unity player loop: the host/test-only members (frames, keys, scenes, reset) and the frame order.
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
