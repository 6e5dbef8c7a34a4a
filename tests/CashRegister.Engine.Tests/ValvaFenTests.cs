using System.Collections.Generic;
using ValvaFen;
using ValvaFen.StandIn;
using Xunit;

namespace CashRegister.Engine.Tests
{
    public class ValvaFenTests
    {
        [Fact]
        public void EventsReachSubscribedHandlersUntilRemoved()
        {
            var component = new PosAutomationStandIn();
            _INCRPosAutomationEvents_Event events = new _INCRPosAutomationEvents_EventProvider(component);
            var got = new List<string>();
            _INCRPosAutomationEvents_OnCommandEventHandler onCommand = c => got.Add("command " + c);
            _INCRPosAutomationEvents_ReadyStateChangeEventHandler onReady = s => got.Add("ready " + s);
            events.OnCommand += onCommand;
            events.ReadyStateChange += onReady;

            component.FireOnCommand("SALE");
            component.FireReadyStateChange(4);
            events.OnCommand -= onCommand;
            // Fired after onCommand was removed, so "VOID" must not reach got, while onReady stays
            // subscribed.
            component.FireOnCommand("VOID");

            Assert.Equal(new[] { "command SALE", "ready 4" }, got);
        }
    }
}
