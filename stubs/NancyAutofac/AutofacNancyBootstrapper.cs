/*
 * Stand-in for the package Nancy.Bootstrappers.Autofac (not served for Nancy 1.1): a Nancy
 * bootstrapper whose application container is an Autofac lifetime scope. Nancy's own parts are
 * added to that scope; each request gets a child scope in which the modules are built, so their
 * constructor arguments come from the application's registrations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Nancy.Bootstrapper;
using Nancy.Diagnostics;

namespace Nancy.Bootstrappers.Autofac
{
    public abstract class AutofacNancyBootstrapper : NancyBootstrapperWithRequestContainerBase<ILifetimeScope>
    {
        private Type[] moduleTypes;

        protected override ILifetimeScope GetApplicationContainer()
        {
            return new ContainerBuilder().Build();
        }

        protected override INancyEngine GetEngineInternal()
        {
            return this.ApplicationContainer.Resolve<INancyEngine>();
        }

        protected override IDiagnostics GetDiagnostics()
        {
            return this.ApplicationContainer.Resolve<IDiagnostics>();
        }

        protected override IEnumerable<IApplicationStartup> GetApplicationStartupTasks()
        {
            return this.ApplicationContainer.Resolve<IEnumerable<IApplicationStartup>>();
        }

        protected override IEnumerable<IRegistrations> GetRegistrationTasks()
        {
            return this.ApplicationContainer.Resolve<IEnumerable<IRegistrations>>();
        }

        protected override IEnumerable<IRequestStartup> RegisterAndGetRequestStartupTasks(ILifetimeScope container, Type[] requestStartupTypes)
        {
            if (requestStartupTypes.Length == 0)
            {
                return new IRequestStartup[0];
            }

            return container.BeginLifetimeScope(builder =>
            {
                foreach (var type in requestStartupTypes)
                {
                    builder.RegisterType(type).As<IRequestStartup>();
                }
            }).Resolve<IEnumerable<IRequestStartup>>();
        }

        protected override void RegisterBootstrapperTypes(ILifetimeScope applicationContainer)
        {
            Update(applicationContainer, builder => builder.RegisterInstance(this).As<INancyModuleCatalog>());
        }

        protected override void RegisterTypes(ILifetimeScope container, IEnumerable<TypeRegistration> typeRegistrations)
        {
            Update(container, builder =>
            {
                foreach (var registration in typeRegistrations)
                {
                    WithLifetime(builder.RegisterType(registration.ImplementationType).As(registration.RegistrationType), registration.Lifetime);
                }
            });
        }

        protected override void RegisterCollectionTypes(ILifetimeScope container, IEnumerable<CollectionTypeRegistration> collectionTypeRegistrations)
        {
            Update(container, builder =>
            {
                foreach (var registration in collectionTypeRegistrations)
                {
                    foreach (var implementationType in registration.ImplementationTypes)
                    {
                        WithLifetime(builder.RegisterType(implementationType).As(registration.RegistrationType), registration.Lifetime);
                    }
                }
            });
        }

        protected override void RegisterInstances(ILifetimeScope container, IEnumerable<InstanceRegistration> instanceRegistrations)
        {
            Update(container, builder =>
            {
                foreach (var registration in instanceRegistrations)
                {
                    builder.RegisterInstance(registration.Implementation).As(registration.RegistrationType);
                }
            });
        }

        protected override ILifetimeScope CreateRequestContainer(NancyContext context)
        {
            // The module types are read once; the scope registers them for this request only.
            var types = this.moduleTypes ?? (this.moduleTypes = this.Modules.Select(m => m.ModuleType).ToArray());
            return this.ApplicationContainer.BeginLifetimeScope(builder =>
            {
                foreach (var type in types)
                {
                    builder.RegisterType(type).As<INancyModule>().AsSelf();
                }
            });
        }

        /// <summary>
        /// Empty here, unlike the public Autofac bootstrapper, which registers the given module
        /// types in this method; this stub adds the modules when CreateRequestContainer builds the
        /// scope.
        /// </summary>
        protected override void RegisterRequestContainerModules(ILifetimeScope container, IEnumerable<ModuleRegistration> moduleRegistrationTypes)
        {
        }

        protected override IEnumerable<INancyModule> GetAllModules(ILifetimeScope container)
        {
            return container.Resolve<IEnumerable<INancyModule>>();
        }

        protected override INancyModule GetModule(ILifetimeScope container, Type moduleType)
        {
            return (INancyModule)container.Resolve(moduleType);
        }

        private static void Update(ILifetimeScope container, Action<ContainerBuilder> register)
        {
            var builder = new ContainerBuilder();
            register(builder);
            builder.Update(container.ComponentRegistry);
        }

        private static void WithLifetime<TLimit, TActivatorData, TStyle>(global::Autofac.Builder.IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration, Lifetime lifetime)
        {
            switch (lifetime)
            {
                case Lifetime.Singleton:
                    registration.SingleInstance();
                    break;
                case Lifetime.PerRequest:
                    registration.InstancePerLifetimeScope();
                    break;
                default:
                    registration.InstancePerDependency();
                    break;
            }
        }
    }
}
