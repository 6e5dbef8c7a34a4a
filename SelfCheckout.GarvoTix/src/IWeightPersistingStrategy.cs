/*
 * Contract for a strategy that receives weight requests one at a time.
 */
namespace SelfCheckout.GarvoTix
{
    public interface IWeightPersistingStrategy
    {
        void AddRequest(Request request);
    }
}
