/*
 * Common base type for selection header view-models, giving them property-change notification.
 */
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels
{
    /// <seealso cref="Caliburn.Micro.PropertyChangedBase" />
    public abstract class SelectionHeaderViewModel : PropertyChangedBase
    {
        protected SelectionHeaderViewModel()
        {
            
        }
    }
}
