/*
 * Keeps one combined EventHandler per event name in a shared instance; AddListener and
 * RemoveListener edit that delegate, and PostNotification invokes it.
 */
using System;
using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// Named events: each name keeps its handlers, and PostNotification calls them in the order
    /// they were added.
    /// </summary>
    public class XJEventManager
    {
        public static XJEventManager Instance
        {
            get { return Singleton<XJEventManager>.Instance; }
        }

        private Dictionary<string, EventHandler> eventDictionary = new Dictionary<string, EventHandler>();

        public void AddListener(string eventName, EventHandler handler)
        {
            EventHandler handlers;
            // For an unknown name, handlers stays null, and null plus a handler gives just that
            // handler. Adding the same handler twice makes it run twice per post.
            eventDictionary.TryGetValue(eventName, out handlers);
            eventDictionary[eventName] = handlers + handler;
        }

        public void RemoveListener(string eventName, EventHandler handler)
        {
            EventHandler handlers;
            if (eventDictionary.TryGetValue(eventName, out handlers))
            {
                // Removing the last handler stores null under the name and keeps the key.
                eventDictionary[eventName] = handlers - handler;
            }
        }

        public void PostNotification(string eventName, object sender, EventArgs args = null)
        {
            EventHandler handlers;
            // The null check covers names whose handlers were all removed.
            if (eventDictionary.TryGetValue(eventName, out handlers) && handlers != null)
            {
                handlers(sender, args);
            }
        }
    }
}
