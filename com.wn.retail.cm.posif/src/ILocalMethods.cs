/*
 * Declares connection control. connect takes a host, port and ClientId and returns SystemInfo, and
 * disconnect ends the connection; both may throw MethodException. The version, revision and client
 * status getters declare no exception.
 */
using System;

using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
    public interface ILocalMethods
    {
        System.String getInterfaceVersion();

        System.String getLibraryRevision();

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo connect(System.String host, System.Int32 port, com.wn.retail.cm.posif.ClientId clientId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        void disconnect();

        com.wn.retail.cm.posif.ClientStatus getClientStatus();
    }
}
