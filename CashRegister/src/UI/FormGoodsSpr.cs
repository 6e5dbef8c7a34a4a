/*
 * Goods catalogue: a filtered list (by code prefix or part of the name) and an editor for the
 * selected or a new item. Text boxes take their length limits from the DFSMaxLength attributes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CashRegister.DB;

namespace CashRegister.UI
{
    public class FormGoodsSpr : FormBase
    {
        private TextBox tbFilter;
        private CGridView cGridView1;
        private BindingSource bsGoods;
        private BindingSource bsEdit;
        private Panel pnlEdit;
        private TextBox tbPrice, tbTaxPrc, tbExcisePrc;

        public FormGoodsSpr()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UIUtils.ApplyMaxLength(pnlEdit);
            RefreshList(0);
        }

        private DBGoodsItem Edited => (DBGoodsItem)bsEdit.DataSource;

        private void RefreshList(int selectId)
        {
            var lst = Store.GetGoods(tbFilter.Text).ToList();
            // Mono's grid reads the old position against the new list, so it is reset first.
            bsGoods.Position = 0;
            bsGoods.DataSource = lst;
            int i = lst.FindIndex(g => g.DBId == selectId);
            if (i >= 0) bsGoods.Position = i;
            if (lst.Count == 0) NewItem();
        }

        private void NewItem()
        {
            SetEdited(new DBGoodsItem());
        }

        private void SetEdited(DBGoodsItem item)
        {
            bsEdit.DataSource = item;
            tbPrice.Text = item.Price?.ToString("0.00");
            tbTaxPrc.Text = item.TaxPrc?.ToString("0.##");
            tbExcisePrc.Text = item.ExcisePrc?.ToString("0.##");
        }

        private void bsGoods_CurrentChanged(object sender, EventArgs e)
        {
            if (bsGoods.Current is DBGoodsItem g)
                SetEdited(new DBGoodsItem
                {
                    DBId = g.DBId, Code = g.Code, Uktzed = g.Uktzed, Name = g.Name, UnitCode = g.UnitCode, UnitName = g.UnitName,
                    Price = g.Price, TaxCode = g.TaxCode, TaxPrc = g.TaxPrc, ExciseCode = g.ExciseCode, ExcisePrc = g.ExcisePrc
                });
        }

        private static bool TryDec(TextBox tb, out decimal? value)
        {
            value = null;
            var s = tb.Text.Trim().Replace(',', '.');
            if (s.Length == 0) return true;
            if (!decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d)) return false;
            value = d;
            return true;
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            var item = Edited;
            if (string.IsNullOrWhiteSpace(item.Code) || string.IsNullOrWhiteSpace(item.Name))
            {
                MessageBoxShow("Вкажіть артикул та найменування");
                return;
            }
            if (!TryDec(tbPrice, out decimal? price) || !TryDec(tbTaxPrc, out decimal? taxPrc) || !TryDec(tbExcisePrc, out decimal? excisePrc))
            {
                MessageBoxShow("Невірне число");
                return;
            }
            item.Price = price;
            item.TaxPrc = taxPrc;
            item.ExcisePrc = excisePrc;
            if (item.DBId == 0)
            {
                if (Store.HasGoodsByCode(item.Code))
                {
                    MessageBoxShow("Товар з артикулом " + item.Code + " вже є");
                    return;
                }
                Store.AddGoods(item);
            }
            else
                Store.UpdGoods(item);
            RefreshList(item.DBId);
        }

        private void btDelete_Click(object sender, EventArgs e)
        {
            if (!(bsGoods.Current is DBGoodsItem g)) return;
            if (MessageBox.Show(this, "Видалити " + g.Name + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            Store.DelGoods(g.DBId);
            RefreshList(0);
        }

        private TextBox AddField(string caption, string prop, int row, int width = 240, int col = 0)
        {
            var tb = new TextBox { Location = new Point(120 + col * 392, 8 + row * 28), Width = width };
            if (prop != null) tb.DataBindings.Add(new Binding("Text", bsEdit, prop, true, DataSourceUpdateMode.OnValidation));
            pnlEdit.Controls.Add(new Label { Text = caption, Location = new Point(8 + col * 392, 11 + row * 28), AutoSize = true });
            pnlEdit.Controls.Add(tb);
            return tb;
        }

        private void InitializeComponent()
        {
            Text = "Номенклатура";
            ClientSize = new Size(760, 560);
            var pnlFilter = new Panel { Dock = DockStyle.Top, Height = 36 };
            tbFilter = new TextBox { Location = new Point(80, 8), Width = 240 };
            tbFilter.TextChanged += (s, e) => RefreshList(0);
            pnlFilter.Controls.Add(new Label { Text = "Пошук", Location = new Point(8, 11), AutoSize = true });
            pnlFilter.Controls.Add(tbFilter);

            bsGoods = new BindingSource { DataSource = typeof(DBGoodsItem) };
            bsGoods.CurrentChanged += bsGoods_CurrentChanged;
            bsEdit = new BindingSource { DataSource = new DBGoodsItem() };
            cGridView1 = CGridView.ReadOnlyList(bsGoods, CGridView.Column("Code", "Артикул"), CGridView.Column("Name", "Найменування"), CGridView.Column("UnitName", "Од. виміру"),
                CGridView.Column("Price", "Ціна"), CGridView.Column("TaxCode", "ПДВ"), CGridView.Column("TaxPrc", "%"), CGridView.Column("ExciseCode", "Збір"),
                CGridView.Column("ExcisePrc", "%"));

            pnlEdit = new Panel { Dock = DockStyle.Bottom, Height = 250 };
            AddField("Артикул", "Code", 0);
            AddField("УКТ ЗЕД", "Uktzed", 1);
            AddField("Найменування", "Name", 2, 480);
            AddField("Код од. виміру", "UnitCode", 3, 80);
            AddField("Од. виміру", "UnitName", 4, 120);
            tbPrice = AddField("Ціна", null, 5, 120);
            AddField("Літера ПДВ", "TaxCode", 6, 40);
            tbTaxPrc = AddField("Ставка ПДВ, %", null, 7, 80);
            AddField("Літера збору", "ExciseCode", 3, 40, 1);
            tbExcisePrc = AddField("Ставка збору, %", null, 4, 80, 1);

            var btNew = new Button { Text = "Новий", Location = new Point(400, 176), Size = new Size(80, 28) };
            btNew.Click += (s, e) => { bsGoods.Position = -1; NewItem(); };
            var btSave = new Button { Text = "Зберегти", Location = new Point(488, 176), Size = new Size(80, 28) };
            btSave.Click += btSave_Click;
            var btDelete = new Button { Text = "Видалити", Location = new Point(576, 176), Size = new Size(80, 28) };
            btDelete.Click += btDelete_Click;
            var btClose = new Button { Text = "Закрити", Location = new Point(664, 212), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            pnlEdit.Controls.AddRange(new Control[] { btNew, btSave, btDelete, btClose });
            CancelButton = btClose;

            Controls.Add(cGridView1);
            Controls.Add(pnlEdit);
            Controls.Add(pnlFilter);
        }
    }
}
