/*
 * Immutable set of four strings naming a cash register's version, number, shop and server host,
 * with value equality so that two identities can be compared field by field.
 */
namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// Which cash register the lane works with, as its getInfo tells.
    /// </summary>
    public class CashRegisterIdentity
    {
        public string CashRegisterVersion { get; }

        public string CashRegisterNumber { get; }

        public string ShopNumber { get; }

        public string CashRegisterServerHost { get; }

        public CashRegisterIdentity(string cashRegisterVersion, string cashRegisterNumber, string shopNumber, string cashRegisterServerHost)
        {
            CashRegisterVersion = cashRegisterVersion;
            CashRegisterNumber = cashRegisterNumber;
            ShopNumber = shopNumber;
            CashRegisterServerHost = cashRegisterServerHost;
        }

        public override bool Equals(object obj)
        {
            var other = obj as CashRegisterIdentity;
            if (other == null) { return false; }

            // All four strings must match exactly, ordinal and case-sensitive; two nulls in the
            // same field count as equal.
            return CashRegisterVersion == other.CashRegisterVersion && CashRegisterNumber == other.CashRegisterNumber
                   && ShopNumber == other.ShopNumber && CashRegisterServerHost == other.CashRegisterServerHost;
        }

        /// <summary>
        /// Uses only number and shop, both part of Equals, so equal identities hash alike. A null
        /// is hashed as the empty string, so a null and an empty ShopNumber give the same hash even
        /// though Equals tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return (CashRegisterNumber ?? string.Empty).GetHashCode() ^ (ShopNumber ?? string.Empty).GetHashCode();
        }
    }
}
