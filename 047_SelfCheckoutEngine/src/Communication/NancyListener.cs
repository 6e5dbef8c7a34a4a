using System;
using Nancy.Hosting.Self;
using SelfCheckout.Engine.Interfaces.Configurations;

namespace SelfCheckout.Engine.Communication
{
	public sealed class NancyListener : IDisposable
	{
		private NancyHost host;

		public void Start(ListenerConfiguration configuration)
		{
			if (host != null)
				throw new InvalidOperationException("Cannot start server more than once");

			host = new NancyHost(new Uri(string.Format("http://localhost:{0}", configuration.Port)));
			host.Start();
		}

		void IDisposable.Dispose()
		{
			host?.Dispose();
		}
	}
}
