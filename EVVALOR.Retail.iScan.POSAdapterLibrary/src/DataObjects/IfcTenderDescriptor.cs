using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// Declares tender type allowed in tender transaction.
    /// </summary>
    public class IfcTenderDescriptor : IfcAbstractObject
    {
        private string tenderType;
        private bool overpayAllowed;
        private bool underpayAllowed;
        private long minAmount;
        private long maxAmount;


        /// <summary>
        /// Constructor.
        /// </summary>
        public IfcTenderDescriptor()
        {
        }


        /// <summary>
        /// Tender media type name. Should obey used tender media names in POS in accordance with used tender media codes within tender amount and tender auth MSR messages. 
        /// </summary>
        public string TenderType
        {
            get
            {
                return this.tenderType;
            }
            set
            {
                this.tenderType = value;
            }
        }

        /// <summary>
        /// Is overpaying allowed or not?
        /// </summary>
        public bool OverpayAllowed
        {
            get
            {
                return this.overpayAllowed;
            }
            set
            {
                this.overpayAllowed = value;
            }
        }

        /// <summary>
        /// Is underpaying allowed or not?
        /// </summary>
        public bool UnderpayAllowed
        {
            get
            {
                return this.underpayAllowed;
            }
            set
            {
                this.underpayAllowed = value;
            }
        }

        /// <summary>
        /// Minimum amount of the tender object.
        /// </summary>
        public long MinAmount
        {
            get
            {
                return this.minAmount;
            }
            set
            {
                this.minAmount = value;
            }
        }

        /// <summary>
        /// Maximum amount of the tendered object.
        /// </summary>
        public long MaxAmount
        {
            get
            {
                return this.maxAmount;
            }
            set
            {
                this.maxAmount = value;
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
            IfcAbstractObject.AppendBoolTo(OverpayAllowed, output);
            IfcAbstractObject.AppendBoolTo(UnderpayAllowed, output);
            IfcAbstractObject.AppendLongTo(MinAmount, output);
            IfcAbstractObject.AppendLongTo(MaxAmount, output);
        }

        /// <summary>
        /// Fills object's properties with the data red from the network stream.
        /// </summary>
        /// <param name="input">Datastream to read from.</param>
        protected override void InitPropertiesFrom(DataInput input)
        {
            base.InitPropertiesFrom(input);
            TenderType = IfcAbstractObject.ReadStringFrom(input);
            OverpayAllowed = IfcAbstractObject.ReadBoolFrom(input);
            UnderpayAllowed = IfcAbstractObject.ReadBoolFrom(input);
            MinAmount = IfcAbstractObject.ReadLongFrom(input);
            MaxAmount = IfcAbstractObject.ReadLongFrom(input);
        }

        /// <summary>
        /// Returns copy of the object. Copy has no outer references, but has all the properties of the origin object.
        /// </summary>
        public override IfcObject Clone()
        {
            IfcTenderDescriptor newObj = new IfcTenderDescriptor();

            newObj.TenderType = TenderType;
            newObj.OverpayAllowed = OverpayAllowed;
            newObj.UnderpayAllowed = UnderpayAllowed;
            newObj.MinAmount = MinAmount;
            newObj.MaxAmount = MaxAmount;

            return newObj;
        }
    }
}
