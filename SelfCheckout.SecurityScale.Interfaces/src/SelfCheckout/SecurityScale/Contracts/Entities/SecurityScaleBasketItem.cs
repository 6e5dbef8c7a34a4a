namespace SelfCheckout.SecurityScale.Contracts.Entities
{
    public class SecurityScaleBasketItem
    {
        public SecurityScaleBasketItem(string plu, Core.Types.Decimal3 quantity, int securityWeight)
        {
            Plu = plu;
            Quantity = quantity;
            SecurityWeight = securityWeight;
        }

        // Artikelcode waarvoor het gewicht wordt gecontroleerd
        public string Plu { get; }

        // Hoeveelheid artikel, mag decimalen bevatten
        public Core.Types.Decimal3 Quantity { get; }

        // Het securitygewicht van het artikel
        public int SecurityWeight { get; }
    }
}
