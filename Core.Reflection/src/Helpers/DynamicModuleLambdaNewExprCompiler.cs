/*
 * Builds a Func<T> that constructs T by emitting IL into a DynamicMethod. The constructor to call
 * is read from the NewExpression of a () => new T() lambda.
 */
using System;
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace Core.Reflection.Helpers
{
	class DynamicModuleLambdaNewExprCompiler
	{
		public static Func<T> GenerateFactory<T>() where T : new()
		{
			var newExpression = (NewExpression)((Expression<Func<T>>)(() => new T())).Body;

			// The final argument, true, lets the emitted code skip JIT visibility checks, so
			// non-public types with public constructors still work.
			var method = new DynamicMethod("CreateInstance", newExpression.Type,
				new Type[0], typeof(DynamicModuleLambdaNewExprCompiler).Module, true);
			ILGenerator generator = method.GetILGenerator();
			// For a value type without a declared parameterless constructor, the NewExpression has
			// no Constructor. In that case the value is zero-initialized in a local with initobj
			// and returned.
			if (newExpression.Constructor != null)
			{
				generator.Emit(OpCodes.Newobj, newExpression.Constructor);
			}
			else
			{
				var local = generator.DeclareLocal(newExpression.Type);
				generator.Emit(OpCodes.Ldloca, local);
				generator.Emit(OpCodes.Initobj, newExpression.Type);
				generator.Emit(OpCodes.Ldloc, local);
			}
			generator.Emit(OpCodes.Ret);

			return (Func<T>)method.CreateDelegate(typeof(Func<T>));
		}
	}
}
