// Stand-in for Oracle.DataAccess.Client.OracleParameter (ODP.NET), which no package registry serves.
using System.Data;

namespace Oracle.DataAccess.Client
{
    public class OracleParameter
    {
        public OracleParameter()
        {
            Direction = ParameterDirection.Input;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }

        public OracleDbType OracleDbType { get; set; }

        public ParameterDirection Direction { get; set; }
    }
}
