using System;
using System.Collections.Generic;
using System.Text;
using CashRegister.Engine.Base;
using CashRegister.Engine.States;
using CashRegister.Entities;
using Core.Types;

namespace CashRegister.Engine.Helpers
{
	public static class FiscalPrinterHelper
	{
		/// <summary>
		/// What the fiscal printer is given to log the cashier in and out: the cashier's name.
		/// </summary>
		public static string GetLoginData(Cashier cashier)
		{
			return cashier.Name;
		}
	}

	public static class TrainingModeHelper
	{
		public static bool IsInTrainingMode { get; set; }
	}

	public static class EnvironmentInfosHelper
	{
		public static bool IsUnix()
		{
			var platform = Environment.OSVersion.Platform;
			return platform == PlatformID.Unix || platform == PlatformID.MacOSX;
		}
	}

	public static class CustomExceptionParser
	{
		/// <summary>
		/// The chain of inner exceptions, one line each.
		/// </summary>
		public static string ParseException(Exception exception)
		{
			var text = new StringBuilder();
			for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
				text.AppendFormat("\nInner exception: {0}: {1}", inner.GetType().FullName, inner.Message);
			return text.ToString();
		}
	}

	public delegate void ExceptionHandler(BaseApplication sender, IStateProxy stateProxy, Exception ex, ref bool rethrow, ref bool handled);

	/// <summary>
	/// Handlers for the exceptions that escape the main loop, by exception type; an exception gets the
	/// handler of its nearest registered type.
	/// </summary>
	public class ExceptionHandlersManager : Singleton<ExceptionHandlersManager>
	{
		private readonly Dictionary<Type, ExceptionHandler> handlers = new Dictionary<Type, ExceptionHandler>();

		private ExceptionHandlersManager()
		{
		}

		public void Register(Type exceptionType, ExceptionHandler handler)
		{
			lock (handlers)
				handlers[exceptionType] = handler;
		}

		public ExceptionHandler GetHandlerForException(Exception exception)
		{
			lock (handlers)
			{
				for (var type = exception.GetType(); type != null; type = type.BaseType)
				{
					ExceptionHandler handler;
					if (handlers.TryGetValue(type, out handler))
						return handler;
				}
			}
			return null;
		}
	}
}
