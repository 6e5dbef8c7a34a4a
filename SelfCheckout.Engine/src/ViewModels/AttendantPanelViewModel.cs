/*
 * The attendant's panel, opened for a verified attendant session: shows the panel plug-ins (receipt,
 * workstation, plug-in panels) by priority, each knowing this panel as its host. It lists the
 * receipt's positions and tells its plug-ins when the attendant selects another one. Closing it ends the
 * attendant's session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Caliburn.Micro;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Engine.ViewModels
{
    public class AttendantPanelViewModel : Conductor<IAttendantPanelPluginViewModel>.Collection.OneActive,
        IObservable<AttendantPanelSelectedPositionChangedEvent>
    {
        private readonly Subject<AttendantPanelSelectedPositionChangedEvent> selectedPositionChanges = new Subject<AttendantPanelSelectedPositionChangedEvent>();
        private ReceiptPosition selectedPosition;

        public AttendantPanelViewModel(IAttendantSession attendantSession, IEnumerable<IAttendantPanelPluginViewModel> plugins, LorleRelRegisterService cashRegisterService)
        {
            AttendantSession = attendantSession;
            ReceiptDto = new ReceiptPositions(cashRegisterService.Receipt?.Positions ?? Enumerable.Empty<ReceiptPosition>());
            foreach (var plugin in plugins.Where(p => !p.IsHidden).OrderBy(p => p.Priority))
            {
                plugin.Host = this;
                Items.Add(plugin);
            }
        }

        public IAttendantSession AttendantSession { get; }

        /// <summary>The receipt as it was when the panel opened; position indexes match the cash register's receipt.</summary>
        public ReceiptPositions ReceiptDto { get; }

        public List<ReceiptPosition> Positions => ReceiptDto.Positions;

        public ReceiptPosition SelectedPosition
        {
            get => selectedPosition;
            set
            {
                selectedPosition = value;
                NotifyOfPropertyChange(() => SelectedPosition);
                selectedPositionChanges.OnNext(new AttendantPanelSelectedPositionChangedEvent(value));
            }
        }

        public void Close()
        {
            TryClose();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            if (close)
            {
                AttendantSession.Dispose();
            }
        }

        public IDisposable Subscribe(IObserver<AttendantPanelSelectedPositionChangedEvent> observer)
        {
            return selectedPositionChanges.Subscribe(observer);
        }

        public class ReceiptPositions
        {
            public ReceiptPositions(IEnumerable<ReceiptPosition> positions)
            {
                Positions = positions.ToList();
            }

            public List<ReceiptPosition> Positions { get; }
        }
    }

    public class AttendantPanelSelectedPositionChangedEvent
    {
        public AttendantPanelSelectedPositionChangedEvent(ReceiptPosition selectedPosition)
        {
            SelectedPosition = selectedPosition;
        }

        public ReceiptPosition SelectedPosition { get; }
    }
}
