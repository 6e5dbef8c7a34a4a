/*
 * Reads and writes a cash register's local SQLite records: shifts, fiscal checks with their
 * payment, tax, excise and goods lines, Z-reports with their breakdown tables, and a goods
 * catalogue. Every public method opens its own connection through DBConnect.Open and disposes it
 * before returning, so calls share no connection or transaction. Writes insert a head row first,
 * read its key from last_insert_rowid and store it on the passed object, then use that key as the
 * foreign key of child rows. Reads rebuild the same shape by querying the head and then each child
 * table. FillZReport derives Z-report totals for one shift from the stored check rows and produces
 * the shape that AddZReport stores, while the goods methods keep uppercase copies of code and name
 * so GetGoods can filter on them.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using CashRegister.DFS;
using System.Text;
using CashRegister.Core;

namespace CashRegister.DB
{
	/// <summary>
	/// Holds no fields, so each method stands alone and all state lives in the database reached
	/// through DBConnect.Open.
	/// </summary>
	internal static class Store
	{
		/// <summary>
		/// Maps the reader's current row to a DBShift. Read must already have positioned the reader
		/// on a row, and the query must select all ten SHIFTS columns named here, as GetShifts,
		/// GetShiftByShiftId and GetShiftById do. Both dates use the Null getter, because DATEEND
		/// stays NULL until SetShiftDateEnd writes it.
		/// </summary>
		private static DBShift ShiftFromReader(SQLiteDataReader rdr)
		{
			return new DBShift
			{
				DBId = rdr.GetInt32("ID"),
				ShiftId = rdr.GetInt32("SHIFTID"),
				DateBeg = rdr.GetDateTimeNull("DATEBEG"),
				DateEnd = rdr.GetDateTimeNull("DATEEND"),
				OperDRFO = rdr.GetString("ODRFO"),
				OperNAME = rdr.GetString("ONAME"),
				TaxTin = rdr.GetString("TAXTIN"),
				TaxName = rdr.GetString("TAXNAME"),
				RROFiscal = rdr.GetInt64("RROFISCAL"),
				RROLocal = rdr.GetInt32("RROLOCAL")
			};
		}

		/// <summary>
		/// Returns the shifts whose start falls on any calendar day from dateFrom to dateTo
		/// inclusive, plus every shift with no start date. The time of day in both arguments is
		/// dropped. When dateTo is earlier than dateFrom, the range part matches nothing but the
		/// rows with a null start still come back.
		/// </summary>
		public static IEnumerable<DBShift> GetShifts(DateTime dateFrom, DateTime dateTo)
		{
			var lst = new List<DBShift>();
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					// Newest start comes first. Among shifts with the same start, the CASE key
					// puts closed ones (DATEEND set, key 0) before an open one (key 1), and then
					// the later end comes first. SQLite sorts NULL lowest, so with DESC the rows
					// with a null DATEBEG come last.
					cmd.CommandText = @"SELECT ID, SHIFTID, DATEBEG, DATEEND, ODRFO, ONAME,
	                            TAXTIN, TAXNAME, RROFISCAL, RROLOCAL
                          FROM SHIFTS
                          WHERE (DATEBEG >= @DATEBEG and DATEBEG < @DATEEND) or DATEBEG is null
                          ORDER BY DATEBEG DESC, CASE WHEN DATEEND IS NULL THEN 1 ELSE 0 END, DATEEND DESC";
					cmd.Parameters.AddWithValue("DATEBEG", dateFrom.Date);
					// The upper bound is exclusive and sits at midnight after dateTo's day, so a
					// shift that starts at any time on that day is still included. For example,
					// dateFrom and dateTo on the same day D give D 00:00 <= DATEBEG < D+1 00:00.
					cmd.Parameters.AddWithValue("DATEEND", dateTo.Date.AddDays(1));
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							lst.Add(ShiftFromReader(rdr));
						}
					}
				}
			}
			return lst;
		}

		/// <summary>
		/// Inserts a new SHIFTS row and writes the generated key into shift.DBId, then returns the
		/// same object. The trailing select last_insert_rowid() runs in the same command on the
		/// same connection, so ExecuteScalar yields the key of this insert.
		/// </summary>
		public static DBShift AddShift(DBShift shift)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"INSERT INTO SHIFTS
                          (SHIFTID, DATEBEG, DATEEND, ODRFO, ONAME,
	                       TAXTIN, TAXNAME, RROFISCAL, RROLOCAL)
                          VALUES
                          (@SHIFTID, @DATEBEG, @DATEEND, @ODRFO, @ONAME,
	                       @TAXTIN, @TAXNAME, @RROFISCAL, @RROLOCAL);
                            select last_insert_rowid();";
					cmd.Parameters.AddWithValue("SHIFTID", shift.ShiftId);
					cmd.Parameters.AddWithValue("DATEBEG", shift.DateBeg);
					// A missing end date is stored as SQL NULL through DBNull.Value. The cast to
					// object gives both branches of the conditional one common type.
					cmd.Parameters.AddWithValue("DATEEND", shift.DateEnd.HasValue ? (object)shift.DateEnd.Value : DBNull.Value);
					cmd.Parameters.AddWithValue("ODRFO", shift.OperDRFO);
					cmd.Parameters.AddWithValue("ONAME", shift.OperNAME);
					cmd.Parameters.AddWithValue("TAXTIN", shift.TaxTin);
					cmd.Parameters.AddWithValue("TAXNAME", shift.TaxName);
					cmd.Parameters.AddWithValue("RROFISCAL", shift.RROFiscal);
					cmd.Parameters.AddWithValue("RROLOCAL", shift.RROLocal);
					shift.DBId = Convert.ToInt32(cmd.ExecuteScalar());
				}
			}
			return shift;
		}

		/// <summary>
		/// Closes a shift by writing the local current time into DATEEND. The argument is compared
		/// with the ID column, the key AddShift puts in DBId, not with SHIFTID. An unknown key
		/// updates nothing and raises no error.
		/// </summary>
		public static void SetShiftDateEnd(long shiftId)
		{
            using (SQLiteConnection conn = DBConnect.Open())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "update SHIFTS SET DATEEND = @DATEEND where ID = @ID";
                    cmd.AddParamValue("DATEEND", DateTime.Now);
                    cmd.AddParamValue("ID", shiftId);

                    cmd.ExecuteNonQuery();
                }
            }
        }

		/// <summary>
		/// Finds a shift by its SHIFTID column, the number GetCreateShift receives, and returns
		/// null when there is none. Only the first row read is used, and the query has no ORDER BY,
		/// so if several rows share a SHIFTID the one returned is not fixed.
		/// </summary>
		public static DBShift GetShiftByShiftId(int id)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"SELECT ID, SHIFTID, DATEBEG, DATEEND, ODRFO, ONAME,
	                            TAXTIN, TAXNAME, RROFISCAL, RROLOCAL
                          FROM SHIFTS
                          WHERE SHIFTID = @SHIFTID";
					cmd.Parameters.AddWithValue("SHIFTID", id);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						if (rdr.Read())
						{
							return ShiftFromReader(rdr);
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Does the same lookup by the ID row key that AddShift returns, and returns null when the
		/// key is absent.
		/// </summary>
		public static DBShift GetShiftById(int id)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"SELECT ID, SHIFTID, DATEBEG, DATEEND, ODRFO, ONAME,
	                            TAXTIN, TAXNAME, RROFISCAL, RROLOCAL
                          FROM SHIFTS
                          WHERE ID = @ID";
					cmd.Parameters.AddWithValue("ID", id);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						if (rdr.Read())
						{
							return ShiftFromReader(rdr);
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the stored shift for dsfshiftId and creates it only when GetShiftByShiftId finds
		/// none, so a second call with the same id returns the row the first call made. A new row
		/// takes the operator from certInfo, the taxpayer from taxItem and the register numbers
		/// from rro. Its DateBeg and DateEnd are left at the DBShift defaults.
		/// </summary>
		public static DBShift GetCreateShift(int dsfshiftId, TaxObjectItem taxItem, CashRegisterItem rro, UAExtCertInfo certInfo)
		{
			DBShift ret = GetShiftByShiftId(dsfshiftId);
			if (ret == null)
			{
				ret = AddShift(new DBShift
				{
					ShiftId = dsfshiftId,
					OperDRFO = string.IsNullOrEmpty(certInfo.DRFO) ? certInfo.EDRPOU : certInfo.DRFO,
					OperNAME = certInfo.Name,
					TaxTin = taxItem.Tin.ToString(),
					TaxName = taxItem.Name,
					RROFiscal = rro.NumFiscal,
					RROLocal = rro.NumLocal
				});
			}
			return ret;
		}

		/// <summary>
		/// Loads one check by its UID together with its four child collections, or returns null
		/// when CHECKHEAD has no such UID. The head is read first because its ID becomes the
		/// CHECKID filter of every child query that follows on the same command.
		/// </summary>
		public static DFSCheck GetCheck(Guid uid)
		{
			DFSCheck check = null;
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select ID, SHIFTID, UID, DOCTYPE, VER, TIN, INN,
	                            ORGNAME, POINTNAME, POINTADDR, ORDERDATE, ORDERNUM,
	                            ORDERTAXNUM, CASHDESKNUM, CASHREGISTERNUM, CASHIER,
	                            TOTALSUM
                          from CHECKHEAD
                          where UID = @UID";
					cmd.AddParamValue("UID", uid);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						// Returning here leaves the using blocks, which disposes the reader, the
						// command and the connection. No child query runs.
						if (!rdr.Read())
						{
							return null;
						}
						check = new DFSCheck
						{
							DBId = rdr.GetInt32("ID"),
							ShiftId = rdr.GetInt32("SHIFTID"),
							Uid = rdr.GetGuid("UID"),
							DocType = (DFSCheckDocType)rdr.GetInt32("DOCTYPE"),
							Ver = rdr.GetInt32("VER"),
							Tin = rdr.GetString("TIN"),
							Inn = rdr.GetString("INN"),
							OrgName = rdr.GetString("ORGNAME"),
							PointName = rdr.GetString("POINTNAME"),
							PointAddr = rdr.GetString("POINTADDR"),
							OrderDate = rdr.GetDateTime("ORDERDATE"),
							OrderNum = rdr.GetInt64("ORDERNUM"),
							OrderTaxNum = rdr.GetInt64Null("ORDERTAXNUM"),
							CashDeskNum = rdr.GetInt64("CASHDESKNUM"),
							CashRegisterNum = rdr.GetInt64Null("CASHREGISTERNUM"),
							Cashier = rdr.GetString("CASHIER"),
							TotalSum = rdr.GetDecimal("TOTALSUM")
						};
					}
					// The command is reused for each child query, so its parameters are cleared
					// before the CHECKID of the next query is bound.
					cmd.Parameters.Clear();
					// Rows come back sorted by PAYMENTFORM, so Pays can differ in order from the
					// list that was given to AddCheck. Taxes, Excises and Bodies are likewise
					// sorted by their code columns.
					cmd.CommandText = @"select PAYMENTFORM, TOTALSUM
                          from CHECKPAY
                          where CHECKID = @CHECKID
                          order by PAYMENTFORM";
					cmd.AddParamValue<int>("CHECKID", check.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							// A collection is created on its first row. A check with no payment
							// rows therefore keeps Pays as null rather than an empty list, and the
							// same holds for Taxes, Excises and Bodies below.
							if (check.Pays == null)
							{
								check.Pays = new List<DFSCheckPay>();
							}
							check.Pays.Add(new DFSCheckPay
							{
								PaymentForm = rdr.GetString("PAYMENTFORM"),
								Sum = rdr.GetDecimalNull("TOTALSUM")
							});
						}
					}
					cmd.Parameters.Clear();
					cmd.CommandText = @"select TAXCODE, TAXPRC, TAXSUM
                          from CHECKTAX
                          where CHECKID = @CHECKID
                          order by TAXCODE";
					cmd.AddParamValue<int>("CHECKID", check.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (check.Taxes == null)
							{
								check.Taxes = new List<DFSCheckTax>();
							}
							check.Taxes.Add(new DFSCheckTax
							{
								TaxCode = rdr.GetString("TAXCODE"),
								TaxPrc = rdr.GetDecimal("TAXPRC"),
								TaxSum = rdr.GetDecimal("TAXSUM")
							});
						}
					}
					cmd.Parameters.Clear();
					cmd.CommandText = @"select EXCISECODE, EXCISEPRC, EXCISESUM
                          from CHECKEXCISE
                          where CHECKID = @CHECKID
                          order by EXCISECODE";
					cmd.AddParamValue<int>("CHECKID", check.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (check.Excises == null)
							{
								check.Excises = new List<DFSCheckExcise>();
							}
							check.Excises.Add(new DFSCheckExcise
							{
								ExciseCode = rdr.GetString("EXCISECODE"),
								ExcisePrc = rdr.GetDecimal("EXCISEPRC"),
								ExciseSum = rdr.GetDecimal("EXCISESUM")
							});
						}
					}
					cmd.Parameters.Clear();
					cmd.CommandText = @"select CODE, UKTZED, GOODSNAME, UNITCODE, UNITNAME,
	                            AMOUNT, PRICE, LETTER, LETTEREXCISE, COST
                          from CHECKBODY
                          where CHECKID = @CHECKID
                          order by CODE";
					cmd.AddParamValue<int>("CHECKID", check.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (check.Bodies == null)
							{
								check.Bodies = new List<DFSCheckBody>();
							}
							// Each body line fills both Letter and TaxCode from the LETTER column,
							// and both LetterExcise and ExciseCode from LETTEREXCISE. After a
							// load, each pair holds equal values.
							check.Bodies.Add(new DFSCheckBody
							{
								Code = rdr.GetString("CODE"),
								Uktzed = rdr.GetString("UKTZED"),
								Name = rdr.GetString("GOODSNAME"),
								UnitCode = rdr.GetString("UNITCODE"),
								UnitName = rdr.GetString("UNITNAME"),
								Amount = rdr.GetDecimal("AMOUNT"),
								Price = rdr.GetDecimal("PRICE"),
								Letter = rdr.GetString("LETTER"),
								TaxCode = rdr.GetString("LETTER"),
								LetterExcise = rdr.GetString("LETTEREXCISE"),
								ExciseCode = rdr.GetString("LETTEREXCISE"),
								Cost = rdr.GetDecimal("COST")
							});
						}
					}
				}
			}
			return check;
		}

		/// <summary>
		/// Stores a check. The CHECKHEAD row is written first and its new key goes into check.DBId.
		/// Then one row is written for each item of each non-null child collection, and each item
		/// gets its own DBId. The inserts run one by one without a transaction, so a failure midway
		/// leaves the head and the rows already written in place.
		/// </summary>
		public static DFSCheck AddCheck(DFSCheck check)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"insert into CHECKHEAD
                            (SHIFTID, UID, DOCTYPE, VER, TIN, INN, ORGNAME,
	                        POINTNAME, POINTADDR, ORDERDATE, ORDERNUM, ORDERTAXNUM,
	                        CASHDESKNUM, CASHREGISTERNUM, CASHIER, TOTALSUM)
                          values
                            (@SHIFTID, @UID, @DOCTYPE, @VER, @TIN, @INN, @ORGNAME,
	                        @POINTNAME, @POINTADDR, @ORDERDATE, @ORDERNUM, @ORDERTAXNUM,
	                        @CASHDESKNUM, @CASHREGISTERNUM, @CASHIER, @TOTALSUM);
                            select last_insert_rowid();";
					cmd.AddParamValue<int>("SHIFTID", check.ShiftId);
					cmd.AddParamValue("UID", check.Uid);
					cmd.AddParamValue<int>("DOCTYPE", (int)check.DocType);
					cmd.AddParamValue<int>("VER", check.Ver);
					cmd.AddParamValue<string>("TIN", check.Tin);
					cmd.AddParamValue<string>("INN", check.Inn);
					cmd.AddParamValue<string>("ORGNAME", check.OrgName);
					cmd.AddParamValue<string>("POINTNAME", check.PointName);
					cmd.AddParamValue<string>("POINTADDR", check.PointAddr);
					cmd.AddParamValue<DateTime>("ORDERDATE", check.OrderDate);
					cmd.AddParamValue<long>("ORDERNUM", check.OrderNum);
					cmd.AddParamValue<long>("ORDERTAXNUM", check.OrderTaxNum);
					cmd.AddParamValue<long>("CASHDESKNUM", check.CashDeskNum);
					cmd.AddParamValue<long>("CASHREGISTERNUM", check.CashRegisterNum);
					cmd.AddParamValue<string>("CASHIER", check.Cashier);
					cmd.AddParamValue<decimal>("TOTALSUM", check.TotalSum);
					// The head key must be known before any child insert, because every child row
					// carries it as CHECKID.
					check.DBId = Convert.ToInt32(cmd.ExecuteScalar());
					// A null collection is skipped entirely. An empty one sets the command text
					// but runs no insert.
					if (check.Pays != null)
					{
						cmd.CommandText = @"insert into CHECKPAY(CHECKID, PAYMENTFORM, TOTALSUM)
                              values (@CHECKID, @PAYMENTFORM, @TOTALSUM);
                            select last_insert_rowid();";
						foreach (DFSCheckPay pay in check.Pays)
						{
							// Clearing removes the head's parameters, which are still bound to
							// this command, as well as the previous item's. Each child insert then
							// sends only its own values.
							cmd.Parameters.Clear();
							cmd.AddParamValue<int>("CHECKID", check.DBId);
							cmd.AddParamValue<string>("PAYMENTFORM", pay.PaymentForm);
							cmd.AddParamValue<decimal>("TOTALSUM", pay.Sum);
							pay.DBId = Convert.ToInt32(cmd.ExecuteScalar());
						}
					}
					if (check.Taxes != null)
					{
						cmd.CommandText = @"insert into CHECKTAX
                                (CHECKID, TAXCODE, TAXPRC, TAXSUM)
                              values
                                (@CHECKID, @TAXCODE, @TAXPRC, @TAXSUM);
                            select last_insert_rowid();";
						foreach (DFSCheckTax tax in check.Taxes)
						{
							cmd.Parameters.Clear();
							cmd.AddParamValue<int>("CHECKID", check.DBId);
							cmd.AddParamValue<string>("TAXCODE", tax.TaxCode);
							cmd.AddParamValue<decimal>("TAXPRC", tax.TaxPrc);
							cmd.AddParamValue<decimal>("TAXSUM", tax.TaxSum);
							tax.DBId = Convert.ToInt32(cmd.ExecuteScalar());
						}
					}
					if (check.Excises != null)
					{
						cmd.CommandText = @"insert into CHECKEXCISE
                                (CHECKID, EXCISECODE, EXCISEPRC, EXCISESUM)
                              values
                                (@CHECKID, @EXCISECODE, @EXCISEPRC, @EXCISESUM);
                            select last_insert_rowid();";
						foreach (DFSCheckExcise excise in check.Excises)
						{
							cmd.Parameters.Clear();
							cmd.AddParamValue<int>("CHECKID", check.DBId);
							cmd.AddParamValue<string>("EXCISECODE", excise.ExciseCode);
							cmd.AddParamValue<decimal>("EXCISEPRC", excise.ExcisePrc);
							cmd.AddParamValue<decimal>("EXCISESUM", excise.ExciseSum);
							excise.DBId = Convert.ToInt32(cmd.ExecuteScalar());
						}
					}
					if (check.Bodies != null)
					{
						cmd.CommandText = @"insert into CHECKBODY
                                (CHECKID, CODE, UKTZED, GOODSNAME, UNITCODE,
	                            UNITNAME, AMOUNT, PRICE, LETTER, LETTEREXCISE, COST)
                              values
                                (@CHECKID, @CODE, @UKTZED, @GOODSNAME, @UNITCODE,
	                            @UNITNAME, @AMOUNT, @PRICE, @LETTER, @LETTEREXCISE, @COST);
                            select last_insert_rowid();";
						foreach (DFSCheckBody body in check.Bodies)
						{
							cmd.Parameters.Clear();
							cmd.AddParamValue<int>("CHECKID", check.DBId);
							cmd.AddParamValue<string>("CODE", body.Code);
							cmd.AddParamValue<string>("UKTZED", body.Uktzed);
							cmd.AddParamValue<string>("GOODSNAME", body.Name);
							cmd.AddParamValue<string>("UNITCODE", body.UnitCode);
							cmd.AddParamValue<string>("UNITNAME", body.UnitName);
							cmd.AddParamValue<decimal>("AMOUNT", body.Amount);
							cmd.AddParamValue<decimal>("PRICE", body.Price);
							cmd.AddParamValue<string>("LETTER", body.Letter);
							cmd.AddParamValue<string>("LETTEREXCISE", body.LetterExcise);
							cmd.AddParamValue<decimal>("COST", body.Cost);
							body.DBId = Convert.ToInt32(cmd.ExecuteScalar());
						}
					}
				}
			}
			return check;
		}

		/// <summary>
		/// Lists the documents of one shift for display: its checks from CHECKHEAD and its Z-report
		/// rows from ZFORM, joined by one UNION ALL. Z rows get ISZFORM 1, the literal 999 as
		/// DOCTYPE and a NULL total. Checks therefore sort first by ORDERNUM, and Z rows follow.
		/// </summary>
		public static IEnumerable<DBCheckHead> GetCheckHeads(long shiftId)
		{
			var lst = new List<DBCheckHead>();
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select 0 ISZFORM, SHIFTID, UID, DOCTYPE, ORDERNUM, ORDERTAXNUM, ORDERDATE, TOTALSUM, CASHIER
                          from CHECKHEAD 
                          where SHIFTID = @SHIFTID
                          union all
                          select 1 ISZFORM, SHIFTID, UID, 999 DOCTYPE, ORDERNUM, ORDERTAXNUM, ORDERDATE, NULL, CASHIER
                          from ZFORM 
                          where SHIFTID = @SHIFTID
                          order by ISZFORM, ORDERNUM";
					// The single SHIFTID parameter serves both halves of the union.
					cmd.Parameters.AddWithValue("SHIFTID", shiftId);

					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							// A NULL total, which every ZFORM row has here, becomes 0. HeadType is
							// cast straight from DOCTYPE, so for Z rows it holds 999.
							lst.Add(new DBCheckHead
							{
								ShiftId = rdr.GetInt32("SHIFTID"),
								Uid = rdr.GetGuid("UID"),
								HeadType = (DBCheckHeadsType)rdr.GetInt32("DOCTYPE"),
								OrderNum = rdr.GetInt64("ORDERNUM"),
								OrderTaxNum = rdr.GetInt64Null("ORDERTAXNUM"),
								OrderDate = rdr.GetDateTime("ORDERDATE"),
								TotalSum = rdr.GetDecimalNull("TOTALSUM") ?? 0,
								Cashier = rdr.GetString("CASHIER")
							});
						}
					}
				}
			}
			return lst;
		}

		/// <summary>
		/// Stores a Z-report. The ZFORM row is written first and its key becomes rep.DBId. Then the
		/// child rows of each breakdown list are written, all on the one connection. The shiftId
		/// argument, not rep.ShiftId, is written to SHIFTID.
		/// </summary>
		public static DFSZReport AddZReport(int shiftId, DFSZReport rep)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"insert into ZFORM
                          (SHIFTID, VER, UID, TIN, INN, ORGNAME, POINTNAME, POINTADDR, ORDERDATE,
	                        ORDERNUM, ORDERTAXNUM, CASHDESKNUM, CASHREGISTERNUM, CASHIER, SUMREAL,
	                        SUMRET, TOTALSUMREAL, TAXSUMREAL, FEESUMREAL, TOTALSUMRET, TAXSUMRET,
	                        FEESUMRET, SERVICEINPUT, SERVICEOUTPUT, ORDERCOUNT, ORDEREXPCOUNT,
	                        ORDERLAST, REPORTZERO )
                          values
                          (@SHIFTID, @VER, @UID, @TIN, @INN, @ORGNAME, @POINTNAME, @POINTADDR, @ORDERDATE,
	                        @ORDERNUM, @ORDERTAXNUM, @CASHDESKNUM, @CASHREGISTERNUM, @CASHIER, @SUMREAL,
	                        @SUMRET, @TOTALSUMREAL, @TAXSUMREAL, @FEESUMREAL, @TOTALSUMRET, @TAXSUMRET,
	                        @FEESUMRET, @SERVICEINPUT, @SERVICEOUTPUT, @ORDERCOUNT, @ORDEREXPCOUNT,
	                        @ORDERLAST, @REPORTZERO );
                            select last_insert_rowid();";
					cmd.AddParamValue<int>("SHIFTID", shiftId);
					cmd.AddParamValue<int>("VER", rep.Ver);
					cmd.AddParamValue("UID", rep.Uid);
					cmd.AddParamValue<string>("TIN", rep.Tin);
					cmd.AddParamValue<string>("INN", rep.Inn);
					cmd.AddParamValue<string>("ORGNAME", rep.OrgName);
					cmd.AddParamValue<string>("POINTNAME", rep.PointName);
					cmd.AddParamValue<string>("POINTADDR", rep.PointAddr);
					cmd.AddParamValue<DateTime>("ORDERDATE", rep.OrderDate);
					cmd.AddParamValue<long>("ORDERNUM", rep.OrderNum);
					cmd.AddParamValue<long>("ORDERTAXNUM", rep.OrderTaxNum);
					cmd.AddParamValue<long>("CASHDESKNUM", rep.CashDeskNum);
					cmd.AddParamValue<long>("CASHREGISTERNUM", rep.CashRegisterNum);
					cmd.AddParamValue<string>("CASHIER", rep.Cashier);
					// ZFormPay, ZFormSumReal and ZFormSumRetunrn are reached with ?., so a null
					// section passes null for each of its values instead of throwing.
					cmd.AddParamValue<decimal>("SUMREAL", rep.ZFormPay?.SumReal);
					cmd.AddParamValue<decimal>("SUMRET", rep.ZFormPay?.SumRet);
					cmd.AddParamValue<decimal>("TOTALSUMREAL", rep.ZFormSumReal?.TotalSumReal);
					cmd.AddParamValue<decimal>("TAXSUMREAL", rep.ZFormSumReal?.TaxSumReal);
					cmd.AddParamValue<decimal>("FEESUMREAL", rep.ZFormSumReal?.FeeSumReal);
					cmd.AddParamValue<decimal>("TOTALSUMRET", rep.ZFormSumRetunrn?.TotalSumRet);
					cmd.AddParamValue<decimal>("TAXSUMRET", rep.ZFormSumRetunrn?.TaxSumRet);
					cmd.AddParamValue<decimal>("FEESUMRET", rep.ZFormSumRetunrn?.FeeSumRet);
					cmd.AddParamValue<decimal>("SERVICEINPUT", rep.ServiceInput);
					cmd.AddParamValue<decimal>("SERVICEOUTPUT", rep.ServiceOutput);
					cmd.AddParamValue<int>("ORDERCOUNT", rep.OrderCount);
					cmd.AddParamValue<int>("ORDEREXPCOUNT", rep.OrderExpCount);
					cmd.AddParamValue<int>("ORDERLAST", rep.OrderLast);
					cmd.AddParamValue<int>("REPORTZERO", rep.ReportZero);
					// Convert.ToInt64 keeps the full rowid in the long DBId, which each child
					// table below uses as ZFORMID.
					rep.DBId = Convert.ToInt64(cmd.ExecuteScalar());
				}
				// A child list is written only when both its section and the list are non-null.
				// Each list uses a fresh command whose parameters are cleared for every item.
				// These inserts read back no key, so the child items get no DBId, unlike in
				// AddCheck.
				if (rep.ZFormPay != null && rep.ZFormPay.ZFormRealiz != null)
				{
					using (SQLiteCommand cmd = conn.CreateCommand())
					{
						cmd.CommandText = @"insert into ZFORM_ZREALIZ
                              (ZFORMID, FORMPAYREAL, SUMPAYREAL)
                              values
                              (@ZFORMID, @FORMPAYREAL, @SUMPAYREAL)";
						foreach (var item in rep.ZFormPay.ZFormRealiz)
						{
							cmd.Parameters.Clear();
							cmd.AddParamValue("ZFORMID", rep.DBId);
							cmd.AddParamValue("FORMPAYREAL", item.FormPayReal);
							cmd.AddParamValue("SUMPAYREAL", item.SumPayReal);
							cmd.ExecuteNonQuery();
						}
					}
				}
				if (rep.ZFormPay != null && rep.ZFormPay.ZFormReturn != null)
				{
					using (SQLiteCommand cmd = conn.CreateCommand())
					{
						cmd.CommandText = @"insert into ZFORM_ZRET
                              (ZFORMID, FORMPAYRET, SUMPAYRET)
                              values
                              (@ZFORMID, @FORMPAYRET, @SUMPAYRET)";
						foreach (var item in rep.ZFormPay.ZFormReturn)
						{
							cmd.Parameters.Clear();
							cmd.AddParamValue("ZFORMID", rep.DBId);
							cmd.AddParamValue("FORMPAYRET", item.FormPayRet);
							cmd.AddParamValue("SUMPAYRET", item.SumPayRet);
							cmd.ExecuteNonQuery();
						}
					}
				}
				if (rep.ZFormSumReal != null && rep.ZFormSumReal.ZFormTurnOver != null)
				{
					using (SQLiteCommand cmd = conn.CreateCommand())
					{
						cmd.CommandText = @"insert into ZFORM_ZTURNOVER
                              (ZFORMID, TURNOVERNAME, TURNOVERTOTAL)
                              values
                              (@ZFORMID, @TURNOVERNAME, @TURNOVERTOTAL)";
						foreach (var item in rep.ZFormSumReal.ZFormTurnOver)
						{
							cmd.Parameters.Clear();
							cmd.AddParamValue("ZFORMID", rep.DBId);
							cmd.AddParamValue("TURNOVERNAME", item.TurnOverName);
							cmd.AddParamValue("TURNOVERTOTAL", item.TurnOverTotal);
							cmd.ExecuteNonQuery();
						}
					}
				}
				if (rep.ZFormSumReal != null && rep.ZFormSumReal.ZFormTax != null)
				{
					using (SQLiteCommand cmd = conn.CreateCommand())
					{
						cmd.CommandText = @"insert into ZFORM_ZTAX
                              (ZFORMID, TAXNAME, TAXTOTAL)
                              values
                              (@ZFORMID, @TAXNAME, @TAXTOTAL)";
						foreach (var item in rep.ZFormSumReal.ZFormTax)
						{
							cmd.Parameters.Clear();
							cmd.AddParamValue("ZFORMID", rep.DBId);
							cmd.AddParamValue("TAXNAME", item.TaxName);
							cmd.AddParamValue("TAXTOTAL", item.TaxTotal);
							cmd.ExecuteNonQuery();
						}
					}
				}
				if (rep.ZFormSumRetunrn != null && rep.ZFormSumRetunrn.ZFormTurnOverRet != null)
				{
					using (SQLiteCommand cmd = conn.CreateCommand())
					{
						cmd.CommandText = @"insert into ZFORM_ZTURNOVERRET
                              (ZFORMID, TURNOVERNAMERET, TURNOVERTOTALRET)
                              values
                              (@ZFORMID, @TURNOVERNAMERET, @TURNOVERTOTALRET)";
						foreach (var item in rep.ZFormSumRetunrn.ZFormTurnOverRet)
						{
							cmd.Parameters.Clear();
							cmd.AddParamValue("ZFORMID", rep.DBId);
							cmd.AddParamValue("TURNOVERNAMERET", item.TurnOverNameRet);
							cmd.AddParamValue("TURNOVERTOTALRET", item.TurnOverTotalRet);
							cmd.ExecuteNonQuery();
						}
					}
				}
				if (rep.ZFormSumRetunrn != null && rep.ZFormSumRetunrn.ZFormTaxRet != null)
				{
					using (SQLiteCommand cmd = conn.CreateCommand())
					{
						cmd.CommandText = @"insert into ZFORM_ZTAXRET
                              (ZFORMID, TAXNAMERET, TAXTOTALRET)
                              values
                              (@ZFORMID, @TAXNAMERET, @TAXTOTALRET)";
						foreach (var item in rep.ZFormSumRetunrn.ZFormTaxRet)
						{
							cmd.Parameters.Clear();
							cmd.AddParamValue("ZFORMID", rep.DBId);
							cmd.AddParamValue("TAXNAMERET", item.TaxNameRet);
							cmd.AddParamValue("TAXTOTALRET", item.TaxTotalRet);
							cmd.ExecuteNonQuery();
						}
					}
				}
			}
			return rep;
		}

		/// <summary>
		/// Finds the Z-report by UID by reading its SHIFTID, then loads it through the shift-based
		/// overload. Returns null when no row matches or SHIFTID is NULL. The Int32 result converts
		/// implicitly to long, which selects GetZReport(long) rather than this Guid overload. That
		/// call opens its own second connection while this one is still open.
		/// </summary>
		public static DFSZReport GetZReport(Guid uid)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select SHIFTID
                         from ZFORM
                         where UID = @UID";
					cmd.AddParamValue("UID", uid);
					var res = cmd.ExecuteScalar();
					if (res == null || res == DBNull.Value)
					{
						return null;
					}
					return GetZReport(Convert.ToInt32(res));
				}
			}
		}

		/// <summary>
		/// Loads the Z-report of a shift, or returns null when ZFORM has none. If there are several
		/// rows, only the first one read is used. Unlike the sections AddZReport accepts, ZFormPay,
		/// ZFormSumReal and ZFormSumRetunrn are always created here, so the loops below can add to
		/// them without null checks. Each breakdown list stays null when its table has no rows.
		/// </summary>
		public static DFSZReport GetZReport(long shiftId)
		{
			DFSZReport ret = null;
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select ID, SHIFTID, VER, UID, TIN, INN, ORGNAME, POINTNAME, POINTADDR, ORDERDATE,
	                        ORDERNUM, ORDERTAXNUM, CASHDESKNUM, CASHREGISTERNUM, CASHIER, SUMREAL,
	                        SUMRET, TOTALSUMREAL, TAXSUMREAL, FEESUMREAL, TOTALSUMRET, TAXSUMRET,
	                        FEESUMRET, SERVICEINPUT, SERVICEOUTPUT, ORDERCOUNT, ORDEREXPCOUNT,
	                        ORDERLAST, REPORTZERO
                         from ZFORM
                         where SHIFTID = @SHIFTID";
					cmd.AddParamValue("SHIFTID", shiftId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						if (!rdr.Read())
						{
							return null;
						}
						ret = new DFSZReport
						{
							DBId = rdr.GetInt64("ID"),
							ShiftId = rdr.GetInt64("SHIFTID"),
							Ver = rdr.GetInt32("Ver"),
							Uid = rdr.GetGuid("UID"),
							Tin = rdr.GetString("TIN"),
							Inn = rdr.GetString("INN"),
							OrgName = rdr.GetString("ORGNAME"),
							PointName = rdr.GetString("POINTNAME"),
							PointAddr = rdr.GetString("POINTADDR"),
							OrderDate = rdr.GetDateTime("OrderDate"),
							OrderNum = rdr.GetInt64("ORDERNUM"),
							OrderTaxNum = rdr.GetInt64Null("ORDERTAXNUM"),
							CashDeskNum = rdr.GetInt64("CASHDESKNUM"),
							CashRegisterNum = rdr.GetInt64Null("CASHREGISTERNUM"),
							Cashier = rdr.GetString("CASHIER"),
							ZFormPay = new DFSZReportPay
							{
								SumReal = rdr.GetDecimalNull("SUMREAL"),
								SumRet = rdr.GetDecimalNull("SUMRET")
							},
							ZFormSumReal = new DFSZSumreal
							{
								TotalSumReal = rdr.GetDecimal("TOTALSUMREAL"),
								TaxSumReal = rdr.GetDecimal("TAXSUMREAL"),
								FeeSumReal = rdr.GetDecimal("FEESUMREAL")
							},
							ZFormSumRetunrn = new DFSZSumreturn
							{
								TotalSumRet = rdr.GetDecimal("TOTALSUMRET"),
								TaxSumRet = rdr.GetDecimal("TAXSUMRET"),
								FeeSumRet = rdr.GetDecimal("FEESUMRET")
							},
							ServiceInput = rdr.GetDecimal("SERVICEINPUT"),
							ServiceOutput = rdr.GetDecimal("SERVICEOUTPUT"),
							OrderCount = rdr.GetInt32("ORDERCOUNT"),
							OrderExpCount = rdr.GetInt32("ORDEREXPCOUNT"),
							OrderLast = rdr.GetInt32("ORDERLAST"),
							ReportZero = rdr.GetInt32("REPORTZERO")
						};
					}
				}
				// Each child table is read with its own command on the same connection, filtered
				// by the ZFORM key. There is no ORDER BY, so list order is whatever SQLite
				// returns.
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select FORMPAYREAL, SUMPAYREAL    
                          from ZFORM_ZREALIZ 
                          where ZFORMID = @ZFORMID";
					cmd.AddParamValue("ZFORMID", ret.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (ret.ZFormPay.ZFormRealiz == null)
							{
								ret.ZFormPay.ZFormRealiz = new List<DFSZRealiz>();
							}
							ret.ZFormPay.ZFormRealiz.Add(new DFSZRealiz
							{
								FormPayReal = rdr.GetString("FORMPAYREAL"),
								SumPayReal = rdr.GetDecimalNull("SUMPAYREAL")
							});
						}
					}
				}
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select FORMPAYRET, SUMPAYRET    
                          from ZFORM_ZRET 
                          where ZFORMID = @ZFORMID";
					cmd.AddParamValue("ZFORMID", ret.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (ret.ZFormPay.ZFormReturn == null)
							{
								ret.ZFormPay.ZFormReturn = new List<DFSZRet>();
							}
							ret.ZFormPay.ZFormReturn.Add(new DFSZRet
							{
								FormPayRet = rdr.GetString("FORMPAYRET"),
								SumPayRet = rdr.GetDecimalNull("SUMPAYRET")
							});
						}
					}
				}
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select TURNOVERNAME, TURNOVERTOTAL    
                          from ZFORM_ZTURNOVER 
                          where ZFORMID = @ZFORMID";
					cmd.AddParamValue("ZFORMID", ret.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (ret.ZFormSumReal.ZFormTurnOver == null)
							{
								ret.ZFormSumReal.ZFormTurnOver = new List<DFSZTurnover>();
							}
							ret.ZFormSumReal.ZFormTurnOver.Add(new DFSZTurnover
							{
								TurnOverName = rdr.GetString("TURNOVERNAME"),
								TurnOverTotal = rdr.GetDecimalNull("TURNOVERTOTAL")
							});
						}
					}
				}
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select TAXNAME, TAXTOTAL    
                          from ZFORM_ZTAX 
                          where ZFORMID = @ZFORMID";
					cmd.AddParamValue("ZFORMID", ret.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (ret.ZFormSumReal.ZFormTax == null)
							{
								ret.ZFormSumReal.ZFormTax = new List<DFSZTax>();
							}
							ret.ZFormSumReal.ZFormTax.Add(new DFSZTax
							{
								TaxName = rdr.GetString("TAXNAME"),
								TaxTotal = rdr.GetDecimalNull("TAXTOTAL")
							});
						}
					}
				}
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select TURNOVERNAMERET, TURNOVERTOTALRET    
                          from ZFORM_ZTURNOVERRET 
                          where ZFORMID = @ZFORMID";
					cmd.AddParamValue("ZFORMID", ret.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (ret.ZFormSumRetunrn.ZFormTurnOverRet == null)
							{
								ret.ZFormSumRetunrn.ZFormTurnOverRet = new List<DFSZTurnoverret>();
							}
							ret.ZFormSumRetunrn.ZFormTurnOverRet.Add(new DFSZTurnoverret
							{
								TurnOverNameRet = rdr.GetString("TURNOVERNAMERET"),
								TurnOverTotalRet = rdr.GetDecimalNull("TURNOVERTOTALRET")
							});
						}
					}
				}
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select TAXNAMERET, TAXTOTALRET    
                          from ZFORM_ZTAXRET 
                          where ZFORMID = @ZFORMID";
					cmd.AddParamValue("ZFORMID", ret.DBId);
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (ret.ZFormSumRetunrn.ZFormTaxRet == null)
							{
								ret.ZFormSumRetunrn.ZFormTaxRet = new List<DFSZTaxret>();
							}
							ret.ZFormSumRetunrn.ZFormTaxRet.Add(new DFSZTaxret
							{
								TaxNameRet = rdr.GetString("TAXNAMERET"),
								TaxTotalRet = rdr.GetDecimalNull("TAXTOTALRET")
							});
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Recomputes a Z-report for a shift from its stored checks. It overwrites the report's UID
		/// with a new GUID, its date with the local time, and its counters and all three sections.
		/// Fields such as Tin, Inn, the names and the register numbers keep whatever the caller
		/// set. Four aggregate queries run in turn: payments by form, tax and excise turnover,
		/// totals per document type, and counts per document type.
		/// </summary>
		public static DFSZReport FillZReport(long shiftId, DFSZReport report)
		{
			report.Uid = Guid.NewGuid();
			report.OrderDate = DateTime.Now;
			report.ServiceInput = 0m;
			report.ServiceOutput = 0m;
			report.OrderCount = 0;
			report.OrderExpCount = 0;
			report.OrderLast = 0;
			// New empty sections drop the totals of any earlier fill, since the later steps add to
			// whatever values they find.
			report.ZFormPay = new DFSZReportPay();
			report.ZFormSumReal = new DFSZSumreal();
			report.ZFormSumRetunrn = new DFSZSumreturn();
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					// The parameter is bound once, before any command text is set, and is never
					// cleared. All four queries below reuse it.
					cmd.AddParamValue<long>("SHIFTID", shiftId);
					// Each row is one pair of document type and payment form with its summed
					// payment. For example, two sale checks paying 30 and 20 in the same form give
					// one row of 50.
					cmd.CommandText = @"select C.DOCTYPE, P.PAYMENTFORM, SUM(P.TOTALSUM) TOTALSUM
                          from CHECKHEAD C
                          inner join CHECKPAY P on P.CHECKID = C.ID
                          where C.SHIFTID = @SHIFTID
                          group by DOCTYPE, PAYMENTFORM";
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							DFSCheckDocType headDocType = (DFSCheckDocType)rdr.GetInt32("DOCTYPE");
							string payForm = rdr.GetString("PAYMENTFORM");
							decimal? totalsum = rdr.GetDecimalNull("TOTALSUM");
							// SQLite's SUM gives NULL only when every summed value is NULL, and
							// such rows are skipped. Only Sale and FiscalReturn rows are used;
							// other document types are ignored by this query.
							if (totalsum != null)
							{
								if (headDocType == DFSCheckDocType.Sale)
								{
									if (report.ZFormPay.ZFormRealiz == null)
									{
										report.ZFormPay.ZFormRealiz = new List<DFSZRealiz>();
									}
									// SumReal adds across payment forms. With forms paying 50 and
									// 25, it becomes 75, while ZFormRealiz gets one entry for each
									// form.
									report.ZFormPay.SumReal = (report.ZFormPay.SumReal ?? 0m) + totalsum.Value;
									DFSZRealiz real = new DFSZRealiz
									{
										FormPayReal = payForm
									};
									// A probe holding only the form is looked up with IndexOf,
									// which uses the default equality of DFSZRealiz. A found entry
									// has its sum increased. Otherwise the probe itself is added
									// and then receives the sum.
									int idx = report.ZFormPay.ZFormRealiz.IndexOf(real);
									if (idx < 0)
									{
										report.ZFormPay.ZFormRealiz.Add(real);
									}
									else
									{
										real = report.ZFormPay.ZFormRealiz[idx];
									}
									real.SumPayReal = (real.SumPayReal ?? 0m) + totalsum.Value;
								}
								else if (headDocType == DFSCheckDocType.FiscalReturn)
								{
									if (report.ZFormPay.ZFormReturn == null)
									{
										report.ZFormPay.ZFormReturn = new List<DFSZRet>();
									}
									// Returns mirror the sale branch, adding into SumRet and
									// ZFormReturn.
									report.ZFormPay.SumRet = (report.ZFormPay.SumRet ?? 0m) + totalsum.Value;
									DFSZRet ret = new DFSZRet
									{
										FormPayRet = payForm
									};
									int idx = report.ZFormPay.ZFormReturn.IndexOf(ret);
									if (idx < 0)
									{
										report.ZFormPay.ZFormReturn.Add(ret);
									}
									else
									{
										ret = report.ZFormPay.ZFormReturn[idx];
									}
									ret.SumPayRet = (ret.SumPayRet ?? 0m) + totalsum.Value;
								}
							}
						}
					}
					//оборотка
					cmd.CommandText = @"select 0 ISEXCISE, C.DOCTYPE, T.TAXCODE, T.TAXPRC, 
                          SUM(C.TOTALSUM) TOTALSUM, SUM(T.TAXSUM) TAXSUM
                          from CHECKHEAD C
                          inner join CHECKTAX T on T.CHECKID = C.ID
                          where C.SHIFTID = @SHIFTID
                          group by 1, 2, 3
                          union all
                          select 1 ISEXCISE, C.DOCTYPE, E.EXCISECODE TAXCODE, E.EXCISEPRC TAXPRC,
                          SUM(C.TOTALSUM) TOTALSUM, SUM(E.EXCISESUM) TAXSUM
                          from CHECKHEAD C
                          inner join CHECKEXCISE E on E.CHECKID = C.ID
                          where C.SHIFTID = @SHIFTID
                          group by 1, 2, 3 ";
					// The query above yields tax rows (ISEXCISE 0, from CHECKTAX) and excise rows
					// (ISEXCISE 1, from CHECKEXCISE), grouped by flag, document type and code.
					// TOTALSUM adds the head total of every check that has that code, so a sale
					// check of 120 carrying tax code A counts 120 toward the turnover for A.
					// TAXPRC is not in the grouping, so SQLite takes it from one row of the group.
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							DFSCheckDocType headDocType = (DFSCheckDocType)rdr.GetInt32("DOCTYPE");
							string taxItemCode = rdr.GetString("TAXCODE");
							decimal? taxItemPrc = rdr.GetDecimalNull("TAXPRC");
							decimal? taxItemSum = rdr.GetDecimalNull("TAXSUM");
							decimal? taxItemTotalSum = rdr.GetDecimalNull("TOTALSUM");
							// A row counts only when it has some sum and a percentage. A missing
							// sum or total is then treated as 0.
							if (taxItemSum != null || taxItemTotalSum != null)
							{
								if (taxItemPrc != null)
								{
									taxItemSum = taxItemSum ?? 0m;
									taxItemTotalSum = taxItemTotalSum ?? 0m;
									string taxName;
									if (headDocType == DFSCheckDocType.Sale)
									{
										if (report.ZFormSumReal.ZFormTurnOver == null)
										{
											report.ZFormSumReal.ZFormTurnOver = new List<DFSZTurnover>();
										}
										if (report.ZFormSumReal.ZFormTax == null)
										{
											report.ZFormSumReal.ZFormTax = new List<DFSZTax>();
										}
										// A tax row gets a name built from the code and the
										// percentage in invariant culture; code A with a
										// percentage of 20 gives "ПДВ A=20%". Its sum adds to
										// TaxSumReal. An excise row is named from the code alone,
										// and its sum adds to FeeSumReal.
										if (rdr.GetInt32("ISEXCISE") == 0)
										{
											taxName = "ПДВ " + taxItemCode + "=" + taxItemPrc.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%";
											report.ZFormSumReal.TaxSumReal = report.ZFormSumReal.TaxSumReal + taxItemSum.Value;
										}
										else
										{
											taxName = "Збір " + taxItemCode;
											report.ZFormSumReal.FeeSumReal = report.ZFormSumReal.FeeSumReal + taxItemSum.Value;
										}
										// Turnover is named from the code alone, with no tax or
										// excise mark. A tax row and an excise row that share a
										// code therefore look up the same turnover name.
										DFSZTurnover turnOver = new DFSZTurnover
										{
											TurnOverName = "Обіг " + taxItemCode
										};
										int idx = report.ZFormSumReal.ZFormTurnOver.IndexOf(turnOver);
										if (idx < 0)
										{
											report.ZFormSumReal.ZFormTurnOver.Add(turnOver);
										}
										else
										{
											turnOver = report.ZFormSumReal.ZFormTurnOver[idx];
										}
										turnOver.TurnOverTotal = (turnOver.TurnOverTotal ?? 0m) + taxItemTotalSum.Value;
										DFSZTax tax = new DFSZTax
										{
											TaxName = taxName
										};
										idx = report.ZFormSumReal.ZFormTax.IndexOf(tax);
										if (idx < 0)
										{
											report.ZFormSumReal.ZFormTax.Add(tax);
										}
										else
										{
											tax = report.ZFormSumReal.ZFormTax[idx];
										}
										// taxItemSum was defaulted to 0 above, so the nullable
										// addition here never yields null.
										tax.TaxTotal = (tax.TaxTotal ?? 0m) + taxItemSum;
									}
									else if (headDocType == DFSCheckDocType.FiscalReturn)
									{
										// The return branch repeats the sale logic, adding into
										// the return section's lists and its TaxSumRet and
										// FeeSumRet.
										if (report.ZFormSumRetunrn.ZFormTurnOverRet == null)
										{
											report.ZFormSumRetunrn.ZFormTurnOverRet = new List<DFSZTurnoverret>();
										}
										if (report.ZFormSumRetunrn.ZFormTaxRet == null)
										{
											report.ZFormSumRetunrn.ZFormTaxRet = new List<DFSZTaxret>();
										}
										if (rdr.GetInt32("ISEXCISE") == 0)
										{
											taxName = "ПДВ " + taxItemCode + "=" + taxItemPrc.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%";
											report.ZFormSumRetunrn.TaxSumRet = report.ZFormSumRetunrn.TaxSumRet + taxItemSum.Value;
										}
										else
										{
											taxName = "Збір " + taxItemCode;
											report.ZFormSumRetunrn.FeeSumRet = report.ZFormSumRetunrn.FeeSumRet + taxItemSum.Value;
										}
										DFSZTurnoverret turnOver = new DFSZTurnoverret
										{
											TurnOverNameRet = "Обіг " + taxItemCode
										};
										int idx = report.ZFormSumRetunrn.ZFormTurnOverRet.IndexOf(turnOver);
										if (idx < 0)
										{
											report.ZFormSumRetunrn.ZFormTurnOverRet.Add(turnOver);
										}
										else
										{
											turnOver = report.ZFormSumRetunrn.ZFormTurnOverRet[idx];
										}
										turnOver.TurnOverTotalRet = (turnOver.TurnOverTotalRet ?? 0m) + taxItemTotalSum.Value;
										DFSZTaxret tax = new DFSZTaxret
										{
											TaxNameRet = taxName
										};
										idx = report.ZFormSumRetunrn.ZFormTaxRet.IndexOf(tax);
										if (idx < 0)
										{
											report.ZFormSumRetunrn.ZFormTaxRet.Add(tax);
										}
										else
										{
											tax = report.ZFormSumRetunrn.ZFormTaxRet[idx];
										}
										tax.TaxTotalRet = (tax.TaxTotalRet ?? 0m) + taxItemSum;
									}
								}
							}
						}
					}

					// This query totals the check heads per document type without joins.
					// TotalSumReal and TotalSumRet therefore count each check once, while the
					// turnover above counts a check once for each code it carries.
					cmd.CommandText = @"select C.DOCTYPE, SUM(C.TOTALSUM) TOTALSUM
                          from CHECKHEAD C
                          where C.SHIFTID = @SHIFTID
                          group by 1";
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							DFSCheckDocType headDocType = (DFSCheckDocType)rdr.GetInt32("DOCTYPE");
							decimal? totalsum = rdr.GetDecimalNull("TOTALSUM");
							if (totalsum != null)
							{
								if (headDocType == DFSCheckDocType.Sale)
								{
									report.ZFormSumReal.TotalSumReal = report.ZFormSumReal.TotalSumReal + totalsum.Value;
								}
								else if (headDocType == DFSCheckDocType.FiscalReturn)
								{
									report.ZFormSumRetunrn.TotalSumRet = report.ZFormSumRetunrn.TotalSumRet + totalsum.Value;
								}
							}
						}
					}
					// Takes counts and the last order number per document type. OpenShift rows are
					// left out entirely. InFunds and OutFunds totals go to ServiceInput and
					// ServiceOutput, and FiscalReturn counts also add to OrderExpCount. Every
					// counted type, including the service ones, adds to OrderCount. For example, 5
					// sales, 2 returns and 1 InFunds give OrderCount 8 and OrderExpCount 2.
					cmd.CommandText = @"select DOCTYPE, SUM(TOTALSUM) TOTALSUM, count(*) ORDERCOUNT,
                                MAX(ORDERNUM) ORDERNUM
                          from CHECKHEAD
                          where SHIFTID = @SHIFTID
                          group by DOCTYPE";
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							DFSCheckDocType headDocType = (DFSCheckDocType)rdr.GetInt32("DOCTYPE");
							decimal? totalsum = rdr.GetDecimalNull("TOTALSUM");
							if (headDocType != DFSCheckDocType.OpenShift)
							{
								if (headDocType == DFSCheckDocType.InFunds)
								{
									report.ServiceInput = (report.ServiceInput ?? 0m) + (totalsum ?? 0m);
								}
								else if (headDocType == DFSCheckDocType.OutFunds)
								{
									report.ServiceOutput = (report.ServiceOutput ?? 0m) + (totalsum ?? 0m);
								}
								else if (headDocType == DFSCheckDocType.FiscalReturn)
								{
									report.OrderExpCount += rdr.GetInt32("ORDERCOUNT");
								}
								report.OrderCount += rdr.GetInt32("ORDERCOUNT");
								// OrderLast ends as the highest ORDERNUM across all counted types.
								// The MAX value is read as Int32.
								int ordernum = rdr.GetInt32("ORDERNUM");
								if (report.OrderLast < ordernum)
								{
									report.OrderLast = ordernum;
								}
							}
						}
					}
				}
			}
			return report;
		}

		/// <summary>
		/// Returns goods ordered by CODE. With a null or empty filter, every row comes back.
		/// </summary>
		public static IEnumerable<DBGoodsItem> GetGoods(string filter = null)
		{
			var ret = new List<DBGoodsItem>();
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					// The text is built in pieces, so the WHERE clause and its two parameters are
					// added only when filtering.
					var txt = new StringBuilder();
					txt.AppendLine(@"select ID, CODE, UKTZED, GOODSNAME, UNITCODE, UNITNAME,
	                        PRICE, TAXCODE, TAXPRC, EXCISECODE, EXCISEPRC
                          from GOODS");
					if (!string.IsNullOrEmpty(filter))
					{
						txt.AppendLine("where CODEU like @CODEU or GOODSNAMEU like @GOODSNAMEU");
						// The filter is uppercased and matched against CODEU and GOODSNAMEU, the
						// uppercase copies that AddGoods and UpdGoods store. The code pattern has
						// only a trailing %, so the filter must start the code; the name pattern
						// has % on both sides, so it can appear anywhere. For example, "ab" finds
						// code "AB12" and name "Cable".
						cmd.AddParamValue("CODEU", filter.ToUpper() + "%");
						cmd.AddParamValue("GOODSNAMEU", "%" + filter.ToUpper() + "%");
					}
					txt.AppendLine("order by CODE");
					cmd.CommandText = txt.ToString();
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							ret.Add(new DBGoodsItem
							{
								DBId = rdr.GetInt32("ID"),
								Code = rdr.GetString("CODE"),
								Uktzed = rdr.GetString("UKTZED"),
								Name = rdr.GetString("GOODSNAME"),
								UnitCode = rdr.GetString("UNITCODE"),
								UnitName = rdr.GetString("UNITNAME"),
								Price = rdr.GetDecimalNull("PRICE"),
								TaxCode = rdr.GetString("TAXCODE"),
								TaxPrc = rdr.GetDecimalNull("TAXPRC"),
								ExciseCode = rdr.GetString("EXCISECODE"),
								ExcisePrc = rdr.GetDecimalNull("EXCISEPRC")
							});
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Inserts a goods row, stores its new key in item.DBId and returns the same object. A null
		/// code or name becomes an empty string in the uppercase columns, so those columns never
		/// hold NULL.
		/// </summary>
		public static DBGoodsItem AddGoods(DBGoodsItem item)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"insert into GOODS
                            (CODE, CODEU, UKTZED, GOODSNAME, GOODSNAMEU, 
                            UNITCODE, UNITNAME, PRICE, TAXCODE, TAXPRC,
	                        EXCISECODE, EXCISEPRC)
                          values
                            (@CODE, @CODEU, @UKTZED, @GOODSNAME, @GOODSNAMEU,
                            @UNITCODE, @UNITNAME, @PRICE, @TAXCODE, @TAXPRC,
	                        @EXCISECODE, @EXCISEPRC);
                            select last_insert_rowid();";
					cmd.AddParamValue("CODE", item.Code);
					cmd.AddParamValue("CODEU", (item.Code ?? string.Empty).ToUpper());
					cmd.AddParamValue("UKTZED", item.Uktzed);
					cmd.AddParamValue("GOODSNAME", item.Name);
					cmd.AddParamValue("GOODSNAMEU", (item.Name ?? string.Empty).ToUpper());
					cmd.AddParamValue("UNITCODE", item.UnitCode);
					cmd.AddParamValue("UNITNAME", item.UnitName);
					cmd.AddParamValue("PRICE", item.Price);
					cmd.AddParamValue("TAXCODE", item.TaxCode);
					cmd.AddParamValue("TAXPRC", item.TaxPrc);
					cmd.AddParamValue("EXCISECODE", item.ExciseCode);
					cmd.AddParamValue("EXCISEPRC", item.ExcisePrc);
					item.DBId = Convert.ToInt32(cmd.ExecuteScalar());
				}
			}
			return item;
		}

		/// <summary>
		/// Rewrites every column of the row whose ID equals item.DBId and recomputes the uppercase
		/// copies, so the search columns follow the new code and name. An unknown ID matches no row
		/// and nothing changes.
		/// </summary>
		public static void UpdGoods(DBGoodsItem item)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"update GOODS set
                            CODE = @CODE, CODEU = @CODEU, UKTZED = @UKTZED,
                            GOODSNAME = @GOODSNAME, GOODSNAMEU = @GOODSNAMEU,
                            UNITCODE = @UNITCODE, UNITNAME = @UNITNAME, PRICE = @PRICE,
                            TAXCODE = @TAXCODE, TAXPRC = @TAXPRC,
                            EXCISECODE = @EXCISECODE, EXCISEPRC = @EXCISEPRC
                          where ID = @ID";
					cmd.AddParamValue("CODE", item.Code);
					cmd.AddParamValue("CODEU", (item.Code ?? string.Empty).ToUpper());
					cmd.AddParamValue("UKTZED", item.Uktzed);
					cmd.AddParamValue("GOODSNAME", item.Name);
					cmd.AddParamValue("GOODSNAMEU", (item.Name ?? string.Empty).ToUpper());
					cmd.AddParamValue("UNITCODE", item.UnitCode);
					cmd.AddParamValue("UNITNAME", item.UnitName);
					cmd.AddParamValue("PRICE", item.Price);
					cmd.AddParamValue("TAXCODE", item.TaxCode);
					cmd.AddParamValue("TAXPRC", item.TaxPrc);
					cmd.AddParamValue("EXCISECODE", item.ExciseCode);
					cmd.AddParamValue("EXCISEPRC", item.ExcisePrc);
					cmd.AddParamValue("ID", item.DBId);
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Deletes the goods row with that ID, and an unknown ID deletes nothing. Stored checks are
		/// unaffected, because CHECKBODY rows keep their own copies of code, name and price.
		/// </summary>
		public static void DelGoods(int dbId)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"delete from GOODS where ID = @ID";
					cmd.AddParamValue("ID", dbId);
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Reports whether any goods row has exactly this CODE. Unlike GetGoods, it compares the
		/// stored CODE rather than the uppercase copy and uses no wildcards. A null code matches no
		/// row, since = with NULL is never true in SQL.
		/// </summary>
		public static bool HasGoodsByCode(string code)
		{
			using (SQLiteConnection conn = DBConnect.Open())
			{
				using (SQLiteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = @"select code from GOODS where code = @code";
					cmd.AddParamValue("code", code);
					var res = cmd.ExecuteScalar();
					if (res != null && res != DBNull.Value)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
