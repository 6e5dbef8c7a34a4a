/*
 * Hosts the product tree screen. It creates the tree and suggestions child view models, each with
 * the item handler wrapped in a CloseHostOnProductTreeItemProcessingDecorator that is given this
 * host, and activates and deactivates them together with itself. Tabs are read once, at
 * construction, from the ProductTree/ProductTreeTabs configuration node; each tab points at a
 * product group and carries its labels by language. Selecting a tab moves the tree view to that
 * tab's group on a background task. The suggestions child is activated only when the suggestions
 * setting is enabled, and that setting is read again on deactivation and by AreSuggestionsEnabled.
 * Search and SearchByCode leave this screen for text search or manual code entry.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Configuration;
using Core.Types;
using Newtonsoft.Json;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.ProductTrees;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels.CustomerCommands;
using SelfCheckout.Engine.ViewModels.Tools;

#endregion

namespace SelfCheckout.Engine.ViewModels
{
    [NavigationTarget("ProductTree")]
    public class ProductTreeHostViewModel : Conductor<Screen>.Collection.OneActive, IProductTreeHostViewModel
    {
        /// <summary>
        /// Pairs a product group with labels keyed either by a language name or by the literal key
        /// "label".
        /// </summary>
        public sealed class ProductTreeTab
        {
            private readonly IDictionary<string, string> translations;

            public ProductTreeTab([NotNull] ProductGroup link, IDictionary<string, string> label)
            {
                Link = link;
                this.translations = label;
            }

            public override string ToString()
            {
                return Name;
            }

            public ProductGroup Link { get; }

            /// <summary>
            /// A "label" entry wins, which holds the raw text of a configured label that did not
            /// parse as a JSON list. Next comes an entry whose key equals the current culture's
            /// name, and otherwise the placeholder "[TAB NAME]". Example: with only a "de-DE"
            /// entry, the name shows under de-DE and "[TAB NAME]" shows under en-US.
            /// </summary>
            public string Name
            {
                get
                {
                    if (translations != null)
                    {
                        if (translations.ContainsKey("label"))
                        {
                            return translations["label"];
                        }

                        var lang = TranslationSource.Instance.CurrentCulture.Name;
                        if (translations.ContainsKey(lang))
                        {
                            return translations[lang];
                        }
                    }

                    return "[TAB NAME]";
                }
            }
        }

        private readonly Func<IProductTreeItem, ProductTreeSearchViewModel> productTreeSearchViewModelFactory;
        [NotNull] private readonly IProductTreeItem productTree;
        private readonly ICustomerAuditoryInformation auditoryInformation;
        private readonly INavigationService navigationService;
        private readonly ManualCodeEntryCustomerCommand manualCodeEntryCustomerCommand;
        private ProductTreeTab productTreeTab;

        public ProductTreeHostViewModel([NotNull] Func<IProductTreeItem, IProductTreeItemHandler, ProductTreeViewModel> productTreeViewModelFactory,
            [NotNull] Func<IProductTreeItem, IProductTreeItemHandler, ProductTreeSuggestionsViewModel> productTreeSuggestionsViewModelFactory,
            [NotNull] Func<IProductTreeItem, ProductTreeSearchViewModel> productTreeSearchViewModelFactory,
            [NotNull] IProductTreeItem productTree, [NotNull] IProductTreeItemHandler itemHandler, ICustomerAuditoryInformation auditoryInformation,
            INavigationService navigationService,
            ManualCodeEntryCustomerCommand manualCodeEntryCustomerCommand)
        {
            // Each child gets its own decorator instance around the same handler.
            ProductTreeViewModel = productTreeViewModelFactory(productTree, new CloseHostOnProductTreeItemProcessingDecorator(itemHandler, this));
            ProductTreeSuggestionsViewModel = productTreeSuggestionsViewModelFactory(productTree,
                new CloseHostOnProductTreeItemProcessingDecorator(itemHandler, this));
            this.productTreeSearchViewModelFactory = productTreeSearchViewModelFactory;
            this.productTree = productTree;
            this.auditoryInformation = auditoryInformation;
            this.navigationService = navigationService;
            this.manualCodeEntryCustomerCommand = manualCodeEntryCustomerCommand;
            // Must run after productTree is assigned, because PrepareTabs looks up the groups in
            // it.
            ProductTreeTabs = PrepareTabs();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // OnInitialize runs once per screen, so the SelectProduct voice message is started on
            // first display only and not on each activation.
            VoiceMessageHelper.PlayAndStopOnDeactivate(this.auditoryInformation, this, AuditoryInformationType.SelectProduct);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            ActivateItem(this.ProductTreeViewModel);
            if (Singleton<ApplicationConfiguration>.Instance.ProductTree.Suggestions.Enabled)
            {
                ActivateItem(this.ProductTreeSuggestionsViewModel);
            }
        }

        protected override void OnDeactivate(bool close)
        {
            DeactivateItem(this.ProductTreeViewModel, close);
            if (Singleton<ApplicationConfiguration>.Instance.ProductTree.Suggestions.Enabled)
            {
                DeactivateItem(this.ProductTreeSuggestionsViewModel, close);
            }

            base.OnDeactivate(close);
        }

        [CanBeNull]
        public ProductTreeViewModel ProductTreeViewModel { get; }

        [NotNull]
        public ProductTreeSuggestionsViewModel ProductTreeSuggestionsViewModel { get; }

        /// <summary>
        /// Runs the selection on a pool thread; it does nothing when ProductTreeViewModel is null.
        /// </summary>
        public async Task SelectProductTreeItem(IProductTreeItem item)
        {
            await Task.Run(() =>
            {
                ProductTreeViewModel?.SelectItem(item);
            });
        }

        /// <summary>
        /// Only child nodes named "Item" are read, and an empty list is returned when the
        /// configuration node is absent or has no children. A label is given either as one child
        /// node per language or as a single string. That string is tried as a JSON list of objects
        /// with "lang" and "text" keys, for example [{"lang":"en","text":"Fruit"}]. Languages that
        /// FindMatchingLang does not recognise are dropped. A tab is added only when TreeGroupId
        /// equals a group's Id; without that node linkId stays empty and the item is skipped unless
        /// some group has an empty Id.
        /// </summary>
        private IReadOnlyList<ProductTreeTab> PrepareTabs()
        {
            var tabs = new List<ProductTreeTab>();
            if (Config.Root.HasNode("ProductTree") && Config.Root["ProductTree"].HasNode("ProductTreeTabs") &&
                Config.Root["ProductTree"]["ProductTreeTabs"].HasChildren)
            {
                foreach (var item in Config.Root["ProductTree"]["ProductTreeTabs"].Children)
                {
                    if (item.Name == "Item")
                    {
                        var linkId = string.Empty;
                        if (item.HasNode("TreeGroupId"))
                        {
                            linkId = item["TreeGroupId"]?.GetString();
                        }

                        var translations = new Dictionary<string, string>();
                        if (item.HasNode("Label"))
                        {
                            //Translations appended as nodes
                            if (item["Label"].HasChildren)
                            {
                                foreach (var translation in item["Label"].Children)
                                {
                                    var lang = TranslationSource.Instance.FindMatchingLang(translation.Name);
                                    if (lang != null)
                                    {
                                        // A later child that maps to the same language overwrites
                                        // the earlier one.
                                        translations[lang.Name] = translation.GetString().Trim();
                                    }
                                }
                            }
                            else
                            {
                                var txt = item["Label"]?.GetString().Trim();
                                //Fairly naive validation for JSON
                                try
                                {
                                    // A plain string such as "Fruit" makes the deserializer throw,
                                    // and the catch stores it under "label". A JSON null also ends
                                    // up in the catch, because the foreach throws on a null list.
                                    var label = JsonConvert.DeserializeObject<IList<IDictionary<string, string>>>(txt);
                                    foreach (var translation in label)
                                    {
                                        if (translation != null && translation.ContainsKey("lang") && translation.ContainsKey("text"))
                                        {
                                            var lang = TranslationSource.Instance.FindMatchingLang(translation["lang"]);
                                            if (lang != null)
                                            {
                                                translations[lang.Name] = translation["text"];
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                    translations.Add("label", txt);
                                }
                            }
                        }

                        // When several groups share the Id, the first one returned by GetAllGroups
                        // is used.
                        var link = productTree.GetAllGroups().FirstOrDefault(g => g.Id == linkId);
                        if (link != null)
                        {
                            tabs.Add(new ProductTreeTab(link, translations));
                        }
                    }
                }
            }

            return tabs;
        }

        [UsedImplicitly]
        public IReadOnlyList<ProductTreeTab> ProductTreeTabs { get; }

        [UsedImplicitly]
        public ProductTreeTab SelectedTreeTab
        {
            get
            {
                return productTreeTab;
            }

            // There is no equality check, so setting the same tab selects its group again. The
            // value must be non-null because Link is read at once. The selection task is not
            // awaited, so the change notification can fire before the tree view has moved.
            set
            {
                productTreeTab = value;
                SelectProductTreeItem(productTreeTab.Link);
                NotifyOfPropertyChange(nameof(SelectedTreeTab));
            }
        }

        [UsedImplicitly]
        public bool AreSuggestionsEnabled
        {
            get
            {
                return Singleton<ApplicationConfiguration>.Instance.ProductTree.Suggestions.Enabled;
            }
        }

        /// <summary>
        /// Navigates to a new search screen built over the same tree, then closes this host.
        /// </summary>
        public void Search()
        {
            navigationService.NavigateTo(productTreeSearchViewModelFactory(this.productTree));
            this.TryClose();
        }

        /// <summary>
        /// Runs manual code entry with a null parameter, then closes this host.
        /// </summary>
        public void SearchByCode()
        {
            manualCodeEntryCustomerCommand.Execute(null);
            this.TryClose();
        }
    }
}
