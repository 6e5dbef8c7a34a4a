using SelfCheckout.Engine.VirtualKeyboard;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelfCheckout.Engine.Views
{
	/// <summary>
	/// Interaction logic for ProvideCustomerView.xaml
	/// </summary>
	public partial class ProvideCustomerView : UserControl
	{

		public ProvideCustomerView() {
			this.InitializeComponent();
			EventManager.RegisterClassHandler(typeof(TextBox), Keyboard.PreviewGotKeyboardFocusEvent,
				 new KeyboardFocusChangedEventHandler(this.OnPreviewGotKeyboardFocus));
		}

		private void OnPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
			var textboxIH = this.OnScreenKeyboard.InputHandler as SendToControlInputHandler;
			if(textboxIH != null) {
				IInputElement focusableTextbox = sender as IInputElement;
				if(focusableTextbox != null) {
					textboxIH.TargetControl = focusableTextbox;
				}
			}
		}
	}
}
