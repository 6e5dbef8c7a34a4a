using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Caliburn.Micro;
using Castle.DynamicProxy;
using SelfCheckout.Engine;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.Views;

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>
    /// Shared with SelfCheckout.Engine.Tests. The engine's EngineModule as the kiosk registers it and its
    /// container started as Autofac starts it, with only the swaps Mono forces, each named below.
    /// </summary>
    internal static class EngineOnMono
    {
        public static void Register(ContainerBuilder builder)
        {
            // Swap: Caliburn's platform provider, which the bootstrapper sets to its WPF one (see PlatformOnMono).
            PlatformProvider.Current = new PlatformOnMono();
            // Swap: DispatcherExecute runs on the WPF Application's dispatcher, which Mono lacks; here on the caller's thread.
            DispatcherExecute.SetExectute(PlatformOnMono.Run);

            builder.RegisterCallback(registry => Register(new EngineModule(), registry));

            // Swap: ShellViewModel's constructor observes the attendant on the WPF dispatcher (Mono's
            // DispatcherSynchronizationContext is not implemented): a plain screen conducts the navigation in its place, as ShellViewModel does.
            builder.Register(c =>
            {
                var shell = (IShellViewModel)new ProxyGenerator().CreateClassProxy(typeof(Screen), new[] { typeof(IShellViewModel) }, new ShellOnMono());
                c.Resolve<Conductor<IScreen>.Collection.OneActive>().ConductWith(shell);
                return shell;
            }).As<IShellViewModel>().SingleInstance();
            // Swap: IdlenessDetector's constructor hooks WPF windows' input; it stays unconstructed (see Build), with
            // the lock and the settings its NotifyAboutActivity (called on the security scale's events) takes.
            builder.Register(c =>
            {
                var detector = (IdlenessDetector)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(IdlenessDetector));
                typeof(IdlenessDetector).GetField("syncRoot", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(detector, new object());
                typeof(IdlenessDetector).GetField("configuration", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(detector, Core.Types.Singleton<SelfCheckout.Engine.Interfaces.Configurations.ApplicationConfiguration>.Instance.IdlenessDetector);
                return detector;
            }).SingleInstance();
        }

        /// <summary>Whether the caller runs UI work (as on WPF's dispatcher thread: see PlatformOnMono).</summary>
        public static bool OnUIThread => System.Threading.Monitor.IsEntered(PlatformOnMono.oneAtATime);

        /// <summary>Builds the container and starts what the modules start with it, all but the idleness detector.</summary>
        public static IContainer Build(ContainerBuilder builder)
        {
            IContainer container = builder.Build(ContainerBuildOptions.IgnoreStartableComponents);
            foreach (var part in container.ComponentRegistry.Registrations.Where(r => r.Services.Any(s => s.Description == "AutoActivate") && r.Activator.LimitType != typeof(IdlenessDetector)))
            {
                container.ResolveComponent(part, Enumerable.Empty<Autofac.Core.Parameter>());
            }
            return container;
        }

        /// <summary>
        /// Registers a module of the program as Autofac does (its Load, then each registration and inner
        /// module in order), passing over a registration whose type Mono cannot load: swapped out is the
        /// product tree's image cache (it holds WPF images); the rest of the module stays.
        /// </summary>
        private static void Register(Autofac.Module module, IComponentRegistry registry)
        {
            var moduleBuilder = new ContainerBuilder();
            typeof(Autofac.Module).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, new object[] { moduleBuilder });
            foreach (var registration in (IEnumerable<DeferredCallback>)typeof(ContainerBuilder).GetField("_configurationCallbacks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(moduleBuilder))
            {
                if (registration.Callback.Target is Autofac.Module inner)
                {
                    Register(inner, registry);
                    continue;
                }
                try
                {
                    registration.Callback(registry);
                }
                catch (TypeLoadException)
                {
                }
            }
        }

        /// <summary>
        /// Caliburn's WPF platform provider (XamlPlatformProvider, as the bootstrapper sets it: a screen closes through its
        /// conductor), with the work it hands to the WPF dispatcher, which does not run here, run on the caller's thread:
        /// what the dispatcher's work begins meanwhile runs after it, as the dispatcher runs it.
        /// </summary>
        private class PlatformOnMono : IPlatformProvider
        {
            [ThreadStatic]
            private static Queue<System.Action> begun;

            // The UI work of all threads runs one at a time, as on WPF's one dispatcher thread.
            internal static readonly object oneAtATime = new object();

            private readonly IPlatformProvider wpf = new XamlPlatformProvider();
            private readonly IPlatformProvider here = new DefaultPlatformProvider();

            public static void Run(System.Action action)
            {
                if (begun != null)
                {
                    action();
                    return;
                }
                System.Threading.Monitor.Enter(oneAtATime);
                begun = new Queue<System.Action>();
                try
                {
                    action();
                    while (begun.Count > 0)
                    {
                        begun.Dequeue()();
                    }
                }
                finally
                {
                    begun = null;
                    System.Threading.Monitor.Exit(oneAtATime);
                }
            }

            public bool InDesignMode => false;

            public void BeginOnUIThread(System.Action action)
            {
                if (begun != null)
                {
                    begun.Enqueue(action);
                }
                else
                {
                    Run(action);
                }
            }

            public System.Threading.Tasks.Task OnUIThreadAsync(System.Action action) => here.OnUIThreadAsync(action);

            public void OnUIThread(System.Action action)
            {
                lock (oneAtATime) here.OnUIThread(action);
            }

            public object GetFirstNonGeneratedView(object view) => wpf.GetFirstNonGeneratedView(view);

            public void ExecuteOnFirstLoad(object view, Action<object> handler) => wpf.ExecuteOnFirstLoad(view, handler);

            public void ExecuteOnLayoutUpdated(object view, Action<object> handler) => wpf.ExecuteOnLayoutUpdated(view, handler);

            public System.Action GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult) => wpf.GetViewCloseAction(viewModel, views, dialogResult);
        }

        /// <summary>The shell's own properties (the lane neither closed nor an attendant logged in); Screen does the rest.</summary>
        private class ShellOnMono : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.DeclaringType.IsInterface && invocation.Method.ReturnType == typeof(bool))
                {
                    invocation.ReturnValue = false;
                }
                else
                {
                    invocation.Proceed();
                }
            }
        }
    }
}
