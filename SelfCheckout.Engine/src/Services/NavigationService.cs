/*
 * Keeps the app's screens in a Caliburn conductor with one active item, and the Items collection
 * serves as the navigation stack. NavigateTo activates a screen on the dispatcher, and the string
 * overload first resolves it from IoC by key. Clear deactivates and closes every item. Stack
 * changes are logged at debug level and exposed through StackChanged, and screen creation and
 * activation times are logged.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using log4net;
using Caliburn.Micro;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Views;

namespace SelfCheckout.Engine.Services
{
    public class NavigationService : Conductor<IScreen>.Collection.OneActive, INavigationService
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(NavigationService));

        public NavigationService()
        {
            // Subscribed in the constructor so every stack change from then on is logged.
            Items.CollectionChanged += LogNavigationStackChange;
        }

        public void NavigateTo(IScreen screen)
        {
            // Taken before the dispatcher hop, so the logged span includes the time spent waiting
            // for the dispatcher.
            var activationStartTime = DateTime.Now;

            Log.DebugFormat("Navigating from {0} to {1}", GetCurrentItemTypeTag(), screen.GetType());

            DispatcherExecute.EnsureOnDispatcher(() =>
            {
                // In a OneActive conductor, ActivateItem adds the screen to Items if it is missing
                // and deactivates the previous screen without closing it, so earlier screens stay
                // on the stack.
                ActivateItem(screen);
                TimeSpan activationSpan = DateTime.Now - activationStartTime;
                Log.Debug($"EFFICIENCY-TEST: on dispatcher activated screen {screen.DisplayName} after {activationSpan.TotalSeconds} seconds [{activationSpan.TotalMilliseconds} milliseconds]");
            });
        }

        public IScreen NavigateTo(string namedScreen)
        {
            DateTime creationStartTime = DateTime.Now;
            Log.Debug($"EFFICIENCY-TEST: creating screen {namedScreen}");
            // Resolves by registration key, so the name must match a registered key such as "Idle"
            // or "Receipt".
            var screen = IoC.Get<Screen>(namedScreen);
            TimeSpan creationSpan = DateTime.Now - creationStartTime;
            Log.Debug($"EFFICIENCY-TEST: created screen {namedScreen} after {creationSpan.TotalSeconds} seconds [{creationSpan.TotalMilliseconds} milliseconds]");
            NavigateTo(screen);
            return screen;
        }

        public void Clear()
        {
            Log.DebugFormat("Clearing navigation stack; Current screen: {0}", GetCurrentItemTypeTag());

            DispatcherExecute.EnsureOnDispatcher(() =>
            {
                // Iterates a copy because closing an item removes it from Items during the loop.
                foreach (var item in new List<IScreen>(Items))
                {
                    DeactivateItem(item, true);
                }
            });

            if (!Items.Any())
            {
                Items.Clear();
            }
        }

        /// <summary>
        /// The cast works because Items derives from Collection&lt;T&gt;, which implements
        /// IReadOnlyList; the caller gets the live collection, not a snapshot.
        /// </summary>
        public IReadOnlyList<IScreen> Stack => (IReadOnlyList<IScreen>) Items;

        public bool Contains(IScreen screen)
        {
            return new List<IScreen>(Items).Contains(screen);
        }

        public event NotifyCollectionChangedEventHandler StackChanged
        {
            // Handlers attach directly to Items.CollectionChanged.
            add { Items.CollectionChanged += value; }
            remove { Items.CollectionChanged -= value; }
        }

        public IScreen CurrentItem => ActiveItem;

        private string GetCurrentItemTypeTag()
        {
            return GetTypeName(CurrentItem);
        }

        private void LogNavigationStackChange(object sender, NotifyCollectionChangedEventArgs args)
        {
            // The Items property notification below is raised only when debug logging is on.
            if (!Log.IsDebugEnabled)
            {
                return;
            }

            Log.DebugFormat("Navigation stack changed: [{0}]", GetCollectionItemTypeNames(Items));
            NotifyOfPropertyChange("Items");
        }

        /// <summary>
        /// Joins the item type names with ", ": [A, B] gives "A, B", one item gives "A" and an
        /// empty list gives "".
        /// </summary>
        private static string GetCollectionItemTypeNames(IList<IScreen> list)
        {
            if (list.Count <= 0)
            {
                return "";
            }

            if (list.Count == 1)
            {
                return GetTypeName(list[0]);
            }

            var sb = new StringBuilder();
            foreach (var screen in list)
            {
                sb.Append(GetTypeName(screen));
                sb.Append(", ");
            }
            sb.Length -= 2; // remove last ", "

            return sb.ToString();
        }

        private static string GetTypeName(object item) => item != null ? item.GetType().Name : "<null>";
    }
}
