// Stand-in for the Teradata .NET data provider (Teradata.Client.Provider) as the report scheduler
// and the report engine call it: connection, stored-procedure and text commands,
// parameters, data adapter and TdType. The served package no longer has TdType.LongVarChar, which
// the code uses, and no Teradata database can run here: Open always fails.
using System;
using System.Collections.Generic;
using System.Data;

namespace Teradata.Client.Provider
{
    public enum TdType
    {
        VarChar,
        LongVarChar
    }

    public class TdConnection : IDisposable
    {
        public TdConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public void Open()
        {
            throw new InvalidOperationException("No Teradata database can be reached from this machine.");
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class TdParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
        public TdType TdType { get; set; }
        public ParameterDirection Direction { get; set; }
    }

    public class TdParameterCollection : List<TdParameter>
    {
    }

    public class TdCommand : IDisposable
    {
        public TdConnection Connection { get; set; }
        public CommandType CommandType { get; set; }
        public string CommandText { get; set; }
        public int CommandTimeout { get; set; }
        public TdParameterCollection Parameters { get; } = new TdParameterCollection();

        public TdParameter CreateParameter()
        {
            return new TdParameter();
        }

        public int ExecuteNonQuery()
        {
            if (Connection == null)
                throw new InvalidOperationException("The command has no connection.");
            Connection.Open();
            return 0;
        }

        public void Dispose()
        {
        }
    }

    public class TdDataAdapter
    {
        private readonly TdCommand m_SelectCommand;

        public TdDataAdapter(TdCommand selectCommand)
        {
            m_SelectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            m_SelectCommand.ExecuteNonQuery();
            return 0;
        }
    }
}
