using System.Reflection;
using System.Runtime.CompilerServices;

// Read by ClientUI.AssemblyInfo for the window's caption "Title - Version".
[assembly: AssemblyTitle("Vehicle CO2 Compliance Model")]
[assembly: AssemblyDescription("Scenario runs of vehicle CO2 compliance with a consumer choice model")]
[assembly: AssemblyProduct("Vehicle CO2 Compliance Model")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Tests")]
