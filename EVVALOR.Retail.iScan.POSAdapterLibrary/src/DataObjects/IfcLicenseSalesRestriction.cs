/*
 * Marks an item whose sale needs a licence, stored as a single type string. That string is written
 * after the base object's data and read back in the same order. The constants name two known
 * values, and the setter accepts any string.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcLicenseSalesRestriction : IfcAbstractObject
	{
		/// <summary>
		/// Values meant for SalesRestrictionType. Nothing in this class checks that the property
		/// holds one of them.
		/// </summary>
		public const string FIRE_ARM_CERTIFICATE = "FIRE_ARM_CERTIFICATE";
		public const string TV_LICENSE = "TV_LICENSE";
		
		private string salesRestrictionType;
		
		public IfcLicenseSalesRestriction()
		{}
		
		public string SalesRestrictionType
		{
			get { return salesRestrictionType; }
			set { this.salesRestrictionType = value; }
		}
		
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendStringTo(SalesRestrictionType, output);
		}

		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom (input);
			SalesRestrictionType = ReadStringFrom(input);
		}
		
		/// <summary>
		/// Only SalesRestrictionType is copied into the new object.
		/// </summary>
		public override IfcObject Clone()
		{
			IfcLicenseSalesRestriction r = new IfcLicenseSalesRestriction();
			r.SalesRestrictionType = this.SalesRestrictionType;
			return r;
		}

	}						
}
