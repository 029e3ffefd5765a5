/*
 * Describes one table of map data in an Excel workbook: its cell range, which columns hold
 * latitude, longitude, a numeric value, a label and an ID, and options for pins, infoboxes and
 * drawn lines and fills. Map items are built lazily from the range, one per row, and the item
 * count and largest heatmap value are computed from those items. Save stores the settings as one
 * row of a system worksheet from MapRibbonHelper.SheetOrCreate, found by the name in column 1, and
 * Delete removes that row.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using Evrovo.Utility;

namespace PeldaRix
{
    [global::System.Runtime.InteropServices.ComVisible(true), global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None), global::System.Serializable()]
    public class EvrovoDataTable
    {
        public bool enabled = true;
        public string name = "";
        public string dataRange;
        public string sheet;
        public string workbook;
        public bool firstRowHeadings = false;
        public bool hasLatLngs;
        /// <summary>
        /// Field ids are zero-based column offsets inside the table, with -1 meaning unset;
        /// DataItems adds 1 before asking Utility.GetExcelColumnName for the column letters.
        /// </summary>
        public int latFieldId = -1;
        public int lngFieldId = -1;
        public int NumericFieldId = -1;
        public int LabelFieldId = -1;
        /// <summary>
        /// New tables start with the pin icon from the application settings; Save writes it to
        /// column 12.
        /// </summary>
        public string PinIcon = PeldaRix.EvrovoSettings.Default.DefaultPin;
        /// <summary>
        /// Saved as a plain number in column 4 of the system sheet.
        /// </summary>
        public int datatype;

        private bool displayInfobox = true;
        private string infoboxColumns;
        private bool clickToDataRow = true;
        private int clickHyperlinkColumn = -1;
        private bool allowPinDrag = true;
        public int IDFieldId = -1;

        string lineColor;
        int lineWidth;
        string fillColor;

        private Excel.Worksheet sheetRef;


        /// <summary>
        /// Looks the worksheet up by name in EvrovoDataTables.ActiveWorkbook on first use. Any
        /// lookup failure is swallowed and null is returned, and because the field stays null the
        /// lookup is tried again on the next access.
        /// </summary>
        internal Excel.Worksheet SheetRef
        {
            get
            {
                if (sheetRef == null)
                {
                    try
                    {
                        sheetRef = EvrovoDataTables.ActiveWorkbook.Worksheets[this.sheet];
                    }
                    catch
                    {
                    }
                }
                return sheetRef;
            }
        }

        EvrovoDataItems dataItems;
        public EvrovoDataItems DataItems
        {
            get
            {
                // The collection is rebuilt when it is null or empty, so a table that yields no
                // rows is rescanned on every access. A null dataRange leaves an empty collection.
                if (dataItems == null || dataItems.Count == 0)
                {
                    dataItems = new EvrovoDataItems();
                    if (dataRange != null)
                    {
                        // For "$A$1:$D$10" with headings, RealDataRange gives "$A$2:$D$10". The
                        // first run of digits on each side gives rowStart 2 and rowEnd 10, so nine
                        // items are created, one per row.
                        string[] tempArr = RealDataRange.Split(':');
                        int rowStart = Convert.ToInt32(Regex.Match(tempArr[0], @"\d+").Value);
                        int rowEnd = Convert.ToInt32(Regex.Match(tempArr[1], @"\d+").Value);

                        String LatColumn = Utility.GetExcelColumnName(latFieldId + 1);
                        String LngColumn = Utility.GetExcelColumnName(lngFieldId + 1);
                        for (int i = rowStart; i <= rowEnd; i++)
                        {
                            // Each item is identified by its sheet and the latitude and
                            // longitude cells of a single row, in the form
                            // EvrovoDataItemIdentifier reads: "sheet,$B$2,$C$2".
                            var range = sheet + ",$" + LatColumn + "$" + i + ",$" + LngColumn + "$" + i;
                            dataItems.Add(new EvrovoDataItem(new EvrovoDataItemIdentifier(range), this));
                        }
                    }

                }
                return dataItems;
            }
        }


        public bool DisplayInfobox
        {
            get
            {
                return displayInfobox;
            }
            set
            {
                displayInfobox = value;
            }
        }

        public String InfoboxColumns
        {
            get
            {
                return infoboxColumns;
            }
            set
            {
                infoboxColumns = value;
            }
        }
        public bool ClickToDataRow
        {
            get
            {
                return clickToDataRow;
            }
            set
            {
                clickToDataRow = value;
            }
        }

        public int ClickHyperlinkColumn
        {
            get
            {
                return clickHyperlinkColumn;
            }
            set
            {
                clickHyperlinkColumn = value;
            }
        }

        public bool AllowPinDrag
        {
            get
            {
                return allowPinDrag;
            }
            set
            {
                allowPinDrag = value;
            }
        }


        public string LineColor
        {
            get
            {
                return lineColor;
            }
            set
            {
                lineColor = value;
            }
        }

        public int LineWidth
        {
            get
            {
                return lineWidth;
            }
            set
            {
                lineWidth = value;
            }
        }
        public string FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                fillColor = value;
            }
        }

        public string Checksum
        {
            get
            {
                return checksum;
            }
            set
            {
                checksum = value;
            }
        }

        private String checksum;

        /// <summary>
        /// Strips the heading row from dataRange when firstRowHeadings is set. Otherwise, or if
        /// parsing throws, dataRange is returned unchanged.
        /// </summary>
        public string RealDataRange
        {
            get
            {
                if (!this.firstRowHeadings)
                {
                    return dataRange;
                }
                else
                {
                    try
                    {
                        string[] dataRangeStringSplit = dataRange.Split(':');
                        string[] parts;
                        // Splitting "$A$1" on '$' gives "", "A" and "1", so parts[1] is the column
                        // and parts[2] the row. The row is raised by one and the end of the range
                        // is kept.
                        parts = dataRangeStringSplit[0].Split('$');
                        parts[2] = (Convert.ToInt32(parts[2]) + 1).ToString();
                        return "$" + parts[1] + "$" + parts[2] + ":" + dataRangeStringSplit[1];
                    }
                    catch
                    {
                        return dataRange;
                    }
                }
            }
        }

        /// <summary>
        /// Counts items that are visible and whose coordinates pass IsValidCoordinates. A disabled
        /// table counts 0. An exception keeps whatever was counted before it was thrown.
        /// </summary>
        public int TotalMapItemCount
        {
            get
            {
                int TotalMapItems = 0;
                //Check if active, and if item has been plotted
                try
                {
                    if (this.enabled)
                        foreach (EvrovoDataItem i in this.DataItems)
                            if (i.Visible && i.IsValidCoordinates())
                                TotalMapItems++;
                }
                catch { }
                return TotalMapItems;
            }
        }

        public double MaxHeatmapValue
        {
            get
            {
                // The maximum starts at 0, so a table whose values are all negative reports 0.
                double i = 0;
                try
                {
                    if (enabled && NumericFieldId > -1)
                    {
                        // Reads the cached field rather than DataItems, so only items already
                        // built are seen. If none were built, the exception from the null field is
                        // swallowed and 0 is returned.
                        foreach (EvrovoDataItem d in dataItems)
                            if (d.Visible)
                            {
                                // Items at latitude 0 and longitude 0 are treated as unplotted and
                                // skipped.
                                if (d.Latitude != 0 || d.Longitude != 0)
                                {
                                    if (d.HeatmapValue > i)
                                    {
                                        i = d.HeatmapValue;
                                    }
                                }
                            }
                    }
                }
                catch { }
                return i;
            }
        }


        // Saves the data table in the file itself.
        public void Save()
        {
            // The system sheet holds one row per saved table.
            Excel.Worksheet systemWorksheet = MapRibbonHelper.SheetOrCreate();
            // First, go through all of the rows in the system list of data tables
            // and identify the one with the same name as this one. If it's not
            // there, add it.
            int i = 1;
            // The scan stops at the first empty cell in column 1, so i ends on the first row whose
            // name equals this.name or, failing that, on the row just past the saved list.
            while (i <= systemWorksheet.Cells.Rows.Count && systemWorksheet.Cells[i, 1].Value != null)
            {
                if (systemWorksheet.Cells[i, 1].Value == this.name)
                {
                    break;
                }
                i++;
            }

            // Column 1 stores the name with EvrovoGateway.NamePrepend in front. Column 14 adds the
            // same prefix to the infobox columns. The other settings fill columns 2 to 21 in a
            // fixed order that any reader of the sheet relies on.
            systemWorksheet.Cells[i, 1] = EvrovoGateway.NamePrepend + this.name;
            systemWorksheet.Cells[i, 2] = this.enabled;
            systemWorksheet.Cells[i, 3] = this.sheet;
            systemWorksheet.Cells[i, 4] = this.datatype;
            systemWorksheet.Cells[i, 5] = this.dataRange;
            systemWorksheet.Cells[i, 6] = this.firstRowHeadings;
            systemWorksheet.Cells[i, 7] = this.hasLatLngs;
            systemWorksheet.Cells[i, 8] = this.latFieldId;
            systemWorksheet.Cells[i, 9] = this.lngFieldId;
            systemWorksheet.Cells[i, 10] = this.NumericFieldId;
            systemWorksheet.Cells[i, 11] = this.LabelFieldId;
            systemWorksheet.Cells[i, 12] = this.PinIcon;
            systemWorksheet.Cells[i, 13] = this.displayInfobox;
            systemWorksheet.Cells[i, 14] = EvrovoGateway.NamePrepend + this.infoboxColumns;
            systemWorksheet.Cells[i, 15] = this.clickToDataRow;
            systemWorksheet.Cells[i, 16] = this.clickHyperlinkColumn;
            systemWorksheet.Cells[i, 17] = this.allowPinDrag;
            systemWorksheet.Cells[i, 18] = this.IDFieldId;

            systemWorksheet.Cells[i, 19] = this.lineColor;
            systemWorksheet.Cells[i, 20] = this.lineWidth;
            systemWorksheet.Cells[i, 21] = this.fillColor;

            // Column 100 holds a checksum computed by Utility.GetChecksum from this object's
            // current state.
            systemWorksheet.Cells[i, 100] = Utility.GetChecksum(this);
        }

        /// <summary>
        /// Removes the first row whose column-1 value equals this.name. Does nothing if no row
        /// matches before the first empty cell.
        /// </summary>
        public void Delete()
        {
            var systemWorksheet = MapRibbonHelper.SheetOrCreate();
            int i = 1;
            while (i <= systemWorksheet.Cells.Rows.Count && systemWorksheet.Cells[i, 1].Value != null)
            {
                if (systemWorksheet.Cells[i, 1].Value == this.name)
                {
                    // Shifting the rows below upward keeps the list free of gaps, which Save's
                    // scan needs because it stops at the first empty cell.
                    systemWorksheet.Cells[i, 1].EntireRow.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                    return;
                }
                i++;
            }
        }

    }
}
