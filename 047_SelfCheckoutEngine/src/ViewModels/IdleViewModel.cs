/*
 * Screen of the closed lane (ModalDialogService.OpenIdleScreen).
 */
using Caliburn.Micro;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    [NavigationTarget(CommonNavigationTargets.Idle)]
    public class IdleViewModel : Screen
    {
    }
}
