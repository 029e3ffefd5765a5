using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;
using Evrovo;
using Evrovo.Utility;
using PeldaRix;

namespace OS
{
    /// <summary>
    /// Lists the places around a point chosen on the map, so they can be added to the workbook.
    /// </summary>
    public partial class OSNewPlaces : Form
    {
        /// <summary>
        /// The sheet the chosen places are added to, and the name of the data table over it.
        /// </summary>
        private const string PlacesSheet = "OS Places";

        double latitude;
        double longitude;
        double radius;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="center">The points of the selection; the places are looked up around their mean.</param>
        /// <param name="radius">The radius of the selection, in metres.</param>
        public OSNewPlaces(List<LatitudeLongitude> center, double radius)
        {
            InitializeComponent();
            foreach (LatitudeLongitude point in center)
            {
                latitude += point.Latitude / center.Count;
                longitude += point.Longitude / center.Count;
            }
            this.radius = radius;
        }

        /// <summary>
        /// Gets the places within the radius from OS Places and lists them.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Data pertaining to the event.</param>
        private void OSNewPlaces_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                OSSettings userSettings = OSSettings.Load();
                string request = userSettings.PlacesUrl + "radius?point=" + latitude.ToString(CultureInfo.InvariantCulture) + "," + longitude.ToString(CultureInfo.InvariantCulture) + "&radius=" + radius.ToString(CultureInfo.InvariantCulture) + "&srs=WGS84&output_srs=WGS84&format=xml&key=" + userSettings.PlacesAPIKey;

                WebClient wc = new WebClient();
                string body = wc.DownloadString(request);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(AddressAPI));
                var items = (AddressAPI)xmlSerializer.Deserialize(new StringReader(body));
                // No results element means no places.
                if (items.results != null)
                {
                    foreach (DPA place in items.results)
                    {
                        listViewPlaces.Items.Add(new ListViewItem(new string[] { place.ADDRESS, place.UPRN }) { Tag = place });
                    }
                }

                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                new UnexpectedError("Unable to get the places from OS Places: ", ex).ShowDialog();
            }
        }

        /// <summary>
        /// Adds the ticked places to the places sheet, below those already there, and saves the
        /// data table over the sheet, so the next map refresh draws them.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Data pertaining to the event.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With nothing ticked the workbook is unchanged, so the map is not redrawn.
            if (listViewPlaces.CheckedItems.Count == 0)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }

            try
            {
                Microsoft.Office.Tools.Excel.Worksheet sheet = myData.createSheet(PlacesSheet);
                EvrovoDataTable table = new EvrovoDataTables().Find(PlacesSheet);
                if (table == null)
                {
                    // The label is the address, and the id the UPRN, which the map's OS Insights
                    // button passes on.
                    table = new EvrovoDataTable();
                    table.name = table.sheet = PlacesSheet;
                    table.firstRowHeadings = true;
                    table.LabelFieldId = 0;
                    table.latFieldId = 1;
                    table.lngFieldId = 2;
                    table.IDFieldId = 3;
                    sheet.Range["A1", Type.Missing].Value2 = "Address";
                    sheet.Range["B1", Type.Missing].Value2 = "Latitude";
                    sheet.Range["C1", Type.Missing].Value2 = "Longitude";
                    sheet.Range["D1", Type.Missing].Value2 = "UPRN";
                }

                int row = 2;
                while (sheet.Range["A" + row, Type.Missing].Value2 != null)
                {
                    row++;
                }
                foreach (ListViewItem item in listViewPlaces.CheckedItems)
                {
                    DPA place = (DPA)item.Tag;
                    sheet.Range["A" + row, Type.Missing].Value2 = place.ADDRESS;
                    sheet.Range["B" + row, Type.Missing].Value2 = place.LAT;
                    sheet.Range["C" + row, Type.Missing].Value2 = place.LNG;
                    sheet.Range["D" + row, Type.Missing].Value2 = place.UPRN;
                    row++;
                }

                // The table covers the headings and every place on the sheet.
                table.dataRange = "$A$1:$D$" + (row - 1);
                table.Save();

                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                new UnexpectedError("Unable to add the places to the workbook: ", ex).ShowDialog();
            }
        }
    }
}
