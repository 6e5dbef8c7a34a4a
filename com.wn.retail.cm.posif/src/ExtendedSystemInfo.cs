/*
 * Holds one AmountDetail total and moves it along two paired routes: put writes it to a channel
 * and get reads it back, while toString wraps its text in braces and parse reads that same braced
 * form. Each pair must stay in step, because get and parse expect exactly what put and toString
 * produce. Adding or reordering a field in one method means changing its partner too.
 */
using System;
using StringBuffer = java.lang.StringBuffer;
using Object = java.lang.Object;
namespace com.wn.retail.cm.posif
{

	public sealed class ExtendedSystemInfo : Object, ISerialize
	{
		/// <summary>
		/// The only state of the object; it stays null after the default constructor until a
		/// constructor, the setter, get or parse assigns it.
		/// </summary>
		internal AmountDetail totalAmount;

		/// <summary>
		/// Default constructor for XML instantiation. </summary>
		public ExtendedSystemInfo()
		{
		}

		/// <summary>
		/// Creates an ExtendedSystemInfo object with the given values. </summary>
		/// <param name="totalAmount"> the value for the totalAmount attribute. </param>
		public ExtendedSystemInfo(AmountDetail totalAmount)
		{
			this.totalAmount = totalAmount;
		}

		/// <summary>
		/// Serializes this object of type ExtendedSystemInfo. </summary>
		/// <param name="ch"> the channel the data is serialized to. </param>
		/// <exception cref="ChannelException"> when serialization of this object fails. </exception>
		public void put(IChannel ch)
		{
			ch.putObject(totalAmount);
		}

		/// <summary>
		/// (Re-)Sets this object of type ExtendedSystemInfo with given
		/// serialized data. </summary>
		/// <param name="ch"> the channel the data is received from. </param>
		/// <exception cref="ChannelException"> when deserialization of this object fails. </exception>
		public void get(IChannel ch)
		{
			// Overwrites any earlier total; the cast fails at run time if the channel hands back
			// an object that is not an AmountDetail.
			totalAmount = (AmountDetail)ch.getObject(typeof(AmountDetail));
		}

		/// <returns> the current value of the totalAmount attribute. </returns>
		public AmountDetail getTotalAmount()
		{
			return totalAmount;
		}

		/// <summary>
		/// Sets the value of the totalAmount attribute. </summary>
		/// <param name="totalAmount"> the new value. </param>
		public void setTotalAmount(AmountDetail totalAmount)
		{
			this.totalAmount = totalAmount;
		}

		/// <summary>
		/// Gets the value of this object as string. </summary>
		/// <returns> this object as string. </returns>
		public override string toString()
		{
			StringBuffer buf;
			buf = new StringBuffer("{");
			// Appending the object uses its own string form, and a null total is written as the
			// text null between the braces.
			buf.append(totalAmount);
			return buf.append("}").ToString();
		}

		/// <summary>
		/// (Re-)Sets this object of type ExtendedSystemInfo
		/// with the given string value. </summary>
		/// <param name="p">
		///             the Parser object. </param>
		/// <exception cref="ParseException"> when parsing the data fails. </exception>
		public void parse(IParser p)
		{
			// Expects the exact shape toString writes: for a total whose text is X the input is
			// {X}, and a missing brace on either side is reported through ParseException.
			p.parseChar('{');
			totalAmount = (AmountDetail)p.parseObject(typeof(AmountDetail));
			p.parseChar('}');
		}
	}

}
