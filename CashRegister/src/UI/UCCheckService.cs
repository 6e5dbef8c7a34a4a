/*
 * Service cash-in (InFunds) or cash-out (OutFunds) document: one sum. A new document is
 * registered through the main controller; a registered one is shown read-only with its QR code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CashRegister.Core;
using CashRegister.DFS;

namespace CashRegister.UI
{
    public class UCCheckService : UserControl
    {
        private readonly IMainController _Main;
        /// <summary>
        /// _Check is either the document passed to RefreshView, in which case _Readonly is true, or
        /// a new one built there, in which case it is false.
        /// </summary>
        private DFSCheck _Check;
        private bool _Readonly;
        private Label lblTitle;
        private TextBox tbCheckNum;
        private TextBox tbCheckFNum;
        private TextBox tbCheckDate;
        private NumericUpDown nudSum;
        private Button btDoCheck;
        private Button btCancel;

        public UCCheckService(IMainController main)
        {
            _Main = main;
            InitializeComponent();
        }

        public void RefreshView(int shiftId, DFSCheck check, bool inFunds)
        {
            if (check == null)
            {
                // inFunds matters only here: it picks the type of a new document, and a passed
                // document keeps its own type.
                _Check = new DFSCheck(inFunds ? DFSCheckDocType.InFunds : DFSCheckDocType.OutFunds, UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO);
                _Check.Uid = Guid.NewGuid();
                _Check.ShiftId = shiftId;
                _Readonly = false;
            }
            else
            {
                _Check = check;
                _Readonly = true;
            }
            lblTitle.Text = _Check.DocTypeName;
            nudSum.Value = _Check.TotalSum;
            nudSum.Enabled = !_Readonly;
            // A new document leaves number and date blank, since btDoCheck_Click assigns them only
            // on fiscalization; the fiscal number is blank whenever OrderTaxNum is null.
            tbCheckNum.Text = _Readonly ? _Check.OrderNum.ToString() : null;
            tbCheckFNum.Text = _Check.OrderTaxNum?.ToString();
            tbCheckDate.Text = _Readonly ? _Check.OrderDate.ToString() : null;
            btDoCheck.Text = _Readonly ? "Переглянути QR код" : "Фіскалізувати";
            btCancel.Text = _Readonly ? "Перелік чеків" : "Скасувати";
        }

        private void btDoCheck_Click(object sender, EventArgs e)
        {
            if (_Readonly)
            {
                // A document without a fiscal number passes 0 to the QR form.
                using (var f = new FormQRCode(_Check.OrderTaxNum ?? 0))
                    f.ShowDialog(this);
                return;
            }
            // Minimum is left at its default of 0, so this check rejects exactly a zero sum.
            if (nudSum.Value <= 0)
            {
                MessageBox.Show("Вкажіть суму");
                return;
            }
            // Sum, date and the next number are written into _Check before registration. If
            // RegisterCheck returns false, the view stays on this document.
            _Check.TotalSum = nudSum.Value;
            _Check.OrderDate = DateTime.Now;
            _Check.OrderNum = DFSApi.GetNextCheckNum();
            // On success the shift list opens with lastRec true, which puts the cursor on its
            // final row.
            if (_Main.RegisterCheck(_Check))
                _Main.ShowShift(_Check.ShiftId, true);
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // This returns to the document's shift and leaves the selection at the first row.
            _Main.ShowShift(_Check.ShiftId, false);
        }

        private void InitializeComponent()
        {
            lblTitle = new Label { Location = new Point(0, 8), AutoSize = true, Font = new Font(Font.FontFamily, 12F, FontStyle.Bold) };
            tbCheckNum = new TextBox { Location = new Point(160, 48), Width = 144, ReadOnly = true };
            tbCheckFNum = new TextBox { Location = new Point(160, 80), Width = 144, ReadOnly = true };
            tbCheckDate = new TextBox { Location = new Point(160, 112), Width = 144, ReadOnly = true };
            nudSum = new NumericUpDown { Location = new Point(160, 144), Width = 144, DecimalPlaces = 2, Maximum = 100000000M, TextAlign = HorizontalAlignment.Right };
            btDoCheck = new Button { Location = new Point(0, 192), Size = new Size(144, 40) };
            btDoCheck.Click += btDoCheck_Click;
            btCancel = new Button { Location = new Point(160, 192), Size = new Size(144, 40) };
            btCancel.Click += btCancel_Click;
            Controls.AddRange(new Control[] {
                lblTitle,
                new Label { Text = "Чек №", Location = new Point(0, 51), AutoSize = true }, tbCheckNum,
                new Label { Text = "Фіскальний номер", Location = new Point(0, 83), AutoSize = true }, tbCheckFNum,
                new Label { Text = "Від", Location = new Point(0, 115), AutoSize = true }, tbCheckDate,
                new Label { Text = "Сума", Location = new Point(0, 147), AutoSize = true }, nudSum,
                btDoCheck, btCancel });
            Padding = new Padding(0, 8, 0, 0);
            Size = new Size(685, 499);
        }
    }
}
