using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Castle.DynamicProxy;

namespace SelfCheckout.Plugins.Tests
{
    /// <summary>
    /// A test double for any interface: Subscribe(IObserver&lt;T&gt;) joins a stream the test feeds with Push,
    /// a member named in Values answers with that value (or with the function of its arguments), every call is
    /// recorded by name, and anything else answers with a default (a completed Task for async members).
    /// </summary>
    internal class Fake : IInterceptor
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly Dictionary<Type, object> streams = new Dictionary<Type, object>();

        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public List<string> Calls { get; } = new List<string>();

        public static T Of<T>(out Fake fake, params Type[] more)
        {
            fake = new Fake();
            return (T)Generator.CreateInterfaceProxyWithoutTarget(typeof(T), more, fake);
        }

        /// <summary>An instance of an abstract class whose abstract members answer as the fake's do.</summary>
        public static T OfClass<T>() where T : class
        {
            return (T)Generator.CreateClassProxy(typeof(T), new Fake());
        }

        public void Push<T>(T value)
        {
            Stream<T>().OnNext(value);
        }

        public int CallCount(string name)
        {
            lock (Calls) return Calls.Count(c => c == name);
        }

        private Subject<T> Stream<T>()
        {
            lock (streams)
            {
                if (!streams.TryGetValue(typeof(T), out var stream))
                    streams[typeof(T)] = stream = new Subject<T>();
                return (Subject<T>)stream;
            }
        }

        public void Intercept(IInvocation invocation)
        {
            var method = invocation.Method;
            var name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
            lock (Calls) Calls.Add(name);

            var parameters = method.GetParameters();
            if (name == "Subscribe" && parameters.Length == 1 && parameters[0].ParameterType.IsGenericType)
            {
                var item = parameters[0].ParameterType.GetGenericArguments()[0];
                var stream = GetType().GetMethod(nameof(Stream), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).MakeGenericMethod(item).Invoke(this, null);
                invocation.ReturnValue = typeof(IObservable<>).MakeGenericType(item).GetMethod("Subscribe").Invoke(stream, invocation.Arguments);
            }
            else if (Values.TryGetValue(name, out var value))
                invocation.ReturnValue = value is Func<object[], object> answer ? answer(invocation.Arguments) : value;
            else if (method.ReturnType == typeof(Task))
                invocation.ReturnValue = Task.FromResult(0);
            else if (method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                invocation.ReturnValue = Activator.CreateInstance(method.ReturnType);
        }
    }
}
