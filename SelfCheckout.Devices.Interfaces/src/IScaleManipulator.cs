/*
 * Declares operations that change a scale's weight by a delta and set its error code.
 */
using CashRegister.Base.Interfaces;

namespace SelfCheckout.Devices.Interfaces
{
    public interface IScaleManipulator
    {
        void IncrementWeight(int deltaWeight);

        void SetErrorCode(ScaleErrorCode error);
    }
}
