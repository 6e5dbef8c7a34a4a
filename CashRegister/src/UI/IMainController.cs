/*
 * What the main window offers to the views it shows: the register state, shift and document
 * navigation, shift open/close and receipt registration.
 */
using System;
using System.Threading.Tasks;
using CashRegister.DB;
using CashRegister.DFS;

namespace CashRegister.UI
{
    public interface IMainController
    {
        CmdCashRegisterStateResp State { get; }
        Task OpenShift();
        Task CloseShift(int shiftId);
        void ViewCurrentShift();
        void ViewSelectedShift(DBShift shift);
        void ShowShifts();
        void ShowShift(long shiftId, bool lastRec = false);
        void ShowCheck(Guid uid);
        bool RegisterCheck(DFSCheck check);
    }
}
