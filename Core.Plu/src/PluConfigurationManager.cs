/*
 * Process-wide holder of the current default PluConfiguration, with a single instance built by the
 * static constructor. DefaultConfig stays null until SetDefaultConfig is called, and each call
 * simply replaces the reference.
 */
namespace Core.Plu
{
	public class PluConfigurationManager
	{
        private static readonly PluConfigurationManager instance;
        private PluConfiguration config;

        private PluConfigurationManager()
        {
        }

        static PluConfigurationManager()
        {
            instance = new PluConfigurationManager();
        }

        public static PluConfigurationManager Instance
        {
            get
            {
                return instance;
            }
		}

        public PluConfiguration DefaultConfig
        {
            get
            {
                return config;
            }
        }

        public void SetDefaultConfig(PluConfiguration config)
        {
            this.config = config;
        }
    }
}
