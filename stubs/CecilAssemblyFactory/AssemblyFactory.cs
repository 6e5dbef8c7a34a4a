// Stand-in for the old Mono.Cecil 0.6 API that NetProfileDetector (NetProfileDetector) calls:
// AssemblyFactory.GetAssembly, AssemblyDefinition.Runtime and Name.Version. No served Mono.Cecil has it;
// these few members hand on to the served Mono.Cecil 0.11.6, referenced under the extern alias CecilNew.
extern alias CecilNew;

using System;

namespace Mono.Cecil
{
	public enum TargetRuntime { NET_1_0, NET_1_1, NET_2_0, NET_4_0 }

	public class AssemblyNameDefinition
	{
		public Version Version { get; internal set; }
	}

	public class AssemblyDefinition
	{
		public AssemblyNameDefinition Name { get; internal set; }
		public TargetRuntime Runtime { get; internal set; }
	}

	public static class AssemblyFactory
	{
		public static AssemblyDefinition GetAssembly(string file)
		{
			using (var assembly = CecilNew::Mono.Cecil.AssemblyDefinition.ReadAssembly(file))
			{
				return new AssemblyDefinition
				{
					Name = new AssemblyNameDefinition { Version = assembly.Name.Version },
					Runtime = (TargetRuntime)assembly.MainModule.Runtime
				};
			}
		}
	}
}
