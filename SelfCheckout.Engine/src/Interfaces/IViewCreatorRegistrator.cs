/*
 * Adds an IViewCreator to the set of creators the implementation keeps.
 */
namespace SelfCheckout.Engine.Interfaces
{
    public interface IViewCreatorRegistrator
    {
        void Register(IViewCreator viewCreator);
    }
}
