/*
 * Holds a blanket discount identifier and a list of string parameters, and moves both through the
 * shared stream format and a copy. AppendPropertiesTo and InitPropertiesFrom handle the same two
 * fields in the same order, after the base class's own properties, so an object written on one
 * side reads back field for field; changing either method means changing the other at the same
 * position.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using System.Collections;
	
	using StreamIO = EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using IfcAbstractObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcAbstractObject;
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	
	public class IfcBlanketDiscountInfo: IfcAbstractObject
	{
		private string blanketDiscountId;
		private IList parameters;
		
		public IfcBlanketDiscountInfo(): base()
		{
		}
		
		public string BlanketDiscountId
		{
			get
			{
				return this.blanketDiscountId;
			}
			set
			{
				this.blanketDiscountId = value;
			}
		}
		
		public IList Parameters
		{
			get
			{
				return this.parameters;
			}
			set
			{
				this.parameters = value;
			}
		}
		
		protected override void AppendPropertiesTo(StreamIO.DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendStringTo(this.BlanketDiscountId, output);
			IfcAbstractObject.AppendStringCollectionTo(this.Parameters, output);
		}
		
		protected override void InitPropertiesFrom(StreamIO.DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.BlanketDiscountId = IfcAbstractObject.ReadStringFrom(input);
			this.Parameters = IfcAbstractObject.ReadStringCollectionFrom(input);
		}
		
		public override IfcObject Clone()
		{
			IfcBlanketDiscountInfo that;
			that = new IfcBlanketDiscountInfo();
			that.BlanketDiscountId = this.BlanketDiscountId;
			// The parameter list is passed through CloneList, while the id string is simply
			// assigned, since strings are immutable and sharing the reference is equivalent to
			// copying.
			that.Parameters = CloneList(this.Parameters);
			return that;
		}
	}
}
