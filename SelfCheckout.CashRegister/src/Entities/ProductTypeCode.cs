/*
 * Numbers product types with explicit codes 1 to 22 and implicit codes after them. There is no
 * member for 0, so default(ProductTypeCode) matches no name.
 */
namespace SelfCheckout.CashRegister.Entities
{
    public enum ProductTypeCode
    {
        Package = 1,
        Bundle = 2,
        UnusedProductType_Replacement = 3,
        Normal = 4,
        UnusedProductType_Special = 5,
        Press = 6,
        Service = 7,
        BundleWithElements = 8,
        Grouping = 9,
        Commission = 10,
        Prepaid = 11,
        UnknownPrepaid = 12,
        UnusedProductType_Carrier = 13,
        UnusedProductType_Expenditure = 14,
        Composite = 15,
        Starter = 16,
        Fuel = 17,
        GiftCard = 18,
        Insurance = 19,
        EftPaymentCommission = 20,
        FinancialTransaction = 21,
        FinancialTransactionCommission = 22,
        /// <summary>
        /// Food through Jewellery take 23 to 27 implicitly, so inserting a member above Food shifts
        /// their numbers.
        /// </summary>
        Food,
        Liquid,
        Weight,
        Flowers,
        Jewellery
    }
}
