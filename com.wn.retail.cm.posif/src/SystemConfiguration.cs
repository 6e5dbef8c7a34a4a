/*
 * Holds a snapshot of system configuration (a version string, a device count, currency and
 * denomination arrays, and a uuid string) and converts it to and from an IChannel stream and a
 * braced text form. put, get, toString and parse all walk the five fields in one fixed order, so
 * changing the order in any one of them breaks round trips with the others. The constructor,
 * getters and setters pass the arrays by reference, so an array can be changed after it is handed
 * over.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.text;
using java.util;
using java.util.concurrent;

namespace com.wn.retail.cm.posif
{
	[ImplementsAttribute(new string[] { "com.wn.retail.cm.posif.ISerialize" })]
	public sealed class SystemConfiguration : java.lang.Object, ISerialize
	{
		[LineNumberTable(new byte[]
		{
			159, 154,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SystemConfiguration()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 158,
			136, 103, 103, 103, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SystemConfiguration(string version, int deviceCount, Currency[] currencies, Denomination[] denominations, string uuid)
		{
			// Values are stored as given: the arrays are not copied, and nothing relates
			// deviceCount to the length of either array.
			this.version = version;
			this.deviceCount = deviceCount;
			this.currencies = currencies;
			this.denominations = denominations;
			this.uuid = uuid;
		}

		[LineNumberTable(new byte[]
		{
			159, 169,
			108, 108, 108, 108, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		public void put(IChannel ch)
		{
			// The write order is the wire layout: version, deviceCount, currencies, denominations,
			// uuid.
			ch.putString(version);
			ch.putInt(deviceCount);
			ch.putArray(currencies);
			ch.putArray(denominations);
			ch.putString(uuid);
		}

		[LineNumberTable(new byte[]
		{
			159, 178,
			108, 108, 118, 118, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		public void get(IChannel ch)
		{
			// Reads must follow put's order exactly, because the channel gives no field names to
			// match on.
			version = ch.getString();
			deviceCount = ch.getInt();
			// Each array is rebuilt by element type, Currency or Denomination, and then cast to
			// the array type.
			currencies = (Currency[])ch.getArray(ClassLiteral<Currency>.Value);
			denominations = (Denomination[])ch.getArray(ClassLiteral<Denomination>.Value);
			uuid = ch.getString();
		}

		public string getVersion()
		{
			return version;
		}

		public void setVersion(string version)
		{
			this.version = version;
		}

		public int getDeviceCount()
		{
			return deviceCount;
		}

		public void setDeviceCount(int deviceCount)
		{
			this.deviceCount = deviceCount;
		}

		public Currency[] getCurrencies()
		{
			return currencies;
		}

		public void setCurrencies(Currency[] currencies)
		{
			this.currencies = currencies;
		}

		public Denomination[] getDenominations()
		{
			return denominations;
		}

		public void setDenominations(Denomination[] denominations)
		{
			this.denominations = denominations;
		}

		public string getUuid()
		{
			return uuid;
		}

		public void setUuid(string uuid)
		{
			this.uuid = uuid;
		}

		[LineNumberTable(new byte[]
		{
			45, 107, 114,
			108, 109, 108,
			114, 108, 114,
			108, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Produces the text that parse reads, with the same five values in the same order.
			StringBuffer stringBuffer = new StringBuffer("{");
			// Only the two strings go through Formatter.quote, while the count and the arrays are
			// written directly; with 3 devices and empty arrays the text is "{" + quote(version) +
			// ", 3, [], [], " + quote(uuid) + "}".
			stringBuffer.append(Formatter.quote(version));
			stringBuffer.append(", ");
			stringBuffer.append(deviceCount);
			stringBuffer.append(", ");
			// Arrays.toString writes null for a null array and [] for an empty one.
			stringBuffer.append(Arrays.toString((object[])currencies));
			stringBuffer.append(", ");
			stringBuffer.append(Arrays.toString((object[])denominations));
			stringBuffer.append(", ");
			stringBuffer.append(Formatter.quote(uuid));
			return stringBuffer.append("}").toString();
		}

		[LineNumberTable(new byte[]
		{
			60, 104, 108,
			104, 108, 104,
			118, 104, 118,
			104, 108,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.text.ParseException" })]
		public void parse(IParser p)
		{
			// Mirrors toString's layout: five values separated by four commas inside braces, with
			// the arrays parsed element by element by their declared types.
			p.parseChar('{');
			version = p.parseString();
			p.parseChar(',');
			deviceCount = p.parseInt();
			p.parseChar(',');
			currencies = (Currency[])p.parseArray(ClassLiteral<Currency>.Value);
			p.parseChar(',');
			denominations = (Denomination[])p.parseArray(ClassLiteral<Denomination>.Value);
			p.parseChar(',');
			uuid = p.parseString();
			p.parseChar('}');
		}

		/// <summary>
		/// The software version.
		/// </summary>
		internal string version;
		/// <summary>
		/// The number of devices.
		/// </summary>
		internal int deviceCount;
		/// <summary>
		/// Defines the system-known currencies.
		/// </summary>
		internal Currency[] currencies;
		/// <summary>
		/// Defines the system-known denominations.
		/// </summary>
		internal Denomination[] denominations;
		/// <summary>
		/// The uuid of the current system config
		/// </summary>
		internal string uuid;
	}
}
