/*
 * Turns the visible rows of one worksheet data table into script text for a Bing map: each row
 * with valid latitude and longitude becomes either a heatmap point or a pin built by addPin. Rows
 * are grouped into numbered DT blocks. numblock and numPins are class members, so block names and
 * pin ids carry on from any earlier call on the same builder. Rows that cannot be read or
 * converted have their coordinate cells painted red in the sheet and are skipped.
 */
using PeldaRix.Properties;
using Evrovo;
using Evrovo.Utility;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Permissions;
using System.Text;
using System.Xml.XPath;
using System.Xml.Linq;

namespace PeldaRix
{
    public partial class BingMapBuilder : global::Evrovo.IEvrovoMap 
    {
        /// <summary>
        /// Emits script text for the visible rows of mdt, opening a new "var DTn={};" block every
        /// 10000 rows; returns an empty string when the range has no visible cells.
        /// </summary>
        // pin ids run on across tables, so that each id names one pin in the map script
        private int numPins;

        private String getPinsDT(EvrovoDataTable mdt)
        {
            //build excel dts
            StringBuilder json_dts = new StringBuilder();


            // The VSTO wrapper is needed so the worksheet's Controls collection can be reached
            // below.
            Microsoft.Office.Tools.Excel.Worksheet ws = Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[mdt.sheet]);

            Range data_range = null;
            try
            {
                // SpecialCells raises an error when nothing matches, which is how an all-hidden
                // range ends up in the catch.
                data_range = ws.Range[mdt.RealDataRange].SpecialCells(XlCellType.xlCellTypeVisible);
            }
            catch    //no visible cells to be use for mapping
            {
                return "";
            }
            //try to delete old url - no longer needed for bing
            try
            {
                ws.Controls.Remove(KeyResources.Url);
            }
            catch
            {
                //ignore this url non-found exception            
            }

            int rowInBlock = 0;
            // numblock is incremented before use, so this call's first block takes the number
            // after any block opened earlier.
            numblock++;
            json_dts.AppendLine("var DT" + numblock + "={};");
            
            String[] split = mdt.RealDataRange.Split('$');
            // For a range such as "$C$5:$F$20", splitting on '$' gives "", "C", "5:", "F", "20",
            // so split[1] holds the first column's letters. Subtracting one makes the Cells
            // arithmetic below relative to the range. If C gives 3, then oldColNumber is 2, and
            // field id 3 maps to Cells[2], the row's second cell.
            var oldColNumber = Utility.GetExcelColumnNumber(split[1])-1;

            // Hidden rows split the visible cells into several Areas, so walking each area's rows
            // visits every visible row once.
            foreach (Range area in data_range.Areas)
            {
                foreach (Range row in area.Rows)
                {             
                    try
                    {
                        var r_lat_raw = row.Cells[mdt.latFieldId + 1 - oldColNumber].Value;
                        var r_lng_raw = row.Cells[mdt.lngFieldId + 1 - oldColNumber].Value;
                        // Rows with an empty latitude or longitude are skipped without marking,
                        // but still count toward numPins and the block size.
                        if (r_lat_raw != null && r_lng_raw != null)
                        {
                            var latStringValue = r_lat_raw + "";
                            var lngStringValue = r_lng_raw + "";

                            // These conversions use the current culture. Non-numeric text throws
                            // and lands in the row catch.
                            var lat2 = Convert.ToDouble(latStringValue);
                            var lng2 = Convert.ToDouble(lngStringValue);

                            if (Utility.IsValidCoordinates(lat2, lng2))    //make sure coordinates are valid
                            {                                
                                latStringValue = Utility.ConvertToJS(latStringValue);
                                lngStringValue = Utility.ConvertToJS(lngStringValue);
                                if (Globals.ThisAddIn.Heatmap)
                                {
                                    if (mdt.NumericFieldId > -1) //numeric field used to generate intensity
                                    {
                                        double numericValue = 0;
                                        try
                                        {
                                            // A failed conversion leaves numericValue at 0, so the
                                            // point is written with intensity 0 instead of being
                                            // dropped.
                                            numericValue = Convert.ToDouble(row.Cells[mdt.NumericFieldId + 1 - oldColNumber].Value);
                                        }
                                        catch { }    //pass if conversion fails, it's fine
                                        // Zero and negative values are clamped to an intensity of
                                        // 0. Positive ones are written with invariant culture so
                                        // the decimal separator is always a dot.
                                        if (numericValue > 0)
                                            json_dts.AppendLine("{\"Latitude\":" + latStringValue + ",\"Longitude\":" + lngStringValue + ",\"Intensity\":" + numericValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + "};");
                                        else
                                            json_dts.AppendLine("{\"Latitude\":" + latStringValue + ",\"Longitude\":" + lngStringValue + ",\"Intensity\":" + 0 + "};");
                                    }
                                    else    //no numeric data for intensity, leave it blank
                                    {
                                        json_dts.AppendLine("{\"Latitude\":" + latStringValue + ",\"Longitude\":" + lngStringValue + "};");                                        
                                    }
                                }
                                else
                                {   //regular
                                    Range temp_lat = row.Cells[mdt.latFieldId + 1 - oldColNumber];
                                    Range temp_long = row.Cells[mdt.lngFieldId + 1 - oldColNumber];
                                    String label = "";
                                    if (mdt.LabelFieldId != -1)
                                    {
                                        label = Convert.ToString(row.Cells[mdt.LabelFieldId + 1 - oldColNumber].Value);
                                        label = Utility.GetSafeJSString(label);
                                    }
                                    // The reference takes the form sheet!$C$5!$D$5, naming the
                                    // sheet and the A1 addresses of this row's latitude and
                                    // longitude cells.
                                    String pinRef = mdt.sheet + "!" + temp_lat.Address[System.Reflection.Missing.Value, System.Reflection.Missing.Value, XlReferenceStyle.xlA1, System.Reflection.Missing.Value, System.Reflection.Missing.Value] + "!" + temp_long.Address[System.Reflection.Missing.Value, System.Reflection.Missing.Value, XlReferenceStyle.xlA1, System.Reflection.Missing.Value, System.Reflection.Missing.Value];

                                    json_dts.Append(addPin(latStringValue, lngStringValue, numPins + "", mdt.PinIcon, label, pinRef, false,mdt));
                                }
                            }
                        }
                    }
                    catch (Exception)  //mark this row and skip over it
                    {
                        // Any exception while reading or emitting a row, including from addPin,
                        // marks both coordinate cells red.
                        row.Cells[mdt.latFieldId + 1 - oldColNumber].Interior.Color = Color.Red;
                        row.Cells[mdt.lngFieldId + 1 - oldColNumber].Interior.Color = Color.Red;
                    }
                    // These counters advance for every visited row, emitted or not, so pin ids
                    // follow row order rather than the count of pins written.
                    numPins++;
                    rowInBlock++;
                    
                    if (rowInBlock > 9999) //new data block
                    {
                        rowInBlock = 0;
                        numblock++;
                        json_dts.AppendLine("}");
                        json_dts.AppendLine("var DT" + numblock + "={};");
                    }
                }
            }
            // This closes the last open block, including one just opened by the rollover above.
            json_dts.AppendLine("}");
           
            return json_dts.ToString();   
        }
    }
}
