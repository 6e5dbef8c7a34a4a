using System;

namespace SelfCheckout.Drivers.Scales.ShekelSecurityScale
{
    public enum CommunicationStatus
    {
        Successful,
        ImpossibleWrite,
        ImpossibleOpen,
        ImpossibleClose,
        ImpossibleRead,
        EmptyDataToRead,
        TimeoutError
    }

    /// <summary>
    /// Status character of the scale's "?" reply, read as bit flags.
    /// </summary>
    [Flags]
    public enum WeightPlateStatus : byte
    {
        Undefined = 0,
        OverCapacity = 1,
        TransmissionInMotion = 2,
        UnderZero = 4,
        CenterOfZero = 8
    }
}
