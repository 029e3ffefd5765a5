/*
 * Builds geocoding requests from a worksheet row's address parts and writes the best answer back
 * into that row's cells. Each of the four geocodeMethod variants joins a different subset of the
 * parts into one comma-separated query, adds the current thread's culture and the caller's key,
 * and passes the URL to Parsexml. Parsexml reads the XML reply and overwrites the row only when
 * the new match rates at least as well as what the addressData already holds. parseLocJ2 does the
 * same for a JSON candidate list but writes its best candidate without comparing. UpdateBar
 * advances the form's progress counter once per finished row and closes the form at the end.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Linq;
using System.Net;
using System.Web;
using System.Security.Cryptography;
using System.Threading;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PeldaRix;
using System.IO.Compression;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;

namespace PeldaRix
{
    public partial class frmGeo : Form
    {
        /// <summary>
        /// Uses street, locality, admin district, postal code and country, and skips any part that
        /// is only whitespace. Each part is prefixed with a comma, so the query starts with one: a
        /// street "1 Main St" and a locality "Town" give ",1 Main St,Town". A null part makes Trim
        /// throw, and the outer catch then returns add with nothing sent.
        /// </summary>
        public addressData geocodeMethod2(addressData add, String bkey)
        {
            String reqAddress = "";
            String countrycode;
            try
            {
                if (add.StreetAddress.Trim() != "")
                { reqAddress = reqAddress + "," + add.StreetAddress; }
                if (add.Locality.Trim() != "")
                { reqAddress = reqAddress + "," + add.Locality; }
                if (add.AdminDistrict.Trim() != "")
                { reqAddress = reqAddress + "," + add.AdminDistrict; }
                if (add.Postalcode.Trim() != "")
                { reqAddress = reqAddress + "," + add.Postalcode; }
                if (add.Country.Trim() != "")
                {
                    // A two-letter country is taken as a code and upper-cased. Longer names go
                    // through countryCodes.getcode.
                    if (add.Country.Length == 2)
                    {
                        reqAddress = reqAddress + "," + add.Country.ToUpper();
                        countrycode = add.Country.ToUpper();
                    }
                    else
                    {
                        // If the lookup throws, the catch drops the country and the request goes
                        // out without it.
                        try
                        {
                            reqAddress = reqAddress + "," + countryCodes.getcode(add.Country).ToUpper();
                            countrycode = countryCodes.getcode(add.Country).ToUpper();
                        }
                        catch { }
                    }
                }

                String culture = getCulture();
                String sUrl = "http://geocoder.example/02/gws.svc/Locate?Address=" + Uri.EscapeDataString(reqAddress) + culture + "&key=" + bkey;
                // The returned addressData replaces add, so the caller's copy gets whatever
                // Parsexml kept.
                add = Parsexml(sUrl, 2, add);
            }
            catch (Exception ex)
            { }
            return add;
        }

        /// <summary>
        /// Tests for null rather than blank, so an empty part still adds a comma, and the admin
        /// district is never sent. Trim strips only whitespace, so the leading comma stays in the
        /// query.
        /// </summary>
        public addressData geocodeMethod3(addressData add, String bkey)
        {
            String reqAddress = "";
            try
            {
                if (add.StreetAddress != null)
                { reqAddress = reqAddress + "," + add.StreetAddress; }
                if (add.Locality != null)
                { reqAddress = reqAddress + "," + add.Locality; }
                if (add.Postalcode != null)
                { reqAddress = reqAddress + "," + add.Postalcode; }
                if (add.Country != null)
                { reqAddress = reqAddress + "," + add.Country; }
                reqAddress = reqAddress.Trim();
                String culture = getCulture();
                String sUrl = "http://geocoder.example/02/gws.svc/LocateCompoundAddress?Address=" + Uri.EscapeDataString(reqAddress) + "&addressLineSeparator=comma" + culture + "&key=" + bkey;
                add = Parsexml(sUrl, 3, add);
            }
            catch (Exception ex)
            { }
            return add;
        }

        /// <summary>
        /// The postal code, or the street if there is no postal code, is sent only when locality
        /// and admin district are both non-null. Those two are never sent themselves, and the
        /// country is appended in every case.
        /// </summary>
        public addressData geocodeMethod4(addressData add, String bkey)
        {
            String reqAddress = "";
            try
            {
                if ((add.Locality != null) && (add.AdminDistrict != null))
                {
                    if (add.Postalcode != null)
                    { reqAddress = reqAddress + "," + add.Postalcode; }
                    else if (add.StreetAddress != null)
                    { reqAddress = reqAddress + "," + add.StreetAddress; }
                }
                if (add.Country != null)
                { reqAddress = reqAddress + "," + add.Country; }
                reqAddress = reqAddress.Trim();
                String culture = getCulture();
                String sUrl = "http://geocoder.example/02/gws.svc/LocateCompoundAddress?Address=" + Uri.EscapeDataString(reqAddress) + "&addressLineSeparator=comma" + culture + "&key=" + bkey;
                add = Parsexml(sUrl, 4, add);
            }
            catch (Exception ex)
            { }
            return add;
        }
        /// <summary>
        /// The coarsest query: only the locality is sent.
        /// </summary>
        public addressData geocodeMethod5(addressData add, String bkey)
        {
            String reqAddress = "";
            try
            {
                if (add.Locality != null)
                { reqAddress = reqAddress + "," + add.Locality; }
                reqAddress = reqAddress.Trim();
                String culture = getCulture();
                String sUrl = "http://geocoder.example/02/gws.svc/LocateCompoundAddress?Address=" + Uri.EscapeDataString(reqAddress) + "&addressLineSeparator=comma" + culture + "&key=" + bkey;
                add = Parsexml(sUrl, 5, add);
            }
            catch (Exception ex)
            { }
            return add;
        }
        /// <summary>
        /// Any failure before the write-back, such as a failed download, a reply with no
        /// GwsLocation (parent is null) or a missing element, lands in the outer catch, and add
        /// comes back unchanged.
        /// </summary>
        private addressData Parsexml(string sURL, int Precedence, addressData add)
        {
            try
            {
                WebClient myRequest = new WebClient();

                XElement toparent = XElement.Parse(myRequest.DownloadString(sURL));

                XNamespace pre = "http://schemas.datacontract.org/2004/07/EvroVo.Services.Contracts.ExternalRequestResponseContracts";

                XElement parent = (from el in toparent.Descendants(pre + "GwsLocation") select el).FirstOrDefault();
                String confiedenceLvl = parent.Element(pre + "Confidence").Value;

                String Matchtype = parent.Element(pre + "MatchType").Value;

                String MethodLocatedTo = parent.Element(pre + "MethodLocatedTo").Value;

                string accLvl = "";

                String diag = parent.Element(pre + "QueryResultDiagnostic").Value;
                // Two coordinate pairs are read from the reply, and dist below is the distance
                // between them in kilometres. It serves as this match's accuracy, and smaller is
                // better.
                double lat = Convert.ToDouble(parent.Element(pre + "Latitude").Value, CultureInfo.InvariantCulture), lng = Convert.ToDouble(parent.Element(pre + "Longitude").Value, CultureInfo.InvariantCulture);
                double lata = Convert.ToDouble(parent.Element(pre + "Geocodelatitude").Value, CultureInfo.InvariantCulture), lnga = Convert.ToDouble(parent.Element(pre + "Geocodelontitude").Value, CultureInfo.InvariantCulture);

                double dist = DistanceCalculator.distance(lat, lng, lata, lnga, 'K');

                // While IsRetry is set the reply is still fetched and parsed, but nothing is
                // written.
                if (IsRetry)
                    return add;

                // Confidence maps to 3 for High, 2 for Medium and 1 for Low, 3 being the best as
                // Geocode's good-enough test and parseLocJ2 read it. Any other text stays 0.
                int geoconf = 0;

                switch (confiedenceLvl)
                {
                    case ("High"): { geoconf = 3; break; }
                    case ("Medium"): { geoconf = 2; break; }
                    case ("Low"): { geoconf = 1; break; }

                    default: break;
                }
                // The new match is written only if the stored rating is not greater than geoconf
                // and the stored accuracy is not below dist. For example, a stored Medium (2)
                // against a new High (3) takes the new result.
                if ((add.geocodeRating > geoconf))
                    return add;
                else
                {
                    // A stored rating equal to geoconf still needs the new distance to be no
                    // larger. For example, stored High at 0.5 km against a new High at 1.2 km
                    // keeps the stored result.
                    if (add.geocodeAccuracy < dist)
                        return add;
                }
                // From here on the row is changed in place. If a later unguarded read fails, such
                // as Location at 232, the rating, accuracy and cells stay updated while lat and
                // lng keep their old values.
                add.geocodeRating = geoconf;
                add.geocodeAccuracy = dist;
                add.diagcell.Value = diag;
                add.ConfiedenceCell.Value = confiedenceLvl;
                add.MatchTypeCell.Value = Matchtype;
                add.CalculationMethodCell.Value = accLvl;

                // store address line geocoded by
                try
                {
                    // Each address part has its own try, so a part missing from the reply leaves
                    // just that cell as it was.
                    add.AddressLinecell.Value = parent.Element(pre + "PostalAddressLines").Element(pre + "AddressLine").Value;
                }
                catch { }
                try
                {
                    add.localitycell.Value = parent.Element(pre + "PostalAddressLines").Element(pre + "Locality").Value;
                }
                catch { }
                try
                {
                    add.Neighborhoodcell.Value = parent.Element(pre + "PostalAddressLines").Element(pre + "Neighborhood").Value;
                }
                catch { }
                try
                {
                    add.AdminDistrictCell.Value = parent.Element(pre + "PostalAddressLines").Element(pre + "AdminDistrict").Value;
                }
                catch { }
                try
                {
                    add.AdminDistrict2Cell.Value = parent.Element(pre + "PostalAddressLines").Element(pre + "AdminDistrict2").Value;
                }
                catch { }
                try
                {
                    add.PostalCodecell.Value = parent.Element(pre + "PostalAddressLines").Element(pre + "PostalCode").Value;
                }
                catch { }
                try
                {
                    add.Countrycell.Value = parent.Element(pre + "PostalAddressLines").Element(pre + "Country").Value;
                }
                catch { }
                try
                {
                    add.FormattedAddresscell.Value = parent.Element(pre + "PostalAddressLines").Element(pre + "FormattedAddress").Value;
                }
                catch { }


                try
                {
                    add.CalculationMethodCell.Value = parent.Element(pre + "PostalAddressLines").Element(pre + "Country").Value;
                }
                catch { }
                // These coordinates come from the nested Location element, not from the top-level
                // Latitude and Longitude used for dist.
                add.lat = parent.Element(pre + "Location").Element(pre + "Latitude").Value;
                add.lng = parent.Element(pre + "Location").Element(pre + "Longitude").Value;

                // The request URL is the value this cell holds when the method returns.
                add.CalculationMethodCell.Value = sURL;
                add.latcell.Value = add.lat;
                add.lngcell.Value = add.lng;
            }
            catch (Exception ex)
            { }
            return add;
        }
        /// <summary>
        /// Fetches sURL and reads its JSON reply as a list of candidates (address, location x/y,
        /// score 0-100, attributes, extent). The best scored of the first count candidates is
        /// written back. If anything fails before the write-back, add is returned unchanged.
        /// </summary>
        private addressData parseLocJ2(string sURL, int count, addressData add)
        {
            try
            {
                WebClient myRequest = new WebClient();

                // The JSON reader presents each key as an element, so the reply is read with the
                // same XLinq calls as in Parsexml.
                XElement toparent = XElement.Load(System.Runtime.Serialization.Json.JsonReaderWriterFactory.CreateJsonReader(myRequest.DownloadData(sURL), System.Xml.XmlDictionaryReaderQuotas.Max));
                // Take(count) runs before the sort, so only the first count candidates are ranked.
                // With count 0, or no candidates, parent is null and the outer catch returns add
                // unchanged.
                XElement parent = toparent.Element("candidates").Elements().Take(count).OrderByDescending(el => Convert.ToDouble(el.Element("score").Value, CultureInfo.InvariantCulture)).FirstOrDefault();

                // In this reply the location's y is the latitude and x the longitude.
                String score = parent.Element("score").Value;
                String lat = parent.Element("location").Element("y").Value, lng = parent.Element("location").Element("x").Value;

                // The score becomes a rating of 3, 2 or 1 at the 80 and 40 marks OSGeocoder uses on
                // its 0-1 score, 3 being the best as Geocode's good-enough test and Parsexml's keep
                // test read it.
                double sc = Convert.ToDouble(score, CultureInfo.InvariantCulture);
                // For example, a score of 85 gives 3, 40 gives 2 and 39.9 gives 1. Unlike
                // Parsexml, this overwrites the stored rating whatever it was.
                add.geocodeRating = sc >= 80 ? 3 : sc >= 40 ? 2 : 1;
                // The accuracy is the diagonal of the candidate's extent in kilometres, so a
                // street address rates finer than a whole town; without an extent it is unchanged.
                try
                {
                    XElement ext = parent.Element("extent");
                    // The extent's minimum corner and maximum corner are passed as the two points.
                    add.geocodeAccuracy = DistanceCalculator.distance(Convert.ToDouble(ext.Element("ymin").Value, CultureInfo.InvariantCulture), Convert.ToDouble(ext.Element("xmin").Value, CultureInfo.InvariantCulture), Convert.ToDouble(ext.Element("ymax").Value, CultureInfo.InvariantCulture), Convert.ToDouble(ext.Element("xmax").Value, CultureInfo.InvariantCulture), 'K');
                }
                catch { }
                add.ConfiedenceCell.Value = score;
                try
                {
                    add.MatchTypeCell.Value = parent.Element("attributes").Element("Addr_type").Value;
                }
                catch { }
                try
                {
                    // The address element of the candidate is written as the formatted address.
                    add.FormattedAddresscell.Value = parent.Element("address").Value;
                }
                catch { }
                add.CalculationMethodCell.Value = sURL;
                add.lat = lat;
                add.lng = lng;
                add.latcell.Value = add.lat;
                add.lngcell.Value = add.lng;
            }
            catch (Exception ex)
            { }
            return add;
        }
        /// <summary>
        /// Called once per processed row. _CurrentCount is incremented before the bar is set, so if
        /// it goes past the bar's Maximum the assignment throws, the catch swallows it and the
        /// label is not updated. Reaching exactly Maximum shows the completion message and closes
        /// the form.
        /// </summary>
        public void UpdateBar()
        {
            try
            {
                // This counts one finished row. With _CurrentCount 3 of NoOfAddress 10, the label
                // shows "3/10".
                _CurrentCount++;
                this.progressBar1.Value = _CurrentCount;
                label3.Text = _CurrentCount.ToString() + "/" + NoOfAddress.ToString();
                if (this.progressBar1.Value == this.progressBar1.Maximum)
                {
                    MessageBox.Show("Completed GeoCoding process! Kindly check results in excel file.", "EvrovoGeocode", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.Close();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Appended after the Address parameter in every request. For a thread culture of en-US it
        /// gives "&amp;culture=en-US".
        /// </summary>
        private String getCulture()
        {
            return "&culture=" + Thread.CurrentThread.CurrentCulture.Name;
        }
    }

}
