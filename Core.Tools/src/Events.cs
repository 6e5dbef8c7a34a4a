/*
 * Events published through an EventAggregator: one instance of each event type per aggregator,
 * created on first request.
 */
using System;
using System.Collections.Generic;

namespace Core.Tools
{
    public abstract class BaseEvent
    {
    }

    public class EventAggregator
    {
        /// <summary>
        /// Holds one instance per event type, keyed by typeof(TEvent). The dictionary is also the
        /// lock object for GetEvent.
        /// </summary>
        private readonly Dictionary<Type, BaseEvent> _events = new Dictionary<Type, BaseEvent>();

        public TEvent GetEvent<TEvent>() where TEvent : BaseEvent, new()
        {
            lock (_events)
            {
                BaseEvent existing;
                // Lookup and creation share one lock, so concurrent first calls for a type still
                // end with a single instance, and every later caller gets that instance. The cast
                // below holds because each key is stored with an instance of exactly that type.
                if (!_events.TryGetValue(typeof(TEvent), out existing))
                {
                    existing = new TEvent();
                    _events.Add(typeof(TEvent), existing);
                }
                return (TEvent)existing;
            }
        }
    }

    public static class GUIDTools
    {
        public static string NewGUID()
        {
            // Guid.ToString() uses the default "D" form: 36 characters, with hyphens between the
            // groups of hex digits.
            return Guid.NewGuid().ToString();
        }
    }
}
