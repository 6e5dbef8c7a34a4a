/*
 * Runs each persisting request synchronously, always calls its completion callback afterwards, and
 * rethrows any store failure to the caller.
 */
using System.Collections.Concurrent;
using System;

namespace SelfCheckout.GarvoTix.Services
{
	internal class ImmediateWeightPersistingStrategy : IWeightPersistingStrategy
	{
		public void AddRequest(Request request)
		{
			try
			{
				request.DoStore();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				request.AfterStoredOrAbandoned();
			}
		}
	}
}
