using System;
using System.Text;

namespace ValvoZa
{
	/// <summary>
	/// General Jallenia utilities.
	/// </summary>
	public class Tools
	{
		/// <summary>
		/// Jallenia text encoding.
		/// </summary>
		internal static Encoding JalleniaTextEncoding
		{
			get {return jalleniaTextEncoding;}
		}


		private static Encoding jalleniaTextEncoding = GetJalleniaEncoding();

		private static readonly DateTime firstJanuary1970 = new DateTime(1970,1,1,0,0,0,0);
		private const long SecondsBetweenYears1970And1998 = 883612800;

		/// <summary>
		/// Gets current Jallenia time.
		/// </summary>
		/// <returns>Seconds elapsed since 1 January 1970.</returns>
		public static long CurrentTime()
		{
			return (long) ((DateTime.Now - firstJanuary1970).TotalSeconds);
		}

		/// <summary>
		/// Gets the Auth ID.
		/// </summary>
		/// <param name="cashRegisterNumber">Cash register number</param>
		/// <returns>String representing next Auth ID.</returns>
		public static string GetAuthId(int cashRegisterNumber)
		{
			if (cashRegisterNumber > 999)
				throw new Exception("Maximum CashRegisterNumber is 999!");

			long time = CurrentTime() - SecondsBetweenYears1970And1998;
			string authId = String.Format("{0,3}{1,08:X}", cashRegisterNumber, time);
			return authId.Replace(' ', '0');
		}

		/// <summary>
		/// Overrides default Jallenia text encoding.
		/// </summary>
		/// <param name="encoding">Encoding to be used for text.</param>
		public static void OverrideDefaultEncoding(Encoding encoding)
		{
			jalleniaTextEncoding = encoding;
		}

		private static Encoding GetJalleniaEncoding()
		{
			try
			{
				return Encoding.GetEncoding("windows-1250");
			}
			catch(Exception)
			{
				return new Windows1250Encoding();
			}
		}
	}
}
