/*
 * Holds one journal record of fifteen fields: a journal entry, two flags, an end date, three
 * strings, a status, an operation type and six arrays of denomination counts. The fields follow
 * one fixed order in four methods. put writes them to an IChannel and get reads them back.
 * toString renders them as brace-enclosed, comma-separated text and parse reads that text back. A
 * pair only round-trips while both of its methods keep the same order, because moving or adding a
 * field on one side shifts every later field. The accessors and the full constructor store and
 * return references as given, with no copying or checks.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.wn.retail.cm.posif
{
	using System;
	using ParseException = java.text.ParseException;
	using StringBuffer = java.lang.StringBuffer;
	using Arrays = java.util.Arrays;
	using Date = java.util.Date;

	/// <summary>
	/// The no-argument constructor leaves every reference field null and both flags false. That is
	/// the state get or parse start from before they overwrite each field.
	/// </summary>
	public sealed class JournalEntryMedium : java.lang.Object, ISerialize
	{
		/// <summary>
		/// Written first and read first; get asks the channel explicitly for a JournalEntry.
		/// </summary>
		internal JournalEntry journalEntry;
		internal bool doubtFlag;
		internal Date endDate;
		internal string uuid;
		internal string errorCode;
		internal string deviceSerialNumber;
		internal JournalEntryStatus journalEntryStatus;
		internal bool revision;
		internal OperationType operationType;
		/// <summary>
		/// The six arrays are written, read, printed and parsed in the declaration order of these
		/// fields, and null is accepted for any of them.
		/// </summary>
		internal JournalDenominationCount[] mediumStockBeforeOperation;
		internal JournalDenominationCount[] mediumStockAfterOperation;
		internal JournalDenominationCount[] mediumDelta;
		internal JournalDenominationCount[] mediumStockBeforeAltDelta;
		internal JournalDenominationCount[] mediumStockAfterAltDelta;
		internal JournalDenominationCount[] mediumDeltaAltDelta;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JournalEntryMedium()
		{
		}

		/// <summary>
		/// Assigns every argument directly without validation, so the arrays stay shared with the
		/// caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JournalEntryMedium(JournalEntry journalEntry, bool doubtFlag, Date endDate, string uuid, string errorCode, string deviceSerialNumber, JournalEntryStatus journalEntryStatus, bool revision, OperationType operationType, JournalDenominationCount[] mediumStockBeforeOperation, JournalDenominationCount[] mediumStockAfterOperation, JournalDenominationCount[] mediumDelta, JournalDenominationCount[] mediumStockBeforeAltDelta, JournalDenominationCount[] mediumStockAfterAltDelta, JournalDenominationCount[] mediumDeltaAltDelta)
		{
			this.journalEntry = journalEntry;
			this.doubtFlag = doubtFlag;
			this.endDate = endDate;
			this.uuid = uuid;
			this.errorCode = errorCode;
			this.deviceSerialNumber = deviceSerialNumber;
			this.journalEntryStatus = journalEntryStatus;
			this.revision = revision;
			this.operationType = operationType;
			this.mediumStockBeforeOperation = mediumStockBeforeOperation;
			this.mediumStockAfterOperation = mediumStockAfterOperation;
			this.mediumDelta = mediumDelta;
			this.mediumStockBeforeAltDelta = mediumStockBeforeAltDelta;
			this.mediumStockAfterAltDelta = mediumStockAfterAltDelta;
			this.mediumDeltaAltDelta = mediumDeltaAltDelta;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void put(IChannel ch)
		{
			// This sequence is the channel format: get must read the same types in the same order.
			// For example, the boolean doubtFlag comes second here and in get.
			ch.putObject(journalEntry);
			ch.putBoolean(doubtFlag);
			ch.putDate(endDate);
			ch.putString(uuid);
			ch.putString(errorCode);
			ch.putString(deviceSerialNumber);
			ch.putEnum(journalEntryStatus);
			ch.putBoolean(revision);
			ch.putEnum(operationType);
			ch.putArray(mediumStockBeforeOperation);
			ch.putArray(mediumStockAfterOperation);
			ch.putArray(mediumDelta);
			ch.putArray(mediumStockBeforeAltDelta);
			ch.putArray(mediumStockAfterAltDelta);
			ch.putArray(mediumDeltaAltDelta);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void get(IChannel ch)
		{
			// The cast throws InvalidCastException if the channel yields another type. Every later
			// read depends on this one consuming exactly what putObject wrote.
			journalEntry = (JournalEntry)ch.getObject(typeof(JournalEntry));
			doubtFlag = ch.getBoolean();
			endDate = ch.getDate();
			uuid = ch.getString();
			errorCode = ch.getString();
			deviceSerialNumber = ch.getString();
			journalEntryStatus = (JournalEntryStatus)ch.getEnum(typeof(JournalEntryStatus));
			revision = ch.getBoolean();
			operationType = (OperationType)ch.getEnum(typeof(OperationType));
			// getArray is given the element type and its result is cast to the array type; these
			// six reads must pair one for one with the putArray calls in put.
			mediumStockBeforeOperation = (JournalDenominationCount[])ch.getArray(typeof(JournalDenominationCount));
			mediumStockAfterOperation = (JournalDenominationCount[])ch.getArray(typeof(JournalDenominationCount));
			mediumDelta = (JournalDenominationCount[])ch.getArray(typeof(JournalDenominationCount));
			mediumStockBeforeAltDelta = (JournalDenominationCount[])ch.getArray(typeof(JournalDenominationCount));
			mediumStockAfterAltDelta = (JournalDenominationCount[])ch.getArray(typeof(JournalDenominationCount));
			mediumDeltaAltDelta = (JournalDenominationCount[])ch.getArray(typeof(JournalDenominationCount));
		}

		public JournalEntry getJournalEntry()
		{
			return journalEntry;
		}

		public void setJournalEntry(JournalEntry journalEntry)
		{
			this.journalEntry = journalEntry;
		}

		public bool isDoubtFlag()
		{
			return doubtFlag;
		}

		public void setDoubtFlag(bool doubtFlag)
		{
			this.doubtFlag = doubtFlag;
		}

		public Date getEndDate()
		{
			return endDate;
		}

		public void setEndDate(Date endDate)
		{
			this.endDate = endDate;
		}

		public string getUuid()
		{
			return uuid;
		}

		public void setUuid(string uuid)
		{
			this.uuid = uuid;
		}

		public string getErrorCode()
		{
			return errorCode;
		}

		public void setErrorCode(string errorCode)
		{
			this.errorCode = errorCode;
		}

		public string getDeviceSerialNumber()
		{
			return deviceSerialNumber;
		}

		public void setDeviceSerialNumber(string deviceSerialNumber)
		{
			this.deviceSerialNumber = deviceSerialNumber;
		}

		public JournalEntryStatus getJournalEntryStatus()
		{
			return journalEntryStatus;
		}

		public void setJournalEntryStatus(JournalEntryStatus journalEntryStatus)
		{
			this.journalEntryStatus = journalEntryStatus;
		}

		public bool isRevision()
		{
			return revision;
		}

		public void setRevision(bool revision)
		{
			this.revision = revision;
		}

		public OperationType getOperationType()
		{
			return operationType;
		}

		public void setOperationType(OperationType operationType)
		{
			this.operationType = operationType;
		}

		/// <summary>
		/// Returns the stored array itself, so changes the caller makes to its elements are seen by
		/// this object and by later put or toString calls.
		/// </summary>
		public JournalDenominationCount[] getMediumStockBeforeOperation()
		{
			return mediumStockBeforeOperation;
		}

		/// <summary>
		/// Keeps the caller's array reference, so later changes the caller makes to that array show
		/// up here.
		/// </summary>
		public void setMediumStockBeforeOperation(JournalDenominationCount[] mediumStockBeforeOperation)
		{
			this.mediumStockBeforeOperation = mediumStockBeforeOperation;
		}

		public JournalDenominationCount[] getMediumStockAfterOperation()
		{
			return mediumStockAfterOperation;
		}

		public void setMediumStockAfterOperation(JournalDenominationCount[] mediumStockAfterOperation)
		{
			this.mediumStockAfterOperation = mediumStockAfterOperation;
		}

		public JournalDenominationCount[] getMediumDelta()
		{
			return mediumDelta;
		}

		public void setMediumDelta(JournalDenominationCount[] mediumDelta)
		{
			this.mediumDelta = mediumDelta;
		}

		public JournalDenominationCount[] getMediumStockBeforeAltDelta()
		{
			return mediumStockBeforeAltDelta;
		}

		public void setMediumStockBeforeAltDelta(JournalDenominationCount[] mediumStockBeforeAltDelta)
		{
			this.mediumStockBeforeAltDelta = mediumStockBeforeAltDelta;
		}

		public JournalDenominationCount[] getMediumStockAfterAltDelta()
		{
			return mediumStockAfterAltDelta;
		}

		public void setMediumStockAfterAltDelta(JournalDenominationCount[] mediumStockAfterAltDelta)
		{
			this.mediumStockAfterAltDelta = mediumStockAfterAltDelta;
		}

		public JournalDenominationCount[] getMediumDeltaAltDelta()
		{
			return mediumDeltaAltDelta;
		}

		public void setMediumDeltaAltDelta(JournalDenominationCount[] mediumDeltaAltDelta)
		{
			this.mediumDeltaAltDelta = mediumDeltaAltDelta;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// The text opens with '{', separates fields with ", " and closes with '}', the same
			// delimiters parse consumes.
			StringBuffer sb = new StringBuffer("{");
			// The object cast selects StringBuffer.append(Object), which writes "null" for a
			// missing entry instead of failing.
			sb.append((object)journalEntry);
			sb.append(", ");
			sb.append(doubtFlag);
			sb.append(", ");
			sb.append(Formatter.format(endDate));
			sb.append(", ");
			// Strings pass through Formatter.quote, while the enums and booleans are appended
			// bare.
			sb.append(Formatter.quote(uuid));
			sb.append(", ");
			sb.append(Formatter.quote(errorCode));
			sb.append(", ");
			sb.append(Formatter.quote(deviceSerialNumber));
			sb.append(", ");
			sb.append((object)journalEntryStatus);
			sb.append(", ");
			sb.append(revision);
			sb.append(", ");
			sb.append((object)operationType);
			sb.append(", ");
			// The cast to object[] selects Arrays.toString(Object[]), which prints elements as
			// "[a, b]" and a null array as "null".
			sb.append(Arrays.toString((object[])mediumStockBeforeOperation));
			sb.append(", ");
			sb.append(Arrays.toString((object[])mediumStockAfterOperation));
			sb.append(", ");
			sb.append(Arrays.toString((object[])mediumDelta));
			sb.append(", ");
			sb.append(Arrays.toString((object[])mediumStockBeforeAltDelta));
			sb.append(", ");
			sb.append(Arrays.toString((object[])mediumStockAfterAltDelta));
			sb.append(", ");
			sb.append(Arrays.toString((object[])mediumDeltaAltDelta));
			return sb.append("}").toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void parse(IParser p)
		{
			// Reads text in the toString layout. Each parseChar expects the delimiter at that
			// position, so the text must hold exactly these fifteen fields in this order.
			p.parseChar('{');
			journalEntry = (JournalEntry)p.parseObject(typeof(JournalEntry));
			p.parseChar(',');
			doubtFlag = p.parseBoolean();
			p.parseChar(',');
			endDate = p.parseDate();
			p.parseChar(',');
			uuid = p.parseString();
			p.parseChar(',');
			errorCode = p.parseString();
			p.parseChar(',');
			deviceSerialNumber = p.parseString();
			p.parseChar(',');
			journalEntryStatus = (JournalEntryStatus)p.parseEnum(typeof(JournalEntryStatus));
			p.parseChar(',');
			revision = p.parseBoolean();
			p.parseChar(',');
			operationType = (OperationType)p.parseEnum(typeof(OperationType));
			p.parseChar(',');
			mediumStockBeforeOperation = (JournalDenominationCount[])p.parseArray(typeof(JournalDenominationCount));
			p.parseChar(',');
			mediumStockAfterOperation = (JournalDenominationCount[])p.parseArray(typeof(JournalDenominationCount));
			p.parseChar(',');
			mediumDelta = (JournalDenominationCount[])p.parseArray(typeof(JournalDenominationCount));
			p.parseChar(',');
			mediumStockBeforeAltDelta = (JournalDenominationCount[])p.parseArray(typeof(JournalDenominationCount));
			p.parseChar(',');
			mediumStockAfterAltDelta = (JournalDenominationCount[])p.parseArray(typeof(JournalDenominationCount));
			p.parseChar(',');
			mediumDeltaAltDelta = (JournalDenominationCount[])p.parseArray(typeof(JournalDenominationCount));
			// Consuming the closing brace leaves the parser positioned just after this record.
			p.parseChar('}');
		}
	}
}
