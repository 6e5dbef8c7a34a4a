/*
 * Represents one tender that can be serialized: a type string, a long amount, and an untyped list
 * of denominations. The list is written and read as an IfcObject collection after the two scalar
 * values. Clone passes the list through CloneListOfIfcObjects instead of assigning the same
 * reference.
 */
using System.Collections;


using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects

{
  public class IfcTenderInfo : IfcAbstractObject

  {

    /// <summary>

    /// Default empty constructor

    /// </summary>

    public IfcTenderInfo()

    {

    }

    

    private string tenderType;

        public string TenderType

        {

            get { return tenderType; }

            set { this.tenderType = value; }

        }



        private long amount;

        public long Amount

        {

            get { return amount; }

            set { this.amount = value; }

        }



        /// <summary>
        /// The list is a non-generic IList, so the compiler does not limit what it holds; it is
        /// serialized with AppendIfcObjectCollectionTo.
        /// </summary>
        private IList denominations;

        public IList Denominations

        {

            get { return denominations; }

            set { this.denominations = value; }

        }



    protected override void AppendPropertiesTo(DataOutput output)

    {

      base.AppendPropertiesTo(output);

      IfcAbstractObject.AppendStringTo(this.TenderType, output);

      IfcAbstractObject.AppendLongTo(this.Amount, output);

      IfcAbstractObject.AppendIfcObjectCollectionTo(this.Denominations, output);

    }

    

    /// <summary>
    /// Reads the values in the same order AppendPropertiesTo writes them: string, long, then the
    /// collection.
    /// </summary>
    protected override void InitPropertiesFrom(DataInput input)

    {

      base.InitPropertiesFrom(input);

      TenderType = IfcAbstractObject.ReadStringFrom(input);

      Amount = IfcAbstractObject.ReadLongFrom(input);

      Denominations = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);

    }

    public override IfcObject Clone()

    {

      IfcTenderInfo ClonedObject = new IfcTenderInfo();

      //copy the derived (this) class's fields into the new object

      ClonedObject.TenderType = TenderType;

      ClonedObject.Amount = Amount;

      ClonedObject.Denominations = CloneListOfIfcObjects(Denominations);



      return ClonedObject;

    }

  }

}
