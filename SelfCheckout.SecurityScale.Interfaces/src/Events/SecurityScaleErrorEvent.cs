/*
 * Abstract base with no members that lets the error kinds of scale event be matched as one type.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public abstract class SecurityScaleErrorEvent : SecurityScaleEvent
    {
    }
}
