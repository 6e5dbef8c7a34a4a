using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Core;

namespace SelfCheckout.Engine.Utils
{
	public static partial class Registrations
	{
		// A view-model is resolved as itself, as its view-model interfaces and, when it is a navigation
		// target, as the Screen keyed by the target's name (not as IEventHandler: screens register
		// their barcode handling themselves while shown).
		public static Service[] GetViewModelRegistrations(Type type)
		{
			return new Service[] { new TypedService(type) }
				.Concat(type.GetInterfaces().Where(i => i.Name.EndsWith("ViewModel")).Select(i => new TypedService(i)))
				.Concat(GetNavigationAttributeRegistrations(type))
				.ToArray();
		}
	}
}
