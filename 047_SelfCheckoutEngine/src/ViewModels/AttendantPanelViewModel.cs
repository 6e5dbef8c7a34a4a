/*
 * The attendant's panel, opened for a verified attendant session: shows the panel plug-ins (receipt,
 * workstation, plug-in panels) by priority, each knowing this panel as its host.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Engine.ViewModels
{
    public class AttendantPanelViewModel : Conductor<IAttendantPanelPluginViewModel>.Collection.OneActive
    {
        public AttendantPanelViewModel(IAttendantSession attendantSession, IEnumerable<IAttendantPanelPluginViewModel> plugins)
        {
            AttendantSession = attendantSession;
            foreach (var plugin in plugins.Where(p => !p.IsHidden).OrderBy(p => p.Priority))
            {
                plugin.Host = this;
                Items.Add(plugin);
            }
        }

        public IAttendantSession AttendantSession { get; }
    }
}
