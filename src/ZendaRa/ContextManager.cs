using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// The stack of open contexts; the top one's view is the active one.
    /// </summary>
    public class ContextManager
    {
        public static ContextManager Instance
        {
            get { return Singleton<ContextManager>.Instance; }
        }

        private Stack<BaseContext> contextStack = new Stack<BaseContext>();

        /// <summary>
        /// Pauses the view on top, then enters the view of nextContext.
        /// </summary>
        public void Push(BaseContext nextContext)
        {
            if (contextStack.Count > 0)
            {
                BaseContext currContext = contextStack.Peek();
                UIManager.Instance.GetSingleView(currContext).OnPause(currContext);
            }

            contextStack.Push(nextContext);
            UIManager.Instance.GetSingleView(nextContext).OnEnter(nextContext);
        }

        /// <summary>
        /// Exits the view on top, then resumes the one under it.
        /// </summary>
        public void Pop()
        {
            BaseContext currContext = contextStack.Pop();
            UIManager.Instance.GetSingleView(currContext).OnExit(currContext);

            if (contextStack.Count > 0)
            {
                BaseContext lastContext = contextStack.Peek();
                UIManager.Instance.GetSingleView(lastContext).OnResume(lastContext);
            }
        }

        public BaseContext PeekOrNull()
        {
            return contextStack.Count > 0 ? contextStack.Peek() : null;
        }

        /// <summary>
        /// Drops every context without calling its view; UIManager.Init uses it on a new scene.
        /// </summary>
        public void Clear()
        {
            contextStack.Clear();
        }
    }
}
