/*
 * Exception that carries only a message, passed straight to Exception.
 */
using System;

namespace Core.Tools.SpringExpressions
{
	public class AbortExpressionEvaluationException : Exception
	{
		public AbortExpressionEvaluationException(string message)
			: base(message)
		{
		}
	}
}
