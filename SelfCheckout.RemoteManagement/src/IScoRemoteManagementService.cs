/*
 * Contract of the remote management service: Start takes the listener configuration, and
 * RegisterUpdater adds an observable stream of changes to apply to a status builder.
 */
using System;
using SelfCheckout.Engine.Configuration;

namespace SelfCheckout.RemoteManagement
{
    public interface IScoRemoteManagementService
    {        
        void RegisterUpdater(IObservable<Action<ScoStatusBuilder>> updater);
        void Start(ListenerConfiguration configuration);
    }
}
