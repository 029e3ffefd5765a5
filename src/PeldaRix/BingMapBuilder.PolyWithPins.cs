/*
 * Turns the visible rows of one mapped worksheet table into JavaScript statements for the map
 * page, as pins, heatmap points, or polygon and route vertices. getPolyWithPins reads latitude and
 * longitude from each visible row and emits a push into an array named after the cleaned table
 * name, plus a pin through addPin when the table has its own icon. It shares the numblock and
 * numPins fields with the rest of the class, so block variables and pin ids keep rising across
 * successive tables. The text is split by "<newblock>" markers: one after every 10000 rows, and
 * one after the table's layer settings.
 */
using System.Collections.Generic;
using System.DirectoryServices;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Evrovo;
using System.Text.RegularExpressions;

namespace PeldaRix
{
    public partial class BingMapBuilder : IEvrovoMap
    {
        // the name of the worksheet control that held the map in earlier versions
        private const string MapName = "EvrovoMap";
         /// <summary>
         /// The script is built in rstr and returned at the end. The only early exit is the empty
         /// string when no cell is visible.
         /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getPolyWithPins(EvrovoDataTable mdt)
        {
            StringBuilder rstr = new StringBuilder();
            Microsoft.Office.Tools.Excel.Worksheet curSheet = Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[mdt.sheet]);

            // Only visible cells are read, so rows hidden by a filter never reach the map; Areas
            // then holds one block per contiguous visible run. SpecialCells throws when nothing is
            // visible, and such a table yields "" as in getPinsDT.
            Microsoft.Office.Interop.Excel.Range rODataRange;
            try {
                rODataRange = curSheet.Range[mdt.RealDataRange, Missing.Value].SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeVisible, Missing.Value);
            } catch {
                return "";
            }

            try {
                // Any failure while removing the MapName control is ignored, so the rows are still
                // read.
                curSheet.Controls.Remove(MapName);
            } catch { }

            int k = 0;

            // numblock is a class field, so each table starts a fresh block variable. Its first
            // block variable holds the header index where the table name is stored.
            numblock += 1;
            string name;
            // Keeps only word characters, dots, @ and hyphens, so "Sales 2020/Q1" becomes
            // "Sales2020Q1". The result is pasted into script identifiers such as
            // dataArraySales2020Q1.
            name = Regex.Replace(mdt.name, @"[^\w\.@-]", string.Empty);
            rstr.AppendLine("var b" + numblock + " = " + "dataArrayHeader.length;");
            // The name is written without quotes, so the script reads it as a variable reference.
            rstr.AppendLine("dataArrayHeader[b" + numblock + "] = " + name + ";");

            string[] sdata= mdt.RealDataRange.Split('$');
            // Splitting "$B$2:$F$100" on '$' gives "", "B", "2:", "F", "100", so sdata[1] is the
            // first column's letter. cb is one less than that column's number, and subtracting it
            // turns the field ids into positions inside each row.
            int cb = global::Evrovo.Utility.Utility.GetExcelColumnNumber(sdata[1]) - 1;
            foreach (Microsoft.Office.Interop.Excel.Range rTWData in rODataRange.Areas)
            {
                foreach (Microsoft.Office.Interop.Excel.Range CurrentRow in rTWData.Rows)
                {
                    try
                    {
                        // Field id plus one minus cb is the cell position inside the row. With cb
                        // 1 and latFieldId 2, the second cell of the row is read.
                        String strLatitude = Convert.ToString(CurrentRow.Cells[mdt.latFieldId + 1 - cb, Missing.Value].Value);
                        String strLongitude = Convert.ToString(CurrentRow.Cells[mdt.lngFieldId + 1 - cb, Missing.Value].Value);
                        // These conversions only validate the values. A value that is not a number
                        // throws and sends the row to the catch, which colours both cells red and
                        // writes nothing for that row.
                        Convert.ToDouble(strLatitude);
                        Convert.ToDouble(strLongitude);
                        if (strLatitude != null && strLongitude != null)
                        {
                            if (strLatitude != "" || strLongitude != "")
                            {
                                    strLatitude = global::Evrovo.Utility.Utility.ConvertToJS(strLatitude);
                                    strLongitude = global::Evrovo.Utility.Utility.ConvertToJS(strLongitude);

                                    if (Globals.ThisAddIn.Heatmap)
                                    {
                                        // Heatmap mode only extends the locs string. Latitude 52.1
                                        // and longitude 4.3 emit "locs = locs + 52.1+','+4.3 +
                                        // arrayJoin;", with no pin and no dataArray entry.
                                        rstr.AppendLine("  locs = locs + " + strLatitude + "+','+" + strLongitude+" + arrayJoin;");

                                    }
                                    else
                                    {
                                        Range rLat = CurrentRow.Cells[mdt.latFieldId + 1 - cb, Missing.Value];
                                        Range rLon = CurrentRow.Cells[mdt.lngFieldId + 1 - cb, Missing.Value];
                                        // Pins are written only for tables with a non-default
                                        // icon. The coordinates are pushed to the table's array
                                        // either way.
                                        if (mdt.PinIcon!="Default")
                                        {
                                            string strlabel;
                                            // A negative LabelFieldId means there is no label
                                            // column, and the label is empty.
                                            if (mdt.LabelFieldId >= 0)
                                                strlabel = global::Evrovo.Utility.Utility.GetSafeJSString(Convert.ToString((CurrentRow.Cells[mdt.LabelFieldId + 1 - cb, Missing.Value]).Value));
                                            else
                                                strlabel = "";

                                            // numPins serves as the pin id. The last text argument
                                            // joins the sheet value with the two A1 addresses, for
                                            // example ",$C$5,$D$5" after the sheet.
                                            rstr.Append(addPin(strLatitude, strLongitude, numPins.ToString(), mdt.PinIcon, strlabel, mdt.sheet+","+rLat.Address[Missing.Value, Missing.Value, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value] + "," + rLon.Address[Missing.Value, Missing.Value, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value], true,mdt));
                                        }
                                        rstr.AppendLine("  dataArray" + name + ".push([" + strLatitude + "," + strLongitude + "]);");
                                    }
                            }
                        }
                    }
                    catch
                    {
                        // unable to convert to double. Mark it in red
                       CurrentRow.Cells[mdt.latFieldId + 1 - cb, Missing.Value].Interior.Color = System.Drawing.Color.Red;
                       CurrentRow.Cells[mdt.lngFieldId + 1 - cb, Missing.Value].Interior.Color = System.Drawing.Color.Red;
                    }
                    // numPins counts every visible row, failed ones included, so pin ids follow row
                    // position rather than the number of pins written, and run on across tables.
                    numPins++;
                    k++;
                    // After every 10000 rows the output gets a "<newblock>" marker and a new block
                    // variable set to the current dataArray length. This keeps each block to at
                    // most 10000 rows.
                    if (k > 9999)
                    {
                        k = 0;
                        numblock += 1;
                        rstr.AppendLine("<newblock>");
                        rstr.AppendLine("var b" + numblock.ToString() + " = " + "dataArray.length;");
                    }


                }
            }
            if (mdt.datatype == (int)EvrovoDataType.Polygon)
            {
                // Polygon tables get their layer object declared behind a typeof guard, so a name
                // seen before reuses the existing object.
                rstr.AppendLine("if (typeof layer" + name + " == 'undefined') {\nvar layer" + name + " = new Object();\n };");
            }
            {
                {
                    // The table name is recorded under a typeof guard. Routes go to
                    // dataArrayHeader, and every other data type goes to dataArrayPoly.
                    rstr.Append("if (typeof dataArray" + name + " == 'undefined') {\ndataArray" + (mdt.datatype == (int)EvrovoDataType.Route ? "Header" : "Poly") + ".push('" + name + "');\n};");
                    if (mdt.datatype == (int)EvrovoDataType.Polygon)
                    {
                        if (mdt.FillColor != null)
                        {
                            // FillColor is read as four hex pairs, alpha first as for the line
                            // colour; "FF336699" gives "51,102,153,1". Fewer than eight characters
                            // makes Substring throw.
                            double b = System.Int32.Parse(mdt.FillColor.Substring(0, 2),
                                  System.Globalization.NumberStyles.HexNumber) / 255d;
                            string colorrgb = int.Parse(mdt.FillColor.Substring(2, 2),
                                           System.Globalization.NumberStyles.HexNumber)
                                            + "," + int.Parse(mdt.FillColor.Substring(4, 2),
                                           System.Globalization.NumberStyles.HexNumber)
                                            + "," + int.Parse(mdt.FillColor.Substring(6, 2),
                                           System.Globalization.NumberStyles.HexNumber)
                                            + "," + b.ToString(System.Globalization.CultureInfo.InvariantCulture);

                            rstr.Append("      fillColorArray.push('rgba(" + colorrgb + ")');");
                        }
                        else
                        {
                            // A polygon without a FillColor gets 'DEFAULT' in the fill array,
                            // keeping that array in step with the layer list.
                            rstr.Append("      fillColorArray.push('DEFAULT');");
                        }
                    }
                    if (mdt.LineColor != null)
                    {
                        string colorrgb = +int.Parse(mdt.LineColor.Substring(0, 2),
                                       System.Globalization.NumberStyles.HexNumber)
                                        + "," + int.Parse(mdt.LineColor.Substring(2, 2),
                                       System.Globalization.NumberStyles.HexNumber)
                                        + "," + int.Parse(mdt.LineColor.Substring(4, 2),
                                       System.Globalization.NumberStyles.HexNumber);
                        // The first two characters (the alpha pair) are dropped, so "FF336699"
                        // becomes "#336699". LineWidth is pushed as the weight at the same index.
                        rstr.Append("   lineColorArray.push('#" + mdt.LineColor.Substring(2) + "');\n     lineWeightArray.push(" + mdt.LineWidth + ");");
                    }
                    else
                    {
                        // Without a LineColor the script gets 'DEFAULT' and a line weight of 1.
                        rstr.Append("   lineColorArray.push('DEFAULT');\n   lineWeightArray.push(1);");
                    }

                    // layerNames gets the name whatever the data type, and the marker that follows
                    // closes this table's block.
                    rstr.AppendLine("   layerNames.push('"+name+"');");
                    rstr.AppendLine("  <newblock>");
                    return rstr.ToString();
                    
                }
            }
        }
   }
}
