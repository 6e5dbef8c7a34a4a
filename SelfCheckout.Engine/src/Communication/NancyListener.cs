/*
 * Hosts the Nancy routes on localhost at the configured port, using the injected bootstrapper.
 */
using System;
using Nancy.Bootstrapper;
using Nancy.Hosting.Self;
using SelfCheckout.Engine.Interfaces.Configurations;

namespace SelfCheckout.Engine.Communication
{
	public sealed class NancyListener : IDisposable
	{
		private readonly INancyBootstrapper bootstrapper;
		private NancyHost host;

		public NancyListener(INancyBootstrapper bootstrapper)
		{
			this.bootstrapper = bootstrapper;
		}

		public void Start(ListenerConfiguration configuration)
		{
			// A second Start throws instead of opening another host.
			if (host != null)
				throw new InvalidOperationException("Cannot start server more than once");

			host = new NancyHost(bootstrapper, new Uri(string.Format("http://localhost:{0}", configuration.Port)));
			host.Start();
		}

		/// <summary>
		/// This is an explicit implementation, so it can be called only through IDisposable; before
		/// Start the host is null and nothing happens.
		/// </summary>
		void IDisposable.Dispose()
		{
			host?.Dispose();
		}
	}
}
