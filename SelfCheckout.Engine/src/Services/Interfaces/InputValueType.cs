/*
 * Input kinds for GetInt: whole quantity, decimal quantity, or money.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public enum InputValueType
    {
        QuantityWithoutDecimalPart = 0,
        QuantityWithDecimalPart = 1,
        Money = 2
    }
}
