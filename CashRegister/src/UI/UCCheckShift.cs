/*
 * Read-only view of a shift-opening or shift-closing document.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CashRegister.DFS;

namespace CashRegister.UI
{
    public class UCCheckShift : UserControl
    {
        private readonly IMainController _Main;
        /// <summary>
        /// _ShiftId is kept so that the back button wired in InitializeComponent returns to this
        /// document's shift.
        /// </summary>
        private int _ShiftId;
        private Label lblTitle;
        private TextBox tbCheckNum;
        private TextBox tbCheckFNum;
        private TextBox tbCheckDate;
        private TextBox tbCashier;

        public UCCheckShift(IMainController main)
        {
            _Main = main;
            InitializeComponent();
        }

        /// <summary>
        /// Every field is read from check, so it must not be null; only the fiscal number can come
        /// out blank, when OrderTaxNum is null.
        /// </summary>
        public void RefreshView(int shiftId, DFSCheck check)
        {
            _ShiftId = shiftId;
            lblTitle.Text = check.DocTypeName;
            tbCheckNum.Text = check.OrderNum.ToString();
            tbCheckFNum.Text = check.OrderTaxNum?.ToString();
            tbCheckDate.Text = check.OrderDate.ToString();
            tbCashier.Text = check.Cashier;
        }

        private void InitializeComponent()
        {
            lblTitle = new Label { Location = new Point(0, 8), AutoSize = true, Font = new Font(Font.FontFamily, 12F, FontStyle.Bold) };
            tbCheckNum = new TextBox { Location = new Point(160, 48), Width = 144, ReadOnly = true };
            tbCheckFNum = new TextBox { Location = new Point(160, 80), Width = 144, ReadOnly = true };
            tbCheckDate = new TextBox { Location = new Point(160, 112), Width = 144, ReadOnly = true };
            tbCashier = new TextBox { Location = new Point(160, 144), Width = 288, ReadOnly = true };
            var btBack = new Button { Text = "Перелік чеків", Location = new Point(0, 192), Size = new Size(144, 40) };
            btBack.Click += (s, e) => _Main.ShowShift(_ShiftId, false);
            Controls.AddRange(new Control[] {
                lblTitle,
                new Label { Text = "Документ №", Location = new Point(0, 51), AutoSize = true }, tbCheckNum,
                new Label { Text = "Фіскальний номер", Location = new Point(0, 83), AutoSize = true }, tbCheckFNum,
                new Label { Text = "Від", Location = new Point(0, 115), AutoSize = true }, tbCheckDate,
                new Label { Text = "Касир", Location = new Point(0, 147), AutoSize = true }, tbCashier,
                btBack });
            Padding = new Padding(0, 8, 0, 0);
            Size = new Size(685, 499);
        }
    }
}
