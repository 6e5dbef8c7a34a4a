/*
 * Mutable holder of a customer's fiscal number, name and address, whose equality and hash rest on
 * the fiscal number alone.
 */
namespace SelfCheckout.CashRegister.Entities
{
    public class CustomerDto
    {
        public string FiscalNumber { get; set; }

        // The fields that CustomerForm edits, under the names it looks them up by.
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// Name and address fields are ignored. Two customers with the same fiscal number are equal
        /// however their other fields differ, and two with different non-empty fiscal numbers never
        /// are.
        /// </summary>
        public override bool Equals(object obj)
        {
            var c = obj as CustomerDto;
            if (c == null) return false;
            if (string.IsNullOrEmpty(FiscalNumber) && !string.IsNullOrEmpty(c.FiscalNumber)) return false;
            if (FiscalNumber != null && !FiscalNumber.Equals(c.FiscalNumber)) return false;

            return true;
        }

        /// <summary>
        /// Hashes the fiscal number alone, the field Equals compares; a null number hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return FiscalNumber?.GetHashCode() ?? 0;
        }
    }
}
