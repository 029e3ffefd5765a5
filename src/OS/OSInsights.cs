using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Evrovo.Utility;
using System.Xml.Serialization;

namespace OS
{
    /// <summary>
    /// A form displaying OS Insights.
    /// </summary>
    public partial class OSInsights : Form
    {
        string uprn;
        OSConfig osInsightsConfiguration;
        OSSettings settings;
        /// <summary>
        /// Index i holds the browser for tab i: index 0 is the designer tab, and index i+1 the tab
        /// for InsightApiItems[i].
        /// </summary>
        List<WebBrowser> browsers = new List<WebBrowser>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="uprn">The UPRN of the site to display.</param>
        public OSInsights(string uprn)
        {
            InitializeComponent();
            this.uprn = uprn;
        }

        /// <summary>
        /// Executed when the form is loaded.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Data pertaining to the event.</param>
        private void OSInsights_Load(object sender, EventArgs e)
        {
            settings = OSSettings.Load();
            string windowSize = settings.InsightWindowSize;
            string[] windowSizes = windowSize.Split(',');
            // An upper bound above 2 means at least four values, so the indexes 0 to 3 below
            // exist.
            if (windowSizes.GetUpperBound(0) > 2)
            {
                int left = Convert.ToInt32(windowSizes[0]);
                int top = Convert.ToInt32(windowSizes[1]);
                int width = Convert.ToInt32(windowSizes[2]);
                int height = Convert.ToInt32(windowSizes[3]);

                // Each stored value is applied only if it is in range, so a window saved on a
                // larger or removed screen still opens visible. Left and top must leave at least
                // 100 pixels of the working area; width and height must be at least 200, the
                // form's minimum size.
                if (left >= 0)
                {
                    if (left < Screen.FromControl(this).WorkingArea.Width - 100)
                    {
                        this.Left = left;
                    }
                }
                if (top >= 0)
                {
                    if (top < Screen.FromControl(this).WorkingArea.Height - 100)
                    {
                        this.Top = top;
                    }
                }
                if (width >= 200)
                {
                    if (width < Screen.FromControl(this).WorkingArea.Width)
                    {
                        this.Width = width;
                    }
                }
                if (height >= 200)
                {
                    if (height < Screen.FromControl(this).WorkingArea.Height)
                    {
                        this.Height = height;
                    }
                }
            }

            osInsightsConfiguration = OSConfig.Load();

            // Added first so the list order matches tab order.
            browsers.Add(webBrowser1);
            foreach(var insightApiItem in osInsightsConfiguration.InsightApiItems) {
                tabControl1.TabPages.Add(insightApiItem.Description);
                var tmpBrowser = new WebBrowser()
                {
                    Dock = DockStyle.Fill
                };
                tabControl1.TabPages[tabControl1.TabPages.Count - 1].Controls.Add(tmpBrowser);
                browsers.Add(tmpBrowser);

            }

            // Handlers are attached only after the tabs exist, so a tab change during setup does
            // not look up a browser that is not yet in the list.
            Shown += new EventHandler(OSInsights_Shown);
            FormClosed += new FormClosedEventHandler(SaveWindowSize);
            tabControl1.SelectedIndexChanged += new EventHandler(checkTab_Selected);
        }

        /// <summary>
        /// Saves the form size before closing.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Data pertaining to the event.</param>
        private void SaveWindowSize(object sender, FormClosedEventArgs e)
        {
            settings.InsightWindowSize = Left + "," + Top + "," + Width + "," + Height;
            settings.Save();
        }

        /// <summary>
        /// Gets the Insights for the selected tab if they have not been loaded yet.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Data pertaining to the event.</param>
        private void checkTab_Selected(object sender, EventArgs e)
        {
            // An empty DocumentText marks a tab not fetched yet, so each tab is requested at most
            // once unless its fetch left it empty.
            if (browsers[tabControl1.SelectedIndex].DocumentText == "")
            {
                GetInsight(tabControl1.SelectedIndex);
            }
        }

        /// <summary>
        /// Gets the Insights for the first tab after form is shown.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Data pertaining to the event.</param>
        private void OSInsights_Shown(object sender, EventArgs e)
        {
            // Lets the form paint before the blocking download for the first tab starts.
            Application.DoEvents();
            GetInsight(0);
        }

        /// <summary>
        /// Gets the Insights for a tab.
        /// </summary>
        /// <param name="tabIndex">The index of the tab to fill.</param>
        private void GetInsight(int tabIndex)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Settings are reloaded on every fetch, so keys and URLs changed elsewhere take
                // effect without reopening the form.
                OSSettings userSettings = OSSettings.Load();
                string request;
                if (tabIndex != 0)
                {
                    // Tab 0 is the designer tab with no configured item, so configured tabs are
                    // offset by one.
                    var insightApiItem = osInsightsConfiguration.InsightApiItems[tabIndex - 1];
                    string requestType = insightApiItem.RequestType;
                    string requestData = insightApiItem.RequestData;
                    // An item's own URL takes precedence over the user's Insight URL; missing
                    // request type or data become empty strings.
                    request = (insightApiItem.Url != null ? insightApiItem.Url : userSettings.InsightUrl) + uprn + "?" + "requestType=" + (requestType ?? "") + "&productKey=" + userSettings.InsightAPIKey + "&_body=" + (requestData ?? "");
                }
                else
                {
                    request = userSettings.PlacesUrl + "uprns/" + uprn + "?key=" + userSettings.PlacesAPIKey;
                }

                string body;
                using (WebClient wc = new WebClient())
                {
                    body = wc.DownloadString(request);
                }
                // Keeps the response from its first div to its closing body tag and wraps it in a
                // doctype and html element. If either marker is missing, IndexOf or LastIndexOf
                // returns -1 and Substring throws, which the general catch reports.
                int openingTag = body.IndexOf("<div ");
                body = body.Substring(openingTag);
                int endingTag = body.LastIndexOf("</body>");
                body = body.Substring(0, endingTag + "</body>".Length);
                body = "<!DOCTYPE html><html>" + body + "</html>";

                // Each tab writes to its own file, so a tab still loading keeps its page; its
                // browser is pointed at it right after the write.
                File.WriteAllText(Utility.GetExecutingAssemblyLocation() + "OSInsight" + tabIndex + ".htm", body);

                browsers[tabIndex].Navigate("file:///" + Utility.GetExecutingAssemblyLocation() + "OSInsight" + tabIndex + ".htm");

                Cursor = Cursors.Default;
            }
            catch (WebException ex)
            {
                Cursor = Cursors.Default;
                // Matched on message text, so a different wording gets the generic error dialog.
                if (ex.Message.Contains("The remote server returned an error: (429) Too Many Requests."))
                {
                    browsers[tabIndex].DocumentText = @"<html>
                    <head>
                    <style>
                    h1 {
                        font-size:100%;
                        color:red;
                        font-weight: strong;
                        font-family: Arial, Myriad, Helvetica, Helmet, sans-serif;
                    }
                    </style>
                    </head>
                    <body>
                        <h1>You have exceeded your Insights usage limit for today.</h1>
                    </body></html>";
                }
                else
                {
                    string errorMessage = "";
                    string responseContent = ex.Response != null ? new StreamReader(ex.Response.GetResponseStream()).ReadToEnd() : "";
                    string contentType = ex.Response != null && ex.Response.ContentType != null ? ex.Response.ContentType : "";
                    // The error text is pulled from the response body according to its content
                    // type; for any other type, or a body of another shape, the message is left
                    // empty.
                    try
                    {
                        if (contentType.StartsWith("application/xml"))
                        {
                            // Should be format of easyrequest. (Location Hub APIs)
                            if (responseContent.Contains("faultstring"))
                            {
                                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ErrorResponse));
                                var items = (ErrorResponse)xmlSerializer.Deserialize(new StringReader(responseContent));
                                errorMessage = items?.error?.message ?? "";
                            }
                            else
                            {
                                XmlSerializer xmlSerializer = new XmlSerializer(typeof(AddressAPI));
                                var items = (AddressAPI)xmlSerializer.Deserialize(new StringReader(responseContent));
                                errorMessage = items?.error?.message ?? "";
                            }
                        }
                        else if (contentType.StartsWith("application/json"))
                        {
                            var items = Utility.LoadFromJson<AddressAPI>(responseContent);
                            errorMessage = items?.fault?.faultstring ?? "";
                        }
                    }
                    catch (Exception)
                    {
                    }
                    new UnexpectedError("OS Insights returned an unexpected error: " + errorMessage, ex).ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                new UnexpectedError("Unexpected error occurred: ", ex).ShowDialog();
            }
        }
    }

}
