/*
 * Holds a snapshot of one cassette's state and converts it to and from two forms. The state is
 * thresholds, a base level, two amount details each paired with an unrecognized-note count, a
 * threshold status, a removable status, a serial number and five flags. put and get move the
 * fourteen fields through an IChannel in one fixed order, and toString and parse do the same for a
 * brace-delimited, comma-separated text form. Each pair only works while both sides keep the same
 * field order and the same kind of call per field, so a field added to one method of a pair must
 * go at the same position in the other. The getters and setters store and return values unchanged,
 * with no checks.
 */
using System;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;

namespace com.wn.retail.cm.posif
{

	public sealed class CassetteInfo : java.lang.Object, ISerialize
	{
		/// <summary>
		/// Leaves every field at its language default: null references, zero counts and false
		/// flags. It suits a caller that fills the object afterwards through get or parse.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 163, 136 })]
		public CassetteInfo()
		{
		}

		/// <summary>
		/// Stores each argument as given, with no validation. The parameter order matches the order
		/// used by put, get, toString and parse.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 136, 112, 137, 103, 103, 103, 104, 104, 104,
			104, 104, 103, 103, 104, 103, 103, 104
		})]
		public CassetteInfo(Thresholds thresholds, int baseLevel, AmountDetail amountDetail, int unrecognizedNoteCount, AmountDetail altAmountDetail, int altUnrecognizedNoteCount, ThresholdStatus thresholdStatus, string serialNumber, bool empty, bool full, RemovableCassetteStatus removableStatus, bool doubtful, bool dispenseLocked, bool disabled)
		{
			this.thresholds = thresholds;
			this.baseLevel = baseLevel;
			this.amountDetail = amountDetail;
			this.unrecognizedNoteCount = unrecognizedNoteCount;
			this.altAmountDetail = altAmountDetail;
			this.altUnrecognizedNoteCount = altUnrecognizedNoteCount;
			this.thresholdStatus = thresholdStatus;
			this.serialNumber = serialNumber;
			this.empty = empty;
			this.full = full;
			this.removableStatus = removableStatus;
			this.doubtful = doubtful;
			this.dispenseLocked = dispenseLocked;
			this.disabled = disabled;
		}

		/// <summary>
		/// Writes the fields in a fixed order. Objects use putObject, counts use putInt, the two
		/// statuses use putEnum, the serial number uses putString and the flags use putBoolean. A
		/// ChannelException from any call propagates out of put, so the fields after it are not
		/// written.
		/// </summary>
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[LineNumberTable(new byte[]
		{
			159, 187, 108, 108, 108, 108, 108, 108, 108, 108,
			108, 108, 108, 108, 108, 110
		})]
		public void put(IChannel ch)
		{
			ch.putObject(this.thresholds);
			ch.putInt(this.baseLevel);
			ch.putObject(this.amountDetail);
			ch.putInt(this.unrecognizedNoteCount);
			ch.putObject(this.altAmountDetail);
			ch.putInt(this.altUnrecognizedNoteCount);
			ch.putEnum(this.thresholdStatus);
			ch.putString(this.serialNumber);
			ch.putBoolean(this.empty);
			ch.putBoolean(this.full);
			ch.putEnum(this.removableStatus);
			ch.putBoolean(this.doubtful);
			ch.putBoolean(this.dispenseLocked);
			ch.putBoolean(this.disabled);
		}

		/// <summary>
		/// Reads the fields back in exactly the order put writes them; any other order would assign
		/// one field's data to another. Fields are assigned as they are read, so a ChannelException
		/// midway leaves the earlier fields replaced and the later ones unchanged.
		/// </summary>
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[LineNumberTable(new byte[]
		{
			13, 118, 108, 118, 108, 118, 108, 118, 108, 108,
			108, 118, 108, 108, 108
		})]
		public void get(IChannel ch)
		{
			// Object and enum reads pass the expected class to the channel and cast the result to
			// the field's type.
			this.thresholds = (Thresholds)ch.getObject(ClassLiteral<Thresholds>.Value);
			this.baseLevel = ch.getInt();
			this.amountDetail = (AmountDetail)ch.getObject(ClassLiteral<AmountDetail>.Value);
			this.unrecognizedNoteCount = ch.getInt();
			this.altAmountDetail = (AmountDetail)ch.getObject(ClassLiteral<AmountDetail>.Value);
			this.altUnrecognizedNoteCount = ch.getInt();
			this.thresholdStatus = (ThresholdStatus)ch.getEnum(ClassLiteral<ThresholdStatus>.Value);
			this.serialNumber = ch.getString();
			this.empty = ch.getBoolean();
			this.full = ch.getBoolean();
			this.removableStatus = (RemovableCassetteStatus)ch.getEnum(ClassLiteral<RemovableCassetteStatus>.Value);
			this.doubtful = ch.getBoolean();
			this.dispenseLocked = ch.getBoolean();
			this.disabled = ch.getBoolean();
		}

		public Thresholds getThresholds()
		{
			return this.thresholds;
		}

		public void setThresholds(Thresholds thresholds)
		{
			this.thresholds = thresholds;
		}

		public int getBaseLevel()
		{
			return this.baseLevel;
		}

		public void setBaseLevel(int baseLevel)
		{
			this.baseLevel = baseLevel;
		}

		public AmountDetail getAmountDetail()
		{
			return this.amountDetail;
		}

		public void setAmountDetail(AmountDetail amountDetail)
		{
			this.amountDetail = amountDetail;
		}

		public int getUnrecognizedNoteCount()
		{
			return this.unrecognizedNoteCount;
		}

		public void setUnrecognizedNoteCount(int unrecognizedNoteCount)
		{
			this.unrecognizedNoteCount = unrecognizedNoteCount;
		}

		/// <summary>
		/// The alt pair is a second amount detail with its own unrecognized-note count. It is
		/// stored, serialized and printed separately from the first pair, right after it.
		/// </summary>
		public AmountDetail getAltAmountDetail()
		{
			return this.altAmountDetail;
		}

		public void setAltAmountDetail(AmountDetail altAmountDetail)
		{
			this.altAmountDetail = altAmountDetail;
		}

		public int getAltUnrecognizedNoteCount()
		{
			return this.altUnrecognizedNoteCount;
		}

		public void setAltUnrecognizedNoteCount(int altUnrecognizedNoteCount)
		{
			this.altUnrecognizedNoteCount = altUnrecognizedNoteCount;
		}

		public ThresholdStatus getThresholdStatus()
		{
			return this.thresholdStatus;
		}

		public void setThresholdStatus(ThresholdStatus thresholdStatus)
		{
			this.thresholdStatus = thresholdStatus;
		}

		public string getSerialNumber()
		{
			return this.serialNumber;
		}

		public void setSerialNumber(string serialNumber)
		{
			this.serialNumber = serialNumber;
		}

		public bool isEmpty()
		{
			return this.empty;
		}

		public void setEmpty(bool empty)
		{
			this.empty = empty;
		}

		public bool isFull()
		{
			return this.full;
		}

		public void setFull(bool full)
		{
			this.full = full;
		}

		public RemovableCassetteStatus getRemovableStatus()
		{
			return this.removableStatus;
		}

		public void setRemovableStatus(RemovableCassetteStatus removableStatus)
		{
			this.removableStatus = removableStatus;
		}

		public bool isDoubtful()
		{
			return this.doubtful;
		}

		public void setDoubtful(bool doubtful)
		{
			this.doubtful = doubtful;
		}

		public bool isDispenseLocked()
		{
			return this.dispenseLocked;
		}

		public void setDispenseLocked(bool dispenseLocked)
		{
			this.dispenseLocked = dispenseLocked;
		}

		public bool isDisabled()
		{
			return this.disabled;
		}

		public void setDisabled(bool disabled)
		{
			this.disabled = disabled;
		}

		/// <summary>
		/// Builds text of the form {v1, v2, ..., v14}, with ", " between values in field order.
		/// StringBuffer.append(Object) writes a nested object's toString text, or "null" for a null
		/// reference. So a default-constructed instance starts with "{null, 0, null, 0, ...".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 107, 107, 109, 108, 109, 108, 109, 108, 109,
			108, 109, 108, 109, 108, 109, 108, 114, 108, 109,
			108, 109, 108, 109, 108, 109, 108, 109, 108, 109
		})]
		public override string toString()
		{
			StringBuffer stringBuffer = new StringBuffer("{");
			stringBuffer.append(this.thresholds);
			stringBuffer.append(", ");
			stringBuffer.append(this.baseLevel);
			stringBuffer.append(", ");
			stringBuffer.append(this.amountDetail);
			stringBuffer.append(", ");
			stringBuffer.append(this.unrecognizedNoteCount);
			stringBuffer.append(", ");
			stringBuffer.append(this.altAmountDetail);
			stringBuffer.append(", ");
			stringBuffer.append(this.altUnrecognizedNoteCount);
			stringBuffer.append(", ");
			stringBuffer.append(this.thresholdStatus);
			stringBuffer.append(", ");
			// The serial number is the only field passed through Formatter.quote, and parse reads
			// it back with parseString at the same position.
			stringBuffer.append(Formatter.quote(this.serialNumber));
			stringBuffer.append(", ");
			stringBuffer.append(this.empty);
			stringBuffer.append(", ");
			stringBuffer.append(this.full);
			stringBuffer.append(", ");
			stringBuffer.append(this.removableStatus);
			stringBuffer.append(", ");
			stringBuffer.append(this.doubtful);
			stringBuffer.append(", ");
			stringBuffer.append(this.dispenseLocked);
			stringBuffer.append(", ");
			stringBuffer.append(this.disabled);
			return stringBuffer.append("}").toString();
		}

		/// <summary>
		/// Consumes the layout toString produces: '{', each field separated by ',', then '}'.
		/// parseChar checks a separator between every pair of fields, so the order must match
		/// toString exactly. Fields are assigned as they are parsed, so a ParseException midway
		/// leaves the object partly updated.
		/// </summary>
		[Throws(new string[] { "java.text.ParseException" })]
		[LineNumberTable(new byte[]
		{
			160, 140, 104, 118, 104, 108, 104, 118, 104, 108,
			104, 118, 104, 108, 104, 118, 104, 108, 104, 108,
			104, 108, 104, 118, 104, 108, 104, 108, 104, 108,
			106
		})]
		public void parse(IParser p)
		{
			p.parseChar('{');
			this.thresholds = (Thresholds)p.parseObject(ClassLiteral<Thresholds>.Value);
			p.parseChar(',');
			this.baseLevel = p.parseInt();
			p.parseChar(',');
			this.amountDetail = (AmountDetail)p.parseObject(ClassLiteral<AmountDetail>.Value);
			p.parseChar(',');
			this.unrecognizedNoteCount = p.parseInt();
			p.parseChar(',');
			this.altAmountDetail = (AmountDetail)p.parseObject(ClassLiteral<AmountDetail>.Value);
			p.parseChar(',');
			this.altUnrecognizedNoteCount = p.parseInt();
			p.parseChar(',');
			this.thresholdStatus = (ThresholdStatus)p.parseEnum(ClassLiteral<ThresholdStatus>.Value);
			p.parseChar(',');
			this.serialNumber = p.parseString();
			p.parseChar(',');
			this.empty = p.parseBoolean();
			p.parseChar(',');
			this.full = p.parseBoolean();
			p.parseChar(',');
			this.removableStatus = (RemovableCassetteStatus)p.parseEnum(ClassLiteral<RemovableCassetteStatus>.Value);
			p.parseChar(',');
			this.doubtful = p.parseBoolean();
			p.parseChar(',');
			this.dispenseLocked = p.parseBoolean();
			p.parseChar(',');
			this.disabled = p.parseBoolean();
			p.parseChar('}');
		}

		/// <summary>
		/// The fields are internal, so other code in the same assembly can read or change them
		/// without the setters.
		/// </summary>
		internal Thresholds thresholds;

		internal int baseLevel;

		internal AmountDetail amountDetail;

		internal int unrecognizedNoteCount;

		internal AmountDetail altAmountDetail;

		internal int altUnrecognizedNoteCount;

		internal ThresholdStatus thresholdStatus;

		internal string serialNumber;

		internal bool empty;

		internal bool full;

		internal RemovableCassetteStatus removableStatus;

		internal bool doubtful;

		internal bool dispenseLocked;

		internal bool disabled;
	}
}
