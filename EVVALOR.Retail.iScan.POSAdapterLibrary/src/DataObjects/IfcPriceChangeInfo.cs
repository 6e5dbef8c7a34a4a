using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;


namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
public class IfcPriceChangeInfo : Abstracts.IfcAbstractObject
{
	public const string TYPE_NEWPRICE = "newPrice";
	public const string TYPE_REDUCEPRICE = "reducePrice";
	public const string TYPE_NEWPRICEPERCENT = "newPricePercent";
	public const string TYPE_REDUCTIONPERCENT = "reductionPercent";
	
    private string entryId; //Internal index number of the original entry; this index must be provided for every price change to make changing of prices unambiguous. 
    private Int64 newPrice; //The new price of the product; the unit may be the smallest possible currency part like cents instead of dollars for US-$; the price is absolut without regarding any discounts. 
    private Int64 reducePrice; //Price reduction from the original price given in the sales transaction. 
    private Int32 newPricePercent; //Percentage for the new price. 
    private Int32 reductionPercent; //Percentage reduction from the original price. 
    private string typeOfPriceChange; //The field is required and had has to contain (newPrice | reducePrice | newPricePercent | reductionPercent) as an indication which element contains a valid value.


    public IfcPriceChangeInfo()
    {}
    public string EntryId
    {
        get { return entryId; }
        set { entryId = value; }
    }
    public Int64 NewPrice
    {
        get { return newPrice; }
        set { newPrice = value; }
    }
    public Int64 ReducePrice
    {
        get { return reducePrice; }
        set { reducePrice = value; }
    }
    public Int32 NewPricePercent
    {
        get { return newPricePercent; }
        set { newPricePercent = value; }
    }
    public Int32 ReductionPercent
    {
        get { return reductionPercent; }
        set { reductionPercent = value; }
    }
    public string TypeOfPriceChange
    {
        get { return typeOfPriceChange; }
        set { typeOfPriceChange = value; }
    }
    protected override void AppendPropertiesTo(DataOutput output)
    {
        base.AppendPropertiesTo(output);
        AppendStringTo(EntryId, output);
        AppendLongTo(NewPrice, output);
        AppendLongTo(ReducePrice, output);
        AppendIntTo(NewPricePercent, output);
        AppendIntTo(ReductionPercent, output);
        AppendStringTo(TypeOfPriceChange, output);
    }
    protected override void InitPropertiesFrom(DataInput input)
    {
        base.InitPropertiesFrom(input);
        EntryId = ReadStringFrom(input);
        NewPrice = ReadLongFrom(input);
        ReducePrice = ReadLongFrom(input);
        NewPricePercent = ReadIntFrom(input);
        ReductionPercent = ReadIntFrom(input);
        TypeOfPriceChange = ReadStringFrom(input);
    }
    public override Abstracts.IfcObject Clone()
    {
        IfcPriceChangeInfo retVal = new IfcPriceChangeInfo();
        retVal.EntryId = EntryId;
        retVal.NewPrice = NewPrice;
        retVal.ReducePrice = ReducePrice;
        retVal.NewPricePercent = NewPricePercent;
        retVal.ReductionPercent = ReductionPercent;
        retVal.TypeOfPriceChange = TypeOfPriceChange;
        return retVal;
    }
}


}
