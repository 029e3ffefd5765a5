/*
 * Static helpers for an Excel add-in: settings stored as XML or JSON, text encrypted with one
 * fixed AES key and IV, tracing, worksheet lookups, and number, date and string conversions
 * between cells and script code. The licence flow runs in order: GetVersion maps a product key to
 * an edition, Activated stores it in Globals.ThisAddIn.CurrentVersion and the saved settings, and
 * IsActionAllowedForVersion later reads that edition to cap row counts. GetChecksum and
 * GetEvrovoChecksum hash table data with SHA-512 and pass the hex through SharedEncrypt. The
 * worksheet helpers all go through Application.ActiveWorkbook, so a workbook must be open. Every
 * method is marked NoInlining, which keeps each one as its own stack frame; Log relies on that to
 * report its caller's name.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using PeldaRix;

namespace Evrovo.Utility
{
    public static class Utility
    {
        /// <summary>
        /// SharedEncrypt and SharedDecrypt pass this IV and the key below to CipherUtility for
        /// every call, so text encrypted by one can only be read back by the other while both
        /// constants stay unchanged.
        /// </summary>
        private const string AesIVString = "<AES_IV>";
        private const string AesKeyString = "<AES_KEY>";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SharedDecrypt(string value)
        {
            // The value must not be null, because ToString is called on it before decryption.
            return CipherUtility.Decrypt<AesManaged>(value.ToString(), AesIVString, AesKeyString);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SharedEncrypt(string value)
        {
            return CipherUtility.Encrypt<AesManaged>(value, AesIVString, AesKeyString);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetIntValue(object value)
        {
            // Both a failed parse and a null value give 0, so callers cannot tell a stored 0 from
            // missing or bad input.
            int integer;
            // The value is turned into text first and then parsed as a whole number, so a double
            // 12.0 becomes "12" and gives 12, while 12.5 becomes "12.5", fails to parse and gives
            // 0; text that overflows Int32 also gives 0.
            if (value != null && Int32.TryParse(Convert.ToString(value), out integer))
            {
                return integer;
            } else
            {
                return 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(string text)
        {
            // Frame 0 is Log itself, so frame 1 is the method that called Log; NoInlining on Log
            // keeps that frame from being merged into the caller.
            var method = new StackFrame(1).GetMethod();
            // The time uses a 12-hour clock with no AM/PM marker, followed by six
            // fractional-second digits, so entries in one session sort by their order of writing
            // but not across noon.
            Trace.WriteLine("[" + DateTime.Now.ToString("h:mm:ss ffffff") + "] " + method.Name + ": " + text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object LoadFromXml(string filename, Type type)
        {
            try
            {
                // A missing file is not an error: control falls through to the default instance
                // below.
                if (File.Exists(filename))
                {
                    var xmlSerializerWithProxy = new XmlSerializer(type);
                    using (var tr = new StreamReader(filename))
                    using (var xr = XmlReader.Create(tr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        var deserializedResult = xmlSerializerWithProxy.Deserialize(xr);
                        return deserializedResult;
                    }
                }
            }
            catch
            {
            }

            // Reached when the file is missing or when reading or deserializing throws for any
            // reason, which the empty catch swallows; the type must have a public parameterless
            // constructor or this line itself throws.
            return Activator.CreateInstance(type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveAsXml(object obj, string filename)
        {
            // The serializer is built for the object's runtime type, so LoadFromXml must be given
            // that same type to read the file back.
            var serializer = new XmlSerializer(obj.GetType());
            // StreamWriter truncates an existing file; if serialization throws, the exception
            // reaches the caller and the file may be left partly written.
            using (var overwriteWriter = new StreamWriter(filename))
            {
                serializer.Serialize(overwriteWriter, obj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T LoadFromJson<T>(string json)
        {
            // The instance is built only to learn T's runtime type for the serializer, so T must
            // have a parameterless constructor; ReadObject then replaces it.
            T t = System.Activator.CreateInstance<T>();
            // The string is encoded as UTF-16 bytes, without a byte-order mark, before the JSON
            // serializer reads it.
            var memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(json));
            var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(t.GetType());
            t = (T)serializer.ReadObject(memoryStream);
            memoryStream.Close();
            return t;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetMinMaxLatLngs(EvrovoDataTables dataTables, out double minLat, out double maxLat, out double minLng, out double maxLng)
        {
            // Each bound starts at the opposite extreme, so the first valid point sets all four;
            // if no enabled table has a visible point with valid coordinates, minLat stays 90
            // above maxLat -90, which callers can check for.
            minLat = 90.0;
            maxLat = -90.0;
            minLng = 180.0;
            maxLng = -180.0;
            foreach (EvrovoDataTable mdt in dataTables)
            {
                if (mdt.enabled)
                {
                    foreach (EvrovoDataItem mdi in mdt.DataItems)
                    {
                        if (mdi.Visible)
                        {
                            // Points at 0,0 or out of range are skipped, so they never widen the
                            // box.
                            if (mdi.IsValidCoordinates())
                            {
                                if (mdi.Latitude < minLat) {
                                    minLat = mdi.Latitude;
                                }
                                if (mdi.Latitude > maxLat)
                                {
                                    maxLat = mdi.Latitude;
                                }
                                if (mdi.Longitude < minLng)
                                {
                                    minLng = mdi.Longitude;
                                }
                                if (mdi.Longitude > maxLng)
                                {
                                    maxLng = mdi.Longitude;
                                }
                            }
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetExecutingAssemblyLocation()
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            // CodeBase is a file URI, so it is parsed and LocalPath gives an ordinary path from
            // which the directory is taken.
            var uri = new Uri(executingAssembly.CodeBase);
            // The trailing backslash lets callers append a file name directly.
            return Path.GetDirectoryName(uri.LocalPath) + "\\";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetOSSerial()
        {
            string serial = "";
            string wmiSerial = string.Empty;
            string biosSerial = string.Empty;

            try
            {
                // The same BIOS key is read through both the 64-bit and 32-bit registry views.
                RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                RegistryKey localKey3 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                RegistryKey subKey = localKey.OpenSubKey(@"HARDWARE\DESCRIPTION\System\BIOS", RegistryKeyPermissionCheck.ReadSubTree);
                RegistryKey subKey3 = localKey3.OpenSubKey(@"HARDWARE\DESCRIPTION\System\BIOS", RegistryKeyPermissionCheck.ReadSubTree);
                // "FamilyNull" is the default returned when the value is absent, and it is tested
                // for below.
                object obj5 = subKey.GetValue("SystemFamily", "FamilyNull");
                object obj6 = subKey3.GetValue("SystemFamily", "FamilyNull");

                subKey.Close();
                subKey3.Close();
                localKey.Close();
                localKey3.Close();
                subKey.Dispose();
                subKey3.Dispose();
                localKey.Dispose();
                localKey3.Dispose();

                subKey = null;
                subKey3 = null;
                localKey = null;
                localKey3 = null;

                if (obj5 != null && obj5.ToString() != "FamilyNull")
                {
                    serial = obj5.ToString();
                }

                // When both views hold SystemFamily, the 32-bit view's value wins because it is
                // assigned second; the result is the SystemFamily text, not a serial number.
                if (obj6 != null && obj6.ToString() != "FamilyNull")
                {
                    serial = obj6.ToString();
                }
            }
            catch (Exception)
            {

            }
            // Any exception, such as a missing key making OpenSubKey return null, leaves the
            // result at "".
            return serial;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ThisAddIn.EvrovoVersion GetVersion(string productKey)
        {
            // A missing key and any key that matches none of the cases below both give Viewer.
            if (productKey == null)
            {
                return ThisAddIn.EvrovoVersion.Viewer;
            }

            if (productKey.Length > 28)
            {
                // The edition comes from the sum of the character codes at positions 12 and 13;
                // only the three sums tested below pick an edition, and any other sum falls
                // through to Viewer.
                int customerType = checked(productKey[12] + productKey[13]);
                if (customerType == 160)
                {
                    return ThisAddIn.EvrovoVersion.Pro;
                }
                if (customerType == 148)
                {
                    return ThisAddIn.EvrovoVersion.Developer;
                }
                if (customerType == 150)
                {
                    return ThisAddIn.EvrovoVersion.Lite;
                }
            }
            else
            {
                // Keys of 28 characters or fewer are compared whole against two fixed keys.
                if (productKey == "<FREE_PRODUCT_KEY>")
                {
                    return ThisAddIn.EvrovoVersion.Free;
                }
                if (productKey == "<FREE_FOREVER_PRODUCT_KEY>")
                {
                    return ThisAddIn.EvrovoVersion.FreeForever;
                }
            }
            return ThisAddIn.EvrovoVersion.Viewer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Activated(string productKey)
        {
            // The edition is stored on the add-in first, since the button and message logic below
            // and IsActionAllowedForVersion both read CurrentVersion.
            Globals.ThisAddIn.CurrentVersion = GetVersion(productKey);
            if (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Pro)
            {
                // The purchase button is hidden only for Pro and Developer; Lite and the other
                // editions keep it visible.
                Globals.Ribbons.EvrovoRibbon.btnGetPro.Visible = false;
            }
            else if (Globals.ThisAddIn.CurrentVersion != ThisAddIn.EvrovoVersion.Lite)
            {
                if (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Developer)
                {
                    Globals.Ribbons.EvrovoRibbon.btnGetPro.Visible = false;
                }
            }
            // The thank-you message is shown for every edition, with an extra sentence only for
            // Viewer and Lite.
            string text = "Thank you for registering your copy of the Evrovo Excel AddIn.";
            if (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Viewer)
            {
                text += " For the features and capabilities of Evrovo Viewer, there is no cost.";
            }
            else if (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite)
            {
                text += " You can add up to 300 points of data to your worksheet and save/open Mapping Applications.";
            }
            MessageBox.Show(text, "Evrovo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // The key is stored and the registration window suppressed, and Save persists both, so
            // the edition can be worked out again from the stored key.
            EvrovoSettings.Default.SuppressRegistrationWindow = true;
            EvrovoSettings.Default.ProductKey = productKey;
            EvrovoSettings.Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ConnectionToEvrovoExists()
        {
            try
            {
                // The server is reached the way the web requests go: through the proxy, if one is set.
                Uri server = System.Net.WebRequest.DefaultWebProxy.GetProxy(new Uri("http://www.maps-vendor.example/"));
                // GetProxy gives the proxy's URI, or the destination itself when no proxy applies,
                // so this opens a plain TCP connection to whichever host the requests would reach,
                // then closes it at once.
                var tcpClient = new TcpClient(server.Host, server.Port);
                tcpClient.Close();
                return true;
            }
            catch (Exception)
            {
                // Any failure, whether name resolution, a refused connection or a proxy error,
                // counts as no connection.
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidOfflineProductKey(string productKey)
        {   
            // The key must be longer than 28 characters and its characters at positions 24 to 28
            // must each equal a fixed earlier character; a null key throws rather than returning
            // false.
            if (productKey.Length > 28 && productKey[24] == productKey[8] && productKey[25] == productKey[3] && productKey[26] == productKey[14] && productKey[27] == productKey[12] && productKey[28] == productKey[19])
            {
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsActionAllowedForVersion(int existingRowCount, int selectedRowCount = 0)
        {
            // Only Lite, Viewer and FreeForever are capped; every other edition, Free included,
            // always gets true.
            if (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite || Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Viewer || Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.FreeForever)
            {
                int totalRowCount = existingRowCount + selectedRowCount;
                // Lite allows 300 rows and the other two capped editions 100; for example, Viewer
                // with 80 existing and 30 selected rows totals 110, which exceeds 100, so the
                // message is shown and false is returned.
                int licensedRowCount = (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite) ? 300 : 100;
                if (totalRowCount > licensedRowCount)
                {
                    string text = "";
                    object obj;
                    object[] array;
                    // The message first states the selected and existing counts that exist, then
                    // adds the licensed limit for the current edition.
                    if (selectedRowCount > 0)
                    {
                        text = "You have selected " + Convert.ToString(selectedRowCount) + " rows.";
                        if (existingRowCount > 0)
                        {
                            obj = text;
                            array = new object[] {
                    obj,
                    " There are already ",
                    existingRowCount,
                    " rows of data in the Worksheet."
                };
                            text = string.Concat(array); }
                    }
                    else
                    {
                        text = string.Concat("There are already ", existingRowCount, " rows of data on the worksheet.");
                    }
                    string messageBoxText = text;
                    string[] array2 = new string[6];
                    array2[0] = messageBoxText; 
                    array2[1] = " Your ";
                    array2[2] = Globals.ThisAddIn.prodVersionName();
                    array2[3] = " version is licensed to use ";
                    array2[4] = licensedRowCount.ToString();
                    array2[5] = " rows of data. Click the Purchase Upgrade button in the Registration tab of the Evrovo tool pane and create a new trial key to get up to 50,000 rows of data in the Full Version.  Visit Evrovo for more information.";
                    text = string.Concat(array2);

                    // Answering Yes opens the purchase page in the default browser; either answer
                    // still returns false, so the action is blocked.
                    if (MessageBox.Show(text, "Evrovo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process.Start("https://www.maps-vendor.example/get/");
                    }
                    return false;
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetChecksum(EvrovoDataTable mdt)
        {
            Worksheet xlWorksheet = null;
            // Excel collections are 1-based, and the sheet name is matched without regard to case.
            for (int i = 1; i <= checked((int)Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Count); i++)
            {
                if (string.Compare(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[i].Name.ToUpper(), mdt.sheet.ToUpper()) == 0)
                {
                    xlWorksheet = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[i];
                    break;
                }
            }
            if (xlWorksheet == null)
            {
                // Null means the table's sheet is not in the active workbook.
                return null;
            }
            
            var stringBuilder = new StringBuilder();
            // The last row is taken from the end of dataRange: for "A1:D250" the text after the
            // last colon is "D250" and its digits give 250; a range with no colon is read from its
            // start, and one with no digits makes Convert.ToInt32 throw.
            var b = Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(mdt.dataRange.Substring(mdt.dataRange.LastIndexOf(":") + 1), @"\d+").Value);
            for (int j = 1; j <= b; j++)
            {
                // latFieldId is 0-based, so one is added to get the Excel column, and rows run
                // from 1, so any heading row is hashed as well; empty cells add nothing.
                if (xlWorksheet.Cells[j, mdt.latFieldId + 1].Value2 != null) 
                {
                    stringBuilder.Append(xlWorksheet.Cells[j, mdt.latFieldId + 1].Value2.ToString());
                }
            }

            // The SHA-512 hash of the joined text, as UTF-16 bytes, becomes 128 uppercase hex
            // characters once BitConverter's dashes are removed, and that string is then
            // encrypted.
            return SharedEncrypt(BitConverter.ToString(new SHA512Managed().ComputeHash(Encoding.Unicode.GetBytes(stringBuilder.ToString()))).Replace("-", string.Empty));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEvrovoChecksum()
        { var stringBuilder = new StringBuilder();
            // A new EvrovoDataTables is enumerated, so the hash covers whatever that collection
            // holds at construction.
            var dataTables = new EvrovoDataTables();
            foreach (EvrovoDataTable evrovoDataTable in dataTables)
            {
                // Fields are appended with no separators in a fixed order, so reordering, adding
                // or removing a field changes every checksum this method produces.
                stringBuilder.Append(evrovoDataTable.enabled);
                stringBuilder.Append(evrovoDataTable.name);
                stringBuilder.Append(evrovoDataTable.dataRange);
                stringBuilder.Append(evrovoDataTable.sheet);
                stringBuilder.Append(evrovoDataTable.workbook);
                stringBuilder.Append(evrovoDataTable.firstRowHeadings);
                stringBuilder.Append(evrovoDataTable.hasLatLngs);
                stringBuilder.Append(evrovoDataTable.latFieldId);
                stringBuilder.Append(evrovoDataTable.lngFieldId);
                stringBuilder.Append(evrovoDataTable.NumericFieldId);
                stringBuilder.Append(evrovoDataTable.LabelFieldId);
                stringBuilder.Append(evrovoDataTable.PinIcon);
                stringBuilder.Append(evrovoDataTable.datatype);
                stringBuilder.Append(evrovoDataTable.Checksum);
            }
            return SharedEncrypt(BitConverter.ToString(new SHA512Managed().ComputeHash(Encoding.Unicode.GetBytes(stringBuilder.ToString()))).Replace("-", string.Empty));
        }

        /// <summary>
        /// A cell's text for a label or an id: trimmed, and "" for an empty cell.
        /// </summary>
        public static string FormatCellString(string value)
        {
            return value == null ? "" : value.Trim();
        }

        /// <summary>
        /// Value2 holds a date as its serial number, so a cell whose number format is a date
        /// format is turned back into the date before it is formatted.
        /// </summary>
        public static string FormatDateCellString(object value2, string numberFormatLocal)
        {
            // A value counts as a date only when it is a double and its local format contains 'd'
            // or 'y' in either case; a time-only format such as "h:mm" therefore stays a number.
            if (value2 is double && numberFormatLocal != null && numberFormatLocal.ToLower().IndexOfAny(new[] { 'd', 'y' }) >= 0)
            {
                return GetHtmlFromExcelNumberFormat(DateTime.FromOADate((double)value2), numberFormatLocal);
            }
            return value2 == null ? "" : Convert.ToString(value2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHtmlFromExcelNumberFormat(object value, string format)
        {
            try
            {
                if (value == null)
                {
                    return "";
                }

                if (value.GetType() == typeof(DateTime))
                {
                    // Excel date codes are rewritten into .NET custom format codes: "d/m/yyyy"
                    // becomes "dd/m/yyyy" after the first replace, then "dd/MM/yyyy" after
                    // lower-case m turns into the .NET month code MM.
                    format = format.Replace("d", "dd").Replace("dddddd", "ddd").Replace("mmmmmmm", "mmmm").Replace("m", "MM").Replace("[$-1009]", "");
                    return ((DateTime)value).ToString(format);
                }

                if (value.GetType() == typeof(decimal) || value.GetType() == typeof(double))
                {
                    string zeroFormat = "";
                    var positiveFormat = zeroFormat;
                    var otherColor = "#000000";
                    var positiveColor = otherColor;
                    var zeroColor = otherColor;
                    var negativeColor = otherColor;

                    // Excel number formats hold up to three sections split by ';': positive,
                    // negative and zero; the variable format is cleared and reused below to hold
                    // the negative section.
                    var array = format.Split(new[] { ';' });
                    format = "";
                    for (var i = 0; i <= array.GetUpperBound(0); i++)
                    {
                        var pos = array[i].IndexOf("\\");
                        if (pos > -1)
                        {
                            // A backslash and the one character after it are removed, and only the
                            // first backslash in each section is handled.
                            array[i] = array[i].Substring(0, pos) + array[i].Substring(pos + 2, array[i].Length - (pos + 2));
                        }

                        pos = array[i].IndexOf("[");
                        if (pos > -1)
                        {
                            var closeBracket = array[i].IndexOf("]", pos);
                            // The first bracketed tag in a section is taken as a colour name and
                            // removed from the format; its font tag keeps "#000000" as a
                            // placeholder that the formatted number later replaces.
                            var colorName = array[i].Substring(pos + 1, (closeBracket) - (pos + 1));

                            array[i] = array[i].Substring(0, pos) + array[i].Substring(closeBracket + 1);
                            if (i == 0)
                            {
                                positiveColor = "<font color='" + colorName + "'>#000000</font>";
                            }
                            else if (i == 1)
                            {
                                negativeColor = "<font color='" + colorName + "'>#000000</font>";
                            }
                            else if (i == 2)
                            {
                                zeroColor = "<font color='" + colorName + "'>#000000</font>";
                            }
                            else
                            {
                                otherColor = "<font color='" + colorName + "'>#000000</font>";
                            }
                        }

                        if (i == 0)
                        {
                            positiveFormat = array[i];
                            // With exactly two sections the positive section also serves for zero.
                            if (array.GetUpperBound(0) == 1)
                            {
                                zeroFormat = positiveFormat;
                            }
                        }
                        else if (i == 1)
                        {
                            format = array[i];
                        }
                        else if (i == 2)
                        {
                            zeroFormat = array[i];
                        }
                    }

                    // A positive value, or zero when there are fewer than three sections, uses the
                    // positive section; for example "#,##0.00;[Red]-#,##0.00" with -5 takes the
                    // next branch and gives "<font color='Red'>-5.00</font>".
                    if (Convert.ToDecimal(value) > 0 || (Convert.ToDecimal(value) == 0 && array.GetUpperBound(0) < 2))
                    {
                        return positiveColor.Replace("#000000", Convert.ToDecimal(value).ToString(positiveFormat));
                    }
                    else if (array.GetUpperBound(0) > 0 && Convert.ToDecimal(value) < 0)
                    {
                        // The negative section is applied to the absolute value, because an Excel
                        // negative section already carries its own minus sign or parentheses.
                        return negativeColor.Replace("#000000", (Convert.ToDecimal(value) * -1).ToString(format));
                    }
                    else if (Convert.ToDecimal(value) == 0)
                    { 
                        return zeroColor.Replace("#000000", Convert.ToDecimal(value).ToString(zeroFormat));
                    }
                    else
                    {
                        // Reached only by a negative value under a one-section format; the default
                        // otherColor is just the placeholder, so the value's plain text is
                        // returned.
                        return otherColor.Replace("#000000", value.ToString());
                    }
                }

                return value.ToString();

            }
            catch
            {
                // Any failure, such as a bad format string or a bracket with no closing ']', gives
                // the value's plain text instead of an error.
                return (value != null) ? value.ToString() : "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHyperlink(string uri)
        {
            if (Uri.IsWellFormedUriString(uri, UriKind.Absolute))
            {
                return uri;
            }
            else
            {
                uri = "https://" + uri;
                if (Uri.IsWellFormedUriString(uri, UriKind.Absolute))
                {
                    return uri;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDocumentProperty(string propertyName, string value)
        {
            DocumentProperties ctp = Globals.ThisAddIn.Application.ActiveWorkbook.CustomDocumentProperties;
            // The property is updated when it already exists, because adding a duplicate name to
            // CustomDocumentProperties fails.
            if (GetDocumentProperty(propertyName) != null)
            {
                ctp[propertyName].Value = value;
            }
            else
            {
                // It is added as a string that is not linked to cell content.
                ctp.Add(propertyName, false, MsoDocProperties.msoPropertyTypeString, value, System.Reflection.Missing.Value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDocumentProperty(string propertyName)
        {
            DocumentProperties activeDocumentProperties = Globals.ThisAddIn.Application.ActiveWorkbook.CustomDocumentProperties;
            foreach (DocumentProperty documentProperty in activeDocumentProperties)
            {
                // The name must match exactly, including case, and the first match wins.
                if (documentProperty.Name == propertyName)
                {
                    return documentProperty.Value.ToString();
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetLastColumnUsed(Microsoft.Office.Interop.Excel.Worksheet worksheet)
        {
            // The search for any cell with content starts at A1 and goes backwards, so it wraps to
            // the end of the sheet and the first hit is the rightmost used column; formulas count
            // even if they show an empty result.
            var xlRange = worksheet.Cells.Find("*", worksheet.Cells[1, 1],
                Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas,
                Microsoft.Office.Interop.Excel.XlLookAt.xlPart,
                Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns,
                Microsoft.Office.Interop.Excel.XlSearchDirection.xlPrevious,
                false, Type.Missing, Type.Missing);

            // An empty sheet makes Find return null, which is reported as 0, the same as a missing
            // sheet in the overload below.
            return xlRange == null ? 0 : xlRange.Column;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetLastColumnUsed(string worksheetName)
        {
            var worksheet = GetWorksheet(worksheetName);
            if (worksheet != null)
            {
                return GetLastColumnUsed(worksheet);
            }
            
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetLastRowUsed(Microsoft.Office.Interop.Excel.Worksheet worksheet)
        {
            // The same backwards search, but by rows, so the first hit is the bottom-most used
            // row.
            var xlRange = worksheet.Cells.Find("*", worksheet.Cells[1, 1],
                Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas,
                Microsoft.Office.Interop.Excel.XlLookAt.xlPart,
                Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows,
                Microsoft.Office.Interop.Excel.XlSearchDirection.xlPrevious,
                false, Type.Missing, Type.Missing);

            return xlRange == null ? 0 : xlRange.Row;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetLastRowUsed(string worksheetName)
        {
            var worksheet = GetWorksheet(worksheetName);
            if (worksheet != null)
            {
                return GetLastRowUsed(worksheet);
            }

            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Microsoft.Office.Interop.Excel.Worksheet GetWorksheet(string name)
        {
            // Names are compared in upper case, so the match ignores case; a null name throws
            // here.
            name = name.ToUpper();
            foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
            {
                if (worksheet.Name.ToUpper() == name)
                {
                    return worksheet;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidCoordinates(double latitude, double longitude)
        {
            // Ranges include their bounds, and the exact point 0,0 is rejected as unset: 0,10 is
            // valid, 0,0 and 91,0 are not.
            if ((latitude != 0.0 || longitude != 0.0) && latitude >= -90 && latitude <= 90 && longitude >= -180 && longitude <= 180)
            {
                return true;
            } else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertToJS(string str)
        {
            // Group separators are stripped before the decimal separator is changed, so in a
            // culture using "." for grouping and "," for decimals "1.234,5" becomes "1234,5" and
            // then "1234.5"; in the other order the new "." would be stripped too.
            str = str.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, "");
            str = str.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertFromJS(string str)
        {
            // Only the decimal separator is converted back; grouping is not restored.
            str = str.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSafeJSString(string strString)
        {
            if (strString == null)
            {
                return "";
            }
            // "\r\n" is listed first, so a Windows line break becomes one <br> rather than two.
            return  System.Text.RegularExpressions.Regex.Replace(strString, "\\r\\n|\\r|\\n", "<br>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetExcelColumnName(int columnNumber)
        {
            string columnName = "";

            // Columns are bijective base 26 with no zero digit, so one is taken off before each
            // digit: 28 gives 'B' with 1 left, then 'A', so 28 becomes "AB"; 0 or a negative
            // number gives "".
            while (columnNumber-- > 0)
            {
                columnName = ((char)('A' + columnNumber % 26)) + columnName;
                columnNumber /= 26;
            }

            return columnName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetExcelColumnNumber(string name)
        {
            int number = 0;
            int pow = 1;
            for (int i = name.Length - 1; i >= 0; i--)
            {
                // Letters must be upper case A to Z: "AB" gives 2 × 1 + 1 × 26 = 28, the inverse
                // of GetExcelColumnName, while lower-case letters give wrong numbers.
                number += (name[i] - 'A' + 1) * pow;
                pow *= 26;
            }
            return number;
        }

    }
}
