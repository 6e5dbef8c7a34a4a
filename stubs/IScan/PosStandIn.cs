// Stand-in for the POS host program that hands its main and cancel groups to the iScan adapter
// library (EVVALOR.Retail.iScan.POSAdapterLibrary): a small in-memory till with operators, item prices, one open transaction and the
// stored transactions. The calls the jobs use work on that state; the others answer IFC_OK_NOT_EXECUTED.
using System.Collections;
using System.Collections.Generic;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace Stubs.IScan
{
	public class PosStandIn : IIfcMainGroup, IIfcCancelGroup
	{
		private readonly IDictionary<string, string> operators;
		private readonly IDictionary<string, long> prices;
		private string signedOn;
		private IfcTransaction open;
		public readonly List<IfcTransaction> Stored = new List<IfcTransaction>();
		public int Cancels;

		public PosStandIn(IDictionary<string, string> operators, IDictionary<string, long> prices)
		{
			this.operators = operators;
			this.prices = prices;
		}

		private static IfcResult Result(string id) { return new IfcResult { Id = id }; }
		private static IfcResult NotExecuted() { return Result(IfcResult.IFC_OK_NOT_EXECUTED); }

		public IfcPOSStatus Status()
		{
			string status = signedOn == null ? IfcPOSStatus.STATUS_OPERATOR_SIGNED_OFF
				: open == null ? IfcPOSStatus.STATUS_OPERATOR_SIGNED_ON : IfcPOSStatus.STATUS_TRANSACTION_ACTIVE;
			return new IfcPOSStatus { Status = status, OpenTransaction = open };
		}

		public void SignOn(IfcAuthenticationData authenticationData, string name, string password, bool trainingMode, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason)
		{
			string known;
			bool ok = name != null && operators.TryGetValue(name, out known) && known == password;
			if (ok) signedOn = name;
			posStatus = Status();
			result = Result(ok ? IfcResult.IFC_OK : IfcResult.IFC_ERROR_OTHER);
			failureReason = ok ? null : new IfcMessage { UntranslatableText = "unknown operator or wrong password" };
		}

		public void SignOff(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason)
		{
			bool ok = signedOn != null && open == null;
			if (ok) signedOn = null;
			posStatus = Status();
			result = Result(ok ? IfcResult.IFC_OK : IfcResult.IFC_ERROR_ILLEGAL_CALL);
			failureReason = null;
		}

		public void StartTransaction(IfcAuthenticationData authenticationData, string languageId, bool salesReturn, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason)
		{
			bool ok = signedOn != null && open == null;
			if (ok) open = new IfcTransaction { TransactionId = (Stored.Count + 1).ToString(), ItemEntries = new ArrayList() };
			posStatus = Status();
			result = Result(ok ? IfcResult.IFC_OK : IfcResult.IFC_ERROR_ILLEGAL_CALL);
			failureReason = null;
		}

		public void AddItem(IfcAuthenticationData authenticationData, IfcItemInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason)
		{
			long price = 0;
			string id = open == null ? IfcResult.IFC_ERROR_ILLEGAL_CALL
				: !prices.TryGetValue(info.ItemCode, out price) ? IfcResult.IFC_ERROR_ITEM_UNKNOWN : IfcResult.IFC_OK;
			if (id == IfcResult.IFC_OK)
			{
				int quantity = info.Quantity > 0 ? info.Quantity : 1;
				open.ItemEntries.Add(new IfcItemEntry { SeqNr = open.ItemEntries.Count + 1, ItemId = info.ItemCode, ItemQuantity = quantity, ItemPrice = price * quantity });
				open.TotalWithTax += price * quantity;
			}
			posStatus = Status();
			result = Result(id);
			failureReason = null;
		}

		public void StoreTransaction(IfcAuthenticationData authenticationData, int confirmedCustomerAge, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason)
		{
			bool ok = open != null;
			if (ok) { Stored.Add(open); open = null; }
			posStatus = Status();
			result = Result(ok ? IfcResult.IFC_OK : IfcResult.IFC_ERROR_ILLEGAL_CALL);
			failureReason = null;
		}

		public void Cancel(IfcAuthenticationData authenticationData, out IfcResult result)
		{
			Cancels++;
			result = Result(IfcResult.IFC_OK);
		}

		public void GetItemDetails(IfcAuthenticationData authenticationData, IfcItemDetailsInfo info, out IfcItemDetails itemDetails, out IfcResult result, out IfcMessage failureReason, out bool posStatusChanged) { itemDetails = null; result = NotExecuted(); failureReason = null; posStatusChanged = false; }
		public void AddItemList(IfcAuthenticationData authenticationData, IList infos, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void GetCrateInfo(IfcAuthenticationData authenticationData, string itemCode, string codeType, out IList crateDescriptors, out IfcResult result, out IfcMessage failureReason, out bool posStatusChanged) { crateDescriptors = null; result = NotExecuted(); failureReason = null; posStatusChanged = false; }
		public void ComputePrice(IfcAuthenticationData authenticationData, IfcComputePriceInfo info, out long finalPrice, out IfcResult result, out bool posStatusChanged, out IfcMessage failureReason) { finalPrice = 0; result = NotExecuted(); posStatusChanged = false; failureReason = null; }
		public void WeighItem(IfcAuthenticationData authenticationData, IfcWeighItemInfo info, out IfcWeighedItem weighedItem, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { weighedItem = null; posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void AddItemByDepartment(IfcAuthenticationData authenticationData, IfcDepartmentInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void PriceChange(IfcAuthenticationData authenticationData, IfcPriceChangeInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void GetEtopupDetails(IfcAuthenticationData authenticationData, IfcCardInfo info, out IList etopupDescriptors, out string providerDescription, out IfcResult result, out IfcErrorDetails errorDetails, out bool posStatusChanged) { etopupDescriptors = null; providerDescription = null; result = NotExecuted(); errorDetails = null; posStatusChanged = false; }
		public void AddEtopup(IfcAuthenticationData authenticationData, IfcCardInfo info, string etopupId, out IfcPOSStatus posStatus, out IfcResult result, out IfcErrorDetails errorDetails) { posStatus = Status(); result = NotExecuted(); errorDetails = null; }
		public void VoidEntry(IfcAuthenticationData authenticationData, string entryId, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void AddParticularDiscount(IfcAuthenticationData authenticationData, IfcParticularDiscountInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void AddBlanketDiscount(IfcAuthenticationData authenticationData, IfcBlanketDiscountInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void VoidTransaction(IfcAuthenticationData authenticationData, string reason, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void PreparePayment(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void UnpreparePayment(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void AddTender(IfcAuthenticationData authenticationData, IfcTenderInfo info, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void PerformPayment(IfcAuthenticationData authenticationData, string tenderType, long amount, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void ProcessCustomerCard(IfcAuthenticationData authenticationData, IfcCardInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void PayWithCard(IfcAuthenticationData authenticationData, IfcCardInfo info, string tenderType, long amount, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void PerformCustomerCard(IfcAuthenticationData authenticationData, string customerCardType, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void AddSubtotal(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void UnregisterCustomer(IfcAuthenticationData authenticationData, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void CheckError(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result) { posStatus = Status(); result = NotExecuted(); }
		public void AddSimpleCoupon(IfcAuthenticationData authenticationData, string couponId, string entryMethod, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void AddCoupon(IfcAuthenticationData authenticationData, IfcCouponInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void AddSimpleVoucher(IfcAuthenticationData authenticationData, string voucherId, string entryMethod, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void AddVoucher(IfcAuthenticationData authenticationData, IfcVoucherInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void AddSimpleRefund(IfcAuthenticationData authenticationData, string refundId, string entryMethod, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void AddRefund(IfcAuthenticationData authenticationData, IfcRefundInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void RecallTransaction(IfcAuthenticationData authenticationData, IfcTransactionInfo info, out IfcErrorDetails errorDetails, out IfcPOSStatus posStatus, out IfcResult result) { errorDetails = null; posStatus = Status(); result = NotExecuted(); }
		public void TransactionFinished(IfcAuthenticationData authenticationData, out int numberOfReceipts, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { numberOfReceipts = 0; posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void GetGlobalProperties(IfcAuthenticationData authenticationData, out IfcGlobalProperties globalProperties, out IfcResult result, out IfcMessage failureReason) { globalProperties = null; result = NotExecuted(); failureReason = null; }
		public void Pickup(IfcAuthenticationData authenticationData, IList pickupInfos, IList newBalanceInfos, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void Loan(IfcAuthenticationData authenticationData, IList loanInfos, IList newBalanceInfos, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void TillReport(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void CurrentBalance(IfcAuthenticationData authenticationData, IList balanceInfos, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void GetStatus(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result) { posStatus = Status(); result = NotExecuted(); }
		public void Print(IfcAuthenticationData authenticationData, string documentId, IList lines, out IfcResult result, out IfcMessage failureReason) { result = NotExecuted(); failureReason = null; }
		public void DirectMode(IfcAuthenticationData authenticationData, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void Special(IfcAuthenticationData authenticationData, string function, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void HandleAnomaly(IfcAuthenticationData authenticationData, string id, string description, out IfcPOSStatus posStatus, out IfcResult result, out IfcMessage failureReason) { posStatus = Status(); result = NotExecuted(); failureReason = null; }
		public void JournalData(IfcAuthenticationData authenticationData, IList infos, out IfcResult result) { result = NotExecuted(); }
		public void Disconnect(IfcAuthenticationData authenticationData, string reason, out IfcResult result) { result = NotExecuted(); }
	}
}
