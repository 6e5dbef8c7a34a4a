/*
 * Startup step that runs before the main window appears. It posts a translated initialization
 * message to the startup status notifier and then starts the remote management service with the
 * MessageServer settings from the application configuration singleton. Nothing is done after the
 * main window.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.RemoteManagement.Interfaces;
using Core.Types;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.RemoteManagement {
    internal class PosCommunicationApplicationStartupItem : IApplicationStartupItem {
        private readonly IScoRemoteManagementService scoRemoteManagementService;

        public PosCommunicationApplicationStartupItem(IScoRemoteManagementService scoRemoteManagementService) {
            this.scoRemoteManagementService = scoRemoteManagementService;
        }

        public void BeforeMainWindow(ApplicationStartupContext context) {
            context.StatusNotifier.Put(new ApplicationStartupMessage() {
                Message = TranslationSource.Instance["RemoteManagement.Initialization"]
            });

            scoRemoteManagementService.Start(Singleton<ApplicationConfiguration>.Instance.MessageServer);
        }

        public void AfterMainWindow(ApplicationStartupContext context) { }
    }
}
