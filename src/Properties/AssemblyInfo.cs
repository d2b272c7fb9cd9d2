using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyDescription("Email Extractor is msg file reading app helps to open and view msg file data")]
[assembly: ComVisible(false)]
[assembly: Guid("309a5e69-47d7-4053-9751-e2ca19a5b4c0")]
[assembly: AssemblyTitle("Email Extractor v2")]
[assembly: AssemblyProduct("Email Extractor v2")]
[assembly: AssemblyCopyright("Copyright ©  2018-2026")]
[assembly: AssemblyVersion("2.0.0.0")]
[assembly: AssemblyFileVersion("2.0.0.0")]
