/*
 * Wraps one data item shown on the map and turns its table's infobox settings into the title and
 * HTML shown for it. An item is reached either directly or from a tab-separated identifier naming
 * its table and 1-based item number. Infobox settings are a comma-separated list of entries in the
 * form display column/link column; the first entry is the title, and its link part decides
 * HasTitleHyperlink. Most other members forward to the data item or its table.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Evrovo.Utility;
using PeldaRix;
using System;

namespace Evrovo
{
    public class EvrovoMapItem
    {
        private EvrovoMapItemIdentifier mapItemId;
        private EvrovoDataItem dataItem;

        public EvrovoMapItem(string mapItemId, EvrovoDataItem dataItem)
        {
            this.mapItemId = new EvrovoMapItemIdentifier(mapItemId);
            this.dataItem = dataItem;
        }

        /// <summary>
        /// Resolves the identifier against the tables: "Sales\t3" looks up table Sales and takes
        /// DataItems[2], because item numbers are 1-based. The table must exist and hold that many
        /// items, otherwise the lookup throws.
        /// </summary>
        public EvrovoMapItem(string mapItemId, EvrovoDataTables dataTables)
        {
            this.mapItemId = new EvrovoMapItemIdentifier(mapItemId);
            EvrovoDataTable dataTable = dataTables.Find(this.mapItemId.DataTableName);
            dataItem = dataTable.DataItems[this.mapItemId.DataItemNumber - 1];
        }

        public EvrovoMapItemIdentifier MapItemId
        {
            get
            {
                return mapItemId;
            }
        }
        public bool ScrollToDataRow
        {
            get
            {
                return dataItem.DataTable.ClickToDataRow;
            }
        }
        public int ClickHyperlinkColumn
        {
            get
            {
                return dataItem.DataTable.ClickHyperlinkColumn;
            }
        }
        public bool HasTitleHyperlink
        {
            get
            {
                // With InfoboxColumns "2/4,5/" the first entry splits into "2" and "4", so this is
                // true; a first entry of "2/" or "2" gives false.
                string infoboxColumns = dataItem.DataTable.InfoboxColumns;
                string[] split = infoboxColumns.Split(',');
                if (split.Length > 0)
                {
                    string[] element = split[0].Split('/');
                    if (element.Length > 1 && element[1] != "")
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public int DataItemRowNo
        {
            get
            {
                return dataItem.ItemRowNo;
            }
        }

        public EvrovoDataItemIdentifier DataItemId
        {
            get
            {
                return dataItem.DataItemId;
            }
        }

        public string DataItemSheetName
        {
            get
            {
                return dataItem.DataTable.sheet;
            }
        }

        public EvrovoDataItem DataItem
        {
            get
            {
                return dataItem;
            }
        }
        public string Id
        {
            get
            {
                return dataItem.Id;
            }
        }

        public string GetInfoboxTitle()
        {
            string infoboxColumns = dataItem.DataTable.InfoboxColumns;
            string[] split = infoboxColumns.Split(',');
            if (split.Length > 0)
            {
                string[] element = split[0].Split('/');
                // An empty display part, as in "/4", means no title column; otherwise the number
                // picks the cell through GetElement, and Convert.ToInt32 throws here on a
                // non-numeric part since nothing catches it.
                if (element[0] == "")
                {
                    return "";
                }
                else
                {
                    return dataItem.GetElement(Convert.ToInt32(element[0]));
                }
            }
            return "";
        }

        /// <summary>
        /// get the infobox content as a string
        /// </summary>
        /// <returns>html string of infobox contents</returns>
        public string GetInfoboxContent()
        {
            string sInfoboxContent = "";

            try
            {
                // A table with the infobox switched off yields an empty string without reading the
                // column list.
                if (!dataItem.DataTable.DisplayInfobox)
                {
                    return "";
                }
                string infoboxColumns = dataItem.DataTable.InfoboxColumns;
                string[] split = infoboxColumns.Split(',');
                for (int i = 0; i <= split.GetUpperBound(0); i++)
                {
                    // Empty entries and entries equal to "1" produce no line at all.
                    if (split[i] != "" && split[i] != "1")
                    {
                        string[] element = split[i].Split('/');
                        string element0 = "";
                        string infoHTMLColumn = "";
                        // Only the first entry is wrapped in bold, marking it as the title line.
                        if (i == 0)
                        {
                            element0 = "<b>";
                        }
                        // Cell text is HTML-encoded before it is placed into markup, and the URL
                        // is encoded the same way below.
                        element0 += System.Net.WebUtility.HtmlEncode(dataItem.GetElement(Convert.ToInt32(element[0])));
                        if (i == 0)
                        {
                            element0 += "</b>";
                        }

                        // With a link column, Utility.GetHyperlink derives the URL from that
                        // cell's value; a null URL leaves the text unlinked. If the display text
                        // is empty, the link column's own text becomes the anchor text.
                        if (element[1] != "" && dataItem.GetElement(Convert.ToInt32(element[1])) != null)
                        {
                            string url = Utility.Utility.GetHyperlink(dataItem.GetElement(Convert.ToInt32(element[1])));
                            if (url != null)
                            {
                                infoHTMLColumn = "<a href='" + System.Net.WebUtility.HtmlEncode(url) + "' target='_blank'>" + (element0 != "" ? element0 : System.Net.WebUtility.HtmlEncode(dataItem.GetElement(Convert.ToInt32(element[1])))) + "</a>";
                            }
                            else
                            {
                                infoHTMLColumn = element0;
                            }
                        }
                        else
                        {
                            // Without a link column, a hyperlink attached to the display cell
                            // itself is used, passed through the same URL step.
                            if (dataItem.GetHyperlink(Convert.ToInt32(element[0])) != "")
                            {
                                string url = Utility.Utility.GetHyperlink(dataItem.GetHyperlink(Convert.ToInt32(element[0])));
                                if (url != null)
                                {
                                    infoHTMLColumn = "<a href='" + System.Net.WebUtility.HtmlEncode(url) + "' target='_blank'>" + element0 + "</a>";
                                }
                                else
                                {
                                    infoHTMLColumn = element0;
                                }
                            }
                            else
                            {
                                infoHTMLColumn = element0;
                            }
                        }
                        // Example: "2/4,5/" with column 2 holding Depot gives the bold Depot
                        // wrapped in an anchor to column 4's URL, then column 5's text, each
                        // followed by a line break.
                        sInfoboxContent += infoHTMLColumn + "<br />";
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception throws away the partly built HTML, so callers get either the whole
                // content or an empty string.
                sInfoboxContent = "";
            }
            return sInfoboxContent;
        }
    }
}
