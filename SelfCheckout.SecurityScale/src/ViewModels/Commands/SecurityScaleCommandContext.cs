/*
 * Mutable holder that groups attendant information, receipt positions and a security scale event.
 * All three properties are settable and start out null.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.SecurityScale.Interfaces.Events;
using System.Collections.Generic;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class SecurityScaleCommandContext
    {
        public AttendantInformation AttendantInformation { get; set; }
        public List<ReceiptPosition> ReceiptPositions { get; set; }
        public SecurityScaleEvent Event { get; set; }
    }
}
