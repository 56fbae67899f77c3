using System.Runtime.CompilerServices;

// TenantSettings is internal; the tests read it directly.
[assembly: InternalsVisibleTo("Welbeza.Tests")]
