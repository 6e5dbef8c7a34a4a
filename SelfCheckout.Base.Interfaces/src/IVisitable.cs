/*
 * Visitor hook; because T is contravariant, an object that accepts a base visitor type also serves
 * where a derived visitor type is expected.
 */
namespace SelfCheckout.Base.Interfaces
{
    public interface IVisitable<in T>
    {
        void Accept(T visitor);
    }
}
