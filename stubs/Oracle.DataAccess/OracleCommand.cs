// Stand-in for Oracle.DataAccess.Client.OracleCommand (ODP.NET), which no package registry serves.
using System;
using System.Collections.Generic;
using System.Data;

namespace Oracle.DataAccess.Client
{
    public class OracleCommand : IDisposable
    {
        public OracleCommand()
        {
            Parameters = new List<OracleParameter>();
            CommandType = CommandType.Text;
        }

        public OracleConnection Connection { get; set; }

        public CommandType CommandType { get; set; }

        public string CommandText { get; set; }

        public int CommandTimeout { get; set; }

        public List<OracleParameter> Parameters { get; private set; }

        public OracleParameter CreateParameter()
        {
            return new OracleParameter();
        }

        public int ExecuteNonQuery()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("Connection must be open for this operation.");
            throw new NotSupportedException("Oracle.DataAccess (ODP.NET) is not installed.");
        }

        public void Dispose()
        {
        }
    }
}
