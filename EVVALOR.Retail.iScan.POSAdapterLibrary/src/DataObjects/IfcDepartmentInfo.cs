/*
 * Carries one department-based item entry (department id, entry method, quantity, price and a
 * sales-return flag) and serializes it after the base class's properties. Writing and reading are
 * positional, so the read order must mirror the write order field for field. Clone produces a
 * separate instance holding the same values.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcDepartmentInfo: IfcAbstractObject
	{
		private string departmentId;

		private string entryMethod;

		private int quantity;

		private long price;

		private bool salesReturn;

		public IfcDepartmentInfo(): base()
		{
		}

		public string DepartmentId
		{
			get
			{
				return this.departmentId;
			}
			set
			{
				this.departmentId = value;
			}
		}

		public string EntryMethod
		{
			get
			{
				return this.entryMethod;
			}
			set
			{
				this.entryMethod = value;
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

		public long Price
		{
			get
			{
				return this.price;
			}
			set
			{
				this.price = value;
			}
		}

		public bool SalesReturn
		{
			get
			{
				return this.salesReturn;
			}
			set
			{
				this.salesReturn = value;
			}
		}

		/// <summary>
		/// Wire order is string, string, int, long, bool; any field added here needs the matching
		/// read at the same position in InitPropertiesFrom, or every later value shifts.
		/// </summary>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendStringTo(this.DepartmentId, output);
			AppendStringTo(this.EntryMethod, output);
			AppendIntTo(this.Quantity, output);
			AppendLongTo(this.Price, output);
			AppendBoolTo(this.SalesReturn, output);
		}

		/// <summary>
		/// Each Read call consumes exactly what the matching Append call wrote, so reordering these
		/// lines misreads the stream even when the types still line up.
		/// </summary>
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.DepartmentId = ReadStringFrom(input);
			this.EntryMethod = ReadStringFrom(input);
			this.Quantity = ReadIntFrom(input);
			this.Price = ReadLongFrom(input);
			this.SalesReturn = ReadBoolFrom(input);
		}

		/// <summary>
		/// All five values are copied by assignment: the numbers and the flag are value types, and
		/// the strings are immutable, so the copy shares nothing that can change.
		/// </summary>
		public override IfcObject Clone()
		{
			IfcDepartmentInfo o = new IfcDepartmentInfo();
			o.DepartmentId = this.DepartmentId;
			o.EntryMethod = this.EntryMethod;
			o.Quantity = this.Quantity;
			o.Price = this.Price;
			o.SalesReturn = this.SalesReturn;
			return o;
		}
	}
}
