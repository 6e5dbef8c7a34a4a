/*
 * Serves the receiving side of a channel for the cancel group. It reads a method name from the
 * peer and dispatches it. The only name it recognises is "cancel": that call goes to the injected
 * IIfcCancelGroup, and its result is written back on the same channel. SendIfcVersionString writes
 * a fixed version string to the peer.
 */
using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Methods;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Internal {

public class CancelGroupChannelReceiver : ChannelReceiver {
    /// <summary>
    /// The handler that performs the actual cancel. It is set once in the constructor and used for
    /// every "cancel" call.
    /// </summary>
    private IIfcCancelGroup ifcCancelGroup;
 
    public CancelGroupChannelReceiver(IIfcCancelGroup ifcCancelGroup, ChannelManager channelManager, String hostName, int portNr)
        : base(channelManager, hostName, portNr) {
        this.ifcCancelGroup = ifcCancelGroup; 
    }

    /// <summary>
    /// Flushing right after WriteUTF pushes the "2.0" string out at once instead of leaving it in
    /// the output buffer.
    /// </summary>
    public void SendIfcVersionString() {
        DataOut.WriteUTF("2.0");
        DataOut.Flush();
    }

    /// <summary>
    /// For "cancel", the steps run in a fixed order: read the parameters from DataIn, call Cancel
    /// with the authentication data, wrap its out result in an IfcCancelReturn, then write that
    /// return to DataOut. Any other name throws ProtocolException, and nothing is written back.
    /// </summary>
    protected override void PerformMethodNamed(String aMethodName) {
        switch (aMethodName) {
            case "cancel":
                CancelMethod aMethod = new CancelMethod();
                aMethod.ReadParametersFrom(DataIn);
                IfcResult output;
                ifcCancelGroup.Cancel(aMethod.AuthenticationData, out output);
                IfcCancelReturn aReturn = new IfcCancelReturn();
                aReturn.Result = output;
                aMethod.Returned = aReturn;
                aMethod.WriteReturnTo(DataOut);
                break;
            default:
                throw new ProtocolException("Received unknown method name '" + aMethodName + "'");
        }
    }
}

}
