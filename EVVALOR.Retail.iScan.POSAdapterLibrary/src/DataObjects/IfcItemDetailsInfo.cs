/*
 * Holds one item's details: its code, the code type, an IfcMsrData object and a sales-return flag.
 * The class writes these to a stream, reads them back and copies them. The write and read
 * overrides must list the fields in the same order, because nothing in the stream marks which
 * field is which.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
public class IfcItemDetailsInfo : IfcAbstractObject {

    private string itemCode;
    private string codeType;
    private IfcMsrData msrData;
    private bool salesReturn;

    public IfcItemDetailsInfo() {
    }

    public string ItemCode {
        get { return itemCode; }
        set { itemCode = value; }
    }

    public string CodeType {
        get { return codeType; }
        set { codeType = value; }
    }

    public IfcMsrData MsrData {
        get { return msrData; }
        set { msrData = value; }
    }

    public bool SalesReturn {
        get { return salesReturn; }
        set { salesReturn = value; }
    }

    /// <summary>
    /// Writes the base fields first, then ItemCode, CodeType, MsrData and SalesReturn.
    /// InitPropertiesFrom reads them in exactly this sequence, so reordering or adding a field here
    /// must be matched there.
    /// </summary>
    protected override void AppendPropertiesTo(DataOutput output) {
        base.AppendPropertiesTo(output);
        AppendStringTo(ItemCode, output);
        AppendStringTo(CodeType, output);
        AppendIfcObjectTo(MsrData, output);
        AppendBoolTo(SalesReturn, output);
    }

    /// <summary>
    /// Mirrors AppendPropertiesTo step by step. If the sequences differ, the reader takes, for
    /// example, CodeType's bytes as ItemCode. The cast fails if the nested object read is not an
    /// IfcMsrData.
    /// </summary>
    protected override void InitPropertiesFrom(DataInput input) {
        base.InitPropertiesFrom(input);
        ItemCode = ReadStringFrom(input);
        CodeType = ReadStringFrom(input);
        MsrData = (IfcMsrData)ReadIfcObjectFrom(input);
        SalesReturn = ReadBoolFrom(input);
    }

    /// <summary>
    /// Strings and the flag are assigned directly. MsrData goes through CloneIfcObject, and the
    /// result is cast back to IfcMsrData.
    /// </summary>
    public override IfcObject Clone() {
        IfcItemDetailsInfo clone = new IfcItemDetailsInfo();
        clone.ItemCode = ItemCode;
        clone.CodeType = CodeType;
        clone.MsrData = (IfcMsrData)CloneIfcObject(MsrData);
        clone.SalesReturn = SalesReturn;
        return clone;
    }
}

}
