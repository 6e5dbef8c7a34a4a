/*
 * A name and value string pair, written after the base properties as Property then Value, read
 * back in that order, and copied by Clone.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcProperty : IfcAbstractObject
	{
		private string property;
		private string value;
		public IfcProperty()
		{
		}
		public string Property
		{
			get{return property;}
			set{property = value;}
		}
		public string Value
		{
			get
			{
				string result = value;
				return result;
			}
			// Inside the setter, value is the incoming argument, so the field has to be reached as
			// this.value. In the getter above, plain value is the field.
			set{this.value = value;}
		}
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendStringTo(Property, output);
			AppendStringTo(Value, output);
		}
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			Property = ReadStringFrom(input);
			Value = ReadStringFrom(input);
		}
		public override IfcObject Clone()
		{
			IfcProperty objClone = new IfcProperty();
			objClone.Property = this.Property;
			objClone.Value = this.Value;
			return objClone;
		}
	}
}
