using System;
using System.Linq;
using Autofac;
using Core.Resources;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;
using Xunit;

namespace SelfCheckout.Engine.Tests
{
    public partial class EngineFlowTests
    {
        [Fact]
        public void AnAbandonedReceiptIsVoidedWhenTheMachineGoesIdle()
        {
            var cashRegister = OpenReceiptWith("5900000000024");
            dialogs.Answers["label.idleness.question1"] = ConfirmResult.No;

            // what the idleness detector raises once its timeout passes without input
            container.Resolve<IAlertService>().Invoke(new Alert("MachineIdle", new NonTranslatableString("idle"), DateTime.Now));

            WaitFor(() => states.CurrentState.Type == ScoStateType.AwaitingCustomer);
            Assert.Null(cashRegister.Receipt);
            Assert.Equal("voided", fixture.Host.ClosedReceipts.Last().Item1);
            Assert.Contains("label.idleness.attendantQuestion", dialogs.Shown);
        }
    }
}
