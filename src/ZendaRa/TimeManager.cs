using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Game time: the frame's scaled seconds, a pause that freezes time, and the wall clock.
    /// </summary>
    public class TimeManager
    {
        public static TimeManager Instance
        {
            get { return Singleton<TimeManager>.Instance; }
        }

        /// <summary>
        /// This frame's scaled seconds, 0 while paused.
        /// </summary>
        public static float FrameTime
        {
            get { return Time.deltaTime; }
        }

        private float timeScaleBeforePause = 1;

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public int TimeStamp
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        /// <summary>
        /// Freezes time and remembers the scale to restore. Pausing again while frozen keeps the
        /// remembered scale.
        /// </summary>
        public void Pause()
        {
            if (Time.timeScale > 0)
            {
                timeScaleBeforePause = Time.timeScale;
                Time.timeScale = 0;
            }
        }

        /// <summary>
        /// Restores the scale from before the pause; does nothing while time runs.
        /// </summary>
        public void UnPause()
        {
            if (Time.timeScale == 0)
            {
                Time.timeScale = timeScaleBeforePause;
            }
        }
    }
}
