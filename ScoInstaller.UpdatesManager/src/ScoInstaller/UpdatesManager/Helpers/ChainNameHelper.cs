/*
 * Keeps one chain name in a static field shared by all instances and hands it to the base provider
 * lowercased and trimmed.
 */
namespace ScoInstaller.UpdatesManager.Helpers
{
    internal class ChainNameHelper : ChainNameProvider
    {
        private static string chainName;

        public string ChainName
        {
            set
            {
                // Only the first non-empty value is kept, and later assignments are ignored.
                if (string.IsNullOrEmpty(chainName))
                {
                    chainName = value;
                }
            }
        }

        protected override string GetLowerCaseChainName()
        {
            return chainName.ToLower().Trim();
        }
    }
}
