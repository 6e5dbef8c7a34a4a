/*
 * Shows a day-end report as a two-column name/sum grid, with read-only boxes above it for the
 * report's number, fiscal number and date. RefreshView rebuilds the grid rows from a DFSZReport
 * each time it is called and rebinds the header boxes to that report. It also keeps the report so
 * the bottom button can ask the main controller to show that report's shift. The grid is bound to
 * the single designer-built DataTable with columns Name and Sum, so every row RefreshView adds
 * lands there, with sums written as two-decimal strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CashRegister.Core;
using CashRegister.DFS;

namespace CashRegister.UI
{
	public class UCZPeport : UserControl
	{
		/// <summary>
		/// Controller passed in at construction; it is used only to open the shift of the shown
		/// report.
		/// </summary>
		private IMainController _Main;
		/// <summary>
		/// Report last passed to RefreshView; the click handler reads its ShiftId, so RefreshView
		/// must have run before the button is used.
		/// </summary>
		private DFSZReport _Rep;
		private IContainer components = null;
		private Panel pnlCheckInfo;
		private TextBox tbCheckDate;
		private Label label3;
		private TextBox tbCheckFNum;
		private Label label2;
		private Label label1;
		private TextBox tbCheckNum;
		private DataSet dataSet1;
		private DataTable dataTable1;
		private DataColumn dataColumn1;
		private DataColumn dataColumn2;
		private CGridView cGridView1;
		private Panel panel2;
		private Button btAddGoods;
		private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn sumDataGridViewTextBoxColumn;

		public UCZPeport(IMainController main)
		{
			this._Main = main;
			this.InitializeComponent();
		}

		/// <summary>
		/// Formats with at least one integer digit and exactly two decimals, e.g. 5 gives 5.00 and
		/// 0.456 gives 0.46; the separator follows the current culture.
		/// </summary>
		private static string Fmt(decimal d)
		{
			return d.ToString("#0.00");
		}

		/// <summary>
		/// Nullable overload: a missing value becomes an empty cell rather than 0.00.
		/// </summary>
		private static string Fmt(decimal? d)
		{
			if (!d.HasValue) return string.Empty;
			return d.Value.ToString("#0.00");
		}

		/// <summary>
		/// Each section (sales and returns by payment form, sales and returns by tax) is added only
		/// when its totals are non-zero and is followed by a blank separator row; the cash in/out
		/// and count rows are always added.
		/// </summary>
		public void RefreshView(DFSZReport rep)
		{
			DataTable table = this.dataSet1.Tables[0];
			// Clearing and then accepting changes leaves the table empty with no pending row
			// states before the new report's rows go in.
			table.Rows.Clear();
			table.AcceptChanges();
			this._Rep = rep;
			if (rep.ZFormPay != null)
			{
				decimal? sumReal = rep.ZFormPay.SumReal;
				// GetValueOrDefault treats a null total as zero, so the section is skipped both
				// when the total is missing and when it is 0.
				if (sumReal.GetValueOrDefault() != 0M)
				{
					// Add with one value fills only the Name column; Sum stays null, so heading
					// rows show no amount.
					table.Rows.Add("Сума продаж за сплатами");
					if (rep.ZFormPay.ZFormRealiz != null)
					{
						foreach (DFSZRealiz realiz in rep.ZFormPay.ZFormRealiz)
							table.Rows.Add("   " + realiz.FormPayReal, UCZPeport.Fmt(realiz.SumPayReal));
					}
					table.Rows.Add("Всього", UCZPeport.Fmt(rep.ZFormPay.SumReal));
					table.Rows.Add("");
				}
				// The same local is reused for the return total.
				sumReal = rep.ZFormPay.SumRet;
				if (sumReal.GetValueOrDefault() != 0M)
				{
					table.Rows.Add("Сума повернень за сплатами");
					if (rep.ZFormPay.ZFormReturn != null)
					{
						foreach (DFSZRet dfszRet in rep.ZFormPay.ZFormReturn)
							table.Rows.Add("   " + dfszRet.FormPayRet, UCZPeport.Fmt(dfszRet.SumPayRet));
					}
					table.Rows.Add("Всього", UCZPeport.Fmt(rep.ZFormPay.SumRet));
					table.Rows.Add("");
				}
			}
			// The section appears if any of total, tax or fee is non-zero, e.g. total 0, tax 0 and
			// fee 1.50 still shows it.
			if (rep.ZFormSumReal != null && (rep.ZFormSumReal.TotalSumReal != 0M || rep.ZFormSumReal.TaxSumReal != 0M || rep.ZFormSumReal.FeeSumReal != 0M))
			{
				table.Rows.Add("Сума продаж за податками");
				if (rep.ZFormSumReal.ZFormTurnOver != null && rep.ZFormSumReal.ZFormTurnOver.Count != 0)
				{
					table.Rows.Add("   Обіг");
					foreach (DFSZTurnover zformTurnOver in rep.ZFormSumReal.ZFormTurnOver)
						table.Rows.Add("      " + zformTurnOver.TurnOverName, UCZPeport.Fmt(zformTurnOver.TurnOverTotal));
				}
				if (rep.ZFormSumReal.ZFormTax != null && rep.ZFormSumReal.ZFormTax.Count != 0)
				{
					table.Rows.Add("   Податок");
					foreach (DFSZTax zformTax in rep.ZFormSumReal.ZFormTax)
						table.Rows.Add("      " + zformTax.TaxName, UCZPeport.Fmt(zformTax.TaxTotal));
				}
				// These totals are shown even when the turnover and tax lists are null or empty.
				table.Rows.Add("   Всього", UCZPeport.Fmt(rep.ZFormSumReal.TotalSumReal));
				table.Rows.Add("      ПДВ", UCZPeport.Fmt(rep.ZFormSumReal.TaxSumReal));
				table.Rows.Add("      Збір", UCZPeport.Fmt(rep.ZFormSumReal.FeeSumReal));
				table.Rows.Add("");
			}
			if (rep.ZFormSumRetunrn != null && (rep.ZFormSumRetunrn.TotalSumRet != 0M || rep.ZFormSumRetunrn.TaxSumRet != 0M || rep.ZFormSumRetunrn.FeeSumRet != 0M))
			{
				table.Rows.Add("Сума повернень за податками");
				if (rep.ZFormSumRetunrn.ZFormTurnOverRet != null && rep.ZFormSumRetunrn.ZFormTurnOverRet.Count != 0)
				{
					table.Rows.Add("   Обіг");
					foreach (DFSZTurnoverret zformTurnOverRet in rep.ZFormSumRetunrn.ZFormTurnOverRet)
						table.Rows.Add("      " + zformTurnOverRet.TurnOverNameRet, UCZPeport.Fmt(zformTurnOverRet.TurnOverTotalRet));
				}
				if (rep.ZFormSumRetunrn.ZFormTaxRet != null && rep.ZFormSumRetunrn.ZFormTaxRet.Count != 0)
				{
					table.Rows.Add("   Податок");
					foreach (DFSZTaxret dfsztaxret in rep.ZFormSumRetunrn.ZFormTaxRet)
						table.Rows.Add("      " + dfsztaxret.TaxNameRet, UCZPeport.Fmt(dfsztaxret.TaxTotalRet));
				}
				table.Rows.Add("   Всього", UCZPeport.Fmt(rep.ZFormSumRetunrn.TotalSumRet));
				table.Rows.Add("      ПДВ", UCZPeport.Fmt(rep.ZFormSumRetunrn.TaxSumRet));
				table.Rows.Add("      Збір", UCZPeport.Fmt(rep.ZFormSumRetunrn.FeeSumRet));
				table.Rows.Add("");
			}
			// Service cash-in and cash-out rows are added unconditionally, even when zero.
			table.Rows.Add("Cлужбове внесення", UCZPeport.Fmt(rep.ServiceInput));
			table.Rows.Add("Службова видача", UCZPeport.Fmt(rep.ServiceOutput));
			table.Rows.Add("");
			// Counts are added as raw objects, not through Fmt, so they get no two-decimal
			// formatting.
			table.Rows.Add("Кількість чеків", rep.OrderCount);
			table.Rows.Add("Кількість видаткових чеків", rep.OrderExpCount);
			table.Rows.Add("Останній чек", rep.OrderLast);
			// Each box drops its old binding before rebinding, because adding a second Text
			// binding to the same control throws.
			this.tbCheckNum.DataBindings.Clear();
			this.tbCheckNum.DataBindings.Add(new Binding("Text", this._Rep, "OrderNum"));
			this.tbCheckFNum.DataBindings.Clear();
			this.tbCheckFNum.DataBindings.Add(new Binding("Text", this._Rep, "OrderTaxNum"));
			this.tbCheckDate.DataBindings.Clear();
			this.tbCheckDate.DataBindings.Add(new Binding("Text", this._Rep, "OrderDate"));
		}

		private void btAddGoods_Click(object sender, EventArgs e)
		{
			this._Main.ShowShift(this._Rep.ShiftId, false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			DataGridViewCellStyle gridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle gridViewCellStyle2 = new DataGridViewCellStyle();
			this.pnlCheckInfo = new Panel();
			this.tbCheckDate = new TextBox();
			this.label3 = new Label();
			this.tbCheckFNum = new TextBox();
			this.label2 = new Label();
			this.label1 = new Label();
			this.tbCheckNum = new TextBox();
			this.dataSet1 = new DataSet();
			this.dataTable1 = new DataTable();
			this.dataColumn1 = new DataColumn();
			this.dataColumn2 = new DataColumn();
			this.cGridView1 = new CGridView();
			this.panel2 = new Panel();
			this.btAddGoods = new Button();
			this.nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.sumDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.pnlCheckInfo.SuspendLayout();
			((ISupportInitialize)this.dataSet1).BeginInit();
			((ISupportInitialize)this.dataTable1).BeginInit();
			((ISupportInitialize)this.cGridView1).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			this.pnlCheckInfo.BackColor = SystemColors.ButtonFace;
			this.pnlCheckInfo.Controls.Add(this.tbCheckDate);
			this.pnlCheckInfo.Controls.Add(this.label3);
			this.pnlCheckInfo.Controls.Add(this.tbCheckFNum);
			this.pnlCheckInfo.Controls.Add(this.label2);
			this.pnlCheckInfo.Controls.Add(this.label1);
			this.pnlCheckInfo.Controls.Add(this.tbCheckNum);
			this.pnlCheckInfo.Dock = DockStyle.Top;
			this.pnlCheckInfo.Location = new Point(0, 0);
			this.pnlCheckInfo.Name = "pnlCheckInfo";
			this.pnlCheckInfo.Size = new Size(711, 40);
			this.pnlCheckInfo.TabIndex = 6;
			this.tbCheckDate.Location = new Point(528, 8);
			this.tbCheckDate.Name = "tbCheckDate";
			this.tbCheckDate.ReadOnly = true;
			this.tbCheckDate.Size = new Size(144, 20);
			this.tbCheckDate.TabIndex = 5;
			this.label3.AutoSize = true;
			this.label3.Location = new Point(488, 8);
			this.label3.Name = "label3";
			this.label3.Size = new Size(22, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Від";
			this.tbCheckFNum.Location = new Point(328, 8);
			this.tbCheckFNum.Name = "tbCheckFNum";
			this.tbCheckFNum.ReadOnly = true;
			this.tbCheckFNum.Size = new Size(100, 20);
			this.tbCheckFNum.TabIndex = 3;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(208, 8);
			this.label2.Name = "label2";
			this.label2.Size = new Size(103, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Фіскальний номер";
			this.label1.AutoSize = true;
			this.label1.Location = new Point(0, 8);
			this.label1.Name = "label1";
			this.label1.Size = new Size(41, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Чек №";
			this.tbCheckNum.Location = new Point(64, 8);
			this.tbCheckNum.Name = "tbCheckNum";
			this.tbCheckNum.ReadOnly = true;
			this.tbCheckNum.Size = new Size(100, 20);
			this.tbCheckNum.TabIndex = 0;
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Tables.AddRange(new DataTable[1]
			{
		  this.dataTable1
			});
			this.dataTable1.Columns.AddRange(new DataColumn[2]
			{
		  this.dataColumn1,
		  this.dataColumn2
			});
			this.dataTable1.TableName = "Table1";
			this.dataColumn1.Caption = "Найменування";
			this.dataColumn1.ColumnName = "Name";
			this.dataColumn2.Caption = "Сума";
			this.dataColumn2.ColumnName = "Sum";
			this.cGridView1.AllowUserToAddRows = false;
			this.cGridView1.AllowUserToDeleteRows = false;
			this.cGridView1.AutoGenerateColumns = false;
			this.cGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.cGridView1.ColumnHeadersVisible = false;
			this.cGridView1.Columns.AddRange(this.nameDataGridViewTextBoxColumn, this.sumDataGridViewTextBoxColumn);
			this.cGridView1.DataMember = "Table1";
			this.cGridView1.DataSource = this.dataSet1;
			this.cGridView1.Dock = DockStyle.Fill;
			this.cGridView1.Location = new Point(0, 40);
			this.cGridView1.MultiSelect = false;
			this.cGridView1.Name = "cGridView1";
			this.cGridView1.ReadOnly = true;
			this.cGridView1.RowHeadersVisible = false;
			this.cGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.cGridView1.ShowEditingIcon = false;
			this.cGridView1.Size = new Size(711, 364);
			this.cGridView1.StandardTab = true;
			this.cGridView1.TabIndex = 7;
			this.panel2.Controls.Add(this.btAddGoods);
			this.panel2.Dock = DockStyle.Bottom;
			this.panel2.Location = new Point(0, 404);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(711, 48);
			this.panel2.TabIndex = 8;
			this.btAddGoods.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			this.btAddGoods.Location = new Point(0, 24);
			this.btAddGoods.Name = "btAddGoods";
			this.btAddGoods.Size = new Size(120, 23);
			this.btAddGoods.TabIndex = 4;
			this.btAddGoods.Text = "Перелік чеків";
			this.btAddGoods.UseVisualStyleBackColor = true;
			this.btAddGoods.Click += new EventHandler(this.btAddGoods_Click);
			this.nameDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
			gridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			gridViewCellStyle1.Padding = new Padding(0, 0, 16, 0);
			this.nameDataGridViewTextBoxColumn.DefaultCellStyle = gridViewCellStyle1;
			this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
			this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			this.nameDataGridViewTextBoxColumn.ReadOnly = true;
			this.nameDataGridViewTextBoxColumn.Width = 400;
			this.sumDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.sumDataGridViewTextBoxColumn.DataPropertyName = "Sum";
			gridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
			gridViewCellStyle2.NullValue = null;
			gridViewCellStyle2.Padding = new Padding(16, 0, 0, 0);
			this.sumDataGridViewTextBoxColumn.DefaultCellStyle = gridViewCellStyle2;
			this.sumDataGridViewTextBoxColumn.HeaderText = "Sum";
			this.sumDataGridViewTextBoxColumn.Name = "sumDataGridViewTextBoxColumn";
			this.sumDataGridViewTextBoxColumn.ReadOnly = true;
			this.sumDataGridViewTextBoxColumn.Width = 5;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.cGridView1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.pnlCheckInfo);
			this.Name = "UCZPeport";
			this.Size = new Size(711, 452);
			this.pnlCheckInfo.ResumeLayout(false);
			this.pnlCheckInfo.PerformLayout();
			((ISupportInitialize)this.dataSet1).EndInit();
			((ISupportInitialize)this.dataTable1).EndInit();
			((ISupportInitialize)this.cGridView1).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
