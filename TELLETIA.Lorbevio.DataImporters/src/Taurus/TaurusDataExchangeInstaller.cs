using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.CSharp;
using TELLETIA.Micro.Settings;
using System.Collections.Generic;
using TELLETIA.Micro.PremiumServices;

namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Builds and removes TAUPRO2.EXE, a helper program compiled from source files embedded in this
    /// assembly.
    /// </summary>
    public class TaurusDataExchangeInstaller
    {
        public static bool Uninstall(string outputFolder)
        {
            string outputFileName = Path.Combine(outputFolder, "TAUPRO2.EXE");
            if (File.Exists(outputFileName))
            {
                File.Delete(outputFileName);
            }
            return true;
        }

        /// <summary>
        /// Returns false when the sources do not compile; warnings are not failures. A missing
        /// resource makes the StreamReader constructor throw, which is not caught here.
        /// </summary>
        public static bool Install(string outputFolder, bool ip, bool oop)
        {
            CSharpCodeProvider provider = new CSharpCodeProvider();
            CompilerParameters parameters = new CompilerParameters();

            // Add relevant assemblies used:
            parameters.ReferencedAssemblies.Add("System.dll");
            parameters.ReferencedAssemblies.Add("System.IO.dll");
            parameters.ReferencedAssemblies.Add("System.Runtime.dll");
            parameters.ReferencedAssemblies.Add("System.Runtime.InteropServices.dll");
            // Mono keeps these facades in a Facades folder beside its framework, where its
            // compiler does not look unless told.
            string facades = Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), "Facades");
            if (Directory.Exists(facades))
            {
                parameters.CompilerOptions = "-lib:\"" + facades + "\"";
            }

            // Generate an executable instead of a class library.
            parameters.GenerateExecutable = true;

            Paths.CheckDirectoryCreate(outputFolder);

            parameters.OutputAssembly = Path.Combine(outputFolder, "TAUPRO2.EXE");
            // Save the assembly as a physical file.
            parameters.GenerateInMemory = false;

            // Get programm version
            Assembly thisExe = Assembly.GetExecutingAssembly();
            string[] resources = new string[] { 
                "TELLETIA.Lorbevio.DataImporters.Taurus.Executable.Program.cs" ,
                "TELLETIA.Lorbevio.DataImporters.Taurus.Executable.AssemblyInfo.cs"
            };

            List<string> files = new List<string>();

            Version thisVersion = ProgramUpdateChecker.GetInstalledVersion();

            foreach (string resource in resources)
            {
                using (Stream stream = thisExe.GetManifestResourceStream(resource))
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        string file = streamReader.ReadToEnd();
                        // The placeholders bake this application's path, its version and the ip
                        // and oop flags into the generated program at build time. Installing again
                        // is needed after any of them change.
                        file = file.Replace("__LORBEVIO_APPLICATION_PATH__", Application.ExecutablePath);
                        file = file.Replace("__LORBEVIO_APPLICATION_VERSION__", thisVersion.ToString());
                        file = file.Replace("__LORBEVIO_IP_SETTING__", ip ? "true" : "false");
                        file = file.Replace("__LORBEVIO_OOP_SETTING__", oop ? "true" : "false");
                        files.Add(file);
                    }
                }
            }

            // Compile the source
            CompilerResults results = provider.CompileAssemblyFromSource(parameters, files.ToArray());

            // Check results
            if (results.Errors.HasErrors)
            {
                return false;
            }

            return true;
        }
    }
}
