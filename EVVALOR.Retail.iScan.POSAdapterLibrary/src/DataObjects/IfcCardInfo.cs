using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// This object is the parameter for specifying a media card like a coupon or a customer card.
    /// </summary>
    public class IfcCardInfo : IfcAbstractObject
    {
        /// <summary>
        /// A string of digits encoded on the bar code.
        /// </summary>
        private string scanCode;

        /// <summary>
        /// Data of a magnetic stripe reader.
        /// </summary>
        private IfcMsrData msrData;

        /// <summary>
        /// How the customer card was entered.
        /// </summary>
        private string entryMethod;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public IfcCardInfo() : base()
        {
            // empty body
        }

        /// <summary>
        /// Attribute scanCode.
        /// </summary>
        public string ScanCode
        {
            set
            {
                this.scanCode = value;
            }

            get
            {
                return scanCode;
            }
        }

        /// <summary>
        /// Attribute msrData.
        /// </summary>
        public IfcMsrData MsrData
        {
            set
            {
                this.msrData = value;
            }

            get
            {
                return msrData;
            }
        }

        /// <summary>
        /// Attribute entryMethod.
        /// </summary>
        public string EntryMethod
        {
            set
            {
                this.entryMethod = value;
            }

            get
            {
                return entryMethod;
            }
        }

        /// <summary>
        /// Appends this object properties to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        protected override void AppendPropertiesTo(DataOutput output)
        {
            base.AppendPropertiesTo(output);
            AppendStringTo(ScanCode, output);
            AppendIfcObjectTo(MsrData, output);
            AppendStringTo(EntryMethod, output);
        }

        /// <summary>
        /// Reads this object properties from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        protected override void InitPropertiesFrom(DataInput input)
        {
            base.InitPropertiesFrom(input);
            ScanCode = ReadStringFrom( input);
            MsrData = (IfcMsrData)ReadIfcObjectFrom( input);
            EntryMethod = ReadStringFrom( input);
        }

        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public override IfcObject Clone()
        {
            IfcCardInfo cardInfo = new IfcCardInfo();
            cardInfo.ScanCode = ScanCode;
            cardInfo.MsrData = (IfcMsrData) CloneIfcObject(MsrData);
            cardInfo.EntryMethod = EntryMethod;

            return cardInfo;
        }
    }
}
