/*
 * Compiles and caches, per target type and property name, an IPropertyStringSetter whose Set casts
 * the target, converts the string with a registered static parse method and calls the property's
 * set accessor. Parse methods are stored by return type in parseCallHash. The constructor
 * registers the built-in ones, and the Register methods add more, which must happen before setters
 * for those types are created. Each setter is a public class emitted into the singleton's single
 * dynamic module, instantiated by name and stored in settersMap. GetSetter, HasSetterForType and
 * registration all lock syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Core.Types;

namespace Core.Reflection
{
#region SETTERS MANAGER

	public class PropertyStringSettersManager
	{
		#region SettersMapKey Subclass

		/// <summary>
		/// Dictionary key that compares a type and a property name by value. Names are compared
		/// case-sensitively.
		/// </summary>
		class SettersMapKey
		{
			readonly Type objectType;
			readonly string propertyName;

			public SettersMapKey(Type objectType, string propertyName)
			{
				this.objectType = objectType;
				this.propertyName = propertyName;
			}

			public override Int32 GetHashCode()
			{
				// Equal keys always give equal products, which is all Dictionary requires. Unequal
				// keys may still collide and are then separated by Equals.
				return objectType.GetHashCode() * propertyName.GetHashCode();
			}

			public override Boolean Equals(Object param)
			{
				if (param is SettersMapKey)
				{
					SettersMapKey pkey = (SettersMapKey)param;
					return (pkey.objectType == objectType &&
						pkey.propertyName == propertyName);
				}
				return (false);
			}
		} 

		#endregion SettersMapKey Subclass

		// Singleton
		static readonly PropertyStringSettersManager inst = new PropertyStringSettersManager();

		/// <summary>Get an Instance of the Manager.</summary>
		public static PropertyStringSettersManager Instance { get { return inst; } }

		// Private attributes
		Dictionary<SettersMapKey, IPropertyStringSetter> settersMap;
		readonly Assembly assembly;
		/// <summary>
		/// Every emitted setter class is defined in this module, so the type names must be unique
		/// within it.
		/// </summary>
		readonly ModuleBuilder moduleBuilder;
		/// <summary>
		/// Maps a parse method's return type to that method. A later registration for the same type
		/// replaces the earlier one.
		/// </summary>
		Dictionary<Type, MethodInfo> parseCallHash;
		readonly object syncRoot = new object();

		/// <summary>Get a IPropertyStringSetter.</summary>
		/// <param name="targetType">Type of the target object</param>
		/// <param name="propertyName">Name of the property to modify.</param>
		public IPropertyStringSetter GetSetter(Type targetType, string propertyName)
		{
			lock (syncRoot)
			{
				SettersMapKey searchKey = new SettersMapKey(targetType, propertyName);
				// On a cache miss, the setter is compiled while the lock is held, so concurrent
				// first requests for the same key build it only once.
				return settersMap.ContainsKey(searchKey) ? settersMap[searchKey] : CreateSetter(targetType, propertyName);
			}
		}

		public bool HasSetterForType(Type type)
		{
			lock (syncRoot)
			{
				// A string property needs no parser, because the argument is assigned directly.
				return type == typeof(string) || parseCallHash.ContainsKey(type);
			}
		}

		/// <summary>Private constructor. Initializes the parse methods.</summary>
		private PropertyStringSettersManager()
		{
			lock (syncRoot)
			{
				settersMap = new Dictionary<SettersMapKey, IPropertyStringSetter>();
				parseCallHash = new Dictionary<Type, MethodInfo>();

				// bool
				RegisterParseMethod(typeof(bool).GetMethod("Parse", new[] { typeof(string) }));
				// This registers a parser for bool?, keyed by Nullable<bool>, alongside the plain
				// bool.Parse registered just above.
				RegisterNullableByString<bool>();

				// Integers
				RegisterNullableByString<int>();
				RegisterNullableByString<long>();

				// Decimals
				RegisterParseMethod(typeof(Reflection.Helpers.NullableDecimalHelper).GetMethod("ParseNullableDecimal2", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Reflection.Helpers.NullableDecimalHelper).GetMethod("ParseNullableDecimal3", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Reflection.Helpers.NullableDecimalHelper).GetMethod("ParseNullableDecimal4", new[] { typeof(string) }));

				// char, integers, floats
				RegisterParseMethod(typeof(char).GetMethod("Parse", new[] { typeof(string) }));
				// int.Parse(string) and long.Parse(string) use the current culture, unlike the
				// invariant float and double parsers.
				RegisterParseMethod(typeof(int).GetMethod("Parse", new[] { typeof(string) }));
				RegisterParseMethod(typeof(long).GetMethod("Parse", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Reflection.InvariantFloatingPointParseHolder).GetMethod("ParseFloat", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Reflection.InvariantFloatingPointParseHolder).GetMethod("ParseDouble", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Core.Types.Decimal2).GetMethod("ParseInvariant", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Core.Types.Decimal3).GetMethod("ParseInvariant", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Core.Types.Decimal4).GetMethod("ParseInvariant", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Core.Types.NDecimal2).GetMethod("ParseInvariant", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Core.Types.NDecimal3).GetMethod("ParseInvariant", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Core.Types.NDecimal4).GetMethod("ParseInvariant", new[] { typeof(string) }));

				// Sql ints
				RegisterParseMethod(typeof(Reflection.SqlIntsParseHolder).GetMethod("ParseSqlInt16", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Reflection.SqlIntsParseHolder).GetMethod("ParseSqlInt32", new[] { typeof(string) }));
				RegisterParseMethod(typeof(Reflection.SqlIntsParseHolder).GetMethod("ParseSqlInt64", new[] { typeof(string) }));

				// Nullable Ints
				RegisterParseMethod(typeof(Reflection.NIntsParseHolder).GetMethod("ParseNInt32", new[] { typeof(string) }));

				// IDClass
				RegisterParseMethod(typeof(Core.Types.IDClass).GetMethod("Parse", new[] { typeof(string) }));
				
				// Dynamic Assemblies
				AssemblyName assemblyName = new AssemblyName();
				assemblyName.Name = "PropertyStringSettersTemporaryAssembly";

				// Run access keeps the assembly in memory for this process only; it cannot be
				// saved.
				AssemblyBuilder assemblyBuilder = Thread.GetDomain().DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
				moduleBuilder = assemblyBuilder.DefineDynamicModule("DynamicModule");

				assembly = assemblyBuilder;
			}
		}

		/// <summary>
		/// By default, the PropertyStringSettersManager can only handle simple types.
		/// </summary>
		/// <param name="mi">
		/// Parser method. Must be a static method with one string parameter. Return type must be a simple class.
		/// </param>
		public void RegisterParseMethod([NotNull]MethodInfo mi)
		{
			lock (syncRoot)
			{
				// The checks below enforce the shape that CreateSetter's emitted IL needs: one
				// static call taking a string and leaving a value on the stack.
				if (!mi.IsStatic)
				{
					throw new ArgumentException("PropertyStringSettersManager.registerParseMethod: argument must be static!");
				}

				if (mi.GetParameters().Length != 1)
				{
					throw new ArgumentException("PropertyStringSettersManager.registerParseMethod: argument must be a method with 1 parameter!");
				}

				if (mi.GetParameters()[0].ParameterType != typeof(string))
				{
					throw new ArgumentException("PropertyStringSettersManager.registerParseMethod: argument must be a method with string parameter!");
				}


				// A null DeclaringType passes this check. Nested classes fail it, because IsPublic
				// is false for them.
				if (mi.DeclaringType != null && !mi.DeclaringType.IsPublic)
				{
					throw new ArgumentException("PropertyStringSettersManager.registerParseMethod: argument must be a method of a public class!");
				}

				// Setters that were already compiled keep the parser they were built with. For
				// example, calling RegisterEnumByString<Color> and then
				// RegisterEnumByStringWithDefaultValueOnParseError<Color> leaves the second parser
				// in use only for setters created afterwards.
				parseCallHash[mi.ReturnType] = mi;
			}
		}

		[PublicAPI]
		public void RegisterEnumByString<T>()
		{
			// EnumByStringParseHelper throws on unknown text rather than substituting a value.
			var methodInfo = typeof(EnumByStringParseHelper<T>).GetMethod("Parse", new[] { typeof(string) });
			Debug.Assert(methodInfo != null);
			RegisterParseMethod(methodInfo);
		}

		[PublicAPI]
		public void RegisterEnumByStringWithDefaultValueOnParseError<T>(T defaultValue)
		{
			// The default is stored statically per T and read at parse time, so a later call for
			// the same T changes it for setters that are already built as well.
			EnumByStringWithDefaultValueOnErrorParseHelper<T>.SetDefaultValue(defaultValue);
			var methodInfo = typeof(EnumByStringWithDefaultValueOnErrorParseHelper<T>).GetMethod("Parse", new[] { typeof(string) });
			Debug.Assert(methodInfo != null);
			RegisterParseMethod(methodInfo);
		}

		public void RegisterNullableByString<T>() where T : struct
		{
			// Registers a parser keyed by T?. It returns null for empty or "null" text and
			// otherwise uses Convert.ChangeType.
			var methodInfo = typeof(NullableParseHolder<T>).GetMethod("Parse", new[] { typeof(string) });
			Debug.Assert(methodInfo != null);
			RegisterParseMethod(methodInfo);
		}

		/// <summary>Create a new IPropertyStringSetter and compile it.</summary>
		/// <param name="targetType">Type of the target object.</param>
		/// <param name="propertyName">Name of the property to modify.</param>
		private IPropertyStringSetter CreateSetter(Type targetType, string propertyName)
		{
			// Example: type Core.Order and property Total give "Core_Order__TotalDynamicClass". A
			// nested type has its '+' replaced by '_' as well.
			string newTypeName = targetType.FullName.Replace(".", "_").Replace("+", "_") + "__" + propertyName + "DynamicClass";
			// The name is derived from the type and property. Defining the same name twice in the
			// module would throw, and the settersMap cache is what prevents a second definition
			// for the same key.
			TypeBuilder typeBuilder = moduleBuilder.DefineType(newTypeName, TypeAttributes.Public);
			typeBuilder.AddInterfaceImplementation(typeof(IPropertyStringSetter));

			// default constructor: XXX_YYYsetter()
			typeBuilder.DefineDefaultConstructor(MethodAttributes.Public);

			// add Class set(object,string)
			var methodParameterTypes = new[] { typeof(object), typeof(string) };
			// FamANDAssem (2) | Family (4) gives 6, the Public access value. Virtual lets this
			// method implement IPropertyStringSetter.Set by matching name and signature.
			var methodBuilder =	typeBuilder.DefineMethod(
				"Set", MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual, null, methodParameterTypes);
			var generator = methodBuilder.GetILGenerator();

			// Looks up the public set accessor by its name. A property with only a getter, or with
			// a non-public setter, gives null.
			MethodInfo targetMethodInfo = targetType.GetMethod("set_" + propertyName);
			if (targetMethodInfo != null)
			{
				// param 1: the type to convert to - corresponds to the property type
				Type propertyType = targetMethodInfo.GetParameters()[0].ParameterType;

				generator.DeclareLocal(propertyType);

				// push target-object onto the stack
				generator.Emit(OpCodes.Ldarg_1);
				// Argument 0 is this, so argument 1 is the target. castclass throws
				// InvalidCastException if the target is of another type.
				generator.Emit(OpCodes.Castclass, targetType);

				// push value argument onto the stack
				generator.Emit(OpCodes.Ldarg_2);

				// if the string should be Parsed: add parsing code
				if (propertyType != typeof(string))
				{
					// The indexer throws KeyNotFoundException here, while the setter is being
					// built, when no parser is registered for the property type. Otherwise the
					// string on the stack is replaced by the parsed value.
					generator.EmitCall(OpCodes.Call, parseCallHash[propertyType], null);
				}

				// The stack now holds the target and the value, which matches the call
				// set_X(value).
				generator.EmitCall(OpCodes.Callvirt, targetMethodInfo, null);
			}
			else
			{
				// set method does not exist
				generator.ThrowException(typeof(MissingMethodException));
			}
			generator.Emit(OpCodes.Ret);

			// The type must be finished with CreateType before the assembly can instantiate it by
			// name.
			typeBuilder.CreateType();

			// create the instance of the new class
			var retVal = assembly.CreateInstance(newTypeName) as IPropertyStringSetter;

			// CreateInstance returns null if the name is not found, and the `as` cast yields null
			// if the instance is not an IPropertyStringSetter.
			if (retVal == null)
			{
				throw new Exception("Unable to create property accessor.");
			}

			// remember, this accessor has been created.
			settersMap.Add(new SettersMapKey(targetType, propertyName), retVal);

			return retVal;
		} 
	}

	#endregion SETTERS MANAGER

}
