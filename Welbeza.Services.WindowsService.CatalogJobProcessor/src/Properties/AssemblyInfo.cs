using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Welbeza.Services.WindowsService.CatalogJobProcessor")]
[assembly: InternalsVisibleTo("Welbeza.Tests")]
