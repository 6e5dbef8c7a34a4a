/*
 * Holds a quantity for adding articles that can be set, read, checked for being custom, and reset.
 */
using SelfCheckout.Base.Interfaces.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IAddMultipleArticlesService
    {
        Quantity GetQuantityOfArticle();

        bool IsCustomQuantitySet();

        void SetQuantity(Quantity quantity);

        void ResetQuantity();
    }
}
