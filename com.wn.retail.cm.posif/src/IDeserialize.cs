/*
 * Single hook that fills an object from a string and may throw ChannelException.
 */
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	public interface IDeserialize
	{
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void deserialize(string str);
	}
}
