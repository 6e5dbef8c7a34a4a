/*
 * Settings for one out-of-sight behavior: the delay in milliseconds before warning (3000 by
 * default), the warning sound file path, and an Enabled flag that starts false.
 */
namespace SelfCheckout.SecurityCamera.Configurations
{
    internal sealed class BehaviorConfiguration
    {
        public BehaviorConfiguration()
        {
            WarningTimeout = 3000;
            WarningSoundFilePath = string.Empty;
            Enabled = false;
        }

        public int WarningTimeout { get; set; }

        public string WarningSoundFilePath { get; set; }

        public bool Enabled { get; set; }
    }
}
