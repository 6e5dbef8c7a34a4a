/*
 * Triggers for the weighing controller state machine; Monitor is fixed at zero and the rest follow
 * in declaration order.
 */
namespace SelfCheckout.SecurityScale.Pelvitia
{
    internal enum WeighingControllerStateTrigger
    {
        Monitor = 0,

        Restore,

        Clear,

        AddToBasket,

        RemoveFromBasket,

        StartTransaction,

        EndTransaction
    }
}
