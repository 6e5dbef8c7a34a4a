/*
 * A Caliburn.Micro screen whose TaskCompletionSource lets callers await the typed input result.
 */
using System.Threading.Tasks;
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels.Interfaces
{
	public interface IInputResult<T> : IScreen 
	{
		TaskCompletionSource<T> TaskCompletionSource { get; }
		string Message { get; set; }
	    string LocalizationKey { get; set; }
	}
}
