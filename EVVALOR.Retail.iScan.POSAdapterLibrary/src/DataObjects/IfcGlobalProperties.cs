/*
 * Carries register-wide settings and serializes them after the base class's properties: store and
 * register ids, currency code and fraction digits, age limits, department descriptors and the
 * weighing unit. InitPropertiesFrom reads the values back in the sequence AppendPropertiesTo wrote
 * them, so the two methods must keep the same field order.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
  public class IfcGlobalProperties : IfcAbstractObject {

    /// <summary>
    /// These are the three spellings meant for WeighingUnit, but the setter does not check that a
    /// value is one of them.
    /// </summary>
    public const string WEIGHINGUNIT_KG = "kg";
    public const string WEIGHINGUNIT_LBS = "lbs";
    public const string WEIGHINGUNIT_NONE = "none";

    private string storeId;
    private string cashRegisterId;
    private string currencyCode;
    /// <summary>
    /// This value is stored and sent as a plain int, and nothing here checks its range.
    /// </summary>
    private int currencyFractionDigits;
    /// <summary>
    /// These are untyped lists. AgeVerificationLimits is written with the int-collection helper and
    /// DepartmentDescriptors with the IfcObject-collection helper, so their elements must suit
    /// those helpers.
    /// </summary>
    private System.Collections.IList ageVerificationLimits;
    private System.Collections.IList departmentDescriptors;

    private string weighingUnit;

    public string StoreId {
      get { return storeId; }
      set { storeId = value; }
    }

    public string CashRegisterId {
      get { return cashRegisterId; }
      set { cashRegisterId = value; }
    }

    public string CurrencyCode {
      get { return currencyCode; }
      set { currencyCode = value; }
    }

    public int CurrencyFractionDigits {
      get { return currencyFractionDigits; }
      set { currencyFractionDigits = value; }
    }

    public System.Collections.IList AgeVerificationLimits {
      get { return ageVerificationLimits; }
      set { ageVerificationLimits = value; }
    }

    public System.Collections.IList DepartmentDescriptors {
      get { return departmentDescriptors; }
      set { departmentDescriptors = value; }
    }

    public string WeighingUnit {
      get { return weighingUnit; }
      set { weighingUnit = value; }
    }

    protected override void AppendPropertiesTo(DataOutput output) {
      base.AppendPropertiesTo(output);
      AppendStringTo(StoreId, output);
      AppendStringTo(CashRegisterId, output);
      AppendStringTo(CurrencyCode, output);
      AppendIntTo(CurrencyFractionDigits, output);
      AppendIntCollectionTo(AgeVerificationLimits, output);
      AppendIfcObjectCollectionTo(DepartmentDescriptors, output);
      // WeighingUnit is the last value on the stream, so a new field must be added at the same
      // position in both AppendPropertiesTo and InitPropertiesFrom to keep them aligned.
      AppendStringTo(WeighingUnit, output);
    }

    protected override void InitPropertiesFrom(DataInput input) {
      base.InitPropertiesFrom(input);
      StoreId = ReadStringFrom(input);
      CashRegisterId = ReadStringFrom(input);
      CurrencyCode = ReadStringFrom(input);
      CurrencyFractionDigits = ReadIntFrom(input);
      AgeVerificationLimits = ReadIntCollectionFrom(input);
      DepartmentDescriptors = ReadIfcObjectCollectionFrom(input);
      WeighingUnit = ReadStringFrom(input);
    }

    /// <summary>
    /// Scalar values are assigned directly, while the two lists go through CloneList and
    /// CloneListOfIfcObjects rather than being assigned as they are.
    /// </summary>
    public override IfcObject Clone() {
      IfcGlobalProperties clone = new IfcGlobalProperties();
      clone.StoreId = StoreId;
      clone.CashRegisterId = CashRegisterId;
      clone.CurrencyCode = CurrencyCode;
      clone.CurrencyFractionDigits = CurrencyFractionDigits;
      clone.AgeVerificationLimits = CloneList(AgeVerificationLimits);
      clone.DepartmentDescriptors = CloneListOfIfcObjects(DepartmentDescriptors);
      clone.WeighingUnit = WeighingUnit;
      return clone;
    }
  }
}
