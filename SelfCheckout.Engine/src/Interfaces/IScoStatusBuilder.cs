/*
 * Attaches an arbitrary object value to a status under an extension id.
 */
namespace SelfCheckout.Engine.Interfaces
{
    public interface IScoStatusBuilder
    {
        void SetExtension(string extensionId, object value);
    }
}
