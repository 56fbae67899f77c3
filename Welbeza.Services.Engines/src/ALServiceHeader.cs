/*
 * SOAP header whose public fields carry user ID, session ID, tenant, language and solution name.
 */
namespace Welbeza.Services.Engines
{
    using System.Web.Services.Protocols;

    public class ALServiceHeader : SoapHeader
    {
        public ulong UserID;

        public ulong SessionID;

        public string TenantName;

        public string Language;

        public string SolutionName;
    }
}
