using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Communication;
using SelfCheckout.Engine.Interfaces.Configurations;

namespace SelfCheckout.Bootstrapper
{
    /// <summary>
    /// Starts the listener the cash register calls (messages, data requests, heartbeat, restart),
    /// serving every NancyModule of the container on the message server port.
    /// </summary>
    internal class PosCommunicationApplicationStartupItem : IApplicationStartupItem
    {
        private readonly NancyListener nancyListener;

        public PosCommunicationApplicationStartupItem(NancyListener nancyListener)
        {
            this.nancyListener = nancyListener;
        }

        public void BeforeMainWindow(ApplicationStartupContext context)
        {
            this.nancyListener.Start(Singleton<ApplicationConfiguration>.Instance.MessageServer);
        }

        public void AfterMainWindow(ApplicationStartupContext context)
        {
        }
    }
}
