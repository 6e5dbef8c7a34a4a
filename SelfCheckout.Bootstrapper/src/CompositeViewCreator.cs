/*
 * Keeps view creators in registration order and hands each request to the first creator whose
 * CanCreate accepts the view model, placeholder and context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Bootstrapper
{
    /// <summary>
    /// Builds a view with the first registered creator that can create it.
    /// </summary>
    public class CompositeViewCreator : IViewCreatorRegistrator
    {
        private readonly List<IViewCreator> viewCreators = new List<IViewCreator>();

        public void Register(IViewCreator viewCreator)
        {
            this.viewCreators.Add(viewCreator);
        }

        public UIElement Create(object viewModel, DependencyObject placeholder, object context)
        {
            // First throws InvalidOperationException when no creator accepts the request.
            // Registering a creator that accepts everything, such as DefaultViewCreator, last
            // avoids that error.
            return this.viewCreators.First(c => c.CanCreate(viewModel, placeholder, context)).Create(viewModel, placeholder, context);
        }
    }
}
