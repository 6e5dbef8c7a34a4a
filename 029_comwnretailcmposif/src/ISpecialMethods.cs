using System;

using j = IKVM.Attributes.ThrowsAttribute;
using s = IKVM.Attributes.SignatureAttribute;

namespace com.wn.retail.cm.posif
{
    public interface ISpecialMethods
    {
        [j(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.RemoteConnectResponse remoteConnect(System.String address, com.wn.retail.cm.posif.ClientId clientId);

        [j(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.ClientStatus remoteGetClientStatus();
    }
}
