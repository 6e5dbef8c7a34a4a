/*
 * Caliburn screen with no state or behaviour beyond Screen's own.
 */
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels
{
    public class BlankViewModel : Screen
    {
        public BlankViewModel()
        {

        }
    }
}
