/*
 * Drives the lane lights from application state. Start builds one discriminator per configured
 * mapping that has a matching factory; Refresh, run at once, every 500 ms by a timer and on demand
 * by discriminators, asks the state provider for a state name, switches all beams to the pattern
 * of that name and publishes the change. The discriminator list and the current pattern are shared
 * by those threads and guarded by one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;

namespace SelfCheckout.Engine.AttendantNotification
{
    /// <summary>
    ///     Builds the discriminators named in Lights.AppStateLightPatternMappings, re-evaluates them and shows
    ///     the pattern of the winning state on every beam.
    /// </summary>
    public class BeamManager : IObservable<BeamPatternChange>, IDisposable
    {
        private const int RefreshPeriodInMilliseconds = 500;

        private readonly IBeamStateProvider beamStateProvider;
        private readonly List<IBeamPattern> beamPatterns;
        private readonly List<IBeam> beams;
        private readonly IBeamErrorHandler errorHandler;
        private readonly Subject<BeamPatternChange> changes = new Subject<BeamPatternChange>();
        private readonly object syncRoot = new object();
        private List<IBeamStateDiscriminator> discriminators = new List<IBeamStateDiscriminator>();
        private IBeamPattern currentPattern;
        private Timer timer;

        public BeamManager(IBeamStateProvider beamStateProvider, IEnumerable<IBeamPattern> beamPatterns, IEnumerable<IBeam> beams, IBeamErrorHandler errorHandler)
        {
            this.beamStateProvider = beamStateProvider;
            this.beamPatterns = beamPatterns.ToList();
            this.beams = beams.ToList();
            this.errorHandler = errorHandler;
        }

        public IBeamPattern CurrentPattern => currentPattern;

        public void Start(IEnumerable<IBeamStateDiscriminatorFactory> factories)
        {
            // A mapping whose AppState has no factory is skipped, so the created list follows the
            // configuration order minus unmatched entries.
            var factoriesByName = factories.ToDictionary(f => f.DiscriminatorName);
            var created = new List<IBeamStateDiscriminator>();
            foreach (AppStateLightPatternMapping mapping in Singleton<ApplicationConfiguration>.Instance.Lights.AppStateLightPatternMappings)
            {
                if (factoriesByName.TryGetValue(mapping.AppState, out IBeamStateDiscriminatorFactory factory))
                {
                    created.Add(factory.Create(this, mapping.Priority, mapping.LightPattern));
                }
            }
            lock (syncRoot)
            {
                discriminators = created;
            }
            // The first Refresh runs synchronously so the lights match the state before the first
            // timer tick 500 ms later.
            Refresh();
            timer = new Timer(_ => Refresh(), null, RefreshPeriodInMilliseconds, RefreshPeriodInMilliseconds);
        }

        public void Refresh()
        {
            try
            {
                lock (syncRoot)
                {
                    string state = beamStateProvider.GetState(discriminators);
                    // An unchanged state name leaves the running pattern alone, so each 500 ms
                    // poll costs only the provider call.
                    if (currentPattern != null && currentPattern.Description.Name == state)
                    {
                        return;
                    }
                    // Null when no pattern has that name; the old pattern is still switched off
                    // below and the beams stay dark until a state with a known pattern arrives.
                    IBeamPattern pattern = beamPatterns.FirstOrDefault(p => p.Description.Name == state);
                    if (currentPattern != null)
                    {
                        currentPattern.Stop();
                        foreach (IBeam beam in beams)
                        {
                            // Every bulb colour of the old pattern is turned off on every beam, so
                            // nothing of it stays lit under the new pattern.
                            foreach (var bulb in currentPattern.Description.Bulbs)
                            {
                                beam.TurnOff(bulb.Color);
                            }
                        }
                    }
                    currentPattern = pattern;
                    if (pattern == null)
                    {
                        return;
                    }
                    foreach (IBeam beam in beams)
                    {
                        pattern.Start(beam);
                    }
                    // Subscribers hear of a change only when a pattern was found and started, and
                    // they are called inside the lock.
                    changes.OnNext(new BeamPatternChange(pattern.Description));
                }
            }
            catch (Exception e)
            {
                // Any failure from the provider, a pattern or a beam goes to the error handler
                // instead of escaping to the timer thread or a discriminator's setter.
                errorHandler.Handle(e);
            }
        }

        public IDisposable Subscribe(IObserver<BeamPatternChange> observer)
        {
            return changes.Subscribe(observer);
        }

        public void Dispose()
        {
            timer?.Dispose();
        }
    }
}
