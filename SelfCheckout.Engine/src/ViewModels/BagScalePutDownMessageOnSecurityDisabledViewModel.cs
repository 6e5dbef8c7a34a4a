/*
 * Screen that carries an article, an optional quantity and a message, and plays an optional voice
 * message when it is first initialized and stops it when deactivated. Init must be called before
 * the screen is activated, because OnInitialize reads VoiceMessage to start playback.
 */
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.ViewModels
{
    public class BagScalePutDownMessageOnSecurityDisabledViewModel : Conductor<IScreen>.Collection.AllActive
    {
        private readonly ITaskExecutor taskExecutor;
        private readonly VoiceMessagePlayer voiceMessagePlayer;

        public BagScalePutDownMessageOnSecurityDisabledViewModel(ICustomerAuditoryInformation auditoryInformation, ITaskExecutor taskExecutor)
        {
            // Each screen owns its own player built over the injected auditory information, so the
            // Stop in OnDeactivate affects only this screen's playback.
            voiceMessagePlayer = new VoiceMessagePlayer(auditoryInformation);
            this.taskExecutor = taskExecutor;
        }

        public void Init(Article article, long? articleQuantity, string message, AuditoryInformationType? voiceMessage)
        {
            Article = article;
            ArticleQuantity = articleQuantity;
            Message = message;
            VoiceMessage = voiceMessage;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            PlayVoiceMessage();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            voiceMessagePlayer.Stop();
        }

        private void PlayVoiceMessage()
        {
            // Playback is handed to the task executor so initialization does not wait for the
            // message to finish; VoiceMessage is read when the task runs.
            taskExecutor.ExecuteAsync(() => voiceMessagePlayer.Play(VoiceMessage));
        }

        public Article Article { get; set; }
        public long? ArticleQuantity { get; set; }
        public string Message { get; set; }
        public AuditoryInformationType? VoiceMessage { get; set; }
    }
}
