namespace ZendaRa
{
    /// <summary>
    /// Counts currTime from 0 up to time, driven by CountTime. Runs count rounds, or without end
    /// when loop is set.
    /// </summary>
    public class TimerManager
    {
        public float currTime;
        private float time;
        private bool loop;
        private int count;
        private bool isCounting;

        public void StartCountTime(float time, bool loop, int count)
        {
            this.time = time;
            this.loop = loop;
            this.count = count;
            currTime = 0;
            isCounting = true;
        }

        /// <summary>
        /// Returns false while a round is still running, and true once it ends or when nothing
        /// is being counted.
        /// </summary>
        public bool CountTime(float deltaTime)
        {
            if (!isCounting)
            {
                return true;
            }

            currTime += deltaTime;
            if (currTime < time)
            {
                return false;
            }

            count--;
            if (loop || count > 0)
            {
                currTime = 0;
            }
            else
            {
                isCounting = false;
            }

            return true;
        }
    }
}
