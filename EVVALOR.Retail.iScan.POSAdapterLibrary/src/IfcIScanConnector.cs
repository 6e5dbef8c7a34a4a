/*
 * Links a POS-side implementation to a client over four socket channels. Calls arriving on the
 * main and cancel channels go to the handler objects passed in, while the two event channels are
 * sender objects built here and handed out through the properties for making outgoing calls. Run
 * sets everything up in a fixed order: the PreOpenConnections hook, then the sockets, each
 * registered with one ChannelManager under its group name. It then waits for the client
 * connection, sends the interface version string and starts the receivers. Last come the
 * PostOpenConnections hook and the manager's own Run.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;
using EVVALOR.Retail.iScan.POSAdapterLibrary;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary
{
public class IfcIScanConnector
{
    private Internal.ChannelManager channelManager;
    private IIfcMainGroup ifcMainGroup;
    private string hostNameMain;
    private int portNrMain;
    private IIfcCancelGroup ifcCancelGroup;
    private string hostNameCancel;
    private int portNrCancel;
    private IIfcPosEventsGroup ifcPosEventsGroup;
    private string hostNamePosEvents;
    private int portNrPosEvents;
    private IIfcCancelPosEventsGroup ifcCancelPosEventsGroup;
    private string hostNameCancelPosEvents;
    private int portNrCancelPosEvents;

    /// <summary>
    /// Only the two incoming groups take caller handlers; the two outgoing groups are created here
    /// from their host names and ports.
    /// </summary>
    public IfcIScanConnector(string hostNameMain, int portNrMain, IIfcMainGroup ifcMainGroup, string hostNameCancel, int portNrCancel, IIfcCancelGroup ifcCancelGroup, string hostNamePosEvents, int portNrPosEvents, string hostNameCancelPosEvents, int portNrCancelPosEvents)
    {
        this.ifcMainGroup = ifcMainGroup;
        this.hostNameMain = hostNameMain;
        this.portNrMain = portNrMain;
        this.ifcCancelGroup = ifcCancelGroup;
        this.hostNameCancel = hostNameCancel;
        this.portNrCancel = portNrCancel;
        this.ifcPosEventsGroup = new Internal.PosEventsGroupChannelSender(channelManager, hostNamePosEvents, portNrPosEvents);
        this.hostNamePosEvents = hostNamePosEvents;
        this.portNrPosEvents = portNrPosEvents;
        this.ifcCancelPosEventsGroup = new Internal.CancelPosEventsGroupChannelSender(channelManager, hostNameCancelPosEvents, portNrCancelPosEvents);
        this.hostNameCancelPosEvents = hostNameCancelPosEvents;
        this.portNrCancelPosEvents = portNrCancelPosEvents;
    }

    public IIfcMainGroup MainGroup
    {
        get { return ifcMainGroup; }
    }

    public IIfcCancelGroup CancelGroup
    {
        get { return ifcCancelGroup; }
    }

    public IIfcPosEventsGroup PosEventsGroup
    {
        get { return ifcPosEventsGroup; }
    }

    public IIfcCancelPosEventsGroup CancelPosEventsGroup
    {
        get { return ifcCancelPosEventsGroup; }
    }

    public void Run()
    {
        PreOpenConnections();
        this.channelManager = new Internal.ChannelManager();
        Internal.ChannelSender sender;
        Internal.ChannelReceiver recv;
        Internal.MainGroupChannelReceiver recvIfcVersionString;
        // The main receiver is also kept under its own type, since SendIfcVersionString is needed
        // after the client has connected.
        recv = recvIfcVersionString = new Internal.MainGroupChannelReceiver(ifcMainGroup, channelManager, hostNameMain, portNrMain);
        recv.InitSocket();
        channelManager.PutReceiver("mainGroup", recv);

        recv = new Internal.CancelGroupChannelReceiver(ifcCancelGroup, channelManager, hostNameCancel, portNrCancel);
        recv.InitSocket();
        channelManager.PutReceiver("cancelGroup", recv);

        // The cast holds because the constructor built this group as a
        // PosEventsGroupChannelSender, which is a ChannelSender.
        sender = ((Internal.ChannelSender)ifcPosEventsGroup);
        sender.InitSocket();
        channelManager.PutSender("posEventsGroup", sender);

        sender = ((Internal.ChannelSender)ifcCancelPosEventsGroup);
        sender.InitSocket();
        channelManager.PutSender("cancelPosEventsGroup", sender);

        // Waiting here comes before the version string and the receivers, so both start only once
        // a client is connected.
        channelManager.WaitForClientConnection();

        // The version string goes out before StartReceivers, so it precedes any incoming call
        // being handled.
        recvIfcVersionString.SendIfcVersionString();

        channelManager.StartReceivers();

        PostOpenConnections();
        channelManager.Run();
    }
    /// <summary>
    /// PreOpenConnections runs before any socket exists, and PostOpenConnections runs after the
    /// receivers have started but before the manager's Run.
    /// </summary>
    public virtual void PreOpenConnections() {}
    public virtual void PostOpenConnections() {}    
}
}
