/*
 * Who must confirm a command: the customer, the attendant or both.
 */
namespace SelfCheckout.Engine.Commands.Entities
{
    public enum CommandConfirmation
    {
        Customer,
        Attendant,
        Both
    }
}
