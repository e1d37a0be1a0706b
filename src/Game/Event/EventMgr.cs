using System;
using System.Collections.Generic;

namespace Game.Event
{
    /// <summary>
    /// Handlers registered by EventID; Trigger sends an event to every handler registered for it.
    /// </summary>
    public class EventMgr : SingletonObject<EventMgr>
    {
        private readonly Dictionary<EventID, List<Action<EventArg>>> handlers = new Dictionary<EventID, List<Action<EventArg>>>();

        public void Regist(EventID id, Action<EventArg> handler)
        {
            List<Action<EventArg>> list;
            if (!handlers.TryGetValue(id, out list))
            {
                list = new List<Action<EventArg>>();
                handlers[id] = list;
            }
            list.Add(handler);
        }

        public void UnRegist(EventID id, Action<EventArg> handler)
        {
            List<Action<EventArg>> list;
            if (handlers.TryGetValue(id, out list))
            {
                list.Remove(handler);
            }
        }

        /// <summary>
        /// A handler may register or unregister while the event is sent.
        /// </summary>
        public void Trigger(EventID id, EventArg arg)
        {
            List<Action<EventArg>> list;
            if (handlers.TryGetValue(id, out list))
            {
                foreach (Action<EventArg> handler in list.ToArray())
                {
                    handler.SafeInvoke(arg);
                }
            }
        }
    }
}
