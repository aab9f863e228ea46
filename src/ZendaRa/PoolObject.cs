using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A component that ResourceManager can pool. InitOnce runs once, when the pooled object is
    /// created.
    /// </summary>
    public class PoolObject : MonoBehaviour
    {
        /// <summary>
        /// The pool this object goes back to; set by ResourceManager.
        /// </summary>
        internal string poolPath;

        public virtual void InitOnce()
        {
        }
    }
}
