/*
 * Accepts observable updaters that edit a ScoStatusBuilder, and starts with a listener
 * configuration.
 */
using SelfCheckout.Engine.Interfaces.Configurations;
using System;

namespace SelfCheckout.RemoteManagement.Interfaces
{
    public interface IScoRemoteManagementService
    {
        void RegisterUpdater(IObservable<Action<ScoStatusBuilder>> updater);
        void Start(ListenerConfiguration configuration);
    }
}
