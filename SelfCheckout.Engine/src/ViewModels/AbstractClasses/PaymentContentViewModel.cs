/*
 * Abstract screen that presents one Payment as a selectable option. It reads the id, name and
 * image from the payment and takes optional extra data and an availability check from the
 * constructor.
 */
using System;
using Caliburn.Micro;
using Core.Resources;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels.AbstractClasses
{
    public abstract class PaymentContentViewModel : Screen, ISelectionContentViewModel
    {
        #region private members

        private PaymentContentAdditionalData additionalData;
        [CanBeNull]
        private readonly Func<bool> optionAvailableAction;

        #endregion

        #region public properties

        public Payment Payment { get; }

        public string PaymentId => Payment.Id;

        public IMultiLangString DisplayText => Payment.Name;

        public string ImageResourceId => Payment.ImageResourceId;

        public object AdditionalData
        {
            // Exposes the extra data as its ToString text, or null when none was given.
            get { return additionalData == null ? null : additionalData.ToString(); }
            // A non-null value of any type other than PaymentContentAdditionalData throws
            // InvalidCastException.
            set { additionalData = (PaymentContentAdditionalData)value; }
        }

        public string ContentSummary => $"{PaymentId} {DisplayText} {AdditionalData}";

        /// <summary>
        /// With no delegate the option is always selectable; otherwise the delegate is invoked on
        /// every read.
        /// </summary>
        public bool CanSelect => optionAvailableAction?.Invoke() ?? true;

        #endregion

        #region constructor

        protected PaymentContentViewModel(
            [NotNull] Payment payment,
            [CanBeNull] PaymentContentAdditionalData additionalData = null,
            [CanBeNull] Func<bool> optionAvailableAction = null)
        {
            this.optionAvailableAction = optionAvailableAction;
            Payment = payment;
            AdditionalData = additionalData;
        }

        #endregion
    }

    #region PaymentContentAdditionalData

    /// <summary>
    /// Base for payment-specific extra data; AdditionalData shows it through ToString.
    /// </summary>
    public abstract class PaymentContentAdditionalData
    {
        protected PaymentContentAdditionalData()
        {
        }
    }

    #endregion

}
