/*
 * A Binding that reads translated strings one-way from TranslationSource.Instance, turning a name
 * into the indexer path [name].
 */
using System.Windows;
using System.Windows.Data;

namespace SelfCheckout.Engine.Localization
{
    public class LocExtension : Binding
    {
        public LocExtension()
        {
            Init();
        }

        public LocExtension(string name) : base("[" + name + "]")
        {
            Init();
        }

        public new PropertyPath Path
        {
            get { return base.Path; }
            set
            {
                if (value != null)
                {
                    // Wraps any assigned path in brackets, so Path=Total binds to [Total]; the
                    // PropertyPath passed in is changed in place.
                    value.Path = "[" + value.Path + "]";
                }

                base.Path = value;
            }
        }

        private void Init()
        {
            Mode = BindingMode.OneWay;
            Source = TranslationSource.Instance;
        }
    }
}
