/*
 * Models one fiscal document (sale or return check, shift open or close, service cash in or out)
 * and serializes it to XML in code page 1251, alongside plain holders for Z-report totals. The
 * constructor fills the header from a certificate, tax object and register. The caller sets the
 * order fields and Bodies, then calls CalcTaxes to rebuild the Taxes and Excises summaries from
 * the bodies. WriteXml or WriteByteArray then emits the CHECK element. The Z-report classes match
 * entries by name, ignoring case.
 */
namespace CashRegister.DFS
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using CashRegister.Core;
	using System.Xml.Serialization;
	using System.Xml;
	using System.Text;

	public partial class DFSCheck : NotifyPropertyChangedUtils
	{
		#region.Finals fields

		/// <summary>
		/// These backing fields exist so that their properties can go through SetField, which the
		/// other properties skip.
		/// </summary>
		long _OrderNum;
		long? _OrderTaxNum;
		decimal _TotalSum;

		#endregion

		#region.Properties

		public int DBId { get; set; }
		public int ShiftId { get; set; }

		public DFSCheckDocType DocType { get; set; }
		/// <summary>
		/// Returns a Ukrainian display label for each of the six listed types and null for any
		/// other enum value.
		/// </summary>
		public string DocTypeName
		{
			get
			{
				switch (DocType)
				{
					case DFSCheckDocType.Fiscal: return $"Фіскальний чек";
					case DFSCheckDocType.OpenShift: return $"Відкриття зміни";
					case DFSCheckDocType.CloseShift: return $"Закриття зміни";
					case DFSCheckDocType.FiscalReturn: return $"Видатковий чек";
					case DFSCheckDocType.InFunds: return $"Службове внесення";
					case DFSCheckDocType.OutFunds: return $"Службова видача";
					default: return null;
				}
			}
		}

		public int Ver { get; set; }
		public Guid Uid { get; set; }

		[DFSMaxLength(10)]
		public string Tin { get; set; }

		[DFSMaxLength(12)]
		public string Inn { get; set; }

		[DFSMaxLength(256)]
		public string OrgName { get; set; }

		[DFSMaxLength(256)]
		public string PointName { get; set; }
		[DFSMaxLength(256)]
		public string PointAddr { get; set; }

		public DateTime OrderDate { get; set; }

		public long OrderNum
		{
			get => _OrderNum;
			set => SetField(ref _OrderNum, value);
		}

		public long? OrderTaxNum
		{
			get => _OrderTaxNum;
			set => SetField(ref _OrderTaxNum, value);
		}

		public long CashDeskNum { get; set; }
		public long? CashRegisterNum { get; set; }

		[DFSMaxLength(128)]
		public string Cashier { get; set; }

		public decimal TotalSum
		{
			get => _TotalSum;
			set => SetField(ref _TotalSum, value);
		}

		public List<DFSCheckPay> Pays { get; set; }

		public List<DFSCheckTax> Taxes { get; set; }
		public List<DFSCheckExcise> Excises { get; set; }

		public List<DFSCheckBody> Bodies { get; set; }

		#endregion

		#region.Constructor

		/// <summary>
		/// Ver starts at 1 and is written out as VER.
		/// </summary>
		public DFSCheck()
		{
			Ver = 1;
		}

		/// <summary>
		/// Only header fields are set here; OrderDate, OrderNum, Uid, TotalSum and the lists stay
		/// at their defaults for the caller to fill. Cashier is "Surname GivenName" when the
		/// certificate has a surname; otherwise it falls back to cert.Name, the same value used for
		/// OrgName.
		/// </summary>
		public DFSCheck(DFSCheckDocType docType, UAExtCertInfo cert, TaxObjectItem taxItem, CashRegisterItem rro) : this()
		{
			DocType = docType;
			Tin = taxItem.Tin.ToString();
			OrgName = cert.Name;
			PointName = taxItem.Name;
			PointAddr = taxItem.Address;
			CashDeskNum = rro.NumLocal;
			CashRegisterNum = rro.NumFiscal;
			Cashier = string.IsNullOrEmpty(cert.Surname) ? cert.Name : cert.Surname + " " + cert.GivenName;
		}

		#endregion

		#region.CalcTaxes

		/// <summary>
		/// Clears and refills the lists rather than appending, so calling it again does not double
		/// the sums. When Bodies is null it still leaves Taxes and Excises as empty, non-null
		/// lists.
		/// </summary>
		public void CalcTaxes()
		{
			if (Taxes != null)
				Taxes.Clear();
			else
				Taxes = new List<DFSCheckTax>();
			if (Excises != null)
				Excises.Clear();
			else
				Excises = new List<DFSCheckExcise>();

			if (Bodies == null) return;

			foreach (DFSCheckBody b in Bodies)
			{
				decimal? excise = null, tax = null;
				// A body without Cost adds nothing to either summary.
				if (b.Cost == null) continue;
				if (b.ExcisePrc.GetValueOrDefault() != 0)
				{
					// Cost already includes excise, so the share is cost*prc/(100+prc). Example:
					// Cost 105 with ExcisePrc 5 gives 105*5/105 = 5, which then goes through
					// Round2.
					excise = b.Cost.Value * (b.ExcisePrc.Value / (100M + b.ExcisePrc.Value));
					excise = excise.Value.Round2();
				}
				if (b.TaxPrc.GetValueOrDefault() != 0)
				{
					// Tax is taken from the cost net of excise, so the excise step must run first.
					// Continuing the example: (105 - 5) with TaxPrc 20 gives 100*20/120 = 16.666…,
					// then Round2.
					tax = (b.Cost.Value - excise.GetValueOrDefault()) * (b.TaxPrc.Value / (100M + b.TaxPrc.Value));
					tax = tax.Value.Round2();
				}
				#region.Taxes
				if (tax.GetValueOrDefault()!=0)
				{
					DFSCheckTax trec = null;
					// Rows are merged by TaxCode. TaxPrc comes from the first body with that code,
					// and later bodies with the same code but a different percent are summed into
					// that row unchanged.
					foreach (DFSCheckTax t in Taxes)
					{
						if (t.TaxCode == b.TaxCode)
						{
							trec = t;
							break;
						}
					}
					if (trec == null)
					{
						trec = new DFSCheckTax()
						{
							TaxCode = b.TaxCode,
							TaxPrc = b.TaxPrc.GetValueOrDefault(),
							TaxSum = 0,
						};
						Taxes.Add(trec);
					}
					trec.TaxSum += tax.Value;
				}
				#endregion
				#region.Excises
				if (excise.GetValueOrDefault() != 0)
				{
					DFSCheckExcise erec = null;
					// Excise rows are merged by ExciseCode in the same way, keeping the first
					// body's ExcisePrc.
					foreach (DFSCheckExcise t in Excises)
					{
						if (t.ExciseCode == b.ExciseCode)
						{
							erec = t;
							break;
						}
					}
					if (erec == null)
					{
						erec = new DFSCheckExcise()
						{
							ExciseCode = b.ExciseCode,
							ExcisePrc = b.ExcisePrc.GetValueOrDefault(),
							ExciseSum = 0,
						};
						Excises.Add(erec);
					}
					erec.ExciseSum += excise.Value;
				}
				#endregion
			}
		}

		#endregion

		#region.XmlRead

		public void ReadXml(Stream stream)
		{
		}

		#endregion

		#region.WriteByteArray

		/// <summary>
		/// Builds the whole document in memory. ToArray still works after disposing the writer in
		/// WriteXml has closed the MemoryStream.
		/// </summary>
		public byte[] WriteByteArray()
		{
			using (MemoryStream mstream = new MemoryStream())
			{
				WriteXml(mstream);
				return mstream.ToArray();
			}
		}

		#endregion

		#region.XmlWrite

		/// <summary>
		/// Disposing the XmlTextWriter closes the stream passed in, so a caller cannot keep writing
		/// to it afterwards.
		/// </summary>
		public void WriteXml(Stream stream)
		{
			// On .NET Core and later, code page 1251 is available only after
			// CodePagesEncodingProvider has been registered; otherwise GetEncoding throws.
			using (XmlTextWriter wr = new XmlTextWriter(stream, Encoding.GetEncoding(1251)))
			{
				wr.Formatting = Formatting.Indented;
				wr.Indentation = 2;
				wr.WriteStartDocument();
				wr.WriteStartElement("CHECK");
				// Namespace declarations are written as literal attribute strings with their
				// prefixes.
				wr.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
				wr.WriteAttributeString("xsi:noNamespaceSchemaLocation", "check01.xsd");
				wr.WriteStartElement("CHECKHEAD");
				// Each known DocType maps to a DOCTYPE/DOCSUBTYPE pair. A value outside these six
				// cases writes neither element.
				switch (DocType)
				{
					case DFSCheckDocType.OpenShift:
						XmlWriterExtension.WriteElement(wr, "DOCTYPE", "1");
						XmlWriterExtension.WriteElement(wr, "DOCSUBTYPE", "0");
						break;
					case DFSCheckDocType.CloseShift:
						XmlWriterExtension.WriteElement(wr, "DOCTYPE", "2");
						XmlWriterExtension.WriteElement(wr, "DOCSUBTYPE", "0");
						break;
					case DFSCheckDocType.Fiscal:
						XmlWriterExtension.WriteElement(wr, "DOCTYPE", "0");
						XmlWriterExtension.WriteElement(wr, "DOCSUBTYPE", "0");
						break;
					case DFSCheckDocType.FiscalReturn:
						XmlWriterExtension.WriteElement(wr, "DOCTYPE", "0");
						XmlWriterExtension.WriteElement(wr, "DOCSUBTYPE", "1");
						break;
					case DFSCheckDocType.InFunds:
						XmlWriterExtension.WriteElement(wr, "DOCTYPE", "0");
						XmlWriterExtension.WriteElement(wr, "DOCSUBTYPE", "2");
						break;
					case DFSCheckDocType.OutFunds:
						XmlWriterExtension.WriteElement(wr, "DOCTYPE", "0");
						XmlWriterExtension.WriteElement(wr, "DOCSUBTYPE", "3");
						break;
				}
				XmlWriterExtension.WriteElement(wr, "VER", Ver);
				XmlWriterExtension.WriteElement(wr, "UID", Uid);
				XmlWriterExtension.WriteElement(wr, "TIN", Tin);
				XmlWriterExtension.WriteElementNN(wr, "INN", Inn);
				XmlWriterExtension.WriteElement(wr, "ORGNAME", OrgName);
				XmlWriterExtension.WriteElement(wr, "POINTNAME", PointName);
				XmlWriterExtension.WriteElement(wr, "POINTADDR", PointAddr);
				// One DateTime is split into ORDERDATE as ddMMyyyy and ORDERTIME as 24-hour
				// HHmmss.
				XmlWriterExtension.WriteElement(wr, "ORDERDATE", OrderDate.ToString("ddMMyyyy"));
				XmlWriterExtension.WriteElement(wr, "ORDERTIME", OrderDate.ToString("HHmmss"));
				XmlWriterExtension.WriteElement(wr, "ORDERNUM", OrderNum);
				XmlWriterExtension.WriteElementNN(wr, "ORDERTAXNUM", OrderTaxNum);
				XmlWriterExtension.WriteElement(wr, "CASHDESKNUM", CashDeskNum);
				XmlWriterExtension.WriteElementNN(wr, "CASHREGISTERNUM", CashRegisterNum);
				XmlWriterExtension.WriteElement(wr, "CASHIER", Cashier);
				wr.WriteEndElement();
				wr.WriteStartElement("CHECKTOTAL");
				XmlWriterExtension.WriteElementD2(wr, "TOTALSUM", TotalSum);
				wr.WriteEndElement();
				// Each list section is written only when its list is non-null; an empty list still
				// yields an empty wrapper element. ROWNUM is the 1-based list index.
				if (Pays != null)
				{
					wr.WriteStartElement("CHECKPAY");
					for (int i = 0; i < Pays.Count; i++)
					{
						DFSCheckPay it = Pays[i];
						wr.WriteStartElement("ROW");
						wr.WriteAttributeString("ROWNUM", (i + 1).ToString());
						// PaymentForm is upper-cased with the current culture.
						XmlWriterExtension.WriteElementNN(wr, "PAYMENTFORM", it.PaymentForm == null ? null : it.PaymentForm.ToUpper());
						XmlWriterExtension.WriteElementD2NN(wr, "SUM", it.Sum);
						wr.WriteEndElement();
					}
					wr.WriteEndElement();
				}
				// After CalcTaxes has run, Taxes and Excises are never null, so CHECKTAX and
				// CHECKEXCISE are always written, possibly with no rows.
				if (Taxes != null)
				{
					wr.WriteStartElement("CHECKTAX");
					for (int i = 0;  i < Taxes.Count;  i++)
					{
						DFSCheckTax it = Taxes[i];
						wr.WriteStartElement("ROW");
						wr.WriteAttributeString("ROWNUM", (i + 1).ToString());
						XmlWriterExtension.WriteElementNN(wr, "TAXCODE", it.TaxCode);
						XmlWriterExtension.WriteElementD2NN(wr, "TAXPRC", it.TaxPrc);
						XmlWriterExtension.WriteElementD2NN(wr, "TAXSUM", it.TaxSum);
						wr.WriteEndElement();
					}
					wr.WriteEndElement();
				}
				if (Excises != null)
				{
					wr.WriteStartElement("CHECKEXCISE");
					for (int i = 0;  i < Excises.Count;  i++)
					{
						DFSCheckExcise it = Excises[i];
						wr.WriteStartElement("ROW");
						wr.WriteAttributeString("ROWNUM", (i + 1).ToString());
						XmlWriterExtension.WriteElementNN(wr, "EXCISECODE", it.ExciseCode);
						XmlWriterExtension.WriteElementD2NN(wr, "EXCISEPRC", it.ExcisePrc);
						XmlWriterExtension.WriteElementD2NN(wr, "EXCISESUM", it.ExciseSum);
						wr.WriteEndElement();
					}
					wr.WriteEndElement();
				}
				if (Bodies != null)
				{
					wr.WriteStartElement("CHECKBODY");
					for (int i = 0;  i < Bodies.Count;  i++)
					{
						DFSCheckBody it = Bodies[i];
						wr.WriteStartElement("ROW");
						wr.WriteAttributeString("ROWNUM", (i + 1).ToString());
						XmlWriterExtension.WriteElementNN(wr, "CODE", it.Code);
						XmlWriterExtension.WriteElementNN(wr, "UKTZED", it.Uktzed);
						XmlWriterExtension.WriteElementNN(wr, "NAME", it.Name);
						XmlWriterExtension.WriteElementNN(wr, "UNITCODE", it.UnitCode);
						XmlWriterExtension.WriteElementNN(wr, "UNITNAME", it.UnitName);
						XmlWriterExtension.WriteElementD3NN(wr, "AMOUNT", it.Amount);
						XmlWriterExtension.WriteElementD2NN(wr, "PRICE", it.Price);
						XmlWriterExtension.WriteElement(wr, "LETTER", it.Letter);
						XmlWriterExtension.WriteElement(wr, "LETTEREXCISE", it.LetterExcise);
						XmlWriterExtension.WriteElementD2NN(wr, "COST", it.Cost);
						wr.WriteEndElement();
					}
					wr.WriteEndElement();
				}
				// Closes CHECK; the element must end before WriteEndDocument.
				wr.WriteEndElement();
				wr.WriteEndDocument();
			}
		}

		#endregion
	}

	/// <summary>
	/// Splits payment totals into sale and return sides, each with a per-form breakdown; it has no
	/// behaviour of its own.
	/// </summary>
	public class DFSZReportPay
	{
		#region.Properties
		public decimal? SumReal { get; set; }
		public List<DFSZRealiz> ZFormRealiz { get; set; }

		public decimal? SumRet { get; set; }
		public List<DFSZRet> ZFormReturn { get; set; }
		#endregion
	}

	public class DFSZRealiz : IEquatable<DFSZRealiz>
	{
		#region.Properties
		public string FormPayReal { get; set; }
		public decimal? SumPayReal { get; set; }
		#endregion

		#region.IEquatable
		/// <summary>
		/// Equality looks only at FormPayReal, using a culture-sensitive comparison that ignores
		/// case, so two null names count as equal and the sum is ignored. GetHashCode is not
		/// overridden, so List.Contains and IndexOf use this rule but hash-based collections do
		/// not.
		/// </summary>
		public bool Equals(DFSZRealiz other)
		{
			if (other == null) return false;
			return string.Compare(FormPayReal, other.FormPayReal, true) == 0;
		}
		#endregion
	}

	public class DFSZRet : IEquatable<DFSZRet>
	{
		#region.Properties
		public string FormPayRet { get; set; }
		public decimal? SumPayRet { get; set; }
		#endregion

		#region.IEquatable
		/// <summary>
		/// Same rule as DFSZRealiz: only FormPayRet is compared, ignoring case, and the sum plays
		/// no part.
		/// </summary>
		public bool Equals(DFSZRet other)
		{
			if (other == null) return false;
			return string.Compare(FormPayRet, other.FormPayRet, true) == 0;
		}
		#endregion
	}

	/// <summary>
	/// Sale-side Z-report totals, with turnover and tax lists plus their overall sums.
	/// </summary>
	public class DFSZSumreal
	{
		#region.Properties

        public List<DFSZTurnover> ZFormTurnOver { get; set; }
		public List<DFSZTax> ZFormTax { get; set; }

		public decimal TotalSumReal { get; set; }
		public decimal TaxSumReal { get; set; }
		public decimal FeeSumReal { get; set; }
        #endregion
    }

	public class DFSZTurnover : IEquatable<DFSZTurnover>
	{
		#region.Properties

		public string TurnOverName { get; set; }
		public decimal? TurnOverTotal { get; set; }
		#endregion

		#region.IEquatable
		/// <summary>
		/// Matches turnover entries by TurnOverName alone, ignoring case.
		/// </summary>
		public bool Equals(DFSZTurnover other)
		{
			if (other == null) return false;
			return string.Compare(TurnOverName, other.TurnOverName, true) == 0;
		}
		#endregion
	}

	public class DFSZTax : IEquatable<DFSZTax>
	{
		#region.Properties

		public string TaxName { get; set; }
		public decimal? TaxTotal { get; set; }
		#endregion

		#region.IEquatable
		/// <summary>
		/// Matches tax entries by TaxName alone, ignoring case.
		/// </summary>
		public bool Equals(DFSZTax other)
		{
			if (other == null) return false;
			return string.Compare(TaxName, other.TaxName, true) == 0;
		}
		#endregion
	}

    /// <summary>
    /// Return-side counterpart of DFSZSumreal.
    /// </summary>
    public class DFSZSumreturn
    {
		#region.Properties

		public List<DFSZTurnoverret> ZFormTurnOverRet { get; set; }
		public List<DFSZTaxret> ZFormTaxRet { get; set; }

		public decimal TotalSumRet { get; set; }
		public decimal TaxSumRet { get; set; }
		public decimal FeeSumRet { get; set; }
		#endregion
	}

	/// <summary>
	/// Unlike the sale-side entries, this type has no IEquatable, so list lookups compare
	/// references.
	/// </summary>
	public class DFSZTurnoverret
	{
		#region.Properties

		public string TurnOverNameRet { get; set; }
		public decimal? TurnOverTotalRet { get; set; }
		#endregion
	}

	/// <summary>
	/// Also lacks IEquatable, so two entries with the same TaxNameRet are distinct in list lookups.
	/// </summary>
	public class DFSZTaxret
	{
		#region.Properties

		public string TaxNameRet { get; set; }
		public decimal? TaxTotalRet { get; set; }
		#endregion
	}
}
