/*
 * Runs a named event bus in which each name maps to one wrapper holding a multicast UnityAction,
 * with or without one argument. Adding under a new name creates the wrapper, later adds and
 * removes combine into its delegate, and InvokeEvent calls every listener still attached. A name
 * takes the argument form of its first registration, so later calls under that name must use the
 * same form. ClearEvent drops all names at once.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
namespace MyFramwork
{
    /// <summary>
    /// Wrapper for listeners that take no argument; the constructor adds to a null delegate, which
    /// yields a delegate holding just that listener.
    /// </summary>
    public class EventArg : IEventArg
    {
        public UnityAction action;
        public EventArg(UnityAction action)
        {
            this.action += action;
        }
    }

    public class EventArg<T> : IEventArg
    {
        public UnityAction<T> action;
        public EventArg(UnityAction<T> action)
        {
            this.action += action;
        }
    }
    public class EventManager : BaseManager<EventManager>
    {
        private Dictionary<string, IEventArg> EventList = new Dictionary<string, IEventArg>();
        public void AddEventListener(string name, UnityAction action)
        {
            IEventArg eventArg = null;
            if (EventList.TryGetValue(name, out eventArg))
            {
                EventArg ev = eventArg as EventArg;
                ev.action += action;
            }
            else
            {
                EventList.Add(name, new EventArg(action));
            }
        }
        public void AddEventListener<T>(string name, UnityAction<T> action)
        {
            IEventArg eventArg = null;
            if (EventList.TryGetValue(name, out eventArg))
            {
                EventArg<T> ev = eventArg as EventArg<T>;
                ev.action += action;
            }
            else
            {
                EventList.Add(name, new EventArg<T>(action));
            }
        }
        public void RemoveEventListener(string name, UnityAction action)
        {
            IEventArg eventArg = null;
            // Removing the last listener leaves the entry in place with a null action, which is
            // why both invoke paths test for null before calling.
            if (EventList.TryGetValue(name, out eventArg) && (eventArg as EventArg).action != null)
            {
                EventArg ev = eventArg as EventArg;
                ev.action -= action;
            }
        }
        public void RemoveEventListener<T>(string name, UnityAction<T> action)
        {
            IEventArg eventArg = null;
            if (EventList.TryGetValue(name, out eventArg) && (eventArg as EventArg<T>).action != null)
            {
                EventArg<T> ev = eventArg as EventArg<T>;
                ev.action -= action;
            }
        }
        public void InvokeEvent(string name)
        {
            IEventArg eventArg = null;
            if (EventList.TryGetValue(name, out eventArg) && (eventArg as EventArg).action != null)
            {
                (eventArg as EventArg).action.Invoke();
            }
        }
        public void InvokeEvent<T>(string name, T info)
        {
            IEventArg eventArg = null;
            if (EventList.TryGetValue(name, out eventArg) && (eventArg as EventArg<T>).action != null)
            {
                (eventArg as EventArg<T>).action.Invoke(info);
            }
        }
        /// <summary>
        /// Returns false when any method in action's invocation list has the same method name as
        /// Addaction. Only names are compared, so two OnHit methods on different classes or objects
        /// count as duplicates. A null list gives true.
        /// </summary>
        public bool TryAdd(UnityAction action, UnityAction Addaction)
        {
            if (action == null)
            {
                return true;
            }
            foreach (var item in action.GetInvocationList())
            {

                if (item.GetMethodInfo().Name.Equals(Addaction.GetMethodInfo().Name))
                {
                    return false;
                }
            }
            return true;
        }
        public bool TryAdd<T>(UnityAction<T> action, UnityAction<T> Addaction)
        {
            if (action == null)
            {
                return true;
            }
            foreach (var item in action.GetInvocationList())
            {

                if (item.GetMethodInfo().Name.Equals(Addaction.GetMethodInfo().Name))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Removes every name and its listeners, so later invokes do nothing until listeners are
        /// added again.
        /// </summary>
        public void ClearEvent()
        {
            EventList.Clear();
        }
    }
}
