/*
 * Immutable identity of a cash register: register number, shop number, server host and a fixed
 * cash native payment. Value equality compares all four.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Tools;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public class CashRegisterIdentity
	{
		///<summary>
		///	Cash register number
		///</summary>
		public string CashRegisterNumber { get; }

		/// <summary>
		/// Shop number
		/// </summary>
		public string ShopNumber { get; }

		/// <summary>
		/// Identity native payment
		/// </summary>
		public Payment NativePayment { get; }

		/// <summary>
		/// Cash register server host name
		/// </summary>
		public string CashRegisterServerHost { get; }

		public CashRegisterIdentity(
			string cashRegisterNumber,
			string shopNumber,
			string cashRegisterServerHost)
		{
			CashRegisterNumber = cashRegisterNumber;
			ShopNumber = shopNumber;
			CashRegisterServerHost = cashRegisterServerHost;
			// Every instance builds a new Payment with the same values. Equals compares it with
			// the static object.Equals, so the outcome follows Payment's own equality.
			NativePayment = new Payment(PaymentType.Code.Cash, "Gotówka", "PLN");
		}

		public override bool Equals(object obj)
		{
			var other = obj as CashRegisterIdentity;
			if (other == null) { return false; }

			// Null and empty count as the same, so null compared with an empty string is equal.
			// Non-empty values compare ordinally and case-sensitively. Shop number and host follow
			// the same rule below.
			if (string.IsNullOrEmpty(CashRegisterNumber))
			{
				if (!string.IsNullOrEmpty(other.CashRegisterNumber)) { return false; }
			}
			else
			{
				if (!CashRegisterNumber.Equals(other.CashRegisterNumber)) { return false; }
			}

			if (string.IsNullOrEmpty(ShopNumber))
			{
				if (!string.IsNullOrEmpty(other.ShopNumber)) { return false; }
			}
			else
			{
				if (!ShopNumber.Equals(other.ShopNumber)) { return false; }
			}

			if (!Equals(NativePayment, other.NativePayment)) { return false; }

			if (string.IsNullOrEmpty(CashRegisterServerHost))
			{
				if (!string.IsNullOrEmpty(other.CashRegisterServerHost)) { return false; }
			}
			else
			{
				if (!CashRegisterServerHost.Equals(other.CashRegisterServerHost)) { return false; }
			}

			return true;
		}

		public override int GetHashCode()
		{
			// Delegates to a property-based hashing helper.
			return this.GetHashCodeOnProperties();
		}
	}
}
