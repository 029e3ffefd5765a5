/*
 * Exposes one EvrovoDataTable to COM callers as a set of properties and writes it through the
 * table's own Save and Delete. Most properties pass straight to the wrapped table, so changes only
 * last once Save is called. Save fills in defaults, then asks the add-in to reload its ranges.
 * ExtractSubset copies the visible rows whose latitude and longitude fall inside given bounds into
 * another worksheet, and returns the address of the copied block.
 */
using System;
using Microsoft.Office.Tools.Excel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Tools.Excel.Extensions;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using System.Web;
using Microsoft.Office.Tools;
using Microsoft.Office.Core;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace PeldaRix
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DataSet
    {
        /// <summary>
        /// The wrapped table. Every property reads and writes it directly, with no copy in between.
        /// </summary>
        private EvrovoDataTable EvrovoMDT;
        private string EvrovoOldName;
        
        /// <summary>
        /// A new data set gets a fresh table and leaves EvrovoOldName null, so any name given later
        /// goes through the duplicate check.
        /// </summary>
        internal DataSet()
        {
            EvrovoMDT = new EvrovoDataTable();
        }
        /// <summary>
        /// Wraps an existing table and keeps its current name, so setting that same name again does
        /// not count as a clash.
        /// </summary>
        internal DataSet(EvrovoDataTable mdt)
        {
            EvrovoMDT = mdt;
            EvrovoOldName = mdt.name;
        }
        
        public string Name { get { return EvrovoMDT.name; } set {
            // Setting a different name is silently ignored when a lookup of it in a fresh
            // EvrovoDataTables returns a non-null result.
            if (EvrovoOldName != value)
            {
                EvrovoDataTables mdts = new EvrovoDataTables();
                if (mdts.Find(value) != null) return;
            }
            EvrovoMDT.name = value; } }
        public string Worksheet { get { return EvrovoMDT.sheet; } set { EvrovoMDT.sheet = value; } }
        public bool Enabled { get { return EvrovoMDT.enabled; } set { EvrovoMDT.enabled = value; } }
        public string DataRange { get { return EvrovoMDT.dataRange; } set { EvrovoMDT.dataRange = value; } }
        public bool FirstRowHeadings { get { return EvrovoMDT.firstRowHeadings; } set { EvrovoMDT.firstRowHeadings = value; } }
        public int LatitudeColumn { get { return EvrovoMDT.latFieldId; } set { EvrovoMDT.latFieldId = value; } }
        public int LongitudeColumn { get { return EvrovoMDT.lngFieldId; } set { EvrovoMDT.lngFieldId = value; } }
        public int NumericColumn { get { return EvrovoMDT.NumericFieldId; } set { EvrovoMDT.NumericFieldId = value; } }
        public int LabelColumn { get { return EvrovoMDT.LabelFieldId; } set { EvrovoMDT.LabelFieldId = value; } }
        /// <summary>
        /// The icon is stored as a file name. The getter strips ".png" before mapping the name to a
        /// number. The setter appends ".png", or stores null when GetPinName returns null.
        /// </summary>
        public int PinIcon { get { return Pins.GetPinNo((EvrovoMDT.PinIcon ?? "").Replace(".png", "")); } set { string pin = Pins.GetPinName(value); EvrovoMDT.PinIcon = pin == null ? null : pin + ".png"; } }
        /// <summary>
        /// Values outside 0 to 2 are silently ignored.
        /// </summary>
        public int DataType { get { return EvrovoMDT.datatype; } set { if ((value < 0) || (value > 2)) return; EvrovoMDT.datatype = value; } }


        /// <summary>
        /// Insert or replace this data set
        /// </summary>
        public void Save()
        {
            // Nothing is saved while the name is null or empty.
            if (EvrovoMDT.name == null || EvrovoMDT.name == "") return;
            // When no icon is set, the default depends on the data type.
            if (EvrovoMDT.PinIcon == null || EvrovoMDT.PinIcon == "") EvrovoMDT.PinIcon = EvrovoMDT.datatype == (int)EvrovoDataType.Pin ? "map_pin_25.svg" : "star01.svg";

            // Any negative column id is stored as -1; for example, -5 becomes -1.
            EvrovoMDT.latFieldId = EvrovoMDT.latFieldId < 0 ? -1 : EvrovoMDT.latFieldId;
            EvrovoMDT.lngFieldId = EvrovoMDT.lngFieldId < 0 ? -1 : EvrovoMDT.lngFieldId;
            EvrovoMDT.LabelFieldId = EvrovoMDT.LabelFieldId < 0 ? -1 : EvrovoMDT.LabelFieldId;
            EvrovoMDT.NumericFieldId = EvrovoMDT.NumericFieldId < 0 ? -1 : EvrovoMDT.NumericFieldId;
            EvrovoMDT.Save();
            // Reloads the add-in's ranges so that the saved data set is picked up.
            Globals.ThisAddIn.loadRanges();
        }


        /// <summary>
        /// Unlike Save, this does not call loadRanges.
        /// </summary>
        public void Delete()
        {
            EvrovoMDT.Delete();
        }

        /// <summary>
        /// Extracts a background data subset
        /// </summary>
        /// <param name="latitudeRange">Latitude range in format -90:-2.5 or -90.0:90</param>
        public string ExtractSubset(string latitudeRange, string longitudeRange, string worksheetName)
        {
            // Each bound must have the form "min:max". Without a colon, lats[1] or lngs[1] throws
            // IndexOutOfRangeException.
            string[] lats = latitudeRange.Split(':');
            string[] lngs = longitudeRange.Split(':');

            float minLat, maxLat, minLng, maxLng;
            // If any bound fails to parse, the method returns null before the workbook is touched.
            if (float.TryParse(lats[0], out minLat) == false) return null;
            if (float.TryParse(lats[1], out maxLat) == false) return null;
            if (float.TryParse(lngs[0], out minLng) == false) return null;
            if (float.TryParse(lngs[1], out maxLng) == false) return null;


            //worksheet must be renamed because our data is actually saved in this worksheet
            if (worksheetName.ToLower() == EvrovoMDT.sheet.ToLower()) return null;
            //need to first search for this worksheet and select
            Worksheet worksheet = null;
            // The sheet names are compared case-insensitively. A matching sheet is reused after
            // its cells are cleared.
            foreach (Worksheet ws in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
            {
                if (ws.Name.ToLower() == worksheetName.ToLower())
                {
                    worksheet = ws;
                    worksheet.Cells.Clear(); //delete anything already there
                    break;
                }
            }
            //otherwise create sheet
            if (worksheet == null)
            {
                worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Add();
                //rename sheet
                worksheet.Name = worksheetName;
            }

            // Only visible cells are taken, so hidden or filtered rows are left out, and the range
            // may split into several areas.
            Worksheet sourceWs = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[EvrovoMDT.sheet];
            //iterate all rows for selected worksheet/range
            Range allRows = sourceWs.get_Range(EvrovoMDT.dataRange, Type.Missing).SpecialCells(XlCellType.xlCellTypeVisible, Type.Missing); //range, line, columns

            // Counts the rows written so far. It is also the 1-based row number of the last row
            // written on the target sheet.
            int newRow = 0;
            //iterate each row
            foreach (Range area in allRows.Areas)
            {
                foreach (Range row in area.Rows)
                {
                    float lat = 0, lng = 0;
                    // The first row is treated as the heading only when nothing has been written
                    // yet and FirstRowHeadings is set. The heading is copied without any bounds
                    // check.
                    var skip_line = newRow == 0 && EvrovoMDT.firstRowHeadings == true;
                    // Column ids are zero-based sheet columns, while Cells is one-based from the
                    // row's first column, hence id + 2 - row.Column. A row is skipped when either
                    // cell does not parse as a float.
                    if (skip_line || (float.TryParse("" + row.Cells[EvrovoMDT.latFieldId + 2 - row.Column].Value, out lat) && float.TryParse("" + row.Cells[EvrovoMDT.lngFieldId + 2 - row.Column].Value, out lng)))
                    {
                        // The bounds are inclusive; a latitude range of "-90:-2.5" keeps a value
                        // of -2.5.
                        if ((lat >= minLat && lat <= maxLat && lng >= minLng && lng <= maxLng) || (newRow == 0 && EvrovoMDT.firstRowHeadings == true))
                        {
                            //append this row's data to the next empty row
                            Regex r = new Regex(@"[0-9]+");
                            // Every run of digits in the row's A1 address is replaced with the
                            // next row number. With newRow going from 2 to 3, "$B$7:$E$7" becomes
                            // "$B$3:$E$3", so columns keep their place and rows are packed from
                            // the top.
                            String target = r.Replace(row.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing], (++newRow).ToString());

                            Range newRange = worksheet.get_Range(target,Type.Missing);
                            // Only the values are copied.
                            newRange.Value = row.Value;
                        }
                    }
                }
            }

            //empty final file
            if (newRow == 0) return null;

            //return new range
            int pos = EvrovoMDT.dataRange.LastIndexOf(":");
            // Keeps the original range up to its last colon, plus the column letters after it, and
            // swaps in the final row count. For example, "A1:D500" with 40 rows written gives
            // "A1:D40".
            return EvrovoMDT.dataRange.Substring(0, pos + 1) + EvrovoMDT.dataRange.Substring(pos + 1).TrimEnd("0123456789".ToCharArray()) + newRow;
        }
    }
}
