/*
 * Holds one period in which an item may not be sold, given as start and end day-of-week codes and
 * start and end time strings, and moves it to and from a stream. AppendPropertiesTo and
 * InitPropertiesFrom handle the base properties first and then these four values. The stream
 * carries no field names, so both methods must keep the same order, because the reader assigns
 * values purely by position.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
public class IfcItemSalesProhibitionPeriodRule: IfcAbstractObject {

	private int startDayOfWeekCode;
	private int endDayOfWeekCode;
	private string startTime;
	private string endTime;

	public IfcItemSalesProhibitionPeriodRule() {
	}

	public int StartDayOfWeekCode {
		get { return startDayOfWeekCode; }
		set { startDayOfWeekCode = value; }
	}

	public int EndDayOfWeekCode {
		get { return endDayOfWeekCode; }
		set { endDayOfWeekCode = value; }
	}

	public string StartTime {
		get { return startTime; }
		set { startTime = value; }
	}

	public string EndTime {
		get { return endTime; }
		set { endTime = value; }
	}

	override protected void AppendPropertiesTo(DataOutput output) {
		base.AppendPropertiesTo(output);
		IfcAbstractObject.AppendIntTo(StartDayOfWeekCode, output);
		IfcAbstractObject.AppendIntTo(EndDayOfWeekCode, output);
		IfcAbstractObject.AppendStringTo(StartTime, output);
		IfcAbstractObject.AppendStringTo(EndTime, output);
	}

	/// <summary>
	/// Reads the two ints and then the two strings in exactly the order AppendPropertiesTo writes
	/// them.
	/// </summary>
	override protected void InitPropertiesFrom(DataInput input) {
		base.InitPropertiesFrom(input);
		StartDayOfWeekCode = IfcAbstractObject.ReadIntFrom(input);
		EndDayOfWeekCode = IfcAbstractObject.ReadIntFrom(input);
		StartTime = IfcAbstractObject.ReadStringFrom(input);
		EndTime = IfcAbstractObject.ReadStringFrom(input);
	}

	/// <summary>
	/// Builds a fresh rule holding the four fields declared here; the strings are shared
	/// references, and .NET strings cannot change once created.
	/// </summary>
	override public IfcObject Clone() {
		IfcItemSalesProhibitionPeriodRule clone = new IfcItemSalesProhibitionPeriodRule();
		clone.StartDayOfWeekCode = StartDayOfWeekCode;
		clone.EndDayOfWeekCode = EndDayOfWeekCode;
		clone.StartTime = StartTime;
		clone.EndTime = EndTime;
		return clone;
	}
}
}
