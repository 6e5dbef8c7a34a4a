/*
 * Edits a new sales or return receipt, or shows a registered one read-only, with its totals
 * rebuilt from the receipt after every change. RefreshView must run before any button handler,
 * because every handler reads _Check. Goods come from a dialog into _Check.Bodies, which bsBodies
 * feeds to the grid. Each change calls CalcCheck and then rebuilds the totals table. Payments are
 * edited on a scratch copy and copied back only on OK. Registration stamps the date and number and
 * hands the receipt to the main controller, which leads back to the shift view on success.
 */
using CashRegister.Core;
using CashRegister.DFS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CashRegister.UI
{
    public partial class UCCheck : UserControl
    {
        /// <summary>
        /// Controller used to go back to the shift view and to register the receipt.
        /// </summary>
        private readonly IMainController _Main;
        private int _ShiftId;
        /// <summary>
        /// Receipt on screen; null until RefreshView sets it.
        /// </summary>
        private DFSCheck _Check;

        /// <summary>
        /// Set only through SetReadonly; btDoCheck and btAddGoods check it to choose their action.
        /// </summary>
        private bool _Readonly;
        /// <summary>
        /// Pixel height of the spacer row added after every header and numeric row.
        /// </summary>
        private const int SPACE_HEIGHT = 8;

        public UCCheck(IMainController main)
        {
            _Main = main;
            InitializeComponent();
        }

        /// <summary>
        /// The same two buttons serve both modes, so the captions set here must match the branches
        /// their click handlers take on _Readonly.
        /// </summary>
        private void SetReadonly(bool rdonly)
        {
            _Readonly = rdonly;
            if (_Readonly)
            {
                btDoCheck.Text = "Переглянути QR код";
                btAddGoods.Text = "Перелік чеків";
            }
            else
            {
                btDoCheck.Text = "Фіскалізувати чек";
                btAddGoods.Text = "Додати товар";
            }
            btDelGoods.Visible = !_Readonly;
            btCancel.Visible = !_Readonly;
            pnlCheckInfo.Visible = _Readonly;
            pnlPay.Visible = !_Readonly;
        }

        private void AddTabControl(Control c, int col, int row, int colspan = 1)
        {
            tlTotals.Controls.Add(c, col, row);
            tlTotals.SetColumnSpan(c, colspan);
        }

        private void AddTotalsLabel(string text)
        {
            // Uses the last row, so the caller must have just increased RowCount.
            AddTabControl(new Label { Text = text, Dock = DockStyle.Fill }, 0, tlTotals.RowCount - 1, 1);
        }

        private void AddTotalsNumValue(string name, object bs)
        {
            // Formatting is on with "#0.00", so 12.5 shows as 12.50; the box is read-only, so the
            // binding only displays.
            AddTabControl(new TextBox { DataBindings = { new Binding("Text", bs, name, true, DataSourceUpdateMode.OnValidation, null, "#0.00") }, TextAlign = HorizontalAlignment.Right, Dock = DockStyle.Fill, ReadOnly = true }, 1, tlTotals.RowCount - 1, 1);
        }

        /// <summary>
        /// Adds an auto-sized content row and then a fixed spacer row, so each call raises RowCount
        /// by 2.
        /// </summary>
        private void AddTotalsNumRow(string text, string propname, object bs)
        {
            tlTotals.RowCount++;
            tlTotals.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            AddTotalsLabel(text);
            AddTotalsNumValue(propname, bs);
            tlTotals.RowCount++;
            tlTotals.RowStyles.Add(new RowStyle(SizeType.Absolute, SPACE_HEIGHT));
        }

        private void AddTotalsHeader(string text)
        {
            tlTotals.RowCount++;
            tlTotals.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            AddTabControl(new Label { Text = text, Dock = DockStyle.Fill }, 0, tlTotals.RowCount - 1, 2);
            tlTotals.RowCount++;
            tlTotals.RowStyles.Add(new RowStyle(SizeType.Absolute, SPACE_HEIGHT));
        }

        /// <summary>
        /// Removing a control from Controls does not dispose it, so each one is disposed here to
        /// keep rebuilds from piling up window handles; the first rebuild also clears the labels
        /// placed in the designer.
        /// </summary>
        private void ClearTotals()
        {
            while (tlTotals.Controls.Count > 0)
            {
                var c = tlTotals.Controls[0];
                tlTotals.Controls.RemoveAt(0);
                c.Dispose();
            }
            tlTotals.Controls.Clear();
            tlTotals.RowStyles.Clear();
            tlTotals.RowCount = 0;
        }

        /// <summary>
        /// Rebuilds the whole table from _Check with layout suspended, so adding many rows costs
        /// one layout pass.
        /// </summary>
        private void BuildTotals()
        {
            tlTotals.SuspendLayout();
            ClearTotals();

            AddTotalsHeader("Розрахунки по чеку");
            AddTotalsNumRow("Сума", "TotalSum", _Check);

            // The tax header appears only when there is at least one tax or excise entry.
            if ((_Check.Taxes != null && _Check.Taxes.Count > 0) || (_Check.Excises != null && _Check.Excises.Count > 0))
            {
                AddTotalsHeader("Податки по чеку");

                if (_Check.Taxes != null)
                {
                    // Sums entries that DFSCheckTax.Equals finds equal into fresh copies that
                    // start at zero, leaving _Check.Taxes unchanged; for example, two matching
                    // entries of 10.00 and 5.00 give one row of 15.00.
                    List<DFSCheckTax> taxes = new List<DFSCheckTax>();
                    foreach (DFSCheckTax t in _Check.Taxes)
                    {
                        var ft = new DFSCheckTax { TaxCode = t.TaxCode, TaxPrc = t.TaxPrc, TaxSum = decimal.Zero };
                        int i = taxes.IndexOf(ft);
                        if (i < 0)
                            taxes.Add(ft);
                        else
                            ft = taxes[i];
                        // ft is either the new accumulator just added or the one already in the
                        // list.
                        ft.TaxSum += t.TaxSum;
                    }

                    foreach (DFSCheckTax t in taxes)
                    {
                        // Each text box binds to the merged copy's TaxSum, not to an entry in
                        // _Check.Taxes.
                        AddTotalsNumRow($"ПДВ {t.TaxCode} ({t.TaxPrc}%)", "TaxSum", t);
                    }
                }

                if (_Check.Excises != null)
                {
                    // Excises are merged the same way as taxes, by DFSCheckExcise.Equals.
                    List<DFSCheckExcise> excises = new List<DFSCheckExcise>();
                    foreach (DFSCheckExcise e in _Check.Excises)
                    {
                        var fe = new DFSCheckExcise { ExciseCode = e.ExciseCode, ExcisePrc = e.ExcisePrc, ExciseSum = decimal.Zero };
                        int i = excises.IndexOf(fe);
                        if (i < 0)
                            excises.Add(fe);
                        else
                            fe = excises[i];
                        fe.ExciseSum += e.ExciseSum;
                    }

                    foreach (DFSCheckExcise e in excises)
                    {
                        AddTotalsNumRow($"Збір {e.ExciseCode} ({e.ExcisePrc}%)", "ExciseSum", e);
                    }
                }
            }

            // One row for each payment, labelled with its payment form.
            if(_Check.Pays != null && _Check.Pays.Count>0)
            {
                AddTotalsHeader("Сплата по чеку");
                foreach (DFSCheckPay p in _Check.Pays)
                {
                    AddTotalsNumRow(p.PaymentForm, "Sum", p);
                }
            }

            // Resumes without an immediate layout, then forces one pass over all the rows just
            // added.
            tlTotals.ResumeLayout(false);
            tlTotals.PerformLayout();
        }

        private void InternalRefreshView()
        {
            BuildTotals();
        }

        /// <summary>
        /// An empty check starts a new editable receipt; a given check is shown read-only.
        /// </summary>
        public void RefreshView(int shiftId, DFSCheck check, bool isReturning)
        {
            _ShiftId = shiftId;

            if (check == null)
            {
                // isReturning picks a return or a sale; it is ignored when a check is passed in.
                _Check = new DFSCheck(isReturning ? DFSCheckDocType.RETURN_SALE : DFSCheckDocType.SALE, UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO);
                _Check.Uid = Guid.NewGuid();
                _Check.ShiftId = shiftId;
                // Starts with a single zero cash payment, so Pays is never null for a new receipt.
                _Check.Pays = new List<DFSCheckPay> { new DFSCheckPay { PaymentForm = "ГОТІВКА", Sum = decimal.Zero }  };
                SetReadonly(false);
            }
            else
            {
                _Check = check;
                SetReadonly(true);
            }

            // A loaded receipt may have no lines; an empty list lets the grid bind.
            if (_Check.Bodies == null)
            {
                _Check.Bodies = new List<DFSCheckBody>();
            }
            bsBodies.DataSource = _Check.Bodies;

            // Existing bindings are cleared first, because this control is reused and binding Text
            // twice throws.
            tbCheckNum.DataBindings.Clear();
            tbCheckNum.DataBindings.Add(new Binding("Text", _Check, "OrderNum"));
            tbCheckFNum.DataBindings.Clear();
            tbCheckFNum.DataBindings.Add(new Binding("Text", _Check, "OrderTaxNum"));
            tbCheckDate.DataBindings.Clear();
            tbCheckDate.DataBindings.Add(new Binding("Text", _Check, "OrderDate"));
            if (_Check.DocType == DFSCheckDocType.SALE) btPays.Text = "Ввести оплату"; else btPays.Text = "Ввести суму";

            InternalRefreshView();
        }

        /// <summary>
        /// Runs CalcTaxes, then resets TotalSum and adds each line's Cost, skipping nulls, so calls
        /// never accumulate; for example, costs of 10.00, null and 2.50 give 12.50.
        /// </summary>
        private void CalcCheck()
        {
            _Check.CalcTaxes();
            _Check.TotalSum = 0;
            foreach (DFSCheckBody b in _Check.Bodies)
            {
                if (b.Cost.HasValue)
                    _Check.TotalSum += b.Cost.Value;
            }
        }

        /// <summary>
        /// In read-only mode this button goes back to the shift's receipt list.
        /// </summary>
        private void btAddGoods_Click(object sender, EventArgs e)
        {
            if (_Readonly)
            {
                _Main.ShowShift(_Check.ShiftId, false);
                return;
            }
            using (FormAddGoods frm = new FormAddGoods(null))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // Bodies may have been nulled since RefreshView, so the grid is rebound to the
                    // new list.
                    if (_Check.Bodies == null)
                    {
                        _Check.Bodies = new List<DFSCheckBody>();
                        bsBodies.DataSource = _Check.Bodies;
                    }
                    // Missing price, amount or sum becomes 0; the tax and excise letters copy the
                    // goods' codes.
                    _Check.Bodies.Add(new DFSCheckBody
                    {
                        Code = frm.Goods.Code,
                        Name = frm.Goods.Name,
                        UnitName = frm.Goods.UnitName,
                        Price = frm.Price ?? 0,
                        Amount = frm.Amount ?? 0,
                        Cost = frm.Sum ?? 0,
                        TaxCode = frm.Goods.TaxCode,
                        TaxPrc = frm.Goods.TaxPrc,
                        ExciseCode = frm.Goods.ExciseCode,
                        ExcisePrc = frm.Goods.ExcisePrc,
                        Letter = frm.Goods.TaxCode,
                        LetterExcise = frm.Goods.ExciseCode
                    });
                    // A List<T> raises no change events, so the grid is told to re-read it.
                    bsBodies.ResetBindings(false);
                    // Totals are recalculated before the rebuild, so the table shows the new line.
                    CalcCheck();
                    InternalRefreshView();
                }
            }
        }

        private void btDelGoods_Click(object sender, EventArgs e)
        {
            // RemoveCurrent deletes the selected line from _Check.Bodies itself.
            if (bsBodies.Current != null)
            {
                bsBodies.RemoveCurrent();
                CalcCheck();
                InternalRefreshView();
            }
        }

        /// <summary>
        /// The dialog edits a scratch receipt with copied payments, so Cancel leaves _Check
        /// untouched.
        /// </summary>
        private void btPays_Click(object sender, EventArgs e)
        {
            var ch = new DFSCheck();
            ch.TotalSum = _Check.TotalSum;
            if (_Check.Pays != null)
            {
                ch.Pays = new List<DFSCheckPay>();
                foreach (DFSCheckPay p in _Check.Pays)
                {
                    ch.Pays.Add(new DFSCheckPay { DBId = p.DBId, PaymentForm = p.PaymentForm, Sum = p.Sum });
                }
            }
            using (FormAddCheckPays f = new FormAddCheckPays(ch))
            {
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    // On OK the total and payments are copied back as new objects, so _Check
                    // shares none of the dialog's objects.
                    _Check.TotalSum = ch.TotalSum;
                    if (ch.Pays != null)
                    {
                        _Check.Pays.Clear();
                        foreach (DFSCheckPay p in ch.Pays)
                        {
                            _Check.Pays.Add(new DFSCheckPay { DBId = p.DBId, PaymentForm = p.PaymentForm, Sum = p.Sum });
                        }
                    }
                    InternalRefreshView();
                }
            }
        }

        /// <summary>
        /// Leaves the screen without registering or saving anything.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            _Main.ShowShift(_Check.ShiftId, false);
        }

        private void btDoCheck_Click(object sender, EventArgs e)
        {
            if (_Readonly)
            {
                // Uses 0 when the receipt has no fiscal number.
                using (var f = new FormQRCode(_Check.OrderTaxNum ?? 0))
                {
                    f.ShowDialog(this);
                }
            }
            else
            {
                // A receipt needs at least one line before it can be registered.
                if (_Check.Bodies == null || _Check.Bodies.Count == 0)
                {
                    MessageBox.Show("Вкажіть товар");
                    return;
                }
                // The date and number are stamped just before registering; if registration fails,
                // the screen stays open with these values set.
                _Check.OrderDate = DateTime.Now;
                _Check.OrderNum = DFSApi.GetNextCheckNum();
                if (_Main.RegisterCheck(_Check))
                {
                    _Main.ShowShift(_Check.ShiftId, true);
                }
            }
        }
    }
}
