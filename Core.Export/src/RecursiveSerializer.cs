/*
 * Serializer that follows nested objects and keeps each generated assembly as a DLL in the current
 * directory, reusing it across runs. FindSerializer loads the cached file only when its write time
 * equals that of the assembly defining the type. Otherwise it deletes the file and generates anew,
 * and PostProcessAssembly saves the result with the matching write time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

namespace Core.Export
{
	internal class RecursiveSerializer : Serializer
	{
		#region Method: GenerateKey(Type t, string[] propertiesToSkip)
		/// <summary>
		/// Skip lists are always empty here, so the type alone identifies the serializer.
		/// </summary>
		protected override object GenerateKey(Type t, string[] propertiesToSkip)
		{
			return t;
		}
		#endregion

		#region Method: PostProcessAssembly(AssemblyBuilder newAssembly, string newClassName, Type type)
		protected override void PostProcessAssembly(AssemblyBuilder newAssembly, string newClassName, Type type)
		{
			lock (FileCacheSyncRoot)
			{
				// Coming from FindSerializer, this thread already holds the lock, and Monitor
				// locks are reentrant, so it does not block. Copying the source assembly's write
				// time marks the file as built from that build of the assembly.
				newAssembly.Save(newClassName + ".dll");
				Assembly assembly = type.Assembly;
				if (!string.IsNullOrEmpty(assembly.Location))
				{
					File.SetLastWriteTime(newClassName + ".dll", File.GetLastWriteTime(assembly.Location));
				}
			}
		}
		#endregion

		#region Method: EmitSerialize(Type type, TypeBuilder newClass, string[] propertiesToSkip)
		protected override void EmitSerialize(Type type, TypeBuilder newClass, string[] propertiesToSkip)
		{
			helper.EmitSerialize(type, newClass, true, null);
		}
		#endregion

		#region Method: CheckPreconditions(object o, params string[] propertiesToSkip)
		protected override void CheckPreconditions(object o, params string[] propertiesToSkip)
		{
			if (propertiesToSkip.Length != 0)
			{
				throw new ArgumentOutOfRangeException("propertiesToSkip", "Expected empty properties list.");
			}
		}
		#endregion

		#region Method: FindSerializer(Type type, string[] propertiesToSkip)
		internal override ISerializer FindSerializer(Type type, string[] propertiesToSkip)
		{
			lock (FileCacheSyncRoot)
			{
				string cache_file_name = BuildSerializerClassName(type) + ".dll";

				if (File.Exists(cache_file_name))
				{
					Assembly current_assembly = type.Assembly;
					if (!string.IsNullOrEmpty(current_assembly.Location))
					{
						// Only an exact match counts, e.g. a rebuilt assembly with a newer write
						// time makes the file stale. A file whose types have no serializer for
						// this type also falls through to deletion.
						if (File.GetLastWriteTime(cache_file_name).CompareTo(File.GetLastWriteTime(current_assembly.Location)) == 0)
						{
							Assembly from_file = Assembly.Load(File.ReadAllBytes(cache_file_name));
							Type[] types = from_file.GetExportedTypes();

							foreach (Type test_type in types)
							{
								if (typeof(ISerializer).IsAssignableFrom(test_type))
								{
									ISerializer serializer = (ISerializer)Activator.CreateInstance(from_file.GetType(test_type.ToString()));
									if (serializer.AssociatedType == type)
									{
										return serializer;
									}
								}
							}
						}
					}
				}

				File.Delete(cache_file_name);

				return base.FindSerializer(type, propertiesToSkip);
			}
		}
		#endregion
	}
}
