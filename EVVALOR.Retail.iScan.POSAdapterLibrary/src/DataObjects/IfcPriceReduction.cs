/*
 * Describes one price reduction by id, amount, points earned and promotion text, and serializes
 * these after the base class's properties. Output and input both walk string, long, int, string in
 * that order, since reading is positional. Clone copies the four values into a new instance.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcPriceReduction: IfcAbstractObject
	{
		private string id;

		private long amount;

		private int pointsEarned;

		private string promotionText;

		public IfcPriceReduction(): base()
		{
		}

		public string Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public long Amount
		{
			get
			{
				return this.amount;
			}
			set
			{
				this.amount = value;
			}
		}

		public int PointsEarned
		{
			get
			{
				return this.pointsEarned;
			}
			set
			{
				this.pointsEarned = value;
			}
		}

		public string PromotionText
		{
			get
			{
				return this.promotionText;
			}
			set
			{
				this.promotionText = value;
			}
		}

		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendStringTo(this.Id, output);
			AppendLongTo(this.Amount, output);
			AppendIntTo(this.PointsEarned, output);
			AppendStringTo(this.PromotionText, output);
		}

		/// <summary>
		/// Must stay in step with AppendPropertiesTo: swapping Amount and PointsEarned here would
		/// read part of the long's bytes as the int.
		/// </summary>
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.Id = ReadStringFrom(input);
			this.Amount = ReadLongFrom(input);
			this.PointsEarned = ReadIntFrom(input);
			this.PromotionText = ReadStringFrom(input);
		}

		/// <summary>
		/// A plain value copy is enough because every field is either a value type or an immutable
		/// string.
		/// </summary>
		public override IfcObject Clone()
		{
			IfcPriceReduction o = new IfcPriceReduction();
			o.Id = this.Id;
			o.Amount = this.Amount;
			o.PointsEarned = this.PointsEarned;
			o.PromotionText = this.PromotionText;
			return o;
		}
	}
}
