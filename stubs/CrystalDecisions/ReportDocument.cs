// Stand-in for CrystalDecisions.CrystalReports.Engine (SAP Crystal Reports runtime), which no
// package registry serves. It keeps the loaded report path, its data and parameter values, and
// exports them to a file: an XML document holding the parameters and the rows (no layout, as the
// .rpt designs themselves cannot be rendered here).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private DataTable m_DataSource;

        public string FileName { get; private set; }

        public bool IsLoaded { get { return FileName != null; } }

        public void Load(string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("Report file not found.", filename);
            FileName = filename;
        }

        public void SetDataSource(DataTable dataTable)
        {
            m_DataSource = dataTable;
        }

        public void SetParameterValue(string name, object val)
        {
            m_Parameters[name] = val;
        }

        public object GetParameterValue(string name)
        {
            object val;
            return m_Parameters.TryGetValue(name, out val) ? val : null;
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("REPORT");
            root.SetAttribute("Source", FileName ?? string.Empty);
            root.SetAttribute("Format", formatType.ToString());
            doc.AppendChild(root);
            XmlElement parameters = doc.CreateElement("PARAMETERS");
            root.AppendChild(parameters);
            foreach (KeyValuePair<string, object> pair in m_Parameters)
            {
                XmlElement param = doc.CreateElement("PARAM");
                param.SetAttribute("Name", pair.Key);
                param.SetAttribute("Value", Convert.ToString(pair.Value));
                parameters.AppendChild(param);
            }
            XmlElement rows = doc.CreateElement("ROWS");
            root.AppendChild(rows);
            if (m_DataSource != null)
            {
                foreach (DataRow dataRow in m_DataSource.Rows)
                {
                    XmlElement row = doc.CreateElement("ROW");
                    foreach (DataColumn column in m_DataSource.Columns)
                        row.SetAttribute(XmlConvert.EncodeLocalName(column.ColumnName), Convert.ToString(dataRow[column]));
                    rows.AppendChild(row);
                }
            }
            doc.Save(fileName);
        }

        public void Close()
        {
            FileName = null;
            m_DataSource = null;
            m_Parameters.Clear();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
