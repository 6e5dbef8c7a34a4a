using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// Transaction related data.
    /// </summary>
    public class IfcTransactionInfo : IfcAbstractObject
    {
        private string storeId;
        private string cashRegisterId;
        private string transactionId;
        private IfcMsrData msrData;
        private string entryMethod;


        /// <summary>
        /// Constructor.
        /// </summary>
        public IfcTransactionInfo()
        {
        }


        /// <summary>
        /// The host store ID where the transaction was made. Only applicable if the POS is an Aloha POS (if applicable).
        /// </summary>
        public string StoreId
        {
            get
            {
                return this.storeId;
            }
            set
            {
                this.storeId = value;
            }
        }

        /// <summary>
        /// The host cash register ID where the transaction was made. Only applicable if the POS is an Aloha POS (if applicable).
        /// </summary>
        public string CashRegisterId
        {
            get
            {
                return this.cashRegisterId;
            }
            set
            {
                this.cashRegisterId = value;
            }
        }

        /// <summary>
        /// Server variable maintained by the POS. Only applicable if the POS is an Aloha POS (if applicable).
        /// </summary>
        public string TransactionId
        {
            get
            {
                return this.transactionId;
            }
            set
            {
                this.transactionId = value;
            }
        }

        /// <summary>
        /// The full track 2 data, as read by the MSR.
        /// </summary>
        public IfcMsrData MsrData
        {
            get
            {
                return this.msrData;
            }
            set
            {
                this.msrData = value;
            }
        }

        /// <summary>
        /// How the data was entered, either ManualEntry or CardReaded at the POS.
        /// </summary>
        public string EntryMethod
        {
            get
            {
                return this.entryMethod;
            }
            set
            {
                this.entryMethod = value;
            }
        }

        /// <summary>
        /// Converts object Abstracts into a bytes of the network stream.
        /// </summary>
        /// <param name="output">Datastream to write to.</param>
        protected override void AppendPropertiesTo(DataOutput output)
        {
            base.AppendPropertiesTo(output);
            IfcAbstractObject.AppendStringTo(StoreId, output);
            IfcAbstractObject.AppendStringTo(CashRegisterId, output);
            IfcAbstractObject.AppendStringTo(TransactionId, output);
            IfcAbstractObject.AppendIfcObjectTo(MsrData, output);
            IfcAbstractObject.AppendStringTo(EntryMethod, output);
        }

        /// <summary>
        /// Fills object's properties with the data red from the network stream.
        /// </summary>
        /// <param name="input">Datastream to read from.</param>
        protected override void InitPropertiesFrom(DataInput input)
        {
            base.InitPropertiesFrom(input);
            StoreId = IfcAbstractObject.ReadStringFrom(input);
            CashRegisterId = IfcAbstractObject.ReadStringFrom(input);
            TransactionId = IfcAbstractObject.ReadStringFrom(input);
            MsrData = (IfcMsrData)IfcAbstractObject.ReadIfcObjectFrom(input);
            EntryMethod = IfcAbstractObject.ReadStringFrom(input);
        }

        /// <summary>
        /// Returns copy of the object. Copy has no outer references, but has all the properties of the origin object.
        /// </summary>
        public override IfcObject Clone()
        {
            IfcTransactionInfo newObj = new IfcTransactionInfo();

            newObj.StoreId = StoreId;
            newObj.CashRegisterId = CashRegisterId;
            newObj.TransactionId = TransactionId;
            newObj.MsrData = (IfcMsrData)CloneIfcObject(MsrData);
            newObj.EntryMethod = EntryMethod;

            return newObj;
        }
    }
}
