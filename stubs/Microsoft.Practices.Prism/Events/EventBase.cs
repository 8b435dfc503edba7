// Stands in for Prism 4's Microsoft.Practices.Prism.Events.EventBase: the list of subscriptions of one event.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    public abstract class EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SynchronizationContext SynchronizationContext { get; set; }

        protected SubscriptionToken InternalSubscribe(Delegate action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Delegate filter)
        {
            Subscription subscription = new Subscription(action, threadOption, keepSubscriberReferenceAlive, filter);
            lock (_subscriptions)
            {
                _subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        protected void InternalPublish(Func<Delegate, bool> accepts, Action<Delegate> invoke)
        {
            List<Subscription> targets = new List<Subscription>();
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => !s.IsAlive);
                targets.AddRange(_subscriptions);
            }
            foreach (Subscription subscription in targets)
            {
                subscription.Deliver(accepts, invoke, SynchronizationContext);
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Token.Equals(token));
            }
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                return _subscriptions.Exists(s => s.Token.Equals(token));
            }
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Refers(action));
            }
        }

        protected bool InternalContains(Delegate action)
        {
            lock (_subscriptions)
            {
                return _subscriptions.Exists(s => s.IsAlive && s.Refers(action));
            }
        }

        private sealed class Subscription
        {
            private readonly Delegate _strongAction;
            private readonly WeakReference _weakTarget;
            private readonly System.Reflection.MethodInfo _method;
            private readonly Type _delegateType;
            private readonly ThreadOption _threadOption;
            /// <summary>
            /// The filter is held strongly even when the action is held weakly, so the filter's
            /// target is kept alive. Prism 4 holds the filter by the same weak or strong rule as
            /// the action.
            /// </summary>
            private readonly Delegate _filter;

            public Subscription(Delegate action, ThreadOption threadOption, bool keepAlive, Delegate filter)
            {
                if (action == null)
                {
                    throw new ArgumentNullException("action");
                }
                if (keepAlive || action.Target == null)
                {
                    _strongAction = action;
                }
                else
                {
                    _weakTarget = new WeakReference(action.Target);
                }
                _method = action.Method;
                _delegateType = action.GetType();
                _threadOption = threadOption;
                _filter = filter;
                Token = new SubscriptionToken();
            }

            public SubscriptionToken Token { get; private set; }

            public bool IsAlive
            {
                get { return _strongAction != null || _weakTarget.IsAlive; }
            }

            private Delegate Action
            {
                get
                {
                    if (_strongAction != null)
                    {
                        return _strongAction;
                    }
                    object target = _weakTarget.Target;
                    return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
                }
            }

            public bool Refers(Delegate action)
            {
                if (_strongAction != null)
                {
                    return _strongAction.Equals(action);
                }
                return action != null && _method == action.Method && ReferenceEquals(_weakTarget.Target, action.Target);
            }

            public void Deliver(Func<Delegate, bool> accepts, Action<Delegate> invoke, SynchronizationContext context)
            {
                Delegate action = Action;
                if (action == null || !accepts(_filter))
                {
                    return;
                }
                switch (_threadOption)
                {
                    case ThreadOption.UIThread:
                        // This stub runs a UIThread delivery inline when no context was captured
                        // or when the caller is already on that context. Prism posts UIThread
                        // deliveries to the captured context.
                        if (context != null && context != SynchronizationContext.Current)
                        {
                            context.Post(_ => invoke(action), null);
                            return;
                        }
                        break;
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(_ => invoke(action));
                        return;
                }
                invoke(action);
            }
        }
    }
}
