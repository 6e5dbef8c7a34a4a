/*
 * Checks that a too-heavy own bag is offered as a remote attendant command. It then checks that
 * running the command through the command execution service confirms the bag. The test keeps the
 * latest AttendantCommandChange the service publishes, so both the offer and its withdrawal are
 * read from the same variable.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using SelfCheckout.CashRegister.Entities.PosAction;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces.Entities;
using SelfCheckout.RemoteManagement.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Events;
using Xunit;

namespace SelfCheckout.SecurityScale.Tests
{
    /// <summary>
    /// SelfCheckout.SecurityScale's own-bag confirmation offered to and run by SelfCheckout.RemoteManagement's command service, as its PUT route runs it
    /// (Nancy cannot be hosted here: this assembly loads the engine before Nancy's scan is narrowed).
    /// </summary>
    public class RemoteOwnBagTests
    {
        /// <summary>
        /// Holds the id of the own-bag confirmation command, matched against the offered command
        /// ids.
        /// </summary>
        private const string ConfirmOwnBag = "{3C0DFBCB-5121-4179-A572-FDF24A3BFDF4}";

        [Fact]
        public void TheAttendantConfirmsATooHeavyOwnBagRemotely()
        {
            using (var kiosk = new Kiosk())
            {
                var commands = kiosk.Container.Resolve<ICommandExecutionService>();
                AttendantCommandChange offered = null;
                // Keeps only the newest change; earlier offers are overwritten.
                commands.Subscribe(change => offered = change);
                kiosk.Strategy.OnTransactionOpened(SecurityScaleTests.Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                // With 600 g on the scale before the own bag is signalled, the bag is treated as
                // too heavy and the alert is raised.
                kiosk.Put(600);
                kiosk.Service.SignalCustomerOwnBag();
                Assert.Equal(new[] { "CustomerOwnBagTooHeavy" }, kiosk.AlertTypes);
                Assert.Contains(ConfirmOwnBag, offered.AvailableCommands.Select(c => c.Id));

                // Runs the command by id with an executor context. The call returns a task that
                // the test waits on for up to 10 s.
                var execution = commands.ExecuteCommand(new CommandExecutionContext(ConfirmOwnBag, new CommandExecutorContext("99", "9999999"), null, "5"));

                Assert.True(execution.Wait(10000), "the command did not end");
                Assert.Equal(GeneralOperationResult.Ok, execution.Result.Result);
                // The confirmed own-bag weight is the 600 g that was put on the scale.
                Assert.Equal(600, kiosk.Last<SecurityScaleCustomerOwnBagConfirmedEvent>().OwnBagWeight);
                Assert.Empty(kiosk.AlertTypes);
                Assert.Equal("default", kiosk.Light);
                Assert.DoesNotContain(ConfirmOwnBag, offered.AvailableCommands.Select(c => c.Id));
            }
        }
    }
}
