
/*
 * Describes one input request as a serializable object: IDs, a prompt message, length and
 * fraction-digit limits, lower and upper bounds, permission to cancel, a validator, a default
 * response, and which input sources (scanner, MSR, keyed) are accepted. AppendPropertiesTo writes
 * the base properties and then every field in a fixed order. InitPropertiesFrom reads them back in
 * exactly that order, so the two methods must change together. Clone copies strings and values by
 * assignment, but passes Message through CloneIfcObject. CustomerInputRequestMethod sends an
 * instance of this class as its only parameter.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects

{
    public class IfcInputDescriptor : IfcAbstractObject

  {

    /// <summary>

    /// Default empty constructor

    /// </summary>

    public IfcInputDescriptor()

    {

    }

    

    /// <summary>
    /// Each constant's value is the same text as its own name, so a string compared against it
    /// matches only that exact spelling.
    /// </summary>
    public const string DIGIT_SEQUENCE = "DIGIT_SEQUENCE";

    public const string AMOUNT_INPUT = "AMOUNT_INPUT";



    private string id;

        public string Id

        {

            get { return id; }

            set { this.id = value; }

        }



        private string statisticsRef;

        public string StatisticsRef

        {

            get { return statisticsRef; }

            set { this.statisticsRef = value; }

        }



        /// <summary>
        /// Message is the only nested IfcObject here, and it is written and read through the
        /// IfcObject helpers rather than the string or int ones.
        /// </summary>
        private IfcMessage message;

        public IfcMessage Message

        {

            get { return message; }

            set { this.message = value; }

        }



        /// <summary>
        /// The limits are plain ints with no checks in this class, so negative values or MinLength
        /// above MaxLength are written to the stream as given.
        /// </summary>
        private int minLength;

        public int MinLength

        {

            get { return minLength; }

            set { this.minLength = value; }

        }



        private int maxLength;

        public int MaxLength

        {

            get { return maxLength; }

            set { this.maxLength = value; }

        }



        private int fractionDigits;

        public int FractionDigits

        {

            get { return fractionDigits; }

            set { this.fractionDigits = value; }

        }



        /// <summary>
        /// The bounds are held as strings, not numbers, so this class never compares them with each
        /// other or with any input.
        /// </summary>
        private string lowerBound;

        public string LowerBound

        {

            get { return lowerBound; }

            set { this.lowerBound = value; }

        }



        private string upperBound;

        public string UpperBound

        {

            get { return upperBound; }

            set { this.upperBound = value; }

        }



        private bool cancelAllowed;

        public bool CancelAllowed

        {

            get { return cancelAllowed; }

            set { this.cancelAllowed = value; }

        }



        private string validator;

        public string Validator

        {

            get { return validator; }

            set { this.validator = value; }

        }



        private string defaultResponse;

        public string DefaultResponse

        {

            get { return defaultResponse; }

            set { this.defaultResponse = value; }

        }



        /// <summary>
        /// The three source flags are independent, and nothing here requires at least one of them
        /// to be true.
        /// </summary>
        private bool scannerInput;

        public bool ScannerInput

        {

            get { return scannerInput; }

            set { this.scannerInput = value; }

        }



        private bool msrInput;

        public bool MsrInput

        {

            get { return msrInput; }

            set { this.msrInput = value; }

        }



        private bool keyedInInput;

        public bool KeyedInInput

        {

            get { return keyedInInput; }

            set { this.keyedInInput = value; }

        }



    /// <summary>
    /// Reading is positional, so the order and types here (string, string, object, three ints, two
    /// strings, bool, two strings, three bools) must match InitPropertiesFrom call for call.
    /// </summary>
    protected override void AppendPropertiesTo(DataOutput output)

    {

      base.AppendPropertiesTo(output);

      IfcAbstractObject.AppendStringTo(this.Id, output);

      IfcAbstractObject.AppendStringTo(this.StatisticsRef, output);

      IfcAbstractObject.AppendIfcObjectTo(this.Message, output);

      IfcAbstractObject.AppendIntTo(this.MinLength, output);

      IfcAbstractObject.AppendIntTo(this.MaxLength, output);

      IfcAbstractObject.AppendIntTo(this.FractionDigits, output);

      IfcAbstractObject.AppendStringTo(this.LowerBound, output);

      IfcAbstractObject.AppendStringTo(this.UpperBound, output);

      IfcAbstractObject.AppendBoolTo(this.CancelAllowed, output);

      IfcAbstractObject.AppendStringTo(this.Validator, output);

      IfcAbstractObject.AppendStringTo(this.DefaultResponse, output);

      IfcAbstractObject.AppendBoolTo(this.ScannerInput, output);

      IfcAbstractObject.AppendBoolTo(this.MsrInput, output);

      IfcAbstractObject.AppendBoolTo(this.KeyedInInput, output);

    }

    

    /// <summary>
    /// This mirrors AppendPropertiesTo; reading StatisticsRef before Id would silently swap the two
    /// strings, and a field added to only one method would shift every later value.
    /// </summary>
    protected override void InitPropertiesFrom(DataInput input)

    {

      base.InitPropertiesFrom(input);

      Id = IfcAbstractObject.ReadStringFrom(input);

      StatisticsRef = IfcAbstractObject.ReadStringFrom(input);

      // If the stream holds a different IfcObject type at this position, the cast throws
      // InvalidCastException; a null read stays null.
      Message = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);

      MinLength = IfcAbstractObject.ReadIntFrom(input);

      MaxLength = IfcAbstractObject.ReadIntFrom(input);

      FractionDigits = IfcAbstractObject.ReadIntFrom(input);

      LowerBound = IfcAbstractObject.ReadStringFrom(input);

      UpperBound = IfcAbstractObject.ReadStringFrom(input);

      CancelAllowed = IfcAbstractObject.ReadBoolFrom(input);

      Validator = IfcAbstractObject.ReadStringFrom(input);

      DefaultResponse = IfcAbstractObject.ReadStringFrom(input);

      ScannerInput = IfcAbstractObject.ReadBoolFrom(input);

      MsrInput = IfcAbstractObject.ReadBoolFrom(input);

      KeyedInInput = IfcAbstractObject.ReadBoolFrom(input);

    }

    /// <summary>
    /// The result is declared as IfcObject, so callers cast it back to IfcInputDescriptor.
    /// </summary>
    public override IfcObject Clone()

    {

      IfcInputDescriptor ClonedObject = new IfcInputDescriptor();

      //copy the derived (this) class's fields into the new object

      ClonedObject.Id = Id;

      ClonedObject.StatisticsRef = StatisticsRef;

      ClonedObject.Message = (IfcMessage)CloneIfcObject(Message);

      ClonedObject.MinLength = MinLength;

      ClonedObject.MaxLength = MaxLength;

      ClonedObject.FractionDigits = FractionDigits;

      ClonedObject.LowerBound = LowerBound;

      ClonedObject.UpperBound = UpperBound;

      ClonedObject.CancelAllowed = CancelAllowed;

      ClonedObject.Validator = Validator;

      ClonedObject.DefaultResponse = DefaultResponse;

      ClonedObject.ScannerInput = ScannerInput;

      ClonedObject.MsrInput = MsrInput;

      ClonedObject.KeyedInInput = KeyedInInput;



      return ClonedObject;

    }
  }

}
