/*
 * Turns customer selections in the product tree into register actions. Picking a product may
 * prompt for a quantity, depending on the product's flag, the register's article data and whether
 * a custom quantity is already set. The product's PLU is then published as if it had been scanned.
 * Picking a group link resolves to a group of the default tree, falling back to its root.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using log4net;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.ProductTree.Entities;
using SelfCheckout.Engine.ProductTree.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using System;
using System.Linq;

namespace SelfCheckout.Engine.ProductTree
{
    public class ProductTreeItemHandler : IProductTreeItemHandler
    {
        private readonly IAddMultipleArticlesService _addMultipleArticlesService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IModalDialogService _dialogService;
        private readonly Interfaces.IProductTree _productTree;
        private readonly IProductTreeQuantitySelector _productTreeQuantitySelector;
        private readonly LorleRelRegisterService _cashRegisterService;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ProductTreeItemHandler));

        public ProductTreeItemHandler(IAddMultipleArticlesService addMultipleArticlesService, IEventAggregator eventAggregator, IModalDialogService dialogService, IProductTreeRepository productTreeRepository, IProductTreeQuantitySelector productTreeQuantitySelector, LorleRelRegisterService cashRegisterService)
        {
            _addMultipleArticlesService = addMultipleArticlesService;
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            // The default tree is fetched once here, so this handler keeps the tree it got at
            // construction.
            _productTree = productTreeRepository.GetDefaultProductTree();
            _productTreeQuantitySelector = productTreeQuantitySelector;
            _cashRegisterService = cashRegisterService;
        }

        /// <summary>
        /// Process item / product tree item selection
        /// </summary>
        /// <param name="product">Product tree item</param>
        /// <returns>True if product is added, false otherwise</returns>
        public async Task<bool> ProcessItemAsync(ProductTreeItem product)
        {
            Logger.InfoFormat("Processing selected product: {0}", product);

            bool scoQuantityRequired = false;
            try
            {
                // A failing register lookup is only logged, and the product's own QuantityRequired
                // flag then decides alone.
                var getItemResult = _cashRegisterService.GetItemDetails(product.Plu);
                scoQuantityRequired = getItemResult?.ArticleDto != null && getItemResult.ArticleDto.ScoQuantityRequired;
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Error while reading [ScoQuantityRequired]: {0}", e);
            }

            // If the product quantity is required, but the user did not say yes when asked if they wanted more than one
            if ((product.QuantityRequired || scoQuantityRequired) && !_addMultipleArticlesService.IsCustomQuantitySet())
            {
                // The prompt is skipped when a custom quantity was already set, so that quantity
                // is used.
                int? quantity = null;
                try
                {
                    // The selector does not catch cancellation, so a user cancel surfaces here as
                    // TaskCanceledException and aborts without adding anything.
                    quantity = await _productTreeQuantitySelector.ProvideQuantity(product);
                }
                catch (TaskCanceledException)
                {
                    Logger.InfoFormat("Processing aborted: User Cancel");
                    return false;
                }

                // A null answer counts as one item; zero or a negative number shows an error
                // dialog and returns false.
                var tempQuantity = quantity ?? 1;
                if (tempQuantity <= 0)
                {
                    Logger.InfoFormat("Processing aborted: invalid quantity entered: {0}", tempQuantity);
                    await ShowInvalidAmountMessage();
                    return false;
                }

                _addMultipleArticlesService.SetQuantity(tempQuantity);
            }

            // The article is added by whatever handles this event on the UI thread, so true means
            // the event was queued, not that the article is already on the receipt.
            _eventAggregator.BeginPublishOnUIThread(new BarcodeEnteredEvent(product.Plu,
                PluInputMode.ProductTree));
            return true;
        }

        /// <summary>
        /// Process group link / product tree group link selection
        /// </summary>
        /// <param name="link">Link</param>
        /// <returns>Product tree group</returns>
        public ProductTreeGroup ProcessGroupLink(ProductTreeGroupLink link)
        {
            var result = _productTree.Root;

            // An empty link or an id found in no group returns the root.
            if (!string.IsNullOrEmpty(link?.Group) && _productTree?.AllGroups?.Any(x => x?.Id == link?.Group) == true)
            {
                // AllGroups is sorted by name, so if two groups share an id, the one whose name
                // sorts first is returned.
                result = _productTree?.AllGroups?.First(x => x?.Id == link?.Group);
            }

            return result;
        }

        /// <summary>
        /// Returns root product tree group set
        /// </summary>
        /// <returns>Product tree group set as root</returns>
        public ProductTreeGroup GetRoot()
        {
            return _productTree?.Root;
        }

        private Task ShowInvalidAmountMessage()
        {
            return _dialogService.ShowInformation(Services.Interfaces.MessageText.Resource("label.incorrectAmountEntered"), Recipient.Sco);
        }
    }
}
