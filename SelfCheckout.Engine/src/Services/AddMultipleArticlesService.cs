/*
 * Keeps the quantity to use for the next article, with a flag that tells a chosen value apart from
 * the default of one. SetQuantity stores a value and sets the flag, and ResetQuantity puts back
 * one and clears it. The object holds no lock.
 */
using log4net;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.Engine.Services.Interfaces;
using Decimal3 = Core.Types.Decimal3;

namespace SelfCheckout.Engine.Services
{
    public class AddMultipleArticlesService : IAddMultipleArticlesService
    {
        private Quantity quantity;
        private bool customQuantitySet;
        private readonly ILog logger = LogManager.GetLogger(typeof(AddMultipleArticlesService));

        public AddMultipleArticlesService()
        {
            ResetQuantity();
        }

        public Quantity GetQuantityOfArticle()
        {
            return quantity;
        }

        public bool IsCustomQuantitySet()
        {
            return customQuantitySet;
        }

        public void SetQuantity(Quantity newQuantity)
        {
            logger.Debug("Setting quantity: " + newQuantity);
            quantity = newQuantity;
            customQuantitySet = true;
        }

        public void ResetQuantity()
        {
            // Called from the constructor as well, so a new instance starts at one with the flag
            // cleared.
            quantity = new Quantity(Decimal3.One);
            customQuantitySet = false;
        }
    }
}
