// Replacement for StrangeIoC's signals (strange.extensions.signal.impl.Signal and Signal<T>):
// listeners, one-shot listeners and dispatch.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class Signal
    {
        private readonly List<Action> m_listeners = new List<Action>();
        private readonly List<Action> m_once = new List<Action>();

        public void AddListener(Action callback)
        {
            // A callback added twice here runs twice on each dispatch, unlike StrangeIoC, whose
            // AddListener skips a callback that is already registered.
            m_listeners.Add(callback);
        }

        /// <summary>The callback is removed after the next dispatch.</summary>
        public void AddOnce(Action callback)
        {
            m_once.Add(callback);
        }

        public void Dispatch()
        {
            Action[] once = m_once.ToArray();
            m_once.Clear();
            foreach (Action listener in m_listeners.ToArray())
            {
                listener();
            }
            foreach (Action listener in once)
            {
                listener();
            }
        }
    }

    public class Signal<T>
    {
        private readonly List<Action<T>> m_listeners = new List<Action<T>>();

        public void AddListener(Action<T> callback)
        {
            m_listeners.Add(callback);
        }

        public void Dispatch(T value)
        {
            foreach (Action<T> listener in m_listeners.ToArray())
            {
                listener(value);
            }
        }
    }
}
