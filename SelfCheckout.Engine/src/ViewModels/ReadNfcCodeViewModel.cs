/*
 * Waits for an NFC card UID. On first initialization it starts an asynchronous UID read, and the
 * reader's callback completes TaskCompletionSource with the UID and closes the screen. Cancel
 * aborts the read and completes the task with an empty string. Read errors other than an abort
 * fault the task. TrySet calls are used throughout, so whichever of Cancel and the callback comes
 * first decides the result and the other has no effect.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Types;
using log4net;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    [NavigationTarget("ReadNfcCode")]
    internal class ReadNfcCodeViewModel : Screen, IInputScreen<string>
    {
        readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private readonly INfcReader nfcReader;
        private IAsyncResult _asyncRes;

        public ReadNfcCodeViewModel(INfcReader nfcReader)
        {
            this.nfcReader = nfcReader;
            this.TaskCompletionSource = new TaskCompletionSource<string>();
        }

        public void Cancel()
        {
            nfcReader.AbortRead();
            this.TaskCompletionSource.TrySetResult(String.Empty);
            this.TryClose();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Int32.MaxValue is passed as the read's first argument; OnReadNfc runs when the
            // reader finishes.
            _asyncRes = nfcReader.BeginUidRead(Int32.MaxValue, OnReadNfc, null);
        }

        private void OnReadNfc(IAsyncResult ar)
        {
            // An NfcReadAbortException is swallowed because it follows Cancel's AbortRead, and
            // Cancel completes the task itself.
            try
            {
                this.TaskCompletionSource.TrySetResult(nfcReader.EndRead(_asyncRes));
                // Reading Result does not block here: the task is already complete, holding either
                // this UID or the empty string from an earlier Cancel.
                logger.Info("[NfcCardReadUidState][OnReadNfc]: " + (TaskCompletionSource?.Task?.Result ?? "NULL"));
                this.TryClose();
            }
            catch (NfcReadAbortException)
            {
            }
            catch (NfcCardReadException nfcx)
            {
                logger.Error($"[NfcCardReadUidState][OnReadNfc]: {nfcx.Message}\r\n\t{nfcx}");
                // Faulting the task makes an awaiting caller rethrow the read error; the screen is
                // not closed on this path.
                this.TaskCompletionSource.TrySetException(nfcx);
            }
            catch (Exception x)
            {
                // Any other failure is logged and faults the task in the same way.
                logger.Error($"[NfcCardReadUidState][OnReadNfc]: {x.Message}\r\n\t{x}");
                this.TaskCompletionSource.TrySetException(x);
            }
        }

        public TaskCompletionSource<string> TaskCompletionSource { get; private set; }
        public string Message { get; set; }
        public string LocalizationKey { get; set; }
    }
}
