/*
 * Shows a fiscal number as read-only text and as a QR code drawn in a centered picture box.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QRCoder;

namespace CashRegister.UI
{
    /// <summary>
    /// A fixed-size dialog whose constructor writes the given number into a read-only box and
    /// renders it once into a bitmap held by the picture box; nothing updates either afterward. The
    /// layout is built first, so the constructor fills controls that already exist, and Dispose
    /// frees the bitmap the form created.
    /// </summary>
    public class FormQRCode : FormBase
    {
        private IContainer components;
        private Panel panel1;
        private Button btOk;
        private Panel panel2;
        private Panel pnlCheckInfo;
        private TextBox tbCheckFNum;
        private Label label2;
        private PictureBox pictureBox1;

        public FormQRCode(long taxNum)
        {
            InitializeComponent();
            tbCheckFNum.Text = taxNum.ToString();
            // The generator, code data and renderer are disposed on leaving these blocks; only the
            // bitmap outlives them, kept by the picture box.
            using (QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator())
            // Encodes the number's decimal text, including any minus sign, at error-correction
            // level Q.
            using (QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(taxNum.ToString(), QRCoder.QRCodeGenerator.ECCLevel.Q))
            using (QRCode qrCode = new QRCode(qrCodeData))
            {
                // Draws ten pixels per module; CenterImage never scales, so a large code can be cut
                // off at the edges.
                pictureBox1.Image = qrCode.GetGraphic(10);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The picture box does not dispose an image it was given, so the form releases the
            // bitmap here before the base cleanup.
            if (disposing && pictureBox1 != null && pictureBox1.Image != null)
            {
                pictureBox1.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The OK button is both accept and cancel button with result Cancel, so Enter, Escape and
        /// a click all close the dialog the same way.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new Panel();
            btOk = new Button();
            panel2 = new Panel();
            pnlCheckInfo = new Panel();
            tbCheckFNum = new TextBox();
            label2 = new Label();
            pictureBox1 = new PictureBox();
            panel1.SuspendLayout();
            pnlCheckInfo.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();

            // panel1
            panel1.Controls.Add(btOk);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(9, 312);
            panel1.Margin = new Padding(3, 4, 3, 4);
            panel1.Name = "panel1";
            panel1.Size = new Size(363, 41);
            panel1.TabIndex = 0;

            // btOk
            btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btOk.DialogResult = DialogResult.Cancel;
            btOk.Location = new Point(276, 12);
            btOk.Margin = new Padding(3, 4, 3, 4);
            btOk.Name = "btOk";
            btOk.Size = new Size(87, 28);
            btOk.TabIndex = 0;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;

            // panel2
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(9, 50);
            panel2.Name = "panel2";
            panel2.Size = new Size(363, 8);
            panel2.TabIndex = 9;

            // pnlCheckInfo
            pnlCheckInfo.BackColor = SystemColors.ButtonFace;
            pnlCheckInfo.Controls.Add(tbCheckFNum);
            pnlCheckInfo.Controls.Add(label2);
            pnlCheckInfo.Dock = DockStyle.Top;
            pnlCheckInfo.Location = new Point(9, 10);
            pnlCheckInfo.Name = "pnlCheckInfo";
            pnlCheckInfo.Size = new Size(363, 40);
            pnlCheckInfo.TabIndex = 8;

            // tbCheckFNum
            tbCheckFNum.Location = new Point(208, 8);
            tbCheckFNum.Name = "tbCheckFNum";
            tbCheckFNum.ReadOnly = true;
            tbCheckFNum.Size = new Size(148, 23);
            tbCheckFNum.TabIndex = 3;

            // label2
            label2.AutoSize = true;
            label2.Location = new Point(8, 8);
            label2.Name = "label2";
            label2.Size = new Size(115, 16);
            label2.TabIndex = 2;
            label2.Text = "Фіскальний номер";

            // pictureBox1
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Location = new Point(9, 58);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(363, 254);
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.TabIndex = 10;
            pictureBox1.TabStop = false;

            // FormQRCode
            AcceptButton = btOk;
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btOk;
            ClientSize = new Size(381, 363);
            Controls.Add(pictureBox1);
            Controls.Add(panel2);
            Controls.Add(pnlCheckInfo);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 4, 3, 4);
            Name = "FormQRCode";
            Padding = new Padding(9, 10, 9, 10);
            panel1.ResumeLayout(false);
            pnlCheckInfo.ResumeLayout(false);
            pnlCheckInfo.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
