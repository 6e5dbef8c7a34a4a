using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// Used in iScan selfscanning option where tender transactions are paid after cashier has scanned the supermarket
    /// loyalty card in POS (in selfscanning iScan app in mobile device you do remote start transaction where you can select either
    /// client pays or store pays tender transaction). When customer selects to initiate payment using iScan app then
    /// IfcTotalOverride object is set into cart with E-journal ID of TotalOverride tlog receipt. In this case total view in POS
    /// becomes view-only and cashier can proceed cart to payment. Cashier proceeds to tender event creation where if 
    /// IfcTotalOverride object is still active in cart items context then Tendering is performed automatically based on information in
    /// IfcTotalOverride object discarding tender information in TenderAuth and TenderAmount methods and then IfcTotalOverride is flushed.
    /// </summary>
    public class IfcTotalOverride : IfcAbstractObject
    {
        private string tenderType;
        private long totalWithTax;
        private long remainingAmount;

        /// <summary>
        /// Constructor.
        /// </summary>
        public IfcTotalOverride()
        {
        }

        /// <summary>
        /// Tender media name to be used in payment tenderAuth/tenderAmount
        /// </summary>
        public string TenderType
        {
            get
            {
                return tenderType;
            }

            set
            {
                tenderType = value;
            }
        }

        /// <summary>
        /// Tax included total which also becomes single tender object amount in tender transaction.
        /// </summary>
        public long TotalWithTax
        {
            get
            {
                return totalWithTax;
            }

            set
            {
                totalWithTax = value;
            }
        }

        /// <summary>
        /// Remaining amount to be payed. Starts initially as same amount as set to totalWithTax but then should contain reports from tender events using
        /// TenderToken.PaymentStatus property and then TenderToken.Amount property. Success, failure or cancel result from last payment are appended to last line and starting new line
        /// adds previous remaining amount (FAILED trxs amount is always added to remaining amount). This modification must be done
        /// always before calling tlogLine method. Sample of using this for Estonia given below:<br />
        /// eft failure;120,00<br />
        /// eft success;90,50
        /// </summary>
        public long RemainingAmount
        {
            get
            {
                return remainingAmount;
            }

            set
            {
                remainingAmount = value;
            }
        }

        /// <summary>
        /// Converts object Abstracts into a bytes of the network stream.
        /// </summary>
        /// <param name="output">Datastream to write to.</param>
        protected override void AppendPropertiesTo(DataOutput output)
        {
            base.AppendPropertiesTo(output);
            IfcAbstractObject.AppendStringTo(TenderType, output);
            IfcAbstractObject.AppendLongTo(TotalWithTax, output);
            IfcAbstractObject.AppendLongTo(RemainingAmount, output);
        }

        /// <summary>
        /// Fills object's properties with the data red from the network stream.
        /// </summary>
        /// <param name="input">Datastream to read from.</param>
        protected override void InitPropertiesFrom(DataInput input)
        {
            base.InitPropertiesFrom(input);
            TenderType = IfcAbstractObject.ReadStringFrom(input);
            TotalWithTax = IfcAbstractObject.ReadLongFrom(input);
            RemainingAmount = IfcAbstractObject.ReadLongFrom(input);
        }

        /// <summary>
        /// Returns copy of the object. Copy has no outer references, but has all the properties of the origin object.
        /// </summary>
        public override IfcObject Clone()
        {
            IfcTotalOverride newObj = new IfcTotalOverride();

            newObj.TenderType = TenderType;
            newObj.TotalWithTax = TotalWithTax;
            newObj.RemainingAmount = RemainingAmount;

            return newObj;
        }
    }
}
