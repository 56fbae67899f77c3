// The infrastructure engine's SessionManagerInterfaceClass (part 019) applies the tenant's
// login rules that TenantSettings reads, and the tests check those rules.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Welbeza.Services.Engines.InfrastructureEngine")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Welbeza.Tests")]
