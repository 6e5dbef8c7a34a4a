using j = IKVM.Attributes.ThrowsAttribute;
using s = IKVM.Attributes.SignatureAttribute;

namespace com.wn.retail.cm.posif
{
    public interface ISpecialEvents
    {
        [j(new string[] { "com.wn.retail.cm.posif.EventException" })]
        void remoteConnected(com.wn.retail.cm.posif.SystemInfo systemInfo);
    }
}
