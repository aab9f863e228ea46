// Stand-in for Unity's UnityEngine.UI.Button: a control that runs onClick when clicked.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>A clickable control. The host clicks an active, interactable one by invoking onClick.</summary>
    public class Button : Selectable
    {
        /// <summary>The event a click runs.</summary>
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
