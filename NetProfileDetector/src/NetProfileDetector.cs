/*
 * Reads an assembly with Mono.Cecil and prints its runtime profile, or its version when --version
 * precedes the path; a load failure prints an error line instead.
 */
using Mono.Cecil;
using System;

class NetProfileDetector {
	public static void Main (string[] argv) {
		AssemblyDefinition assembly;
		if (argv.Length > 0) {
			try {
				if (argv.Length > 1 && argv[0] == "--version") {
					assembly = AssemblyFactory.GetAssembly (argv[1]);
					Console.WriteLine ("version: {0}", assembly.Name.Version);
				} else {
					assembly = AssemblyFactory.GetAssembly (argv[0]);
					Console.WriteLine ("profile: {0}", assembly.Runtime);
				}
			} catch (Exception) {
				// Recomputes which argument held the path, using the same test as the try block.
				Console.WriteLine ("error: unknow assembly {0}", (argv.Length > 1 && argv[0] == "--version") ? argv[1] : argv[0]);
			}
		} else {
			Console.WriteLine ("using: NetProfileDetector.exe assembly");
		}
	}
}
