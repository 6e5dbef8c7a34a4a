/*
 * Finds an assembly by its simple name: one already loaded, else <name>.dll or <name>.exe in the
 * current directory (the program's folder, where plug-ins and drivers are installed), else the
 * runtime's own probing (the application folder, the GAC).
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Core.Plugins
{
    public static class AssemblyLoader
    {
        public static Assembly Load(string assemblyName)
        {
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (loaded != null)
            {
                return loaded;
            }

            foreach (string extension in new[] { ".dll", ".exe" })
            {
                string path = Path.GetFullPath(assemblyName + extension);
                if (File.Exists(path))
                {
                    return Assembly.LoadFrom(path);
                }
            }

            return Assembly.Load(assemblyName);
        }
    }
}
