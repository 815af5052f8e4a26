// Stand-in for Prism.Core's event aggregator (Prism.Events), which no package registry here
// serves. It holds only what this library calls.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    /// <summary>
    /// Hands out one event instance per event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            EventBase existing;
            if (!_events.TryGetValue(typeof(TEventType), out existing))
            {
                existing = new TEventType();
                _events.Add(typeof(TEventType), existing);
            }
            return (TEventType)existing;
        }
    }
}
