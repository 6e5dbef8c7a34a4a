
/*
 * Represents one tax line that can be serialized: a sequence number, a description, the amount
 * before tax and the tax as longs, and a double percent. AppendPropertiesTo writes these five
 * values after the base properties, and InitPropertiesFrom reads them in the same order, so the
 * two must stay in step. Clone assigns each of the five values to a fresh instance.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects

{
  public class IfcTaxEntry : IfcAbstractObject

  {

    /// <summary>

    /// Default empty constructor

    /// </summary>

    public IfcTaxEntry()

    {

    }

    

    private int seqNr;

        public int SeqNr

        {

            get { return seqNr; }

            set { this.seqNr = value; }

        }



        private string taxDescription;

        public string TaxDescription

        {

            get { return taxDescription; }

            set { this.taxDescription = value; }

        }



        /// <summary>
        /// The amounts are longs while Percent is a double, and nothing here ties Tax to
        /// AmountBeforeTax and Percent, so all three travel exactly as set.
        /// </summary>
        private long amountBeforeTax;

        public long AmountBeforeTax

        {

            get { return amountBeforeTax; }

            set { this.amountBeforeTax = value; }

        }



        private long tax;

        public long Tax

        {

            get { return tax; }

            set { this.tax = value; }

        }



        private double percent;

        public double Percent

        {

            get { return percent; }

            set { this.percent = value; }

        }



    protected override void AppendPropertiesTo(DataOutput output)

    {

      base.AppendPropertiesTo(output);

      IfcAbstractObject.AppendIntTo(this.SeqNr, output);

      IfcAbstractObject.AppendStringTo(this.TaxDescription, output);

      IfcAbstractObject.AppendLongTo(this.AmountBeforeTax, output);

      IfcAbstractObject.AppendLongTo(this.Tax, output);

      IfcAbstractObject.AppendDoubleTo(this.Percent, output);

    }

    

    /// <summary>
    /// The values are read as int, string, long, long, double; changing a type in only one of the
    /// two methods misreads every value after it.
    /// </summary>
    protected override void InitPropertiesFrom(DataInput input)

    {

      base.InitPropertiesFrom(input);

      SeqNr = IfcAbstractObject.ReadIntFrom(input);

      TaxDescription = IfcAbstractObject.ReadStringFrom(input);

      AmountBeforeTax = IfcAbstractObject.ReadLongFrom(input);

      Tax = IfcAbstractObject.ReadLongFrom(input);

      Percent = IfcAbstractObject.ReadDoubleFrom(input);

    }

    /// <summary>
    /// The return type is IfcObject, so callers cast the result to IfcTaxEntry.
    /// </summary>
    public override IfcObject Clone()

    {

      IfcTaxEntry ClonedObject = new IfcTaxEntry();

      //copy the derived (this) class's fields into the new object

      ClonedObject.SeqNr = SeqNr;

      ClonedObject.TaxDescription = TaxDescription;

      ClonedObject.AmountBeforeTax = AmountBeforeTax;

      ClonedObject.Tax = Tax;

      ClonedObject.Percent = Percent;



      return ClonedObject;

    }

  }

}
