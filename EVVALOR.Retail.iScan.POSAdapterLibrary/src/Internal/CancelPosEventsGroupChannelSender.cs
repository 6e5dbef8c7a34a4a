/*
 * Sends a cancel-POS-event call through a ChannelSender connected to the given host and port, and
 * hands back its result. CancelPosEvent creates a CancelPosEventMethod, runs it with RunMethod,
 * and then reads Result from the object the method returned.
 */
using System;



using System.Net.Sockets;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;


using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Methods;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Internal

{
  /// <summary>

  /// Class containing methods call functions

  /// </summary>

  public class CancelPosEventsGroupChannelSender : ChannelSender, IIfcCancelPosEventsGroup

  {

    /// <summary>

    /// Constructor initializing attributes

    /// </summary>

    public CancelPosEventsGroupChannelSender(ChannelManager channelManager, String hostName, int portNr)

                  : base(hostName, portNr)

    {

    }



    /// <summary>
    /// Returned is read only after RunMethod; if it holds another return type the cast throws, and
    /// if it is null, accessing Result throws NullReferenceException.
    /// </summary>
    public void CancelPosEvent(out IfcResult result)

    {

      CancelPosEventMethod meth = new CancelPosEventMethod();

      RunMethod(meth);

        result = ((IfcCancelPosEventReturn)meth.Returned).Result;

    }

  }

}
