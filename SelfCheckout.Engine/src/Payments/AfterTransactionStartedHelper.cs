/*
 * Runs the registered after-transaction-started actions in registration order, asking each whether
 * it should execute and awaiting the ones that do. The chain stops at the first executed action
 * whose result is not Continue, and that result is returned. Each decision and each result is
 * logged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using log4net;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Payments
{
    public class AfterTransactionStartedHelper
    {
        private readonly List<IAfterTransactionStartedAction> afterTransactionStartedActions;

        private readonly ILog logger = LogManager.GetLogger(typeof(AfterTransactionStartedHelper));

        public AfterTransactionStartedHelper()
        {
            this.afterTransactionStartedActions = new List<IAfterTransactionStartedAction>();
        }

        public async Task<ChainedActionResult> ExecuteAsync()
        {
            var result = ChainedActionResult.Continue;

            foreach (var action in this.afterTransactionStartedActions)
            {
                var shouldExecute = action.ShouldExecute();

                this.logger.Info($"AfterTransactionStarted - {action.GetType().Name} should execute: {shouldExecute}");

                if (shouldExecute)
                {
                    result = await action.ExecuteAsync();
                    this.logger.Info($"AfterTransactionStarted - {action.GetType().Name}: result={result}");

                    // Any result other than Continue ends the chain, and the later actions are not
                    // asked.
                    if (result != ChainedActionResult.Continue)
                    {
                        break;
                    }
                }
            }

            // With no actions registered, or none that execute, the result stays Continue.
            return result;
        }

        public void RegisterAction(IAfterTransactionStartedAction action)
        {
            this.afterTransactionStartedActions.Add(action);
        }
    }
}
