using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// The game's start and the framework root, kept across scene loads. It loads the data the
    /// game reads once, and runs coroutines that must outlive the objects that start them.
    /// </summary>
    public class ZendaRaFramework : MonoBehaviour
    {
        public static ZendaRaFramework Instance;

        /// <summary>
        /// A second copy, brought by a later load of the first scene, removes itself.
        /// </summary>
        private void Awake()
        {
            if (Instance != null)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(gameObject);
            gameObject.AddComponent<GameData>().Init();
            Resources.Load<ZendaRaData>("ZendaRaData").Init();
            Resources.Load<StrategyGameData>("StrategyGameData").Init();
        }
    }
}
