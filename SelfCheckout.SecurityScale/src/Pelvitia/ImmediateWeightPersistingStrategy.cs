/*
 * Runs a request's store action at once, then runs its completion callback whether or not the
 * store threw.
 */
using System;

namespace SelfCheckout.SecurityScale.Pelvitia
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
                // Runs even when DoStore throws, so the callback finishes before the exception
                // reaches the caller.
                request.AfterStoredOrAbandoned();
            }
        }
    }
}
