/*
 * Stack-based navigation over Caliburn.Micro screens: navigate by instance or by name, read the
 * current screen and the read-only stack, clear it, and watch StackChanged.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Caliburn.Micro;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface INavigationService
    {
        void NavigateTo(IScreen screen);

        IScreen NavigateTo(string namedScreen);

        IScreen CurrentItem { get; }

        void Clear();

        bool Contains(IScreen screen);

        IReadOnlyList<IScreen> Stack { get; }

        event NotifyCollectionChangedEventHandler StackChanged;
    }
}
