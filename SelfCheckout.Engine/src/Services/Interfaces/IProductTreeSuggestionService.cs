/*
 * Gives the suggested products on demand and also pushes suggestion lists to observers.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.Engine.ProductTrees;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IProductTreeSuggestionService : IObservable<IList<SuggestedProduct>>
    {
        IList<SuggestedProduct> GetSuggestions();
    }
}
