// Stand-in for Oracle.DataAccess.Client (ODP.NET unmanaged driver, Oracle.DataAccess.dll), which no
// package registry serves. The parameter data types the report engine names.
namespace Oracle.DataAccess.Client
{
    public enum OracleDbType
    {
        Varchar2 = 126,
        NVarchar2 = 119
    }
}
