/*
 * Creates instances of T through a delegate compiled once per T. The delegate is cached in a
 * nested generic static class and is built on the first request for that T.
 */
using System;

using Core.Reflection.Helpers;
namespace Core.Reflection
{
	public class FastActivator
	{
		public static T CreateInstance<T>() where T : new()
	    {
	        return FastActivatorImpl<T>.Create();
	    }

	    static class FastActivatorImpl<T> where T : new()
	    {
	        /// <summary>
	        /// The runtime initializes this field once per closed T, so GenerateFactory runs a
	        /// single time per type.
	        /// </summary>
	        public static readonly Func<T> Create = DynamicModuleLambdaNewExprCompiler.GenerateFactory<T>();
	    }
	}
}
