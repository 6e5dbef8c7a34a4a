/*
 * Base of the program's forms. Closing asks CloseQuery first and is cancelled when it returns
 * false. MessageBoxShow shows a message over the active form, and may be called from a worker
 * thread: it is then run on that form's thread.
 */
using System;
using System.Windows.Forms;

namespace CashRegister.UI
{
    public class FormBase : Form
    {
        public FormBase()
        {
            StartPosition = FormStartPosition.CenterScreen;
            Text = Application.ProductName;
        }

        protected virtual bool CloseQuery()
        {
            return true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!e.Cancel && !CloseQuery())
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        public static void MessageBoxShow(string message)
        {
            var owner = Form.ActiveForm ?? (Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null);
            if (owner != null && owner.InvokeRequired)
            {
                owner.Invoke(new MethodInvoker(() => MessageBoxShow(message)));
                return;
            }
            MessageBox.Show(owner, message, Application.ProductName);
        }
    }
}
