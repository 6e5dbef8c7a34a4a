/*
 * Holds alert type names as string constants, each equal to its own identifier. Alert.Type and
 * IAlertRevokerFactory.AlertId are plain strings, and these constants give one fixed spelling for
 * such keys. Changing a value changes the key that any comparison against it matches.
 */
namespace SelfCheckout.Engine.Interfaces.Alerts
{
   public class AttendantAlertRepository
   {
      public const string AssistanceRequested = "AssistanceRequested";
      public const string ProductAssistanceRequested = "ProductAssistanceRequested";
      public const string PaymentAssistanceRequested = "PaymentAssistanceRequested";
      public const string AgeVerificationRequired = "AgeVerificationRequired";
      public const string AgeConfirmationRequired ="AgeConfirmationRequired";
      public const string VisualVerificationRequired = "VisualVerificationRequired";
      public const string VisualConfirmationRequired = "VisualConfirmationRequired";
      public const string PaperEnding = "PaperEnding";
      public const string MessageAwaiting  = "MessageAwaiting";
      public const string MachineIdle  = "MachineIdle";
      public const string PaymentError  = "PaymentError";
   }
}
