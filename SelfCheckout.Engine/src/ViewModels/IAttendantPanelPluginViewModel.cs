/*
 * Screen plugged into an AttendantPanelViewModel, with a priority, a header, a hidden flag and a
 * settable Host.
 */
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels
{
    public interface IAttendantPanelPluginViewModel : IScreen
    {
        int Priority { get; }

        string DisplayHeader { get; }

        bool IsHidden { get; }

        AttendantPanelViewModel Host { get; set; }
    }
}
