/*
 * Declares remoteConnect, which takes a single address string and a ClientId rather than the host
 * and port of connect, and remoteGetClientStatus. Both may throw MethodException.
 */
using System;

using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
    public interface ISpecialMethods
    {
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.RemoteConnectResponse remoteConnect(System.String address, com.wn.retail.cm.posif.ClientId clientId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.ClientStatus remoteGetClientStatus();
    }
}
