using System;
using System.Linq;
using Autofac.Core;

namespace SelfCheckout.Engine.Utils
{
	public static partial class Registrations
	{
		// A view-model is resolved as itself and, when it is a navigation target, as the Screen keyed by the
		// target's name (not as IEventHandler: screens register their barcode handling themselves while shown;
		// nor as its view-model interfaces: the modules register each under those, an attendant-panel plug-in once).
		public static Service[] GetViewModelRegistrations(Type type)
		{
			return new Service[] { new TypedService(type) }
				.Concat(GetNavigationAttributeRegistrations(type))
				.ToArray();
		}
	}
}
