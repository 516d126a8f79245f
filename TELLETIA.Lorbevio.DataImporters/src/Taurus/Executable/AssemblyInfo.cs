using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("TAUPRO2")]
[assembly: AssemblyDescription("Standard Link 2.0 exchange with TELLETIA Lorbevio")]
[assembly: AssemblyProduct("TELLETIA Lorbevio")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("__LORBEVIO_APPLICATION_VERSION__")]
[assembly: AssemblyFileVersion("__LORBEVIO_APPLICATION_VERSION__")]
