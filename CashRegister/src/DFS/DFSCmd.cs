/*
 * Defines the JSON shapes for the command endpoint. Requests derive from DFSCmd, whose Command
 * property carries the name each subclass passes to its base constructor. Responses are plain
 * property bags filled by deserialisation. Objects returns tax objects with their cash registers,
 * and CashRegisterState takes a fiscal number and returns the state, shift and next local number.
 */
using System;
using CashRegister.Core;

namespace CashRegister.DFS
{

	class DFSCmd
	{
		public string Command
		{
			get;
			set;
		}

		public DFSCmd( string name)
		{
			Command = name;
		}
	}

	#region Objects

	class CmdObjectsReq : DFSCmd
	{
		public CmdObjectsReq() : base("Objects")
		{
			
		}
	}

	public class CmdObjectsResp
	{
		public TaxObjectItem[] TaxObjects
		{
			get;
			set;
		}
	}
	
	public class TaxObjectItem
	{
		public string Address
		{
			get;
			set;
		}
		public string Guid
		{
			get;
			set;
		}
		public string Name
		{
			get;
			set;
		}
		public long Tin
		{
			get;
			set;
		}

		public CashRegisterItem[] CashRegisters
		{
			get;
			set;
		}
	}

	public class CashRegisterItem
	{
		public long NumFiscal
		{
			get;
			set;
		}
		public int NumLocal
		{
			get;
			set;
		}
	}
	#endregion

	#region CashRegisterState
	class CmdCashRegisterStateReq : DFSCmd
	{
		public CmdCashRegisterStateReq () : base("CashRegisterState")
		{

		}
		public long NumFiscal
		{
			get;
			set;
		}
	}

	public class CmdCashRegisterStateResp
	{
		public CashRegisterState State
		{
			get;
			set;
		}

		public int ShiftId
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}
		public string IssuerId
		{
			get;
			set;
		}
		public string Serial
		{
			get;
			set;
		}

		public long NextLocalNum
		{
			get;
			set;
		}
	}

	#endregion

}
