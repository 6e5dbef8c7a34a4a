/*
 * Routes methods to channels by group id and collects failures reported by receiver threads.
 * Senders and receivers are registered under a group id, and a method's GroupId selects its
 * sender. StartReceivers runs each registered receiver's Run on its own thread, and Run blocks the
 * caller until some thread sets ReceiverException. Register receivers before calling
 * StartReceivers, since only the receivers present at that call get a thread.
 */
using System;
using System.Collections;
using System.Threading;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Methods;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Internal {

public class ChannelManager {

	private Hashtable receivers = new Hashtable();
	private Hashtable senders = new Hashtable();
	private IList receiverThreads = new ArrayList();
	private Exception receiverException;
	private bool receiverSignalled;

	public ChannelManager() {
	}

	public Exception ReceiverException {
	get {
		return receiverException;
	}
	// Stores the value and raises the flag under the lock before pulsing, so Run still sees the
	// signal if it was not yet waiting; assigning null wakes Run without an error.
	set {
		lock(this) {
			receiverException = value;
			receiverSignalled = true;
			Monitor.Pulse(this);
		}
	}
	}

	/// <summary>
	/// Hashtable.Add throws ArgumentException when the group id is already registered.
	/// </summary>
	public void PutReceiver(string aGroupId, ChannelReceiver aReceiver) {
		receivers.Add(aGroupId, aReceiver);
	}

	public void StartReceivers() {
		foreach (string groupId in receivers.Keys) {
			ChannelReceiver channelReceiver = (ChannelReceiver)receivers[groupId];
			Thread thread = new Thread(new ThreadStart(channelReceiver.Run));
			thread.Name = "iSCAN "+groupId+" channel";
			thread.Start();
			receiverThreads.Add(thread);
		}
	}

	public void PutSender(string aGroupId, ChannelSender aSender) {
		senders.Add(aGroupId, aSender);
	}

	public ChannelSender SenderForMethod(IMethod aMethod) {
		return SenderForGroupId(aMethod.GroupId());
	}

	private ChannelSender SenderForGroupId(string groupId) {
		return (ChannelSender)senders[groupId];
	}

	public ChannelReceiver ReceiverForMethod(IMethod aMethod) {
		return (ChannelReceiver)receivers[aMethod.GroupId()];
	}

	public void RunMethod(IMethod method) {
		ChannelSender channel = SenderForMethod(method);
		if (channel == null) {
			throw new InvalidOperationException("No channel available for "+method.MethodName());
		}
		channel.RunMethod(method);
	}

	public bool IsMethodRunningInSynchronizationGroupOf(string groupId) {
		ChannelSender channel = SenderForGroupId(groupId);
		if (channel == null) {
			throw new InvalidOperationException("No channel available for "+groupId);
		}
		return channel.HasRunningMethod();
	}

	public void WaitForClientConnection() {
		foreach (ChannelSender aSender in senders.Values) {
			aSender.WaitForClientConnection();
		}
		foreach (ChannelReceiver aReceiver in receivers.Values) {
			aReceiver.WaitForClientConnection();
		}
	}

	/// <summary>
	/// Consumes one signal: the flag keeps a pulse sent before Wait, and the loop rechecks it after
	/// every wake. The exception is cleared under the lock and rethrown only after the monitor is
	/// released.
	/// </summary>
	public void Run() {
		Exception exception;
		try {
			Monitor.Enter(this);
			while (!receiverSignalled) {
				Monitor.Wait(this);
			}
			receiverSignalled = false;
			exception = receiverException;
			receiverException = null;
		} finally {
			Monitor.Exit(this);
		}
		if (exception!=null) {
			throw exception;
		}
	}
}
}
