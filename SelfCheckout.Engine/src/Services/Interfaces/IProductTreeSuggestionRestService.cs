/*
 * Sends a SuggestionRequest and returns the SuggestionResponse synchronously.
 */
using SelfCheckout.Engine.ProductTrees;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IProductTreeSuggestionRestService
    {
        SuggestionResponse RequestSuggestions(SuggestionRequest suggestionRequest);
    }
}
