/*
 * Serializer for flat objects that leaves out named properties. Each distinct type and skip list
 * gets its own generated class, held only in memory under a SerializersKey; nothing is written to
 * disk.
 */
using System;
using System.Reflection.Emit;
namespace Core.Export
{
	internal class SelectiveSerializer : Serializer
	{
		protected class SerializersKey
		{
			private readonly string[] propertiesToIgnore;
			private readonly Type type;

			public SerializersKey(string[] propertiesToIgnore, Type type)
			{
				this.propertiesToIgnore = propertiesToIgnore;
				this.type = type;
			}

			/// <summary>
			/// XOR ignores order and cancels duplicates, e.g. {"A","B"} and {"B","A"} hash alike,
			/// and {"A","A"} hashes like an empty list. Equals still compares element by element in
			/// order, so those keys stay distinct.
			/// </summary>
			public override int GetHashCode()
			{
				int hash = 0;

				foreach (string text in propertiesToIgnore)
				{
					hash ^= text.GetHashCode();
				}

				hash ^= type.GetHashCode();

				return hash;
			}

			public override bool Equals(object o)
			{
				if (!(o is SerializersKey))
				{
					return false;
				}

				SerializersKey cmp = (SerializersKey)o;
				if (!cmp.type.Equals(type))
				{
					return false;
				}


				if (cmp.propertiesToIgnore.Length != propertiesToIgnore.Length)
				{
					return false;
				}

				for (int i = 0; i < propertiesToIgnore.Length; ++i)
				{
					if (!propertiesToIgnore[i].Equals(cmp.propertiesToIgnore[i]))
					{
						return false;
					}
				}

				return true;
			}
		}

		#region Method: GenerateKey(Type t, string[] propertiesToSkip)
		protected override object GenerateKey(Type t, string[] propertiesToSkip)
		{
			return new SerializersKey(propertiesToSkip, t);
		}
		#endregion

		#region Method: PostProcessAssembly(AssemblyBuilder newAssembly, string newClassName, Type type)
		protected override void PostProcessAssembly(AssemblyBuilder newAssembly, string newClassName, Type type)
		{
		}
		#endregion

		#region Method: EmitSerialize(Type type, TypeBuilder newClass, string[] propertiesToSkip)
		protected override void EmitSerialize(Type type, TypeBuilder newClass, string[] propertiesToSkip)
		{
			// Without recursion, any kept property that is neither a value type nor string makes
			// generation throw. Nothing is cached for that key, so every such call throws again.
			helper.EmitSerialize(type, newClass, false, propertiesToSkip);
		}
		#endregion
	}
}
