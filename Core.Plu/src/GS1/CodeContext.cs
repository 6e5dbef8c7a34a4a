/*
 * Holds the fields decoded from a GS1 code: identifiers, four dates and several measured amounts.
 * Each can be set only within the assembly and is null when absent. Quantity and
 * HasUniqueProperties are derived from these fields, and IsVariableQuantity depends on both the
 * IsForSale flag and the GTIN.
 */
using System;

using Core.Import;
using Core.Resources;
using Core.Types;

namespace Core.Plu.GS1
{
	public class CodeContext
	{
		public string Gtin { get; internal set; }
		public string	BatchNumber { get; internal set; }
		public string	SerialNumber { get; internal set; }
		public string	Variant { get; internal set; }

		public Gs1DateTime ExpiryDate { get; internal set; }
		public Gs1DateTime BestBeforeDate { get; internal set; }
		public Gs1DateTime ProductionDate { get; internal set; }
		public Gs1DateTime PackagingDate { get; internal set; }

		public int? Count { get; internal set; }
		public decimal? NetWeight { get; internal set; }
		public decimal? NetVolumeLiters { get; internal set; }
		public decimal? NetVolumeCubicMeters { get; internal set; }
		public decimal? Length { get; internal set; }
		public decimal? Area { get; internal set; }
		public Decimal2? Value { get; internal set; }

		/// <summary>
		/// Returns the first measure present, in the fixed order count, net weight, liters, cubic
		/// meters, length, area, with no unit conversion. A code carrying both a count and a weight
		/// therefore reports the count.
		/// </summary>
		public Decimal3? Quantity
		{
			get
			{
				if (Count.HasValue)
					return (Decimal3)Count.Value;
				if (NetWeight.HasValue)
					return (Decimal3)NetWeight.Value;
				if (NetVolumeLiters.HasValue)
					return (Decimal3)NetVolumeLiters.Value;
				if (NetVolumeCubicMeters.HasValue)
					return (Decimal3)NetVolumeCubicMeters.Value;
				if (Length.HasValue)
					return (Decimal3)Length.Value;
				if (Area.HasValue)
					return (Decimal3)Area.Value;
				return null;
			}
		}

		public bool HasUniqueProperties
		{
		    get
		    {
		        // && binds tighter than ||, so a quantity counts only for variable-quantity items,
		        // while any batch, serial number, variant or date is enough on its own.
		        return IsVariableQuantity && Quantity.HasValue
		               || (!String.IsNullOrEmpty(BatchNumber)
		               || !String.IsNullOrEmpty(SerialNumber)
		               || !String.IsNullOrEmpty(Variant)
		               || ExpiryDate != null
		               || BestBeforeDate != null
		               || ProductionDate != null
		               || PackagingDate != null);
		    }
		}

		public bool IsVariableQuantity
		{
			get
			{
				// Gtin must be non-empty whenever IsForSale is true; when IsForSale is false the
				// index is never evaluated.
				return IsForSale && Gtin[0] == '9';
			}
		}

		public bool ParsedSuccessfully { get; internal set; }
		public bool IsForSale { get; internal set; }
		public bool IsGs1Compilant { get; internal set; }
	}
}
