/*
 * Holds an attendant username. Setting the username stamps the update time.
 */
using System;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public class AttendantInformation
	{
		private string username;

		public string Username
		{
			get { return username; }
			set
			{
				username = value;
				// Uses local time. LastUpdate stays null until the first set, unless it is
				// assigned directly.
				LastUpdate = DateTime.Now;
			}
		}

		public DateTime? LastUpdate { get; set; }
	}
}
