/*
 * Provides no product suggestions. GetSuggestions returns a new empty list on each call, and
 * subscribers join a subject on which nothing in this class ever publishes.
 */
using System.Collections.Generic;
using System.Reactive.Subjects;
using SelfCheckout.Engine.ProductTrees;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
    public class EmptyProductTreeSuggestionService
        : IProductTreeSuggestionService
    {
        private readonly Subject<IList<SuggestedProduct>> suggestionStream =
            new Subject<IList<SuggestedProduct>>();

        public IList<SuggestedProduct> GetSuggestions()
        {
            // A fresh list each time, so a caller that adds to it affects no other caller.
            return new List<SuggestedProduct>();
        }

        #region observable

        public System.IDisposable Subscribe(System.IObserver<IList<SuggestedProduct>> observer)
        {
            return suggestionStream.Subscribe(observer);
        }

        #endregion
    }
}
