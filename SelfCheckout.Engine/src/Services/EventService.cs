/*
 * Routes events and notifications from the Caliburn.Micro event aggregator to registered handlers
 * on TPL Dataflow action blocks, so the publisher returns as soon as a message is posted. Each
 * event type goes to one handler: the most recently registered temporary handler if there is one,
 * otherwise the single permanent handler. Notifications go to every handler registered for their
 * type. One lock guards the handler tables, but handlers run outside it on dispatcher threads.
 * Handler failures are passed to the error handler aggregate, and event handlers report when their
 * work starts and ends through an observable of bool.
 */
using SelfCheckout.Engine.Services.ErrorHandlers;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reactive.Subjects;
  using System.Threading.Tasks.Dataflow;
  using Caliburn.Micro;
  using SelfCheckout.Engine.Interfaces;
  using SelfCheckout.Engine.Interfaces.Events;
  using log4net;

  public class EventService : IEventService, IObservable<bool>, IHandle<IEvent>, IHandle<INotification>
  {
    /// <summary>
    /// Handles up to two events at once, with a fresh task per message, so two events may run
    /// together and finish out of posting order.
    /// </summary>
    private readonly ActionBlock<IEvent> eventDispatcher;
    /// <summary>
    /// Uses default block options, so notifications are handled one at a time in posting order.
    /// </summary>
    private readonly ActionBlock<INotification> notificationDispatcher;
    /// <summary>
    /// Permanent handlers, at most one per exact event type; AddEventHandler rejects a second.
    /// </summary>
    private readonly Dictionary<Type, IEventHandler> eventHandlers = new Dictionary<Type, IEventHandler>();
    /// <summary>
    /// Temporary handlers stacked per event type; the last entry in a non-empty list wins dispatch.
    /// </summary>
    private readonly Dictionary<Type, List<IEventHandler>> temporaryEventHandlers = new Dictionary<Type, List<IEventHandler>>();
    private readonly Dictionary<Type, List<INotificationHandler>> notificationHandlers = new Dictionary<Type, List<INotificationHandler>>();

    /// <summary>
    /// Emits true and false only when an event handler invokes the start and finish callbacks
    /// passed to it; exposed through Subscribe.
    /// </summary>
    private readonly Subject<bool> isRunning = new Subject<bool>();

    private readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(EventService));
    /// <summary>
    /// Guards all three handler dictionaries; lookups release it before any handler is invoked.
    /// </summary>
    private readonly object _syncRoot = new object();

    public EventService(IEventAggregator eventAggregator, IErrorHandlerAggregate errorHandlerAggregate)
    {
      eventDispatcher = new ActionBlock<IEvent>(
        (eventToHandle) =>
        {
          try
          {
            logger.InfoFormat("Processing event {0}: {1}", eventToHandle.EventName, eventToHandle.AdditionalLogInfo);

            // Lookup uses the exact runtime type, so a handler registered for a base type or
            // interface is not found for a derived event.
            Type eventType = eventToHandle.GetType();
            IEventHandler eventHandler;
            if (TryToGetHandler(eventType, out eventHandler))
            {
              try
              {
                // The two callbacks let the handler decide when the busy signal turns on and off;
                // the service emits nothing around the call itself.
                eventHandler.Handle(
                  eventToHandle,
                  () => this.isRunning.OnNext(true),
                  () => this.isRunning.OnNext(false)
                );
              }
              catch (ResponseException e)
              {
                errorHandlerAggregate.Handle(e);
              }
              catch (Exception ex)
              {
                errorHandlerAggregate.Handle(ex);
              }
            }
            else
            {
              // With no handler, a blocking event is released through StopAwaiting and logged as
              // accepted instead of being left pending.
              BlockingEvent blockingEvent = eventToHandle as BlockingEvent;
              if (blockingEvent != null)
              {
                blockingEvent.StopAwaiting();
                logger.WarnFormat("Automatically accepted blocking event type: {0}", eventType);
              }
              else
              {
                logger.FatalFormat("Cannot find handler for event type: {0}", eventType);
              }
            }
          }
          catch (Exception ex)
          {
            // Last-resort catch for failures in logging, lookup or the error aggregate itself; an
            // exception escaping an ActionBlock delegate would fault the block and drop every
            // later message.
            logger.Fatal("Error during handling exception", ex);
          }
        },
        new ExecutionDataflowBlockOptions
        {
          MaxDegreeOfParallelism = 2,
          MaxMessagesPerTask = 1
        }
      );

      notificationDispatcher = new ActionBlock<INotification>(
        (notificationToHandle) =>
        {
          try
          {
            logger.InfoFormat("Processing notification {0}: {1}", notificationToHandle.NotificationName, notificationToHandle.AdditionalLogInfo);

            Type notificationType = notificationToHandle.GetType();
            INotificationHandler[] notificationHandlers;
            // The handlers arrive as an array copied under the lock, so registrations changing
            // during this loop do not affect this delivery; types with no entry are skipped
            // silently.
            if (TryToGetNotificationHandlers(notificationType, out notificationHandlers))
            {
              try
              {
                // One try covers the whole loop: if a handler throws, the handlers after it do not
                // receive this notification.
                foreach (INotificationHandler handler in notificationHandlers)
                {
                  handler.Handle(notificationToHandle);
                }
              }
              catch (ResponseException e)
              {
                errorHandlerAggregate.Handle(e);
              }
              catch (Exception ex)
              {
                errorHandlerAggregate.Handle(ex);
              }
            }
          }
          catch (Exception ex)
          {
            logger.Fatal("Error during handling exception", ex);
          }
        }
      );

      // Subscribing last means aggregator messages can only arrive once both dispatcher blocks
      // exist.
      eventAggregator.Subscribe(this);
    }

    public void Handle(IEvent eventToHandle)
    {
      // Post only queues the event; the aggregator's publishing thread does not wait for it to be
      // handled.
      this.eventDispatcher.Post(eventToHandle);
    }

    public void Handle(INotification notificationToHandle)
    {
      this.notificationDispatcher.Post(notificationToHandle);
    }

    public void AddEventHandler(IEventHandler messageHandler)
    {
      lock (this._syncRoot)
      {
        // A duplicate throws ApplicationException rather than replacing the existing handler.
        if (this.eventHandlers.ContainsKey(messageHandler.EventType))
        {
          throw new ApplicationException("Registered second handler of type: " + messageHandler.EventType);
        }

        this.eventHandlers[messageHandler.EventType] = messageHandler;
      }
    }

    public void RegisterTemporaryEventHandler(IEventHandler eventHandler)
    {
      lock (this._syncRoot)
      {
        if (!this.temporaryEventHandlers.ContainsKey(eventHandler.EventType))
        {
          this.temporaryEventHandlers.Add(eventHandler.EventType, new List<IEventHandler>());
        }

        // The same instance can be added more than once; each call pushes another entry.
        this.temporaryEventHandlers[eventHandler.EventType].Add(eventHandler);

        this.logger.Debug($"Registered temporary handler for event {eventHandler.EventType.Name}. Overall number of handlers for this event: {this.temporaryEventHandlers[eventHandler.EventType].Count}");
      }
    }

    public void UnregisterTemporaryEventHandler(IEventHandler eventHandler)
    {
      lock (this._syncRoot)
      {
        List<IEventHandler> eventHandlers;
        if (!this.temporaryEventHandlers.TryGetValue(eventHandler.EventType, out eventHandlers))
        {
          return;
        }

        // List.Remove drops only the first matching entry; an emptied list stays in the dictionary
        // and TryToGetHandler then falls back to the permanent handler.
        eventHandlers.Remove(eventHandler);

        this.logger.Debug($"Unregistered temporary handler for event {eventHandler.EventType.Name}. Overall number of handlers for this event: {this.temporaryEventHandlers[eventHandler.EventType].Count}");
      }
    }

    public void RegisterNotificationHandler(INotificationHandler notificationHandler)
    {
      lock (this._syncRoot)
      {
        if (!this.notificationHandlers.ContainsKey(notificationHandler.NotificationType))
        {
          this.notificationHandlers.Add(notificationHandler.NotificationType, new List<INotificationHandler>());
        }

        this.notificationHandlers[notificationHandler.NotificationType].Add(notificationHandler);
      }
    }

    public void UnregisterNotificationHandler(INotificationHandler notificationHandler)
    {
      lock (this._syncRoot)
      {
        if (!this.notificationHandlers.ContainsKey(notificationHandler.NotificationType))
        {
          return;
        }

        // Removes only the first matching entry; the possibly empty list is kept.
        this.notificationHandlers[notificationHandler.NotificationType].Remove(notificationHandler);
      }
    }

    public IDisposable Subscribe(IObserver<bool> observer)
    {
      // isRunning is a plain Subject, so a subscriber sees only values emitted after it
      // subscribes.
      return this.isRunning.Subscribe(observer);
    }

    private bool TryToGetHandler(Type handlerType, out IEventHandler eventHandler)
    {
      lock (this._syncRoot)
      {
        List<IEventHandler> list;
        // Example: with temporary handlers A then B for type T and permanent handler P, T goes to
        // B; after B is unregistered, to A; after A too, to P.
        if (this.temporaryEventHandlers.TryGetValue(handlerType, out list) && list.Count > 0)
        {
          eventHandler = list.Last();
          return true;
        }

        if (eventHandlers.ContainsKey(handlerType))
        {
          eventHandler = eventHandlers[handlerType];
          return true;
        }
      }

      eventHandler = null;
      return false;
    }

    private bool TryToGetNotificationHandlers(Type notificationType, out INotificationHandler[] handlers)
    {
      lock (this._syncRoot)
      {
        if (this.notificationHandlers.ContainsKey(notificationType))
        {
          // Returns true even for an empty list, in which case the dispatcher loops over nothing.
          handlers = this.notificationHandlers[notificationType].ToArray();

          return true;
        }
      }

      handlers = null;
      return false;
    }
  }
}
