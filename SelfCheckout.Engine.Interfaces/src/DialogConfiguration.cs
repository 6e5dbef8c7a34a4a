/*
 * Abstract base for input-dialog settings. It carries a cancellation token that never cancels by
 * default and optional verification details, null unless given; both are fixed at construction.
 */
using System.Threading;
using Core.Types;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.Interfaces
{
   public abstract class DialogConfiguration
   {
      public CancellationToken CancellationToken { get; }

      [CanBeNullAttribute]
      public VerificationDetails VerificationDetails { get; }

      protected DialogConfiguration(CancellationToken cancellationToken = default, [CanBeNullAttribute] VerificationDetails verificationDetails = null)
      {
         CancellationToken = cancellationToken;
         VerificationDetails = verificationDetails;
      }
   }
}
