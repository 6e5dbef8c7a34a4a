/*
 * Holds one top-up offer's description, price and id, and moves them to and from the stream after
 * the base class's own properties. InitPropertiesFrom reads the values back in the sequence
 * AppendPropertiesTo wrote them, so both methods must list the three values in the same order.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
  public class IfcEtopupDescriptor : IfcAbstractObject {

    private string productDescription;
    /// <summary>
    /// Price is sent as a long, and nothing here limits its range or sign.
    /// </summary>
    private long price;
    private string etopupId;

    public string ProductDescription {
      get { return productDescription; }
      set { productDescription = value; }
    }
    public long Price {
      get { return price; }
      set { price = value; }
    }
    public string EtopupId {
      get { return etopupId; }
      set { etopupId = value; }
    }

    protected override void AppendPropertiesTo(DataOutput output) {
      base.AppendPropertiesTo(output);
      AppendStringTo(ProductDescription, output);
      AppendLongTo(Price, output);
      AppendStringTo(EtopupId, output);
    }

    protected override void InitPropertiesFrom(DataInput input) {
      base.InitPropertiesFrom(input);
      ProductDescription = ReadStringFrom(input);
      Price = ReadLongFrom(input);
      EtopupId = ReadStringFrom(input);
    }

    /// <summary>
    /// Clone copies only the three properties declared in this class; this method copies no
    /// base-class property.
    /// </summary>
    public override IfcObject Clone() {
      IfcEtopupDescriptor clone = new IfcEtopupDescriptor();
      clone.ProductDescription = ProductDescription;
      clone.Price = Price;
      clone.EtopupId = EtopupId;
      return clone;
    }
  }
}
