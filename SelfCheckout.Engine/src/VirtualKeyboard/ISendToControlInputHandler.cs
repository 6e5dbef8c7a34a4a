/*
 * Declares a handler contract for text input, backspace and clear actions.
 */
namespace SelfCheckout.Engine.VirtualKeyboard
{
    public interface ISendToControlInputHandler
    {
        void HandleTextInput(string text);
        void HandleBackspace();
        void HandleClear();
    }
}
