using System;
using System.Collections.Generic;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Configuration;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Services.AttendantServices;
using System.Linq;
using SelfCheckout.Engine.ViewModels.AttendantCommands;

namespace SelfCheckout.RemoteManagement
{
    public interface IScoRemoteManagementService
    {        
        void RegisterUpdater(IObservable<Action<ScoStatusBuilder>> updater);
        void Start(ListenerConfiguration configuration);
    }

    public class ScoRemoteManagementRestService : IScoRemoteManagementService
    {
        private ScoStatusBuilder scoStatusBuilder;
        private readonly object syncObject = new object();
        private CashRegisterIdentity cashRegisterIdentity;
        private ScoStatusPublisher scoStatusPublisher;
        private readonly List<IDisposable> observers = new List<IDisposable>();

        private readonly IScoStateService scoStateService;
        private readonly IAttendantService attendantService;
        private readonly IObservable<BeamPatternChange> beamService;
        private readonly LorleRelRegisterService cashRegisterService;

        public ScoRemoteManagementRestService(IScoStateService scoStateService, IAttendantService attendantService, IObservable<BeamPatternChange> beamService, LorleRelRegisterService cashRegisterService)
        {
            this.scoStateService = scoStateService;
            this.attendantService = attendantService;
            this.beamService = beamService;
            this.cashRegisterService = cashRegisterService;
        }

        public void RegisterUpdater(IObservable<Action<ScoStatusBuilder>> updater)
        {
            var s = updater.Subscribe(update =>
              {
                  update.Invoke(scoStatusBuilder);
                  PublishStatus();
              });

            observers.Add(s);
        }

        private CashRegisterIdentity TransactionalServiceIdentity
        {
            get
            {
                lock (syncObject)
                {
                    return cashRegisterIdentity;
                }
            }
            set
            {
                lock (syncObject)
                {
                    cashRegisterIdentity = value;
                }
            }
        }

        public void Start(ListenerConfiguration configuration)
        {
            scoStatusPublisher = new ScoStatusPublisher();
            scoStatusBuilder = new ScoStatusBuilder(configuration);

            scoStateService.Subscribe(stateChange =>
            {
                if(stateChange is ScoStateDeactivation)
                    return;  //do not publish events when deactivated

                    scoStatusBuilder.State = stateChange.StageProcessingRegistrator.ProcessingState.Type;
                    scoStatusBuilder.ProcessingPositions = stateChange.StageProcessingRegistrator.ProcessingState.ProcessingPositions;
                    scoStatusBuilder.Receipt = cashRegisterService.Receipt;
                    PublishStatus();
            });

            cashRegisterService.Subscribe(service => TransactionalServiceIdentity = service.Identity);
            
            beamService.Subscribe(change =>
            {
                 scoStatusBuilder.Lights =  change.NewPattern;
                 PublishStatus();
            });

            ((IObservable<AlertChange>)attendantService).Subscribe(change =>
            {

                scoStatusBuilder.Alerts = change.ActiveAlerts.ToList();
                PublishStatus();
            });

            ((IObservable<AttendantCommandChange>)attendantService).Subscribe(change =>
            {
                scoStatusBuilder.StateCommands = change.AvailableCommands.Where(x => x is IRemotelyExecutableAttendantCommandCreator).ToList();
                PublishStatus();
            });
        }

        private void PublishStatus()
        {
            if (!ScoStatusPublisher.IsConnectionWithTransactionalServiceEstablished(TransactionalServiceIdentity))
                return;

            scoStatusPublisher?.Publish(TransactionalServiceIdentity, scoStatusBuilder.Build());
        }
    }
}
