/*
 * Outcome codes for a beam command: Ok, plus timeout, bad input, unsupported color, unknown and
 * transmission failures.
 */
namespace SelfCheckout.Base.Interfaces
{
    public enum BeamErrorCode
    {
        Ok,
        TimeOut,
        BadInputData,
        UnsupportedColor,
        UnknownError,
        TransmissionError
    }
}
