/*
 * Strategy contract that accepts requests one at a time for weight persistence.
 */
namespace SelfCheckout.SecurityScale.Pelvitia
{
    public interface IWeightPersistingStrategy
    {
        void AddRequest(Request request);
    }
}
