namespace CashRegister.UI
{
    partial class UCCheck
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btCancel = new System.Windows.Forms.Button();
            this.btDelGoods = new System.Windows.Forms.Button();
            this.btDoCheck = new System.Windows.Forms.Button();
            this.btAddGoods = new System.Windows.Forms.Button();
            this.pnlCheckInfo = new System.Windows.Forms.Panel();
            this.tbCheckDate = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbCheckFNum = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbCheckNum = new System.Windows.Forms.TextBox();
            this.tlTotals = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlPay = new System.Windows.Forms.Panel();
            this.btPays = new System.Windows.Forms.Button();
            this.cGridView1 = new CGridView();
            this.bsBodies = new System.Windows.Forms.BindingSource(this.components);
            this.codeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.unitNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.priceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.costDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExcisePrc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2.SuspendLayout();
            this.pnlCheckInfo.SuspendLayout();
            this.tlTotals.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlPay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsBodies)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btCancel);
            this.panel2.Controls.Add(this.btDelGoods);
            this.panel2.Controls.Add(this.btDoCheck);
            this.panel2.Controls.Add(this.btAddGoods);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 451);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(685, 48);
            this.panel2.TabIndex = 3;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(424, 24);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(120, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "Скасувати чек";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btDelGoods
            // 
            this.btDelGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btDelGoods.Location = new System.Drawing.Point(144, 24);
            this.btDelGoods.Name = "btDelGoods";
            this.btDelGoods.Size = new System.Drawing.Size(120, 23);
            this.btDelGoods.TabIndex = 2;
            this.btDelGoods.Text = "Видалити товар";
            this.btDelGoods.UseVisualStyleBackColor = true;
            this.btDelGoods.Click += new System.EventHandler(this.btDelGoods_Click);
            // 
            // btDoCheck
            // 
            this.btDoCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btDoCheck.Location = new System.Drawing.Point(565, 8);
            this.btDoCheck.Name = "btDoCheck";
            this.btDoCheck.Size = new System.Drawing.Size(120, 40);
            this.btDoCheck.TabIndex = 1;
            this.btDoCheck.Text = "Зареєструвати чек";
            this.btDoCheck.UseVisualStyleBackColor = true;
            this.btDoCheck.Click += new System.EventHandler(this.btDoCheck_Click);
            // 
            // btAddGoods
            // 
            this.btAddGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btAddGoods.Location = new System.Drawing.Point(0, 24);
            this.btAddGoods.Name = "btAddGoods";
            this.btAddGoods.Size = new System.Drawing.Size(120, 23);
            this.btAddGoods.TabIndex = 0;
            this.btAddGoods.Text = "Додати товар";
            this.btAddGoods.UseVisualStyleBackColor = true;
            this.btAddGoods.Click += new System.EventHandler(this.btAddGoods_Click);
            // 
            // pnlCheckInfo
            // 
            this.pnlCheckInfo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlCheckInfo.Controls.Add(this.tbCheckDate);
            this.pnlCheckInfo.Controls.Add(this.label3);
            this.pnlCheckInfo.Controls.Add(this.tbCheckFNum);
            this.pnlCheckInfo.Controls.Add(this.label2);
            this.pnlCheckInfo.Controls.Add(this.label1);
            this.pnlCheckInfo.Controls.Add(this.tbCheckNum);
            this.pnlCheckInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCheckInfo.Location = new System.Drawing.Point(0, 8);
            this.pnlCheckInfo.Name = "pnlCheckInfo";
            this.pnlCheckInfo.Size = new System.Drawing.Size(685, 40);
            this.pnlCheckInfo.TabIndex = 4;
            // 
            // tbCheckDate
            // 
            this.tbCheckDate.Location = new System.Drawing.Point(528, 8);
            this.tbCheckDate.Name = "tbCheckDate";
            this.tbCheckDate.ReadOnly = true;
            this.tbCheckDate.Size = new System.Drawing.Size(144, 20);
            this.tbCheckDate.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(488, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Від";
            // 
            // tbCheckFNum
            // 
            this.tbCheckFNum.Location = new System.Drawing.Point(328, 8);
            this.tbCheckFNum.Name = "tbCheckFNum";
            this.tbCheckFNum.ReadOnly = true;
            this.tbCheckFNum.Size = new System.Drawing.Size(100, 20);
            this.tbCheckFNum.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(208, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Фіскальний номер";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Чек №";
            // 
            // tbCheckNum
            // 
            this.tbCheckNum.Location = new System.Drawing.Point(64, 8);
            this.tbCheckNum.Name = "tbCheckNum";
            this.tbCheckNum.ReadOnly = true;
            this.tbCheckNum.Size = new System.Drawing.Size(100, 20);
            this.tbCheckNum.TabIndex = 0;
            // 
            // tlTotals
            // 
            this.tlTotals.AutoScroll = true;
            this.tlTotals.ColumnCount = 2;
            this.tlTotals.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlTotals.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlTotals.Controls.Add(this.label4, 0, 0);
            this.tlTotals.Controls.Add(this.label5, 0, 2);
            this.tlTotals.Controls.Add(this.textBox4, 1, 2);
            this.tlTotals.Controls.Add(this.label6, 0, 4);
            this.tlTotals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlTotals.Location = new System.Drawing.Point(0, 0);
            this.tlTotals.Name = "tlTotals";
            this.tlTotals.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.tlTotals.RowCount = 6;
            this.tlTotals.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlTotals.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlTotals.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlTotals.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlTotals.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlTotals.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlTotals.Size = new System.Drawing.Size(264, 328);
            this.tlTotals.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.tlTotals.SetColumnSpan(this.label4, 3);
            this.label4.Location = new System.Drawing.Point(11, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(106, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Розрахунок по чеку";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Сума";
            // 
            // textBox4
            // 
            this.textBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox4.Location = new System.Drawing.Point(139, 32);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(122, 20);
            this.textBox4.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.tlTotals.SetColumnSpan(this.label6, 2);
            this.label6.Location = new System.Drawing.Point(11, 71);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Податки";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(685, 8);
            this.panel1.TabIndex = 7;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tlTotals);
            this.panel3.Controls.Add(this.pnlPay);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(421, 56);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(264, 395);
            this.panel3.TabIndex = 8;
            // 
            // pnlPay
            // 
            this.pnlPay.Controls.Add(this.btPays);
            this.pnlPay.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPay.Location = new System.Drawing.Point(0, 328);
            this.pnlPay.Name = "pnlPay";
            this.pnlPay.Size = new System.Drawing.Size(264, 67);
            this.pnlPay.TabIndex = 6;
            // 
            // btPays
            // 
            this.btPays.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btPays.Location = new System.Drawing.Point(144, 15);
            this.btPays.Name = "btPays";
            this.btPays.Size = new System.Drawing.Size(120, 40);
            this.btPays.TabIndex = 2;
            this.btPays.Text = "Ввести оплату";
            this.btPays.UseVisualStyleBackColor = true;
            this.btPays.Click += new System.EventHandler(this.btPays_Click);
            // 
            // cGridView1
            // 
            this.cGridView1.AllowUserToAddRows = false;
            this.cGridView1.AllowUserToDeleteRows = false;
            this.cGridView1.AutoGenerateColumns = false;
            this.cGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.cGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.cGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codeDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.unitNameDataGridViewTextBoxColumn,
            this.amountDataGridViewTextBoxColumn,
            this.priceDataGridViewTextBoxColumn,
            this.costDataGridViewTextBoxColumn,
            this.ExcisePrc});
            this.cGridView1.DataSource = this.bsBodies;
            this.cGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGridView1.Location = new System.Drawing.Point(0, 56);
            this.cGridView1.MultiSelect = false;
            this.cGridView1.Name = "cGridView1";
            this.cGridView1.ReadOnly = true;
            this.cGridView1.RowHeadersVisible = false;
            this.cGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.cGridView1.ShowEditingIcon = false;
            this.cGridView1.Size = new System.Drawing.Size(421, 395);
            this.cGridView1.StandardTab = true;
            this.cGridView1.TabIndex = 6;
            // 
            // bsBodies
            // 
            this.bsBodies.DataSource = typeof(CashRegister.DFS.DFSCheckBody);
            // 
            // codeDataGridViewTextBoxColumn
            // 
            this.codeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.codeDataGridViewTextBoxColumn.DataPropertyName = "Code";
            this.codeDataGridViewTextBoxColumn.HeaderText = "Артикул";
            this.codeDataGridViewTextBoxColumn.Name = "codeDataGridViewTextBoxColumn";
            this.codeDataGridViewTextBoxColumn.ReadOnly = true;
            this.codeDataGridViewTextBoxColumn.Width = 73;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Найменування";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // unitNameDataGridViewTextBoxColumn
            // 
            this.unitNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.unitNameDataGridViewTextBoxColumn.DataPropertyName = "UnitName";
            this.unitNameDataGridViewTextBoxColumn.HeaderText = "Од. виміру";
            this.unitNameDataGridViewTextBoxColumn.Name = "unitNameDataGridViewTextBoxColumn";
            this.unitNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.unitNameDataGridViewTextBoxColumn.Width = 85;
            // 
            // amountDataGridViewTextBoxColumn
            // 
            this.amountDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.amountDataGridViewTextBoxColumn.DataPropertyName = "Amount";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "#0.000";
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.amountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.amountDataGridViewTextBoxColumn.HeaderText = "Кількість";
            this.amountDataGridViewTextBoxColumn.Name = "amountDataGridViewTextBoxColumn";
            this.amountDataGridViewTextBoxColumn.ReadOnly = true;
            this.amountDataGridViewTextBoxColumn.Width = 78;
            // 
            // priceDataGridViewTextBoxColumn
            // 
            this.priceDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.priceDataGridViewTextBoxColumn.DataPropertyName = "Price";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "#0.00";
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.priceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.priceDataGridViewTextBoxColumn.HeaderText = "Ціна";
            this.priceDataGridViewTextBoxColumn.Name = "priceDataGridViewTextBoxColumn";
            this.priceDataGridViewTextBoxColumn.ReadOnly = true;
            this.priceDataGridViewTextBoxColumn.Width = 54;
            // 
            // costDataGridViewTextBoxColumn
            // 
            this.costDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.costDataGridViewTextBoxColumn.DataPropertyName = "Cost";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "#0.00";
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.costDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.costDataGridViewTextBoxColumn.HeaderText = "Сума";
            this.costDataGridViewTextBoxColumn.Name = "costDataGridViewTextBoxColumn";
            this.costDataGridViewTextBoxColumn.ReadOnly = true;
            this.costDataGridViewTextBoxColumn.Width = 58;
            // 
            // ExcisePrc
            // 
            this.ExcisePrc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ExcisePrc.DataPropertyName = "VisualTaxCode";
            this.ExcisePrc.HeaderText = "Літера";
            this.ExcisePrc.Name = "ExcisePrc";
            this.ExcisePrc.ReadOnly = true;
            this.ExcisePrc.Width = 65;
            // 
            // UCCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cGridView1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlCheckInfo);
            this.Controls.Add(this.panel2);
            this.Name = "UCCheck";
            this.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.Size = new System.Drawing.Size(685, 499);
            this.panel2.ResumeLayout(false);
            this.pnlCheckInfo.ResumeLayout(false);
            this.pnlCheckInfo.PerformLayout();
            this.tlTotals.ResumeLayout(false);
            this.tlTotals.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.pnlPay.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsBodies)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btDoCheck;
        private System.Windows.Forms.Button btAddGoods;
        private System.Windows.Forms.Panel pnlCheckInfo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbCheckFNum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbCheckNum;
        private System.Windows.Forms.TextBox tbCheckDate;
        private System.Windows.Forms.TableLayoutPanel tlTotals;
        private CGridView cGridView1;
        private System.Windows.Forms.BindingSource bsBodies;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btDelGoods;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlPay;
        private System.Windows.Forms.Button btPays;
        private System.Windows.Forms.DataGridViewTextBoxColumn codeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn unitNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn amountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn priceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn costDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExcisePrc;
    }
}
