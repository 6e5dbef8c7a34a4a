/*
 * Checks that the language screen offers the two languages given to the resource manager, and that
 * choosing pl switches the shared TranslationSource to Polish text and completes the screen's task
 * with "pl".
 */
using System.Globalization;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.ViewModels;
using Xunit;

namespace SelfCheckout.Engine.Tests
{
    [Collection("cash register")]
    public class LanguageTests
    {
        [Fact]
        public void TheCustomerSwitchesTheInterfaceLanguage()
        {
            var resources = new ResManager();
            resources.AddString("Pay", "button.pay", new CultureInfo("en-US"));
            resources.AddString("Zapłać", "button.pay", new CultureInfo("pl-PL"));
            // TranslationSource is static, so this replaces the resources that the engine flow
            // tests set. The shared collection keeps these classes from running at the same time.
            TranslationSource.ResManager = resources;
            TranslationSource.Instance.CurrentCulture = new CultureInfo("en-US");

            var screen = new ChangeLanguageViewModel();
            Assert.Equal(2, screen.Languages.Count);
            screen.ChangeLanguage("pl");

            Assert.Equal("Zapłać", TranslationSource.Instance["button.pay"]);
            Assert.Equal("pl", screen.TaskCompletionSource.Task.Result);
        }
    }
}
