// Stand-in for Oracle.DataAccess.Client.OracleConnection (ODP.NET), which no package registry serves.
// ODP.NET needs Oracle's native client, which this machine does not have, so Open reports that
// instead of reaching a database.
using System;
using System.Data;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection : IDisposable
    {
        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
            State = ConnectionState.Closed;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State { get; private set; }

        public void Open()
        {
            if (string.IsNullOrEmpty(ConnectionString))
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            throw new NotSupportedException("Oracle.DataAccess (ODP.NET) needs the Oracle client, which is not installed; cannot open '" + ConnectionString.Split(';')[0] + "'.");
        }

        public void Close()
        {
            State = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
