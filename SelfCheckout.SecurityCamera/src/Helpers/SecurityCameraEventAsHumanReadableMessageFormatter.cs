/*
 * Visitor that turns a camera event into a localized string. Both overloads build the resource key
 * from the event type's name, so visiting SecurityCameraCustomerInSightEvent requests
 * SecurityCamera.EventDescription.SecurityCameraCustomerInSightEvent. The result is kept in
 * AsHumanReadableMessage, which stays null until a Visit runs.
 */
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Interfaces;
using SelfCheckout.Engine.Localization;
using Core.Resources;

namespace SelfCheckout.SecurityCamera.Helpers
{
    internal class SecurityCameraEventAsHumanReadableMessageFormatter : ISecurityCameraEventVisitor
    {
        public IMultiLangString AsHumanReadableMessage { get; private set; }

        public void Visit(SecurityCameraCustomerInSightEvent @event)
        {
            AsHumanReadableMessage = GetResource(@event.GetType().Name);
        }

        public void Visit(SecurityCameraCustomerOutOfSightEvent @event)
        {
            AsHumanReadableMessage = GetResource(@event.GetType().Name);
        }

        private IMultiLangString GetResource(string resourceId)
        {
            return MultiLangStringFactory.Create($"SecurityCamera.EventDescription.{resourceId}");
        }
    }
}
