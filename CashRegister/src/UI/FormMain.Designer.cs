namespace CashRegister.UI
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.файлToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miChecks = new System.Windows.Forms.ToolStripMenuItem();
            this.miSellCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.miRcvFundsCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.miOutFundsCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.miOutCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.довідникиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miHBNom = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.lblTaxItem = new System.Windows.Forms.Label();
            this.lblbOper = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.файлToolStripMenuItem,
            this.miChecks,
            this.довідникиToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(9, 10);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(788, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // файлToolStripMenuItem
            // 
            this.файлToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.miExit});
            this.файлToolStripMenuItem.Name = "файлToolStripMenuItem";
            this.файлToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.файлToolStripMenuItem.Text = "Файл";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(141, 6);
            // 
            // miExit
            // 
            this.miExit.Name = "miExit";
            this.miExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            this.miExit.Size = new System.Drawing.Size(144, 22);
            this.miExit.Text = "Вихід";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miChecks
            // 
            this.miChecks.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSellCheck,
            this.miOutCheck,
            this.miRcvFundsCheck,
            this.miOutFundsCheck});
            this.miChecks.Enabled = false;
            this.miChecks.Name = "miChecks";
            this.miChecks.Size = new System.Drawing.Size(46, 20);
            this.miChecks.Text = "Чеки";
            // 
            // miSellCheck
            // 
            this.miSellCheck.Name = "miSellCheck";
            this.miSellCheck.Size = new System.Drawing.Size(255, 22);
            this.miSellCheck.Text = "Касовий чек на товари (послуги)";
            this.miSellCheck.Click += new System.EventHandler(this.miSellCheck_Click);
            // 
            // miRcvFundsCheck
            // 
            this.miRcvFundsCheck.Name = "miRcvFundsCheck";
            this.miRcvFundsCheck.Size = new System.Drawing.Size(255, 22);
            this.miRcvFundsCheck.Text = "Службове внесення";
            this.miRcvFundsCheck.Click += new System.EventHandler(this.miRcvFundsCheck_Click);
            // 
            // miOutFundsCheck
            // 
            this.miOutFundsCheck.Name = "miOutFundsCheck";
            this.miOutFundsCheck.Size = new System.Drawing.Size(255, 22);
            this.miOutFundsCheck.Text = "Службова видача";
            this.miOutFundsCheck.Click += new System.EventHandler(this.miOutFundsCheck_Click);
            // 
            // miOutCheck
            // 
            this.miOutCheck.Name = "miOutCheck";
            this.miOutCheck.Size = new System.Drawing.Size(255, 22);
            this.miOutCheck.Text = "Видатковий чек";
            this.miOutCheck.Click += new System.EventHandler(this.miOutCheck_Click);
            // 
            // довідникиToolStripMenuItem
            // 
            this.довідникиToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHBNom});
            this.довідникиToolStripMenuItem.Name = "довідникиToolStripMenuItem";
            this.довідникиToolStripMenuItem.Size = new System.Drawing.Size(76, 20);
            this.довідникиToolStripMenuItem.Text = "Довідники";
            // 
            // miHBNom
            // 
            this.miHBNom.Name = "miHBNom";
            this.miHBNom.Size = new System.Drawing.Size(155, 22);
            this.miHBNom.Text = "Номенклатура";
            this.miHBNom.Click += new System.EventHandler(this.miHBNom_Click);
            // 
            // pnlContent
            // 
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(9, 74);
            this.pnlContent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(788, 310);
            this.pnlContent.TabIndex = 2;
            // 
            // lblTaxItem
            // 
            this.lblTaxItem.AutoSize = true;
            this.lblTaxItem.Location = new System.Drawing.Point(3, 8);
            this.lblTaxItem.Name = "lblTaxItem";
            this.lblTaxItem.Size = new System.Drawing.Size(0, 16);
            this.lblTaxItem.TabIndex = 0;
            this.lblTaxItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblbOper
            // 
            this.lblbOper.AutoSize = true;
            this.lblbOper.Location = new System.Drawing.Point(554, 8);
            this.lblbOper.Name = "lblbOper";
            this.lblbOper.Size = new System.Drawing.Size(0, 16);
            this.lblbOper.TabIndex = 1;
            this.lblbOper.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.lblbOper, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTaxItem, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(9, 42);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 8, 0, 8);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(788, 32);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(9, 34);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(788, 8);
            this.panel1.TabIndex = 5;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(806, 394);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormMain";
            this.Padding = new System.Windows.Forms.Padding(9, 10, 9, 10);
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem файлToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miExit;
        private System.Windows.Forms.ToolStripMenuItem довідникиToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miHBNom;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Label lblTaxItem;
        private System.Windows.Forms.Label lblbOper;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripMenuItem miChecks;
        private System.Windows.Forms.ToolStripMenuItem miSellCheck;
        private System.Windows.Forms.ToolStripMenuItem miRcvFundsCheck;
        private System.Windows.Forms.ToolStripMenuItem miOutFundsCheck;
        private System.Windows.Forms.ToolStripMenuItem miOutCheck;
    }
}
