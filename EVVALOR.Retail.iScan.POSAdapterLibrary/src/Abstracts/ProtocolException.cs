/*
 * Exception type that carries only a message, passed to System.Exception.
 */
using System;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts
{
	public class ProtocolException: System.Exception
	{
		public ProtocolException(string message): base(message)
		{
		}
	}
}
