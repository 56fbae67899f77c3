// Stand-in for the Microsoft Office Excel primary interop assembly (Microsoft.Office.Interop.Excel):
// the worksheet collection, indexed from 1 or by sheet name as in Excel.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Sheets
    {
        private readonly List<Worksheet> m_Sheets = new List<Worksheet>();

        public int Count
        {
            get { return m_Sheets.Count; }
        }

        public object this[object Index]
        {
            get
            {
                string name = Index as string;
                if (name != null)
                {
                    foreach (Worksheet sheet in m_Sheets)
                    {
                        if (string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase))
                        {
                            return sheet;
                        }
                    }
                    throw new ArgumentException("Worksheet not found: " + name);
                }
                return m_Sheets[Convert.ToInt32(Index) - 1];
            }
        }

        internal void Add(Worksheet sheet)
        {
            m_Sheets.Add(sheet);
        }
    }
}
