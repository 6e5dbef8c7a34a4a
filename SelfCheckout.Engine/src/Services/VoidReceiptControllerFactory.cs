/*
 * Maps each void requester to a function that builds the receipt-void controller for that
 * requester. The constructor registers a builder for Customer, Attendant, CashService and System.
 * RegisterControllerFactory can replace or add a builder. Create looks up the requester and builds
 * a new controller on each call, passing the dialog service and attendant information.
 */
using System;
using System.Collections.Generic;

using Core.Types;

using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
    internal class VoidReceiptControllerFactory : IVoidReceiptControllerFactory
    {
        /// <summary>
        /// One builder per requester. Each builder receives the dialog service and attendant
        /// information at creation time, so controllers are not reused between calls.
        /// </summary>
        private readonly Dictionary<VoidRequester, Func<IModalDialogService, AttendantInformation, IVoidReceiptController>> factories = new Dictionary<VoidRequester, Func<IModalDialogService, AttendantInformation, IVoidReceiptController>>();

        /// <summary>
        /// The constructor's dependencies are captured by the builder lambdas and shared by every
        /// controller they create.
        /// </summary>
        public VoidReceiptControllerFactory(
            [NotNull]LorleRelRegisterStateProvider cashRegisterService,
            [NotNull]IEventService eventService,
            [NotNull]IReceiptManipulationPolicy receiptManipulationPolicy
        ) { 
            this.factories.Add(
                VoidRequester.Customer,
                (dialogService, attendantInformation) => new CustomerVoidReceiptController(
                    receiptManipulationPolicy,
                    dialogService
            ));

            this.factories.Add(
                VoidRequester.Attendant,
                (dialogService, attendantInformation) => new AttendantVoidReceiptController(
                    receiptManipulationPolicy,
                    dialogService,
                    attendantInformation
            ));

            // The abandoned-receipt cancellation setting is read from the configuration singleton
            // each time a CashService controller is created, not once here.
            this.factories.Add(
                VoidRequester.CashService,
                (dialogService, attendantInformation) => new AbandonedVoidReceiptController(
                    Singleton<ApplicationConfiguration>.Instance.AbandonedReceiptCancellation,
                    cashRegisterService,
                    eventService,
                    dialogService
            ));

            // System voids ignore the attendant information entirely.
            this.factories.Add(
                VoidRequester.System,
                (dialogService, attendantInformation) => new ConfirmedVoidReceiptController(dialogService));
        }

        /// <summary>
        /// The indexer overwrites an existing builder, so a registration here replaces a default
        /// one for the same requester.
        /// </summary>
        public void RegisterControllerFactory(VoidRequester requester, Func<IModalDialogService, AttendantInformation, IVoidReceiptController> factory) {
            this.factories[requester] = factory;
        }

        /// <summary>
        /// A requester with no registered builder makes the dictionary lookup throw
        /// KeyNotFoundException.
        /// </summary>
        public IVoidReceiptController Create(VoidRequester requester, IModalDialogService dialogService, AttendantInformation attendantInformation) {
            return this.factories[requester](dialogService, attendantInformation);
        }

        // A void the system decided (e.g. the abandoned receipt's, already confirmed): no more questions.
        private class ConfirmedVoidReceiptController : IVoidReceiptController
        {
            private readonly IModalDialogService dialogService;

            public ConfirmedVoidReceiptController(IModalDialogService dialogService) => this.dialogService = dialogService;

            /// <summary>
            /// Runs the supplied void action with no attendant information and reports success once
            /// it completes. An exception from the action propagates instead of returning false.
            /// </summary>
            public async System.Threading.Tasks.Task<bool> VoidReceipt(Func<IModalDialogService, AttendantInformation, System.Threading.Tasks.Task> voidReceipt, VoidRequester requester)
            {
                await voidReceipt(dialogService, null);
                return true;
            }
        }
    }
}
