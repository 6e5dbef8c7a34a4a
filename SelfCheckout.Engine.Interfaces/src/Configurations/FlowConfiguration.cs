/*
 * Flow settings for loyalty prompts, TIN, quantity input and errors a customer may confirm. Most
 * are plain properties. The error list alone comes from a semicolon-separated string in the nested
 * RawTextConfig, which GetAutoconfPropertiesTarget exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Plugins;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class FlowConfiguration : IAutoconfPropertiesTargetProvider
   {
      public enum AmountInputMode
      {
         WithoutDecimalPart,
         WithDecimalPart,
         Decimal3 = WithDecimalPart
      }

      private List<ErrorType> errorsAllowedToBeConfirmedByCustomer;
      private readonly RawTextConfig rawTextConfig = new RawTextConfig();
      public bool ShowConfirmationBeforeScanLoyalty { get; set; }
      public bool AskForLoyaltyCardBeforePayment { get; set; }
      public string LoyaltyCardRegex { get; set; }
      public string LoyaltyCardManualInputRegex { get; set; }
      public bool AddTinBeforePayment { get; set; }

      /// <summary>
      /// Parsed on first read and cached, so later changes to the raw string are not seen. The same
      /// mutable list is returned to every reader.
      /// </summary>
      public IList<ErrorType> ErrorsAllowedToBeConfirmedByCustomer => errorsAllowedToBeConfirmedByCustomer ?? (errorsAllowedToBeConfirmedByCustomer = GetErrorListFromString(rawTextConfig.ErrorAllowCustomerConfirm));

      public AmountInputMode QuantityInputMode { get; set; }
      public CustomerVoidEntriesConfiguration CustomerVoidEntries { get; set; }

      public object GetAutoconfPropertiesTarget()
      {
         return rawTextConfig;
      }

      private static List<ErrorType> GetErrorListFromString(string s)
      {
         try
         {
            // Names that do not parse are dropped, so "X;Typo", with X a valid ErrorType name,
            // yields [X]. An empty string yields an empty list. A null string throws here and
            // falls to the catch, which also gives an empty list.
            return s.Split(';').Where(error => Enum.TryParse(error, out ErrorType _)).Select(error => (ErrorType)Enum.Parse(typeof(ErrorType), error)).ToList();
         }
         catch (Exception)
         {
            return new List<ErrorType>();
         }
      }

      public class RawTextConfig
      {
         public string ErrorAllowCustomerConfirm { get; set; }
      }
   }
}
