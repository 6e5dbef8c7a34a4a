/*
 * Holds the attendant credentials typed into the console and opens the attendant panel with a
 * credentials provider that checks them. OpenAttendantPanel hands the dialog service a factory
 * that wraps this view model. Each provider the factory creates reads Login, Password and
 * BarcodeLoginId only when validation runs, so edits made after the panel opens apply to the next
 * check. Validation runs synchronously: a rejected set throws, and an accepted set returns a
 * completed task.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.Engine;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.DeveloperConsole.ViewModels {
  internal class DeveloperConsoleAttendantViewModel : Screen {
    private string login, password, barcodeLoginId;
    private bool? attendantVerifiedSuccessfully;
    [NotNull]
    private readonly IModalDialogService dialogService;

    public string Login {
      get { return login; }
      set {
        login = value;
        NotifyOfPropertyChange(() => Login);
      }
    }

    public string Password {
      get { return password; }
      set {
        password = value;
        NotifyOfPropertyChange(() => Password);
      }
    }

    public ObservableCollection<AttendantCommand> Commands { get; set; }

    public string BarcodeLoginId {
      get { return barcodeLoginId; }
      set {
        barcodeLoginId = value;
        NotifyOfPropertyChange(() => BarcodeLoginId);
      }
    }

    public bool? AttendantVerifiedSuccessfully {
      get { return attendantVerifiedSuccessfully; }

      set {
        // Skips the change notification when the value is unchanged, and Equals also treats two
        // nulls as equal, so null to null raises nothing.
        if (Equals(value, attendantVerifiedSuccessfully)) {
          return;
        }

        attendantVerifiedSuccessfully = value;
        NotifyOfPropertyChange(() => AttendantVerifiedSuccessfully);
      }
    }

    public DeveloperConsoleAttendantViewModel([NotNull] IModalDialogService dialogService) {
      this.dialogService = dialogService;
    }

    [UsedImplicitly]
    public void OpenAttendantPanel() {
      // A new factory is made per call, and it keeps a reference to this view model rather than
      // copies of its fields.
      dialogService.ShowAttendantPanel(new DeveloperConsoleAttendantCredentialsProviderFactory(this));
    }

    private class DeveloperConsoleAttendantCredentialsProviderFactory : IAttendantCredentialsProviderFactory {
      private readonly DeveloperConsoleAttendantViewModel host;

      public DeveloperConsoleAttendantCredentialsProviderFactory([NotNull] DeveloperConsoleAttendantViewModel host) {
        this.host = host;
      }

      public IAttendantCredentialsProvider Create() {
        return new DeveloperConsoleAttendantCredentialsProvider(host);
      }

      private class DeveloperConsoleAttendantCredentialsProvider : IAttendantCredentialsProvider {
        private readonly DeveloperConsoleAttendantViewModel host;

        public Task ValidateCredentials(VerificationDetails verificationDetails, IAttendantCredentialsValidator validator,
            CancellationToken cancellationToken) {
          // The values are read here, at validation time, not when the provider is created.
          var testedCredentials = new AttendantCredentials(host.Login, host.Password, host.BarcodeLoginId);

          // The validator's out value is discarded, so only the pass or fail result decides the
          // outcome.
          if (!validator.Validate(testedCredentials, verificationDetails.AccessRight, out _)) {
            // The method is not async, so this exception reaches the caller directly instead of
            // being wrapped in a returned task.
            throw new TaskCanceledException();
          }

          // The true value carries no meaning; it only gives an already completed Task for
          // accepted credentials.
          return Task.FromResult(true);
        }

        public DeveloperConsoleAttendantCredentialsProvider(DeveloperConsoleAttendantViewModel host) {
          this.host = host;
        }
      }
    }
  }
}
