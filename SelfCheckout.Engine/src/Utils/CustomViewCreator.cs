/*
 * View creator that claims any view model of type TViewModel and returns a TCustomView taken from
 * the service locator; the placeholder and context are ignored.
 */
using System.Windows;
using Core.Types;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services;

namespace SelfCheckout.Engine.Utils
{
	public class CustomViewCreator<TViewModel, TCustomView> : IViewCreator
	{
		public bool CanCreate(object viewModel, DependencyObject placeholder, object context)
		{
			return viewModel is TViewModel;
		}

		public UIElement Create(object viewModel, DependencyObject placeholder, object context)
		{
			return (UIElement)Singleton<ServiceLocator>.Instance.Get(typeof(TCustomView));
		}
	}
}
