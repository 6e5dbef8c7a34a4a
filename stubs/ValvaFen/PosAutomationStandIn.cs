/*
 * Stand-in for the POS automation COM component whose events ValvaFen's event provider connects
 * to (the real component is a Windows COM server that cannot be had here). It is a managed
 * connection point container with one connection point for _INCRPosAutomationEvents: Advise keeps
 * the sink under a new cookie, Unadvise drops it, and FireOnCommand/FireReadyStateChange call every
 * advised sink the way the component raises its events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace ValvaFen.StandIn
{
	public class PosAutomationStandIn : IConnectionPointContainer, IConnectionPoint
	{
		private readonly Dictionary<int, _INCRPosAutomationEvents> sinks = new Dictionary<int, _INCRPosAutomationEvents>();
		private int lastCookie;

		public int SinkCount { get { return sinks.Count; } }

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != typeof(_INCRPosAutomationEvents).GUID)
				throw new ArgumentException("No connection point for " + riid);
			ppCP = this;
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotSupportedException();
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			pIID = typeof(_INCRPosAutomationEvents).GUID;
		}

		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
		{
			ppCPC = this;
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			pdwCookie = ++lastCookie;
			sinks.Add(pdwCookie, (_INCRPosAutomationEvents)pUnkSink);
		}

		public void Unadvise(int dwCookie)
		{
			if (!sinks.Remove(dwCookie))
				throw new ArgumentException("Unknown cookie " + dwCookie);
		}

		public void EnumConnections(out IEnumConnections ppEnum)
		{
			throw new NotSupportedException();
		}

		public void FireOnCommand(string command)
		{
			foreach (var sink in new List<_INCRPosAutomationEvents>(sinks.Values))
				sink.OnCommand(command);
		}

		public void FireReadyStateChange(int readyState)
		{
			foreach (var sink in new List<_INCRPosAutomationEvents>(sinks.Values))
				sink.ReadyStateChange(readyState);
		}
	}
}
