/*
 * Hooks for logging RestSharp calls: the request itself, then success with its response or failure
 * with an exception or text, each carrying start and end times.
 */
using System;
using RestSharp;

namespace SelfCheckout.Engine.Communication
{
	public interface ILoggingStrategy
	{
		void LogRequest(RestClient client, IRestRequest request);
		void LogSuccess(RestClient client, IRestRequest request, IRestResponse response, DateTime executionStartTime, DateTime executionEndTime);
		void LogFailure(RestClient client, IRestRequest request, Exception exception, DateTime executionStartTime, DateTime executionEndTime);
		void LogFailure(RestClient client, IRestRequest request, string message, DateTime executionStartTime, DateTime executionEndTime);
	}
}
