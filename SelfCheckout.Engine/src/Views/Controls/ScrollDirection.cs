/*
 * Enumerates the two scroll directions, up and down, for view controls.
 */
namespace SelfCheckout.Engine.Views.Controls
{
    public enum ScrollDirection
    {
        Up,
        Down
    }
}
