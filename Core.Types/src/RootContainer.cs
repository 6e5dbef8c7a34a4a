namespace Core.Types
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Autofac;
    using Autofac.Builder;
    using Autofac.Core;
    using JetBrains.Annotations;
    using Core.Resources;

    /// <summary>
    /// Provides registration and resolution of services for entire application that needs to.
    /// </summary>
    /// <remarks>
    /// Uses Autofac to achieve its tasks.
    /// </remarks>
    public sealed class RootContainer: IDisposable
    {
        /// <summary>
        /// Options for <see cref="AsNewPerResolve.Register{T}(Options, Func{IComponentContext, T})"/>.
        /// </summary>
        [Flags]
        public enum Options
        {
            /// <summary>
            /// Default type of registration (i.e overrides previous registrations).
            /// </summary>
            Default = 0,

            /// <summary>
            /// Prevents previous registrations to be overriden (but this registration could be overriden itself).
            /// </summary>
            PreserveExistingDefaults = 1,
        }

        /// <summary>
        /// Every static entry point locks on this one object, so building the container, updating
        /// it and resolving from it are serialized. A resolve that runs long, or a factory delegate
        /// that blocks, holds up every other caller for that time.
        /// </summary>
        private readonly object _synchRoot = new object();
        /// <summary>
        /// The whole API is static over this single instance. The private constructor keeps it the
        /// only one.
        /// </summary>
        private static readonly RootContainer instance = new RootContainer();

        /// <summary>
        /// Exposes only IDisposable, so the owner of the application lifetime can dispose the
        /// container without getting any other handle on the instance.
        /// </summary>
        public static IDisposable Disposer { get { return RootContainer.instance; } }

        private Autofac.ContainerBuilder containerBuilder;
        private IContainer container;

        #region Registration

        /// <summary>
        /// Registers type <see cref="T"/> using a delegate.
        /// </summary>
        /// <typeparam name="T">The type of the service to register.</typeparam>
        /// <param name="delegate">A delegate that creates the instance.</param>
        /// <param name="registration">Allow caller to configure registration.</param>
        public static void Register<T>([NotNull]Func<IComponentContext, T> @delegate, [NotNull]Action<IRegistrationBuilder<T, SimpleActivatorData, SingleRegistrationStyle>> registration)
        {
            lock (instance._synchRoot)
            {
                // The factory is wrapped in a new lambda instead of being passed as is, so Autofac
                // sees a Func<IComponentContext, T>. Its register overload then infers T as the
                // component type. A null delegate fails only at resolve time, not here.
                var delegateRegistration = instance.GetContainerBuilderNotSync().Register(c => @delegate(c));
                // The caller's action runs inside the lock and configures the builder in place,
                // for example its lifetime or its As<> services. It must not call back into
                // resolution, because that would build the container partway through a
                // registration.
                registration(delegateRegistration);
            }
        }

        /// <summary>
        /// Registers concrete type <see cref="T"/>.
        /// </summary>
        /// <typeparam name="T">Concrete type to register.</typeparam>
        /// <param name="registration">Allow caller to configure registration.</param>
        /// <param name="parameters">Optional parameters to pass when registration is constructed and <see cref="RootContainer.Resolve{TService}"/> method is called.</param>
        public static void RegisterType<T>([NotNull]Func<IRegistrationBuilder<T, ConcreteReflectionActivatorData, SingleRegistrationStyle>, IRegistrationBuilder<T, ConcreteReflectionActivatorData, SingleRegistrationStyle>> registration, params Parameter[] parameters)
        {
            lock (instance._synchRoot)
            {
                var typeRegistration = instance.GetContainerBuilderNotSync().RegisterType<T>();
                // The result of the configuring function replaces the local variable.
                // WithParameters is then applied to whatever builder it returns.
                typeRegistration = registration(typeRegistration);
                // A null or empty params array adds no parameters, so a call without parameters
                // leaves the registration unchanged.
                if (parameters != null && parameters.Length > 0)
                    typeRegistration.WithParameters(parameters);
            }
        }

        /// <summary>
        /// Registers generic type without instantiating it.
        /// </summary>
        /// <param name="type">Generic type that takes one parameter.</param>
        /// <param name="registration">Allow caller to configure registration.</param>
        /// <param name="parameters">Optional parameters to pass when registration is used in <see cref="RootContainer.ResolveNamed{TService}(string, Autofac.Core.Parameter[])"/> method.</param>
        /// <remarks>Please refer to Autofac documentation for more details: http://code.google.com/p/autofac/wiki/GenericRegistration </remarks>
        public static void RegisterGeneric(Type type, [NotNull]Action<IRegistrationBuilder<object, ReflectionActivatorData, DynamicRegistrationStyle>> registration, params Parameter[] parameters)
        {
            lock (instance._synchRoot)
            {
                // The open generic type is registered without being closed. Autofac closes it for
                // each requested type argument at resolve time.
                var genericRegistration = instance.GetContainerBuilderNotSync().RegisterGeneric(type);
                registration(genericRegistration);
                if (parameters != null && parameters.Length > 0)
                    genericRegistration.WithParameters(parameters);
            }
        }

        internal static void RegisterAsSingleton<T>(Func<IComponentContext, T> @delegate)
        {
            Register(@delegate, c => c.SingleInstance());
        }

        internal static void RegisterAsSingleton<T, TI1>(Func<IComponentContext, T> @delegate)
        {
            Register(@delegate, c => c.As<TI1>().SingleInstance());
        }

        internal static void RegisterAsSingleton<T, TI1, TI2>(Func<IComponentContext, T> @delegate)
        {
            Register(@delegate, c => c.As<TI1, TI2>().SingleInstance());
        }

        /// <summary>
        /// A new instance per resolve, marked ExternallyOwned so the container never disposes it.
        /// The caller owns it and must dispose it. A singleton, by contrast, is disposed along with
        /// the container.
        /// </summary>
        internal static void RegisterAsNewPerResolve<T>(Func<IComponentContext, T> @delegate)
        {
            Register(@delegate, c => c.InstancePerDependency().ExternallyOwned());
        }

        internal static void RegisterAsNewPerResolve<T, TI1>(Func<IComponentContext, T> @delegate)
        {
            Register(@delegate, c => c.As<TI1>().InstancePerDependency().ExternallyOwned());
        }

        internal static void RegisterAsNewPerResolve<T, TI1, TI2>(Func<IComponentContext, T> @delegate)
        {
            Register(@delegate, c => c.As<TI1, TI2>().InstancePerDependency().ExternallyOwned());
        }

        internal static void RegisterTypeAsSingleton<T>()
        {
            RegisterType<T>(c => c.SingleInstance());
        }

        internal static void RegisterTypeAsSingleton<T, TI1>()
        {
            RegisterType<T>(c => c.As<TI1>().SingleInstance());
        }

        internal static void RegisterTypeAsSingleton<T, TI1, TI2>()
        {
            RegisterType<T>(c => c.As<TI1, TI2>().SingleInstance());
        }        

        internal static void RegisterTypeAsNewPerResolve<T>()
        {
            RegisterType<T>(c => c.InstancePerDependency().ExternallyOwned());
        }

        internal static void RegisterTypeAsNewPerResolve<T, TI1>()
        {
            RegisterType<T>(c => c.As<TI1>().InstancePerDependency().ExternallyOwned());
        }

        internal static void RegisterTypeAsNewPerResolve<T, TI1, TI2>()
        {
            RegisterType<T>(c => c.As<TI1, TI2>().InstancePerDependency().ExternallyOwned());
        }

        #region Public Nested

        /// <summary>
        /// Allow registration of instances as new per resolve.
        /// </summary>
        public static class AsNewPerResolve
        {
            public static void Register<T>([NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.InstancePerDependency().ExternallyOwned());
            }

            public static void Register<T>(Options options, [NotNull]Func<IComponentContext, T> @delegate)
            {
                // ApplyOptions runs after the lifetime settings. With PreserveExistingDefaults, an
                // earlier registration of the same service stays the default, and this one only
                // joins the collection. With Default, the last registration wins.
                RootContainer.Register(@delegate, c => c.InstancePerDependency().ExternallyOwned().ApplyOptions(options));
            }            

            public static void RegisterType<T>(params Parameter[] parameters)
            {
                // WithOptionalParameters is used here instead of the null and length check in
                // RegisterType. It receives the params array, which may be empty.
                RootContainer.RegisterType<T>(c => c.InstancePerDependency().ExternallyOwned().WithOptionalParameters(parameters));
            }

            public static void RegisterType<T>(Options options, params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.InstancePerDependency().ExternallyOwned().WithOptionalParameters(parameters).ApplyOptions(options));
            }

        }

        /// <summary>
        /// Allow registration of instances as new per resolve.
        /// </summary>
        public static class NewPerResolve
        {
            public static void Register<T>([NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.InstancePerDependency().ExternallyOwned());
            }

            public static void Register<T>(Options options, [NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.InstancePerDependency().ExternallyOwned().ApplyOptions(options));
            }

            public static void RegisterType<T>(params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.InstancePerDependency().ExternallyOwned().WithOptionalParameters(parameters));
            }

            public static void RegisterType<T>(Options options, params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.InstancePerDependency().ExternallyOwned().WithOptionalParameters(parameters).ApplyOptions(options));
            }
        }

        /// <summary>
        /// Allow registration of instance as new per resolve using optional second interface.
        /// </summary>
        /// <typeparam name="T1">Interface that instance exposes additionally to type it implements.</typeparam>
        public static class AsNewPerResolve<T1>
        {
            public static void Register<T>([NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.As<T1>().InstancePerDependency().ExternallyOwned());
            }

            public static void Register<T>(Options options, [NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.As<T1>().InstancePerDependency().ExternallyOwned().ApplyOptions(options));
            }

            public static void RegisterType<T>(params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.As<T1>().InstancePerDependency().ExternallyOwned().WithOptionalParameters(parameters));
            }

            public static void RegisterType<T>(Options options, params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.As<T1>().InstancePerDependency().ExternallyOwned().WithOptionalParameters(parameters).ApplyOptions(options));
            }

        }

        /// <summary>
        /// Allow registration of instance as new per resolve using optional second interface.
        /// </summary>
        /// <typeparam name="T1">Interface that instance exposes additionally to type it implements.</typeparam>
        /// <typeparam name="T2">Interface that instance exposes additionally to the type and <typeparamref name="T1"/> it implements.</typeparam>
        public static class AsNewPerResolve<T1, T2>
        {
            public static void Register<T>([NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.As<T1, T2>().InstancePerDependency().ExternallyOwned());
            }

            public static void Register<T>(Options options, [NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.As<T1, T2>().InstancePerDependency().ExternallyOwned().ApplyOptions(options));
            }

            public static void RegisterType<T>(params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.As<T1, T2>().InstancePerDependency().ExternallyOwned().WithOptionalParameters(parameters));
            }

            public static void RegisterType<T>(Options options, params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.As<T1, T2>().InstancePerDependency().ExternallyOwned().WithOptionalParameters(parameters).ApplyOptions(options));
            }

        }

        public static class AsSingleton
        {
            public static void Register<T>([NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.SingleInstance());
            }

            public static void Register<T>(Options options, [NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.SingleInstance().ApplyOptions(options));
            }

            public static void RegisterType<T>(params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.SingleInstance().WithOptionalParameters(parameters));
            }

            public static void RegisterType<T>(Options options, params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.SingleInstance().WithOptionalParameters(parameters).ApplyOptions(options));
            }

        }

        public static class Singleton
        {
            public static void Register<T>([NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.SingleInstance());
            }

            public static void Register<T>(Options options, [NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.SingleInstance().ApplyOptions(options));
            }

            public static void RegisterType<T>(params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.SingleInstance().WithOptionalParameters(parameters));
            }

            public static void RegisterType<T>(Options options, params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.SingleInstance().WithOptionalParameters(parameters).ApplyOptions(options));
            }

        }

        public static class AsSingleton<T1>
        {
            public static void Register<T>([NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.As<T1>().SingleInstance());
            }

            public static void Register<T>(Options options, [NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.As<T1>().SingleInstance().ApplyOptions(options));
            }

            public static void RegisterType<T>(params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.As<T1>().SingleInstance().WithOptionalParameters(parameters));
            }

            public static void RegisterType<T>(Options options, params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.As<T1>().SingleInstance().WithOptionalParameters(parameters).ApplyOptions(options));
            }

        }

        public static class AsSingleton<T1, T2>
        {
            public static void Register<T>([NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.As<T1, T2>().SingleInstance());
            }

            public static void Register<T>(Options options, [NotNull]Func<IComponentContext, T> @delegate)
            {
                RootContainer.Register(@delegate, c => c.As<T1, T2>().SingleInstance().ApplyOptions(options));
            }

            public static void RegisterType<T>(params Parameter[] parameters)
            {
                // The chain here calls WithOptionalParameters before SingleInstance, unlike the
                // other overloads. The resulting registration is the same, a shared instance
                // exposed as T1 and T2.
                RootContainer.RegisterType<T>(c => c.As<T1, T2>().WithOptionalParameters(parameters).SingleInstance());
            }

            public static void RegisterType<T>(Options options, params Parameter[] parameters)
            {
                RootContainer.RegisterType<T>(c => c.As<T1, T2>().SingleInstance().WithOptionalParameters(parameters).ApplyOptions(options));
            }

        }
        #endregion
        #endregion

        #region Resolution

        /// <summary>
        /// Creates a new nested lifetime scope provided dependencies have been registered.
        /// </summary>
        /// <returns>A new nested lifetime scope.</returns>
        public static ILifetimeScope BeginLifetimeScope()
        {
            lock (instance._synchRoot)
                return instance.GetContainerNotSync().BeginLifetimeScope();
        }

        /// <summary>
        /// Resolve an instance of the provided registered service.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <param name="parameters">A list of parameters to pass to constructor of the instance.</param>
        /// <returns>A resolved instance.</returns>
        /// <exception cref="DependencyResolutionException"/>
        public static TService Resolve<TService>(params Parameter[] parameters)
        {
            lock (instance._synchRoot)
                return instance.GetContainerNotSync().Resolve<TService>(parameters);
        }

        /// <summary>
        /// Resolves an instance of the provided registered service, looking up by service name.
        /// </summary>
        /// <typeparam name="TService">The type of the service to retrieve.</typeparam>
        /// <param name="serviceName">The name with which the service was registered.</param>
        /// <param name="parameters">A list of parameters to pass to constructor of the instance.</param>
        /// <returns>A resolved instance.</returns>
        /// <exception cref="DependencyResolutionException"/>
        public static TService ResolveNamed<TService>(string serviceName, params Parameter[] parameters)
        {
            lock (instance._synchRoot)
                return instance.GetContainerNotSync().ResolveNamed<TService>(serviceName, parameters);
        }

        /// <summary>
        /// Try to resolve an instance of the given registered service.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <param name="result">Output parameter for resolved instance.</param>
        /// <returns><c>true</c> if the service instance was resolved; <c>false</c> otherwise.</returns>
        /// <exception cref="DependencyResolutionException"/>
        public static bool TryResolve<TService>(out TService result)
        {
            lock (instance._synchRoot)
                return instance.GetContainerNotSync().TryResolve(out result);
        }

        /// <summary>
        /// Detrmines whether container already contains given instance.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>        
        /// <returns><c>true</c> if instance is contained <c>false</c> otherwise.</returns>
        public static bool IsRegistered<TService>()
        {
            lock (instance._synchRoot)
                return instance.GetContainerNotSync().IsRegistered<TService>();
        }

        /// <summary>
        /// Detrmines whether container already contains service of given type registered under a given service name.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <param name="serviceName">The name with which the service was registered.</param>
        /// <returns><c>true</c> if instance is contained <c>false</c> otherwise.</returns>
        public static bool IsRegisteredWithName<TService>(string serviceName)
        {
            lock (instance._synchRoot)
                return instance.GetContainerNotSync().IsRegisteredWithName<TService>(serviceName);
        }

        #endregion

#region Implementation

        /// <summary>
        /// Private, so the static instance is the only container.
        /// </summary>
        private RootContainer() { }

        /// <summary>
        /// Creates the builder lazily, because GetContainerNotSync sets it to null after every
        /// build or update. The caller must hold _synchRoot, as the name says.
        /// </summary>
        private Autofac.ContainerBuilder GetContainerBuilderNotSync()
        {
            if (this.containerBuilder == null)
                this.containerBuilder = new Autofac.ContainerBuilder();
            return this.containerBuilder;
        }

        /// <summary>
        /// Registrations are staged in a builder and merged into the container only here, the first
        /// time something is resolved or queried. A first call builds the container; later calls
        /// push any pending builder into it with Update. Either way the builder is cleared
        /// afterwards, so the next registration starts a fresh one and the same registrations are
        /// never applied twice.
        /// </summary>
        private IContainer GetContainerNotSync()
        {
            if (this.container == null)
            {
                // Build consumes the builder, so it is dropped right after. Reusing it would make
                // Autofac reject a second Build or Update.
                this.container = this.GetContainerBuilderNotSync().Build();
                this.containerBuilder = null;
            }
            else if (this.containerBuilder != null)
            {
                // Registrations made after the first resolve reach the live container only through
                // this Update. So a Register call has no effect until the next Resolve,
                // TryResolve, IsRegistered or BeginLifetimeScope call.
                this.containerBuilder.Update(container);
                this.containerBuilder = null;
            }
            return this.container;
        }

        #region IDisposable Members

        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "It's done by delegation.")]
        public void Dispose()
        {
            // Disposes the container, which disposes the singletons and other container-owned
            // instances it created. ExternallyOwned instances are left alone. If nothing was ever
            // resolved, there is no container and pending registrations are simply dropped.
            if (this.container != null)
                this.container.Dispose();
        }

        #endregion

#endregion
    }
}
