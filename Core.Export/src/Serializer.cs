/*
 * Generates and caches XML serializers for object types. Serialize looks up a generated
 * ISerializer in a static memory cache under the subclass's GenerateKey. On a miss it builds one
 * through FindSerializer and CreateSerializer, then lets it write the object. Each generated class
 * sits alone in a dynamic assembly whose IL comes from the subclass's EmitSerialize and
 * EmitHelper, and PostProcessAssembly decides what happens to that assembly afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection.Emit;
using System.Reflection;
using System.Threading;
using System.Xml;

namespace Core.Export
{
	public abstract class Serializer
	{
		#region Memmber data
		/// <summary>
		/// Shared by both subclasses; their keys never collide, because a Type never equals a
		/// SerializersKey.
		/// </summary>
		private static readonly Dictionary<object, ISerializer> serializers = new Dictionary<object, ISerializer>();
		/// <summary>
		/// Kept per instance, and the static factory properties return a new instance on every
		/// read, so this counts only classes generated through one object.
		/// </summary>
		protected int count;
		private static readonly object memmoryCacheSyncRoot = new object();
		private static readonly object fileCacheSyncRoot = new object();
		#endregion

		#region Properites
		public static Serializer RecursiveSerializer
		{
			get
			{
				return new RecursiveSerializer();
			}
		}

		public static Serializer SelectiveSerializer
		{
			get
			{
				return new SelectiveSerializer();
			}
		}

		protected abstract object GenerateKey(Type t, string[] propertiesToSkip);

		protected abstract void PostProcessAssembly(AssemblyBuilder newAssembly, string newClassName, Type type);
		protected abstract void EmitSerialize(Type type, TypeBuilder newClass, string[] propertiesToSkip);
		internal readonly EmitHelper helper = new EmitHelper();

		protected static object MemmoryCacheSyncRoot
		{
			get
			{
				return memmoryCacheSyncRoot;
			}
		}

		protected static object FileCacheSyncRoot
		{
			get
			{
				return fileCacheSyncRoot;
			}
		}
		#endregion

		#region Generate and prepare code
		#region Method: Serialize(object o, XmlTextWriter wr, params string[] propertiesToSkip)
		public void Serialize(object o, XmlTextWriter wr, params string[] propertiesToSkip)
		{
			CheckPreconditions(o, propertiesToSkip);

			if (o == null)
			{
				return;
			}

			 Type type = o.GetType();

			object serializersKey = GenerateKey(type, propertiesToSkip);
			ISerializer serializer;
			// Lookup and generation both happen under the memory lock, so a key is generated once
			// even with concurrent callers; FindSerializer may take the file lock inside it.
			lock (MemmoryCacheSyncRoot)
			{
				if (!serializers.ContainsKey(serializersKey))
				{
					// Checked only on a miss; a simple root type is never cached, so every such
					// call throws here.
					if (helper.IsSimpleType(type))
					{
						throw new ArgumentException(string.Format("Got {0}, but root object can not be a simple type.", type));
					}
					serializer = FindSerializer(type, propertiesToSkip);
					serializers[serializersKey] = serializer;
				}
				else
				{
					serializer = serializers[serializersKey];
				}
			}

			// Runs outside the lock, so nested objects reached from the generated code can take
			// the lock again for their own types.
			serializer.Serialize(o, wr, this);
		}
		#endregion

		#region Method: Serialize(object structureRoot, string documentRoot, TextWriter _out, params string[] propertiesToSkip)
		[Obsolete("Use Serialize(Object o, XmlTextWriter wr, params String[] propertiesToSkip)")]
		public void Serialize(object structureRoot, string documentRoot, TextWriter _out, params string[] propertiesToSkip)
		{
			// Wraps the object in an indented document under documentRoot and closes the writer
			// even when serialization throws.
			XmlTextWriter writer = new XmlTextWriter(_out);

			try
			{
				writer.Formatting = Formatting.Indented;

				writer.WriteStartDocument();
				writer.WriteStartElement(documentRoot);
				Serialize(structureRoot, writer, propertiesToSkip);
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
			finally
			{
				writer.Close();
			}
		}
		#endregion

		#region Method: CheckPreconditions(object o, params string[] propertiesToSkip)
		protected virtual void CheckPreconditions(object o, params string[] propertiesToSkip)
		{
		}
		#endregion

		#region Method: CreateClass(AssemblyBuilder newAssembly, string newClassName)
		protected TypeBuilder CreateClass(AssemblyBuilder newAssembly, string newClassName)
		{
			// A public sealed class with a public default constructor, so that CreateInstance here
			// and Activator.CreateInstance on a reloaded file can build it.
			TypeBuilder newClass = newAssembly.DefineDynamicModule(newClassName + ".dll", newClassName + ".dll").DefineType(
					newClassName,
					TypeAttributes.Sealed | TypeAttributes.Public);
			newClass.AddInterfaceImplementation(typeof(ISerializer));
			newClass.DefineDefaultConstructor(MethodAttributes.Public);

			return newClass;
		}
		#endregion

		#region Method: CreateAssembly(string Name)
		protected AssemblyBuilder CreateAssembly(string Name)
		{
			AssemblyName assembleName = new AssemblyName();
			assembleName.Name = Name;

			// RunAndSave lets the type be used at once and the assembly also be saved to disk.
			AssemblyBuilder newAssembly = Thread.GetDomain().DefineDynamicAssembly(assembleName, AssemblyBuilderAccess.RunAndSave);

			return newAssembly;
		}
		#endregion

		#region Method: BuildSerializerClassName(Type type)
		protected string BuildSerializerClassName(Type type)
		{
			// E.g. Shop.Orders.Item gives SerializerFor_Shop_Orders_Item, and a type without a
			// namespace gives SerializerFor__Item.
			string typeNamespace = type.Namespace;
			if (typeNamespace != null)
			{
				typeNamespace = typeNamespace.Replace('.', '_');
			}
			return "SerializerFor_" + typeNamespace + "_" + type.Name;
		}
		#endregion

		#region Method: CreateSerializer(Type type, string[] propertiesToSkip)
		internal ISerializer CreateSerializer(Type type, string[] propertiesToSkip)
		{
			++count;

			string newClassName = BuildSerializerClassName(type);
			AssemblyBuilder newAssembly = CreateAssembly(newClassName);
			TypeBuilder newClass = CreateClass(newAssembly, newClassName);

			EmitSerialize(type, newClass, propertiesToSkip);
			helper.EmitGetAssociatedType(newClass, type);

			// CreateType bakes the class before it is instantiated and before PostProcessAssembly
			// may save the assembly.
			newClass.CreateType();
			ISerializer serializer = newAssembly.CreateInstance(newClassName) as ISerializer;
			PostProcessAssembly(newAssembly, newClassName, type);

			return serializer;
		}
		#endregion

		#region Method: FindSerializer(Type type, string[] propertiesToSkip)
		internal virtual ISerializer FindSerializer(Type type, string[] propertiesToSkip)
		{
			// Sorts a copy for EmitHelper's binary search and leaves the caller's array unchanged,
			// since a SelectiveSerializer key may hold that array; e.g. {"Name","Id"} becomes
			// {"Id","Name"}.
			int length = propertiesToSkip.Length;
			string[] sorted = new string[length];

			Array.Copy(propertiesToSkip, sorted, length);
			Array.Sort(sorted);

			return CreateSerializer(type, sorted);
		}
		#endregion
		#endregion
		internal int SerializersCount
		{
			get { return count; }
		}
	}
}
