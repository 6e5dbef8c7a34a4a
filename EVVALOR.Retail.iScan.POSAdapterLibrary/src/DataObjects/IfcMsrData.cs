using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// This data describes track data from the magnetic stripe reader.
    /// </summary>
    public class IfcMsrData : IfcAbstractObject
    {
        /// <summary>
        /// (only American Express) The card number encoded on the first track which was decoded.
        /// </summary>
        private string accountNr;

        /// <summary>
        /// (only American Express) The card expiry date encoded on the first track which was decoded.
        /// </summary>
        private string expiryDate;

        /// <summary>
        /// The first data track, if available.
        /// </summary>
        private string track1;

        /// <summary>
        /// The second data track, if available.
        /// </summary>
        private string track2;

        /// <summary>
        /// The third data track, if available.
        /// </summary>
        private string track3;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public IfcMsrData() : base()
        {
            // empty body
        }

        /// <summary>
        /// Attribute accountNr.
        /// </summary>
        public string AccountNr
        {
            set
            {
                this.accountNr = value;
            }

            get
            {
                return accountNr;
            }
        }

        /// <summary>
        /// Attribute expiryDate.
        /// </summary>
        public string ExpiryDate
        {
            set
            {
                this.expiryDate = value;
            }

            get
            {
                return expiryDate;
            }
        }

        /// <summary>
        /// Attribute track1.
        /// </summary>
        public string Track1
        {
            set
            {
                this.track1 = value;
            }

            get
            {
                return track1;
            }
        }

        /// <summary>
        /// Attribute track2.
        /// </summary>
        public string Track2
        {
            set
            {
                this.track2 = value;
            }

            get
            {
                return track2;
            }
        }

        /// <summary>
        /// Attribute track3.
        /// </summary>
        public string Track3
        {
            set
            {
                this.track3 = value;
            }

            get
            {
                return track3;
            }
        }

        /// <summary>
        /// Appends this object properties to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        protected override void AppendPropertiesTo(DataOutput output)
        {
            base.AppendPropertiesTo(output);
            AppendStringTo(AccountNr, output);
            AppendStringTo(ExpiryDate, output);
            AppendStringTo(Track1, output);
            AppendStringTo(Track2, output);
            AppendStringTo(Track3, output);
        }

        /// <summary>
        /// Reads this object properties from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        protected override void InitPropertiesFrom(DataInput input)
        {
            base.InitPropertiesFrom(input);
            AccountNr = ReadStringFrom( input);
            ExpiryDate = ReadStringFrom( input);
            Track1 = ReadStringFrom( input);
            Track2 = ReadStringFrom( input);
            Track3 = ReadStringFrom( input);
        }

        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public override IfcObject Clone()
        {
            IfcMsrData msrData = new IfcMsrData();
            msrData.AccountNr = AccountNr;
            msrData.ExpiryDate = ExpiryDate;
            msrData.Track1 = Track1;
            msrData.Track2 = Track2;
            msrData.Track3 = Track3;

            return msrData;
        }
    }
}
