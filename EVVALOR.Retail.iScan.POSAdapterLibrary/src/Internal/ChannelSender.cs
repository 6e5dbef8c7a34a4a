/*
 * Sends one remote call over the inherited socket streams: the method name and parameters go to
 * DataOut, then the same method object reads the reply from DataIn. runningMethod marks a call in
 * progress, executionProblem keeps the latest failure, and returnedMethod keeps the last completed
 * call.
 */
using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Methods;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Internal
{
	/// <summary> This is the RemoteProcedureCaller for synchronous system calls.
	/// </summary>
	abstract public class ChannelSender : SocketCommunicatingObject
	{
		IMethod runningMethod;

		/// <summary> returnedMethod gets filled on return of RunMethod.</summary>
		IMethod returnedMethod;
		/// <summary> executionProblem gets filled on any execution problem in RunMethod.</summary>
		Exception executionProblem;
		
		public ChannelSender(string hostName, int portNr) : base(hostName, portNr) { }
		
		/// if this has been set, there is a call running
		public bool HasRunningMethod()
		{
			return runningMethod!=null;
		}
		
		#region public methods to control state
		public bool WasSuccessful()
		{
			return executionProblem==null;
		}
		
		/// <summary>because of the responsiveness and connection properties of this BC
		/// this method runs synchromously but the controlling parts should run asyncgonously</summary>
		public void RunMethod(IMethod aMethod)
		{
			lock(this)
			{
				// If runningMethod is still set once the lock is taken, the call is refused, and
				// the message names both method types.
				if(runningMethod!=null)
				{
					string message="Violation of synchronisation (";
					message=message+" running method: "+runningMethod.GetType().FullName;
					message=message+" called method: "+aMethod.GetType().FullName;
					message=message+" ) ";
					throw new InvalidOperationException(message);
				}
				runningMethod=aMethod;
				// Cleared before each attempt, so WasSuccessful reports only this call.
				executionProblem=null;
				try
				{
					IfcAbstractObject.AppendStringTo(runningMethod.MethodName(), DataOut);
					runningMethod.WriteParametersTo(DataOut);
					// The request is flushed before the reply is read.
					DataOut.Flush();
					runningMethod.ReadReturnFrom(DataIn);
				}
				catch(Exception anException)
				{
					// Stored before rethrowing, so callers can also check WasSuccessful.
					executionProblem=anException;
					runningMethod=null;
					throw executionProblem;
				}
				returnedMethod=runningMethod;
				runningMethod=null;
			}
		}
		#endregion
	}//class
}
