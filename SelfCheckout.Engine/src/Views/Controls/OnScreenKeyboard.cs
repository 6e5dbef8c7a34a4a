using System.Windows.Controls;
using SelfCheckout.Engine.VirtualKeyboard;

namespace SelfCheckout.Engine.Views.Controls
{
    /// <summary>
    /// On-screen keyboard: sends what is typed on it to its input handler's target control.
    /// </summary>
    public class OnScreenKeyboard : UserControl
    {
        public ISendToControlInputHandler InputHandler { get; set; } = new SendToControlInputHandler();
    }
}
