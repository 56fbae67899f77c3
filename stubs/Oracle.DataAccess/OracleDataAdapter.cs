// Stand-in for Oracle.DataAccess.Client.OracleDataAdapter (ODP.NET), which no package registry serves.
using System;
using System.Data;

namespace Oracle.DataAccess.Client
{
    public class OracleDataAdapter
    {
        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OracleCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            if (SelectCommand == null || SelectCommand.Connection == null || SelectCommand.Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("Fill: SelectCommand.Connection property has not been initialized or is not open.");
            throw new NotSupportedException("Oracle.DataAccess (ODP.NET) is not installed.");
        }
    }
}
