/*
 * Customer-data dialog whose outcome is delivered through TaskCompletionSource; callers await its
 * Task. Confirm completes with Accept and the form's customer, which already holds the edits made
 * through the CustomerForm fields. Cancel completes with Cancel and null. Both then close the
 * screen.
 */
using System.Reflection;
using System.Threading.Tasks;
using Caliburn.Micro;
using log4net;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.ViewModels
{
    public class ProvideCustomerViewModel : Screen
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ProvideCustomerViewModel(CustomerForm customerForm)
        {
            Form = customerForm;
            TaskCompletionSource = new TaskCompletionSource<System.Tuple<BasicOption?, CustomerDto>>();
        }

        public TaskCompletionSource<System.Tuple<BasicOption?, CustomerDto>> TaskCompletionSource { get; }

        public void Confirm()
        {
            logger.InfoFormat("Provided customer data {0}", Form.Customer);
            // SetResult throws InvalidOperationException if the task is already complete, so only
            // one of Confirm or Cancel may run per instance.
            TaskCompletionSource.SetResult(new System.Tuple<BasicOption?, CustomerDto>(BasicOption.Accept, Form.Customer));
            this.TryClose();
        }

        public void Cancel()
        {
            logger.Info("Data providing cancelled");
            TaskCompletionSource.SetResult(new System.Tuple<BasicOption?, CustomerDto>(BasicOption.Cancel, null));
            this.TryClose();
        }

        public CustomerForm Form { get; }
    }
}
