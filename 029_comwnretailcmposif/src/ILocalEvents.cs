using j = IKVM.Attributes.ThrowsAttribute;
using s = IKVM.Attributes.SignatureAttribute;

namespace com.wn.retail.cm.posif
{
    public interface ILocalEvents
    {
        void disconnected();
    }
}
