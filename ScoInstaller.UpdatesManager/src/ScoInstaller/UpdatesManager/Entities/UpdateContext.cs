/*
 * Carries the chain name provider that every update's Execute method reads to decide whether it
 * applies.
 */
namespace ScoInstaller.UpdatesManager.Entities
{
    public class UpdateContext
    {
        public ChainNameProvider ChainNameHelper { get; }

        public UpdateContext(ChainNameProvider chainNameProvider)
        {
            ChainNameHelper = chainNameProvider;
        }
    }
}
