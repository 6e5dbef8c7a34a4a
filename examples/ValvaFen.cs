using System;
using ValvaFen;
using ValvaFen.StandIn;

namespace Examples
{
    // valvafen <command>...: subscribes to the POS automation events of a stand-in component through
    // ValvaFen's event provider, raises OnCommand per argument and one ReadyStateChange, then unsubscribes.
    static class ValvaFenEvents
    {
        public static int Run(string[] args)
        {
            var component = new PosAutomationStandIn();
            _INCRPosAutomationEvents_Event events = new _INCRPosAutomationEvents_EventProvider(component);
            _INCRPosAutomationEvents_OnCommandEventHandler onCommand = c => Console.WriteLine("OnCommand: " + c);
            _INCRPosAutomationEvents_ReadyStateChangeEventHandler onReady = s => Console.WriteLine("ReadyStateChange: " + s);
            events.OnCommand += onCommand;
            events.ReadyStateChange += onReady;
            foreach (string command in args)
                component.FireOnCommand(command);
            component.FireReadyStateChange(4);
            events.OnCommand -= onCommand;
            try
            {
                events.ReadyStateChange -= onReady;
            }
            catch (ArgumentException e)
            {
                // The last remove releases the connection point with Marshal.ReleaseComObject, which needs a real COM object.
                Console.WriteLine("last remove: {0} ({1})", e.GetType().Name, e.Message);
            }
            Console.WriteLine("advised sinks left: " + component.SinkCount);
            return 0;
        }
    }
}
