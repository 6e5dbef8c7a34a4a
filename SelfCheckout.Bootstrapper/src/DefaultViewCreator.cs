/*
 * Acts as the fallback creator: it accepts every request and passes the view model, placeholder
 * and context unchanged to the locator function given to its constructor.
 */
using System;
using System.Windows;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Bootstrapper
{
    /// <summary>
    /// Creates any view with the locator it was given (Caliburn's own).
    /// </summary>
    public class DefaultViewCreator : IViewCreator
    {
        private readonly Func<object, DependencyObject, object, UIElement> locateForModel;

        public DefaultViewCreator(Func<object, DependencyObject, object, UIElement> locateForModel)
        {
            this.locateForModel = locateForModel;
        }

        /// <summary>
        /// Because this always returns true, any creator registered after this one in a composite
        /// lookup is never reached.
        /// </summary>
        public bool CanCreate(object viewModel, DependencyObject placeholder, object context)
        {
            return true;
        }

        public UIElement Create(object viewModel, DependencyObject placeholder, object context)
        {
            return this.locateForModel(viewModel, placeholder, context);
        }
    }
}
