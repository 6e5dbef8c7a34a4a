/*
 * Abstract view-model base that wraps a ReceiptPosition entity and reads its PLU and type from the
 * entity on every access.
 */
using SelfCheckout.CashRegister.Entities;
using Core.Types;

namespace SelfCheckout.Engine.ViewModels.AbstractClasses {
    public abstract class ReceiptPositionViewModel {
        protected ReceiptPositionViewModel([NotNull] ReceiptPosition entity) {
            ReceiptPosition = entity;
        }

        public ReceiptPosition ReceiptPosition { get; }
        public string Plu => ReceiptPosition.Plu;
        public ReceiptPositionType Type => ReceiptPosition.Type;
    }
}
