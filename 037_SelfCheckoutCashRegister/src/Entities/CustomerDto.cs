namespace SelfCheckout.CashRegister.Entities
{
    public class CustomerDto
    {
        public string FiscalNumber { get; set; }

        public override bool Equals(object obj)
        {
            var c = obj as CustomerDto;
            if (c == null) return false;
            if (string.IsNullOrEmpty(FiscalNumber) && !string.IsNullOrEmpty(c.FiscalNumber)) return false;
            if (FiscalNumber != null && !FiscalNumber.Equals(c.FiscalNumber)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            return FiscalNumber?.GetHashCode() ?? 0;
        }
    }
}
