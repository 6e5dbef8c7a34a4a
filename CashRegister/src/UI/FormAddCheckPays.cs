/*
 * Enters a receipt's payments in cash and by card. The sums must add up to the receipt total;
 * with no sums yet, cash is offered for the whole total. On OK the receipt's Pays are replaced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CashRegister.DFS;

namespace CashRegister.UI
{
    public class FormAddCheckPays : FormBase
    {
        private readonly DFSCheck _Check;
        private NumericUpDown nudCash;
        private NumericUpDown nudCard;

        public FormAddCheckPays(DFSCheck check)
        {
            _Check = check;
            InitializeComponent();
            decimal cash = SumOf(PaymentForm.Cash), card = SumOf(PaymentForm.Card);
            if (cash == 0 && card == 0) cash = check.TotalSum;
            nudCash.Value = cash;
            nudCard.Value = card;
        }

        private decimal SumOf(string form)
        {
            return _Check.Pays?.Where(p => p.PaymentForm == form).Sum(p => p.Sum ?? 0) ?? 0;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            if (nudCash.Value + nudCard.Value != _Check.TotalSum)
            {
                MessageBoxShow("Сума оплати не дорівнює сумі чека: " + _Check.TotalSum.ToString("#0.00"));
                return;
            }
            if (_Check.Pays == null) _Check.Pays = new List<DFSCheckPay>();
            _Check.Pays.Clear();
            if (nudCash.Value != 0 || nudCard.Value == 0)
                _Check.Pays.Add(new DFSCheckPay { PaymentForm = PaymentForm.Cash, Sum = nudCash.Value });
            if (nudCard.Value != 0)
                _Check.Pays.Add(new DFSCheckPay { PaymentForm = PaymentForm.Card, Sum = nudCard.Value });
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Text = "Оплата";
            ClientSize = new Size(320, 168);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var tbTotal = new TextBox { Location = new Point(160, 8), Width = 140, ReadOnly = true, TextAlign = HorizontalAlignment.Right, Text = _Check.TotalSum.ToString("#0.00") };
            nudCash = new NumericUpDown { Location = new Point(160, 44), Width = 140, DecimalPlaces = 2, Maximum = 100000000M, TextAlign = HorizontalAlignment.Right };
            nudCard = new NumericUpDown { Location = new Point(160, 80), Width = 140, DecimalPlaces = 2, Maximum = 100000000M, TextAlign = HorizontalAlignment.Right };
            var btOk = new Button { Text = "OK", Location = new Point(120, 124), Size = new Size(87, 28) };
            btOk.Click += btOk_Click;
            var btCancel = new Button { Text = "Скасувати", Location = new Point(213, 124), Size = new Size(87, 28), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] {
                new Label { Text = "Сума чека", Location = new Point(8, 11), AutoSize = true }, tbTotal,
                new Label { Text = PaymentForm.Cash, Location = new Point(8, 47), AutoSize = true }, nudCash,
                new Label { Text = PaymentForm.Card, Location = new Point(8, 83), AutoSize = true }, nudCard, btOk, btCancel });
            AcceptButton = btOk;
            CancelButton = btCancel;
        }
    }
}
