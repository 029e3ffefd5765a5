namespace PeldaRix {

    partial class EvrovoRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase {
        private System.ComponentModel.IContainer components = null;

        public EvrovoRibbon()
            : base(Globals.Factory.GetRibbonFactory()) {
            InitializeComponent();
        }
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabEvrovo;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpWarnings;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAbout;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHelp;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAddData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdMyData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdRefreshPins;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdToggleMap;
        public Microsoft.Office.Tools.Ribbon.RibbonButton cmdGeocodeData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSave;
        public Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdToggleCluster;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdTogglePinLabels;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton PinTooltips;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpSearch;
        internal Microsoft.Office.Tools.Ribbon.RibbonEditBox myAddress;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdMapAddress;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel lblFind;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdToggleHeatmap;
        private System.DirectoryServices.DirectoryEntry directoryEntry1;
        public Microsoft.Office.Tools.Ribbon.RibbonDropDown Heatmapsize;
        public Microsoft.Office.Tools.Ribbon.RibbonDropDown HeatmapIntensity;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpHeatmap;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpPins;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdTogglePins;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpOptions;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdLoadGpx;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAbout;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpExport;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdExportImage;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPrint;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCopyWord;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCopyOutlook;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCopyPowerPoint;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSavePdf;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpMap;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdDockLeft;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdDockRight;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdDockTop;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdDockBottom;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdDockFloat;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox box1;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox box2;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox box3;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdDockTopLeft;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdDockBottomLeft;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdDockTopRight;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdDockBottomRight;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdToggleAutoMap;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton cmdLegend;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpGetPro;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnGetPro;
        public Microsoft.Office.Tools.Ribbon.RibbonButton cmdPrediction;

        private void InitializeComponent() {
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem sizeItem1 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem sizeItem2 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem sizeItem3 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem sizeItem4 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem sizeItem5 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem sizeItem6 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem sizeItem7 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem intensityItem1 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem intensityItem2 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem intensityItem3 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem intensityItem4 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem intensityItem5 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem intensityItem6 = Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem intensityItem7 = Factory.CreateRibbonDropDownItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvrovoRibbon));
            tabEvrovo = Factory.CreateRibbonTab();
            grpSearch = Factory.CreateRibbonGroup();
            lblFind = Factory.CreateRibbonLabel();
            myAddress = Factory.CreateRibbonEditBox();
            grpMap = Factory.CreateRibbonGroup();
            box1 = Factory.CreateRibbonBox();
            box2 = Factory.CreateRibbonBox();
            box3 = Factory.CreateRibbonBox();
            grpData = Factory.CreateRibbonGroup();
            grpHeatmap = Factory.CreateRibbonGroup();
            Heatmapsize = Factory.CreateRibbonDropDown();
            HeatmapIntensity = Factory.CreateRibbonDropDown();
            grpPins = Factory.CreateRibbonGroup();
            grpExport = Factory.CreateRibbonGroup();
            separator1 = Factory.CreateRibbonSeparator();
            grpOptions = Factory.CreateRibbonGroup();
            grpGetPro = Factory.CreateRibbonGroup();
            grpAbout = Factory.CreateRibbonGroup();
            grpWarnings = Factory.CreateRibbonGroup();
            directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            cmdMapAddress = Factory.CreateRibbonButton();
            cmdToggleMap = Factory.CreateRibbonToggleButton();
            cmdDockTopLeft = Factory.CreateRibbonToggleButton();
            cmdDockTop = Factory.CreateRibbonToggleButton();
            cmdDockTopRight = Factory.CreateRibbonToggleButton();
            cmdDockLeft = Factory.CreateRibbonToggleButton();
            cmdDockFloat = Factory.CreateRibbonToggleButton();
            cmdDockRight = Factory.CreateRibbonToggleButton();
            cmdDockBottomLeft = Factory.CreateRibbonToggleButton();
            cmdDockBottom = Factory.CreateRibbonToggleButton();
            cmdDockBottomRight = Factory.CreateRibbonToggleButton();
            cmdAddData = Factory.CreateRibbonButton();
            cmdLoadGpx = Factory.CreateRibbonButton();
            cmdMyData = Factory.CreateRibbonButton();
            cmdGeocodeData = Factory.CreateRibbonButton();
            cmdPrediction = Factory.CreateRibbonButton();
            cmdToggleHeatmap = Factory.CreateRibbonToggleButton();
            cmdTogglePins = Factory.CreateRibbonToggleButton();
            cmdLegend = Factory.CreateRibbonToggleButton();
            cmdToggleCluster = Factory.CreateRibbonToggleButton();
            cmdTogglePinLabels = Factory.CreateRibbonToggleButton();
            PinTooltips = Factory.CreateRibbonToggleButton();
            cmdPrint = Factory.CreateRibbonButton();
            cmdSavePdf = Factory.CreateRibbonButton();
            cmdExportImage = Factory.CreateRibbonButton();
            cmdCopyWord = Factory.CreateRibbonButton();
            cmdCopyOutlook = Factory.CreateRibbonButton();
            cmdCopyPowerPoint = Factory.CreateRibbonButton();
            cmdRefreshPins = Factory.CreateRibbonButton();
            cmdToggleAutoMap = Factory.CreateRibbonToggleButton();
            cmdSave = Factory.CreateRibbonButton();
            cmdSettings = Factory.CreateRibbonButton();
            btnGetPro = Factory.CreateRibbonButton();
            btnHelp = Factory.CreateRibbonButton();
            cmdAbout = Factory.CreateRibbonButton();
            tabEvrovo.SuspendLayout();
            grpSearch.SuspendLayout();
            grpMap.SuspendLayout();
            box1.SuspendLayout();
            box2.SuspendLayout();
            box3.SuspendLayout();
            grpData.SuspendLayout();
            grpHeatmap.SuspendLayout();
            grpPins.SuspendLayout();
            grpExport.SuspendLayout();
            grpOptions.SuspendLayout();
            grpGetPro.SuspendLayout();
            grpAbout.SuspendLayout();
            // 
            // tabEvrovo
            // 
            tabEvrovo.Groups.Add(grpSearch);
            tabEvrovo.Groups.Add(grpMap);
            tabEvrovo.Groups.Add(grpData);
            tabEvrovo.Groups.Add(grpHeatmap);
            tabEvrovo.Groups.Add(grpPins);
            tabEvrovo.Groups.Add(grpExport);
            tabEvrovo.Groups.Add(grpOptions);
            tabEvrovo.Groups.Add(grpGetPro);
            tabEvrovo.Groups.Add(grpAbout);
            tabEvrovo.Groups.Add(grpWarnings);
            tabEvrovo.Label = Properties.Resources.MessageBoxEvrovoCaption;
            tabEvrovo.Name = "tabEvrovo";
            // 
            // grpSearch
            // 
            grpSearch.Items.Add(lblFind);
            grpSearch.Items.Add(myAddress);
            grpSearch.Items.Add(cmdMapAddress);
            grpSearch.Label = "Find address";
            grpSearch.Name = "grpSearch";
            // 
            // lblFind
            // 
            lblFind.Label = "Address:";
            lblFind.Name = "lblFind";
            // 
            // myAddress
            // 
            myAddress.Label = "Label";
            myAddress.MaxLength = 100;
            myAddress.Name = "myAddress";
            myAddress.ShowLabel = false;
            myAddress.SizeString = "XXXXXXXXXXXXXXXXXXXX";
            myAddress.Text = null;
            myAddress.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(myAddress_TextChanged);
            // 
            // grpMap
            // 
            grpMap.Items.Add(cmdToggleMap);
            grpMap.Items.Add(box1);
            grpMap.Items.Add(box2);
            grpMap.Items.Add(box3);
            grpMap.Label = "Map";
            grpMap.Name = "grpMap";
            // 
            // box1
            // 
            box1.Items.Add(cmdDockTopLeft);
            box1.Items.Add(cmdDockTop);
            box1.Items.Add(cmdDockTopRight);
            box1.Name = "box1";
            // 
            // box2
            // 
            box2.Items.Add(cmdDockLeft);
            box2.Items.Add(cmdDockFloat);
            box2.Items.Add(cmdDockRight);
            box2.Name = "box2";
            // 
            // box3
            // 
            box3.Items.Add(cmdDockBottomLeft);
            box3.Items.Add(cmdDockBottom);
            box3.Items.Add(cmdDockBottomRight);
            box3.Name = "box3";
            // 
            // grpData
            // 
            grpData.Items.Add(cmdAddData);
            grpData.Items.Add(cmdLoadGpx);
            grpData.Items.Add(cmdMyData);
            grpData.Items.Add(cmdGeocodeData);
            grpData.Items.Add(cmdPrediction);
            grpData.Label = "Data";
            grpData.Name = "grpData";
            // 
            // grpHeatmap
            // 
            grpHeatmap.Items.Add(cmdToggleHeatmap);
            grpHeatmap.Items.Add(Heatmapsize);
            grpHeatmap.Items.Add(HeatmapIntensity);
            grpHeatmap.Label = "Heatmap";
            grpHeatmap.Name = "grpHeatmap";
            // 
            // Heatmapsize
            // 
            sizeItem1.Label = "1";
            sizeItem2.Label = "2";
            sizeItem3.Label = "3";
            sizeItem4.Label = "4";
            sizeItem5.Label = "5";
            sizeItem6.Label = "6";
            sizeItem7.Label = "7";
            Heatmapsize.Items.Add(sizeItem1);
            Heatmapsize.Items.Add(sizeItem2);
            Heatmapsize.Items.Add(sizeItem3);
            Heatmapsize.Items.Add(sizeItem4);
            Heatmapsize.Items.Add(sizeItem5);
            Heatmapsize.Items.Add(sizeItem6);
            Heatmapsize.Items.Add(sizeItem7);
            Heatmapsize.Label = "Size";
            Heatmapsize.Name = "Heatmapsize";
            Heatmapsize.SizeString = "XXX";
            Heatmapsize.Visible = false;
            Heatmapsize.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cboHeatmapsize_SelectionChanged);
            // 
            // HeatmapIntensity
            // 
            intensityItem1.Label = "1";
            intensityItem2.Label = "2";
            intensityItem3.Label = "3";
            intensityItem4.Label = "4";
            intensityItem5.Label = "5";
            intensityItem6.Label = "6";
            intensityItem7.Label = "7";
            HeatmapIntensity.Items.Add(intensityItem1);
            HeatmapIntensity.Items.Add(intensityItem2);
            HeatmapIntensity.Items.Add(intensityItem3);
            HeatmapIntensity.Items.Add(intensityItem4);
            HeatmapIntensity.Items.Add(intensityItem5);
            HeatmapIntensity.Items.Add(intensityItem6);
            HeatmapIntensity.Items.Add(intensityItem7);
            HeatmapIntensity.Label = "Intensity";
            HeatmapIntensity.Name = "HeatmapIntensity";
            HeatmapIntensity.SizeString = "XXX";
            HeatmapIntensity.Visible = false;
            HeatmapIntensity.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cboHeatmapIntensity_SelectionChanged);
            // 
            // grpPins
            // 
            grpPins.Items.Add(cmdTogglePins);
            grpPins.Items.Add(cmdLegend);
            grpPins.Items.Add(cmdToggleCluster);
            grpPins.Items.Add(cmdTogglePinLabels);
            grpPins.Items.Add(PinTooltips);
            grpPins.Label = "Pins";
            grpPins.Name = "grpPins";
            // 
            // grpExport
            // 
            grpExport.Items.Add(cmdPrint);
            grpExport.Items.Add(cmdSavePdf);
            grpExport.Items.Add(cmdExportImage);
            grpExport.Items.Add(separator1);
            grpExport.Items.Add(cmdCopyWord);
            grpExport.Items.Add(cmdCopyOutlook);
            grpExport.Items.Add(cmdCopyPowerPoint);
            grpExport.Label = "Print and export";
            grpExport.Name = "grpExport";
            // 
            // separator1
            // 
            separator1.Name = "separator1";
            // 
            // grpOptions
            // 
            grpOptions.Items.Add(cmdRefreshPins);
            grpOptions.Items.Add(cmdToggleAutoMap);
            grpOptions.Items.Add(cmdSave);
            grpOptions.Items.Add(cmdSettings);
            grpOptions.Label = "Options";
            grpOptions.Name = "grpOptions";
            // 
            // grpGetPro
            // 
            grpGetPro.Items.Add(btnGetPro);
            grpGetPro.Name = "grpGetPro";
            // 
            // grpAbout
            // 
            grpAbout.Items.Add(btnHelp);
            grpAbout.Items.Add(cmdAbout);
            grpAbout.Label = "Help";
            grpAbout.Name = "grpAbout";
            grpAbout.Visible = false;
            // 
            // grpWarnings
            // 
            grpWarnings.Label = "Warnings";
            grpWarnings.Name = "grpWarnings";
            grpWarnings.Visible = false;
            // 
            // cmdMapAddress
            // 
            cmdMapAddress.Label = "Find";
            cmdMapAddress.Name = "cmdMapAddress";
            cmdMapAddress.OfficeImageId = "FindDialog";
            cmdMapAddress.ScreenTip = "Find the address on the map";
            cmdMapAddress.ShowImage = true;
            cmdMapAddress.SuperTip = "Shows the map if it is hidden and zooms to the address that was entered.";
            cmdMapAddress.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdMapAddress_Click);
            // 
            // cmdToggleMap
            // 
            cmdToggleMap.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdToggleMap.Image = Properties.Resources.showMap;
            cmdToggleMap.Label = "Show map";
            cmdToggleMap.Name = "cmdToggleMap";
            cmdToggleMap.ScreenTip = "Show or hide the map";
            cmdToggleMap.ShowImage = true;
            cmdToggleMap.SuperTip = "Shows the map pane with all enabled data tables, or hides it.";
            cmdToggleMap.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdToggleMap_Click);
            // 
            // cmdDockTopLeft
            // 
            cmdDockTopLeft.Enabled = false;
            cmdDockTopLeft.Image = (System.Drawing.Image)resources.GetObject("cmdDockTopLeft.Image");
            cmdDockTopLeft.Label = "cmdDockTopLeft";
            cmdDockTopLeft.Name = "cmdDockTopLeft";
            cmdDockTopLeft.ShowImage = true;
            cmdDockTopLeft.ShowLabel = false;
            // 
            // cmdDockTop
            // 
            cmdDockTop.Image = (System.Drawing.Image)resources.GetObject("cmdDockTop.Image");
            cmdDockTop.Label = "Top";
            cmdDockTop.Name = "cmdDockTop";
            cmdDockTop.ScreenTip = "Dock the map at the top";
            cmdDockTop.ShowImage = true;
            cmdDockTop.ShowLabel = false;
            cmdDockTop.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdDockTop_Click);
            // 
            // cmdDockTopRight
            // 
            cmdDockTopRight.Enabled = false;
            cmdDockTopRight.Image = (System.Drawing.Image)resources.GetObject("cmdDockTopRight.Image");
            cmdDockTopRight.Label = "cmdDockTopRight";
            cmdDockTopRight.Name = "cmdDockTopRight";
            cmdDockTopRight.ShowImage = true;
            cmdDockTopRight.ShowLabel = false;
            // 
            // cmdDockLeft
            // 
            cmdDockLeft.Image = (System.Drawing.Image)resources.GetObject("cmdDockLeft.Image");
            cmdDockLeft.Label = "Label";
            cmdDockLeft.Name = "cmdDockLeft";
            cmdDockLeft.ScreenTip = "Dock the map on the left";
            cmdDockLeft.ShowImage = true;
            cmdDockLeft.ShowLabel = false;
            cmdDockLeft.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdDockLeft_Click);
            // 
            // cmdDockFloat
            // 
            cmdDockFloat.Image = (System.Drawing.Image)resources.GetObject("cmdDockFloat.Image");
            cmdDockFloat.Label = "Float";
            cmdDockFloat.Name = "cmdDockFloat";
            cmdDockFloat.ScreenTip = "Show the map in a floating window";
            cmdDockFloat.ShowImage = true;
            cmdDockFloat.ShowLabel = false;
            cmdDockFloat.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdDockFloat_Click);
            // 
            // cmdDockRight
            // 
            cmdDockRight.Checked = true;
            cmdDockRight.Image = (System.Drawing.Image)resources.GetObject("cmdDockRight.Image");
            cmdDockRight.Label = "Right";
            cmdDockRight.Name = "cmdDockRight";
            cmdDockRight.ScreenTip = "Dock the map on the right";
            cmdDockRight.ShowImage = true;
            cmdDockRight.ShowLabel = false;
            cmdDockRight.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdDockRight_Click);
            // 
            // cmdDockBottomLeft
            // 
            cmdDockBottomLeft.Enabled = false;
            cmdDockBottomLeft.Image = (System.Drawing.Image)resources.GetObject("cmdDockBottomLeft.Image");
            cmdDockBottomLeft.Label = "cmdDockBottomLeft";
            cmdDockBottomLeft.Name = "cmdDockBottomLeft";
            cmdDockBottomLeft.ShowImage = true;
            cmdDockBottomLeft.ShowLabel = false;
            // 
            // cmdDockBottom
            // 
            cmdDockBottom.Image = (System.Drawing.Image)resources.GetObject("cmdDockBottom.Image");
            cmdDockBottom.Label = "Bottom";
            cmdDockBottom.Name = "cmdDockBottom";
            cmdDockBottom.ScreenTip = "Dock the map at the bottom";
            cmdDockBottom.ShowImage = true;
            cmdDockBottom.ShowLabel = false;
            cmdDockBottom.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdDockBottom_Click);
            // 
            // cmdDockBottomRight
            // 
            cmdDockBottomRight.Enabled = false;
            cmdDockBottomRight.Image = (System.Drawing.Image)resources.GetObject("cmdDockBottomRight.Image");
            cmdDockBottomRight.Label = "cmdDockBottomRight";
            cmdDockBottomRight.Name = "cmdDockBottomRight";
            cmdDockBottomRight.ShowImage = true;
            cmdDockBottomRight.ShowLabel = false;
            // 
            // cmdAddData
            // 
            cmdAddData.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdAddData.Image = Properties.Resources.addMap;
            cmdAddData.Label = "Add data";
            cmdAddData.Name = "cmdAddData";
            cmdAddData.ScreenTip = "Add the selected data to the map";
            cmdAddData.ShowImage = true;
            cmdAddData.SuperTip = "Adds the selected cells as a data table to the map.";
            cmdAddData.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdAddData_Click);
            // 
            // cmdLoadGpx
            // 
            cmdLoadGpx.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdLoadGpx.Image = Properties.Resources.gpxMap;
            cmdLoadGpx.Label = "Load GPX";
            cmdLoadGpx.Name = "cmdLoadGpx";
            cmdLoadGpx.OfficeImageId = "FileOpen";
            cmdLoadGpx.ScreenTip = "Load a GPX file into a new sheet";
            cmdLoadGpx.ShowImage = true;
            cmdLoadGpx.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdLoadGpx_Click);
            // 
            // cmdMyData
            // 
            cmdMyData.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdMyData.Image = Properties.Resources.manageData;
            cmdMyData.Label = "Manage data";
            cmdMyData.Name = "cmdMyData";
            cmdMyData.ScreenTip = "Manage the data tables on the map";
            cmdMyData.ShowImage = true;
            cmdMyData.SuperTip = "Enables, disables or removes the data tables shown on the map.";
            cmdMyData.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdMyData_Click);
            // 
            // cmdGeocodeData
            // 
            cmdGeocodeData.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdGeocodeData.Image = Properties.Resources.geocodeMap;
            cmdGeocodeData.ImageName = "Globe";
            cmdGeocodeData.Label = "Geocode";
            cmdGeocodeData.Name = "cmdGeocodeData";
            cmdGeocodeData.OfficeImageId = "Globe";
            cmdGeocodeData.ScreenTip = "Geocode the selected addresses";
            cmdGeocodeData.ShowImage = true;
            cmdGeocodeData.SuperTip = "Finds latitude and longitude for the addresses in the selected cells.";
            cmdGeocodeData.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdGeocodeData_Click);
            // 
            // cmdPrediction
            // 
            cmdPrediction.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdPrediction.Image = Properties.Resources.predictMap;
            cmdPrediction.ImageName = "Globe";
            cmdPrediction.Label = "Prediction";
            cmdPrediction.Name = "cmdPrediction";
            cmdPrediction.OfficeImageId = "Globe";
            cmdPrediction.ScreenTip = "Prediction";
            cmdPrediction.ShowImage = true;
            cmdPrediction.SuperTip = "Predicts values for the mapped data.";
            cmdPrediction.Visible = false;
            cmdPrediction.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdPrediction_Click);
            // 
            // cmdToggleHeatmap
            // 
            cmdToggleHeatmap.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdToggleHeatmap.Image = Properties.Resources.heatmapMap;
            cmdToggleHeatmap.Label = "Heatmap";
            cmdToggleHeatmap.Name = "cmdToggleHeatmap";
            cmdToggleHeatmap.OfficeImageId = "ConditionalFormattingColorScalesGallery";
            cmdToggleHeatmap.ScreenTip = "Show the data as a heatmap";
            cmdToggleHeatmap.ShowImage = true;
            cmdToggleHeatmap.SuperTip = resources.GetString("cmdToggleHeatmap.SuperTip");
            cmdToggleHeatmap.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdToggleHeatmap_Click);
            // 
            // cmdTogglePins
            // 
            cmdTogglePins.Checked = true;
            cmdTogglePins.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdTogglePins.Image = Properties.Resources.showPins;
            cmdTogglePins.Label = "Show pins";
            cmdTogglePins.Name = "cmdTogglePins";
            cmdTogglePins.OfficeImageId = "ShapeStar";
            cmdTogglePins.ShowImage = true;
            cmdTogglePins.SuperTip = "Shows the data as pins on the map.";
            cmdTogglePins.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdTogglePins_Click);
            // 
            // cmdLegend
            // 
            cmdLegend.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdLegend.Image = (System.Drawing.Image)resources.GetObject("cmdLegend.Image");
            cmdLegend.Label = "ShowHeatmap";
            cmdLegend.Name = "cmdLegend";
            cmdLegend.ScreenTip = "Show the legend";
            cmdLegend.ShowImage = true;
            cmdLegend.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdLegend_Click);
            // 
            // cmdToggleCluster
            // 
            cmdToggleCluster.Checked = true;
            cmdToggleCluster.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdToggleCluster.Image = Properties.Resources.clusterMap;
            cmdToggleCluster.Label = "Cluster pins";
            cmdToggleCluster.Name = "cmdToggleCluster";
            cmdToggleCluster.OfficeImageId = "ObjectsGroup";
            cmdToggleCluster.ScreenTip = "Group nearby pins into clusters";
            cmdToggleCluster.ShowImage = true;
            cmdToggleCluster.SuperTip = "Groups pins that are close to each other into a single cluster.";
            cmdToggleCluster.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(ToggleCluster);
            // 
            // cmdTogglePinLabels
            // 
            cmdTogglePinLabels.Label = "Pin labels";
            cmdTogglePinLabels.Name = "cmdTogglePinLabels";
            cmdTogglePinLabels.ScreenTip = "Show pin labels";
            cmdTogglePinLabels.SuperTip = "Shows each pin's label next to it on the map.";
            cmdTogglePinLabels.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdLegend_Click);
            // 
            // PinTooltips
            // 
            PinTooltips.Checked = true;
            PinTooltips.Label = "Pin tooltips";
            PinTooltips.Name = "PinTooltips";
            PinTooltips.ScreenTip = "Show pin tooltips";
            PinTooltips.SuperTip = "Shows a pin's tooltip when the mouse rests on it.";
            PinTooltips.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdLegend_Click);
            // 
            // cmdPrint
            // 
            cmdPrint.Enabled = false;
            cmdPrint.Label = "Print";
            cmdPrint.Name = "cmdPrint";
            cmdPrint.SuperTip = "Prints the map.";
            cmdPrint.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdPrint_Click);
            // 
            // cmdSavePdf
            // 
            cmdSavePdf.Enabled = false;
            cmdSavePdf.Label = "Save PDF";
            cmdSavePdf.Name = "cmdSavePdf";
            cmdSavePdf.SuperTip = "Saves the map as a PDF file.";
            cmdSavePdf.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdSavePdf_Click);
            // 
            // cmdExportImage
            // 
            cmdExportImage.Enabled = false;
            cmdExportImage.Label = "Copy image";
            cmdExportImage.Name = "cmdExportImage";
            cmdExportImage.SuperTip = "Copies the map to the clipboard as an image.";
            cmdExportImage.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdExportImage_Click);
            // 
            // cmdCopyWord
            // 
            cmdCopyWord.Enabled = false;
            cmdCopyWord.Label = "Label";
            cmdCopyWord.Name = "cmdCopyWord";
            cmdCopyWord.OfficeImageId = "FileSaveAsWordDocx";
            cmdCopyWord.ShowImage = true;
            cmdCopyWord.ShowLabel = false;
            cmdCopyWord.SuperTip = "Copies the map into a new Word document.";
            cmdCopyWord.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdCopyWord_Click);
            // 
            // cmdCopyOutlook
            // 
            cmdCopyOutlook.Enabled = false;
            cmdCopyOutlook.Label = "Label";
            cmdCopyOutlook.Name = "cmdCopyOutlook";
            cmdCopyOutlook.OfficeImageId = "NewMailMessage";
            cmdCopyOutlook.ShowImage = true;
            cmdCopyOutlook.ShowLabel = false;
            cmdCopyOutlook.SuperTip = "Attaches the map to a new e-mail.";
            cmdCopyOutlook.Visible = false;
            cmdCopyOutlook.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdCopyOutlook_Click);
            // 
            // cmdCopyPowerPoint
            // 
            cmdCopyPowerPoint.Enabled = false;
            cmdCopyPowerPoint.Label = "Label";
            cmdCopyPowerPoint.Name = "cmdCopyPowerPoint";
            cmdCopyPowerPoint.OfficeImageId = "FileSaveAsPowerPointPptx";
            cmdCopyPowerPoint.ScreenTip = "Copies the map into a new PowerPoint presentation.";
            cmdCopyPowerPoint.ShowImage = true;
            cmdCopyPowerPoint.ShowLabel = false;
            cmdCopyPowerPoint.SuperTip = "Copies the map into a new PowerPoint presentation.";
            cmdCopyPowerPoint.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdCopyPowerPoint_Click);
            // 
            // cmdRefreshPins
            // 
            cmdRefreshPins.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdRefreshPins.Image = Properties.Resources.refreshMap;
            cmdRefreshPins.Label = "Refresh map";
            cmdRefreshPins.Name = "cmdRefreshPins";
            cmdRefreshPins.ScreenTip = "Refresh the map";
            cmdRefreshPins.ShowImage = true;
            cmdRefreshPins.SuperTip = "Reloads the map with the current data.";
            cmdRefreshPins.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdRefreshPins_Click);
            // 
            // cmdToggleAutoMap
            // 
            cmdToggleAutoMap.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdToggleAutoMap.Image = Properties.Resources.refreshMapAuto;
            cmdToggleAutoMap.Label = "Autorefresh";
            cmdToggleAutoMap.Name = "cmdToggleAutoMap";
            cmdToggleAutoMap.ShowImage = true;
            cmdToggleAutoMap.SuperTip = "Refreshes the map automatically when the data changes.";
            cmdToggleAutoMap.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdToggleAutoMap_Click);
            // 
            // cmdSave
            // 
            cmdSave.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdSave.Image = Properties.Resources.saveMap;
            cmdSave.Label = "Save map";
            cmdSave.Name = "cmdSave";
            cmdSave.OfficeImageId = "FileSave";
            cmdSave.ScreenTip = "Save the map settings with the workbook";
            cmdSave.ShowImage = true;
            cmdSave.SuperTip = "Stores the map settings in the workbook and saves it.";
            cmdSave.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdSave_Click);
            // 
            // cmdSettings
            // 
            cmdSettings.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            cmdSettings.Image = Properties.Resources.settingsMap1;
            cmdSettings.Label = "Settings";
            cmdSettings.Name = "cmdSettings";
            cmdSettings.OfficeImageId = "PropertySheet";
            cmdSettings.ScreenTip = "Open the settings";
            cmdSettings.ShowImage = true;
            cmdSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdSettings_Click);
            // 
            // btnGetPro
            // 
            btnGetPro.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            btnGetPro.Image = (System.Drawing.Image)resources.GetObject("btnGetPro.Image");
            btnGetPro.Label = "Get Pro";
            btnGetPro.Name = "btnGetPro";
            btnGetPro.ShowImage = true;
            btnGetPro.SuperTip = "Register or upgrade to the professional edition.";
            btnGetPro.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(btnGetPro_Click);
            // 
            // btnHelp
            // 
            btnHelp.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            btnHelp.Image = (System.Drawing.Image)resources.GetObject("btnHelp.Image");
            btnHelp.Label = "Help";
            btnHelp.Name = "btnHelp";
            btnHelp.ShowImage = true;
            btnHelp.Visible = false;
            // 
            // cmdAbout
            // 
            cmdAbout.Label = "cmdAbout";
            cmdAbout.Name = "cmdAbout";
            cmdAbout.Visible = false;
            cmdAbout.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(cmdAbout_Click);
            // 
            // EvrovoRibbon
            // 
            Name = "EvrovoRibbon";
            RibbonType = "Microsoft.Excel.Workbook";
            Tabs.Add(tabEvrovo);
            Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(EvrovoRibbon_Load);
            tabEvrovo.ResumeLayout(false);
            tabEvrovo.PerformLayout();
            grpSearch.ResumeLayout(false);
            grpSearch.PerformLayout();
            grpMap.ResumeLayout(false);
            grpMap.PerformLayout();
            box1.ResumeLayout(false);
            box1.PerformLayout();
            box2.ResumeLayout(false);
            box2.PerformLayout();
            box3.ResumeLayout(false);
            box3.PerformLayout();
            grpData.ResumeLayout(false);
            grpData.PerformLayout();
            grpHeatmap.ResumeLayout(false);
            grpHeatmap.PerformLayout();
            grpPins.ResumeLayout(false);
            grpPins.PerformLayout();
            grpExport.ResumeLayout(false);
            grpExport.PerformLayout();
            grpOptions.ResumeLayout(false);
            grpOptions.PerformLayout();
            grpGetPro.ResumeLayout(false);
            grpGetPro.PerformLayout();
            grpAbout.ResumeLayout(false);
            grpAbout.PerformLayout();
        }
    }

    partial class ThisRibbonCollection {
        internal EvrovoRibbon EvrovoRibbon {
            get { return this.GetRibbon<EvrovoRibbon>(); }
        }
    }
}
