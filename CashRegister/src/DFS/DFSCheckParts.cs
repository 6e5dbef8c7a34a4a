/*
 * Holds the line, payment, tax and excise parts of a receipt, each with a DBId for local storage.
 * DFSMaxLength attributes give string limits, which UIUtils applies to bound text boxes. Payment,
 * tax and excise parts compare equal by their code alone, so two payments in the same form match
 * whatever their sums.
 */
using System;
using CashRegister.Core;


namespace CashRegister.DFS
{
	/// <summary>
	/// Amount, Price and Cost are nullable, so a missing value stays distinct from zero.
	/// </summary>
	public class DFSCheckBody
	{
		public int DBId
		{
			get;
			set;
		}

		/// <summary>
		/// Штрих-код товара, произведенного в Украине, или международный торговый код
		/// товара, не произведенного в Украине
		/// </summary>
		[DFSMaxLength(64)]
		public string Code
		{
			get;
			set;
		}

		/// <summary>
		///  Код товара согласно УКТ ЗЕД
		/// </summary>
		[DFSMaxLength(15)]
		public string Uktzed
		{
			get;
			set;
		}

		/// <summary>
		///  Наименование товара
		/// </summary>
		[DFSMaxLength(128)]
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Код единицы измерения товара
		/// </summary>
		[DFSMaxLength(5)]
		public string UnitCode
		{
			get;
			set;
		}

		/// <summary>
		/// Наименование единицы измерения товара
		/// </summary>
		[DFSMaxLength(64)]
		public string UnitName
		{
			get;
			set;
		}

		/// <summary>
		///  Количество приобретенного товара
		/// </summary>
		public decimal? Amount
		{
			get;
			set;
		}

		/// <summary>
		///  Цена за единицу приобретенного товара
		/// </summary>
		public decimal? Price
		{
			get;
			set;
		}

		/// <summary>
		/// Буквенное обозначение налога (П — НДС, А — НСП, 0х — не облагается)
		/// </summary>
		[DFSMaxLength(1)]
		public string Letter
		{
			get;
			set;
		}

		/// <summary>
		///  Буквенное обозначение акцизного налога (B – акцизный налог с оборотов,
		/// А – иной акцизный налог)
		/// </summary>
		[DFSMaxLength(1)]
		public string LetterExcise
		{
			get;
			set;
		}


		/// <summary>
		///  Итоговая для строки чека
		///  стоимость приобретения
		/// </summary>

		public decimal? Cost
		{
			get;
			set;
		}

		[DFSMaxLength(1)]
		public string TaxCode
		{
			get;
			set;
		}

		public decimal? TaxPrc
		{
			get;
			set;
		}
		
		[DFSMaxLength(1)]
		public string ExciseCode
		{
			get;
			set;
		}
		public decimal? ExcisePrc
		{
			get;
			set;
		}
		/// <summary>
		/// Joins the tax and excise codes for display, treating null as empty, e.g. TaxCode A with
		/// a null ExciseCode gives A.
		/// </summary>
		public string VisualTaxCode
		{
			get
			{
				return (TaxCode ?? "")+(ExciseCode ?? "");
			}
		}
	}

	/// <summary>
	/// Cash and card payment-form names exposed as read-only properties.
	/// </summary>
	public static class PaymentForm
	{
		public static string Cash
		{
			get
			{
				return "ГОТІВКА";
			}
		}
		public static string Card
		{
			get
			{
				return "КАРТКА";
			}
		}
	}

	public class DFSCheckPay : NotifyPropertyChangedUtils, IEquatable<DFSCheckPay>
	{
		public int DBId
		{
			get;
			set;
		}

		[DFSMaxLength(64)]
		public string PaymentForm
		{
			get;
			set;
		}

		/// <summary>
		/// Only Sum goes through the base class's SetField; the other properties are plain
		/// auto-properties.
		/// </summary>
		decimal? _Sum;
		public decimal? Sum
		{
			get
			{
				return _Sum;
			}
			set
			{
				SetField(ref _Sum, value);
			}
		}

		/// <summary>
		/// Sum and DBId are ignored, so list lookups such as Contains or IndexOf find a payment by
		/// its form alone.
		/// </summary>
		public bool Equals(DFSCheckPay other)
		{
			if (other == null)
				return false;
			return string.Equals(PaymentForm, other.PaymentForm);
		}
	}

	public class DFSCheckTax : IEquatable<DFSCheckTax>
	{
		public int DBId
		{
			get;
			set;
		}

		/// <summary>
		/// Буквенное обозначение налога (П — НДС, А — НСП, 0х —
		/// не облагается)
		/// </summary>
		[DFSMaxLength(3)]
		public string TaxCode
		{
			get; set;
		}

		/// <summary>
		/// Ставка налога
		/// </summary>
		public decimal? TaxPrc
		{
			get;
			set;
		}

		/// <summary>
		/// Сумма, начисленного налога
		/// </summary>
		public decimal? TaxSum
		{
			get;
			set;
		}
		/// <summary>
		/// Ordinal, case-sensitive match on TaxCode; rate and sum are ignored.
		/// </summary>
		public bool Equals(DFSCheckTax other)
		{
			if (other == null)
				return false;
			return string.Equals(TaxCode, other.TaxCode);
		}
	}

	public class DFSCheckExcise : IEquatable<DFSCheckExcise>
	{
		public int DBId
		{
			get;
			set;
		}


		/// <summary>
		/// Буквенное обозначение акцизного налога (АВ – оборотный
		/// акцизный налог, А – иной акцизный налог)
		/// </summary>
		[DFSMaxLength(64)]
		public string ExciseCode
		{
			get;
			set;
		}

		/// <summary>
		/// Ставка акцизного налога
		/// </summary>
		public decimal? ExcisePrc
		{
			get;
			set;
		}

		/// <summary>
		/// Сумма начисленного акцизного налога оборотного
		/// </summary>
		public decimal? ExciseSum
		{
			get;
			set;
		}
		/// <summary>
		/// Ordinal, case-sensitive match on ExciseCode; rate and sum are ignored.
		/// </summary>
		public bool Equals(DFSCheckExcise other)
		{
			if (other == null)
				return false;
			return string.Equals(ExciseCode, other.ExciseCode);
		}
	}

}
