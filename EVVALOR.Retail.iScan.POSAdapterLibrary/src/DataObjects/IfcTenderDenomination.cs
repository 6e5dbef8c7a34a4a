/*
 * Holds a denomination, a quantity and a currency code, written after the base properties as a
 * long, an int and a string and read back in that order. Clone copies all three by assignment
 * because none of them holds a nested object.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using StreamIO = EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using IfcAbstractObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcAbstractObject;
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	
	public class IfcTenderDenomination: IfcAbstractObject
	{
		/// <summary>
		/// Denomination is a long while Quantity is an int, so they use different append and read
		/// helpers; changing either type means changing both helper calls to keep the layout in
		/// step.
		/// </summary>
		private long denomination;
		private int quantity;
		private string currencyCode;
		
		public IfcTenderDenomination(): base()
		{
		}
		
		public long Denomination
		{
			get
			{
				return this.denomination;
			}
			set
			{
				this.denomination = value;
			}
		}
		
		public int Quantity
		{
			get
			{
				return this.quantity;
			}
			set
			{
				this.quantity = value;
			}
		}
		
		public string CurrencyCode
		{
			get
			{
				return this.currencyCode;
			}
			set
			{
				this.currencyCode = value;
			}
		}
		
		protected override void AppendPropertiesTo(StreamIO.DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendLongTo(this.Denomination, output);
			IfcAbstractObject.AppendIntTo(this.Quantity, output);
			IfcAbstractObject.AppendStringTo(this.CurrencyCode, output);
		}
		
		protected override void InitPropertiesFrom(StreamIO.DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.Denomination = IfcAbstractObject.ReadLongFrom(input);
			this.Quantity = IfcAbstractObject.ReadIntFrom(input);
			this.CurrencyCode = IfcAbstractObject.ReadStringFrom(input);
		}
		
		public override IfcObject Clone()
		{
			IfcTenderDenomination that;
			that = new IfcTenderDenomination();
			that.Denomination = this.Denomination;
			that.Quantity = this.Quantity;
			that.CurrencyCode = this.CurrencyCode;
			return that;
		}
	}
}
