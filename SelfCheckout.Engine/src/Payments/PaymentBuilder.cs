/*
 * Fluent builder for Payment objects. The constructor fixes the id, type and add strategy. The
 * With and That methods set optional presentation and behaviour values and return the same
 * builder, so calls can be chained. Build assembles a Payment from whatever was set: unset names
 * fall back to a resource key derived from the id, unset flags stay false, and an unset image
 * stays null.
 */
using System.Collections.Generic;
using Core.Resources;
using Core.Types;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.Payments
{
    internal class PaymentBuilder : IPaymentBuilder
    {
        private readonly string paymentId;
        private readonly PaymentType paymentType;
        private readonly IAddPaymentStrategy paymentAddStrategy;
        /// <summary>
        /// Annotations keep insertion order and hold no duplicates, because ThatIsAnnotatedWith
        /// adds each value only once.
        /// </summary>
        private readonly List<string> annotations = new List<string>();
        private IMultiLangString paymentName;
        private IMultiLangString paymentShortName;
        private string paymentImageResourceId;
        private bool hideMessages;
        private bool isDelegatedPayment;

        public PaymentBuilder(
            [NotNull] string paymentId,
            PaymentType paymentType,
            [NotNull] IAddPaymentStrategy paymentAddStrategy)
        {
            this.paymentId = paymentId;
            this.paymentType = paymentType;
            this.paymentAddStrategy = paymentAddStrategy;
        }

        public IPaymentBuilder WithCustomName(IMultiLangString name, IMultiLangString shortName)
        {
            paymentName = name;
            paymentShortName = shortName;
            return this;
        }

        public IPaymentBuilder WithImage(string imageResourceId)
        {
            paymentImageResourceId = imageResourceId;
            return this;
        }

        public IPaymentBuilder ThatIsAnnotatedWith(string annotation)
        {
            if (!annotations.Contains(annotation))
            {
                annotations.Add(annotation);
            }

            return this;
        }

        public IPaymentBuilder ThatForbidsVerboseCommunication()
        {
            hideMessages = true;

            return this;
        }

        public IPaymentBuilder ThatRequiresDelegation()
        {
            isDelegatedPayment = true;

            return this;
        }

        public Payment Build()
        {
            // For example, the id "cash" yields the key button.payment.cash, which is used for
            // both names when WithCustomName was not called.
            var defaultName = MultiLangStringFactory.Create($"button.payment.{paymentId}");

            // Each name falls back on its own, so a null short name passed to WithCustomName still
            // gets the default.
            return new Payment(
                paymentId,
                paymentType,
                paymentName ?? defaultName,
                paymentShortName ?? defaultName,
                paymentImageResourceId,
                hideMessages,
                isDelegatedPayment,
                paymentAddStrategy,
                annotations);
        }
    }
}
