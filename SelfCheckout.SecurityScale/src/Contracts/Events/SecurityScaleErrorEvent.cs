/*
 * Abstract base that groups the error events; it adds nothing to SecurityScaleEvent.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public abstract class SecurityScaleErrorEvent : SecurityScaleEvent
    {
    }
}
