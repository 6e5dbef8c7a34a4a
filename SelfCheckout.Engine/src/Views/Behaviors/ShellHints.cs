/*
 * Defines seven WPF attached properties that any element can carry: two size factors defaulting to
 * 1.0, three flags defaulting to false, and a toolbar brush and a logo image defaulting to null.
 * Each property is registered once in a static field. Each has a static Set/Get pair, which is the
 * naming WPF and XAML expect for attached properties. The class only stores values; whatever reads
 * them decides how they are applied.
 */
using System.Windows;
using System.Windows.Media;

namespace SelfCheckout.Engine.Views.Behaviors
{
    public static class ShellHints
    {
        /// <summary>
        /// The default of 1.0 means an element that never sets the factor reads back 1.0 from
        /// GetWidthFactor, so using it as a multiplier leaves a size unchanged.
        /// </summary>
        public static readonly DependencyProperty WidthFactorProperty =
            DependencyProperty.RegisterAttached("WidthFactor", typeof (double), typeof (ShellHints), new PropertyMetadata(1.0));

        /// <summary>
        /// Same default and accessor pattern as WidthFactor, applied to height.
        /// </summary>
        public static readonly DependencyProperty HeightFactorProperty =
            DependencyProperty.RegisterAttached("HeightFactor", typeof (double), typeof (ShellHints), new PropertyMetadata(1.0));

        public static readonly DependencyProperty HideShellProperty =
            DependencyProperty.RegisterAttached("HideShell", typeof(bool), typeof(ShellHints), new PropertyMetadata(false));

        public static readonly DependencyProperty LockShellProperty =
            DependencyProperty.RegisterAttached("LockShell", typeof (bool), typeof (ShellHints), new PropertyMetadata(false));

        /// <summary>
        /// A null default stands for no override: GetOverrideShellToolbarBackground returns null
        /// for any element that never set a brush.
        /// </summary>
        public static readonly DependencyProperty OverrideShellToolbarBackgroundProperty =
            DependencyProperty.RegisterAttached("OverrideShellToolbarBackground", typeof(Brush), typeof(ShellHints), new PropertyMetadata(null));

        public static readonly DependencyProperty OverrideShellToolbarLogoProperty =
            DependencyProperty.RegisterAttached("OverrideShellToolbarLogo", typeof(ImageSource), typeof(ShellHints), new PropertyMetadata(null));

        public static readonly DependencyProperty HideWorkstationMonitoredMessageProperty =
            DependencyProperty.RegisterAttached("HideWorkstationMonitoredMessage", typeof(bool), typeof(ShellHints), new PropertyMetadata(false));

        public static void SetWidthFactor(DependencyObject element, double value)
        {
            element.SetValue(WidthFactorProperty, value);
        }

        public static double GetWidthFactor(DependencyObject element)
        {
            // The cast is valid because the property is registered as double; a null element
            // throws here.
            return (double)element.GetValue(WidthFactorProperty);
        }

        public static void SetHeightFactor(DependencyObject element, double value)
        {
            element.SetValue(HeightFactorProperty, value);
        }

        public static double GetHeightFactor(DependencyObject element)
        {
            return (double)element.GetValue(HeightFactorProperty);
        }


        public static void SetHideShell(DependencyObject element, bool value)
        {
            element.SetValue(HideShellProperty, value);
        }

        public static bool GetHideShell(DependencyObject element)
        {
            // Unlike the other getters, a null element yields false instead of throwing, so
            // callers can pass an element that may be missing.
            return element != null && (bool)element.GetValue(HideShellProperty);
        }

        public static void SetLockShell(DependencyObject element, bool value)
        {
            element.SetValue(LockShellProperty, value);
        }

        public static bool GetLockShell(DependencyObject element)
        {
            // There is no null check here, so passing null throws NullReferenceException.
            return (bool)element.GetValue(LockShellProperty);
        }
        public static void SetOverrideShellToolbarBackground(DependencyObject element, Brush value)
        {
            element.SetValue(OverrideShellToolbarBackgroundProperty, value);
        }
        
        public static Brush GetOverrideShellToolbarBackground(DependencyObject element)
        {
            return (Brush)element.GetValue(OverrideShellToolbarBackgroundProperty);
        }

        public static void SetOverrideShellToolbarLogo(DependencyObject element, ImageSource value)
        {
            element.SetValue(OverrideShellToolbarLogoProperty, value);
        }
        
        public static ImageSource GetOverrideShellToolbarLogo(DependencyObject element)
        {
            return (ImageSource)element.GetValue(OverrideShellToolbarLogoProperty);
        }

        public static void SetHideWorkstationMonitoredMessage(DependencyObject element, bool value)
        {
            element.SetValue(HideWorkstationMonitoredMessageProperty, value);
        }

        public static bool GetHideWorkstationMonitoredMessage(DependencyObject element)
        {
            return (bool)element.GetValue(HideWorkstationMonitoredMessageProperty);
        }
    }
}
