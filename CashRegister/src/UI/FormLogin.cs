/*
 * Log-in: reads the cashier's key with its password, then asks the tax service for the taxpayer
 * objects and registers this key may work with, and makes the chosen one the current register.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CashRegister.Core;
using CashRegister.DFS;

namespace CashRegister.UI
{
    public class FormLogin : FormBase
    {
        private TextBox tbKeyFile;
        private TextBox tbPassword;
        private ListBox lbRegisters;
        private Button btOk;
        /// <summary>
        /// Each tuple pairs a register with its taxpayer object and sits at the same index as its
        /// line in lbRegisters, which lets btOk_Click map a selection back to both.
        /// </summary>
        private readonly List<Tuple<TaxObjectItem, CashRegisterItem>> _Registers = new List<Tuple<TaxObjectItem, CashRegisterItem>>();

        public FormLogin()
        {
            InitializeComponent();
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog { Title = "Файл ключа" })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    tbKeyFile.Text = dlg.FileName;
        }

        private void btLogin_Click(object sender, EventArgs e)
        {
            // Clearing first means a failed or repeated login leaves nothing from an earlier key
            // to select, and OK stays disabled until an entry is selected.
            _Registers.Clear();
            lbRegisters.Items.Clear();
            btOk.Enabled = false;
            try
            {
                UniCryptException.ThrowIfError(UniCrypt.ReadKey(tbKeyFile.Text, tbPassword.Text));
            }
            catch (UniCryptException ex)
            {
                // The code is cast to CryptErrors so the message shows the enum member's name, or
                // the bare number if no member has that value.
                MessageBoxShow("Помилка зчитування ключа: " + (CryptErrors)ex.Code);
                return;
            }
            var objects = DFSApi.CmdObjects();
            // A null answer ends the login with an empty list and no message from this form.
            if (objects == null) return;
            foreach (var obj in objects)
                foreach (var rro in obj.CashRegisters ?? new CashRegisterItem[0])
                {
                    // An object whose CashRegisters is null adds no entries.
                    _Registers.Add(Tuple.Create(obj, rro));
                    lbRegisters.Items.Add($"{rro.NumFiscal}  №{rro.NumLocal}   {obj.Tin} {obj.Name}, {obj.Address}");
                }
            if (_Registers.Count == 0)
                MessageBoxShow("Немає доступних РРО");
            else
                lbRegisters.SelectedIndex = 0;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // A double click can arrive with nothing selected.
            if (lbRegisters.SelectedIndex < 0) return;
            CurrentRegister.TaxItem = _Registers[lbRegisters.SelectedIndex].Item1;
            CurrentRegister.RRO = _Registers[lbRegisters.SelectedIndex].Item2;
            // Setting DialogResult closes the modal dialog, and only after CurrentRegister has
            // both parts.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Text = "Вхід";
            ClientSize = new Size(560, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            tbKeyFile = new TextBox { Location = new Point(120, 8), Width = 336 };
            var btBrowse = new Button { Text = "...", Location = new Point(464, 7), Size = new Size(32, 23) };
            btBrowse.Click += btBrowse_Click;
            tbPassword = new TextBox { Location = new Point(120, 40), Width = 200, UseSystemPasswordChar = true };
            var btLogin = new Button { Text = "Увійти", Location = new Point(336, 39), Size = new Size(120, 23) };
            btLogin.Click += btLogin_Click;
            lbRegisters = new ListBox { Location = new Point(8, 96), Size = new Size(544, 148) };
            lbRegisters.DoubleClick += btOk_Click;
            btOk = new Button { Text = "OK", Location = new Point(372, 260), Size = new Size(87, 28), Enabled = false };
            lbRegisters.SelectedIndexChanged += (s, e) => btOk.Enabled = lbRegisters.SelectedIndex >= 0;
            btOk.Click += btOk_Click;
            var btCancel = new Button { Text = "Скасувати", Location = new Point(465, 260), Size = new Size(87, 28), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] {
                new Label { Text = "Файл ключа", Location = new Point(8, 11), AutoSize = true }, tbKeyFile, btBrowse,
                new Label { Text = "Пароль", Location = new Point(8, 43), AutoSize = true }, tbPassword, btLogin,
                new Label { Text = "Господарська одиниця та РРО", Location = new Point(8, 76), AutoSize = true }, lbRegisters, btOk, btCancel });
            AcceptButton = btLogin;
            CancelButton = btCancel;
        }
    }
}
