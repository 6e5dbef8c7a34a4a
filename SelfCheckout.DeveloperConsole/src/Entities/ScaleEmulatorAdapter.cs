/*
 * Gives two kinds of scale emulator one IScaleManipulator surface, so the console can read and
 * change weight and error state the same way for both. The security adapter keeps its own copy of
 * the last error code it was given and reports that copy, while it forwards weight calls and error
 * changes to its emulator. The customer adapter forwards every call, including the error read, to
 * its emulator, which is ScaleEmulator under the CustomerScaleEmulator alias.
 */
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces.Scales;
using CashRegister.Base.Interfaces;

namespace SelfCheckout.DeveloperConsole.Entities
{
    using CustomerScaleEmulator = ScaleEmulator;

    abstract class ScaleEmulatorAdapter : IScaleManipulator
    {
        public abstract int GetWeight();
        public abstract ScaleErrorCode GetErrorCode();
        public abstract void IncrementWeight(int deltaWeight);
        public abstract void SetErrorCode(ScaleErrorCode error);
    }

    sealed class SecurityScaleEmulatorAdapter : ScaleEmulatorAdapter
    {
        /// <summary>
        /// Holds the last code passed to SetErrorCode and starts at default(ScaleErrorCode);
        /// GetErrorCode returns this field and never asks the emulator.
        /// </summary>
        private ScaleErrorCode errorCode;

        private readonly SecurityScaleEmulator emulator;

        public override int GetWeight() { return emulator.GetWeight(); }
        public override ScaleErrorCode GetErrorCode() { return errorCode; }
        public override void IncrementWeight(int deltaWeight) { emulator.IncrementWeight(deltaWeight); }
        public override void SetErrorCode(ScaleErrorCode error)
        {
            // Stored before forwarding, so GetErrorCode reports the new code even if the emulator
            // call throws.
            errorCode = error;
            emulator.SetErrorCode(error);
        }

        public SecurityScaleEmulatorAdapter(SecurityScaleEmulator emulator)
        {
            this.emulator = emulator;
        }
    }

    sealed class CustomerScaleEmulatorAdapter : ScaleEmulatorAdapter
    {

        private readonly CustomerScaleEmulator emulator;

        public override int GetWeight() { return emulator.GetWeight(); }
        /// <summary>
        /// Read straight from the emulator, so a code the emulator sets itself is visible here.
        /// </summary>
        public override ScaleErrorCode GetErrorCode() { return emulator.GetErrorCode(); }
        public override void IncrementWeight(int deltaWeight) { emulator.IncrementWeight(deltaWeight); }
        public override void SetErrorCode(ScaleErrorCode error) { emulator.SetErrorCode(error); }

        public CustomerScaleEmulatorAdapter(CustomerScaleEmulator emulator)
        {
            this.emulator = emulator;
        }
    }
}
