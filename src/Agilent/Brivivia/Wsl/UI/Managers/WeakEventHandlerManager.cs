using System;
using System.Collections.Generic;
using System.Reflection;

namespace Agilent.Brivivia.Wsl.UI.Managers
{
    /// <summary>
    /// Keeps event handlers in lists of weak references to their subscribers, so that an event
    /// source does not keep its subscribers alive.
    /// </summary>
    internal static class WeakEventHandlerManager
    {
        /// <summary>
        /// Holds the subscriber weakly and the handler's method strongly, so an entry lives as long
        /// as its subscriber. A static handler has no subscriber and is held strongly.
        /// </summary>
        private sealed class WeakHandler : WeakReference
        {
            private readonly Type _handlerType;
            private readonly MethodInfo _method;
            private readonly Delegate _staticHandler;

            public WeakHandler(Delegate handler)
                : base(handler.Target)
            {
                _handlerType = handler.GetType();
                _method = handler.Method;
                if (handler.Target == null)
                {
                    _staticHandler = handler;
                }
            }

            /// <summary>
            /// Returns the handler, or null once its subscriber has been collected.
            /// </summary>
            public Delegate GetHandler()
            {
                if (_staticHandler != null)
                {
                    return _staticHandler;
                }
                object target = this.Target;
                return target == null ? null : Delegate.CreateDelegate(_handlerType, target, _method);
            }

            public bool Holds(Delegate handler)
            {
                return _method.Equals(handler.Method) && ReferenceEquals(this.Target, handler.Target);
            }
        }

        /// <summary>
        /// Adds the handler, creating the list on first use.
        /// </summary>
        public static void AddWeakReferenceHandler<T>(ref List<WeakReference> handlers, EventHandler<T> handler)
        {
            if (handler == null)
            {
                return;
            }
            if (handlers == null)
            {
                handlers = new List<WeakReference>();
            }
            handlers.Add(new WeakHandler(handler));
        }

        /// <summary>
        /// Removes one entry of the handler.
        /// </summary>
        public static void RemoveWeakReferenceHandler<T>(List<WeakReference> handlers, EventHandler<T> handler)
        {
            if (handlers == null || handler == null)
            {
                return;
            }
            int index = handlers.FindIndex(entry => ((WeakHandler)entry).Holds(handler));
            if (index >= 0)
            {
                handlers.RemoveAt(index);
            }
        }

        /// <summary>
        /// Calls each live handler in the order added, and drops the entries whose subscriber is gone.
        /// </summary>
        public static void CallWeakReferenceHandlers<T>(object sender, List<WeakReference> handlers, T e)
        {
            if (handlers == null)
            {
                return;
            }

            var live = new List<EventHandler<T>>();
            foreach (WeakHandler entry in handlers.ToArray())
            {
                var handler = (EventHandler<T>)entry.GetHandler();
                if (handler == null)
                {
                    handlers.Remove(entry);
                }
                else
                {
                    live.Add(handler);
                }
            }

            // The handlers are called after the walk, so one that subscribes or unsubscribes does
            // not change the list being walked.
            foreach (var handler in live)
            {
                handler(sender, e);
            }
        }
    }
}
