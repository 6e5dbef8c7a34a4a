// Caliburn.Micro, log4net and the older cash-register SDK each export these names; the engine means these.
global using ILog = log4net.ILog;
global using LogManager = log4net.LogManager;
global using Action = System.Action;
