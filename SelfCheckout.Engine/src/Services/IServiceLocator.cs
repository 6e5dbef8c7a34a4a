/*
 * Resolves services from the container the bootstrapper hands in, for code the container does not
 * create.
 */
using Autofac;

namespace SelfCheckout.Engine.Services
{
	public interface IServiceLocator
	{
		T Get<T>();

		object Get(System.Type serviceType);

		T GetOptional<T>() where T : class;

		void SetServiceSource(IComponentContext inContainer);
	}
}
