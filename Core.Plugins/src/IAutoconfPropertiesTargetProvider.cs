/*
 * An object that Autoconf fills also hands over a second object, filled from the same node (for
 * example raw text settings that the first object parses itself).
 */
namespace Core.Plugins
{
    public interface IAutoconfPropertiesTargetProvider
    {
        object GetAutoconfPropertiesTarget();
    }
}
