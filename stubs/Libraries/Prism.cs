// Stand-in for Prism 2 (Composite Application Library): a small working event aggregator, modules and regions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Composite.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    public class SubscriptionToken
    {
    }

    public abstract class EventBase
    {
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>Hands out one instance per event type.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (this.events)
            {
                if (!this.events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    this.events.Add(typeof(TEventType), existing);
                }

                return (TEventType)existing;
            }
        }
    }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    using Microsoft.Practices.Composite.Events;

    /// <summary>An event whose subscribers are called when it is published (on the publisher's thread here).</summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Tuple<SubscriptionToken, Action<TPayload>, Predicate<TPayload>>> subscriptions =
            new List<Tuple<SubscriptionToken, Action<TPayload>, Predicate<TPayload>>>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return this.Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return this.Subscribe(action, threadOption, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return this.Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        /// <summary>
        /// The thread option and keepSubscriberReferenceAlive are ignored in this stub, so each
        /// subscriber runs at once on the publishing thread and is held strongly. Prism instead
        /// sends UIThread subscribers to the UI thread and BackgroundThread ones to a background
        /// thread, and by default keeps only a weak reference.
        /// </summary>
        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            var token = new SubscriptionToken();
            lock (this.subscriptions)
            {
                this.subscriptions.Add(Tuple.Create(token, action, filter));
            }

            return token;
        }

        /// <summary>
        /// This stub removes every subscription with this delegate, where Prism removes only the
        /// first.
        /// </summary>
        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (this.subscriptions)
            {
                this.subscriptions.RemoveAll(s => s.Item2 == subscriber);
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (this.subscriptions)
            {
                this.subscriptions.RemoveAll(s => s.Item1 == token);
            }
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            lock (this.subscriptions)
            {
                return this.subscriptions.Any(s => s.Item2 == subscriber);
            }
        }

        public virtual void Publish(TPayload payload)
        {
            List<Tuple<SubscriptionToken, Action<TPayload>, Predicate<TPayload>>> current;
            lock (this.subscriptions)
            {
                current = this.subscriptions.ToList();
            }

            foreach (var subscription in current)
            {
                if (subscription.Item3 == null || subscription.Item3(payload))
                {
                    subscription.Item2(payload);
                }
            }
        }
    }
}

namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
