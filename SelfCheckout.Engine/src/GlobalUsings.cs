// Caliburn.Micro, log4net and the older cash-register SDK each export these names; the engine means these.
global using ILog = log4net.ILog;
global using LogManager = log4net.LogManager;
global using Action = System.Action;
// The fuller of the two ShowMessageOptions (with BeforeNavigateAction); it is an interfaces' ShowMessageOptions too.
global using ShowMessageOptions = SelfCheckout.Engine.Services.Interfaces.ShowMessageOptions;
