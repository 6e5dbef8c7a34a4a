/*
 * Exposes bindable settings for a top panel user control: image sources for four language flags, a
 * style for the flag buttons, and a switch about hiding the current language. Each value is
 * registered as a dependency property owned by TopPanel, and the CLR properties are only typed
 * wrappers around GetValue and SetValue. Values can therefore come from XAML attributes, styles or
 * data bindings in the hosting view, and the class keeps no state outside the property system.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelfCheckout.Engine.Views.Controls
{
    /// <summary>
    /// Logika interakcji dla klasy TopPanel.xaml
    /// </summary>
    public partial class TopPanel : UserControl
    {
        #region Dependency Properties
        /// <summary>
        /// All four flag properties default to null, so a flag image stays empty until the host
        /// assigns a source.
        /// </summary>
        public static readonly DependencyProperty PolishFlagSourceProperty =
           DependencyProperty.Register("PolishFlagSource", typeof(ImageSource), typeof(TopPanel), new PropertyMetadata(null));

        public static readonly DependencyProperty EnglishFlagSourceProperty =
           DependencyProperty.Register("EnglishFlagSource", typeof(ImageSource), typeof(TopPanel), new PropertyMetadata(null));

        public static readonly DependencyProperty GermanFlagSourceProperty =
           DependencyProperty.Register("GermanFlagSource", typeof(ImageSource), typeof(TopPanel), new PropertyMetadata(null));

        public static readonly DependencyProperty UkrainianFlagSourceProperty =
           DependencyProperty.Register("UkrainianFlagSource", typeof(ImageSource), typeof(TopPanel), new PropertyMetadata(null));


        /// <summary>
        /// Defaults to null, so no style is supplied through this property unless the host sets
        /// one.
        /// </summary>
        public static readonly DependencyProperty FlagButtonStyleProperty =
           DependencyProperty.Register("FlagButtonStyle", typeof(Style), typeof(TopPanel), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to false, and the registration has no change callback, so a change here runs no
        /// code in this class.
        /// </summary>
        public static readonly DependencyProperty HideCurrentLanguageProperty =
          DependencyProperty.Register("HideCurrentLanguage", typeof(bool), typeof(TopPanel), new PropertyMetadata(false));

        #endregion

        #region Properties
        /// <summary>
        /// Keep these accessors free of extra logic, because XAML and bindings set the dependency
        /// property directly and skip them.
        /// </summary>
        public ImageSource PolishFlagSource
        {
            get { return (ImageSource)GetValue(PolishFlagSourceProperty); }
            set { SetValue(PolishFlagSourceProperty, value); }
        }

        public ImageSource EnglishFlagSource
        {
            get { return (ImageSource)GetValue(EnglishFlagSourceProperty); }
            set { SetValue(EnglishFlagSourceProperty, value); }
        }

        public ImageSource GermanFlagSource
        {
            get { return (ImageSource)GetValue(GermanFlagSourceProperty); }
            set { SetValue(GermanFlagSourceProperty, value); }
        }

        public ImageSource UkrainianFlagSource
        {
            get { return (ImageSource)GetValue(UkrainianFlagSourceProperty); }
            set { SetValue(UkrainianFlagSourceProperty, value); }
        }

        public Style FlagButtonStyle
        {
            get { return (Style)GetValue(FlagButtonStyleProperty); }
            set { SetValue(FlagButtonStyleProperty, value); }
        }

        public bool HideCurrentLanguage
        {
            get { return (bool)GetValue(HideCurrentLanguageProperty); }
            set { SetValue(HideCurrentLanguageProperty, value); }
        }
        #endregion

        public TopPanel()
        {
            InitializeComponent();
        }
    }
}
