/*
 * Holds the data tables set up for a workbook and loads them on construction from rows of a
 * configuration worksheet, then, for a saved workbook outside the Viewer edition, from XML files
 * whose workbook name matches the active workbook. Each worksheet row fills one table from fixed
 * columns 1 to 21 and column 100, and reading stops at the first row with an empty column 1. Save
 * clears that worksheet and then calls each table's own Save in list order. The aggregate
 * properties sum or take a maximum over the tables, and name lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Evrovo.Utility;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace PeldaRix
{
    // List of EvrovoDataTable
    public class EvrovoDataTables : List<EvrovoDataTable>
    {
        /// <summary>
        /// Load sets this from MapRibbonHelper.Sheet(), so it stays null when there is no
        /// configuration sheet; Save then creates one through SheetOrCreate.
        /// </summary>
        private Worksheet worksheet = null;

        public EvrovoDataTables()
            : base()
        {
            // Construction loads at once, so creating the collection reads Excel, may show error
            // dialogs and may save the active workbook.
            Load();
        }

        /// <summary>
        /// This is read again on every access and can be null when no workbook is open.
        /// </summary>
        internal static Workbook ActiveWorkbook
        {
            get
            {
                return Globals.ThisAddIn.Application.ActiveWorkbook;
            }
        }

        public int TotalRowCount
        {
            get
            {
                try
                {
                    // Counts only enabled tables; any exception makes the whole total 0, not only
                    // that table's share.
                    int rows = 0;
                    string[] parts;
                    int start, end;
                    foreach (EvrovoDataTable evrovoDataTable in this)
                    {
                        if (evrovoDataTable.enabled)
                        {
                            // RealDataRange such as "A2:D10" gives parts "A2" and "D10"; the first
                            // run of digits in each gives 2 and 10, so 10 - 2 + 1 = 9 rows. A
                            // range with no colon or no digits throws and falls to the catch.
                            parts = evrovoDataTable.RealDataRange.Split(':');
                            start = Convert.ToInt32(Regex.Match(parts[0], "\\d+").Value);
                            end = Convert.ToInt32(Regex.Match(parts[1], "\\d+").Value);
                            rows += ((end - start) + 1);
                        }
                    }
                    return rows;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        public int TotalMapItemCount
        {
            get
            {
                // An exception keeps whatever was summed before the failing table.
                int counter = 0;
                try
                {
                    foreach (EvrovoDataTable evrovoDataTable in this)
                    {
                        counter += evrovoDataTable.TotalMapItemCount;
                    }
                }
                catch { }
                return counter;
            }
        }

        public double MaxHeatmapValue
        {
            get
            {
                // Starting at 0 means an empty list or all-negative values give 0, and an
                // exception returns the maximum found so far.
                double maxValue = 0;
                try
                {
                    double value;
                    foreach (EvrovoDataTable evrovoDataTable in this)
                    {
                        value = evrovoDataTable.MaxHeatmapValue;
                        if (value > maxValue) maxValue = value;
                    }
                }
                catch { }
                return maxValue;
            }
        }

        public bool Exists(string name)
        {
            // Names are compared after ToLower on both sides; a null name throws.
            foreach (EvrovoDataTable evrovoDataTable in this)
            {
                if (evrovoDataTable.name.ToLower() == name.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        public void Save()
        {
            // An empty collection returns before the clear, so the worksheet keeps its previous
            // rows.
            if (Count == 0)
                return;

            // create worksheet if does not exist
            if (worksheet == null)
            {
                worksheet = MapRibbonHelper.SheetOrCreate();
            }

            // clear garbage first
            worksheet.Cells.Clear();

            // save each into the configuration worksheet
            foreach (EvrovoDataTable evrovoDataTable in this)
            {
                // Each table is written after the clear, in list order.
                evrovoDataTable.Save();
            }

        }

        public void Delete(string name)
        {
            // Only the first case-insensitive match is handled: its own Delete runs before it
            // leaves the list, and the break stops the loop once indexes have shifted.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].name.ToLower() == name.ToLower())
                {
                    this[i].Delete();
                    this.RemoveAt(i);
                    break;
                }
            }
        }

        public EvrovoDataTable Find(string name)
        {
            foreach (EvrovoDataTable evrovoDataTable in this)
            {
                if (evrovoDataTable.name.ToLower() == name.ToLower())
                {
                    return evrovoDataTable;
                }
            }
            // No match, including on an empty list, gives null rather than an exception.
            return null;
        }

        private void Load()
        {

            worksheet = MapRibbonHelper.Sheet();

            // read the configuration worksheet for EvrovoDataTables
            if (worksheet != null)
            {
                EvrovoDataTable evrovoDataTable;
                // Rows are read from 1 down until column 1 is empty, so a blank row hides every
                // row below it.
                for (int row = 1; row <= worksheet.Cells.Rows.Count && worksheet.Cells[row, 1].Value != null; row++)
                {

                    // load the EvrovoDataTable
                    evrovoDataTable = new EvrovoDataTable();
                    try
                    {
                        // Cell values are dynamic, so a cell whose type does not fit the field
                        // throws here and goes to the catch.
                        evrovoDataTable.name = worksheet.Cells[row, 1].Value;
                        evrovoDataTable.enabled = worksheet.Cells[row, 2].Value;
                        evrovoDataTable.sheet = worksheet.Cells[row, 3].Value;
                        evrovoDataTable.datatype = Utility.GetIntValue(worksheet.Cells[row, 4].Value);
                        evrovoDataTable.dataRange = worksheet.Cells[row, 5].Value;
                        evrovoDataTable.firstRowHeadings = worksheet.Cells[row, 6].Value;
                        evrovoDataTable.hasLatLngs = worksheet.Cells[row, 7].Value;
                        evrovoDataTable.latFieldId = Utility.GetIntValue(worksheet.Cells[row, 8].Value);
                        evrovoDataTable.lngFieldId = Utility.GetIntValue(worksheet.Cells[row, 9].Value);
                        evrovoDataTable.NumericFieldId = Utility.GetIntValue(worksheet.Cells[row, 10].Value);
                        evrovoDataTable.LabelFieldId = Utility.GetIntValue(worksheet.Cells[row, 11].Value);
                        evrovoDataTable.PinIcon = worksheet.Cells[row, 12].Value;
                        // Columns 13 to 21 may be empty in older rows and get defaults here: true
                        // for the flags, "" for the info-box columns, null for the colours, 0 for
                        // the line width and -1 for column ids.
                        evrovoDataTable.DisplayInfobox = (worksheet.Cells[row, 13].Value == null) ? true : worksheet.Cells[row, 13].Value;
                        evrovoDataTable.InfoboxColumns = (worksheet.Cells[row, 14].Value == null) ? "" : worksheet.Cells[row, 14].Value;
                        evrovoDataTable.ClickToDataRow = (worksheet.Cells[row, 15].Value == null) ? true : worksheet.Cells[row, 15].Value;
                        evrovoDataTable.ClickHyperlinkColumn = (worksheet.Cells[row, 16].Value == null) ? -1 : Utility.GetIntValue(worksheet.Cells[row, 16].Value);
                        evrovoDataTable.AllowPinDrag = (worksheet.Cells[row, 17].Value == null) ? true : worksheet.Cells[row, 17].Value;
                        evrovoDataTable.IDFieldId = (worksheet.Cells[row, 18].Value == null) ? -1 : Utility.GetIntValue(worksheet.Cells[row, 18].Value);
                        evrovoDataTable.LineColor = (worksheet.Cells[row, 19].Value == null) ? null : worksheet.Cells[row, 19].Value;
                        evrovoDataTable.LineWidth = (worksheet.Cells[row, 20].Value == null) ? 0 : Utility.GetIntValue(worksheet.Cells[row, 20].Value);
                        evrovoDataTable.FillColor = (worksheet.Cells[row, 21].Value == null) ? null : worksheet.Cells[row, 21].Value;
                        // The checksum sits apart from the settings in column 100 and defaults to
                        // an empty string.
                        evrovoDataTable.Checksum = (worksheet.Cells[row, 100].Value == null) ? "" : worksheet.Cells[row, 100].Value;

                        // An enabled table whose source sheet is not "Web" and cannot be found is
                        // loaded but switched off.
                        if (evrovoDataTable.enabled && evrovoDataTable.sheet != "Web")
                        {
                            if (Utility.GetWorksheet(evrovoDataTable.sheet) == null)
                            {
                                evrovoDataTable.enabled = false;
                            }
                        }

                        Add(evrovoDataTable);

                    }
                    catch (Exception error)
                    {
                        // After the dialog the half-filled table's Delete is called, and row--
                        // cancels the coming row++, so the same row number is read again.
                        new UnexpectedError(error).ShowDialog();
                        evrovoDataTable.Delete();
                        row--;
                    }

                } // end of data processing from worksheet

            } // end of checking for existence of configuration worksheet

            // The XML step runs only when a workbook is open, has no unsaved changes and the
            // add-in edition is not Viewer.
            if (ActiveWorkbook != null && ActiveWorkbook.Saved && Globals.ThisAddIn.CurrentVersion != ThisAddIn.EvrovoVersion.Viewer)
            {
                // load EvrovoDataTable XML files stored with workbook
                // work around for issue with cells.value = not returning data on groups of cells
                DirectoryInfo dir = new DirectoryInfo(XMLConfigLoader.XmlFolderPath());
                // Every XML file in the folder is tried; one that fails to read or cast is skipped
                // with no message.
                foreach (FileInfo file in dir.GetFiles("*.xml"))
                {
                    try
                    {
                        XmlSerializer tableReader = new XmlSerializer(typeof(EvrovoDataTable));
                        EvrovoDataTable obj;
                        using (StreamReader fileReader = new StreamReader(file.FullName))
                            obj = (EvrovoDataTable)tableReader.Deserialize(fileReader);
                        // Matching is by workbook name only; a match is saved through the table's
                        // Save and then added after the worksheet tables.
                        if (obj.workbook == ActiveWorkbook.Name)
                        {
                            obj.Save();
                            Add(obj);
                        }
                    }
                    catch { }
                }
                // The count includes tables read from the worksheet, so the workbook is saved
                // whenever any table exists, even if no XML file matched.
                if (this.Count > 0)
                    ActiveWorkbook.Save();

            } // end of loading XML

        }

        public string GetEnabledMapSetString()
        {
            string setString = "";
            foreach (EvrovoDataTable evrovoDataTable in this)
            {
                // For tables enabled with "A1:B5" and disabled with "C1:C9" this gives
                // "1A1:B50C1:C9"; it uses dataRange, not RealDataRange, and has no separator
                // between tables.
                setString += (evrovoDataTable.enabled ? "1" : "0") + evrovoDataTable.dataRange;
            }
            return setString;
        }

    }

}
