/*
 * Asks the user for values: an int with value type, context, initial value and upper bound
 * defaulting to int.MaxValue, an article quantity, or a yes/no answer.
 */
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IProvideValueService
    {
        Task<int?> GetInt(string message, InputValueType valueType, object context = null, int? initialValue = null, int maxValue = int.MaxValue);

        Task<int?> GetQuantity(Article article);

        Task<bool> GetBool(string message);
    }
}
