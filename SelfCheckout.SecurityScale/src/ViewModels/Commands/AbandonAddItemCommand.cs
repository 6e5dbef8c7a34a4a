/*
 * Attendant command that abandons an item addition the security scale is holding. It tells the
 * scale service the add was abandoned, then voids the matching receipt entry through the shared
 * VoidEntryCommand. The parameter must be a SecurityScaleCommandContext whose Event is a
 * SecurityScaleWeighingEvent, otherwise the casts throw.
 */
using System.Collections.Generic;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using log4net;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class AbandonAddItemCommand : SecurityScaleCommand
    {
        private readonly VoidEntryCommand voidEntryCommand;
        private readonly ILog logger = LogManager.GetLogger(typeof(AbandonAddItemCommand));

        public AbandonAddItemCommand(VoidEntryCommand voidEntryCommand,
            IAttendantService attendantService,
            ITaskExecutor taskExecutor,
            ISecurityScaleService securityScaleService)
            : base(taskExecutor, attendantService, GetResource("AbandonAddItemCommand"), SecurityScaleAccessRights.WeightOperations, securityScaleService)
        {
            this.voidEntryCommand = voidEntryCommand;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.InfoFormat("Attendant: Command triggered {0}", GetType().Name);

            var context = (SecurityScaleCommandContext) parameter;
            var @event = (SecurityScaleWeighingEvent) context.Event;
            List<ReceiptPosition> receiptPositions = context.ReceiptPositions;
            // The scale is signalled before the void. The index passed to VoidEntryCommand comes
            // from looking up the add request's first position in the context's receipt list, and
            // List.IndexOf yields -1 when that position is not in the list.
            SecurityScaleService.SignalAbandonItemAdd(@event.AddRequest);
            voidEntryCommand.Execute(new VoidEntryCommand.Context(context.AttendantInformation,
                receiptPositions.IndexOf(@event.AddRequest.ReceiptPositions[0])));
        }

        /// <summary>
        /// The command reports itself enabled in every state.
        /// </summary>
        public override bool IsEnabled => true;
    }
}
