/*
 * Declares one callback, disconnected, taking no arguments and returning nothing.
 */
namespace com.wn.retail.cm.posif
{
    public interface ILocalEvents
    {
        void disconnected();
    }
}
