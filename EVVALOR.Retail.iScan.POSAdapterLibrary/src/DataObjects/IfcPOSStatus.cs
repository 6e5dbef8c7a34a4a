/*
 * Snapshot of the point of sale's state for the stream interface. It holds the open and the
 * finished transaction, a status string with an error reason and two info messages, sixteen flags
 * for the operations allowed now, lists of tender descriptors, blanket discounts and printable
 * document ids, offline and training flags, and the customer. AppendPropertiesTo and
 * InitPropertiesFrom walk these in one fixed order after the base properties, and that order is
 * the wire layout, so any added field has to go into both methods at the same position. Clone
 * deep-copies every nested object and both kinds of list, and copies the flags and the status
 * string directly.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
	using System.Collections;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

	public class IfcPOSStatus : IfcAbstractObject {
		/// <summary>
		/// Expected values for Status; the setter accepts any string, so these values are not
		/// enforced here.
		/// </summary>
		public const string STATUS_OPERATOR_SIGNED_OFF		=	"OperatorSignedOff";
		public const string STATUS_OPERATOR_SIGNED_ON		=	"OperatorSignedOn";
		public const string STATUS_TRANSACTION_ACTIVE		=	"TransactionActive";
		public const string STATUS_ERROR					=	"Error";

		private IfcTransaction openTransaction;
		private IfcTransaction finishedTransaction;
		private string status;
		private IfcMessage errorStatusReason;
		private IfcMessage info1;
		private IfcMessage info2;
		/// <summary>
		/// Permission flags; each defaults to false on a new instance, so an object built with the
		/// constructor allows nothing until the flags are set.
		/// </summary>
		private bool voidTransactionAllowed;
		private bool addItemAllowed;
		private bool addItemByDepartmentAllowed;
		private bool addEtopupAllowed;
		private bool preparePaymentAllowed;
		private bool unpreparePaymentAllowed;
		private bool subtotalAllowed;
		private bool customerCardAllowed;
		private bool addCouponAllowed;
		private bool addVoucherAllowed;
		private bool addRefundAllowed;
		private bool storeTransactionAllowed;
		private bool loanAllowed;
		private bool pickupAllowed;
		private bool tillReportAllowed;
		private bool directModeAllowed;
		/// <summary>
		/// Holds Ifc objects: it is written with AppendIfcObjectCollectionTo and cloned element by
		/// element with CloneListOfIfcObjects.
		/// </summary>
		private IList tenderDescriptors;
		/// <summary>
		/// Holds strings: it is written with AppendStringCollectionTo and copied with CloneList,
		/// unlike TenderDescriptors.
		/// </summary>
		private IList allowedBlanketDiscounts;
		private IList printableDocumentIds;
		/// <summary>
		/// Offline and TrainingMode are written after the three lists rather than beside the other
		/// flags, so their slots come late in the layout.
		/// </summary>
		private bool offline;
		private bool trainingMode;
		private IfcCustomer customer;

		public IfcPOSStatus() {
		}

		public IfcTransaction OpenTransaction {
			get {
				return openTransaction;
			}
			set {
				this.openTransaction = value;
			}
		}

		public IfcTransaction FinishedTransaction {
			get {
				return this.finishedTransaction;
			}
			set {
				this.finishedTransaction = value;
			}
		}

		public string Status {
			get {
				return status;
			}
			set {
				this.status = value;
			}
		}

		public IfcMessage ErrorStatusReason {
			get {
				return errorStatusReason;
			}
			set {
				this.errorStatusReason = value;
			}
		}

		public IfcMessage Info1 {
			get {
				return info1;
			}
			set {
				this.info1 = value;
			}
		}

		public IfcMessage Info2 {
			get {
				return info2;
			}
			set {
				this.info2 = value;
			}
		}

		public bool VoidTransactionAllowed {
			get {
				return voidTransactionAllowed;
			}
			set {
				this.voidTransactionAllowed = value;
			}
		}

		public bool AddItemAllowed {
			get {
				return addItemAllowed;
			}
			set {
				this.addItemAllowed = value;
			}
		}

		public bool AddItemByDepartmentAllowed {
			get {
				return addItemByDepartmentAllowed;
			}
			set {
				this.addItemByDepartmentAllowed = value;
			}
		}

		public bool AddEtopupAllowed {
			get {
				return addEtopupAllowed;
			}
			set {
				this.addEtopupAllowed = value;
			}
		}

		public bool PreparePaymentAllowed {
			get {
				return preparePaymentAllowed;
			}
			set {
				this.preparePaymentAllowed = value;
			}
		}

		public bool UnpreparePaymentAllowed {
			get {
				return unpreparePaymentAllowed;
			}
			set {
				this.unpreparePaymentAllowed = value;
			}
		}

		public bool SubtotalAllowed {
			get {
				return subtotalAllowed;
			}
			set {
				this.subtotalAllowed = value;
			}
		}

		public bool CustomerCardAllowed {
			get {
				return customerCardAllowed;
			}
			set {
				this.customerCardAllowed = value;
			}
		}

		public bool AddCouponAllowed {
			get {
				return addCouponAllowed;
			}
			set {
				this.addCouponAllowed = value;
			}
		}

		public bool AddVoucherAllowed {
			get {
				return addVoucherAllowed;
			}
			set {
				this.addVoucherAllowed = value;
			}
		}

		public bool AddRefundAllowed {
			get {
				return addRefundAllowed;
			}
			set {
				this.addRefundAllowed = value;
			}
		}

		public bool StoreTransactionAllowed {
			get {
				return storeTransactionAllowed;
			}
			set {
				this.storeTransactionAllowed = value;
			}
		}

		public bool LoanAllowed {
			get {
				return loanAllowed;
			}
			set {
				this.loanAllowed = value;
			}
		}

		public bool PickupAllowed {
			get {
				return pickupAllowed;
			}
			set {
				this.pickupAllowed = value;
			}
		}

		public bool TillReportAllowed {
			get {
				return tillReportAllowed;
			}
			set {
				this.tillReportAllowed = value;
			}
		}

		public bool DirectModeAllowed {
			get {
				return directModeAllowed;
			}
			set {
				this.directModeAllowed = value;
			}
		}

		public IList TenderDescriptors {
			get {
				return tenderDescriptors;
			}
			set {
				this.tenderDescriptors = value;
			}
		}

		public IList AllowedBlanketDiscounts {
			get {
				return allowedBlanketDiscounts;
			}
			set {
				this.allowedBlanketDiscounts = value;
			}
		}

		public IList PrintableDocumentIds {
			get {
				return printableDocumentIds;
			}
			set {
				this.printableDocumentIds = value;
			}
		}

		public bool Offline {
			get {
				return offline;
			}
			set {
				this.offline = value;
			}
		}

		public bool TrainingMode {
			get {
				return trainingMode;
			}
			set {
				this.trainingMode = value;
			}
		}

		public IfcCustomer Customer {
			get {
				return customer;
			}
			set {
				this.customer = value;
			}
		}

		protected override void AppendPropertiesTo(DataOutput output) {
			base.AppendPropertiesTo(output);
			// The first six slots hold the two nested transactions, the status string, then three
			// nested messages.
			AppendIfcObjectTo(this.OpenTransaction,output);
			AppendIfcObjectTo(this.FinishedTransaction, output);
			AppendStringTo(this.Status,output);
			AppendIfcObjectTo(this.ErrorStatusReason,output);
			AppendIfcObjectTo(this.Info1,output);
			AppendIfcObjectTo(this.Info2,output);
			// Sixteen bools in a row, each a single slot; a dropped or swapped line shifts every
			// later flag and corrupts everything read after it.
			AppendBoolTo(this.VoidTransactionAllowed,output);
			AppendBoolTo(this.AddItemAllowed,output);
			AppendBoolTo(this.AddItemByDepartmentAllowed,output);
			AppendBoolTo(this.AddEtopupAllowed,output);
			AppendBoolTo(this.PreparePaymentAllowed,output);
			AppendBoolTo(this.UnpreparePaymentAllowed,output);
			AppendBoolTo(this.SubtotalAllowed,output);
			AppendBoolTo(this.CustomerCardAllowed,output);
			AppendBoolTo(this.AddCouponAllowed,output);
			AppendBoolTo(this.AddVoucherAllowed,output);
			AppendBoolTo(this.AddRefundAllowed,output);
			AppendBoolTo(this.StoreTransactionAllowed,output);
			AppendBoolTo(this.LoanAllowed,output);
			AppendBoolTo(this.PickupAllowed,output);
			AppendBoolTo(this.TillReportAllowed,output);
			AppendBoolTo(this.DirectModeAllowed,output);
			// Tenders are written as nested objects and the next two lists as strings, so the
			// reader must use the matching collection reader in each slot.
			AppendIfcObjectCollectionTo(this.TenderDescriptors,output);
			AppendStringCollectionTo(this.AllowedBlanketDiscounts,output);
			// Uses the field directly; the PrintableDocumentIds getter returns the same reference,
			// so the output is identical.
			AppendStringCollectionTo(this.printableDocumentIds,output);
			AppendBoolTo(this.Offline,output);
			AppendBoolTo(this.TrainingMode,output);
			// Customer closes the layout, so a new trailing field would go after this line and
			// after its read in InitPropertiesFrom.
			AppendIfcObjectTo(this.Customer,output);
		}

		protected override void InitPropertiesFrom(DataInput input) {
			base.InitPropertiesFrom(input);
			// Reads mirror the writes one for one; each nested object is cast to its property
			// type, so a mismatch throws InvalidCastException and a null passes through.
			OpenTransaction=(IfcTransaction) ReadIfcObjectFrom(input);
			FinishedTransaction=(IfcTransaction) ReadIfcObjectFrom(input);
			Status=ReadStringFrom(input);
			ErrorStatusReason=(IfcMessage) ReadIfcObjectFrom(input);
			Info1=(IfcMessage) ReadIfcObjectFrom(input);
			Info2=(IfcMessage) ReadIfcObjectFrom(input);
			VoidTransactionAllowed=ReadBoolFrom(input);
			AddItemAllowed=ReadBoolFrom(input);
			AddItemByDepartmentAllowed=ReadBoolFrom(input);
			AddEtopupAllowed=ReadBoolFrom(input);
			PreparePaymentAllowed=ReadBoolFrom(input);
			UnpreparePaymentAllowed=ReadBoolFrom(input);
			SubtotalAllowed=ReadBoolFrom(input);
			CustomerCardAllowed=ReadBoolFrom(input);
			AddCouponAllowed=ReadBoolFrom(input);
			AddVoucherAllowed=ReadBoolFrom(input);
			AddRefundAllowed=ReadBoolFrom(input);
			StoreTransactionAllowed=ReadBoolFrom(input);
			LoanAllowed=ReadBoolFrom(input);
			PickupAllowed=ReadBoolFrom(input);
			TillReportAllowed=ReadBoolFrom(input);
			DirectModeAllowed=ReadBoolFrom(input);
			// The IList returned by each collection reader is assigned as it is, with no further
			// copy.
			TenderDescriptors=ReadIfcObjectCollectionFrom(input);
			AllowedBlanketDiscounts=ReadStringCollectionFrom(input);
			PrintableDocumentIds=ReadStringCollectionFrom(input);
			Offline=ReadBoolFrom(input);
			TrainingMode=ReadBoolFrom(input);
			Customer=(IfcCustomer) ReadIfcObjectFrom(input);
		}

		public override IfcObject Clone() {
			IfcPOSStatus posStatus=new IfcPOSStatus();
			// Nested transactions, messages and the customer are cloned through CloneIfcObject, so
			// the copy shares none of these objects with the original.
			posStatus.OpenTransaction=(IfcTransaction) CloneIfcObject(this.OpenTransaction);
			posStatus.FinishedTransaction=(IfcTransaction) CloneIfcObject(this.FinishedTransaction);
			posStatus.Status=this.Status;
			posStatus.ErrorStatusReason=(IfcMessage) CloneIfcObject(this.ErrorStatusReason);
			posStatus.Info1=(IfcMessage) CloneIfcObject(this.Info1);
			posStatus.Info2=(IfcMessage) CloneIfcObject(this.Info2);
			posStatus.VoidTransactionAllowed=this.VoidTransactionAllowed;
			posStatus.AddItemAllowed=this.AddItemAllowed;
			posStatus.AddItemByDepartmentAllowed=this.AddItemByDepartmentAllowed;
			posStatus.AddEtopupAllowed=this.AddEtopupAllowed;
			posStatus.PreparePaymentAllowed=this.PreparePaymentAllowed;
			posStatus.UnpreparePaymentAllowed=this.UnpreparePaymentAllowed;
			posStatus.SubtotalAllowed=this.SubtotalAllowed;
			posStatus.CustomerCardAllowed=this.CustomerCardAllowed;
			posStatus.AddCouponAllowed=this.AddCouponAllowed;
			posStatus.AddVoucherAllowed=this.AddVoucherAllowed;
			posStatus.AddRefundAllowed=this.AddRefundAllowed;
			posStatus.StoreTransactionAllowed=this.StoreTransactionAllowed;
			posStatus.LoanAllowed=this.LoanAllowed;
			posStatus.PickupAllowed=this.PickupAllowed;
			posStatus.TillReportAllowed=this.TillReportAllowed;
			posStatus.DirectModeAllowed=this.DirectModeAllowed;
			// Tender descriptors are cloned element by element, while the two string lists go
			// through CloneList because their elements are immutable strings.
			posStatus.TenderDescriptors=this.CloneListOfIfcObjects(this.TenderDescriptors);
			posStatus.AllowedBlanketDiscounts=this.CloneList(this.AllowedBlanketDiscounts);
			posStatus.PrintableDocumentIds=this.CloneList(this.PrintableDocumentIds);
			posStatus.Offline=this.Offline;
			posStatus.TrainingMode=this.TrainingMode;
			posStatus.Customer=(IfcCustomer) CloneIfcObject(this.Customer);
			return posStatus;
		}
	}
}
