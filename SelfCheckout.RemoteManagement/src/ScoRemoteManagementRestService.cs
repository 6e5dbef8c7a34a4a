/*
 * Gathers self-checkout state from several observable services into one shared status builder, and
 * publishes a freshly built status to the transactional service after most changes. Start must run
 * before any event or RegisterUpdater callback arrives, because it creates the builder and
 * publisher that every handler uses. Each handler writes its own slice of the builder and then
 * calls PublishStatus. PublishStatus drops the update unless a connection for the current register
 * identity is established.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces.Events;
using System.Linq;
using CashRegisterIdentity = SelfCheckout.CashRegister.Entities.CashRegisterIdentity;

namespace SelfCheckout.RemoteManagement
{
    public class ScoRemoteManagementRestService : IScoRemoteManagementService
    {
        private ScoStatusBuilder scoStatusBuilder;
        private readonly object syncObject = new object();
        private CashRegisterIdentity cashRegisterIdentity;
        private ScoStatusPublisher scoStatusPublisher;
        private readonly List<IDisposable> observers = new List<IDisposable>();

        private readonly IScoStateService scoStateService;
        private readonly IAlertService attendantService;
        private readonly ICommandExecutionService commandExecutionService;
        private readonly IObservable<BeamPatternChange> beamService;
        private readonly LorleRelRegisterService cashRegisterService;

        public ScoRemoteManagementRestService(IScoStateService scoStateService, IAlertService attendantService, ICommandExecutionService commandExecutionService, IObservable<BeamPatternChange> beamService, LorleRelRegisterService cashRegisterService)
        {
            this.scoStateService = scoStateService;
            this.attendantService = attendantService;
            this.commandExecutionService = commandExecutionService;
            this.beamService = beamService;
            this.cashRegisterService = cashRegisterService;
        }

        /// <summary>
        /// Lets outside code change the builder directly. Each pushed action runs against the
        /// shared builder and then republishes. The subscription is kept in observers, and the
        /// builder must already exist, so this should be called after Start.
        /// </summary>
        public void RegisterUpdater(IObservable<Action<ScoStatusBuilder>> updater)
        {
            var subscription = updater.Subscribe(update =>
              {
                  update.Invoke(scoStatusBuilder);
                  PublishStatus();
              });

            observers.Add(subscription);
        }

        /// <summary>
        /// Reads and writes of the register identity go through syncObject, so the value set by
        /// register callbacks is seen consistently by PublishStatus.
        /// </summary>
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

            scoStateService.Subscribe((ScoStateChange stateChange) =>
            {
                if(stateChange is ScoStateDeactivation)
                    return;  //do not publish events when deactivated

                    scoStatusBuilder.State = stateChange.StageProcessingRegistrator.ProcessingState.Type;
                    scoStatusBuilder.ProcessingPositions = stateChange.StageProcessingRegistrator.ProcessingState.ProcessingPositions;
                    // The receipt is read from the register service only when the state changes,
                    // so it can be newer than the last published status.
                    scoStatusBuilder.Receipt = cashRegisterService.Receipt;
                    PublishStatus();
            });

            // Register updates only record the identity and ScoId and do not publish. A new ScoId
            // goes out with the next change that does publish.
            cashRegisterService.Subscribe((LorleRelRegisterService service) =>
            {
                TransactionalServiceIdentity = service.Identity;
                // A null identity leaves ScoId null instead of throwing.
                scoStatusBuilder.ScoId = service.Identity?.CashRegisterNumber;
            });
            
            beamService.Subscribe(change =>
            {
                 scoStatusBuilder.Lights =  change.NewPattern;
                 PublishStatus();
            });

            ((IObservable<AlertChange>)attendantService).Subscribe(change =>
            {

                // ToList stores a snapshot of the active alerts rather than the live sequence.
                scoStatusBuilder.Alerts = change.ActiveAlerts.ToList();
                PublishStatus();
            });

            commandExecutionService.Subscribe(change =>
            {
                // Only commands that implement IRemotelyExecutableAttendantCommandCreator are
                // kept; every other available command is filtered out.
                scoStatusBuilder.StateCommands = change.AvailableCommands.OfType<IRemotelyExecutableAttendantCommandCreator>().ToList();
                PublishStatus();
            });
        }

        private void PublishStatus()
        {
            // The identity is read under the lock once here and again for Publish, so it can
            // change between the check and the send.
            if (!ScoStatusPublisher.IsConnectionWithTransactionalServiceEstablished(TransactionalServiceIdentity))
                return;

            scoStatusPublisher?.Publish(TransactionalServiceIdentity, scoStatusBuilder.Build());
        }
    }
}
