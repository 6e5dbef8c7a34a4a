using System;
using System.Net;
using System.Net.Sockets;
using Core.Tools;

namespace CashRegister
{
	/// <summary>
	/// Provides <see cref="Notify"/> method to notify bootstrap application that CashRegisterWin application is starting.
	/// </summary>
	class BootstrapNotifier
	{
		/// <summary>
		/// Notifies bootstrap application that CashRegisterWin application is starting.
		/// </summary>
		/// <param name="port">Port number.</param>
		public static void Notify(int port)
		{
			try
			{
				// Only a loopback connection is made, so the launcher must be listening on this
				// machine.
				var ip = IPAddress.Parse("127.0.0.1");

				using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
				{
					// Connecting and closing at once is the whole signal; nothing is sent or read.
					socket.Connect(new IPEndPoint(ip, port));
				}
			} catch (Exception e)
			{
				// A failed connection is only logged, so startup continues without the launcher.
				Log.Instance.LogWarning("Błąd w trakcie komunikacji z bootstrapem:\n{0}", e.Message);
			}
		}
	}
}
