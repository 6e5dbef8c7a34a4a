/*
 * Settings root reached through Instance, which returns Singleton's instance; the private
 * constructor stops callers from creating their own copies and starts Behaviors at default values.
 */
using Core.Types;

namespace SelfCheckout.SecurityCamera.Configurations
{
    internal class SecurityCameraConfiguration
    {
        private SecurityCameraConfiguration()
        {
            Behaviors = new SecurityCameraBehaviorsConfiguration();
        }

        public static SecurityCameraConfiguration Instance
        {
            get { return Singleton<SecurityCameraConfiguration>.Instance; }
        }

        public SecurityCameraBehaviorsConfiguration Behaviors { get; set; }
    }
}
