using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// In the context of a 'result' of an operation: data object that contains the result identifier.
    /// </summary>
    public class IfcResult : IfcAbstractObject
    {
        /// <summary>Command was executed successfully.</summary>
        public const string IFC_OK = "IFC_OK";
        /// <summary>Command was not executed.</summary>
        public const string IFC_OK_NOT_EXECUTED = "IFC_OK_NOT_EXECUTED";
        /// <summary>Merchant has not requested POS registration yet.</summary>
        public const string IFC_OK_DONT_SELL = "IFC_OK_DONT_SELL";
        /// <summary>Unknown barcode or item not available in supermarket.</summary>
        public const string IFC_ERROR_ITEM_UNKNOWN = "IFC_ERROR_ITEM_UNKNOWN";
        /// <summary>Scanned code may be valid despite it has dedicated method within IFC - continue processing as a normal item PLU method addition (can also be customerrequest).</summary>
        public const string IFC_ERROR_NOT_AN_ITEM = "IFC_ERROR_NOT_AN_ITEM";
        /// <summary>SimpleCoupon detected.</summary>
        public const string IFC_ERROR_IS_COUPON = "IFC_ERROR_IS_COUPON";
        /// <summary>Voucher detected.</summary>
        public const string IFC_ERROR_IS_VOUCHER = "IFC_ERROR_IS_VOUCHER";
        /// <summary>Refund detected.</summary>
        public const string IFC_ERROR_IS_REFUND = "IFC_ERROR_IS_REFUND";
        /// <summary>Customer card detected.</summary>
        public const string IFC_ERROR_IS_CUSTOMERCARD = "IFC_ERROR_IS_CUSTOMERCARD";
        /// <summary>Gift card detected.</summary>
        public const string IFC_ERROR_IS_GIFTCARD = "IFC_ERROR_IS_GIFTCARD";
        /// <summary>E-top-up detected.</summary>
        public const string IFC_ERROR_IS_ETOPUP = "IFC_ERROR_IS_ETOPUP";
        /// <summary>There is an alternative POS device - try later or on the other device.</summary>
        public const string IFC_ERROR_TRY_ALTERNATIVE = "IFC_ERROR_TRY_ALTERNATIVE";
        /// <summary>Illegal call: command is not allowed in the current workflow.</summary>
        public const string IFC_ERROR_ILLEGAL_CALL = "IFC_ERROR_ILLEGAL_CALL";

        /// <summary>Error Other. 'Errors' details (if any) are passed in the IfcErrors object.</summary>
        public const string IFC_ERROR_OTHER = "IFC_ERROR_OTHER";
        /// <summary>Result identifier: Merchant has rejected/aborted printing, but the paper is available. Customer wants a reprint.</summary>
        public const string IFC_PRINT_REPRINT = "IFC_PRINT_REPRINT";
        /// <summary>Result identifier: Printing is to be retried.</summary>
        public const string IFC_PRINT_RETRY = "IFC_PRINT_RETRY";
        /// <summary>Result identifier: Customer does not want to have printed receipt (NOT APPLICABLE TO PRINTER POS). The transaction will be aborted.</summary>
        public const string IFC_PRINT_ABORT = "IFC_PRINT_ABORT";

        /// <summary>Accepted.</summary>
        public const string IFC_SIGNATURE_ACCEPTED = "IFC_SIGNATURE_ACCEPTED";
        /// <summary>Declined.</summary>
        public const string IFC_SIGNATURE_DECLINED = "IFC_SIGNATURE_DECLINED";

        private string id;


        /// <summary>
        /// Constructor.
        /// </summary>
        public IfcResult()
        {
        }

        /// <summary>
        /// Defines result id.
        /// </summary>
        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Converts object Abstracts into a bytes of the network stream.
        /// </summary>
        /// <param name="output">Datastream to write to.</param>
        protected override void AppendPropertiesTo(DataOutput output)
        {
            base.AppendPropertiesTo(output);

            IfcAbstractObject.AppendStringTo(Id, output);
        }

        /// <summary>
        /// Fills object's properties with the data red from the network stream.
        /// </summary>
        /// <param name="input">Datastream to read from.</param>
        protected override void InitPropertiesFrom(DataInput input)
        {
            base.InitPropertiesFrom(input);

            Id = IfcAbstractObject.ReadStringFrom(input);
        }

        /// <summary>
        /// Returns copy of the object. Copy has no outer references, but has all the properties of the origin object.
        /// </summary>
        public override IfcObject Clone()
        {
            IfcResult newObj = new IfcResult();

            newObj.Id = Id;

            return newObj;
        }
    }
}
