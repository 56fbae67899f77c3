// Stand-in for the Microsoft Office Excel primary interop assembly (Microsoft.Office.Interop.Excel):
// a worksheet held in memory, cells addressed from row 1, column 1.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        private readonly List<object[]> m_Rows;

        public Worksheet(string Name, List<object[]> Rows)
        {
            this.Name = Name;
            m_Rows = Rows;
        }

        public string Name { get; set; }

        internal int RowCount
        {
            get { return m_Rows.Count; }
        }

        internal int ColumnCount
        {
            get
            {
                int count = 0;
                foreach (object[] row in m_Rows)
                {
                    count = Math.Max(count, row.Length);
                }
                return count;
            }
        }

        internal object GetValue(int Row, int Column)
        {
            if (Row < 1 || Row > m_Rows.Count)
            {
                return null;
            }
            object[] row = m_Rows[Row - 1];
            if (Column < 1 || Column > row.Length)
            {
                return null;
            }
            return row[Column - 1];
        }

        /// <summary>All cells of the sheet; Cells[row, column] gives the one-cell Range.</summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, Math.Max(RowCount, 1), Math.Max(ColumnCount, 1)); }
        }

        public Range UsedRange
        {
            get { return Cells; }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            int row1, column1, row2, column2;
            Range.ParseAddress(Convert.ToString(Cell1), out row1, out column1);
            if (Cell2 == null || Cell2 == Type.Missing)
            {
                row2 = row1;
                column2 = column1;
            }
            else
            {
                Range.ParseAddress(Convert.ToString(Cell2), out row2, out column2);
            }
            return new Range(this, Math.Min(row1, row2), Math.Min(column1, column2), Math.Max(row1, row2), Math.Max(column1, column2));
        }
    }
}
