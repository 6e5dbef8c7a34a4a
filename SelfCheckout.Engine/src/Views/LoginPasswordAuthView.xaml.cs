/*
 * Username and password form that passes the typed credentials to its LoginPasswordAuthViewModel
 * data context. Enter or Next moves focus from the username to the password box, and a press
 * outside the username field submits.
 */
#region

using System.Net;
using System.Windows;
using System.Windows.Controls;
using SelfCheckout.Engine.ViewModels;

#endregion

namespace SelfCheckout.Engine.Views {
    public partial class LoginPasswordAuthView : UserControl {
        public LoginPasswordAuthView() {
            InitializeComponent();
            Loaded += (e, a) => Username.Focus();
        }

        /// <summary>
        /// Empties both fields and puts the cursor back on the username so the form can be reused.
        /// </summary>
        public void RefreshView() {
            Username.Clear();
            PasswordBox.Clear();
            Username.Focus();
        }

        public void EnterPressed() {
            if (Username.IsFocused) {
                PasswordBox.Focus();
            } else {
                Login(null, null);
            }
        }

        /// <summary>
        /// DataContext must be a LoginPasswordAuthViewModel or the cast fails. The view model's
        /// Message is cleared before the new attempt is sent.
        /// </summary>
        private void Login(object sender, RoutedEventArgs e) {
            ((LoginPasswordAuthViewModel)DataContext).Message = string.Empty;
            // NetworkCredential turns the SecurePassword into a plain string, because
            // ExternalOnSelected takes text.
            var password = new NetworkCredential(string.Empty, PasswordBox.SecurePassword).Password;
            ((LoginPasswordAuthViewModel) DataContext).ExternalOnSelected(Username.Text, password);
        }

        private void Next(object sender, RoutedEventArgs e) {
            if (Username.IsFocused) {
                PasswordBox.Focus();
            } else {
                Login(sender, e);
            }
        }
    }
}
