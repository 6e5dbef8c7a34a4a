/*
 * Turns the cash register client's response DTOs into the domain result types used by the rest of
 * the self-checkout. Each public converter copies Success, ErrorType and ErrorMessage, then passes
 * nested receipt, entry and article DTOs to private Convert overloads. Where a nested part is
 * missing, it puts in an empty object or leaves null. A receipt is expanded into positions,
 * articles, payments and a promotion realization report. Promotion profits go through
 * ExtractReportingProperties, which reads different DTO fields depending on ProtocolVersion.
 * Receipt Info values that arrive as untyped dictionaries are rebuilt into typed DTOs by
 * reflection before conversion, and the static converter table is the only shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Entities.PrintoutProperties;
using SelfCheckout.CashRegister.Integration.Entities;
using SelfCheckout.CashRegister.Integration.Entities.Comparators;
using SelfCheckout.CashRegister.Integration.Entities.Responses;
using SelfCheckout.CashRegister.Responses;
// The wire DTOs of this client, not the older ones of the same names in SelfCheckout.CashRegister.
using ArticleDto = SelfCheckout.CashRegister.Integration.Entities.ArticleDto;
using ReceiptDto = SelfCheckout.CashRegister.Integration.Entities.ReceiptDto;
using ReceiptEntryDto = SelfCheckout.CashRegister.Integration.Entities.ReceiptEntryDto;
using ReceiptPositionDto = SelfCheckout.CashRegister.Integration.Entities.ReceiptPositionDto;
using ReceiptPaymentDto = SelfCheckout.CashRegister.Integration.Entities.ReceiptPaymentDto;
using ReceiptPaymentsDto = SelfCheckout.CashRegister.Integration.Entities.ReceiptPaymentsDto;
using BeginEnteringPaymentResponse = SelfCheckout.CashRegister.Integration.Entities.Responses.BeginEnteringPaymentResponse;
using EndEnteringPaymentResponse = SelfCheckout.CashRegister.Integration.Entities.Responses.EndEnteringPaymentResponse;

namespace SelfCheckout.CashRegister.Integration
{
    internal class Converters
    {
        /// <summary>
        /// Keyed by Receipt info names; a value that arrives as Dictionary&lt;string, object&gt;
        /// (as left by JSON deserialization into object) is first instantiated as the matching DTO
        /// and then converted to its domain type, while a value of any other shape is passed
        /// through unchanged.
        /// </summary>
        private static readonly Dictionary<string, Func<object, object>> ReceiptInfoConverters = new Dictionary<string, Func<object, object>>
        {
            {
                nameof(Receipt.VerifiedCustomerAgeInfo),
                input =>
                    input is Dictionary<string, object> value
                        ? Convert(InstantiateFromDictionary<VerifiedCustomerAgeReceiptInfoDto>(value))
                        : input
            },
            {
                nameof(Receipt.CancelledPositionsInfo),
                o =>
                    o is Dictionary<string, object> value
                        ? Convert(InstantiateFromDictionary<CancelledPositionDataDto>(value))
                        : o
            }
        };

        /// <summary>
        /// A missing Entry becomes an empty ReceiptEntry while a missing Receipt stays null; the
        /// entry is converted against the response's receipt so its position ids line up with the
        /// receipt's position indexes.
        /// </summary>
        public static AddItemResult Convert(AddItemResponse response)
        {
            return new AddItemResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                ItemId = response.ItemId,
                ItemCode = response.ItemCode,
                Entry = response.Entry != null ? Convert(response.Entry, response.Receipt) : new ReceiptEntry(new List<ReceiptPosition>()),
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null,
            };
        }

        /// <summary>
        /// A missing ArticleDto is replaced by ArticleFactory.Empty, so Article is never null here;
        /// the remaining fields are copied as they are.
        /// </summary>
        public static GetItemResult Convert(GetItemResponse response)
        {
            return new GetItemResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Article = response.ArticleDto != null ? Convert(response.ArticleDto) : ArticleFactory.Empty,
                PositionType = response.PositionType,
                Plu = response.Plu,
                ReferencePricePerUnit = response.ReferencePricePerUnit,
                IsPayment = response.IsPayment,
                ItemPrice = response.ItemPrice,
                WeighingRequired = response.WeighingRequired,
                SecurityWeight = response.SecurityWeight,
                Quantity = response.Quantity
            };
        }

        /// <summary>
        /// Same entry and receipt handling as the add-item conversion, and a missing Customer is
        /// replaced by a new CustomerDto instead of null.
        /// </summary>
        public static AddPaymentOrderResult Convert(AddPaymentOrderResponse response)
        {
            return new AddPaymentOrderResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                ItemId = response.ItemId,
                ItemCode = response.ItemCode,
                Entry = response.Entry != null ? Convert(response.Entry, response.Receipt) : new ReceiptEntry(new List<ReceiptPosition>()),
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null,
                Customer = response.Customer ?? new CustomerDto()
            };
        }

        /// <summary>
        /// CurrentReceipt stays null when the register reports no current receipt.
        /// </summary>
        public static OpenTransactionResult Convert(OpenTransactionResponse response)
        {
            return new OpenTransactionResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Status = response.Status,
                CurrentReceipt = response.CurrentReceipt != null ? Convert(response.CurrentReceipt) : null
            };
        }

        public static AddTenderResult Convert(AddTenderResponse response)
        {
            return new AddTenderResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null
            };
        }

        public static CashRegisterInfo Convert(CashRegisterInfoResponse response)
        {
            return new CashRegisterInfo
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                CashRegisterNumber = response.CashRegisterNumber,
                ShopNumber = response.ShopNumber,
                CashRegisterVersion = response.CashRegisterVersion,
                CashRegisterServerHost = response.CashRegisterServerHost,
                IsUserLogged = response.IsUserLogged,
                IsReceiptStarted = response.IsReceiptStarted,
                CurrentReceipt = response.CurrentReceipt != null ? Convert(response.CurrentReceipt) : null,
                IsPaperEnding = response.IsPaperEnding
            };
        }

        /// <summary>
        /// Removed positions are numbered by their index in the Removed list, not looked up on the
        /// receipt as entry positions are, so three removed positions get ids 0, 1 and 2.
        /// </summary>
        public static VoidEntryResult Convert(VoidEntryResponse response)
        {
            var removed = new List<ReceiptPosition>();
            // A null Removed list leaves the result with an empty list, not null.
            response.Removed?
                .Select((p, index) => new {PositionId = index, Position = p})
                .ToList()
                .ForEach(a => removed.Add(Convert(a.PositionId, a.Position)));

            return new VoidEntryResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null,
                Removed = removed,
                Status = response.Status
            };
        }

        /// <summary>
        /// Effects is passed through as received, without conversion.
        /// </summary>
        public static SpecialFunctionResult Convert(SpecialFunctionResponse response)
        {
            return new SpecialFunctionResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null,
                Effects = response.Effects
            };
        }

        public static PriceChangeResult Convert(PriceChangeResponse response)
        {
            return new PriceChangeResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null
            };
        }

        public static BeginEnteringPaymentResult Convert(BeginEnteringPaymentResponse response)
        {
            return new BeginEnteringPaymentResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null
            };
        }

        public static EndEnteringPaymentResult Convert(EndEnteringPaymentResponse response)
        {
            return new EndEnteringPaymentResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null
            };
        }

        /// <summary>
        /// The transformation converters all take ReceiptTransformationResponse and differ only in
        /// result type, and C# cannot overload on return type alone, so each one has its own name.
        /// </summary>
        public static TransformToInvoiceResult ConvertTransformToInvoice(ReceiptTransformationResponse response)
        {
            return new TransformToInvoiceResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null
            };
        }

        public static TransformToFullInvoiceResult ConvertTransformToFullInvoice(ReceiptTransformationResponse response)
        {
            return new TransformToFullInvoiceResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null
            };
        }

        public static TransformToSimplifiedInvoiceResult ConvertTransformToSimplifiedInvoice(ReceiptTransformationResponse response)
        {
            return new TransformToSimplifiedInvoiceResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null
            };
        }

        public static TransformToStandardReceiptWithNipResult ConvertTransformToStandardReceiptWithNip(ReceiptTransformationResponse response)
        {
            return new TransformToStandardReceiptWithNipResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null
            };
        }

        public static TransformToStandardReceiptResult ConvertTransformToStandardReceipt(ReceiptTransformationResponse response)
        {
            return new TransformToStandardReceiptResult
            {
                Success = response.Success,
                ErrorType = response.ErrorType,
                ErrorMessage = response.ErrorMessage,
                Receipt = response.Receipt != null ? Convert(response.Receipt) : null
            };
        }

        /// <summary>
        /// Position ids come from the receipt where possible. Example: if an entry has two
        /// positions, the first equal to receipt position 4 and the second not on the receipt, the
        /// ids are 4 and 1, the second being its index within the entry. A null Positions list
        /// gives an empty entry.
        /// </summary>
        [NotNull]
        private static ReceiptEntry Convert([NotNull] ReceiptEntryDto dto, [CanBeNull] ReceiptDto receipt)
        {
            var positions = new List<ReceiptPosition>();
            dto.Positions?
                .Select((p, index) =>
                {
                    // if we find this position on the receipt let's use its
                    // index there, else the index in the entry; this way the positionId matches the receipt
                    var positionFoundOnReceipt = FindOnReceipt(p, receipt, out int foundIndex);
                    var posId = positionFoundOnReceipt ? foundIndex : index;
                    return new {PositionId = posId, Position = p};
                })
                .ToList()
                .ForEach(a => positions.Add(Convert(a.PositionId, a.Position)));

            return new ReceiptEntry(positions);
        }


        /// <summary>
        /// Uses ReceiptPositionDtoEqualityComparer, and FindIndex returns the first match, so when
        /// the receipt holds several equal positions the lowest index wins. A null receipt or null
        /// position list returns false with foundIndex left at -1.
        /// </summary>
        private static bool FindOnReceipt([NotNull] ReceiptPositionDto dto, [CanBeNull] ReceiptDto receipt, out int foundIndex)
        {
            foundIndex = -1;
            if (receipt?.Positions == null) return false;

            var comparer = new ReceiptPositionDtoEqualityComparer();
            foundIndex = receipt.Positions.FindIndex(rp => comparer.Equals(dto, rp));
            return foundIndex != -1;
        }

        [NotNull]
        private static Receipt Convert([NotNull] ReceiptDto dto)
        {
            // Missing payments become ReceiptPaymentsFactory.Empty rather than null.
            var payments = dto.Payments != null ? Convert(dto.Payments) : ReceiptPaymentsFactory.Empty;
            // A missing report or a missing realization list both give a report with an empty
            // list.
            var realizationReport = new PromotionRealizationReport(dto.PromotionRealizationReport?.Realizations
                ?.ConvertAll(Convert) ?? new List<PromotionRealization>());
            // Receipt positions get their index in dto.Positions as id, so [A, B, C] become ids 0,
            // 1, 2; these are the same indexes that FindOnReceipt returns for entry positions. A
            // null Info becomes an empty dictionary.
            return new Receipt(dto.FiscalDate, dto.Positions?.Select((p, index) => Convert(index, p)) ?? new List<ReceiptPosition>(),
                dto.TransactionNumber, dto.TotalDiscountValue, dto.NativePaymentTotalValue, payments, dto.StartDate, dto.Id, dto.Customer,
                dto.IsEnteringPaymentAllowed, dto.IsFullInvoice, dto.IsSimplifiedInvoice, dto.IsStandardReceipt, dto.IsStandardReceiptWithNip,
                dto.Info != null
                    ? dto.Info
                        .Select(kv =>
                        {
                            // if we can find the key in a dictionary we override selected fields
                            object result = kv.Value;
                            // Keys with no entry in ReceiptInfoConverters keep their original
                            // value.
                            if (ReceiptInfoConverters.TryGetValue(kv.Key, out Func<object, object> f))
                            {
                                result = f(kv.Value);
                            }

                            return new KeyValuePair<string, object>(kv.Key, result);
                        })
                        .ToDictionary(kvp => kvp.Key, kvp => kvp.Value)
                    : new Dictionary<string, object>(), realizationReport);
        }

        [NotNull]
        private static ReceiptPosition Convert(int id, [NotNull] ReceiptPositionDto dto)
        {
            // The id is whatever the caller passes in (a receipt index or an entry index). A
            // missing article becomes ArticleFactory.Empty, and Info is passed through without
            // going through ReceiptInfoConverters.
            return new ReceiptPosition(id, dto.Plu, dto.FullPlu, dto.Type, dto.Article != null ? Convert(dto.Article) : ArticleFactory.Empty,
                dto.Quantity, dto.UnitPrice, dto.PositionValue, dto.DiscountValue, dto.ManualDiscountValue, dto.IsWeightedOrValuePosition, dto.Info);
        }

        [NotNull]
        private static Article Convert([NotNull] ArticleDto dto)
        {
            return new Article(dto.ArticleId, dto.ArticleName, dto.ProductTypeCode, dto.SellMeasureUnitName, dto.HighRisk,
                dto.SecurityWeightClass, dto.WeightTolerancePermille, dto.MinimumCustomerAge, dto.MinimumEmployeeAge, dto.VisualVerify,
                dto.NotForScoSale, dto.SecurityWeight, dto.ScoQuantityRequired, dto.SellPrice, dto.GroupIndex, dto.MultiPrice, dto.IsDocument,
                dto.RegularPrice);
        }

        [NotNull]
        private static PromotionRealization Convert([NotNull] PromotionRealizationDto dto)
        {
            return new PromotionRealization(
                dto.PromotionName,
                dto.PromotionTags ?? new List<string>(),
                dto.Profits?.ConvertAll(Convert) ?? new List<PromotionRealizationProfit>());
        }

        [NotNull]
        private static PromotionRealizationProfit Convert([NotNull] PromotionRealizationProfitDto dto)
        {
            // The printout location, printout properties and display location all come from one
            // place, whose fields depend on the DTO's protocol version.
            ExtractReportingProperties(dto, out var printoutLocation, out var printoutProperties, out var displayLocation);
            return new PromotionRealizationProfit(
                printoutLocation,
                printoutProperties,
                dto.ArticleDiscounts?.ConvertAll(Convert) ?? new List<ArticleDiscount>(),
                Decimal2.FromDBStorageType(dto.ReceiptDiscount),
                Decimal2.FromDBStorageType(dto.AdditionalDiscount),
                displayLocation
            );
        }

        /// <summary>
        /// All three out values are always assigned, whichever branch runs.
        /// </summary>
        private static void ExtractReportingProperties(
            [NotNull] PromotionRealizationProfitDto dto,
            out Location printoutLocation,
            [NotNull] out PrintoutProperties printoutProperties,
            out ScoDiscountDisplayLocation displayLocation)
        {
            var dict = dto.ReportingProperties;

            // From version 2 on, values are read by key from ReportingProperties, each with a
            // default for when it is absent: PrintAfterCustomerPayment, an empty tag, order 999999
            // and DisplayAndPrintoutAfterProducts.
            if (dto.ProtocolVersion >= 2)
            {
                printoutLocation = ReportingPropertiesHelper.GetEnumOrDefault(
                    dict, "PrintoutDiscountLocation", Location.PrintAfterCustomerPayment);
                printoutProperties = new PrintoutProperties(
                    ReportingPropertiesHelper.GetString(dict, "PrintoutTag") ?? string.Empty,
                    ReportingPropertiesHelper.GetIntOrDefault(dict, "PrintoutOrder", 999999));
                // The display location is stored under the enum's own type name as its key.
                displayLocation = ReportingPropertiesHelper.GetEnumOrDefault(
                    dict, nameof(ScoDiscountDisplayLocation), ScoDiscountDisplayLocation.DisplayAndPrintoutAfterProducts);
            }
            else
            {
                // The DTO value is converted by its name rather than its number, so the two enums
                // need matching member names; Enum.Parse throws ArgumentException for a name that
                // Location lacks.
                printoutLocation = (Location)Enum.Parse(typeof(Location), dto.PrintoutLocation.ToString());
                var printout = dto.PrintoutProperties;
                // Without printout properties, it uses the same fallback as version 2: an empty
                // tag and order 999999.
                printoutProperties = printout != null
                    ? new PrintoutProperties(printout.PrintoutTag ?? string.Empty, printout.PrintoutOrder)
                    : new PrintoutProperties(string.Empty, 999999);
                // Older protocols carry no display location, so it is derived from the printout
                // location: PrintAsNegativeTender maps to DisplayAndPrintoutAfterPayments, and
                // every other location maps to DisplayAndPrintoutAfterProducts.
                displayLocation = printoutLocation == Location.PrintAsNegativeTender
                    ? ScoDiscountDisplayLocation.DisplayAndPrintoutAfterPayments
                    : ScoDiscountDisplayLocation.DisplayAndPrintoutAfterProducts;
            }
        }

        /// <summary>
        /// The value is read into Decimal2 from its storage form; a null Quantity stays null
        /// instead of being converted into Decimal3.
        /// </summary>
        [NotNull]
        private static ArticleDiscount Convert([NotNull] ArticleDiscountDto dto) =>
            new ArticleDiscount(dto.ArticleId, Decimal2.FromDBStorageType(dto.Value),
                dto.Quantity != null ? (Decimal3?) Decimal3.FromDBStorageType(dto.Quantity.Value) : null);

        [NotNull]
        private static ReceiptPayments Convert([NotNull] ReceiptPaymentsDto dto)
        {
            // Null payment or payment-as-discount lists become empty lists; the change and paid
            // values are copied unchanged.
            return new ReceiptPayments(
                dto.Payments?.ConvertAll(Convert) ?? new List<ReceiptPayment>(),
                dto.PaymentsAsDiscount?.ConvertAll(Convert) ?? new List<ReceiptPaymentAsDiscount>(),
                dto.NativePaymentChangeValue,
                dto.NativePaymentPaidValue);
        }

        [NotNull]
        private static ReceiptPayment Convert([NotNull] ReceiptPaymentDto dto)
        {
            // A null display name becomes an empty string.
            return new ReceiptPayment(dto.Value, dto.PaymentType, dto.DisplayName ?? string.Empty);
        }

        [NotNull]
        private static ReceiptPaymentAsDiscount Convert([NotNull] ReceiptPaymentAsDiscountDto dto)
        {
            // A null discount name becomes an empty string.
            return new ReceiptPaymentAsDiscount(dto.Value, dto.DiscountName ?? string.Empty);
        }

        [NotNull]
        private static VerifiedCustomerAgeReceiptInfo Convert([NotNull] VerifiedCustomerAgeReceiptInfoDto dto)
        {
            return new VerifiedCustomerAgeReceiptInfo(dto.AgeAtLeast, dto.AgeAtMost, dto.AgeVerificationIgnored);
        }

        [NotNull]
        private static CancelledPositionsReceiptInfo.CancelledPosition Convert([NotNull] CancelledPositionDataDto dto)
        {
            // The quantity is read as Decimal3 and the unit price as Decimal2, both from their
            // storage forms.
            return new CancelledPositionsReceiptInfo.CancelledPosition(dto.Plu, dto.ArticleName, Decimal3.FromDBStorageType(dto.Quantity),
                Decimal2.FromDBStorageType(dto.UnitPrice));
        }

        /// <summary>
        /// Instantiate new object of type T and inject its properties from provided dictionary. Key must be a name of property
        /// and value is used to set property value.
        ///
        /// Use to convert from result of JSON deserialization to proper type.
        /// </summary>
        private static T InstantiateFromDictionary<T>(Dictionary<string, object> values) where T : new()
        {
            // Properties are found by public reflection lookup on T; keys are matched
            // case-sensitively to property names.
            var type = typeof(T);
            var instance = new T();
            foreach (var item in values)
            {
                // GetProperty returns null for a key with no matching public property, which makes
                // this line throw NullReferenceException; SetValue throws ArgumentException when
                // the value's runtime type cannot be assigned to the property type.
                type.GetProperty(item.Key).SetValue(instance, item.Value, null);
            }

            return instance;
        }
    }
}
