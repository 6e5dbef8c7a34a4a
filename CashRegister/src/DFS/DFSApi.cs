/*
 * Wraps the tax-service calls the register makes and keeps the number for the next document.
 * CmdObjects and CmdCashRegisterState send commands through PostCmd, show any failure in a message
 * box and return null. OpenShift, CloseShift, SendCheck and SendZReport post documents through
 * PostXml and parse the reply into a DFSTicket. They advance the counter only when the ticket
 * carries no error, and after a failure they show a message and rethrow. The counter starts at 0,
 * so it needs SetNextCheckNum before CloseShift relies on it.
 */
using System;
using CashRegister.UI;
using CashRegister.Core;

namespace CashRegister.DFS
{
	static class DFSApi
	{
		/// <summary>
		/// Number for the next document; it stays 0 until SetNextCheckNum is called.
		/// </summary>
		static long _CurCheckNum;

		/// <summary>
		/// Returns the stored number without advancing it.
		/// </summary>
		public static long GetNextCheckNum()
		{
			return _CurCheckNum;
		}

		public static void SetNextCheckNum(long num)
		{
			_CurCheckNum = num;
		}
		public static void IncNextCheckNum()
		{
			_CurCheckNum++;
		}
		public static TaxObjectItem[] CmdObjects()
		{
			try
			{
				CmdObjectsResp rcv;
				using (var w = new CWebClient())
				{
					w.PostCmd(new CmdObjectsReq(), out rcv);
				}
				// A 204 reply leaves rcv null, so null means either an empty reply or a failure.
				return rcv?.TaxObjects;
			}
			catch (Exception ex)
			{
				FormBase.MessageBoxShow("Помилка запиту доступних господарських одиниць: " + ex.Message);
			}
		
			return null;
		}
		public static CmdCashRegisterStateResp CmdCashRegisterState(long numFiscal)
		{
			try
			{
				CmdCashRegisterStateResp rcv;
				using (var w = new CWebClient())
				{
					w.PostCmd(new CmdCashRegisterStateReq {NumFiscal = numFiscal}, out rcv);
				}
				return rcv;
			}
			catch (Exception ex)
			{
				FormBase.MessageBoxShow("Помилка запиту стану РРО: " + ex.Message);
			}

			return null;
		}
		/// <summary>
		/// Uses the given number, not the counter, and calls SendCheck with showError false so only
		/// the shift-opening message is shown.
		/// </summary>
		public static Tuple<DFSTicket, DFSCheck> OpenShift(long checkNum)
		{
			DFSTicket rcvTicket;
			var doc = new DFSCheck(DFSCheckDocType.OpenShift,
				UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO);
			doc.OrderNum = checkNum;
			doc.Uid = Guid.NewGuid();
			doc.OrderDate = DateTime.Now;
			try
			{
				rcvTicket = SendCheck(doc, false);
			}
			catch (Exception ex)
			{
				FormBase.MessageBoxShow("Помилка відкриття зміни: " + ex.Message);
				throw;
			}

			return new Tuple<DFSTicket, DFSCheck>(rcvTicket, doc);
		}

		public static Tuple<DFSTicket, DFSCheck> CloseShift()
		{
			DFSTicket rcvTicket;
			var doc = new DFSCheck(DFSCheckDocType.CloseShift,
				UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem,CurrentRegister.RRO);
			// Takes its number from the counter; an error-free ticket then advances it, e.g. 41
			// becomes 42.
			doc.OrderNum = GetNextCheckNum();
			doc.Uid = Guid.NewGuid();
			doc.OrderDate = DateTime.Now;
			try
			{
				rcvTicket = SendCheck(doc, false);
			}
			catch (Exception ex)
			{
				FormBase.MessageBoxShow("Помилка закриття зміни: " + ex.Message);
				throw;
			}

			return new Tuple<DFSTicket, DFSCheck>(rcvTicket, doc);
		}

		public static DFSTicket SendZReport(DFSZReport rep)
		{
			var rcvTicket = new DFSTicket();
			var sendBytes = rep.WriteByteArray();
			try
			{
				byte[] rcvBytes;
				using (var w = new CWebClient())
				{
					w.PostXml(sendBytes, out rcvBytes);
				}

				// ReadBytes receives whatever PostXml returned, which is null after a 204.
				rcvTicket.ReadBytes(rcvBytes);
				// The counter moves only on an error-free ticket, so a rejected report leaves the
				// same number for the next attempt.
				if (!rcvTicket.IsError)
				{
					IncNextCheckNum();
				}	
			}
			catch (Exception ex)
			{
				FormBase.MessageBoxShow("Помилка реєстрації z-звіта: " + ex.Message);
				throw;
			}

			return rcvTicket;
		}

		public static DFSTicket SendCheck(DFSCheck check, bool showError = true)
		{
			var rcvTicket = new DFSTicket();
			var sendBytes = check.WriteByteArray();
			try
			{
				byte[] rcvBytes;
				using (var w = new CWebClient())
				{
					w.PostXml(sendBytes, out rcvBytes);
				}

				rcvTicket.ReadBytes(rcvBytes);
				if (!rcvTicket.IsError)
				{
					IncNextCheckNum();
				}
			}
			catch (Exception ex)
			{
				// With showError false the caller shows its own message, so the user sees one
				// message instead of two.
				if (showError)
				{
					FormBase.MessageBoxShow("Помилка реєстрації чека: " + ex.Message);
				}

				throw;
			}
			return rcvTicket;
		}
	}
}
