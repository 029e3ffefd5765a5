/*
 * Represents one worksheet row of an EvrovoDataTable, reading its coordinates, label, numeric
 * value, ID and visibility from Excel cells on first access and caching them in fields. The
 * table's field ids are zero-based, so each read adds one to get Excel's one-based column.
 * Sentinel values mean "not read yet": 0 for coordinates, 1 for the heatmap value, and null for
 * strings and visibility. A cell whose real value equals its sentinel is therefore re-read on
 * every access. Read errors are swallowed and leave the sentinel in place, and setters change only
 * the cache, never the sheet.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace PeldaRix
{
    public class EvrovoDataItem
    {
        /// <summary>
        /// RowNumber from this identifier is the worksheet row used for every cell read below.
        /// </summary>
        private EvrovoDataItemIdentifier identifier;
        private EvrovoDataTable myDataTable;
        private double latitude;
        private double longitude;
        private string pinLabel;
        private double heatmapValue;
        private string id;
        private bool? visible;

        public EvrovoDataItem(EvrovoDataItemIdentifier dataItemId, EvrovoDataTable dataTable)
        {
            // HeatmapValue treats 1 as unread, so callers get 1 when no numeric column is set or
            // the cell is empty.
            this.heatmapValue = 1;
            identifier = dataItemId;
            myDataTable = dataTable;
        }

        public EvrovoDataItemIdentifier DataItemId
        {
            get
            {
                return identifier;
            }
        }

        public double Latitude
        {
            get
            {
                if (latitude == 0)
                //retrive latitude the first time round
                {
                    try
                    {
                        // A hidden row is never read, so its latitude stays 0 and
                        // IsValidCoordinates reports false for it.
                        if (!myDataTable.SheetRef.Rows[identifier.RowNumber].Hidden)
                        {
                            // For example, latFieldId 2 reads Excel column 3.
                            dynamic cell = myDataTable.SheetRef.Cells[identifier.RowNumber, myDataTable.latFieldId + 1];
                            if (cell.Value2 != null)
                            {
                                latitude = Convert.ToDouble(cell.Value2);
                            }
                        }
                    }
                    catch
                    { //do not do anything as when lat is requested, we check if it is 0, i.e not set yet, there is a problem
                    }
                }
                return latitude;
            }
            set
            {
                latitude = value;
            }
        }

        public double Longitude
        {
            get
            {
                if (longitude == 0)
                //retrive longitude the first time round
                {
                    try
                    {
                        // The same hidden-row rule as Latitude applies, so a hidden row keeps
                        // longitude at 0.
                        if (!myDataTable.SheetRef.Rows[identifier.RowNumber].Hidden)
                        {
                            dynamic cell = myDataTable.SheetRef.Cells[identifier.RowNumber, myDataTable.lngFieldId + 1];
                            if (cell.Value2 != null)
                            {
                                longitude = Convert.ToDouble(cell.Value2);
                            }
                        }
                    }
                    catch
                    {
                    //do not do anything as when lon is requested, we check if it is 0, i.e not set yet, there is a problem
                }
                }
                return longitude;
            }
            set
            {
                longitude = value;
            }
        }

        public bool IsValidCoordinates()
        {
            // Because 0 means unread, the point (0,0) counts as missing, but only one of the two
            // needs to be nonzero: latitude 0 with longitude 10 passes here and the range check
            // below.
            if ((this.Latitude != 0) || (this.Longitude != 0))
            {
                // Out-of-range values are rejected, so latitude 91 returns false even if longitude
                // is fine.
                if ((this.Latitude >= -90) && (this.Latitude <= 90) && (this.Longitude >= -180) && (this.Longitude <= 180))
                {
                    return true;
                }
            }
            return false;
        }

        public string PinLabel
        {
            get
            {
                // A LabelFieldId of -1 means no label column, so the label stays null unless it is
                // set directly.
                if ((pinLabel == null) && (myDataTable.LabelFieldId != -1))
                {
                    try
                    {
                        pinLabel = global::Evrovo.Utility.Utility.FormatCellString(Convert.ToString(myDataTable.SheetRef.Cells[identifier.RowNumber, myDataTable.LabelFieldId + 1].Value2)); //labels need to be strings
                    } 
                    catch
                    {
                    }
                }
                return pinLabel;
            }
            set
            {
                pinLabel = value;
            }
        }

        public double HeatmapValue
        {
            get
            {
                // A cell that really holds 1 looks unread, so it is fetched from Excel again on
                // each access.
                if ((heatmapValue == 1) && (myDataTable.NumericFieldId != -1))
                {
                    try
                    {
                        dynamic cell = myDataTable.SheetRef.Cells[identifier.RowNumber, myDataTable.NumericFieldId + 1];
                        if (cell.Value2 != null)
                        {
                            // Text that cannot be converted is caught below, which keeps the value
                            // at 1.
                            heatmapValue = Convert.ToDouble(cell.Value2); //label could be saved as string, so convert to number
                        }
                    }
                    catch
                    {
                    }
                }
                return heatmapValue;
            }
            set
            {
                heatmapValue = value;
            }
        }

        public string Id
        {
            get
            {
                // An IDFieldId of -1 means no ID column, so Id stays null unless it is assigned.
                if ((id == null) && (myDataTable.IDFieldId != -1))
                {
                    try
                    {
                        id = global::Evrovo.Utility.Utility.FormatCellString(Convert.ToString(myDataTable.SheetRef.Cells[identifier.RowNumber, myDataTable.IDFieldId + 1].Value2));
                    }
                    catch
                    {
                    }
                }
                return id;
            }
            set
            {
                id = value;
            }
        }

        public bool Visible
        {
            get
            {
                if (visible == null)
                {
                    try
                    {
                        // Hidden is read only once, so later hiding or unhiding of the row is not
                        // seen.
                        visible = (bool?)!myDataTable.SheetRef.Rows[identifier.RowNumber].Hidden;
                    }
                    catch
                    {
                    }
                }
                // If the read failed, the item is reported as visible, and the next access tries
                // the read again.
                if (visible == null)
                {
                    return true;
                }
                else
                {
                    return (bool) visible;
                }
            }
        }

        public EvrovoDataTable DataTable
        {
            get
            {
                return myDataTable;
            }
            set
            {
                myDataTable = value;
            }
        }

        public int ItemIndex
        {
            get
            {
                // The position is found by searching DataItems on every call, so it follows any
                // reordering of the table's list.
                return myDataTable.DataItems.IndexOf(this);
            }
        }

        public int ItemRowNo
        {
            get
            {
                return identifier.RowNumber;
            }
        }

        /// <summary>
        /// Unlike the field ids, elementNo is passed to Cells unchanged, so it must already be a
        /// one-based column number.
        /// </summary>
        public string GetElement(int elementNo)
        {
            Range cell = myDataTable.SheetRef.Cells[ItemRowNo, elementNo];
            string type = (string) cell.NumberFormatLocal;
            // For these day-first date formats, the raw Value2 is returned as text, or "" when the
            // cell is empty. Every other format goes through FormatDateCellString along with its
            // format string.
            if ((type == "dd/mm/yyyy") || (type == "dd/mm/yy;@") || (type == "d/m/yyyy;@") || (type == "d/m/yy;@"))
                return cell.Value2 == null ? "" : cell.Value2.ToString();
            else
                return global::Evrovo.Utility.Utility.FormatDateCellString(cell.Value2, type);
        }

        public string GetHyperlink(int elementNo)
        {
            Range cell = myDataTable.SheetRef.Cells[ItemRowNo, elementNo];
            if (cell.Hyperlinks.Count > 0)
            {
                // Excel's Hyperlinks collection is one-based, so index 1 is the first link. A cell
                // without links gives "".
                return cell.Hyperlinks[1].Address;
            }
            return "";
        }

    }

}
