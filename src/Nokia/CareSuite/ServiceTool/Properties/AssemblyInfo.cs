using System.Reflection;

[assembly: AssemblyTitle("Service Tool")]
[assembly: AssemblyProduct("Phone Service Suite")]
[assembly: AssemblyCopyright("Copyright the authors")]
[assembly: AssemblyVersion("1.0.0.0")]
