// Stand-in for the Microsoft Office Excel primary interop assembly (Microsoft.Office.Interop.Excel):
// a rectangular block of cells of a worksheet (Value2, Rows/Columns, Find, addresses).
using System;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly Worksheet m_Sheet;
        private readonly int m_FirstRow;
        private readonly int m_FirstColumn;
        private readonly int m_LastRow;
        private readonly int m_LastColumn;
        private readonly int m_Count;

        internal Range(Worksheet Sheet, int FirstRow, int FirstColumn, int LastRow, int LastColumn)
            : this(Sheet, FirstRow, FirstColumn, LastRow, LastColumn, (LastRow - FirstRow + 1) * (LastColumn - FirstColumn + 1))
        {
        }

        private Range(Worksheet Sheet, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int Count)
        {
            m_Sheet = Sheet;
            m_FirstRow = FirstRow;
            m_FirstColumn = FirstColumn;
            m_LastRow = LastRow;
            m_LastColumn = LastColumn;
            m_Count = Count;
        }

        /// <summary>The cell at the given row and column, counted from the top left cell of this range.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = m_FirstRow + Convert.ToInt32(RowIndex) - 1;
                int column = m_FirstColumn + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(m_Sheet, row, column, row, column);
            }
        }

        public int Row
        {
            get { return m_FirstRow; }
        }

        public int Column
        {
            get { return m_FirstColumn; }
        }

        public int Count
        {
            get { return m_Count; }
        }

        /// <summary>The rows of the range; its Count is the number of rows.</summary>
        public Range Rows
        {
            get { return new Range(m_Sheet, m_FirstRow, m_FirstColumn, m_LastRow, m_LastColumn, m_LastRow - m_FirstRow + 1); }
        }

        /// <summary>The columns of the range; its Count is the number of columns.</summary>
        public Range Columns
        {
            get { return new Range(m_Sheet, m_FirstRow, m_FirstColumn, m_LastRow, m_LastColumn, m_LastColumn - m_FirstColumn + 1); }
        }

        /// <summary>The raw value of a one-cell range, or a 1-based two-dimensional array for a block.</summary>
        public object Value2
        {
            get
            {
                if (m_FirstRow == m_LastRow && m_FirstColumn == m_LastColumn)
                {
                    return m_Sheet.GetValue(m_FirstRow, m_FirstColumn);
                }
                object[,] values = (object[,])Array.CreateInstance(typeof(object),
                    new int[] { m_LastRow - m_FirstRow + 1, m_LastColumn - m_FirstColumn + 1 }, new int[] { 1, 1 });
                for (int row = m_FirstRow; row <= m_LastRow; row++)
                {
                    for (int column = m_FirstColumn; column <= m_LastColumn; column++)
                    {
                        values[row - m_FirstRow + 1, column - m_FirstColumn + 1] = m_Sheet.GetValue(row, column);
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Finds the first cell (or, searching xlPrevious, the last cell) whose value matches What;
        /// "*" matches any cell that holds a value. Returns null when nothing matches.
        /// </summary>
        public Range Find(object What, object After, object LookIn, object LookAt, object SearchOrder,
            XlSearchDirection SearchDirection, object MatchCase, object MatchByte, object SearchFormat)
        {
            string what = Convert.ToString(What);
            bool byColumns = SearchOrder is XlSearchOrder && (XlSearchOrder)SearchOrder == XlSearchOrder.xlByColumns;
            bool wholeMatch = LookAt is XlLookAt && (XlLookAt)LookAt == XlLookAt.xlWhole;
            bool matchCase = MatchCase is bool && (bool)MatchCase;
            int outerCount = byColumns ? m_LastColumn - m_FirstColumn + 1 : m_LastRow - m_FirstRow + 1;
            int innerCount = byColumns ? m_LastRow - m_FirstRow + 1 : m_LastColumn - m_FirstColumn + 1;
            int total = outerCount * innerCount;
            for (int step = 0; step < total; step++)
            {
                int index = SearchDirection == XlSearchDirection.xlPrevious ? total - 1 - step : step;
                int outer = index / innerCount;
                int inner = index % innerCount;
                int row = m_FirstRow + (byColumns ? inner : outer);
                int column = m_FirstColumn + (byColumns ? outer : inner);
                object value = m_Sheet.GetValue(row, column);
                if (IsMatch(value, what, wholeMatch, matchCase))
                {
                    return new Range(m_Sheet, row, column, row, column);
                }
            }
            return null;
        }

        public string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
        {
            bool rowAbsolute = !(RowAbsolute is bool) || (bool)RowAbsolute;
            bool columnAbsolute = !(ColumnAbsolute is bool) || (bool)ColumnAbsolute;
            string first = CellAddress(m_FirstRow, m_FirstColumn, rowAbsolute, columnAbsolute);
            if (m_FirstRow == m_LastRow && m_FirstColumn == m_LastColumn)
            {
                return first;
            }
            return first + ":" + CellAddress(m_LastRow, m_LastColumn, rowAbsolute, columnAbsolute);
        }

        private static bool IsMatch(object value, string what, bool wholeMatch, bool matchCase)
        {
            if (value == null)
            {
                return false;
            }
            string text = Convert.ToString(value);
            if (text.Length == 0)
            {
                return false;
            }
            if (what == "*")
            {
                return true;
            }
            StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return wholeMatch ? string.Equals(text, what, comparison) : text.IndexOf(what, comparison) >= 0;
        }

        private static string CellAddress(int row, int column, bool rowAbsolute, bool columnAbsolute)
        {
            StringBuilder letters = new StringBuilder();
            for (int number = column; number > 0; number = (number - 1) / 26)
            {
                letters.Insert(0, (char)('A' + (number - 1) % 26));
            }
            return (columnAbsolute ? "$" : "") + letters + (rowAbsolute ? "$" : "") + row;
        }

        internal static void ParseAddress(string address, out int row, out int column)
        {
            string cell = address.Split(':')[0].Replace("$", "").Trim().ToUpperInvariant();
            column = 0;
            int position = 0;
            while (position < cell.Length && char.IsLetter(cell[position]))
            {
                column = column * 26 + (cell[position] - 'A' + 1);
                position++;
            }
            row = int.Parse(cell.Substring(position));
        }
    }
}
