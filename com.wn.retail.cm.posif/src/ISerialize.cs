/*
 * Declares how a value is put to and got from an IChannel, each of which may throw
 * ChannelException, and how it is parsed from an IParser, which may throw ParseException.
 */
using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
    public interface ISerialize
    {
        [Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        void put(com.wn.retail.cm.posif.IChannel channel);

        [Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        void get(com.wn.retail.cm.posif.IChannel channel);

        [Throws(new string[] { "java.text.ParseException" })]
        void parse(com.wn.retail.cm.posif.IParser parser);
    }
}
