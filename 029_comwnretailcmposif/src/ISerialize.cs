using j = IKVM.Attributes.ThrowsAttribute;
using s = IKVM.Attributes.SignatureAttribute;

namespace com.wn.retail.cm.posif
{
    public interface ISerialize
    {
        [j(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        void put(com.wn.retail.cm.posif.IChannel channel);

        [j(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        void get(com.wn.retail.cm.posif.IChannel channel);

        [j(new string[] { "java.text.ParseException" })]
        void parse(com.wn.retail.cm.posif.IParser parser);
    }
}
