using System;
using IKVM.Runtime;
using IKVM.Attributes;



namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// Implements an object that carries a set of information that is
	/// relevant to all operations and events.
	/// </summary>
	[Implements(new System.String[]{"com.wn.retail.cm.posif.ISerialize"})]
	public sealed class TransactionContext : System.Object, ISerialize
	{
		internal System.String clientTransactionId;
        internal System.String serverTransactionId;
		internal ClientTransactionType clientTransactionType;
		internal System.String clientAssistantUserId;
		internal System.String clientReasonCode;
        internal JournalCurrencyAmount[] targetAmount;
        internal System.String processId;
        internal System.String sourceServerTransactionId;
        internal System.String sourceClientTransactionId;
        internal System.String sourceTerminalId;
        internal System.String externalSafeBagId;
        internal JournalEntryAttribute[] metaInfo;
		
		internal System.String terminalId;
		internal System.String clientUserId;
		internal SessionType sessionType;
		internal java.util.Date startDate;
		internal java.util.Date endDate;

		/// <summary>
		/// Creates an uninitialized {@code TransactionContext} object.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 169, 136 })]
		public TransactionContext()
		{
		}
	
		/// <summary>
		/// Creates a {@code TransactionContext} object using the specified
		/// values.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 173, 136, 103, 103, 103, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104 })]
        public TransactionContext(System.String clientTransactionId, System.String serverTransactionId, 
			ClientTransactionType clientTransactionType, System.String clientAssistantUserId, 
			string clientReasonCode, JournalCurrencyAmount[] targetAmount, 
			String processId, String sourceServerTransactionId, String sourceClientTransactionId, string sourceTerminalId, 
			String externalSafeBagId, JournalEntryAttribute[] metaInfo, 
			System.String terminalId, System.String clientUserId, SessionType sessionType, 
			java.util.Date startDate, java.util.Date endDate):this()
		{
			this.clientTransactionId = clientTransactionId;
            this.serverTransactionId = serverTransactionId;
			this.clientTransactionType = clientTransactionType;
			this.clientAssistantUserId = clientAssistantUserId;
			this.clientReasonCode = clientReasonCode;
            this.targetAmount = targetAmount;
            
            this.processId = processId;
            this.sourceServerTransactionId = sourceServerTransactionId;
            this.sourceClientTransactionId = sourceClientTransactionId;
            this.sourceTerminalId = sourceTerminalId;
            this.externalSafeBagId = externalSafeBagId;
            this.metaInfo = metaInfo;
			
			this.terminalId = terminalId;
			this.clientUserId = clientUserId;
			this.sessionType = sessionType;
			this.startDate = startDate;
			this.endDate = endDate;
		}
	
		/// <summary>
		/// Serializes this object using the specified channel.
		/// </summary>
		/// <exception>
		/// ChannelException if a channel error occurs.
		/// </exception>
		[IKVM.Attributes.Throws(new System.String[]{"com.wn.retail.cm.posif.ChannelException"})]
        [IKVM.Attributes.LineNumberTable(new byte[] { 4, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 110 })]
		public void  put(IChannel ch)
		{
			ch.putString(clientTransactionId);
            ch.putString(serverTransactionId);
			ch.putEnum(clientTransactionType);
			ch.putString(clientAssistantUserId);
			ch.putString(clientReasonCode);
            ch.putArray(targetAmount);
            ch.putString(processId);
            ch.putString(sourceServerTransactionId);
            ch.putString(sourceClientTransactionId);
            ch.putString(sourceTerminalId);
            ch.putString(externalSafeBagId);
            ch.putArray(metaInfo);
			ch.putString(terminalId);
			ch.putString(clientUserId);
			ch.putEnum(sessionType);
			ch.putDate(startDate);
			ch.putDate(endDate);
		}

		/// <summary>
		/// De-serializes this object using the specified channel.
		/// </summary>
		/// <exception>
		/// <tt>ChannelException</tt> if a channel error
		/// occurs.
		/// </exception>
		[IKVM.Attributes.Throws(new System.String[]{"com.wn.retail.cm.posif.ChannelException"})]
        [IKVM.Attributes.LineNumberTable(new byte[] { 25, 108, 108, 118, 108, 108, 118, 108, 108, 108, 108, 108, 118, 108, 108, 118, 108, 108 })]
		public void  get(IChannel ch)
		{
			clientTransactionId = ch.getString();
            serverTransactionId = ch.getString();
			clientTransactionType = (ClientTransactionType) ch.getEnum(ikvm.@internal.ClassLiteral<ClientTransactionType>.Value);
			clientAssistantUserId = ch.getString();
			clientReasonCode = ch.getString();
            targetAmount = (JournalCurrencyAmount[])ch.getArray(ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
            processId = ch.getString();
            sourceServerTransactionId = ch.getString();
            sourceClientTransactionId = ch.getString();
            sourceTerminalId = ch.getString();
            externalSafeBagId = ch.getString();
            metaInfo = (JournalEntryAttribute[])ch.getArray(ikvm.@internal.ClassLiteral<JournalEntryAttribute>.Value);
			terminalId = ch.getString();
			clientUserId = ch.getString();
			sessionType = (SessionType) ch.getEnum(ikvm.@internal.ClassLiteral<SessionType>.Value);
			startDate = ch.getDate();
			endDate = ch.getDate();
		}
	
		/// <summary>
		/// Returns the value of the client transaction id.
		/// </summary>
		/// <returns> the client transaction id </returns>
		public System.String getClientTransactionId()
		{
			return clientTransactionId;
		}
	
		/// <summary>
		/// Sets the client transaction id to the specified value.
		/// </summary>
		/// <param name="clientTransactionId"> the client transaction id to set </param>
		public void  setClientTransactionId(System.String clientTransactionId)
		{
			this.clientTransactionId = clientTransactionId;
		}
	
		/// <summary>
		/// Returns the value of the server transaction id.
		/// </summary>
		/// <returns> the server transaction id </returns>
		public System.String getServerTransactionId()
		{
			return serverTransactionId;
		}
	
		/// <summary>
		/// Sets the server transaction id to the specified value.
		/// </summary>
		/// <param name="serverTransactionId"> the server transaction id to set </param>
		public void  setServerTransactionId(System.String serverTransactionId)
		{
			this.serverTransactionId = serverTransactionId;
		}
	
		/// <summary>
		/// Returns the value of the client transaction type.
		/// </summary>
		/// <returns> the client transaction type </returns>
		public ClientTransactionType getClientTransactionType()
		{
			return clientTransactionType;
		}
	
		/// <summary>
		/// Sets the client transaction type to the specified value.
		/// </summary>
		/// <param name="clientTransactionType"> the client transaction type to set </param>
		public void  setClientTransactionType(ClientTransactionType clientTransactionType)
		{
			this.clientTransactionType = clientTransactionType;
		}
	
		/// <summary>
		/// Returns the value of the client assistant user id.
		/// </summary>
		/// <returns> the client assistant user id </returns>
		public System.String getClientAssistantUserId()
		{
			return clientAssistantUserId;
		}
	
		/// <summary>
		/// Sets the client assistant user id to the specified value.
		/// </summary>
		/// <param name="clientAssistantUserId"> the client assistant user id to set </param>
		public void  setClientAssistantUserId(System.String clientAssistantUserId)
		{
			this.clientAssistantUserId = clientAssistantUserId;
		}
	
		/// <summary>
		/// Returns the value of the client reason code.
		/// </summary>
		/// <returns> the client reason code </returns>
		public System.String getClientReasonCode()
		{
			return clientReasonCode;
		}
	
		/// <summary>
		/// Sets the client reason code to the specified value.
		/// </summary>
		/// <param name="clientReasonCode"> the client reason code to set </param>
		public void  setClientReasonCode(System.String clientReasonCode)
		{
			this.clientReasonCode = clientReasonCode;
		}
	
		/// <summary>
		/// Returns the value of the target amount.
		/// </summary>
		/// <returns> the target amount </returns>
		public JournalCurrencyAmount[] getTargetAmount()
		{
			return targetAmount;
		}
	
		/// <summary>
		/// Sets the target amount to the specified value.
		/// </summary>
		/// <param name="targetAmount"> the target amount to set </param>
		public void  setTargetAmount(JournalCurrencyAmount[] targetAmount)
		{
			this.targetAmount = targetAmount;
		}
	
		/// <summary>
		/// Returns the value of the process id.
		/// </summary>
		/// <returns> the process id </returns>
		public System.String getProcessId()
		{
			return processId;
		}
	
		/// <summary>
		/// Sets the process id to the specified value.
		/// </summary>
		/// <param name="processId"> the process id to set </param>
		public void  setProcessId(System.String processId)
		{
			this.processId = processId;
		}
	
		/// <summary>
		/// Returns the value of the source server transaction id.
		/// </summary>
		/// <returns> the source server transaction id </returns>
		public System.String getSourceServerTransactionId()
		{
			return sourceServerTransactionId;
		}
	
		/// <summary>
		/// Sets the source server transaction id to the specified value.
		/// </summary>
		/// <param name="sourceServerTransactionId"> the source server transaction id to set </param>
		public void  setSourceServerTransactionId(System.String sourceServerTransactionId)
		{
			this.sourceServerTransactionId = sourceServerTransactionId;
		}
	
		/// <summary>
		/// Returns the value of the source client transaction id.
		/// </summary>
		/// <returns> the source client transaction id </returns>
		public System.String getSourceClientTransactionId()
		{
			return sourceClientTransactionId;
		}
	
		/// <summary>
		/// Sets the source client transaction id to the specified value.
		/// </summary>
		/// <param name="sourceClientTransactionId"> the source client transaction id to set </param>
		public void  setSourceClientTransactionId(System.String sourceClientTransactionId)
		{
			this.sourceClientTransactionId = sourceClientTransactionId;
		}
	
		/// <summary>
		/// Returns the value of the source terminal id.
		/// </summary>
		/// <returns> the source terminal id </returns>
		public System.String getSourceTerminalId()
		{
			return sourceTerminalId;
		}
	
		/// <summary>
		/// Sets the source terminal id to the specified value.
		/// </summary>
		/// <param name="sourceTerminalId"> the source terminal id to set </param>
		public void  setSourceTerminalId(System.String sourceTerminalId)
		{
			this.sourceTerminalId = sourceTerminalId;
		}
	
		/// <summary>
		/// Returns the value of the external safe bag id.
		/// </summary>
		/// <returns> the external safe bag id </returns>
		public System.String getExternalSafeBagId()
		{
			return externalSafeBagId;
		}
	
		/// <summary>
		/// Sets the external safe bag id to the specified value.
		/// </summary>
		/// <param name="externalSafeBagId"> the external safe bag id to set </param>
		public void  setExternalSafeBagId(System.String externalSafeBagId)
		{
			this.externalSafeBagId = externalSafeBagId;
		}
	
		/// <summary>
		/// Returns the value of the meta info.
		/// </summary>
		/// <returns> the meta info </returns>
		public JournalEntryAttribute[] getMetaInfo()
		{
			return metaInfo;
		}
	
		/// <summary>
		/// Sets the meta info to the specified value.
		/// </summary>
		/// <param name="metaInfo"> the meta info to set </param>
		public void  setMetaInfo(JournalEntryAttribute[] metaInfo)
		{
			this.metaInfo = metaInfo;
		}
	
		/// <summary>
		/// Returns the value of the terminal id.
		/// </summary>
		/// <returns> the terminal id </returns>
		public System.String getTerminalId()
		{
			return terminalId;
		}
	
		/// <summary>
		/// Sets the terminal id to the specified value.
		/// </summary>
		/// <param name="terminalId"> the terminal id to set </param>
		public void  setTerminalId(System.String terminalId)
		{
			this.terminalId = terminalId;
		}
	
		/// <summary>
		/// Returns the value of the client user id.
		/// </summary>
		/// <returns> the client user id </returns>
		public System.String getClientUserId()
		{
			return clientUserId;
		}
	
		/// <summary>
		/// Sets the client user id to the specified value.
		/// </summary>
		/// <param name="clientUserId"> the client user id to set </param>
		public void  setClientUserId(System.String clientUserId)
		{
			this.clientUserId = clientUserId;
		}
	
		/// <summary>
		/// Returns the value of the session type.
		/// </summary>
		/// <returns> the session type </returns>
		public SessionType getSessionType()
		{
			return sessionType;
		}
	
		/// <summary>
		/// Sets the session type to the specified value.
		/// </summary>
		/// <param name="sessionType"> the session type to set </param>
		public void  setSessionType(SessionType sessionType)
		{
			this.sessionType = sessionType;
		}
	
		/// <summary>
		/// Returns the value of the start date.
		/// </summary>
		/// <returns> the start date </returns>
		public java.util.Date getStartDate()
		{
			return startDate;
		}
	
		/// <summary>
		/// Sets the start date to the specified value.
		/// </summary>
		/// <param name="startDate"> the start date to set </param>
		public void  setStartDate(java.util.Date startDate)
		{
			this.startDate = startDate;
		}
	
		/// <summary>
		/// Returns the value of the end date.
		/// </summary>
		/// <returns> the end date </returns>
		public java.util.Date getEndDate()
		{
			return endDate;
		}
	
		/// <summary>
		/// Sets the end date to the specified value.
		/// </summary>
		/// <param name="endDate"> the end date to set </param>
		public void  setEndDate(java.util.Date endDate)
		{
			this.endDate = endDate;
		}
	
	
		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 160, 152, 107, 114, 108, 114, 108, 109, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 109, 108, 114, 108, 114 })]
		public override System.String ToString()
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder("{");
			b.Append(Formatter.quote(clientTransactionId));
			b.Append(", ");
            b.Append(Formatter.quote(serverTransactionId));
            b.Append(", ");
			b.Append(clientTransactionType);
			b.Append(", ");
			b.Append(Formatter.quote(clientAssistantUserId));
			b.Append(", ");
			b.Append(Formatter.quote(clientReasonCode));
			b.Append(", ");
            b.Append(java.util.Arrays.toString((object[])targetAmount));
            b.Append(", ");
            b.Append(Formatter.quote(processId));
            b.Append(", ");
            b.Append(Formatter.quote(sourceServerTransactionId));
            b.Append(", ");
            b.Append(Formatter.quote(sourceClientTransactionId));
            b.Append(", ");
            b.Append(Formatter.quote(sourceTerminalId));
            b.Append(", ");
            b.Append(Formatter.quote(externalSafeBagId));
            b.Append(", ");
            b.Append(java.util.Arrays.toString((object[])metaInfo));
            b.Append(", ");
			b.Append(Formatter.quote(terminalId));
			b.Append(", ");
			b.Append(Formatter.quote(clientUserId));
			b.Append(", ");
			b.Append(sessionType);
			b.Append(", ");
			b.Append(Formatter.format(startDate));
			b.Append(", ");
			b.Append(Formatter.format(endDate));
			return b.Append("}").ToString();
		}
	
		/// <summary>
		/// De-serializes this object from the specified string encoding.
		/// </summary>
		/// <exception>
		/// ParseException if the string representation is not well-formed.
		/// </exception>
		[IKVM.Attributes.Throws(new System.String[]{"java.text.ParseException"})]
        [IKVM.Attributes.LineNumberTable(new byte[] { 160, 191, 104, 108, 104, 108, 104, 118, 104, 108, 104, 108, 104, 118, 104, 108, 104, 108, 104, 108, 104, 108, 104, 108, 104, 118, 104, 108, 104, 108, 104, 118, 104, 108, 104, 108, 106 })]
		public void  parse(IParser p)
		{
			p.parseChar('{');
			clientTransactionId = p.parseString();
			p.parseChar(',');
            serverTransactionId = p.parseString();
            p.parseChar(',');
			clientTransactionType = (ClientTransactionType) p.parseEnum(ikvm.@internal.ClassLiteral<ClientTransactionType>.Value);
			p.parseChar(',');
			clientAssistantUserId = p.parseString();
			p.parseChar(',');
			clientReasonCode = p.parseString();
			p.parseChar(',');
            targetAmount = (JournalCurrencyAmount[])p.parseArray(ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
            p.parseChar(',');
            processId = p.parseString();
            p.parseChar(',');
            sourceServerTransactionId = p.parseString();
            p.parseChar(',');
            sourceClientTransactionId = p.parseString();
            p.parseChar(',');
            sourceTerminalId = p.parseString();
            p.parseChar(',');
            externalSafeBagId = p.parseString();
            p.parseChar(',');
            metaInfo = (JournalEntryAttribute[])p.parseArray(ikvm.@internal.ClassLiteral<JournalEntryAttribute>.Value);
            p.parseChar(',');
			terminalId = p.parseString();
			p.parseChar(',');
			clientUserId = p.parseString();
			p.parseChar(',');
			sessionType = (SessionType) p.parseEnum(ikvm.@internal.ClassLiteral<SessionType>.Value);
			p.parseChar(',');
			startDate = p.parseDate();
			p.parseChar(',');
			endDate = p.parseDate();
			p.parseChar('}');
		}
	}
}
