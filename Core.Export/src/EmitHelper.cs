/*
 * Emits the IL of a generated serializer's Serialize and get_AssociatedType methods. Serialize
 * casts its object argument into local 0. Then, for each public instance property, it writes an
 * element named after that property. The element holds either the value's string form or, for
 * reference types other than string, a nested call back into the calling Serializer.
 * EmitCastObject must run first so that temporaries from GetTemporaryVariable start at local 1.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml;

namespace Core.Export {
	internal class EmitHelper {
		public EmitHelper() {
		}

		private struct LocalVariable {
			public byte index;
			public LocalBuilder builder;
		}
		/// <summary>
		/// Temporaries are cached per ILGenerator: switching to another generator drops the cache
		/// and restarts the numbering.
		/// </summary>
		protected ILGenerator lastScope;
		protected Hashtable variables = new Hashtable();
		protected byte highesNumber;


		internal void EmitWriteStartElement(ILGenerator generator, string param) {
			Type[] paramTypes = new Type[] {
				typeof(string),
			};

			generator.Emit(OpCodes.Ldarg_2); // push parameter 3: the XmlTextWriter
			generator.Emit(OpCodes.Ldstr, param); // push constant string 
			generator.EmitCall(OpCodes.Call, typeof(XmlTextWriter).GetMethod("WriteStartElement", paramTypes), null);
		}

		internal void EmitWriteEndElement(ILGenerator generator) {
			generator.Emit(OpCodes.Ldarg_2); // push parameter 3: the XmlTextWriter
			generator.EmitCall(OpCodes.Callvirt, typeof(XmlTextWriter).GetMethod("WriteEndElement"), null);
		}

		internal void EmitWriteValue(ILGenerator generator, PropertyInfo value, Type _object) {
			Type[] noParamTypes = new Type[] {
			};

			Type[] withParamsTypes = new Type[] {
				typeof(string),
			};

			generator.Emit(OpCodes.Ldarg_2); // push the XmlTextWriter
			generator.Emit(OpCodes.Ldloc_0); // local variable 0 holds the casted object
			generator.EmitCall(OpCodes.Callvirt, _object.GetMethod("get_" + value.Name), null);
			
			// A value type is stored in a temporary, and ToString is called through the local's
			// address, because a value type's instance method needs a managed pointer as this; a
			// string goes to WriteString directly.
			if (value.PropertyType != typeof(string)) {
				byte addr = GetTemporaryVariable(value.PropertyType, generator, 1);
				generator.Emit(OpCodes.Stloc_S, addr);
				generator.Emit(OpCodes.Ldloca_S, addr);

				generator.Emit(OpCodes.Constrained, value.PropertyType);
				generator.EmitCall(OpCodes.Callvirt, typeof(object).GetMethod("ToString", noParamTypes), null);
			}

			generator.EmitCall(OpCodes.Callvirt, typeof(XmlTextWriter).GetMethod("WriteString", withParamsTypes), null);
		}

		internal void EmitGetAssociatedType(TypeBuilder builder, Type _object) {
			Type[] noParamTypes = new Type[] {
			};

			Type returnType = typeof(Type);

			// FamANDAssem (2) | Family (4) equals 6, which is MethodAttributes.Public; being
			// public and Virtual lets it implement the AssociatedType getter of ISerializer by
			// name.
			ILGenerator generator = builder.DefineMethod("get_AssociatedType", MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual, returnType, noParamTypes).GetILGenerator();
			generator.Emit(OpCodes.Ldtoken, _object); // push type on stack
			generator.EmitCall(OpCodes.Call, typeof(Type).GetMethod("GetTypeFromHandle", new Type[] {typeof(RuntimeTypeHandle)}), null);
			generator.Emit(OpCodes.Ret);
		}

		internal void EmitSerialize(Type type, TypeBuilder newClass, bool recursive, string[] propertiesToSkip){
			Type[] parameterTypes = new Type[] {
				typeof(object),
				typeof(XmlTextWriter),
				typeof(Serializer)
			};

			Type returnType = null;

			ILGenerator generator = newClass.DefineMethod("Serialize", MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual, returnType, parameterTypes).GetILGenerator();
			EmitCastObject(type, generator);

			PropertyInfo[] properties = GetProperties(type);

			foreach (PropertyInfo i in properties) {
				// BinarySearch needs the list sorted with the default comparer, which
				// Serializer.FindSerializer does; a null list skips nothing.
				if (propertiesToSkip != null && Array.BinarySearch(propertiesToSkip, i.Name) >= 0) {
					continue;
				}

				EmitWriteStartElement(generator, i.Name);

				if (IsSimpleType(i.PropertyType)) {
					EmitWriteValue(generator, i, type);
				} else if (recursive) {
					EmitRecurringSerialization(generator, i.Name, type);
				} else {
					throw new ArgumentOutOfRangeException("Simple type expected, got " + i.ToString());
				}

				EmitWriteEndElement(generator);
			}
			
			generator.Emit(OpCodes.Ret);
		}

		internal void EmitRecurringSerialization(ILGenerator generator, string valueName, Type _object) {
			Type[] types = new Type[] {
				typeof(object),
				typeof(XmlTextWriter),
				typeof(string[])
			};
			
			// Calls the calling Serializer (arg 3) with the property value, the writer (arg 2) and
			// an empty skip list, so nested objects go through the same cache; a null value writes
			// nothing, which leaves the element empty.
			generator.Emit(OpCodes.Ldarg_3);
			generator.Emit(OpCodes.Ldloc_0);
			generator.EmitCall(OpCodes.Callvirt, _object.GetMethod("get_" + valueName), null);
			generator.Emit(OpCodes.Ldarg_2);
			generator.Emit(OpCodes.Ldc_I4_0);
			generator.Emit(OpCodes.Newarr, typeof(string));
			generator.EmitCall(OpCodes.Callvirt, typeof(RecursiveSerializer).GetMethod("Serialize", types), null);
		}

		internal bool IsSimpleType(Type info) {
			return info.IsValueType || info == typeof(string);
		}

		protected PropertyInfo[] GetProperties(Type t) {
			return t.GetProperties(BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public);
		}

		// numManualVariables - liczba zmiennych ktora mogly byc juz uzyte przy wlasnorecznym kodowaniu filtra
		protected byte GetTemporaryVariable(Type type, ILGenerator scope, byte numManualVariables) {
			// Each type gets one local that all its properties reuse, e.g. with one manual local,
			// two int properties share index 1 and a DateTime property gets index 2.
			if (scope != lastScope) {
				lastScope = scope;
				variables = new Hashtable();
				highesNumber = numManualVariables;
			}

			if (!variables.ContainsKey(type)) {
				LocalVariable variable;
				variable.builder = scope.DeclareLocal(type);
				variable.index = highesNumber++;
				
				variables[type] = variable;
			}

			return ((LocalVariable)variables[type]).index;
		}

		protected void EmitCastObject(Type target, ILGenerator generator) {
			LocalBuilder builder = generator.DeclareLocal(target);
			// The local declared above must be the generator's first one, so that Stloc_0 here and
			// Ldloc_0 in the other emitters refer to it.
			generator.Emit(OpCodes.Ldarg_1);
			System.Diagnostics.Debug.Assert(builder.LocalType != null, "EmitCastObject - local type cannot be null for " + builder);
			generator.Emit(OpCodes.Castclass, builder.LocalType);
			generator.Emit(OpCodes.Stloc_0);
		}

	}
}
