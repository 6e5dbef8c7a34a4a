/*
 * Blocking event for an entered barcode. Its log text is the barcode's ToString, so a null barcode
 * makes AdditionalLogInfo throw.
 */
using Core.Types;

using SelfCheckout.Base.Interfaces.Entities;

namespace SelfCheckout.Engine.Interfaces.Events
{
   public class BarcodeEnteredEvent : BlockingEvent
   {
      [NotNull]
      public Barcode Barcode { get; }

      public override string EventName => nameof(BarcodeEnteredEvent);

      public override string AdditionalLogInfo => Barcode.ToString();

      public BarcodeEnteredEvent([NotNull] Barcode barcode)
      {
         Barcode = barcode;
      }
   }
}
