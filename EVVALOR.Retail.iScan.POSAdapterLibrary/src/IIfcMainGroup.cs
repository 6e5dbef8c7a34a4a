/*
 * Declares the main request group. Every operation takes IfcAuthenticationData first and returns
 * nothing directly: all results come back through out parameters. Each one yields an IfcResult,
 * most also hand back an IfcPOSStatus, and a few queries give only a posStatusChanged flag in
 * place of a status. When failure detail is given, it is either an IfcMessage failureReason or an
 * IfcErrorDetails, so callers must check which shape a given method supplies. Collection arguments
 * and results are untyped IList, so their element types are settled only at run time.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary
{
	public interface IIfcMainGroup
	{
		/// <summary>
		/// As with every member here, an implementation must assign each out parameter before
		/// returning, so posStatus, result and failureReason must all be set even when the call
		/// succeeds.
		/// </summary>
		void SignOn(IfcAuthenticationData authenticationData, string name, string password, bool trainingMode, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void SignOff(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void StartTransaction(IfcAuthenticationData authenticationData, string languageId, bool salesReturn, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		/// <summary>
		/// Returns a posStatusChanged flag rather than an IfcPOSStatus, so the status itself is not
		/// delivered here; GetStatus is the member of this interface that yields one.
		/// </summary>
		void GetItemDetails(IfcAuthenticationData authenticationData, IfcItemDetailsInfo info, out IfcItemDetails itemDetails, out IfcResult result, out IfcMessage failureReason, out bool posStatusChanged);

		void AddItem(IfcAuthenticationData authenticationData, IfcItemInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		/// <summary>
		/// infos is a non-generic IList, so nothing at compile time checks the type of its
		/// elements.
		/// </summary>
		void AddItemList(IfcAuthenticationData authenticationData, System.Collections.IList infos, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void GetCrateInfo(IfcAuthenticationData authenticationData, string itemCode, string codeType, out System.Collections.IList crateDescriptors, out IfcResult result, out IfcMessage failureReason, out bool posStatusChanged);

		/// <summary>
		/// Out-parameter order differs from its neighbours: posStatusChanged comes before
		/// failureReason, so positional callers must follow this order. finalPrice is a long, like
		/// the amounts passed to PerformPayment and PayWithCard.
		/// </summary>
		void ComputePrice(IfcAuthenticationData authenticationData, IfcComputePriceInfo info, out long finalPrice, out IfcResult result, out bool posStatusChanged, out IfcMessage failureReason);

		void WeighItem(IfcAuthenticationData authenticationData, IfcWeighItemInfo info, out IfcWeighedItem weighedItem, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void AddItemByDepartment(IfcAuthenticationData authenticationData, IfcDepartmentInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void PriceChange(IfcAuthenticationData authenticationData, IfcPriceChangeInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		/// <summary>
		/// Reports failure through IfcErrorDetails instead of IfcMessage, and besides the
		/// descriptor list returns a providerDescription string. AddEtopup takes the same
		/// IfcCardInfo plus an etopupId string.
		/// </summary>
		void GetEtopupDetails(IfcAuthenticationData authenticationData, IfcCardInfo info, out System.Collections.IList etopupDescriptors, out string providerDescription, out IfcResult result, out IfcErrorDetails errorDetails, out bool posStatusChanged);

		void AddEtopup(IfcAuthenticationData authenticationData, IfcCardInfo info, string etopupId, out IfcPOSStatus posStatus, out IfcResult result, out IfcErrorDetails errorDetails);

		void VoidEntry(IfcAuthenticationData authenticationData, string entryId, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void AddParticularDiscount(IfcAuthenticationData authenticationData, IfcParticularDiscountInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void AddBlanketDiscount(IfcAuthenticationData authenticationData, IfcBlanketDiscountInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void VoidTransaction(IfcAuthenticationData authenticationData, string reason, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void PreparePayment(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void UnpreparePayment(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void AddTender(IfcAuthenticationData authenticationData, IfcTenderInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		/// <summary>
		/// Like several later methods, this one lists errorDetails first, before posStatus and
		/// result, whereas AddEtopup puts errorDetails last.
		/// </summary>
		void PerformPayment(IfcAuthenticationData authenticationData, string tenderType, long amount, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void ProcessCustomerCard(IfcAuthenticationData authenticationData, IfcCardInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void PayWithCard(IfcAuthenticationData authenticationData, IfcCardInfo info, string tenderType, long amount, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void PerformCustomerCard(IfcAuthenticationData authenticationData, string customerCardType, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void AddSubtotal(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void UnregisterCustomer(IfcAuthenticationData authenticationData, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		/// <summary>
		/// CheckError and GetStatus give no failure detail at all, only status and result.
		/// </summary>
		void CheckError(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result);

		/// <summary>
		/// The Simple variants for coupons, vouchers and refunds take a bare id plus an entryMethod
		/// string. Their paired non-Simple methods take a structured info object instead. Both
		/// kinds report through IfcErrorDetails.
		/// </summary>
		void AddSimpleCoupon(IfcAuthenticationData authenticationData, string couponId, string entryMethod, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void AddCoupon(IfcAuthenticationData authenticationData, IfcCouponInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void AddSimpleVoucher(IfcAuthenticationData authenticationData, string voucherId, string entryMethod, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void AddVoucher(IfcAuthenticationData authenticationData, IfcVoucherInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void AddSimpleRefund(IfcAuthenticationData authenticationData, string refundId, string entryMethod, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void AddRefund(IfcAuthenticationData authenticationData, IfcRefundInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		/// <summary>
		/// confirmedCustomerAge is a plain int and the interface sets no range, so the meaning of a
		/// zero or negative value rests with the implementation.
		/// </summary>
		void StoreTransaction(IfcAuthenticationData authenticationData, int confirmedCustomerAge, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void RecallTransaction(IfcAuthenticationData authenticationData, IfcTransactionInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result);

		void TransactionFinished(IfcAuthenticationData authenticationData, out int numberOfReceipts, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void GetGlobalProperties(IfcAuthenticationData authenticationData, out IfcGlobalProperties globalProperties, out IfcResult result, out IfcMessage failureReason);

		/// <summary>
		/// Takes two untyped lists, pickupInfos and newBalanceInfos. Loan has the same shape, while
		/// CurrentBalance takes a single balance list.
		/// </summary>
		void Pickup(IfcAuthenticationData authenticationData, System.Collections.IList pickupInfos, System.Collections.IList newBalanceInfos, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void Loan(IfcAuthenticationData authenticationData, System.Collections.IList loanInfos, System.Collections.IList newBalanceInfos, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void TillReport(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void CurrentBalance(IfcAuthenticationData authenticationData, System.Collections.IList balanceInfos, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void GetStatus(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result);

		/// <summary>
		/// Yields no IfcPOSStatus, only result and failure message, and lines is an untyped IList
		/// whose element type the interface leaves open.
		/// </summary>
		void Print(IfcAuthenticationData authenticationData, string documentId, System.Collections.IList lines, out IfcResult result, out IfcMessage failureReason);

		void DirectMode(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void Special(IfcAuthenticationData authenticationData, string function, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		void HandleAnomaly(IfcAuthenticationData authenticationData, string id, string description, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason);

		/// <summary>
		/// JournalData and Disconnect return only an IfcResult, with no status and no failure
		/// detail, so a failing result carries no explanation through this interface.
		/// </summary>
		void JournalData(IfcAuthenticationData authenticationData, System.Collections.IList infos, out IfcResult result);

		void Disconnect(IfcAuthenticationData authenticationData, string reason, out IfcResult result);
	}
}
