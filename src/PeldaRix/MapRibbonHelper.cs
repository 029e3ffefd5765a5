using System;
using System.IO;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;
using System.Xml.Serialization;
using Evrovo;
using Evrovo.Utility;
using System.Windows.Forms;
using System.Reflection;

namespace PeldaRix
{
    internal static class MapRibbonHelper
    {
        #region Mapping related functions

        public static bool IsMapLoaded
        {
            get
            {
                // Without an open workbook there is nothing to search, so this also reports false.
                if (Sheet() == null)
                    return false;

                return true;
            }
        }

        public static bool IsMapVisible
        {
            get
            {
                Worksheet sheet = Sheet();
                if (sheet != null)
                    return sheet.Visible == XlSheetVisibility.xlSheetVisible;

                return false;
            }
            set
            {
                Worksheet sheet = Sheet();
                if (sheet != null)
                    sheet.Visible = value ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetVeryHidden;
            }
        }

        /// <summary>
        /// Matches the sheet name case-insensitively and returns the first match, or null when no
        /// workbook is open or no sheet matches.
        /// </summary>
        static public Worksheet Sheet()
        {
            if (EvrovoDataTables.ActiveWorkbook != null)
            {
                foreach (Worksheet sheet in EvrovoDataTables.ActiveWorkbook.Worksheets)
                    if (sheet.Name.ToUpper() == "HIDDENSHEETNAME")
                        return sheet;
            }

            return null;
        }

        /// <summary>
        /// Requires an open workbook. The data table folder is rescanned only when the sheet is
        /// first created, not when it already exists.
        /// </summary>
        static public Worksheet SheetOrCreate()
        {
            Worksheet sheet = Sheet();
            if (sheet == null)
            {
                Worksheet activeSheet = EvrovoDataTables.ActiveWorkbook.ActiveSheet;
                // Adds the sheet after the current last sheet. Adding it makes the new sheet
                // active, so the user's sheet is saved first and activated again below.
                sheet = EvrovoDataTables.ActiveWorkbook.Worksheets.Add(Type.Missing, EvrovoDataTables.ActiveWorkbook.Worksheets[EvrovoDataTables.ActiveWorkbook.Worksheets.Count], Type.Missing, Type.Missing);
                sheet.Name = "HIDDENSHEETNAME";
                // Very hidden means the user can't unhide the sheet through Excel's own Unhide
                // command; only code can show it again.
                sheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
                activeSheet.Activate();

                // In order to support the scenario where a user has been editing a evrovodatatable
                // using spreadsheet mode, we need to re-check to see if any existing maps for this file
                // are valid.
                // Open the folder containing serialized data tables
                DirectoryInfo di = new DirectoryInfo(XMLConfigLoader.XmlFolderPath());

                // Loop through each file
                foreach (FileInfo fi in di.GetFiles())
                {
                    // Any file that fails to deserialize or save is skipped silently, so one bad
                    // file doesn't stop the others from being re-saved.
                    try
                    {
                        // Deserialize the file
                        XmlSerializer x = new XmlSerializer(typeof(EvrovoDataTable));

                        EvrovoDataTable thisT;
                        // The reader is closed before Save runs, so Save can rewrite the same
                        // file, and also when Deserialize throws.
                        using (TextReader r = new StreamReader(fi.FullName))
                            thisT = (EvrovoDataTable)x.Deserialize(r);

                        // If the table's Excel workbook is *this* Excel workbook, save it!
                        if (thisT.workbook == EvrovoDataTables.ActiveWorkbook.Name)
                            thisT.Save();
                    }
                    // not valid a EvrovoDataTable serialized file
                    catch (Exception)
                    { ; }
                }
            }
            return sheet;
        }
        #endregion
    }
}
