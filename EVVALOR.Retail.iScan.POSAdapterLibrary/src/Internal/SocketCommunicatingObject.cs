/*
 * Opens one TCP link, either as server or as client, and wraps a single buffered stream in
 * DataInputStream and DataOutputStream. A server must call InitSocket and then
 * WaitForClientConnection before DataIn and DataOut are set, while a client gets both from
 * InitSocket alone.
 */
using System.Net.Sockets;
using System.Net;
using System.IO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Internal {

  /// <summary>
  /// Abstract superclass of both client-side and server-side classes
  /// that can send and receive commands through a Socket.
  /// </summary>
  public abstract class SocketCommunicatingObject {

    private bool isSocketServer;
    private string hostName;
    private int portNr;

    private TcpListener tcpListener;
    private TcpClient tcpClient;
    private DataInputStream dataIn;
    private DataOutputStream dataOut;
    
    protected SocketCommunicatingObject(string hostName, int portNr) {
      // A null host name makes this a server that listens on portNr, and any other value makes it
      // a client of hostName:portNr.
      isSocketServer = hostName == null;
      this.hostName = hostName;
      this.portNr = portNr;
    }

    public void InitSocket() {
      if(isSocketServer) {
        // The listener binds only to the first address that localhost resolves to.
        IPAddress localAddr = Dns.Resolve("localhost").AddressList[0];
        tcpListener = new TcpListener(localAddr, portNr);
        tcpListener.Start();
      } else {
        try {
          tcpClient = new TcpClient(hostName, portNr);
        } catch {
          // Any connection failure becomes an IOException naming the host and port, and the
          // original exception is not attached to it.
          throw new IOException("Could not connect client socket to "+hostName+":"+portNr);
        }
        // One buffered stream backs both the reader and the writer, so written bytes can stay in
        // the buffer until DataOut is flushed.
        Stream aStream = new BufferedStream(tcpClient.GetStream());
        dataOut = new DataOutputStream(aStream);
        dataIn = new DataInputStream(aStream);
      }
    }

    /// <summary>
    /// On a client this method does nothing. On a server it blocks until a client connects, and
    /// calling it again replaces the streams with those of the next connection.
    /// </summary>
    public void WaitForClientConnection() {
      if(isSocketServer) {
        Socket acceptedSocket = tcpListener.AcceptSocket();
        if(!acceptedSocket.Connected) {
          throw new IOException("Could not establish server socket on port "+portNr);
        }
        Stream aStream = new BufferedStream(new NetworkStream(acceptedSocket));
        dataOut = new DataOutputStream(aStream);
        dataIn = new DataInputStream(aStream);
      }
    }

    public DataInputStream DataIn {
      get { return dataIn; }
    }

    public DataOutputStream DataOut {
      get { return dataOut; }
    }
  }
}
