/*
 * Handles a product picked in the tree by settling its quantity and then feeding its PLU into the
 * sale as an EAN scan event. It asks the cash register whether the article needs a quantity,
 * combines that with the product's own flag, and prompts only when a quantity is needed and none
 * was already set through the multiple-articles service. A cancelled prompt or a quantity below
 * one stops processing and returns false; otherwise the quantity is stored and the barcode event
 * is published.
 */
using Caliburn.Micro;
using CashRegister.Entities;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using System;
using System.Threading.Tasks;
using SelfCheckout.Base.Interfaces.Entities;

namespace SelfCheckout.Engine.ProductTrees
{
    public class ProductTreeItemHandler : IProductTreeItemHandler
    {
        private readonly IAddMultipleArticlesService _addMultipleArticlesService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IModalDialogService _dialogService;
        private readonly IProductTreeQuantitySelector _productTreeQuantitySelector;
        private readonly LorleRelRegisterService _cashRegisterService;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ProductTreeItemHandler));

        public ProductTreeItemHandler(IAddMultipleArticlesService addMultipleArticlesService, IEventAggregator eventAggregator, IModalDialogService dialogService, IProductTreeQuantitySelector productTreeQuantitySelector, LorleRelRegisterService cashRegisterService)
        {
            _addMultipleArticlesService = addMultipleArticlesService;
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            _productTreeQuantitySelector = productTreeQuantitySelector;
            _cashRegisterService = cashRegisterService;
        }

        public async Task<bool> ProcessItemAsync(Product product)
        {
            Logger.InfoFormat("Processing selected product: {0}", product);
            bool isQuantityRequired = false;
            try
            {
                // A missing article or any error while reading it leaves the register flag false,
                // so only the product's own flag decides.
                GetItemResult getItemResult = _cashRegisterService.GetItemDetails(product.Plu);
                isQuantityRequired = getItemResult?.Article != null && getItemResult.Article.ScoQuantityRequired;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Error while reading [ScoQuantityRequired]: {0}", ex);
            }
            
            // A quantity already set for the next article is kept, and no prompt is shown.
            if ((product.QuantityRequired || isQuantityRequired)  && !_addMultipleArticlesService.IsCustomQuantitySet())
            {
                int? quantity;
                try
                {
                    quantity = await _productTreeQuantitySelector.ProvideQuantity(product);
                }
                catch (TaskCanceledException)
                {
                    Logger.InfoFormat("Processing aborted: User Cancel");
                    return false;
                }
                // An empty answer counts as 1: entering nothing adds one item, while entering 0
                // shows the invalid-amount message and returns false.
                int resultQuantity = quantity ?? 1;

                if (resultQuantity <= 0)
                {
                    Logger.InfoFormat("Processing aborted: invalid quantity entered: {0}", resultQuantity);
                    await ShowInvalidAmountMessage();
                    return false;
                }
                _addMultipleArticlesService.SetQuantity(new Quantity(resultQuantity));
            }

            // Published asynchronously on the UI thread, so a true result means the scan was
            // queued, not that the article was already added.
            _eventAggregator.BeginPublishOnUIThread(new BarcodeEnteredEvent(new Barcode(product.Plu, PluInputMode.EANScan)));

            return true;
        }

        private Task ShowInvalidAmountMessage()
        {
            return _dialogService.ShowInformation(MessageText.Resource("label.incorrectAmountEntered"), Recipient.CashRegister);
        }
    }
}
