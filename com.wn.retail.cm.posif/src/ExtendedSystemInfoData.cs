/*
 * Pairs a SystemInfo with an ExtendedSystemInfo and carries both through the same two paired
 * routes as its nested part. put writes systemInfo first and data second, and get reads them back
 * in that order, so changing the order in only one of them makes get cast the wrong object. The
 * text form works the same way: toString writes the two parts in braces with a separator, and
 * parse reads that shape back, passing each part to the parser for its own type. Because data
 * writes its own braces, a full string looks like {S, {T}}.
 */
using System;
using StringBuffer = java.lang.StringBuffer;
using Object = java.lang.Object;
namespace com.wn.retail.cm.posif
{

	public sealed class ExtendedSystemInfoData : Object, ISerialize
	{
		/// <summary>
		/// Written and read first on both the channel and the text routes.
		/// </summary>
		internal SystemInfo systemInfo;
		/// <summary>
		/// Written and read second, after systemInfo.
		/// </summary>
		internal ExtendedSystemInfo data;

		/// <summary>
		/// Default constructor for XML instantiation. </summary>
		public ExtendedSystemInfoData()
		{
		}

		/// <summary>
		/// Creates an ExtendedSystemInfoData object with the given values. </summary>
		/// <param name="systemInfo"> the value for the systemInfo attribute. </param>
		/// <param name="data"> the value for the data attribute. </param>
		public ExtendedSystemInfoData(SystemInfo systemInfo, ExtendedSystemInfo data)
		{
			this.systemInfo = systemInfo;
			this.data = data;
		}

		/// <summary>
		/// Serializes this object of type ExtendedSystemInfoData. </summary>
		/// <param name="ch"> the channel the data is serialized to. </param>
		/// <exception cref="ChannelException"> when serialization of this object fails. </exception>
		public void put(IChannel ch)
		{
			// This order is the layout on the channel, and get depends on it.
			ch.putObject(systemInfo);
			ch.putObject(data);
		}

		/// <summary>
		/// (Re-)Sets this object of type ExtendedSystemInfoData with given
		/// serialized data. </summary>
		/// <param name="ch"> the channel the data is received from. </param>
		/// <exception cref="ChannelException"> when deserialization of this object fails. </exception>
		public void get(IChannel ch)
		{
			systemInfo = (SystemInfo)ch.getObject(typeof(SystemInfo));
			// Fails at run time if the channel returns some other type at this position, for
			// example when a writer put the fields in a different order.
			data = (ExtendedSystemInfo)ch.getObject(typeof(ExtendedSystemInfo));
		}

		/// <returns> the current value of the systemInfo attribute. </returns>
		public SystemInfo getSystemInfo()
		{
			return systemInfo;
		}

		/// <summary>
		/// Sets the value of the systemInfo attribute. </summary>
		/// <param name="systemInfo"> the new value. </param>
		public void setSystemInfo(SystemInfo systemInfo)
		{
			this.systemInfo = systemInfo;
		}

		/// <returns> the current value of the data attribute. </returns>
		public ExtendedSystemInfo getData()
		{
			return data;
		}

		/// <summary>
		/// Sets the value of the data attribute. </summary>
		/// <param name="data"> the new value. </param>
		public void setData(ExtendedSystemInfo data)
		{
			this.data = data;
		}

		/// <summary>
		/// Gets the value of this object as string. </summary>
		/// <returns> this object as string. </returns>
		public override string toString()
		{
			StringBuffer buf;
			buf = new StringBuffer("{");
			buf.append(systemInfo);
			// Separates the two parts in the text; parse reads the comma back between them.
			buf.append(", ");
			// Adds the nested object's own braced text, so a total written as T makes this part
			// read {T}.
			buf.append(data);
			return buf.append("}").ToString();
		}

		/// <summary>
		/// (Re-)Sets this object of type ExtendedSystemInfoData
		/// with the given string value. </summary>
		/// <param name="p">
		///             the Parser object. </param>
		/// <exception cref="ParseException"> when parsing the data fails. </exception>
		public void parse(IParser p)
		{
			p.parseChar('{');
			systemInfo = (SystemInfo)p.parseObject(typeof(SystemInfo));
			// The two parts must be separated by a comma, the same separator toString writes
			// between them.
			p.parseChar(',');
			data = (ExtendedSystemInfo)p.parseObject(typeof(ExtendedSystemInfo));
			p.parseChar('}');
		}
	}

}
