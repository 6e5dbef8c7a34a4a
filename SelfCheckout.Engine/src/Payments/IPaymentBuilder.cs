/*
 * Fluent builder for a Payment: every With or That method returns the builder so calls chain, and
 * Build produces the result; names, image id and annotation are NotNull.
 */
using Core.Resources;
using Core.Types;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Payments
{
    public interface IPaymentBuilder
    {
        IPaymentBuilder WithCustomName([NotNull] IMultiLangString name, [NotNull] IMultiLangString shortName);

        IPaymentBuilder WithImage([NotNull] string imageResourceId);

        IPaymentBuilder ThatIsAnnotatedWith([NotNull] string annotation);

        IPaymentBuilder ThatForbidsVerboseCommunication();

        IPaymentBuilder ThatRequiresDelegation();

        Payment Build();
    }
}
