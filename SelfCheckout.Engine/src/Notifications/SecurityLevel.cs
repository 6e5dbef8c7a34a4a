/*
 * Two-level switch, Disabled or Enabled, with Disabled as the zero default.
 */
namespace SelfCheckout.Engine.Notifications
{
    public enum SecurityLevel
    {
        Disabled = 0,
        Enabled = 1
    }
}
