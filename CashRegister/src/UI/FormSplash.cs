/*
 * Start-up window: shows the current start-up step and, modally, critical errors. It cannot be
 * closed until CanClose is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CashRegister.UI
{
    public class FormSplash : FormBase
    {
        private Label lblProgress;

        public bool CanClose { get; set; }

        public FormSplash()
        {
            // The label fills the 400x120 client area and centres its text, so every progress
            // message sits in the middle of the window.
            lblProgress = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(lblProgress);
            ClientSize = new Size(400, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Turning ControlBox off removes the title-bar buttons, and ShowInTaskbar keeps the
            // window reachable from the taskbar.
            ControlBox = false;
            ShowInTaskbar = true;
        }

        protected override bool CloseQuery()
        {
            return CanClose;
        }

        public void ShowProgress(string message)
        {
            lblProgress.Text = message;
            // Refresh repaints the label at once, so the message shows even while the calling
            // thread keeps working instead of returning to the message loop.
            lblProgress.Refresh();
        }

        public void ShowCritical(string message)
        {
            // The box is owned by this form, uses the form's Text as its caption and blocks until
            // OK is pressed.
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowException(Exception e)
        {
            // Exception.ToString gives the type, the message, the stack trace and any inner
            // exceptions, all in one box.
            ShowCritical(e.ToString());
        }
    }
}
