using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SkyrimFalloutVRConfigurationTool
{
    /// <summary>
    /// Serves DLLs embedded in the exe as "&lt;ns&gt;.&lt;dll&gt;" to AssemblyResolve, so they need
    /// not lie beside it. A name with no such resource is passed over.
    /// </summary>
    static class EmbeddedAssembly
    {
        static Dictionary<string, Assembly> loaded = new Dictionary<string, Assembly>();

        public static void initialize(string ns, List<string> dlls)
        {
            var exe = Assembly.GetExecutingAssembly();
            foreach (var dll in dlls)
            {
                using (var stream = exe.GetManifestResourceStream(ns + "." + dll))
                {
                    if (stream == null)
                        continue;
                    var memory = new MemoryStream();
                    stream.CopyTo(memory);
                    var assembly = Assembly.Load(memory.ToArray());
                    loaded[assembly.GetName().Name] = assembly;
                }
            }

            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                Assembly assembly;
                return loaded.TryGetValue(new AssemblyName(args.Name).Name, out assembly) ? assembly : null;
            };
        }
    }
}
