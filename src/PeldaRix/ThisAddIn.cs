/*
 * Connects the add-in to Excel. At startup it reads the edition from the stored product key, picks
 * map and geocode providers, and subscribes to the workbook open, activate, deactivate and save
 * events and to sheet recalculation. Each workbook gets a WorkbookData entry in WorkbooksList the
 * first time it is activated, holding its task pane, its map settings and a snapshot of the single
 * shared ribbon, and the per-workbook properties reach that entry through whichever workbook is
 * active. On window deactivation the ribbon state is copied into the entry and on reactivation it
 * is copied back, so the ribbon follows the workbook in front. Recalculation and edits inside a
 * table's named range reload the map only while the auto map toggle is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Excel.Extensions;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using System.Reflection;
using System.Resources;
using Evrovo;
using System.Net.NetworkInformation;
using System.Globalization;
using Microsoft.Win32;
using Microsoft.Office.Interop.Excel;
using System.Data.OleDb;
using System.Dynamic;

namespace PeldaRix
{
    using Windows = Microsoft.Office.Interop.Excel.Windows;
    using Application = Microsoft.Office.Interop.Excel.Application;
    using System.Runtime.CompilerServices;
    using System.Threading;

    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [global::System.Security.Permissions.PermissionSetAttribute(global::System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        /// <summary>
        /// The members carry explicit values. prodVersionName has no branch for FreeForever and
        /// ASPFree does not list it, so FreeForever takes their fallback paths.
        /// </summary>
        public enum EvrovoVersion
        {
            Free = 0,
            Lite = 1,
            Pro = 2,
            Developer=3,
            Viewer=4,
            FreeForever = 5,
        }
        /// <summary>
        /// Backing field for CurrentVersion. ThisAddIn_Startup sets it from the saved product key,
        /// and the save handler, prodVersionName and ASPFree read it.
        /// </summary>
        internal EvrovoVersion AppVersion;
        public EvrovoVersion CurrentVersion { get { return AppVersion; } set { AppVersion = value; } }

        /// <summary>
        /// True in the paid editions, whose exports carry no free-edition banner.
        /// </summary>
        public static bool ASPFree
        {
            get
            {
                EvrovoVersion v = Globals.ThisAddIn.CurrentVersion;
                // Only Lite, Pro and Developer give true; Free, Viewer and FreeForever give false.
                // It reads through Globals.ThisAddIn, which Initialize assigns, so it has a value
                // only after the add-in has initialised.
                return v == EvrovoVersion.Lite || v == EvrovoVersion.Pro || v == EvrovoVersion.Developer;
            }
        }

        /// <summary>
        /// The folder where exported files are written.
        /// </summary>
        public static string WorkingDirectory()
        {
            return global::Evrovo.Folders.Utility.GetApplicationDataFolder();
        }
        #region Constants

        //max geocodes      

        public const int GeocodeLimit = 3000;
        public const int GeocodeLimitLite = 300;
        public const int GeocodeLimitViewer = 100;


        //Max Rows
        public const int RowLimitLite = 300;
        public const int RowLimitViewer = 100;
       
        //others
        public const string AppTitle = "EVROVO";
        public const string BingMapsKeyExpired = "BingMapsKeyExpired";

        //used for activation error messages when user is unable to connect to the activation servers
        public const string FirewallMessage = "We could not connect to the EVROVO activation server.\r\n\r\nPlease check you are connected to the internet and that the connection is not being blocked by your firewall. If you are on a corporate network you might need your network administrator to allow access through the firewall.";       
        //used for activation error messages where the user was connected but a product key was invalid
        public const string ActivationFailedPart1 = "The product activation failed.\r\n\r\n";
        //the user had exceeded their free trial
        public const string ActivationFailedFree = "It's possible you have exceeded your free trials on this PC in which case you will need to purchase a product key. If you believe this message is in error, please contact EVROVO support for assistance.";
        //e.g. they specified the wrong key
        public const string ActivationFailedNonFree = "Are you sure you entered the product key correctly? If the problem persists please contact EVROVO support for assistance.";
        public const string UnknowActivationError = "An unknown error occurred during activation.\r\n\r\nPlease retry the activation and if the problem persists please contact EVROVO support for assistance.";

        public const string EvrovoWebsite = "https://www.evrovo.example/product/excel-addin/";
        #endregion
        /// <summary>
        /// Holds one WorkbookData per workbook that WorkbookActivate has seen. It is created at the
        /// top of ThisAddIn_Startup, so every handler that uses it depends on Startup having run
        /// first.
        /// </summary>
        private WorkbookDataList WorkbooksList;
        //used for pinning
        public MyMap map;
        public EvrovoMapProvider mapProvider;
        public EvrovoGeocodeProvider geocodeProvider;
        public IEvrovoMap evrovoMap;
        public IEvrovoGeocoder evrovoGeocoder;
        public LatitudeLongitude dropPinLocation;

        /// <summary>
        /// Created on first request by RequestComAddInAutomationService, after which the same
        /// instance is handed out every time.
        /// </summary>
        private API _API;
        public List<string> delegates;
       
        /// <summary>
        /// Maps the current edition to a display string. Any value without its own branch, which
        /// here means FreeForever, takes the final else and gets the same text as Pro.
        /// </summary>
        internal string prodVersionName()
        {
            if (AppVersion == EvrovoVersion.Free)
            {
                return "Excel Add-In Free - 101130097";
            }
            else if (AppVersion == EvrovoVersion.Lite)
            {
                return "Excel Add-In Lite - 101130098";
            }
            else if (AppVersion == EvrovoVersion.Pro)
            {
                return "Excel Add-In Pro - 101130099";
            }
            else if (AppVersion == EvrovoVersion.Developer)
            {
                return "Excel Add-In Developer - 145522140";
            }
            else if (AppVersion == EvrovoVersion.Viewer)
            {
                return "Excel Add-In Viewer - 136999674";
            }
            else
            {
                return "Excel Add-In Pro - 101130099";
            }
        }
        #region Task Pane
        /// <summary>
        /// Returns null when the active workbook has no entry yet, for example before its first
        /// WorkbookActivate. The setter has no such guard, so it needs an existing entry.
        /// </summary>
        public Evrovo TaskPaneControl1
        {
            get
            {
                if (WorkbooksList.Find(this.Application.ActiveWorkbook) == null)
                {
                    return null;
                }

                // Repeats the Find call instead of reusing the result of the null check, so both
                // lookups go against the workbook that is active at that moment.
                return WorkbooksList.Find(this.Application.ActiveWorkbook).TaskPaneControl1;
            }
            set
            {
                WorkbooksList.Find(this.Application.ActiveWorkbook).TaskPaneControl1 = value;
            }
        }
        /// <summary>
        /// Gives null rather than throwing when the active workbook has no entry.
        /// taskPaneValue_VisibleChanged and the TaskPane alias rely on this.
        /// </summary>
        public CustomTaskPane TaskPaneValue
        {
            get
            {

                if (WorkbooksList.Find(this.Application.ActiveWorkbook) != null)
                {//test if a taskpane is available on the active workbook    
                    return WorkbooksList.Find(this.Application.ActiveWorkbook).TaskPaneValue;
                }
                return null;

            }
            set
            {
                WorkbooksList.Find(this.Application.ActiveWorkbook).TaskPaneValue = value;
            }
        }
        /// <summary>
        /// This property and Clustering, Heatmap and Polygon read and write the active workbook's
        /// entry with no null check, so an entry must exist for that workbook.
        /// CreateTaskPaneForWorkbook sets several of them right after adding the entry.
        /// </summary>
        public string CurLatLng
        {
            get
            {
                return WorkbooksList.Find(this.Application.ActiveWorkbook).CurLatLng;
            }
            set
            {
                WorkbooksList.Find(this.Application.ActiveWorkbook).CurLatLng = value;
            }
        }
        public bool Clustering
        {
            get
            {
                return WorkbooksList.Find(this.Application.ActiveWorkbook).Clustering;
            }
            set
            {
                WorkbooksList.Find(this.Application.ActiveWorkbook).Clustering = value;
            }
        }
        public bool Heatmap
        {
            get
            {
                return WorkbooksList.Find(this.Application.ActiveWorkbook).Heatmap;
            }
            set
            {
                WorkbooksList.Find(this.Application.ActiveWorkbook).Heatmap = value;
            }
        }

        public List<LatitudeLongitude> Polygon
        {
            get
            {
                return WorkbooksList.Find(this.Application.ActiveWorkbook).Polygon;
            }
            set
            {
                WorkbooksList.Find(this.Application.ActiveWorkbook).Polygon = value;
            }

        }

        #endregion
        /// <summary>
        /// Office asks for this object when a COM client requests the add-in's automation object.
        /// Creating _API on the first call means every caller shares one instance.
        /// </summary>
        protected override object RequestComAddInAutomationService()
        {
            if (_API == null)
            {
                _API = new API();
            }

            return _API;
        }

        private void ThisAddIn_Application_WorkbookBeforeSave(Excel.Workbook Wb, bool SaveAsUI, ref bool Cancel)
        {
            // The Viewer edition writes nothing back on save. Every other edition persists its
            // tables, the checksum and the add-in version into the workbook.
            if (AppVersion != EvrovoVersion.Viewer)
            {

                EvrovoDataTables dataTables = new EvrovoDataTables();

                // A fresh EvrovoDataTables collection is built here, and each table in it saves
                // itself before the checksum is computed, so the checksum reflects the saved
                // tables.
                foreach (EvrovoDataTable t in dataTables)
                {
                    t.Save();
                }

                //save checksum

                string cs = global::Evrovo.Utility.Utility.GetEvrovoChecksum();

                // Splits the checksum across two document properties: the first 255 characters go
                // in "EvrovoChecksum" and the remainder in "EvrovoChecksumLong". Substring(0,
                // 255) throws ArgumentOutOfRangeException when the checksum is shorter than 255
                // characters, so this relies on GetEvrovoChecksum always returning at least that
                // many.
                global::Evrovo.Utility.Utility.SetDocumentProperty("EvrovoChecksum", cs.Substring(0, 255));
                // Substring(255) takes everything after the first 255 characters. For a checksum
                // of exactly 255 characters this stores an empty string.
                global::Evrovo.Utility.Utility.SetDocumentProperty("EvrovoChecksumLong", cs.Substring(255));

                global::Evrovo.Utility.Utility.SetDocumentProperty("EvrovoAddInVersion", string.Format("v{0}", Assembly.GetExecutingAssembly().GetName().Version.ToString()));
            }
        }


        /// <summary>
        /// Runs when any window loses focus. Because only one ribbon exists for all workbooks, its
        /// state has to be captured into the departing workbook's entry before another workbook
        /// takes over.
        /// </summary>
        private void ThisAddIn_Application_WindowDeactivate(Excel.Workbook Wb, Excel.Window Wn)
        {
            WorkbookData wbData = WorkbooksList.Find(Wb);

            // Workbooks never activated while the add-in ran have no entry, and are skipped.
            if (wbData != null)
            {
                SaveRibbonState(Wb);

                // Excel reports its version as text such as "14.0". Swapping the dot for the
                // culture's decimal separator lets Convert.ToDecimal parse it under cultures like
                // de-DE, where "14,0" becomes 14, which is below 15.
                if (Convert.ToDecimal(this.Application.Version.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) < 15)
                {//due to a bug in excel 2013 and below, the control does not resize correctly when it is hidden on workbook deactivate
                    wbData.TaskPaneValue.Visible = false;
                }
            }

        }

        /// <summary>
        /// Builds the pane and data entry for the workbook being activated, then restores its
        /// settings from document properties. The properties and the TaskPane alias used below
        /// resolve through the active workbook, so this must run while the new workbook is the
        /// active one, as it is when called from Application_WorkbookActivate.
        /// </summary>
        private void CreateTaskPaneForWorkbook()
        {
            WorkbookData data = new WorkbookData();

            data.TaskPaneControl1 = new Evrovo();

            // The pane starts docked right at width 600. Stored dock and size properties further
            // down can override both.
            data.TaskPaneValue = this.CustomTaskPanes.Add(data.TaskPaneControl1, ThisAddIn.AppTitle);
            data.TaskPaneValue.Width = 600;
            data.TaskPaneValue.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
            // Keeps the ribbon's map and dock checkboxes in step when the user closes or moves the
            // pane through Excel rather than the ribbon.
            data.TaskPaneValue.VisibleChanged += new EventHandler(taskPaneValue_VisibleChanged);
            data.TaskPaneValue.DockPositionChanged += new EventHandler(taskPaneValue_DockPositionChanged);

            // From this point Find on the active workbook returns this entry, so CurLatLng,
            // Heatmap and Clustering below write into it.
            WorkbooksList.Add(data);

            EvrovoRibbon myRibbon = Globals.Ribbons.EvrovoRibbon;
            //bind heatmaps if already inits
            if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoHeatmapSize") != null)
            {
                // The stored value is an item index. For example, "2" selects the third entry of
                // the size drop-down.
                myRibbon.Heatmapsize.SelectedItemIndex = Convert.ToInt32(global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoHeatmapSize"));
            }

            //bind heatmaps if already inits
            if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoHeatmapIntensity") != null)
            {
                myRibbon.HeatmapIntensity.SelectedItemIndex = Convert.ToInt32(global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoHeatmapIntensity"));
            }

            if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoMapCenter") != null)
            {
                string originalMapCenter = global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoMapCenter");
                // A pipe means the value is already in the pipe-delimited form CurLatLng uses.
                if (originalMapCenter.Contains('|'))
                {
                    if (originalMapCenter.Contains(CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator))
                    {//if it cotnains a comma it might be a simple loc coordinate or a list of coordinates
                        // Replaces the culture's group separator with its decimal separator. Under
                        // en-US, "51,5|-0,12|10" becomes "51.5|-0.12|10".
                        CurLatLng = originalMapCenter.Replace(CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator, CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                    }
                    else
                    {
                        CurLatLng = originalMapCenter;
                    }
                }
                else
                {
                    //either a lat, long or  pipe delimited pair or a list of pairs
                    //test what we have
                    char[] sep = { ',' };
                    // Without a pipe the value is split on commas, and the piece count decides the
                    // meaning; any count other than three or five leaves CurLatLng unchanged.
                    string[] pieces = originalMapCenter.Split(sep);

                    if (pieces.GetUpperBound(0) == 2)
                    {//simple comma delim pair
                        // Three pieces, for example "51.5,-0.12,10", are rejoined as
                        // "51.5|-0.12|10".
                        CurLatLng = pieces[0] + "|" + pieces[1] + "|" + pieces[2];
                    }
                    else if (pieces.GetUpperBound(0) == 4)
                    {//list of comma delim pairs
                        // Five pieces mean each coordinate was itself split at a decimal comma.
                        // Under a culture whose decimal separator is ".", "51,5,-0,12,10" becomes
                        // "51.5|-0.12|10".
                        CurLatLng = pieces[0] + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + pieces[1] + "|" + pieces[2] + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + pieces[3] + "|" + pieces[4];
                    }
                }
            }

            if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoHeatmapMode") != null && global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoHeatmapMode") == "True")
            {
                // Heatmap mode replaces pins and clustering. The ribbon shows the heatmap size and
                // intensity drop-downs and hides the cluster toggle.
                Heatmap = true;
                Clustering = false;
                myRibbon.cmdToggleHeatmap.Checked = myRibbon.Heatmapsize.Visible = myRibbon.HeatmapIntensity.Visible = true;
                myRibbon.cmdTogglePins.Checked = myRibbon.cmdToggleCluster.Checked = myRibbon.cmdToggleCluster.Visible = false;
            }

            if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoLabels") != null && global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoLabels") == "True")
            {//activates visibleLabelLayer
                myRibbon.cmdTogglePinLabels.Checked = true;
            }

            // Only an explicit "False" turns clustering off. A missing property leaves clustering
            // and its checkbox as they were.
            if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoCluster") != null && global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoCluster") == "False")
            {
                Clustering = false;
                myRibbon.cmdToggleCluster.Checked = false;
            }

            if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoAutoZoom") != null && global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoAutoZoom") == "True")
            {//should be unchecked by defaults
                myRibbon.cmdToggleAutoMap.Checked = true;
            }

            if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPanePosition") != null)
            {
                // Stored values match the MsoCTPDockPosition member names. An unrecognised string
                // leaves the right dock set when the pane was created.
                if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPanePosition") == "msoCTPDockPositionLeft")
                {
                    this.TaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionLeft;
                }
                else if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPanePosition") == "msoCTPDockPositionRight")
                {
                    this.TaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
                }
                else if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPanePosition") == "msoCTPDockPositionTop")
                {
                    this.TaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionTop;
                }
                else if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPanePosition") == "msoCTPDockPositionBottom") 
                {
                    this.TaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionBottom;
                }
                else if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPanePosition") == "msoCTPDockPositionFloating")
                {
                    this.TaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionFloating;
                }

                // Office refuses a width on a pane docked top or bottom and a height on one docked
                // left or right, hence the two dock checks before applying the stored sizes.
                if (this.TaskPane.DockPosition != MsoCTPDockPosition.msoCTPDockPositionBottom && this.TaskPane.DockPosition != MsoCTPDockPosition.msoCTPDockPositionTop)
                {

                    if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPaneWidth") != null)
                    {
                        this.TaskPane.Width = Convert.ToInt32(global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPaneWidth"));
                    }
                }

                if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPaneHeight") != null)
                {
                    if ((this.TaskPane.DockPosition != MsoCTPDockPosition.msoCTPDockPositionLeft) && (this.TaskPane.DockPosition != MsoCTPDockPosition.msoCTPDockPositionRight))
                    {
                        this.TaskPane.Height = Convert.ToInt32(global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPaneHeight"));
                    }
                }
            }

            if (global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPaneVisible") != null && global::Evrovo.Utility.Utility.GetDocumentProperty("EvrovoTaskPaneVisible") == "True")
            {
                // Showing the pane also loads the map into it, so a workbook saved with the map
                // open reopens with the map drawn.
                this.TaskPane.Visible = true;
                myRibbon.cmdToggleMap.Checked = true;
                //panel opens
                myRibbon.loadmap();
            }
            else
            {
                myRibbon.cmdToggleMap.Checked = false;
            }
        }

        private void Application_WorkbookActivate(Excel.Workbook Wb, Excel.Window Wn)
        {
            // The first activation of a workbook builds its pane and reads stored settings. Later
            // activations only restore the ribbon snapshot taken on deactivation.
            if (!WorkbooksList.Exists(Wb))
            {
                CreateTaskPaneForWorkbook();
            }
            else
            {

                RestoreRibbonState(Wb);

                string v = this.Application.Version.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                // Same version test as in the deactivate handler. Those older versions hide the
                // pane on deactivate, so here it is reshown only when the workbook's map toggle
                // was on.
                if (Convert.ToDecimal(v) < 15)
                {//due to a bug in excel 2013 and below, the control does not resize correctly when we re-show it on workbook activate,
                    WorkbookData wbData = WorkbooksList.Find(Wb);

                    if (wbData.RibbonShowMap)
                    {
                        wbData.TaskPaneValue.Visible = true;
                    }

                }
            }
        }

        /// <summary>
        /// Runs for each workbook Excel opens. It rebuilds named ranges for the saved tables, then
        /// removes any table whose sheet no longer exists.
        /// </summary>
        private void WorkbookOpen(Excel.Workbook wb)
        {
            //load saved/disaved ranges information for this workbook from the named ranges;
            loadRanges();

            EvrovoDataTables dataTables = new EvrovoDataTables();

            bool found = false;

            //validate worksheets still exist
            foreach (EvrovoDataTable t in dataTables)
            {
                found = false;

                // Application.Worksheets lists the active workbook's sheets. Matching is by exact
                // name, so a renamed sheet counts as missing and its table is deleted.
                foreach (Excel.Worksheet w in this.Application.Worksheets)
                {
                    if (t.sheet == w.Name)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    t.Delete();
                }
            }
        }

        /// <summary>
        /// Sets the edition from the stored product key, creates the chosen map and geocode
        /// providers (or their defaults) and wires the Excel events to the handlers above.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // The list must exist before any event below is hooked, because every handler reads
            // it.
            WorkbooksList = new WorkbookDataList();
            // The edition is derived from the saved product key before anything else reads
            // CurrentVersion.
            CurrentVersion = global::Evrovo.Utility.Utility.GetVersion(EvrovoSettings.Default.ProductKey);

            EvrovoMapProviders mapProviders = EvrovoMapProviders.Load();
            // Find returns null when the saved provider name matches nothing loaded, and the ??
            // then falls back to the default provider. Geocoding follows the same pattern below.
            mapProvider = mapProviders.Find(EvrovoSettings.Default.MapProvider) ?? mapProviders.Default;
            evrovoMap = mapProvider.GetProvider();
            EvrovoGeocodeProviders geocodeProviders = EvrovoGeocodeProviders.Load();
            geocodeProvider = geocodeProviders.Find(EvrovoSettings.Default.GeocodeProvider) ?? geocodeProviders.Default;
            evrovoGeocoder = geocodeProvider.GetProvider();
            map = new MyMap();

            // WorkbookActivate supplies only the workbook, so the window argument is passed as
            // null. Application_WorkbookActivate does not use it.
            this.Application.WorkbookActivate += wb => Application_WorkbookActivate(wb, null);
            this.Application.WindowDeactivate += ThisAddIn_Application_WindowDeactivate;
            this.Application.WorkbookOpen += WorkbookOpen;
            this.Application.WorkbookBeforeSave += ThisAddIn_Application_WorkbookBeforeSave;
            // Recalculation of any sheet passes that sheet's used range on. SheetCalculate ignores
            // the range and just reloads the map when auto refresh is on.
            this.Application.SheetCalculate += sh => SheetCalculate(((Excel.Worksheet)sh).UsedRange);
        }

        /// <summary>
        /// Loads the workbook's saved ranges: each data table's range becomes a named range on
        /// its sheet, so that a change inside it reaches SheetChange.
        /// </summary>
        public void loadRanges()
        {
            // For each table with a sheet reference, registers its dataRange as a VSTO named range
            // called after the table and subscribes SheetChange to it.
            foreach (EvrovoDataTable t in new EvrovoDataTables())
            {
                if (t.SheetRef == null)
                {
                    continue;
                }
                Microsoft.Office.Tools.Excel.Worksheet sheet = Globals.Factory.GetVstoObject(t.SheetRef);
                // Removing a control of the same name first means a second call replaces the named
                // range and its Change handler instead of adding a duplicate.
                if (sheet.Controls.Contains(t.name))
                {
                    sheet.Controls.Remove(t.name);
                }
                sheet.Controls.AddNamedRange(sheet.Range[t.dataRange, Type.Missing], t.name).Change += SheetChange;
            }
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Reloads the map only while the ribbon's auto map toggle is checked. Otherwise it does
        /// nothing.
        /// </summary>
        private void DoRefresh()
        {
            if (Globals.Ribbons.EvrovoRibbon.cmdToggleAutoMap.Checked)
            {
                var autoZoom = EvrovoSettings.Default.AutoZoomMap;
                Globals.Ribbons.EvrovoRibbon.loadmap();
            }
        }

        private void SheetCalculate(Excel.Range TargetRange)
        {
            if (Globals.Ribbons.EvrovoRibbon.cmdToggleAutoMap.Checked)
            {
                Globals.Ribbons.EvrovoRibbon.loadmap();
            }
        }

        /// <summary>
        /// Raised by the named ranges that loadRanges creates, so edits outside any table's range
        /// never reach this handler.
        /// </summary>
        private void SheetChange(Excel.Range TargetRange)
        {
            if (Globals.Ribbons.EvrovoRibbon.cmdToggleAutoMap.Checked)
            {
                Globals.Ribbons.EvrovoRibbon.loadmap();
            }
        }

        //call after a 1s delay to give control time to resize ..
        public void DelayRefresh()
        {
            // Each call creates its own timer. A new timer is not enabled, so the check below
            // always passes and the timer starts with a 1000 ms interval.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Tick += new EventHandler(t_Tick);
            t.Interval = 1000; // 1 second
            if (!t.Enabled)
            {
                t.Enabled = true;
            }
        }

        void t_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer t = (System.Windows.Forms.Timer)sender;
            // Disabling the timer on its first tick makes each DelayRefresh call produce one
            // RefreshMap, about one second later.
            t.Enabled = false;

            Globals.Ribbons.EvrovoRibbon.RefreshMap();
        }


        public void taskPaneValue_VisibleChanged(object sender, EventArgs e)
        {//check menu - some user actions can uncheck menu

            // Reads the active workbook's pane rather than the sender. It is null when the active
            // workbook has no entry, and then the ribbon is left alone.
            if (TaskPaneValue != null)
            {
                Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked = TaskPaneValue.Visible;
            }
        }

        public void taskPaneValue_DockPositionChanged(object sender, EventArgs e)
        {
            // Clearing all five dock checkboxes first keeps exactly one of them checked after the
            // branch below.
            Globals.Ribbons.EvrovoRibbon.cmdDockLeft.Checked = Globals.Ribbons.EvrovoRibbon.cmdDockTop.Checked = Globals.Ribbons.EvrovoRibbon.cmdDockRight.Checked = Globals.Ribbons.EvrovoRibbon.cmdDockBottom.Checked = Globals.Ribbons.EvrovoRibbon.cmdDockFloat.Checked = false;

            if (TaskPaneValue.DockPosition == MsoCTPDockPosition.msoCTPDockPositionLeft)
            {
                Globals.Ribbons.EvrovoRibbon.cmdDockLeft.Checked = true;
            }
            else if (TaskPaneValue.DockPosition == MsoCTPDockPosition.msoCTPDockPositionTop)
            {
                Globals.Ribbons.EvrovoRibbon.cmdDockTop.Checked = true;
            }
            else if (TaskPaneValue.DockPosition == MsoCTPDockPosition.msoCTPDockPositionRight)
            {
                Globals.Ribbons.EvrovoRibbon.cmdDockRight.Checked = true;
            }
            else if (TaskPaneValue.DockPosition == MsoCTPDockPosition.msoCTPDockPositionBottom)
            {
                Globals.Ribbons.EvrovoRibbon.cmdDockBottom.Checked = true;
            }
            else
            {
                // Any position other than the four docked ones counts as floating.
                Globals.Ribbons.EvrovoRibbon.cmdDockFloat.Checked = true;
            }
        }

        #region StateManagement
        //save's the ribbon checkbox state to the workbook
        public void SaveRibbonState(Excel.Workbook wb)
        {
            // Copies every ribbon control into the workbook's entry so that RestoreRibbonState can
            // put them back. It needs an entry for the workbook to exist.
            WorkbookData wbData = WorkbooksList.Find(wb);

            wbData.RibbonFindLocation = Globals.Ribbons.EvrovoRibbon.myAddress.Text;
            wbData.RibbonShowMap = Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked;
            wbData.RibbonDockLeft = Globals.Ribbons.EvrovoRibbon.cmdDockLeft.Checked;
            wbData.RibbonDockRight = Globals.Ribbons.EvrovoRibbon.cmdDockRight.Checked;
            wbData.RibbonDockTop = Globals.Ribbons.EvrovoRibbon.cmdDockTop.Checked;
            wbData.RibbonDockBottom = Globals.Ribbons.EvrovoRibbon.cmdDockBottom.Checked;
            wbData.RibbonUndock = Globals.Ribbons.EvrovoRibbon.cmdDockFloat.Checked;
            wbData.RibbonHeatmapSize = Globals.Ribbons.EvrovoRibbon.Heatmapsize.SelectedItemIndex;
            wbData.RibbonHeatmapIntensity = Globals.Ribbons.EvrovoRibbon.HeatmapIntensity.SelectedItemIndex;
            wbData.RibbonShowPins = Globals.Ribbons.EvrovoRibbon.cmdTogglePins.Checked;
            wbData.RibbonPinLabels = Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked;
            wbData.RibbonPinClustering = Globals.Ribbons.EvrovoRibbon.cmdToggleCluster.Checked;
            wbData.RibbonAutoRefreshMap = Globals.Ribbons.EvrovoRibbon.cmdToggleAutoMap.Checked;
        }

        public void RestoreRibbonState(Excel.Workbook wb)
        {//restore the state of the ribbon commands aftr we've paged away
            // Mirror of SaveRibbonState, field for field. Called from Application_WorkbookActivate
            // only for workbooks that already have an entry.
            WorkbookData wbData = WorkbooksList.Find(wb);

            Globals.Ribbons.EvrovoRibbon.myAddress.Text = wbData.RibbonFindLocation;
            Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked = wbData.RibbonShowMap;
            Globals.Ribbons.EvrovoRibbon.cmdDockLeft.Checked = wbData.RibbonDockLeft;
            Globals.Ribbons.EvrovoRibbon.cmdDockRight.Checked = wbData.RibbonDockRight;
            Globals.Ribbons.EvrovoRibbon.cmdDockTop.Checked = wbData.RibbonDockTop;
            Globals.Ribbons.EvrovoRibbon.cmdDockBottom.Checked = wbData.RibbonDockBottom;
            Globals.Ribbons.EvrovoRibbon.cmdDockFloat.Checked = wbData.RibbonUndock;
            Globals.Ribbons.EvrovoRibbon.Heatmapsize.SelectedItemIndex = wbData.RibbonHeatmapSize;
            Globals.Ribbons.EvrovoRibbon.HeatmapIntensity.SelectedItemIndex = wbData.RibbonHeatmapIntensity;
            Globals.Ribbons.EvrovoRibbon.cmdTogglePins.Checked = wbData.RibbonShowPins;
            Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked = wbData.RibbonPinLabels;
            Globals.Ribbons.EvrovoRibbon.cmdToggleCluster.Checked = wbData.RibbonPinClustering;
            Globals.Ribbons.EvrovoRibbon.cmdToggleAutoMap.Checked = wbData.RibbonAutoRefreshMap;

            // Heatmap state is not stored separately; it is derived from the pins flag. With pins
            // shown, the heatmap toggle and its two drop-downs are off and hidden and the cluster
            // toggle is visible; with pins hidden, the reverse.
            Globals.Ribbons.EvrovoRibbon.cmdToggleHeatmap.Checked = Globals.Ribbons.EvrovoRibbon.Heatmapsize.Visible = Globals.Ribbons.EvrovoRibbon.HeatmapIntensity.Visible = (!wbData.RibbonShowPins);
            Globals.Ribbons.EvrovoRibbon.cmdToggleCluster.Visible = wbData.RibbonShowPins;
        }

        #endregion StateManagement

        /// <summary>
        /// Alias for TaskPaneValue, so it is null whenever the active workbook has no entry.
        /// </summary>
        public CustomTaskPane TaskPane
        {
            get { return this.TaskPaneValue; }
        }

        public Evrovo MyMapTaskPane
        {
            get { return this.TaskPaneControl1; }
        }

        #region VSTO generated code

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            // Application and Globals.ThisAddIn are assigned before any other initialisation, and
            // code such as ASPFree and the ribbon handlers reaches the add-in through
            // Globals.ThisAddIn.
            base.Initialize();

            this.Application = base.GetHostItem<Microsoft.Office.Interop.Excel.Application>(typeof(Microsoft.Office.Interop.Excel.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            // InternalStartup has to run first so that the Startup handler is attached before
            // OnStartup raises the event that runs ThisAddIn_Startup.
            this.InternalStartup();
            this.OnStartup();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            // Data binding is wrapped in BeginInit and EndInit on the add-in and its two
            // collections.
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            // CreateTaskPaneForWorkbook adds each workbook's pane to the collection created here.
            this.CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
            this.VstoSmartTags = Globals.Factory.CreateSmartTagCollection(null, null, "VstoSmartTags", "VstoSmartTags", this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization()
        {
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
            this.VstoSmartTags.BeginInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            // EndInit runs in the reverse order of BeginInitialization's BeginInit calls.
            this.VstoSmartTags.EndInit();
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            // Disposing CustomTaskPanes removes the panes added per workbook before the base
            // shutdown runs.
            this.VstoSmartTags.Dispose();
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            // Without a data host there is no cached data to fill, so initialisation skips this
            // step.
            if ((this.DataHost == null))
            {
                return;
            }
            if (this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string cacheKey)
        {
            // This and the three helpers below pass the cache key straight to DataHost for this
            // add-in instance.
            this.DataHost.StartCaching(this, cacheKey);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string cacheKey)
        {
            this.DataHost.StopCaching(this, cacheKey);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string cacheKey)
        {
            return this.DataHost.IsCached(this, cacheKey);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string cacheKey)
        {
            return this.DataHost.NeedsFill(this, cacheKey);
        }
        #endregion

        /// <summary>
        /// Assigned in InitializeControls and disposed in OnShutdown.
        /// </summary>
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;

        internal Microsoft.Office.Tools.SmartTagCollection VstoSmartTags;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        private object missing;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
        internal Microsoft.Office.Interop.Excel.Application Application;
    }
}
