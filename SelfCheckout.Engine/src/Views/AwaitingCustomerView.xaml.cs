/*
 * Drives the idle-screen splash media: playback starts when the element loads, stops when it
 * unloads and is rewound when it ends, and media failures are written to the log4net logger.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using log4net;

namespace SelfCheckout.Engine.Views
{
	/// <summary>
	/// Interaction logic for AwaitingCustomerView.xaml
	/// </summary>
	public partial class AwaitingCustomerView : UserControl
	{
		readonly ILog log = LogManager.GetLogger(typeof(AwaitingCustomerView));

		public AwaitingCustomerView()
		{
			InitializeComponent();
		}

		private void SplashScreenLoaded(object sender, RoutedEventArgs e)
		{
			// Playback starts from a 1 ms offset rather than zero.
			SplashScreen.Position = TimeSpan.FromMilliseconds(1);
			SplashScreen.Play();
		}

		private void SplashScreenUnloaded(object sender, RoutedEventArgs e)
		{
			SplashScreen.Stop();
		}

		private void SplashScreenEnded(object sender, RoutedEventArgs e)
		{
			// Leaves the media at the same 1 ms offset that loading uses.
			SplashScreen.Position = TimeSpan.FromMilliseconds(1);
		}

		private void SplashScreenFailure(object sender, ExceptionRoutedEventArgs e)
		{
			// Each failure produces four error entries: the source, the exception, its message and
			// its stack trace.
			log.Error("SplashScreen (playing: " + SplashScreen.Source +") error:");
			log.Error(e.ErrorException);
			log.Error(e.ErrorException.Message);
			log.Error(e.ErrorException.StackTrace);
		}
	}
}
