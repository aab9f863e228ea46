using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// The project's logger; writes through Debug.
    /// </summary>
    public class Debugx
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
