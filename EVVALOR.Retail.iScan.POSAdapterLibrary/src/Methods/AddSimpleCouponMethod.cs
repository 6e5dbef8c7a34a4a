using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
    /// <summary>
    /// Adds a simple coupon to the transaction.
    /// </summary>
    public class AddSimpleCouponMethod : BasicMethod
    {
        private IfcAuthenticationData authenticationData;
        private string couponId;
        private string entryMethod;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AddSimpleCouponMethod()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="authenticationData">Merchant authentication info to be provided in case the merchant is requested when an unknown coupon is
        /// scanned ("Is this a coupon?" Yes = coupon is added as a treated item; No = as a UPC).</param>
        /// <param name="couponId">ID of the coupon (MSR, barcode, RFID).</param>
        /// <param name="entryMethod">Entry method used for entering CouponID, for example 'Track2', 'OCR' (... however, 'EAN', 'UPC', 'RFID' are prohibited).</param>
        public AddSimpleCouponMethod(IfcAuthenticationData authenticationData, string couponId, string entryMethod)
        {
            this.authenticationData = authenticationData;
            this.couponId = couponId;
            this.entryMethod = entryMethod;
        }

        /// <summary>
        /// Merchant authentication info to be provided in case the merchant is requested when an unknown coupon is
        /// scanned ("Is this a coupon?" Yes = coupon is added as a treated item; No = as a UPC).
        /// </summary>
        public IfcAuthenticationData AuthenticationData
        {
            get
            {
                return this.authenticationData;
            }
            set
            {
                this.authenticationData = value;
            }
        }

        /// <summary>
        /// ID of the coupon (MSR, barcode, RFID).
        /// </summary>
        public string CouponId
        {
            get
            {
                return this.couponId;
            }
            set
            {
                this.couponId = value;
            }
        }

        /// <summary>
        /// Entry method used for entering CouponID, for example 'Track2', 'OCR' (... however, 'EAN', 'UPC', 'RFID' are prohibited).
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
        /// Returns the name of the method to be performed.
        /// </summary>
        public override string MethodName()
        {
            return "addSimpleCoupon";
        }

        /// <summary>
        /// Converts method's parameters into a bytes of the network stream.
        /// </summary>
        /// <param name="output">Datastream to write to.</param>
        public override void WriteParametersTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
            IfcAbstractObject.AppendStringTo(couponId, output);
            IfcAbstractObject.AppendStringTo(entryMethod, output);
        }

        /// <summary>
        /// Fills method's parameters with the data red from the network stream.
        /// </summary>
        /// <param name="input">Datastream to read from.</param>
        public override void ReadParametersFrom(DataInput input)
        {
            authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
            couponId = IfcAbstractObject.ReadStringFrom(input);
            entryMethod = IfcAbstractObject.ReadStringFrom(input);
        }

        /// <summary>
        /// Converts method's return data into a bytes of the network stream.
        /// </summary>
        /// <param name="output">Datastream to write to.</param>
        public override void WriteReturnTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(this.AddSimpleCouponReturn().ErrorDetails, output);
            IfcAbstractObject.AppendIfcObjectTo(this.AddSimpleCouponReturn().PosStatus, output);
            IfcAbstractObject.AppendIfcObjectTo(this.AddSimpleCouponReturn().Result, output);
        }

        /// <summary>
        /// Fills method's return data with the data red from the network stream.
        /// </summary>
        /// <param name="input">Datastream to read from.</param>
        public override void ReadReturnFrom(DataInput input)
        {
            IfcAddSimpleCouponReturn ReturnedDataObject = new IfcAddSimpleCouponReturn();
            ReturnedDataObject.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom(input);
            ReturnedDataObject.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
            ReturnedDataObject.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);

            this.Returned = ReturnedDataObject;
        }

        /// <summary>
        /// Returns typed returned data object.
        /// </summary>
        public IfcAddSimpleCouponReturn AddSimpleCouponReturn()
        {
            return (IfcAddSimpleCouponReturn)Returned;
        }

        /// <summary>
        /// Returns identifier of method's group.
        /// </summary>
        public override string GroupId()
        {
            return "mainGroup";
        }
    }
}
