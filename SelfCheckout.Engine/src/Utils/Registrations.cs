/*
 * Autofac extension methods that scan assemblies by naming convention and register view models,
 * views, attendant commands and attendant notification patterns. Each scan goes through
 * LoadableTypes, so a type that fails to load drops out while the rest of its assembly still
 * registers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.Utils
{
	public static partial class Registrations
	{
		public static ContainerBuilder RegisterAssemblyViewModels(this ContainerBuilder builder, params Assembly[] assembly)
		{
			// A type qualifies only when its name ends in ViewModel and its namespace ends in
			// ViewModels, e.g. a PaymentViewModel in SelfCheckout.Engine.ViewModels. Each resolve
			// creates a new instance under the services GetViewModelRegistrations returns.
			builder.RegisterTypes(LoadableTypes(assembly))
				.Where(type => type.Name.EndsWith("ViewModel"))
				.Where(type => !string.IsNullOrWhiteSpace(type.Namespace) && type.Namespace.EndsWith("ViewModels"))
				.As(type => GetViewModelRegistrations(type))
				.InstancePerDependency();

			return builder;
		}

		public static ContainerBuilder RegisterAssemblyViews(this ContainerBuilder builder, params Assembly[] assembly)
		{
			builder.RegisterTypes(LoadableTypes(assembly))
				.Where(type => type.Name.EndsWith("View"))
				.Where(type => !string.IsNullOrWhiteSpace(type.Namespace) && type.Namespace.EndsWith("Views"))
				.AsSelf()
				.InstancePerDependency();

			return builder;
		}

		public static ContainerBuilder RegisterAssemblyAttendantCommands(this ContainerBuilder builder, params Assembly[] assembly)
		{
			// Commands are singletons reachable both as their own type and as AttendantCommand, so
			// each resolve gets the same instances.
			builder.RegisterTypes(LoadableTypes(assembly))
				.Where(type => type.Name.EndsWith("Command") && typeof(AttendantCommand).IsAssignableFrom(type))
				.AsSelf()
				.As<AttendantCommand>()
				.SingleInstance();

			return builder;
		}

		public static ContainerBuilder RegisterAssemblyAttendantNotificationPatterns(this ContainerBuilder builder,
			params Assembly[] assembly)
		{
			// No name filter and no lifetime are given: each loadable type in a namespace ending
			// in AttendantNotification.Patterns is registered under all its interfaces with
			// Autofac's default instance-per-dependency lifetime.
			builder.RegisterTypes(LoadableTypes(assembly))
				.Where(type => !string.IsNullOrEmpty(type.Namespace) && type.Namespace.EndsWith("AttendantNotification.Patterns"))
				.AsImplementedInterfaces();

			return builder;
		}

		/// <summary>
		/// The types of the assemblies that can be loaded: where some cannot (Mono has no PresentationFramework for
		/// the views), the others are still registered.
		/// </summary>
		public static Type[] LoadableTypes(params Assembly[] assemblies)
		{
			return assemblies.SelectMany(a =>
			{
				try { return a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
			}).ToArray();
		}

		private static IEnumerable<Service> GetNavigationAttributeRegistrations(Type type)
		{
			// Yields one Screen service keyed by the Name of each NavigationTargetAttribute,
			// inherited ones included.
			return type.GetCustomAttributes(true)
				.OfType<NavigationTargetAttribute>()
				.Select(na => new KeyedService(na.Name, typeof (Screen)));
		}
	}
}
