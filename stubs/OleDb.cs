// Stand-in for the Jet OLE DB Excel provider (Provider=Microsoft.Jet.OLEDB.4.0, "Excel 8.0;HDR=Yes;IMEX=1")
// behind System.Data.OleDb, which can't be had off Windows. Compiled into the program, these types win over
// System.Data's. NPOI reads the workbook (.xls; .xlsx too): "SELECT * FROM [Sheet$]" or "[Sheet$A1:J2]"
// fills a table whose column names are the first row of the sheet or range and whose later rows are text,
// blank cells DBNull. A missing file, a file that is no workbook or a missing sheet throws OleDbException.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace System.Data.OleDb
{
    public class OleDbException : DbException
    {
        public OleDbException(string message) : base(message)
        {
        }
    }

    public class OleDbConnection : IDisposable
    {
        public string ConnectionString;
        internal IWorkbook workbook;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public void Open()
        {
            DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
            csb.ConnectionString = ConnectionString;
            string file = csb.ContainsKey("Data Source") ? csb["Data Source"].ToString() : "";
            if (!File.Exists(file))
            {
                throw new OleDbException("Could not find file '" + file + "'.");
            }
            try
            {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    workbook = WorkbookFactory.Create(fs);
                }
            }
            catch (Exception)
            {
                throw new OleDbException("External table is not in the expected format.");
            }
        }

        public void Close()
        {
            workbook = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbCommand
    {
        public string CommandText;
        public OleDbConnection Connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand;

        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        /// <summary>
        /// Adds the rows of the sheet or range to dataSet.Tables[srcTable] (made when absent) and returns
        /// their count. Fully empty rows at the end are left out, empty rows before them are kept.
        /// </summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            Match m = Regex.Match(SelectCommand.CommandText, @"^\s*SELECT\s+\*\s+FROM\s+\[(.+)\$([A-Za-z]+\d+:[A-Za-z]+\d+)?\]\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new OleDbException("Syntax error in query: '" + SelectCommand.CommandText + "'.");
            }
            IWorkbook wb = SelectCommand.Connection.workbook;
            ISheet sheet = wb == null ? null : wb.GetSheet(m.Groups[1].Value);
            if (sheet == null)
            {
                throw new OleDbException("Could not find the object '" + m.Groups[1].Value + "$'. Make sure the object exists and that you spell its name and the path name correctly.");
            }

            // The used range: from the first to the last row and column that hold a value.
            int r1 = int.MaxValue, r2 = -1, c1 = int.MaxValue, c2 = -1;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                for (int c = Math.Max((int)row.FirstCellNum, 0); c < row.LastCellNum; c++)
                {
                    if (CellText(row.GetCell(c)) == null) continue;
                    r1 = Math.Min(r1, r); r2 = Math.Max(r2, r);
                    c1 = Math.Min(c1, c); c2 = Math.Max(c2, c);
                }
            }
            if (m.Groups[2].Success)
            {
                CellRangeAddress range = CellRangeAddress.ValueOf(m.Groups[2].Value.ToUpperInvariant());
                c1 = range.FirstColumn; c2 = range.LastColumn;
                int last = -1;
                for (int r = range.FirstRow + 1; r <= range.LastRow; r++)
                {
                    for (int c = c1; c <= c2; c++)
                    {
                        if (Cell(sheet, r, c) != null) last = r;
                    }
                }
                r1 = range.FirstRow; r2 = last;
            }

            DataTable dt = dataSet.Tables[srcTable];
            if (dt == null)
            {
                dt = dataSet.Tables.Add(srcTable);
            }
            if (c2 < 0) return 0;
            string[] names = new string[c2 - c1 + 1];
            for (int c = c1; c <= c2; c++)
            {
                string name = Cell(sheet, r1, c) ?? "F" + (c - c1 + 1);
                string unique = name;
                for (int n = 1; Array.IndexOf(names, unique) >= 0; n++) unique = name + n;
                names[c - c1] = unique;
                if (!dt.Columns.Contains(unique)) dt.Columns.Add(unique, typeof(string));
            }
            int count = 0;
            for (int r = r1 + 1; r <= r2; r++)
            {
                DataRow dr = dt.NewRow();
                for (int c = c1; c <= c2; c++)
                {
                    string text = Cell(sheet, r, c);
                    dr[names[c - c1]] = text == null ? (object)DBNull.Value : text;
                }
                dt.Rows.Add(dr);
                count++;
            }
            return count;
        }

        private static string Cell(ISheet sheet, int r, int c)
        {
            IRow row = sheet.GetRow(r);
            return row == null ? null : CellText(row.GetCell(c));
        }

        /// <summary>
        /// The cell as text (numbers in the invariant culture), or null when it is blank.
        /// </summary>
        private static string CellText(ICell cell)
        {
            if (cell == null) return null;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
                case CellType.String:
                    string s = cell.StringCellValue;
                    return string.IsNullOrEmpty(s) ? null : s;
                case CellType.Boolean:
                    return cell.BooleanCellValue.ToString();
                default:
                    return null;
            }
        }
    }
}
