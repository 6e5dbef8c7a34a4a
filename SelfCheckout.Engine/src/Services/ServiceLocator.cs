/*
 * Process-wide singleton that resolves services from an Autofac container given through
 * SetServiceSource, which has to be called before any lookup.
 */
namespace SelfCheckout.Engine.Services
{
	using Autofac;
	using Core.Tools;
	using Core.Types;

	public class ServiceLocator : Singleton<ServiceLocator>, IServiceLocator
	{
		private IComponentContext container;

		public T Get<T>()
		{
			return container.Resolve<T>();
		}

		public object Get(System.Type serviceType)
		{
			return container.Resolve(serviceType);
		}

		public T GetOptional<T>() where T : class
		{
			// Returns null for an unregistered type, where Get throws.
			return container.ResolveOptional<T>();
		}

		public void SetServiceSource(IComponentContext inContainer)
		{
			container = inContainer;
		}

		#region private Constructor for singleton
		private ServiceLocator()
		{
		}
		#endregion
	}
}
