/*
 * Try-pattern quantity source: returns whether it handles the article and outputs the async
 * quantity task.
 */
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services
{
    public interface IQuantityProvider
    {
        bool ProvideQuantity(Article article, out Task<int?> provide);
    }
}
