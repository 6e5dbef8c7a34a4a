/*
 * Picks goods from the catalogue for a receipt line, with amount and price; the sum is the
 * price times the amount rounded to kopecks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CashRegister.Core;
using CashRegister.DB;

namespace CashRegister.UI
{
    public class FormAddGoods : FormBase
    {
        private TextBox tbFilter;
        private CGridView cGridView1;
        private BindingSource bsGoods;
        private NumericUpDown nudAmount;
        private NumericUpDown nudPrice;
        private TextBox tbSum;

        public DBGoodsItem Goods { get; private set; }
        public decimal? Price { get; private set; }
        public decimal? Amount { get; private set; }
        public decimal? Sum { get; private set; }

        public FormAddGoods(string filter)
        {
            InitializeComponent();
            tbFilter.Text = filter;
            RefreshList();
        }

        private void RefreshList()
        {
            bsGoods.Position = 0;
            bsGoods.DataSource = Store.GetGoods(tbFilter.Text).ToList();
        }

        private void CalcSum()
        {
            tbSum.Text = (nudPrice.Value * nudAmount.Value).Round2().ToString("#0.00");
        }

        private void bsGoods_CurrentChanged(object sender, EventArgs e)
        {
            if (bsGoods.Current is DBGoodsItem g)
                nudPrice.Value = g.Price ?? 0;
            CalcSum();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            if (!(bsGoods.Current is DBGoodsItem g))
            {
                MessageBoxShow("Виберіть товар");
                return;
            }
            if (nudAmount.Value <= 0)
            {
                MessageBoxShow("Вкажіть кількість");
                return;
            }
            Goods = g;
            Price = nudPrice.Value;
            Amount = nudAmount.Value;
            Sum = (nudPrice.Value * nudAmount.Value).Round2();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Text = "Додати товар";
            ClientSize = new Size(640, 440);
            var pnlFilter = new Panel { Dock = DockStyle.Top, Height = 36 };
            tbFilter = new TextBox { Location = new Point(80, 8), Width = 240 };
            tbFilter.TextChanged += (s, e) => RefreshList();
            pnlFilter.Controls.Add(new Label { Text = "Пошук", Location = new Point(8, 11), AutoSize = true });
            pnlFilter.Controls.Add(tbFilter);

            bsGoods = new BindingSource { DataSource = typeof(DBGoodsItem) };
            bsGoods.CurrentChanged += bsGoods_CurrentChanged;
            cGridView1 = CGridView.ReadOnlyList(bsGoods, CGridView.Column("Code", "Артикул"), CGridView.Column("Name", "Найменування"), CGridView.Column("UnitName", "Од. виміру"),
                CGridView.Column("Price", "Ціна"));

            var pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 80 };
            nudAmount = new NumericUpDown { Location = new Point(80, 8), Width = 100, DecimalPlaces = 3, Maximum = 1000000M, Value = 1M, TextAlign = HorizontalAlignment.Right };
            nudPrice = new NumericUpDown { Location = new Point(256, 8), Width = 100, DecimalPlaces = 2, Maximum = 100000000M, TextAlign = HorizontalAlignment.Right };
            tbSum = new TextBox { Location = new Point(432, 8), Width = 100, ReadOnly = true, TextAlign = HorizontalAlignment.Right };
            nudAmount.ValueChanged += (s, e) => CalcSum();
            nudPrice.ValueChanged += (s, e) => CalcSum();
            var btOk = new Button { Text = "OK", Location = new Point(440, 44), Size = new Size(87, 28) };
            btOk.Click += btOk_Click;
            var btCancel = new Button { Text = "Скасувати", Location = new Point(536, 44), Size = new Size(87, 28), DialogResult = DialogResult.Cancel };
            pnlBottom.Controls.AddRange(new Control[] {
                new Label { Text = "Кількість", Location = new Point(8, 11), AutoSize = true }, nudAmount,
                new Label { Text = "Ціна", Location = new Point(200, 11), AutoSize = true }, nudPrice,
                new Label { Text = "Сума", Location = new Point(376, 11), AutoSize = true }, tbSum, btOk, btCancel });
            AcceptButton = btOk;
            CancelButton = btCancel;

            Controls.Add(cGridView1);
            Controls.Add(pnlBottom);
            Controls.Add(pnlFilter);
        }
    }
}
