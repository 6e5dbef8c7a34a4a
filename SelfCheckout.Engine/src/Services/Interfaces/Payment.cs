/*
 * Describes a payment by type, name and short name, and compares payments by value; the copy
 * constructor takes over the three values of another payment.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Tools;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public class Payment
	{
		public PaymentType Type { get; }

		public string Name { get; }

		public string ShortName { get; }

		public Payment(PaymentType type, string name, string shortName)
		{
			Type = type;
			Name = name;
			ShortName = shortName;
		}

		public Payment(Payment source) : this(source.Type, source.Name, source.ShortName)
		{
		}

		/// <summary>
		/// Two payments are equal when type, name and short name all match exactly, and a null name
		/// differs from an empty one: Name null against "" gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as Payment;
			if (other == null) { return false; }

			if (!Type.Equals(other.Type)) { return false; }

			if (string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(other.Name)) { return false; }
			if (!string.Equals(Name, other.Name)) { return false; }

			if (string.IsNullOrEmpty(ShortName) && !string.IsNullOrEmpty(other.ShortName)) { return false; }
			if (!string.Equals(ShortName, other.ShortName)) { return false; }

			return true;
		}

		public override int GetHashCode()
		{
			return this.GetHashCodeOnProperties();
		}
	}
}
