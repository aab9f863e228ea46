using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Keeps one view per prefab path under the scene's canvas.
    /// </summary>
    public class UIManager
    {
        public static UIManager Instance
        {
            get { return Singleton<UIManager>.Instance; }
        }

        private Transform canvas;
        private Dictionary<string, GameObject> viewDictionary = new Dictionary<string, GameObject>();

        /// <summary>
        /// Runs at the start of each scene: takes its "Canvas" and forgets the views and contexts
        /// of the scene before.
        /// </summary>
        public void Init()
        {
            canvas = GameObject.Find("Canvas").transform;
            viewDictionary.Clear();
            ContextManager.Instance.Clear();
        }

        /// <summary>
        /// Returns the context's view, first creating it from its prefab under the canvas when it
        /// does not exist yet or has been destroyed.
        /// </summary>
        public BaseView GetSingleView(BaseContext context)
        {
            string path = context.ViewType.Path;
            GameObject view;
            if (!viewDictionary.TryGetValue(path, out view) || view == null)
            {
                GameObject prefab = Resources.Load(path) as GameObject;
                view = Object.Instantiate(prefab);
                view.transform.SetParent(canvas, false);
                viewDictionary[path] = view;
                view.GetComponent<BaseView>().InitOnce(context);
            }

            return view.GetComponent<BaseView>();
        }
    }
}
