/*
 * Holds a crate description together with an item code and its code type. The three strings are
 * streamed after the base class's properties and copied field by field in Clone.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcCrateDescriptor : IfcAbstractObject
	{
		private string crateDescription;
		private string itemCode;
		private string codeType;
		public IfcCrateDescriptor()
		{
		}
		public string CrateDescription
		{
			get
			{
				string result = crateDescription;
				return result;
			}
			set{crateDescription = value;}
		}
		public string ItemCode
		{
			get
			{
				string result = itemCode;
				return result;
			}
			set{itemCode = value;}
		}
		public string CodeType
		{
			get
			{
				string result = codeType;
				return result;
			}
			set{codeType = value;}
		}
		/// <summary>
		/// The three strings go out in this order and InitPropertiesFrom reads them back in the
		/// same order, so the two methods must change together.
		/// </summary>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendStringTo(CrateDescription, output);
			AppendStringTo(ItemCode, output);
			AppendStringTo(CodeType, output);
		}
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			CrateDescription = ReadStringFrom(input);
			ItemCode = ReadStringFrom(input);
			CodeType = ReadStringFrom(input);
		}
		/// <summary>
		/// A new field needs a line here too, or clones come back with it unset.
		/// </summary>
		public override IfcObject Clone()
		{
			IfcCrateDescriptor objClone = new IfcCrateDescriptor();
			objClone.CrateDescription = this.CrateDescription;
			objClone.ItemCode = this.ItemCode;
			objClone.CodeType = this.CodeType;
			return objClone;
		}
	}
}
