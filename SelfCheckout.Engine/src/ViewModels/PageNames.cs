/*
 * Names of the input pages reached through INavigationService.NavigateTo.
 */
namespace SelfCheckout.Engine.ViewModels
{
    public static class PageNames
    {
        public const string IntInput = "IntInput";
        public const string YesNoInput = "YesNoInput";
    }
}
