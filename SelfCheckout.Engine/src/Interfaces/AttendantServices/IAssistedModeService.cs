/*
 * Starts and stops assisted mode, and tells whether it may start during a customer transaction or
 * a cashier shift.
 */
namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
    public interface IAssistedModeService
    {
        void StartAssistedMode();

        void StopAssistedMode();

        bool CanStartInCustomerTransaction();

        bool CanStartOnCashierShift();
    }
}
