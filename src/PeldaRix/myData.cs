/*
 * Counts the data rows whose latitude and longitude fall inside the add-in's current polygon,
 * across every enabled data table. Each matching row also gets its coordinate cells coloured red
 * and its values copied onto a "DFPolyPins" sheet. The static next-row counter is shared by all
 * tables in one run, so matches stack one after another on that sheet. A run first resets the
 * counter and clears the sheet, then walks the tables in order.
 */
namespace PeldaRix
{
    public class myData
    {
        /// <summary>
        /// Next 1-based row of the poly-pins sheet to write. It is reset to 1 for each run and
        /// advanced once per matching row.
        /// </summary>
        private static int nextPolyRow = 1;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int countPinsInPoly(System.Collections.Generic.List<global::Evrovo.LatitudeLongitude> poly)
        {
            // The result is the total count of points inside the polygon, summed over all enabled
            // tables.
            return countPinsInTables();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int countPinsInTables()
        {
            int total = 0;
            // The counter is reset and the sheet cleared before any table is read, so each run
            // starts writing at row 1 of an empty sheet.
            myData.nextPolyRow = 1;
            Microsoft.Office.Tools.Excel.Worksheet polySheet = createPolySheet();
            polySheet.Cells.Clear();
            EvrovoDataTables dataTables = new EvrovoDataTables();
            // Disabled tables are skipped entirely: they add nothing to the total and copy no
            // rows.
            foreach (EvrovoDataTable mydatatable in dataTables)
            {
                if (mydatatable.enabled)
                {
                    total += countPinsInTable(mydatatable, polySheet);
                }
            }
            return total;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int countPinsInTable(EvrovoDataTable myDataTable, Microsoft.Office.Tools.Excel.Worksheet polyPinsSheet)
        {
            int PinsInsidePoly = 0;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // The table's sheet is looked up by name in the active workbook.
            Microsoft.Office.Tools.Excel.Worksheet dataSheet = Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[myDataTable.sheet]);
            // Only visible cells are taken, so rows hidden by a filter are never tested. Excel
            // raises an error here when no cell is visible, and such a table counts nothing.
            Microsoft.Office.Interop.Excel.Range rows;
            try
            {
                rows = dataSheet.Range[myDataTable.dataRange, System.Reflection.Missing.Value].SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeVisible);
            }
            catch
            {
                return 0;
            }

            System.Collections.Generic.List<string> selectedRows = new System.Collections.Generic.List<string>();
            // Splitting an absolute address such as "$C$5:$H$40" on '$' gives "", "C", "5:", "H",
            // "40", so element 1 holds the column letters where the range starts.
            string[] startCol = myDataTable.RealDataRange.Split('$');
            int startColIndex = global::Evrovo.Utility.Utility.GetExcelColumnNumber(startCol[1]) - 1;
            string rangeString = "";
            int counter = 0;

            foreach (Microsoft.Office.Interop.Excel.Range area in rows.Areas)
            {
                foreach (Microsoft.Office.Interop.Excel.Range range in area.Rows)
                {
                    try
                    {
                        // Field ids count across the whole sheet, so subtracting the start offset
                        // gives a 1-based cell index within the row. For example, latFieldId 4
                        // with startColIndex 2 gives index 3.
                        string lat = System.Convert.ToString(range.Cells[myDataTable.latFieldId + 1 - startColIndex].Value2);
                        string lon = System.Convert.ToString(range.Cells[myDataTable.lngFieldId + 1 - startColIndex].Value2);
                        // Blank or non-numeric text makes the conversion throw, and the empty
                        // catch below then skips the row without counting it.
                        double dlat = System.Convert.ToDouble(lat);
                        double dlon = System.Convert.ToDouble(lon);
                        global::Evrovo.LatitudeLongitude latlon = new global::Evrovo.LatitudeLongitude();
                        latlon.Latitude = dlat;
                        latlon.Longitude = dlon;

                        // The row is tested against the add-in's Polygon.
                        if (InspectPoly.PointInPolygon(latlon, Globals.ThisAddIn.Polygon))
                        {
                            PinsInsidePoly++;
                            rangeString += range.get_AddressLocal(System.Reflection.Missing.Value, System.Reflection.Missing.Value, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Reflection.Missing.Value, System.Reflection.Missing.Value) + ", ";
                            selectedRows.Add(range.get_AddressLocal(System.Reflection.Missing.Value, System.Reflection.Missing.Value, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Reflection.Missing.Value, System.Reflection.Missing.Value));

                            // Only the two coordinate cells are coloured. Nothing in this code
                            // sets them back, so red marks from earlier runs remain.
                            range.Cells[myDataTable.latFieldId + 1 - startColIndex].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            range.Cells[myDataTable.lngFieldId + 1 - startColIndex].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);

                            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9,]");

                            regex.Replace(range.get_AddressLocal(System.Reflection.Missing.Value, System.Reflection.Missing.Value, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Reflection.Missing.Value, System.Reflection.Missing.Value), myData.nextPolyRow.ToString());
                            // The target range starts in column A and is as wide as the area has
                            // columns, so the whole source row's values fit into one row of the
                            // poly-pins sheet.
                            Microsoft.Office.Interop.Excel.Range newRange = polyPinsSheet.get_Range("A" + myData.nextPolyRow + ":" + global::Evrovo.Utility.Utility.GetExcelColumnName(area.Columns.Count) + myData.nextPolyRow, System.Type.Missing);
                            newRange.Value2 = range.Value2;

                            // This is advanced only after a successful copy, so a row that throws
                            // earlier leaves no gap.
                            myData.nextPolyRow++;
                        }
                    }
                    catch
                    {

                    }
                    counter++;
                }
            }



            return PinsInsidePoly;

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Microsoft.Office.Tools.Excel.Worksheet createSheet(string name)
        {
            try
            {
                // Names longer than 20 characters are cut to their first 20, before both the
                // lookup and the creation, so the returned sheet carries the shortened name.
                if (name.Length > 20)
                {
                    name = name.Remove(20);
                }
                // The indexer throws when no sheet has that name, and the catch then adds a new
                // sheet and names it.
                Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[name]);
            }
            catch (System.Exception)
            {
                Microsoft.Office.Interop.Excel.Worksheet newWs = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Add();
                newWs.Name = name;

            }

            // The sheet is fetched again by name, so the same object type is returned whether it
            // already existed or was just created.
            return Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[name]);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Microsoft.Office.Tools.Excel.Worksheet createPolySheet()
        {
            // An existing sheet with this fixed name is reused with its contents intact;
            // countPinsInTables clears it itself.
            string name = "DFPolyPins";
            try
            {
                Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[name]);
            }
            catch
            {
                Microsoft.Office.Interop.Excel.Worksheet newWs = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Add();
                newWs.Name = name;

            }

            return Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[name]);

        }
    }
}
