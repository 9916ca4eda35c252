// Stand-in for the terminal's notifications (front API): handlers subscribe, the host raises a
// notification and gets each handler's answer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Resto.Front.Api
{
    public class NotificationHandler<T, TResult>
    {
        private readonly List<Func<T, TResult>> _handlers = new List<Func<T, TResult>>();

        /// <summary>
        /// Disposing the result removes the handler.
        /// </summary>
        public IDisposable Subscribe(Func<T, TResult> handler)
        {
            lock (_handlers)
            {
                _handlers.Add(handler);
            }
            return new Unsubscriber(() =>
            {
                lock (_handlers)
                {
                    _handlers.Remove(handler);
                }
            });
        }

        /// <summary>
        /// The answers of the handlers subscribed now; empty when there are none.
        /// </summary>
        public List<TResult> Raise(T args)
        {
            Func<T, TResult>[] handlers;
            lock (_handlers)
            {
                handlers = _handlers.ToArray();
            }
            return handlers.Select(handler => handler(args)).ToList();
        }

        private sealed class Unsubscriber : IDisposable
        {
            private readonly Action _unsubscribe;

            public Unsubscriber(Action unsubscribe)
            {
                _unsubscribe = unsubscribe;
            }

            public void Dispose()
            {
                _unsubscribe();
            }
        }
    }

    /// <summary>
    /// A notification whose handlers answer nothing; each handler that ran answers true.
    /// </summary>
    public sealed class Notification<T> : NotificationHandler<T, bool>
    {
        public IDisposable Subscribe(Action<T> handler)
        {
            return base.Subscribe(args =>
            {
                handler(args);
                return true;
            });
        }
    }
}
