/*
 * Declares one callback, remoteConnected, that receives a SystemInfo and may throw EventException.
 */
using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
    public interface ISpecialEvents
    {
        [Throws(new string[] { "com.wn.retail.cm.posif.EventException" })]
        void remoteConnected(com.wn.retail.cm.posif.SystemInfo systemInfo);
    }
}
