/*
 * Identifies a client by a session type and a terminal id, and converts that pair to and from two
 * forms. put and get send it over an IChannel as an enum followed by a string. toString and parse
 * use a braced text form, with the terminal id passed through Formatter.quote. Each pair must keep
 * the same order.
 */
using System;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;

namespace com.wn.retail.cm.posif
{

	
	public sealed class ClientId : java.lang.Object, ISerialize
	{
		/// <summary>
		/// Leaves both fields null until the caller calls get, parse or the setters.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 151, 136 })]
		public ClientId()
		{
		}

		[LineNumberTable(new byte[] { 159, 155, 136, 103, 103 })]
		public ClientId(SessionType sessionType, string terminalId)
		{
			this.sessionType = sessionType;
			this.terminalId = terminalId;
		}

		/// <summary>
		/// Writes the enum first and then the string; get reads them in that same order.
		/// </summary>
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[LineNumberTable(new byte[] { 159, 163, 108, 110 })]
		public void put(IChannel ch)
		{
			ch.putEnum(this.sessionType);
			ch.putString(this.terminalId);
		}

		[LineNumberTable(new byte[] { 159, 169, 118, 108 })]
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		public void get(IChannel ch)
		{
			this.sessionType = (SessionType)ch.getEnum(ClassLiteral<SessionType>.Value);
			this.terminalId = ch.getString();
		}

		public SessionType getSessionType()
		{
			return this.sessionType;
		}

		public void setSessionType(SessionType sessionType)
		{
			this.sessionType = sessionType;
		}

		public string getTerminalId()
		{
			return this.terminalId;
		}

		public void setTerminalId(string terminalId)
		{
			this.terminalId = terminalId;
		}

		/// <summary>
		/// Produces text that parse consumes: '{', the session type, ", ", the quoted terminal id,
		/// then '}'. A null session type appears as "null".
		/// </summary>
		[LineNumberTable(new byte[] { 3, 107, 109, 108, 114 })]
		public override string toString()
		{
			StringBuffer stringBuffer = new StringBuffer("{");
			stringBuffer.append(this.sessionType);
			stringBuffer.append(", ");
			stringBuffer.append(Formatter.quote(this.terminalId));
			return stringBuffer.append("}").toString();
		}

		/// <summary>
		/// Expects '{', the enum, ',', the string and '}' in turn. sessionType is assigned before
		/// the terminal id is parsed, so a ParseException after it leaves the object partly
		/// updated.
		/// </summary>
		[Throws(new string[] { "java.text.ParseException" })]
		[LineNumberTable(new byte[] { 12, 104, 118, 104, 108, 106 })]
		public void parse(IParser p)
		{
			p.parseChar('{');
			this.sessionType = (SessionType)p.parseEnum(ClassLiteral<SessionType>.Value);
			p.parseChar(',');
			this.terminalId = p.parseString();
			p.parseChar('}');
		}

		internal SessionType sessionType;

		internal string terminalId;
	}
}
