/*
 * List of local shifts for a period, newest first. From here a shift is opened on the register,
 * the register's current shift is shown, or a selected shift is viewed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CashRegister.DB;
using CashRegister.DFS;

namespace CashRegister.UI
{
    public class UCShifts : UserControl
    {
        private readonly IMainController _Main;
        private DateTimePicker dtFrom;
        private DateTimePicker dtTo;
        private CGridView cGridView1;
        private BindingSource bsShifts;
        private Button btOpenShift;
        private Button btCurrentShift;
        private Button btViewShift;

        public UCShifts(IMainController main)
        {
            _Main = main;
            InitializeComponent();
        }

        /// <summary>
        /// The list is reloaded from Store for the two picker dates, which default to 30 days ago
        /// through today, and the selection returns to the first row.
        /// </summary>
        public void RefreshView()
        {
            bsShifts.Position = 0;
            bsShifts.DataSource = Store.GetShifts(dtFrom.Value, dtTo.Value).ToList();
            // A null State counts as closed, so only opening is offered; in any state other than
            // Closed, only the current-shift button is enabled.
            bool closed = _Main.State == null || _Main.State.State == CashRegisterState.Closed;
            btOpenShift.Enabled = closed;
            btCurrentShift.Enabled = !closed;
        }

        private async void btOpenShift_Click(object sender, EventArgs e)
        {
            // The await happens inside an async void handler, so the click returns at once, and
            // this view is not refreshed here.
            await _Main.OpenShift();
        }

        private void btCurrentShift_Click(object sender, EventArgs e)
        {
            _Main.ViewCurrentShift();
        }

        private void btViewShift_Click(object sender, EventArgs e)
        {
            // Nothing is done when no row is selected.
            if (bsShifts.Current is DBShift shift)
                _Main.ViewSelectedShift(shift);
        }

        /// <summary>
        /// Double-clicking a data row (row index 0 or more, not the header) acts as the view
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            var pnlTop = new Panel { Dock = DockStyle.Top, Height = 40 };
            var pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 48 };
            dtFrom = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(96, 8), Width = 120, Value = DateTime.Today.AddDays(-30) };
            dtTo = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(256, 8), Width = 120, Value = DateTime.Today };
            var btRefresh = new Button { Text = "Оновити", Location = new Point(392, 8), Size = new Size(96, 23) };
            btRefresh.Click += (s, e) => RefreshView();
            pnlTop.Controls.AddRange(new Control[] {
                new Label { Text = "Зміни з", Location = new Point(0, 11), AutoSize = true }, dtFrom,
                new Label { Text = "по", Location = new Point(228, 11), AutoSize = true }, dtTo, btRefresh });

            bsShifts = new BindingSource { DataSource = typeof(DBShift) };
            cGridView1 = CGridView.ReadOnlyList(bsShifts, CGridView.Column("ShiftId", "Зміна"), CGridView.Column("DateBeg", "Відкрита", "g"), CGridView.Column("DateEnd", "Закрита", "g"),
                CGridView.Column("OperNAME", "Оператор"), CGridView.Column("RROFiscal", "Фіскальний номер РРО"));
            cGridView1.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) btViewShift_Click(s, e); };

            btOpenShift = new Button { Text = "Відкрити зміну", Location = new Point(0, 24), Size = new Size(120, 23) };
            btOpenShift.Click += btOpenShift_Click;
            btCurrentShift = new Button { Text = "Поточна зміна", Location = new Point(136, 24), Size = new Size(120, 23) };
            btCurrentShift.Click += btCurrentShift_Click;
            btViewShift = new Button { Text = "Переглянути", Location = new Point(272, 24), Size = new Size(120, 23) };
            btViewShift.Click += btViewShift_Click;
            pnlBottom.Controls.AddRange(new Control[] { btOpenShift, btCurrentShift, btViewShift });

            Controls.Add(cGridView1);
            Controls.Add(pnlBottom);
            Controls.Add(pnlTop);
            Padding = new Padding(0, 8, 0, 0);
            Size = new Size(685, 499);
        }
    }
}
