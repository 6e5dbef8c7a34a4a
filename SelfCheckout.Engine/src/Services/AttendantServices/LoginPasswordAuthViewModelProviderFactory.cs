/*
 * Lets an attendant authorize with a login and password through a modal input dialog. The factory
 * returns a new provider on each Create call, and every provider uses the factory's one dialog
 * service. The provider builds a dialog configuration from the cancellation token, an optional
 * ID-scanning flag and the nested validator. The nested validator binds one request's access right
 * to the caller's credentials validator. A No answer from the dialog reaches the caller as an
 * exception; any other answer lets the call complete.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Configuration;
using Core.Configuration.SafeAccess;
using Core.Resources;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.Services.AttendantServices
{
    internal class LoginPasswordAuthViewModelProviderFactory : IAttendantCredentialsProviderFactory
    {
        private readonly IModalDialogService dialogService;

        public LoginPasswordAuthViewModelProviderFactory([NotNull]IModalDialogService dialogService)
        {
            this.dialogService = dialogService;
        }

        public IAttendantCredentialsProvider Create()
        {
            return new LoginPasswordAuthViewModelProvider(dialogService);
        }

        /// <summary>
        /// Adapts an IAttendantCredentialsValidator to the dialog's IInputHostViewValidator by
        /// fixing the access right from one VerificationDetails.
        /// </summary>
        private class LoginPasswordAuthInputHostViewValidator : IInputHostViewValidator
        {
            private readonly VerificationDetails verificationDetails;
            private readonly IAttendantCredentialsValidator validator;

            public LoginPasswordAuthInputHostViewValidator([NotNull]VerificationDetails verificationDetails, [NotNull]IAttendantCredentialsValidator validator)
            {
                this.verificationDetails = verificationDetails;
                this.validator = validator;
            }

            public bool Validate(object input, out IMultiLangString errorMessage)
            {
                // Input that is not AttendantCredentials, null included, becomes credentials of
                // three empty strings, so the validator always gets an object and produces its own
                // error message.
                var credentials = (input as AttendantCredentials) ?? new AttendantCredentials(string.Empty, string.Empty, string.Empty);

                return validator.Validate(credentials,
                                          verificationDetails.AccessRight,
                                          out errorMessage);
            }
        }

        private class LoginPasswordAuthViewModelProvider : IAttendantCredentialsProvider
        {
            private readonly IModalDialogService dialogService;

            public LoginPasswordAuthViewModelProvider([NotNull]IModalDialogService dialogService)
            {
                this.dialogService = dialogService;
            }

            /// <summary>
            /// Throws TaskCanceledException when the user answers No, so callers treat a refused
            /// login like a cancelled task.
            /// </summary>
            public async Task ValidateCredentials(VerificationDetails verificationDetails, IAttendantCredentialsValidator validator, CancellationToken cancellationToken)
            {
                var configurationBuilder = new LoginPasswordAuthConfiguration.Builder()
                                .WithCancellationToken(cancellationToken);

                // The setting is read on every call and defaults to false when absent, so ID
                // scanning is offered only when it is configured as true.
                if (Config.Root.GetBoolOrDefault(n => n["AttendantLoginUsingIdAllowed"], false))
                {
                    configurationBuilder.WithIdScanningAllowed();
                }

                var configuration = configurationBuilder
                    .WithValidator(new LoginPasswordAuthInputHostViewValidator(verificationDetails, validator))
                    .Build();

                var answer = await dialogService.ShowInputDialog<Tuple<BasicOption, AttendantCredentials>>("LoginPasswordAuth", configuration);

                // Only the choice in Item1 is examined; any value other than BasicOption.No lets
                // the method return without error.
                if (answer.Item1 == BasicOption.No) throw new TaskCanceledException();
            }
        }
    }
}
