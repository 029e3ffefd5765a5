// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel): workbooks, worksheets,
// cells and ranges held in memory, the Application events the add-in handles, and a plain file
// form for workbooks (see WorkbookFile.cs). Only the members the add-in calls, in the shapes it
// calls them (indexed properties such as Range["A1"], Address[...], Resize[...] included).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps workbooks, sheets and cells in memory. Application raises the open, activate, save and
    /// close events around the calls made on Workbooks and Workbook. Range reads and writes a
    /// sheet's cell dictionary, keyed by row and column, through rectangles or lists of areas.
    /// </summary>
    public enum XlCellType { xlCellTypeVisible = 12 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
    public enum XlFindLookIn { xlFormulas = -4123, xlValues = -4163 }
    public enum XlLookAt { xlPart = 2, xlWhole = 1 }
    public enum XlSearchOrder { xlByRows = 1, xlByColumns = 2 }
    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }
    public enum XlDeleteShiftDirection { xlShiftUp = -4162, xlShiftToLeft = -4159 }
    public enum XlFileFormat { xlCSV = 6, xlWorkbookNormal = -4143, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52, xlExcel12 = 50 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }
    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0, xlSheetVeryHidden = 2 }

    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_WindowDeactivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_SheetChangeEventHandler(object Sh, Range Target);
    public delegate void AppEvents_SheetCalculateEventHandler(object Sh);
    public delegate void DocEvents_ChangeEventHandler(Range Target);

    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }

        /// <summary>
        /// The version is fixed at "16.0" here, while Excel reports the version of the running
        /// instance.
        /// </summary>
        public string Version { get { return "16.0"; } }
        public Workbooks Workbooks { get; private set; }
        public Workbook ActiveWorkbook { get; internal set; }
        /// <summary>
        /// Gives the active workbook here, whereas in Excel ThisWorkbook is the workbook holding
        /// the running code, whichever workbook is active.
        /// </summary>
        public Workbook ThisWorkbook { get { return ActiveWorkbook; } }
        public dynamic ActiveSheet { get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet; } }
        public Sheets Worksheets { get { return ActiveWorkbook == null ? null : ActiveWorkbook.Worksheets; } }
        /// <summary>The range the user selected in the host's grid.</summary>
        public dynamic Selection { get; set; }

        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_SheetChangeEventHandler SheetChange;
        public event AppEvents_SheetCalculateEventHandler SheetCalculate;

        /// <summary>Makes a workbook the active one, raising WindowDeactivate for the one before it and WorkbookActivate for it.</summary>
        public void Activate(Workbook wb)
        {
            if (ActiveWorkbook == wb) return;
            Deactivate();
            ActiveWorkbook = wb;
            if (wb != null && WorkbookActivate != null) WorkbookActivate(wb);
        }

        private void Deactivate()
        {
            if (ActiveWorkbook != null && WindowDeactivate != null) WindowDeactivate(ActiveWorkbook, new Window());
            Selection = null;
        }

        /// <summary>As Excel does: the opened workbook is active when WorkbookOpen is raised, then WorkbookActivate follows.</summary>
        internal void OnOpen(Workbook wb)
        {
            Deactivate();
            ActiveWorkbook = wb;
            if (WorkbookOpen != null) WorkbookOpen(wb);
            if (WorkbookActivate != null) WorkbookActivate(wb);
        }
        internal bool OnBeforeSave(Workbook wb, bool saveAsUI)
        {
            bool cancel = false;
            if (WorkbookBeforeSave != null) WorkbookBeforeSave(wb, saveAsUI, ref cancel);
            return cancel;
        }
        internal bool OnBeforeClose(Workbook wb)
        {
            bool cancel = false;
            if (WorkbookBeforeClose != null) WorkbookBeforeClose(wb, ref cancel);
            return cancel;
        }
        /// <summary>Raised by the host after the user edited cells.</summary>
        public void OnSheetChange(Worksheet sheet, Range target)
        {
            if (SheetChange != null) SheetChange(sheet, target);
            sheet.OnChange(target);
        }
    }

    public class Window { }
    public class Windows : List<Window> { }

    public class Workbooks : IEnumerable
    {
        private readonly Application app;
        internal readonly List<Workbook> items = new List<Workbook>();
        internal Workbooks(Application app) { this.app = app; }

        public int Count { get { return items.Count; } }
        /// <summary>
        /// A name with no match throws InvalidOperationException from First here, where Excel
        /// raises a COMException.
        /// </summary>
        public Workbook this[object index] { get { return index is string ? items.First(w => w.Name == (string)index) : items[Convert.ToInt32(index) - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        public Workbook Add(object Template = null)
        {
            // Template is ignored, so the new workbook always gets one empty sheet, while Excel
            // builds it from the given template or file.
            Workbook wb = new Workbook(app, "Book" + (items.Count + 1), null);
            wb.Worksheets.Add();
            items.Add(wb);
            app.Activate(wb);
            return wb;
        }

        /// <summary>Opens a .csv file (one sheet named after the file) or a workbook in this stand-in's saved form.</summary>
        public Workbook Open(string Filename)
        {
            Workbook wb = WorkbookFile.Read(app, Filename);
            items.Add(wb);
            app.OnOpen(wb);
            return wb;
        }

        internal void Remove(Workbook wb)
        {
            items.Remove(wb);
            if (app.ActiveWorkbook == wb) app.Activate(items.LastOrDefault());
        }
    }

    public class Workbook
    {
        internal readonly Application app;
        internal Worksheet activeSheet;

        internal Workbook(Application app, string name, string fullName)
        {
            this.app = app;
            Name = name;
            FullName = fullName ?? name;
            Worksheets = new Sheets(this);
            CustomDocumentProperties = new DocumentProperties();
            FileFormat = XlFileFormat.xlOpenXMLWorkbook;
            Saved = true;
        }

        public Application Application { get { return app; } }
        public string Name { get; internal set; }
        public string FullName { get; internal set; }
        public string Path { get { return System.IO.Path.GetDirectoryName(FullName) ?? ""; } }
        public bool Saved { get; set; }
        public XlFileFormat FileFormat { get; internal set; }
        public Sheets Worksheets { get; private set; }
        public Sheets Sheets { get { return Worksheets; } }
        public dynamic ActiveSheet { get { return activeSheet; } }
        public DocumentProperties CustomDocumentProperties { get; internal set; }

        public void Activate() { app.Activate(this); }

        public void Save()
        {
            if (app.OnBeforeSave(this, false)) return;
            WorkbookFile.Write(this, FullName);
            Saved = true;
        }

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, object AccessMode = null, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            if (app.OnBeforeSave(this, true)) return;
            FullName = System.IO.Path.GetFullPath(Filename.ToString());
            Name = System.IO.Path.GetFileName(FullName);
            // The FileFormat argument and the other arguments are ignored. The workbook is always
            // written in this stub's own file form and marked as xlOpenXMLWorkbook, while Excel
            // saves in the format asked for.
            this.FileFormat = XlFileFormat.xlOpenXMLWorkbook;
            WorkbookFile.Write(this, FullName);
            Saved = true;
        }

        public void Close(object SaveChanges = null)
        {
            // SaveChanges is ignored and nothing is saved or asked. Excel saves when it is true
            // and prompts for an unsaved workbook when it is omitted.
            if (app.OnBeforeClose(this)) return;
            app.Workbooks.Remove(this);
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook wb;
        internal readonly List<Worksheet> items = new List<Worksheet>();
        internal Sheets(Workbook wb) { this.wb = wb; }

        public int Count { get { return items.Count; } }

        public dynamic this[object index]
        {
            get
            {
                if (index is string)
                {
                    Worksheet ws = items.FirstOrDefault(s => string.Equals(s.Name, (string)index, StringComparison.OrdinalIgnoreCase));
                    if (ws == null) throw new System.Runtime.InteropServices.COMException("Invalid index.");
                    return ws;
                }
                return items[Convert.ToInt32(index) - 1];
            }
        }

        public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }

        /// <summary>Adds a new sheet before the active one (or after the sheet given as After) and activates it.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Count and Type are ignored, so exactly one worksheet is added, while Excel adds
            // Count sheets.
            Worksheet ws = new Worksheet(wb, NewName());
            int at = items.IndexOf(wb.activeSheet);
            if (After is Worksheet) at = items.IndexOf((Worksheet)After) + 1;
            else if (Before is Worksheet) at = items.IndexOf((Worksheet)Before);
            if (at < 0) at = items.Count;
            items.Insert(at, ws);
            wb.activeSheet = ws;
            wb.Saved = false;
            return ws;
        }

        internal Worksheet AddNamed(string name)
        {
            Worksheet ws = new Worksheet(wb, name);
            items.Add(ws);
            if (wb.activeSheet == null) wb.activeSheet = ws;
            return ws;
        }

        private string NewName()
        {
            int n = items.Count + 1;
            while (items.Any(s => s.Name == "Sheet" + n)) n++;
            return "Sheet" + n;
        }
    }

    public class Worksheet
    {
        internal readonly Workbook wb;
        internal readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        internal readonly HashSet<int> hiddenRows = new HashSet<int>();
        internal readonly Dictionary<int, double> columnWidths = new Dictionary<int, double>();
        private string name;

        internal Worksheet(Workbook wb, string name) { this.wb = wb; this.name = name; Visible = XlSheetVisibility.xlSheetVisible; }

        public string Name { get { return name; } set { name = value; wb.Saved = false; } }
        public XlSheetVisibility Visible { get; set; }
        public Workbook Parent { get { return wb; } }
        public Application Application { get { return wb.app; } }
        public int Index { get { return wb.Worksheets.items.IndexOf(this) + 1; } }

        public Range Cells { get { return new Range(this, 1, 1, Interop.Excel.Range.MaxRows, Interop.Excel.Range.MaxColumns); } }
        public Range Rows { get { return new Range(this, 1, 1, Interop.Excel.Range.MaxRows, Interop.Excel.Range.MaxColumns) { mode = Interop.Excel.Range.Mode.Rows }; } }
        public Range Columns { get { return new Range(this, 1, 1, Interop.Excel.Range.MaxRows, Interop.Excel.Range.MaxColumns) { mode = Interop.Excel.Range.Mode.Columns }; } }
        public RangeAccessor Range { get { return new RangeAccessor(this); } }
        public Range get_Range(object Cell1, object Cell2 = null) { return Range[Cell1, Cell2]; }

        /// <summary>From A1 to the last row and column holding a value.</summary>
        public Range UsedRange
        {
            get
            {
                if (cells.Count == 0) return new Range(this, 1, 1, 1, 1);
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 1, c2 = 1;
                foreach (Cell c in cells.Values)
                {
                    r1 = Math.Min(r1, c.Row); c1 = Math.Min(c1, c.Column);
                    r2 = Math.Max(r2, c.Row); c2 = Math.Max(c2, c.Column);
                }
                return new Range(this, r1, c1, r2, c2);
            }
        }

        public void Activate() { wb.activeSheet = this; wb.app.Activate(wb); }

        public void Delete()
        {
            // Removes even the last sheet, and without a prompt. Excel refuses to delete a
            // workbook's only visible sheet and asks first when DisplayAlerts is on.
            wb.Worksheets.items.Remove(this);
            if (wb.activeSheet == this) wb.activeSheet = wb.Worksheets.items.FirstOrDefault();
        }

        /// <summary>Raised when cells of this sheet were edited (the sheet's own Change event).</summary>
        public event DocEvents_ChangeEventHandler Change;
        internal void OnChange(Range target) { if (Change != null) Change(target); }

        internal static long Key(int row, int col) { return ((long)row << 16) | (uint)col; }

        internal Cell GetCell(int row, int col, bool create)
        {
            Cell c;
            if (!cells.TryGetValue(Key(row, col), out c) && create)
            {
                c = new Cell { Row = row, Column = col };
                cells[Key(row, col)] = c;
            }
            return c;
        }

        internal object GetValue(int row, int col)
        {
            Cell c = GetCell(row, col, false);
            return c == null ? null : c.Value;
        }

        internal void SetValue(int row, int col, object value)
        {
            if (value is string && (string)value == "") value = null;
            if (value != null && !(value is string || value is double || value is bool || value is DateTime))
            {
                value = value is IConvertible && !(value is char) ? (object)Convert.ToDouble(value, CultureInfo.InvariantCulture) : value.ToString();
            }
            Cell c = GetCell(row, col, value != null);
            if (c != null) c.Value = value;
            if (c != null && c.Value == null && c.IsEmpty) cells.Remove(Key(row, col));
            wb.Saved = false;
        }
    }

    internal class Cell
    {
        public int Row, Column;
        public object Value;
        public string NumberFormat = "General";
        public string Hyperlink;
        public object InteriorColor, FontColor;
        public bool IsEmpty { get { return Value == null && Hyperlink == null && InteriorColor == null && FontColor == null && NumberFormat == "General"; } }
    }

    /// <summary>The indexed property Worksheet.Range["A1"] / Range["A1", "B2"] / Range[cell1, cell2].</summary>
    public class RangeAccessor
    {
        private readonly Worksheet ws;
        internal RangeAccessor(Worksheet ws) { this.ws = ws; }

        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                Range a = Cell1 is Range ? (Range)Cell1 : Range.Parse(ws, Cell1.ToString());
                if (Cell2 == null || Cell2 is System.Reflection.Missing) return a;
                Range b = Cell2 is Range ? (Range)Cell2 : Range.Parse(ws, Cell2.ToString());
                return new Range(ws, Math.Min(a.r1, b.r1), Math.Min(a.c1, b.c1), Math.Max(a.r2, b.r2), Math.Max(a.c2, b.c2));
            }
        }
    }

    /// <summary>The indexed property Range.Address[RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo].</summary>
    public class AddressAccessor
    {
        private readonly Range range;
        internal AddressAccessor(Range range) { this.range = range; }
        public string this[object RowAbsolute = null, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null]
        {
            get { return range.get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo); }
        }
        public static implicit operator string(AddressAccessor a) { return a.ToString(); }
        public override string ToString() { return range.get_Address(); }
    }

    /// <summary>The indexed property Range.Resize[RowSize, ColumnSize].</summary>
    public class ResizeAccessor
    {
        private readonly Range range;
        internal ResizeAccessor(Range range) { this.range = range; }
        public Range this[object RowSize, object ColumnSize = null] { get { return range.get_Resize(RowSize, ColumnSize); } }
    }

    public class Interior
    {
        private readonly Range range;
        internal Interior(Range range) { this.range = range; }
        public dynamic Color
        {
            get { Cell c = range.ws.GetCell(range.r1, range.c1, false); return c == null ? null : c.InteriorColor; }
            set { foreach (Range cell in range.AllCells()) range.ws.GetCell(cell.r1, cell.c1, true).InteriorColor = value; }
        }
    }

    public class Font
    {
        private readonly Range range;
        internal Font(Range range) { this.range = range; }
        public dynamic Color
        {
            get { Cell c = range.ws.GetCell(range.r1, range.c1, false); return c == null ? null : c.FontColor; }
            set { foreach (Range cell in range.AllCells()) range.ws.GetCell(cell.r1, cell.c1, true).FontColor = value; }
        }
    }

    public class Hyperlink
    {
        public string Address { get; set; }
    }

    public class Hyperlinks : IEnumerable
    {
        private readonly List<Hyperlink> items;
        internal Hyperlinks(List<Hyperlink> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public Hyperlink this[object index] { get { return items[Convert.ToInt32(index) - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Areas : IEnumerable
    {
        private readonly List<Range> items;
        internal Areas(List<Range> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public Range this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>
    /// A rectangle of cells on a sheet (or, after SpecialCells, several of them). Rows and
    /// Columns return the same cells seen as a list of rows or of columns.
    /// </summary>
    public class Range : IEnumerable
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        internal enum Mode { Cells, Rows, Columns }

        internal readonly Worksheet ws;
        internal readonly int r1, c1, r2, c2;
        internal Mode mode = Mode.Cells;
        internal List<Range> areas;

        internal Range(Worksheet ws, int r1, int c1, int r2, int c2)
        {
            this.ws = ws; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2;
        }

        public Worksheet Worksheet { get { return ws; } }
        public Worksheet Parent { get { return ws; } }
        public Application Application { get { return ws.wb.app; } }
        public int Row { get { return r1; } }
        public int Column { get { return c1; } }

        private List<Range> AreaList { get { return areas ?? new List<Range> { this }; } }
        public Areas Areas { get { return new Areas(AreaList.Select(a => new Range(ws, a.r1, a.c1, a.r2, a.c2)).ToList()); } }

        public int Count
        {
            get
            {
                if (mode == Mode.Rows) return AreaList.Sum(a => a.r2 - a.r1 + 1);
                if (mode == Mode.Columns) return c2 - c1 + 1;
                return AreaList.Sum(a => (a.r2 - a.r1 + 1) * (a.c2 - a.c1 + 1));
            }
        }

        public Range Cells { get { return new Range(ws, r1, c1, r2, c2) { areas = areas }; } }
        public Range Rows { get { return new Range(ws, r1, c1, r2, c2) { mode = Mode.Rows, areas = areas }; } }
        public Range Columns { get { return new Range(ws, r1, c1, r2, c2) { mode = Mode.Columns }; } }
        public Range EntireRow { get { return new Range(ws, r1, 1, r2, MaxColumns) { mode = Mode.Rows }; } }
        public Range EntireColumn { get { return new Range(ws, 1, c1, MaxRows, c2) { mode = Mode.Columns }; } }

        /// <summary>Cells[row, column] relative to the top-left cell, or Rows[i] / Columns[i] / Cells[i] by position.</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int i = Convert.ToInt32(RowIndex);
                if (ColumnIndex != null && !(ColumnIndex is System.Reflection.Missing))
                {
                    int j = ColumnIndex is string ? ColumnNumber((string)ColumnIndex) : Convert.ToInt32(ColumnIndex);
                    return new Range(ws, r1 + i - 1, c1 + j - 1, r1 + i - 1, c1 + j - 1);
                }
                if (mode == Mode.Rows)
                {
                    foreach (Range a in AreaList)
                    {
                        int n = a.r2 - a.r1 + 1;
                        if (i <= n) return new Range(ws, a.r1 + i - 1, c1, a.r1 + i - 1, c2);
                        i -= n;
                    }
                    return new Range(ws, r2 + i, c1, r2 + i, c2);
                }
                if (mode == Mode.Columns) return new Range(ws, r1, c1 + i - 1, r2, c1 + i - 1);
                int width = c2 - c1 + 1;
                return new Range(ws, r1 + (i - 1) / width, c1 + (i - 1) % width, r1 + (i - 1) / width, c1 + (i - 1) % width);
            }
            set { this[RowIndex, ColumnIndex].Value = value; }
        }

        public Range get__Default(object RowIndex, object ColumnIndex = null) { return this[RowIndex, ColumnIndex]; }

        public IEnumerator GetEnumerator()
        {
            if (mode == Mode.Rows)
            {
                foreach (Range a in AreaList)
                    for (int r = a.r1; r <= a.r2; r++) yield return new Range(ws, r, a.c1, r, a.c2);
            }
            else if (mode == Mode.Columns)
            {
                for (int c = c1; c <= c2; c++) yield return new Range(ws, r1, c, r2, c);
            }
            else
            {
                foreach (Range cell in AllCells()) yield return cell;
            }
        }

        internal IEnumerable<Range> AllCells()
        {
            foreach (Range a in AreaList)
            {
                // whole rows or columns: only the cells that hold something
                if ((long)(a.r2 - a.r1 + 1) * (a.c2 - a.c1 + 1) > 100000)
                {
                    foreach (Cell c in ws.cells.Values.Where(c => c.Row >= a.r1 && c.Row <= a.r2 && c.Column >= a.c1 && c.Column <= a.c2)
                        .OrderBy(c => c.Row).ThenBy(c => c.Column).ToList())
                        yield return new Range(ws, c.Row, c.Column, c.Row, c.Column);
                    continue;
                }
                for (int r = a.r1; r <= a.r2; r++)
                    for (int c = a.c1; c <= a.c2; c++) yield return new Range(ws, r, c, r, c);
            }
        }

        /// <summary>One cell: its value. Several: a 1-based object[rows, columns].</summary>
        public dynamic Value2
        {
            get
            {
                if (r1 == r2 && c1 == c2) return ws.GetValue(r1, c1);
                object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { r2 - r1 + 1, c2 - c1 + 1 }, new[] { 1, 1 });
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++) values[r - r1 + 1, c - c1 + 1] = ws.GetValue(r, c);
                return values;
            }
            set
            {
                object[,] values = value as object[,];
                if (values == null && value is Array && ((Array)value).Rank == 2)
                {
                    Array arr = (Array)value;
                    values = new object[arr.GetLength(0), arr.GetLength(1)];
                    for (int i = 0; i < arr.GetLength(0); i++)
                        for (int j = 0; j < arr.GetLength(1); j++) values[i, j] = arr.GetValue(i + arr.GetLowerBound(0), j + arr.GetLowerBound(1));
                }
                List<Range> changed = new List<Range>();
                foreach (Range a in AreaList)
                    for (int r = a.r1; r <= a.r2; r++)
                        for (int c = a.c1; c <= a.c2; c++)
                        {
                            if (values == null) ws.SetValue(r, c, (object)value);
                            else
                            {
                                int i = r - a.r1 + values.GetLowerBound(0), j = c - a.c1 + values.GetLowerBound(1);
                                ws.SetValue(r, c, i <= values.GetUpperBound(0) && j <= values.GetUpperBound(1) ? values[i, j] : null);
                            }
                        }
            }
        }

        /// <summary>
        /// Value and Value2 return the same here, DateTime included, while Excel's Value2 gives
        /// dates as serial numbers.
        /// </summary>
        public dynamic Value { get { return Value2; } set { Value2 = value; } }
        public dynamic get_Value(object RangeValueDataType = null) { return Value2; }
        public void set_Value(object RangeValueDataType, object value) { Value2 = value; }
        /// <summary>
        /// Formula is just the value here. Excel returns formula text such as "=A1+1" and evaluates
        /// a string that starts with "=", while this stub stores that string as plain text.
        /// </summary>
        public dynamic Formula { get { return Value2; } set { Value2 = value; } }

        /// <summary>The cell's value as Excel shows it.</summary>
        public dynamic Text
        {
            get
            {
                object v = ws.GetValue(r1, c1);
                if (v == null) return "";
                if (v is bool) return (bool)v ? "TRUE" : "FALSE";
                // Uses the culture's default number form and ignores NumberFormat and column
                // width. Excel's Text follows the cell's format and shows "#" signs when the
                // column is too narrow.
                if (v is double) return ((double)v).ToString(CultureInfo.CurrentCulture);
                return v.ToString();
            }
        }

        public dynamic NumberFormat
        {
            get { Cell c = ws.GetCell(r1, c1, false); return c == null ? "General" : c.NumberFormat; }
            set { foreach (Range cell in AllCells()) ws.GetCell(cell.r1, cell.c1, true).NumberFormat = value; }
        }
        public dynamic NumberFormatLocal { get { return NumberFormat; } set { NumberFormat = value; } }

        public dynamic Hidden
        {
            get { for (int r = r1; r <= r2; r++) if (!ws.hiddenRows.Contains(r)) return false; return true; }
            // Hides the range's rows whatever its columns, and columns are never hidden. Excel
            // allows setting Hidden only on whole rows or whole columns.
            set { for (int r = r1; r <= r2; r++) if ((bool)value) ws.hiddenRows.Add(r); else ws.hiddenRows.Remove(r); }
        }

        /// <summary>The width of the first column (8.43 until set); setting it sets every column of the range.</summary>
        public dynamic ColumnWidth
        {
            // A range whose columns differ in width still gives the first column's width here,
            // where Excel returns null.
            get { double w; return ws.columnWidths.TryGetValue(c1, out w) ? w : 8.43; }
            set { for (int c = c1; c <= c2; c++) ws.columnWidths[c] = Convert.ToDouble(value); }
        }

        public Interior Interior { get { return new Interior(this); } }
        public Font Font { get { return new Font(this); } }

        public Hyperlinks Hyperlinks
        {
            get
            {
                return new Hyperlinks(AllCells().Select(c => ws.GetCell(c.r1, c.c1, false)).Where(c => c != null && c.Hyperlink != null)
                    .Select(c => new Hyperlink { Address = c.Hyperlink }).ToList());
            }
        }

        public AddressAccessor Address { get { return new AddressAccessor(this); } }
        public AddressAccessor AddressLocal { get { return new AddressAccessor(this); } }

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null)
        {
            // ReferenceStyle and RelativeTo are ignored, so R1C1 or relative-to addresses are
            // never produced as Excel would produce them.
            bool rowAbs = Flag(RowAbsolute, true), colAbs = Flag(ColumnAbsolute, true);
            string text = string.Join(",", AreaList.Select(a => AreaAddress(a, rowAbs, colAbs)));
            // Nothing is quoted here. Excel wraps the bracketed book and the sheet name in single
            // quotes when the sheet name holds spaces.
            if (Flag(External, false)) text = "[" + ws.wb.Name + "]" + ws.Name + "!" + text;
            return text;
        }

        public string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null)
        {
            return get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
        }

        private static bool Flag(object o, bool dflt) { return o == null || o is System.Reflection.Missing ? dflt : Convert.ToBoolean(o); }

        private static string AreaAddress(Range a, bool rowAbs, bool colAbs)
        {
            string rp = rowAbs ? "$" : "", cp = colAbs ? "$" : "";
            if (a.c1 == 1 && a.c2 == MaxColumns) return rp + a.r1 + ":" + rp + a.r2;
            if (a.r1 == 1 && a.r2 == MaxRows) return cp + ColumnName(a.c1) + ":" + cp + ColumnName(a.c2);
            string first = cp + ColumnName(a.c1) + rp + a.r1;
            if (a.r1 == a.r2 && a.c1 == a.c2) return first;
            return first + ":" + cp + ColumnName(a.c2) + rp + a.r2;
        }

        public ResizeAccessor Resize { get { return new ResizeAccessor(this); } }

        public Range get_Resize(object RowSize = null, object ColumnSize = null)
        {
            int rows = RowSize == null || RowSize is System.Reflection.Missing ? r2 - r1 + 1 : Convert.ToInt32(RowSize);
            int cols = ColumnSize == null || ColumnSize is System.Reflection.Missing ? c2 - c1 + 1 : Convert.ToInt32(ColumnSize);
            return new Range(ws, r1, c1, r1 + rows - 1, c1 + cols - 1);
        }

        /// <summary>The visible cells: the rows not hidden, as one area per run of visible rows.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            List<Range> visible = new List<Range>();
            // Type is ignored and hidden columns are not considered, so only runs of visible rows
            // are returned, whatever cell type is asked for.
            int lastRow = Math.Min(r2, Math.Max(r1, ws.UsedRange.r2));
            foreach (Range a in AreaList)
            {
                int start = -1;
                for (int r = a.r1; r <= Math.Min(a.r2, lastRow) + 1; r++)
                {
                    bool show = r <= Math.Min(a.r2, lastRow) && !ws.hiddenRows.Contains(r);
                    if (show && start < 0) start = r;
                    if (!show && start >= 0) { visible.Add(new Range(ws, start, a.c1, r - 1, a.c2)); start = -1; }
                }
            }
            if (visible.Count == 0) throw new System.Runtime.InteropServices.COMException("No cells were found.");
            Range first = visible[0];
            return new Range(ws, first.r1, first.c1, visible.Max(v => v.r2), first.c2) { areas = visible };
        }

        public dynamic Delete(object Shift = null)
        {
            if (c1 == 1 && c2 == MaxColumns)
            {
                int n = r2 - r1 + 1;
                List<Cell> moved = ws.cells.Values.Where(c => c.Row >= r1).ToList();
                foreach (Cell c in moved) ws.cells.Remove(Worksheet.Key(c.Row, c.Column));
                foreach (Cell c in moved.Where(c => c.Row > r2)) { c.Row -= n; ws.cells[Worksheet.Key(c.Row, c.Column)] = c; }
                List<int> hidden = ws.hiddenRows.ToList();
                ws.hiddenRows.Clear();
                foreach (int r in hidden) if (r < r1) ws.hiddenRows.Add(r); else if (r > r2) ws.hiddenRows.Add(r - n);
            }
            else Clear();
            ws.wb.Saved = false;
            return true;
        }

        public dynamic Clear()
        {
            foreach (Range cell in AllCells().ToList()) ws.cells.Remove(Worksheet.Key(cell.r1, cell.c1));
            ws.wb.Saved = false;
            return true;
        }

        public dynamic ClearContents()
        {
            foreach (Range cell in AllCells().ToList()) ws.SetValue(cell.r1, cell.c1, null);
            return true;
        }

        public dynamic Select() { ws.wb.app.Selection = this; return true; }
        public dynamic Activate() { return Select(); }

        /// <summary>Finds the first cell after After, in the order and direction given, whose formula holds What ("*" is any text).</summary>
        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            string what = What.ToString();
            bool whole = LookAt is XlLookAt && (XlLookAt)LookAt == XlLookAt.xlWhole;
            bool byColumns = SearchOrder is XlSearchOrder && (XlSearchOrder)SearchOrder == XlSearchOrder.xlByColumns;
            bool matchCase = MatchCase != null && !(MatchCase is System.Reflection.Missing) && Convert.ToBoolean(MatchCase);
            Func<Cell, bool> matches = c =>
            {
                string text = c.Value is double ? ((double)c.Value).ToString(CultureInfo.InvariantCulture) : c.Value.ToString();
                System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(
                    (whole ? "^" : "") + System.Text.RegularExpressions.Regex.Escape(what).Replace("\\*", ".*").Replace("\\?", ".") + (whole ? "$" : ""),
                    matchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                return rx.IsMatch(text);
            };
            List<Cell> found = ws.cells.Values.Where(c => c.Value != null && c.Row >= r1 && c.Row <= r2 && c.Column >= c1 && c.Column <= c2 && matches(c)).ToList();
            if (found.Count == 0) return null;
            Func<Cell, long> order = c => byColumns ? ((long)c.Column << 21) + c.Row : ((long)c.Row << 15) + c.Column;
            Range after = After as Range;
            // LookIn is ignored and stored values are always searched. With no After, the search
            // starts before the first cell, so the top-left cell can be found first, whereas Excel
            // starts after the top-left cell and reaches it last.
            long start = after == null ? (SearchDirection == XlSearchDirection.xlNext ? -1 : long.MaxValue) : (byColumns ? ((long)after.c1 << 21) + after.r1 : ((long)after.r1 << 15) + after.c1);
            Cell hit = SearchDirection == XlSearchDirection.xlNext
                ? found.Where(c => order(c) > start).OrderBy(order).FirstOrDefault() ?? found.OrderBy(order).First()
                : found.Where(c => order(c) < start).OrderByDescending(order).FirstOrDefault() ?? found.OrderByDescending(order).First();
            return new Range(ws, hit.Row, hit.Column, hit.Row, hit.Column);
        }

        public override string ToString() { return "System.__ComObject"; }

        public static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26) name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        public static int ColumnNumber(string name)
        {
            int n = 0;
            foreach (char ch in name.ToUpperInvariant()) n = n * 26 + (ch - 'A' + 1);
            return n;
        }

        /// <summary>Reads "A1", "$A$1:$D$20", "A:C", "2:5" or "Sheet!A1:B2" (several areas joined by commas).</summary>
        internal static Range Parse(Worksheet ws, string address)
        {
            List<Range> parts = new List<Range>();
            foreach (string piece in address.Split(','))
            {
                string text = piece.Trim();
                int bang = text.LastIndexOf('!');
                if (bang >= 0) text = text.Substring(bang + 1);
                string[] ends = text.Replace("$", "").Split(':');
                int ra, ca, rb, cb;
                ParseCell(ends[0], out ra, out ca);
                ParseCell(ends.Length > 1 ? ends[1] : ends[0], out rb, out cb);
                if (ra == 0) { ra = 1; rb = MaxRows; }
                if (ca == 0) { ca = 1; cb = MaxColumns; }
                parts.Add(new Range(ws, Math.Min(ra, rb), Math.Min(ca, cb), Math.Max(ra, rb), Math.Max(ca, cb)));
            }
            if (parts.Count == 1) return parts[0];
            Range first = parts[0];
            return new Range(ws, first.r1, first.c1, first.r2, first.c2) { areas = parts };
        }

        private static void ParseCell(string text, out int row, out int col)
        {
            int i = 0;
            while (i < text.Length && char.IsLetter(text[i])) i++;
            if (i == 0 && text.Length == 0 || text.Skip(i).Any(ch => !char.IsDigit(ch)))
                throw new System.Runtime.InteropServices.COMException("Exception from HRESULT: 0x800A03EC");
            col = i == 0 ? 0 : ColumnNumber(text.Substring(0, i));
            row = i == text.Length ? 0 : int.Parse(text.Substring(i), CultureInfo.InvariantCulture);
            if (col > MaxColumns || row > MaxRows) throw new System.Runtime.InteropServices.COMException("Exception from HRESULT: 0x800A03EC");
        }
    }
}
