using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Root component of a view prefab. UIManager calls InitOnce once after creating the view;
    /// ContextManager calls the other four as contexts are pushed and popped.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        public virtual void InitOnce(BaseContext context)
        {
        }

        public virtual void OnEnter(BaseContext context)
        {
        }

        public virtual void OnExit(BaseContext context)
        {
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }
    }
}
