// Stand-in for the DOExcel spreadsheet readers, which no registry serves: only the members that
// the upload dialogs and uploaders call. CSV is read here; XLS and XLSX are read by ExcelDataReader.
// Rows and cells that are absent or empty come back null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ExcelDataReader;

namespace DOExcel
{
    /// <summary>
    /// The first sheet of an XLS or XLSX file as rows of cell texts (null where empty).
    /// </summary>
    internal static class SheetReader
    {
        public static List<string[]> ReadFirstSheet(string path)
        {
            List<string[]> rows = new List<string[]>();
            using (FileStream stream = File.OpenRead(path))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                while (reader.Read())
                {
                    string[] row = new string[reader.FieldCount];
                    bool empty = true;
                    for (int c = 0; c < row.Length; c++)
                    {
                        object value = reader.GetValue(c);
                        row[c] = value == null || value.ToString() == "" ? null : value.ToString();
                        empty &= row[c] == null;
                    }
                    rows.Add(empty ? null : row);
                }
            }
            return rows;
        }

        public static int LastCol(string[] row)
        {
            int last = 0;
            for (int c = 0; c < row.Length; c++)
                if (row[c] != null) last = c;
            return last;
        }
    }

    public interface ICell
    {
        string GetFormattedValue();
    }

    public interface IRow
    {
        ICell GetCell(uint col);
    }

    public interface IWorksheet
    {
        uint FirstRow { get; }
        uint LastRow { get; }
        uint FirstCol { get; }
        uint LastCol { get; }
        Excel2007.RowList Rows { get; }
    }

    public interface IWorkbook
    {
        Excel2007.WorksheetList Worksheets { get; }
    }
}

namespace DOExcel.Csv
{
    /// <summary>
    /// A CSV file in the machine's default encoding; quoted fields may hold commas, quotes ("")
    /// and line breaks. Row 0 is the first line, the header like any row; a blank line is a null row.
    /// </summary>
    public class xiaoraoread
    {
        private List<string[]> rows = new List<string[]>();

        public xiaoraoread(string path)
        {
            string text = File.ReadAllText(path, Encoding.Default);
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    if (ch != '"') field.Append(ch);
                    else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                    else quoted = false;
                }
                else if (ch == '"') quoted = true;
                else if (ch == ',') { fields.Add(field.ToString()); field.Length = 0; }
                else if (ch == '\r') { }
                else if (ch == '\n')
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                    rows.Add(fields.Count == 1 && fields[0] == "" ? null : fields.ToArray());
                    fields.Clear();
                }
                else field.Append(ch);
            }
            if (field.Length > 0 || fields.Count > 0)
            {
                fields.Add(field.ToString());
                rows.Add(fields.ToArray());
            }
        }

        public int RowCount
        {
            get { return rows.Count; }
        }

        public string[] getrow(int index)
        {
            return index >= 0 && index < rows.Count ? rows[index] : null;
        }
    }
}

namespace DOExcel.Excel
{
    /// <summary>
    /// An XLS workbook; only its first sheet is read.
    /// </summary>
    public class Workbook
    {
        public List<Worksheet> Sheets = new List<Worksheet>();

        public Workbook(string path)
        {
            Sheets.Add(new Worksheet(SheetReader.ReadFirstSheet(path)));
        }
    }

    public class Worksheet
    {
        public RowCollection Rows;

        internal Worksheet(List<string[]> rows)
        {
            Rows = new RowCollection(rows);
        }
    }

    public class RowCollection
    {
        private List<string[]> rows;

        internal RowCollection(List<string[]> rows)
        {
            this.rows = rows;
        }

        public ushort MinRow
        {
            get { return 0; }
        }

        public ushort MaxRow
        {
            get { return (ushort)Math.Max(0, rows.Count - 1); }
        }

        public Row this[ushort index]
        {
            get { return index < rows.Count && rows[index] != null ? new Row(rows[index]) : null; }
        }
    }

    public class Row
    {
        public CellCollection Cells;

        internal Row(string[] cells)
        {
            Cells = new CellCollection(cells);
        }
    }

    public class CellCollection
    {
        private string[] cells;

        internal CellCollection(string[] cells)
        {
            this.cells = cells;
        }

        public byte MinCol
        {
            get { return 0; }
        }

        public byte MaxCol
        {
            get { return (byte)SheetReader.LastCol(cells); }
        }

        public Cell this[byte index]
        {
            get { return index < cells.Length && cells[index] != null ? new Cell(cells[index]) : null; }
        }
    }

    public class Cell
    {
        private string value;

        internal Cell(string value)
        {
            this.value = value;
        }

        public string FormattedValue()
        {
            return value;
        }
    }
}

namespace DOExcel.Excel2007
{
    /// <summary>
    /// An XLSX workbook; only its first sheet is read.
    /// </summary>
    public class Workbook : IWorkbook
    {
        private WorksheetList worksheets;

        public Workbook(string path)
        {
            worksheets = new WorksheetList(new Worksheet(SheetReader.ReadFirstSheet(path)));
        }

        public WorksheetList Worksheets
        {
            get { return worksheets; }
        }
    }

    public class WorksheetList
    {
        private List<IWorksheet> sheets = new List<IWorksheet>();

        internal WorksheetList(params IWorksheet[] sheets)
        {
            this.sheets.AddRange(sheets);
        }

        public IWorksheet GetWorksheetByIndex(int index)
        {
            return sheets[index];
        }
    }

    public class Worksheet : IWorksheet
    {
        private List<string[]> rows;

        internal Worksheet(List<string[]> rows)
        {
            this.rows = rows;
        }

        public uint FirstRow
        {
            get { return 0; }
        }

        public uint LastRow
        {
            get { return (uint)Math.Max(0, rows.Count - 1); }
        }

        public uint FirstCol
        {
            get { return 0; }
        }

        public uint LastCol
        {
            get
            {
                int last = 0;
                foreach (string[] row in rows)
                    if (row != null) last = Math.Max(last, SheetReader.LastCol(row));
                return (uint)last;
            }
        }

        public RowList Rows
        {
            get { return new RowList(rows); }
        }
    }

    public class RowList
    {
        private List<string[]> rows;

        internal RowList(List<string[]> rows)
        {
            this.rows = rows;
        }

        public IRow GetRow(uint index)
        {
            return index < rows.Count && rows[(int)index] != null ? new Row(rows[(int)index]) : null;
        }
    }

    public class Row : IRow
    {
        private string[] cells;

        internal Row(string[] cells)
        {
            this.cells = cells;
        }

        public ICell GetCell(uint col)
        {
            return col < cells.Length && cells[col] != null ? new Cell(cells[col]) : null;
        }
    }

    public class Cell : ICell
    {
        private string value;

        internal Cell(string value)
        {
            this.value = value;
        }

        public string GetFormattedValue()
        {
            return value;
        }
    }
}
