/*
 * Runs the main window: on show it fetches the register state from the tax service on a worker
 * thread, seeds local document numbering from it, then fills the header labels and the shift list.
 * `_State` is shared by every view switch. It decides whether the "Чеки" menu is enabled and
 * whether a shift view is read-only, so it is refreshed after each open or close of a shift. Views
 * are cached user controls swapped into `pnlContent` by `SetContent`. Documents are sent through
 * `DFSApi` first and written to `Store` only once the returned ticket carries no error.
 */
using CashRegister.Core;
using CashRegister.DB;
using CashRegister.DFS;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CashRegister.UI
{
    public partial class FormMain : FormBase, IMainController
    {
        /// <summary>
        /// When set, `CloseQuery` skips the exit confirmation, so a close started by `ForceClose`
        /// cannot be cancelled.
        /// </summary>
        bool _ForceClose = false;

        /// <summary>
        /// Last register state from the service; `null` only before the first refresh, since a
        /// `null` result closes the form.
        /// </summary>
        CmdCashRegisterStateResp _State;
        public CmdCashRegisterStateResp State { get { return _State; } }

        UCShifts _UCShifts;
        UCShift _UCShift;
        UCCheck _UCCheck;
        UCCheckService _UCCheckService;
        UCCheckShift _UCCheckShift;
        UCZPeport _UCZPeport;

        public FormMain()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The state is fetched after the window appears, so the form is visible while the service
        /// call runs; if the state cannot be obtained, the form closes without asking.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);

            await RefreshRROState();
        }
        /// <summary>
        /// Every caller that needs a fresh `ShiftId` or open/closed flag awaits this before reading
        /// `State`.
        /// </summary>
        async Task RefreshRROState()
        {
            _State = await GetRROState();
            if (_State == null)
                ForceClose();
            else
            {
                ShowState();
                ShowShifts();
            }
            return;
        }
        void ForceClose()
        {
            _ForceClose = true;
            Close();
        }
        protected override bool CloseQuery()
        {
            if (_ForceClose)
                return true;
            if (MessageBox.Show(this, "Бажаєте завершити роботу?", this.Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return false;
            return true;
        }
        private void miExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// The service call runs off the UI thread. `SetNextCheckNum` makes the next local document
        /// number follow the register's `NextLocalNum`, which `OpenShift` and `CloseShift` read
        /// through `GetNextCheckNum`.
        /// </summary>
        async Task<CmdCashRegisterStateResp> GetRROState()
        {
            return await Task.Run(() =>
            {
                var state = DFSApi.CmdCashRegisterState(CurrentRegister.RRO.NumFiscal);
                if (state != null)
                    DFSApi.SetNextCheckNum(state.NextLocalNum);
                return state;
            });
        }
        void ShowState()
        {
            // Example: a closed shift shows "Зміна закрита" with no operator, and an open one
            // shows "Зміна відкрита, оператор " followed by `_State.Name`.
            if (_State == null)
            {
                this.lblTaxItem.Text = null;
                this.lblbOper.Text = null;
            }
            else
            {
                this.lblTaxItem.Text = $"{CurrentRegister.TaxItem.Tin} {CurrentRegister.TaxItem.Name} {CurrentRegister.TaxItem.Address}";
                this.lblbOper.Text = $"{CurrentRegister.RRO.NumFiscal}  №{CurrentRegister.RRO.NumLocal}" + Environment.NewLine +
                    $"Зміна {(_State.State == CashRegisterState.Closed ? "закрита" : "відкрита")}{(_State.State == CashRegisterState.Closed ? string.Empty : ", оператор ")}{(_State.State == CashRegisterState.Closed ? string.Empty : _State.Name)}";
            }
        }
        void ClearContent()
        {
            pnlContent.Controls.Clear();
        }
        /// <summary>
        /// Current children are copied to a list first, because removing from `Controls` while
        /// enumerating it would throw. The new control is added before the others are removed, so
        /// passing the already-shown cached control keeps it in place rather than detaching it.
        /// </summary>
        void SetContent(UserControl ctl)
        {
            List<Control> removeList = new List<Control>();
            foreach (Control ctlX in pnlContent.Controls)
                removeList.Add(ctlX);
            pnlContent.SuspendLayout();
            pnlContent.Controls.Add(ctl);
            ctl.Dock = DockStyle.Fill;
            foreach (var ctlY in removeList)
                if (ctlY != ctl)
                    pnlContent.Controls.Remove(ctlY);
            pnlContent.ResumeLayout(false);
            pnlContent.PerformLayout();
        }
        /// <summary>
        /// An exception from the open call ends the method silently; an error ticket is shown to
        /// the user and nothing is stored.
        /// </summary>
        public async Task OpenShift()
        {
            long checkNum = DFSApi.GetNextCheckNum();
            Tuple<DFSTicket, DFSCheck> openRet;
            try
            {
                openRet = DFSApi.OpenShift(checkNum);
            }
            catch
            {
                return;
            }
            if (openRet.Item1.IsError)
                MessageBoxShow("Помилка відкриття зміни:" + Environment.NewLine + openRet.Item1.ToString());
            else
            {
                // The state must be refreshed before the shift record is built, because
                // `State.ShiftId` is only then the id of the newly opened shift.
                await RefreshRROState();
                // The operator code is the certificate's EDRPOU when present, otherwise its DRFO.
                var shift = new DBShift()
                {
                    ShiftId = this.State.ShiftId,
                    DateBeg = DateTime.Now,
                    OperDRFO = string.IsNullOrEmpty(UniCrypt.CurrentCert.CertInfo.EDRPOU) ? UniCrypt.CurrentCert.CertInfo.DRFO : UniCrypt.CurrentCert.CertInfo.EDRPOU,
                    OperNAME = UniCrypt.CurrentCert.CertInfo.Name,
                    TaxTin = CurrentRegister.TaxItem.Tin.ToString(),
                    TaxName = CurrentRegister.TaxItem.Name,
                    RROFiscal = CurrentRegister.RRO.NumFiscal,
                    RROLocal = CurrentRegister.RRO.NumLocal
                };
                // `AddShift` returns the stored record, whose `DBId` links the open-shift document
                // to this shift.
                shift = Store.AddShift(shift);
                openRet.Item2.OrderTaxNum = openRet.Item1.OrderTaxNum;
                openRet.Item2.ShiftId = shift.DBId;
                Store.AddCheck(openRet.Item2);
                MessageBoxShow("Зміну відкрито");
            }
        }
        /// <summary>
        /// `shiftId` is the local shift id, the same value `OpenShift` stores on documents. A
        /// Z-report already saved for this shift is reused, so a retry after a failed close does
        /// not register a second report.
        /// </summary>
        public async Task CloseShift(int shiftId)
        {
            var zReport = Store.GetZReport((long)shiftId);
            if (zReport == null)
            {
                // The report takes the next local number and a new `Uid`, and `FillZReport` fills
                // it from the shift's stored data before sending.
                zReport = new DFSZReport(UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO);
                zReport.OrderNum = DFSApi.GetNextCheckNum();
                zReport.Uid = Guid.NewGuid();
                zReport = Store.FillZReport(shiftId, zReport);
                DFSTicket ticket;
                try
                {
                    ticket = DFSApi.SendZReport(zReport);
                    if (ticket.IsError)
                    {
                        MessageBoxShow("Помилка реєстрації z-звіта:" + Environment.NewLine + ticket.ToString());
                        return;
                    }
                    zReport.OrderTaxNum = ticket.OrderTaxNum;
                }
                catch
                {
                    return;
                }
                // The Z-report is stored only after a ticket without error. If sending fails or
                // throws, the method returns before the shift-close call is made.
                Store.AddZReport(shiftId, zReport);
            }
            Tuple<DFSTicket, DFSCheck> closeRet;
            try
            {
                closeRet = DFSApi.CloseShift();
            }
            catch
            {
                return;
            }
            if (closeRet.Item1.IsError)
                MessageBoxShow("Помилка закриття зміни:" + Environment.NewLine + closeRet.Item1.ToString());
            else
            {
                closeRet.Item2.OrderTaxNum = closeRet.Item1.OrderTaxNum;
                closeRet.Item2.ShiftId = shiftId;
                Store.AddCheck(closeRet.Item2);
                // The end date is set only when the close succeeded, after the close document is
                // stored.
                Store.SetShiftDateEnd(shiftId);
                await RefreshRROState();
                MessageBoxShow("Зміну закрито");
            }
        }
        public void ViewCurrentShift()
        {
            // The current shift is taken from the register's `ShiftId` with the current taxpayer,
            // register and certificate info, and shown with `lastRec` false.
            var shift = Store.GetCreateShift(_State.ShiftId, CurrentRegister.TaxItem, CurrentRegister.RRO, UniCrypt.CurrentCert.CertInfo);
            ShowShift(shift, false);
        }
        public void ViewSelectedShift(DBShift shift)
        {
            ShowShift(shift, false);
        }
        public void ShowShifts()
        {
            if (_UCShifts == null)
                _UCShifts = new UCShifts(this);
            // The check menu needs a current open shift in view, so it is disabled for the list
            // and for every document view.
            this.miChecks.Enabled = false;
            SetContent(_UCShifts);
            _UCShifts.RefreshView();
        }
        public void AddCheck(int shiftId)
        {
            if (_UCCheck == null)
                _UCCheck = new UCCheck(this);
            this.miChecks.Enabled = false;
            SetContent(_UCCheck);
            // The third argument is `true` only for a return receipt; `AddReturningCheck` differs
            // only in passing `true`.
            _UCCheck.RefreshView(shiftId, (DFSCheck)null, false);
        }
        public void AddReturningCheck(int shiftId)
        {
            if (_UCCheck == null)
                _UCCheck = new UCCheck(this);
            this.miChecks.Enabled = false;
            SetContent(_UCCheck);
            _UCCheck.RefreshView(shiftId, (DFSCheck)null, true);
        }
        public void AddInFundsCheck(int shiftId)
        {
            if (_UCCheckService == null)
                _UCCheckService = new UCCheckService(this);
            this.miChecks.Enabled = false;
            SetContent(_UCCheckService);
            // For this control the third argument is `true` for cash-in and `false` for cash-out,
            // matching `ShowCheck`.
            _UCCheckService.RefreshView(shiftId, (DFSCheck)null, true);
        }
        public void AddOutFundsCheck(int shiftId)
        {
            if (_UCCheckService == null)
                _UCCheckService = new UCCheckService(this);
            this.miChecks.Enabled = false;
            SetContent(_UCCheckService);
            _UCCheckService.RefreshView(shiftId, (DFSCheck)null, false);
        }
        /// <summary>
        /// The uid is looked up first as a receipt, then as a Z-report. An unknown uid, or a
        /// receipt type outside the listed ones, leaves the current view unchanged.
        /// </summary>
        public void ShowCheck(Guid uid)
        {
            var check = Store.GetCheck(uid);
            DFSZReport zReport = null;
            if (check == null)
            {
                zReport = Store.GetZReport(uid);
                if (zReport == null)
                    return;
            }
            if (check != null)
            {
                if (check.DocType == DFSCheckDocType.Sell || check.DocType == DFSCheckDocType.FiscalReturn)
                {
                    if (_UCCheck == null)
                        _UCCheck = new UCCheck(this);
                    this.miChecks.Enabled = false;
                    SetContent(_UCCheck);
                    _UCCheck.RefreshView(check.ShiftId, check, check.DocType == DFSCheckDocType.FiscalReturn);
                }
                else if (check.DocType == DFSCheckDocType.InFunds || check.DocType == DFSCheckDocType.OutFunds)
                {
                    if (_UCCheckService == null)
                        _UCCheckService = new UCCheckService(this);
                    this.miChecks.Enabled = false;
                    SetContent(_UCCheckService);
                    _UCCheckService.RefreshView(check.ShiftId, check, check.DocType == DFSCheckDocType.InFunds);
                }
                else if (check.DocType == DFSCheckDocType.OpenShift || check.DocType == DFSCheckDocType.CloseShift)
                {
                    if (_UCCheckShift == null)
                        _UCCheckShift = new UCCheckShift(this);
                    this.miChecks.Enabled = false;
                    SetContent(_UCCheckShift);
                    _UCCheckShift.RefreshView(check.ShiftId, check);
                }
            }
            else if (zReport != null)
            {
                if (_UCZPeport == null)
                    _UCZPeport = new UCZPeport(this);
                this.miChecks.Enabled = false;
                SetContent(_UCZPeport);
                _UCZPeport.RefreshView(zReport);
            }
        }
        /// <summary>
        /// Returns `false` on an error ticket or any exception, with nothing stored. On success the
        /// tax number from the ticket is copied onto the check before it is stored.
        /// </summary>
        public bool RegisterCheck(DFSCheck check)
        {
            DFSTicket ticket;
            try
            {
                ticket = DFSApi.SendCheck(check, true);
                if (ticket.IsError)
                {
                    MessageBoxShow("Помилка реєстрації чека:" + Environment.NewLine + ticket.ToString());
                    return false;
                }
                check.OrderTaxNum = ticket.OrderTaxNum;
            }
            catch
            {
                return false;
            }
            check = Store.AddCheck(check);
            return true;
        }
        /// <summary>
        /// Does nothing if no local shift has this id.
        /// </summary>
        public void ShowShift(long shiftId, bool lastRec = false)
        {
            var shift = CashRegister.DB.Store.GetShiftById((int)shiftId);
            if (shift != null)
                ShowShift(shift, lastRec);
        }
        void ShowShift(DBShift shift, bool lastRec = false)
        {
            if (_UCShift == null)
                _UCShift = new UCShift(this);
            // Example: if the register's open shift is 42 and the shown shift has `ShiftId` 41,
            // the view is read-only and the check menu stays disabled. It is editable only when
            // showing shift 42 while the register is open.
            bool readOnly = _State.State == CashRegisterState.Closed || shift.ShiftId != _State.ShiftId;
            this.miChecks.Enabled = !readOnly;
            SetContent(_UCShift);
            _UCShift.RefreshView(shift, readOnly, lastRec);
        }
        private void miHBNom_Click(object sender, EventArgs e)
        {
            // The catalogue opens modally and is disposed when its dialog closes.
            using (var frm = new FormGoodsSpr())
                frm.ShowDialog(this);
        }
        private void miSellCheck_Click(object sender, EventArgs e)
        {
            // The register's shift id is mapped to the local record's `DBId`; with no local record
            // the menu item does nothing. The three handlers below follow the same pattern.
            var currentShift = CashRegister.DB.Store.GetShiftByShiftId(_State.ShiftId);
            if (currentShift != null)
                AddCheck(currentShift.DBId);
        }
        private void miOutCheck_Click(object sender, EventArgs e)
        {
            var currentShift = CashRegister.DB.Store.GetShiftByShiftId(_State.ShiftId);
            if (currentShift != null)
                AddReturningCheck(currentShift.DBId);
        }
        private void miRcvFundsCheck_Click(object sender, EventArgs e)
        {
            var currentShift = CashRegister.DB.Store.GetShiftByShiftId(_State.ShiftId);
            if (currentShift != null)
                AddInFundsCheck(currentShift.DBId);
        }
        private void miOutFundsCheck_Click(object sender, EventArgs e)
        {
            var currentShift = CashRegister.DB.Store.GetShiftByShiftId(_State.ShiftId);
            if (currentShift != null)
                AddOutFundsCheck(currentShift.DBId);
        }
    }
}
