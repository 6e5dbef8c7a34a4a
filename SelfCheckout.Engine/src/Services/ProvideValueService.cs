/*
 * Collects values from the customer by navigating to an input page and awaiting that page's
 * TaskCompletionSource task. Integer input repeats until an acceptable value arrives or the page
 * is cancelled, which yields null. A quantity comes from the first provider that offers one, and
 * otherwise from integer input. Yes/no input hands back the page's task directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Core.Resources;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.CashRegister.Messages;

namespace SelfCheckout.Engine.Services
{
    public class ProvideValueService : IProvideValueService
    {
		private readonly INavigationService navigationService;
		private readonly IModalDialogService dialogService;
		private readonly IEnumerable<IQuantityProvider> quantityProviders;

		public ProvideValueService(INavigationService navigationService, 
			IModalDialogService dialogService,
			IEnumerable<IQuantityProvider> quantityProviders)
		{
			this.navigationService = navigationService;
			this.dialogService = dialogService;
			this.quantityProviders = quantityProviders;
		}

		public async Task<int?> GetInt(string message, InputValueType valueType, object context = null, 
			int? initialValue = null, int maxValue = int.MaxValue)
		{
			var initialTextValue = initialValue?.ToString(CultureInfo.InvariantCulture);

			if (maxValue < 0)
			{
				maxValue = int.MaxValue;
			}

			// The digit count caps the input length, for example 500 gives 3 and int.MaxValue
			// gives 10; the negative check above keeps a minus sign out of this count.
			var maxLength = maxValue.ToString(CultureInfo.InvariantCulture).Length;

			// Each pass navigates again and resets the page to the original initial text.
			while (true)
			{
				if (!(navigationService.NavigateTo(PageNames.IntInput) is IntInputViewModel page))
				{
					throw new NullReferenceException(nameof(IntInputViewModel));
				}

				page.Message = message;
				page.ValueType = valueType;
				page.Context = context;
				page.TextValue = initialTextValue;
				page.MaxTextLength = maxLength;
				page.MaxValue = maxValue;

				var task = page.TaskCompletionSource.Task;

				int value;

				try
				{
					value = await task;
				}
				catch (Exception)
				{
					// A faulted page task re-prompts, a cancelled one returns null, and any other
					// exception is rethrown.
					if (task.IsFaulted)
					{
						continue;
					}

					if (task.IsCanceled)
					{
						return null;
					}

					throw;
				}

				if (task.IsCanceled)
				{
					return null;
				}

				// The length cap alone can't enforce the limit: with maxValue 500, 999 fits in 3
				// characters, so the customer sees a notice and is asked again.
				if (value > maxValue)
				{
					await dialogService.ShowInformation(MessageText.Resource("label.incorrectAmountEntered"), Recipient.Customer);
					continue;
				}

				return value;
			}
		}

	    public virtual Task<int?> GetQuantity(Article article)
	    {
		    foreach (var quantityProvider in quantityProviders)
		    {
			    // Providers are tried in enumeration order, and the first one that reports true
			    // decides the result without prompting.
			    if (quantityProvider.ProvideQuantity(article, out var result))
			    {
					return result;
			    }
		    }

		    return GetInt("label.enterAmount", InputValueType.QuantityWithoutDecimalPart);
	    }

	    public Task<bool> GetBool(string message)
		{
			var page = navigationService.NavigateTo(PageNames.YesNoInput) as IInputScreen<bool>;

			if (page == null)
			{
				throw new Exception($"Target view {PageNames.YesNoInput} must implement IInputResult<bool>");
			}

			page.Message = message;

			// The task is not awaited here, so the caller receives the page's answer when the page
			// completes it.
			return page.TaskCompletionSource.Task;
		}
    }
}
