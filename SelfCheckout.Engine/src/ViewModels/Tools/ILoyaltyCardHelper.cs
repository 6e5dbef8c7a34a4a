/*
 * Loyalty card handling: start a scan, add a card by PLU and input mode, and check whether adding
 * is possible.
 */
using System.Threading.Tasks;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public interface ILoyaltyCardHelper
    {
        void ScanLoyalty();

        Task AddLoyalty(string plu, global::CashRegister.Entities.PluInputMode inputMode);

        bool CanAddLoyaltyCard();
    }
}
