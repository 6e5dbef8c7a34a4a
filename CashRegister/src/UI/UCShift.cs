/*
 * Documents of one shift (receipts, service documents, shift open/close and the Z-report). A
 * document is opened by its uid; the register's open shift can be closed here.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CashRegister.DB;

namespace CashRegister.UI
{
    public class UCShift : UserControl
    {
        private readonly IMainController _Main;
        /// <summary>
        /// _Shift is the shift last passed to RefreshView, and its DBId is what closing uses.
        /// </summary>
        private DBShift _Shift;
        private Label lblShift;
        private CGridView cGridView1;
        private BindingSource bsHeads;
        private Button btCloseShift;

        public UCShift(IMainController main)
        {
            _Main = main;
            InitializeComponent();
        }

        public void RefreshView(DBShift shift, bool readOnly, bool lastRec)
        {
            _Shift = shift;
            // For an open shift DateEnd has no value, so the text holds only the shift number,
            // opening time and operator; once DateEnd is set, its time goes before the operator.
            lblShift.Text = $"Зміна {shift.ShiftId}, відкрита {shift.DateBeg:g}" + (shift.DateEnd.HasValue ? $", закрита {shift.DateEnd:g}" : string.Empty) + $", оператор {shift.OperNAME}";
            // The selection starts at the first row. With lastRec and 5 documents, the later step
            // moves Position to 4, the last row.
            bsHeads.Position = 0;
            bsHeads.DataSource = Store.GetCheckHeads(shift.DBId).ToList();
            if (lastRec && bsHeads.Count > 0)
                bsHeads.Position = bsHeads.Count - 1;
            // The close button is hidden whenever the caller marks the shift read-only.
            btCloseShift.Visible = !readOnly;
        }

        private void btView_Click(object sender, EventArgs e)
        {
            // When the list is empty, Current is null and nothing happens.
            if (bsHeads.Current is DBCheckHead head)
                _Main.ShowCheck(head.Uid);
        }

        private async void btCloseShift_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Закрити зміну та сформувати Z-звіт?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The shift is passed by DBId, the same key that Store.GetCheckHeads uses, not by the
            // ShiftId shown in the header.
            await _Main.CloseShift(_Shift.DBId);
        }

        /// <summary>
        /// Double-clicking a data row (RowIndex 0 or more, which excludes the header) does the same
        /// as the view button.
        /// </summary>
        private void InitializeComponent()
        {
            lblShift = new Label { Dock = DockStyle.Top, Height = 32, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ButtonFace };
            var pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 48 };
            bsHeads = new BindingSource { DataSource = typeof(DBCheckHead) };
            cGridView1 = CGridView.ReadOnlyList(bsHeads, CGridView.Column("HeadTypeName", "Документ"), CGridView.Column("OrderNum", "№"), CGridView.Column("OrderTaxNum", "Фіскальний номер"),
                CGridView.Column("OrderDate", "Дата", "g"), CGridView.Column("TotalSum", "Сума", "#0.00"), CGridView.Column("Cashier", "Касир"));
            cGridView1.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) btView_Click(s, e); };

            var btShifts = new Button { Text = "Перелік змін", Location = new Point(0, 24), Size = new Size(120, 23) };
            btShifts.Click += (s, e) => _Main.ShowShifts();
            var btView = new Button { Text = "Переглянути", Location = new Point(136, 24), Size = new Size(120, 23) };
            btView.Click += btView_Click;
            btCloseShift = new Button { Text = "Закрити зміну", Location = new Point(272, 24), Size = new Size(120, 23) };
            btCloseShift.Click += btCloseShift_Click;
            pnlBottom.Controls.AddRange(new Control[] { btShifts, btView, btCloseShift });

            Controls.Add(cGridView1);
            Controls.Add(pnlBottom);
            Controls.Add(lblShift);
            Padding = new Padding(0, 8, 0, 0);
            Size = new Size(685, 499);
        }
    }
}
