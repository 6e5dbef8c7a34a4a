/*
 * Runs the registered before-enter-payment actions in registration order, skipping those whose
 * ShouldExecute is false and awaiting the rest. The first executed action that returns anything
 * other than EnterConfirmed stops the chain, and its result is returned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using log4net;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Payments
{
    public class BeforeEnterPaymentViewHelper
    {
        private readonly List<IBeforeEnterPaymentViewAction> beforeEnterPaymentActions;

        private readonly ILog logger = LogManager.GetLogger(typeof(BeforeEnterPaymentViewHelper));

        public BeforeEnterPaymentViewHelper()
        {
            this.beforeEnterPaymentActions = new List<IBeforeEnterPaymentViewAction>();
        }

        public async Task<EnterPaymentResult> ExecuteAsync()
        {
            var result = EnterPaymentResult.EnterConfirmed;

            foreach (var action in this.beforeEnterPaymentActions)
            {
                var shouldExecute = action.ShouldExecute();

                this.logger.Info($"BeforeEnterPayment - {action.GetType().Name} should execute: {shouldExecute}");

                if (shouldExecute)
                {
                    result = await action.ExecuteAsync();
                    this.logger.Info($"BeforeEnterPayment - {action.GetType().Name}: result={result}");

                    // For example, if one action returns EnterCancelled, the actions registered
                    // after it are neither asked nor run.
                    if (result != EnterPaymentResult.EnterConfirmed)
                    {
                        break;
                    }
                }
            }

            // With an empty list, or when no action executes, EnterConfirmed is returned.
            return result;
        }

        public void RegisterAction(IBeforeEnterPaymentViewAction action)
        {
            this.beforeEnterPaymentActions.Add(action);
        }
    }
}
