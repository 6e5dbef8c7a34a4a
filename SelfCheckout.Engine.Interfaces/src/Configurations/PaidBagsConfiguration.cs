/*
 * Paid-bag prompts: when to ask, which buttons to show, amount limits and bag barcodes. Barcodes
 * come either as PaidBagBarcode or as a semicolon-separated string in the nested RawTextConfig.
 * GetAutoconfPropertiesTarget returns that holder, and PaidBagBarcodeList splits its string on
 * first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Plugins;

namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class PaidBagsConfiguration : IAutoconfPropertiesTargetProvider
   {
      /// <summary>
      /// The later names are aliases; for example, OnOpen equals OnStartReceipt, so both spellings
      /// give the same value.
      /// </summary>
      public enum AskForPaidBagsMode
      {
         Disabled,
         OnStartReceipt,
         OnStartPaymentIfNoBagOnReceipt,
         OnReceipt,
         InActive = Disabled,
         OnOpen = OnStartReceipt,
         BeforePayment = OnStartPaymentIfNoBagOnReceipt,
         OnReceiptView = OnReceipt
      }

      public enum ButtonsLayoutType
      {
         Confirm,
         ConfirmSkip,
         ConfirmCancel,
         ConfirmSkipCancel,
         Skip = ConfirmSkip,
         Cancel = ConfirmCancel,
         SkipAndCancel = ConfirmSkipCancel
      }

      private List<string> paidBagCodeList;
      private readonly RawTextConfig rawTextConfig = new RawTextConfig();

      public AskForPaidBagsMode AskForAmountMode { get; set; }

      public string PaidBagBarcode { get; set; }

      /// <summary>
      /// Built once and cached, so later changes to BagBarcodes are not reflected.
      /// </summary>
      public IList<string> PaidBagBarcodeList => paidBagCodeList ?? (paidBagCodeList = GetPaidBagCodesFromString(rawTextConfig.BagBarcodes));

      public int MinimalAmount { get; set; }

      public int DefaultAmount { get; set; }
      public ButtonsLayoutType ButtonsLayout { get; set; }

      public PaidBagsConfiguration()
      {
         MinimalAmount = 1;
         DefaultAmount = 1;
      }

      private static List<string> GetPaidBagCodesFromString(string s)
      {
         try
         {
            // Empty parts are kept: "111;;222" gives three entries, the middle one empty, and an
            // empty string gives one empty entry. A null string is caught and yields an empty
            // list.
            return s.Split(';').ToList();
         }
         catch (Exception)
         {
            return new List<string>();
         }
      }

      public object GetAutoconfPropertiesTarget()
      {
         return rawTextConfig;
      }

      public class RawTextConfig
      {
         public string BagBarcodes { get; set; }
      }
   }
}
