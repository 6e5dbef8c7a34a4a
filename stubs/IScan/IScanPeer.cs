// Stand-in for the iScan self-scanning system at the other end of the iScan adapter library (EVVALOR.Retail.iScan.POSAdapterLibrary).
// It connects to the adapter's four channels, reads the protocol version, calls the POS through the
// main and cancel channels with the library's own method classes, and answers the POS events
// (customer status text, cancel of a POS event) from its own display state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Methods;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace Stubs.IScan
{
	public class IScanPeer : IDisposable
	{
		private class Channel
		{
			public TcpClient Client;
			public DataInputStream In;
			public DataOutputStream Out;
		}

		private readonly List<Channel> channels = new List<Channel>();
		private Channel main, cancel;
		public readonly List<string> CustomerTexts = new List<string>();
		public int CancelledPosEvents;

		public string Version { get; private set; }

		public IScanPeer(string host, int mainPort, int cancelPort, int posEventsPort, int cancelPosEventsPort)
		{
			main = Open(host, mainPort);
			cancel = Open(host, cancelPort);
			Serve(Open(host, posEventsPort));
			Serve(Open(host, cancelPosEventsPort));
			Version = main.In.ReadUTF();
		}

		private Channel Open(string host, int port)
		{
			for (int attempt = 0; ; attempt++)
			{
				try
				{
					var client = new TcpClient(host, port);
					Stream stream = new BufferedStream(client.GetStream());
					var channel = new Channel { Client = client, In = new DataInputStream(stream), Out = new DataOutputStream(stream) };
					channels.Add(channel);
					return channel;
				}
				catch (SocketException) when (attempt < 50)
				{
					Thread.Sleep(100); // the adapter may not listen yet
				}
			}
		}

		/// <summary>Calls the POS: cancelGroup methods on the cancel channel, all others on the main channel.</summary>
		public BasicReturn Call(BasicMethod method)
		{
			Channel channel = method.GroupId() == "cancelGroup" ? cancel : main;
			lock (channel)
			{
				IfcAbstractObject.AppendStringTo(method.MethodName(), channel.Out);
				method.WriteParametersTo(channel.Out);
				channel.Out.Flush();
				method.ReadReturnFrom(channel.In);
			}
			return method.Returned;
		}

		private void Serve(Channel channel)
		{
			var thread = new Thread(() =>
			{
				try
				{
					while (true)
					{
						Answer(IfcAbstractObject.ReadStringFrom(channel.In), channel);
						channel.Out.Flush();
					}
				}
				catch (Exception) { } // connection closed
			});
			thread.IsBackground = true;
			thread.Start();
		}

		private void Answer(string methodName, Channel channel)
		{
			var ok = new IfcResult { Id = IfcResult.IFC_OK };
			BasicMethod method;
			switch (methodName)
			{
				case "customerStatusText":
					var customer = new CustomerStatusTextMethod();
					customer.ReadParametersFrom(channel.In);
					lock (CustomerTexts) CustomerTexts.Add(customer.Message.UntranslatableText);
					customer.Returned = new IfcCustomerStatusTextReturn { Result = ok };
					method = customer;
					break;
				case "cancelPosEvent":
					method = new CancelPosEventMethod();
					method.ReadParametersFrom(channel.In);
					Interlocked.Increment(ref CancelledPosEvents);
					method.Returned = new IfcCancelPosEventReturn { Result = ok };
					break;
				default:
					throw new ProtocolException("iScan stand-in got unknown POS event '" + methodName + "'");
			}
			method.WriteReturnTo(channel.Out);
		}

		public void Dispose()
		{
			foreach (Channel channel in channels) channel.Client.Close();
		}
	}
}
