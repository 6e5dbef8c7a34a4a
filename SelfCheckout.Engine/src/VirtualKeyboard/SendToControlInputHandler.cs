/*
 * Delivers virtual keyboard input to a WPF element. Typed text is pushed through the input manager
 * as a preview text input event, and backspace and clear are carried out as editing commands. The
 * target is TargetControl when it is set, otherwise the element with keyboard focus; with neither,
 * each call does nothing.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace SelfCheckout.Engine.VirtualKeyboard
{
    public class SendToControlInputHandler : ISendToControlInputHandler
    {
        public void HandleTextInput(string text)
        {
            var previousFocus = Keyboard.FocusedElement;
            var targetControl = TargetControl ?? previousFocus;
            if (targetControl == null) return;

            // Focus moves to the target first so that it receives the composed text as if it had
            // been typed.
            if(targetControl != previousFocus) targetControl.Focus();

            var args = new TextCompositionEventArgs(
                Keyboard.PrimaryDevice,
                new TextComposition(
                    InputManager.Current,
                    targetControl,
                    text)
                )
            { RoutedEvent = UIElement.PreviewTextInputEvent, Source = targetControl };

            InputManager.Current.ProcessInput(args);

            // Focus goes back to the earlier element only if the target was a different element,
            // an earlier element existed, and ReturnFocus is on, which is the default.
            if (targetControl != previousFocus && previousFocus != null && ReturnFocus) previousFocus.Focus();
        }

        public void HandleBackspace()
        {
            var targetControl = TargetControl ?? Keyboard.FocusedElement;
            if (targetControl == null) return;

            // The caret jumps to the end first, so backspace always deletes the last character
            // rather than the one before the caret; focus is not changed here.
            EditingCommands.MoveToDocumentEnd.Execute(null, targetControl);
            EditingCommands.Backspace.Execute(null, targetControl);
        }

        public void HandleClear()
        {
            var targetControl = TargetControl ?? Keyboard.FocusedElement;
            if (targetControl == null) return;

            // Everything from start to end is selected and then deleted, which empties the
            // control's text without moving focus.
            EditingCommands.MoveToDocumentStart.Execute(null, targetControl);
            EditingCommands.SelectToDocumentEnd.Execute(null, targetControl);
            EditingCommands.Delete.Execute(null, targetControl);   
        }

        public IInputElement TargetControl { get; set; }
        public bool ReturnFocus { get; set; } = true;
    }
}
