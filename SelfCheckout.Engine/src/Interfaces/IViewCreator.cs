/*
 * Builds a WPF element for a view model; CanCreate tells whether Create applies to the given
 * placeholder and context.
 */
using System.Windows;

namespace SelfCheckout.Engine.Interfaces
{
    public interface IViewCreator
    {
        bool CanCreate(object viewModel, DependencyObject placeholder, object context);

        UIElement Create(object viewModel, DependencyObject placeholder, object context);
    }
}
