using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// Represents a pickup or loan operation within one till.
    /// </summary>
    public class IfcPickupLoanInfo : IfcAbstractObject
    {
        /// <summary>
        /// Represents an unknown denomination.
        /// </summary>
        public const long DENOMINATION_UNSPECIFIED = 0;
        /// <summary>
        /// Represents the cash notes tender type.
        /// </summary>
        public const String TENDERTYPE_CASHNOTES = "cashnotes";
        /// <summary>
        /// Represents the cash coins tender type.
        /// </summary>
        public const String TENDERTYPE_CASHCOINS = "cashcoins";
        /// <summary>
        /// The type of tender. See above constants.
        /// </summary>
        private string pickupLoanTenderType;
        /// <summary>
        /// The denomination/unit where applicable. See DENOMINATION constants above.
        /// </summary>
        private long denomination;
        /// <summary>
        /// The number of units.
        /// </summary>
        private long amount;
        /// <summary>
        /// ISO alpha-3 currency code. Must be  the same as in the corresponding transaction descriptions.  If empty or unspecified, it is the main currency of the POS.
        /// </summary>
        private string currencyCode;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public IfcPickupLoanInfo() : base()
        {
            // empty body
        }

        /// <summary>
        /// Attribute pickupLoanTenderType.
        /// </summary>
        public string PickupLoanTenderType
        {
            set
            {
                this.pickupLoanTenderType = value;
            }

            get
            {
                return pickupLoanTenderType;
            }
        }

        /// <summary>
        /// Attribute denomination.
        /// </summary>
        public long Denomination
        {
            set
            {
                this.denomination = value;
            }

            get
            {
                return denomination;
            }
        }

        /// <summary>
        /// Attribute amount.
        /// </summary>
        public long Amount
        {
            set
            {
                this.amount = value;
            }

            get
            {
                return amount;
            }
        }

        /// <summary>
        /// Attribute currencyCode.
        /// </summary>
        public string CurrencyCode
        {
            set
            {
                this.currencyCode = value;
            }

            get
            {
                return currencyCode;
            }
        }

        /// <summary>
        /// Appends this object properties to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        protected override void AppendPropertiesTo(DataOutput output)
        {
            base.AppendPropertiesTo(output);
            AppendStringTo(PickupLoanTenderType, output);
            AppendLongTo(Denomination, output);
            AppendLongTo(Amount, output);
            AppendStringTo(CurrencyCode, output);
        }

        /// <summary>
        /// Reads this object properties from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        protected override void InitPropertiesFrom(DataInput input)
        {
            base.InitPropertiesFrom(input);
            PickupLoanTenderType = ReadStringFrom( input);
            Denomination = ReadLongFrom( input);
            Amount = ReadLongFrom( input);
            CurrencyCode = ReadStringFrom( input);
        }

        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public override IfcObject Clone()
        {
            IfcPickupLoanInfo pickupLoan = new IfcPickupLoanInfo();
            pickupLoan.PickupLoanTenderType = PickupLoanTenderType;
            pickupLoan.Denomination = Denomination;
            pickupLoan.Amount = Amount;
            pickupLoan.CurrencyCode = CurrencyCode;

            return pickupLoan;
        }
    }
}
