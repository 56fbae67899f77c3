// The infrastructure engine's SessionManagerInterfaceClass applies the tenant's
// login rules that TenantSettings reads.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Welbeza.Services.Engines.InfrastructureEngine")]
