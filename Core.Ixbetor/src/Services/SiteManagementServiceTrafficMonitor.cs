/*
 * A Castle DynamicProxy interceptor that writes a debug line before and after each intercepted
 * call. If the call throws, it logs the exception and rethrows it unchanged. Arguments and return
 * values appear only as runtime type names or "NULL", never as their values.
 */
using Castle.DynamicProxy;
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Tools;
using System;
using System.Linq;
using System.Text;
using Core.Ixbetor.Contract;

namespace Core.Ixbetor.Services
{
	public class SiteManagementServiceTrafficMonitor : IInterceptor
	{
		public void Intercept(IInvocation invocation)
		{
			try
			{
				Log.Instance.LogDebug(CreateBeforeInvocationLogString(invocation));
				invocation.Proceed();
				Log.Instance.LogDebug(CreateAfterInvocationLogString(invocation));
			}
			catch (Exception ex)
			{
				Log.Instance.LogDebug("Method <{0}> exited with exception <{1}>", invocation.Method.Name, ex);
				throw ;
			}
		}

		private static string CreateBeforeInvocationLogString(IInvocation invocation)
		{
			var stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("Calling method <{0}> with arguments <", invocation.Method.Name);
			foreach (var argument in invocation.Arguments)
			{
				var argumentString = argument == null ? "NULL" : CreateArgumentLogString(argument);
				stringBuilder.Append(argumentString).Append(",");
			}
			// Drops the trailing comma; a call with no arguments logs "<>".
			if ( invocation.Arguments.Any() ) stringBuilder.Length -= 1;
			stringBuilder.Append(">");

			return stringBuilder.ToString();
		}

		private static string CreateAfterInvocationLogString(IInvocation invocation)
		{
			return string.Format("Method <{0}> exited with result <{1}>", invocation.Method.Name, invocation.ReturnValue == null ? "NULL" : CreateArgumentLogString(invocation.ReturnValue));
		}

		private static string CreateArgumentLogString(object argument)
		{
			var type = argument.GetType();
			// Both branches return the type name, so strings and primitives are also logged
			// without their values.
			if (type == typeof(string) || type.IsPrimitive)
			{
				return type.ToString();
			}
			return type.ToString();
		}
	}
}
