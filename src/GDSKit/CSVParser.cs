using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GDSKit
{
    /// <summary>
    /// Reads the GDS table files. A file is UTF-8 text: the first line is the header (column
    /// names, dropped), every other non-empty line is one row. Cells are separated by ',' and a
    /// cell holding ',' or '"' is quoted with '"' ("" is a quote inside a quoted cell).
    /// Inside a cell, the elements of a struct list are separated by ';' and the fields of one
    /// struct (or the items of a flat list) by '|'. An empty cell is 0, "" or an empty array.
    /// </summary>
    public static class CSVParser
    {
        public const char CELL_SEPARATOR = ',';
        public const char STRUCT_SEPARATOR = ';';
        public const char META_SEPARATOR = '|';
        private const char QUOTE = '"';

        private static readonly string[] EMPTY = new string[0];

        /// <summary>
        /// Splits a whole file into rows of cells, without the header line and blank lines.
        /// </summary>
        public static List<string[]> ParseRows(string text)
        {
            List<string[]> rows = new List<string[]>();
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            bool isHeader = true;
            int i = 0;
            if (text.Length > 0 && text[0] == '\uFEFF')
            {
                i = 1;
            }
            for (; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : '\n';
                if (quoted)
                {
                    if (c == QUOTE && i + 1 < text.Length && text[i + 1] == QUOTE)
                    {
                        cell.Append(QUOTE);
                        i++;
                    }
                    else if (c == QUOTE)
                    {
                        quoted = false;
                    }
                    else
                    {
                        cell.Append(c);
                    }
                }
                else if (c == QUOTE)
                {
                    quoted = true;
                }
                else if (c == CELL_SEPARATOR)
                {
                    cells.Add(cell.ToString());
                    cell.Length = 0;
                }
                else if (c == '\n')
                {
                    cells.Add(cell.ToString());
                    cell.Length = 0;
                    bool blank = cells.Count == 1 && cells[0].Length == 0;
                    if (!blank)
                    {
                        if (!isHeader)
                        {
                            rows.Add(cells.ToArray());
                        }
                        isHeader = false;
                    }
                    cells.Clear();
                }
                else if (c != '\r')
                {
                    cell.Append(c);
                }
            }
            return rows;
        }

        public static int GetAsInt(string cell)
        {
            if (string.IsNullOrEmpty(cell))
            {
                return 0;
            }
            return int.Parse(cell.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static float GetAsFloat(string cell)
        {
            if (string.IsNullOrEmpty(cell))
            {
                return 0f;
            }
            return float.Parse(cell.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static string GetAsString(string cell)
        {
            return cell ?? string.Empty;
        }

        /// <summary>
        /// The fields of one struct, or the items of a flat list: "a|b|c".
        /// </summary>
        public static string[] GetAsMetaArray(string cell)
        {
            return Split(cell, META_SEPARATOR);
        }

        /// <summary>
        /// The elements of a struct list: "a|1;b|2" gives "a|1" and "b|2".
        /// </summary>
        public static string[] GetAsStructArray(string cell)
        {
            return Split(cell, STRUCT_SEPARATOR);
        }

        /// <summary>
        /// The fields of a single struct: "a|b|c".
        /// </summary>
        public static string[] GetAsStructData(string cell)
        {
            return Split(cell, META_SEPARATOR);
        }

        private static string[] Split(string cell, char separator)
        {
            if (string.IsNullOrEmpty(cell))
            {
                return EMPTY;
            }
            return cell.Split(separator);
        }
    }
}
