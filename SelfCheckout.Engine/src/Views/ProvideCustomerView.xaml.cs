/*
 * Points the view's on-screen keyboard at whichever TextBox is about to get keyboard focus. The
 * static constructor registers one class handler for every TextBox in the application. That
 * handler forwards the event to each live instance of this view. Instances are held through weak
 * references, so the static list does not keep closed views alive.
 */
using SelfCheckout.Engine.VirtualKeyboard;

using System;
using System.Collections.Generic;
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
		private static readonly List<WeakReference<ProvideCustomerView>> instances = new List<WeakReference<ProvideCustomerView>>();

		static ProvideCustomerView() {
			EventManager.RegisterClassHandler(typeof(TextBox), Keyboard.PreviewGotKeyboardFocusEvent,
				 new KeyboardFocusChangedEventHandler(OnClassPreviewGotKeyboardFocus));
		}

		public ProvideCustomerView() {
			this.InitializeComponent();
			instances.Add(new WeakReference<ProvideCustomerView>(this));
		}

		private static void OnClassPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
			// The index advances only when the target is alive, so removing a collected reference
			// does not skip the next entry.
			for(int i = 0; i < instances.Count;) {
				ProvideCustomerView view;
				if(instances[i].TryGetTarget(out view)) {
					view.OnPreviewGotKeyboardFocus(sender, e);
					i++;
				} else {
					instances.RemoveAt(i);
				}
			}
		}

		private void OnPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
			// The keyboard is retargeted only when its handler is a SendToControlInputHandler; any
			// other handler is left as it is.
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
