/*
 * Carries the status of an ink-stain cash-protection unit: a support flag, status and process
 * texts, four timeouts in milliseconds, the transport case, the battery charge and the next
 * service date. The ten fields always travel in one fixed order along two paths: put and get write
 * and read them on an IChannel, while toString renders them as a comma-separated list in braces
 * and parse reads that text back through an IParser. put must keep the same order as get, and
 * toString the same as parse, or each value would be read into the wrong field.
 */
using java.lang;
using java.util;

namespace com.wn.retail.cm.posif
{
	public sealed class InkingStatus : Object, ISerialize
	{
		internal bool supported;
		internal string status;
		internal string process;
		internal long alarmTimeoutMs;
		internal long openSafeTimeoutMs;
		internal long offCaseTransportTimeoutMs;
		internal long transportTimeoutMs;
		internal string transportCase;
		internal int batteryChargePercent;
		internal Date nextService;

		/// <summary>
		/// Leaves every field at its default (false, null or 0) so that get or parse can fill it.
		/// </summary>
		public InkingStatus()
		{
		}

		public InkingStatus(bool supported, string status, string process, long alarmTimeoutMs, long openSafeTimeoutMs, long offCaseTransportTimeoutMs, long transportTimeoutMs, string transportCase, int batteryChargePercent, Date nextService)
		{
			this.supported = supported;
			this.status = status;
			this.process = process;
			this.alarmTimeoutMs = alarmTimeoutMs;
			this.openSafeTimeoutMs = openSafeTimeoutMs;
			this.offCaseTransportTimeoutMs = offCaseTransportTimeoutMs;
			this.transportTimeoutMs = transportTimeoutMs;
			this.transportCase = transportCase;
			this.batteryChargePercent = batteryChargePercent;
			this.nextService = nextService;
		}

		/// <summary>
		/// Writes the fields in declaration order; a new field must go at the same position here
		/// and in get.
		/// </summary>
		public void put(IChannel ch)
		{
			ch.putBoolean(this.supported);
			ch.putString(this.status);
			ch.putString(this.process);
			ch.putLong(this.alarmTimeoutMs);
			ch.putLong(this.openSafeTimeoutMs);
			ch.putLong(this.offCaseTransportTimeoutMs);
			ch.putLong(this.transportTimeoutMs);
			ch.putString(this.transportCase);
			ch.putInt(this.batteryChargePercent);
			ch.putDate(this.nextService);
		}

		/// <summary>
		/// Overwrites all ten fields in the order put wrote them; data written in any other order
		/// would be read out of step, with text landing in numeric fields.
		/// </summary>
		public void get(IChannel ch)
		{
			this.supported = ch.getBoolean();
			this.status = ch.getString();
			this.process = ch.getString();
			this.alarmTimeoutMs = ch.getLong();
			this.openSafeTimeoutMs = ch.getLong();
			this.offCaseTransportTimeoutMs = ch.getLong();
			this.transportTimeoutMs = ch.getLong();
			this.transportCase = ch.getString();
			this.batteryChargePercent = ch.getInt();
			this.nextService = ch.getDate();
		}

		public bool isSupported()
		{
			return this.supported;
		}

		public void setSupported(bool supported)
		{
			this.supported = supported;
		}

		public string getStatus()
		{
			return this.status;
		}

		public void setStatus(string status)
		{
			this.status = status;
		}

		public string getProcess()
		{
			return this.process;
		}

		public void setProcess(string process)
		{
			this.process = process;
		}

		public long getAlarmTimeoutMs()
		{
			return this.alarmTimeoutMs;
		}

		public void setAlarmTimeoutMs(long alarmTimeoutMs)
		{
			this.alarmTimeoutMs = alarmTimeoutMs;
		}

		public long getOpenSafeTimeoutMs()
		{
			return this.openSafeTimeoutMs;
		}

		public void setOpenSafeTimeoutMs(long openSafeTimeoutMs)
		{
			this.openSafeTimeoutMs = openSafeTimeoutMs;
		}

		public long getOffCaseTransportTimeoutMs()
		{
			return this.offCaseTransportTimeoutMs;
		}

		public void setOffCaseTransportTimeoutMs(long offCaseTransportTimeoutMs)
		{
			this.offCaseTransportTimeoutMs = offCaseTransportTimeoutMs;
		}

		public long getTransportTimeoutMs()
		{
			return this.transportTimeoutMs;
		}

		public void setTransportTimeoutMs(long transportTimeoutMs)
		{
			this.transportTimeoutMs = transportTimeoutMs;
		}

		public string getTransportCase()
		{
			return this.transportCase;
		}

		public void setTransportCase(string transportCase)
		{
			this.transportCase = transportCase;
		}

		public int getBatteryChargePercent()
		{
			return this.batteryChargePercent;
		}

		public void setBatteryChargePercent(int batteryChargePercent)
		{
			this.batteryChargePercent = batteryChargePercent;
		}

		public Date getNextService()
		{
			return this.nextService;
		}

		public void setNextService(Date nextService)
		{
			this.nextService = nextService;
		}

		/// <summary>
		/// Text fields go through Formatter.quote and the date through Formatter.format, while the
		/// flag and the numbers are appended as plain text, each value separated by ", ".
		/// </summary>
		public override string toString()
		{
			StringBuffer b = new StringBuffer("{");
			b.append(this.supported);
			b.append(", ");
			b.append(Formatter.quote(this.status));
			b.append(", ");
			b.append(Formatter.quote(this.process));
			b.append(", ");
			b.append(this.alarmTimeoutMs);
			b.append(", ");
			b.append(this.openSafeTimeoutMs);
			b.append(", ");
			b.append(this.offCaseTransportTimeoutMs);
			b.append(", ");
			b.append(this.transportTimeoutMs);
			b.append(", ");
			b.append(Formatter.quote(this.transportCase));
			b.append(", ");
			b.append(this.batteryChargePercent);
			b.append(", ");
			b.append(Formatter.format(this.nextService));
			return b.append("}").toString();
		}

		/// <summary>
		/// Expects exactly the layout toString writes: an opening brace, the ten values with one
		/// parseChar consuming the comma between each pair, and a closing brace.
		/// </summary>
		public void parse(IParser p)
		{
			p.parseChar('{');
			this.supported = p.parseBoolean();
			p.parseChar(',');
			this.status = p.parseString();
			p.parseChar(',');
			this.process = p.parseString();
			p.parseChar(',');
			this.alarmTimeoutMs = p.parseLong();
			p.parseChar(',');
			this.openSafeTimeoutMs = p.parseLong();
			p.parseChar(',');
			this.offCaseTransportTimeoutMs = p.parseLong();
			p.parseChar(',');
			this.transportTimeoutMs = p.parseLong();
			p.parseChar(',');
			this.transportCase = p.parseString();
			p.parseChar(',');
			this.batteryChargePercent = p.parseInt();
			p.parseChar(',');
			// The date comes last, just before the closing brace, as it does in toString.
			this.nextService = p.parseDate();
			p.parseChar('}');
		}
	}
}
