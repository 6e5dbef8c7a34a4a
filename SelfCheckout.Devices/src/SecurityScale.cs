using System;
using Autofac;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Scales;

namespace SelfCheckout.Devices
{
	[UsedImplicitly]
	class SecurityScale : ISecurityScale
	{
		#region IDevice members

		[UsedImplicitly]
		public ISecurityScaleDriver Driver { get; set; }

		public void Init(Node node)
		{
			Autoconf.Assemble(this, node);
		}

		#endregion

		/// <summary>
		/// Reads current scale weight
		/// </summary>
		/// <returns>Current scale reading</returns>
		public int GetWeight()
		{
			return Driver.GetWeight();
		}

		/// <summary>
		/// Zeroes scale reading
		/// </summary>
		/// <returns>Scale reading</returns>
		public int Tare()
		{
			return Driver.Tare();
		}

		#region IDisposable members
		public void Dispose()
		{
		}

		#endregion
	}
}
