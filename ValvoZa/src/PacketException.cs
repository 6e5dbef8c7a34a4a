using System;

namespace ValvoZa
{
	/// <summary>
	/// Exception thrown when a packet is malformed.
	/// </summary>
	public class PacketException : Exception
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">Error message.</param>
		public PacketException(string message) : base(message)
		{
		}
	}
}
