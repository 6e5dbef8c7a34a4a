/*
 * Age range with lower and upper long bounds, plus a flag for ignored verification.
 */
namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class VerifiedCustomerAgeReceiptInfoDto
    {
        public long AgeAtLeast { get; set; }
        public long AgeAtMost { get; set; }
        public bool AgeVerificationIgnored { get; set; }
    }
}
