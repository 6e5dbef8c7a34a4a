/*
 * Where the attendant's barcode leads (AttendantBarcodeHandler): the attendant logs in and gets the
 * panel, or the dialog waiting for an attendant gets the session.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    [NavigationTarget(CommonNavigationTargets.Attendant)]
    public class AttendantViewModel : Screen
    {
        private readonly IModalDialogService dialogService;

        public AttendantViewModel(IModalDialogService dialogService)
        {
            this.dialogService = dialogService;
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            TryClose();
            dialogService.ShowAttendantPanel();
        }
    }
}
