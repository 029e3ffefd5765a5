namespace PeldaRix
{
    partial class Evrovo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Evrovo));
            this.MapBrowser = new System.Windows.Forms.WebBrowser();
            this.mapContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showPinsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clusterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.heatmapMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.selectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dropPinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPanel = new System.Windows.Forms.Panel();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyLocationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableSelectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableSelectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.captureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportWordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOption2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOption3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spacerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bingKeyButton = new System.Windows.Forms.Button();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.mapContextMenu.SuspendLayout();
            this.menuPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MapBrowser
            // 
            this.MapBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MapBrowser.ContextMenuStrip = this.mapContextMenu;
            this.MapBrowser.Location = new System.Drawing.Point(3, 26);
            this.MapBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.MapBrowser.Name = "MapBrowser";
            this.MapBrowser.ScriptErrorsSuppressed = true;
            this.MapBrowser.ScrollBarsEnabled = false;
            this.MapBrowser.Size = new System.Drawing.Size(394, 544);
            this.MapBrowser.TabIndex = 0;
            // 
            // mapContextMenu
            // 
            this.mapContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showPinsMenuItem,
            this.labelsMenuItem,
            this.clusterMenuItem,
            this.separator1,
            this.heatmapMenuItem,
            this.separator2,
            this.dropPinMenuItem,
            this.selectionMenuItem,
            this.separator3,
            this.zoomMenuItem});
            this.mapContextMenu.Name = "mapContextMenu";
            this.mapContextMenu.Size = new System.Drawing.Size(156, 176);
            this.mapContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.mapContextMenu_Opening);
            // 
            // showPinsMenuItem
            // 
            this.showPinsMenuItem.Image = global::PeldaRix.Properties.Resources.showPins;
            this.showPinsMenuItem.Name = "showPinsMenuItem";
            this.showPinsMenuItem.Size = new System.Drawing.Size(155, 22);
            this.showPinsMenuItem.Text = "";
            this.showPinsMenuItem.Click += new System.EventHandler(this.showPinsMenuItem_Click);
            // 
            // labelsMenuItem
            // 
            this.labelsMenuItem.Image = global::PeldaRix.Properties.Resources.LabelMap;
            this.labelsMenuItem.Name = "labelsMenuItem";
            this.labelsMenuItem.Size = new System.Drawing.Size(155, 22);
            this.labelsMenuItem.Text = "";
            this.labelsMenuItem.Click += new System.EventHandler(this.labelsMenuItem_Click);
            // 
            // clusterMenuItem
            // 
            this.clusterMenuItem.Image = global::PeldaRix.Properties.Resources.clusterMap;
            this.clusterMenuItem.Name = "clusterMenuItem";
            this.clusterMenuItem.Size = new System.Drawing.Size(155, 22);
            this.clusterMenuItem.Text = "";
            this.clusterMenuItem.Click += new System.EventHandler(this.clusterMenuItem_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(152, 6);
            // 
            // heatmapMenuItem
            // 
            this.heatmapMenuItem.Image = global::PeldaRix.Properties.Resources.heatmapMap;
            this.heatmapMenuItem.Name = "heatmapMenuItem";
            this.heatmapMenuItem.Size = new System.Drawing.Size(155, 22);
            this.heatmapMenuItem.Text = "";
            this.heatmapMenuItem.Click += new System.EventHandler(this.heatmapMenuItem_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(152, 6);
            // 
            // selectionMenuItem
            // 
            this.selectionMenuItem.Name = "selectionMenuItem";
            this.selectionMenuItem.Size = new System.Drawing.Size(155, 22);
            this.selectionMenuItem.Text = WorksheetRangeUtility.GetString(159);
            this.selectionMenuItem.Click += new System.EventHandler(this.selectionMenuItem_Click);
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            this.separator3.Size = new System.Drawing.Size(152, 6);
            // 
            // zoomMenuItem
            // 
            this.zoomMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInMenuItem,
            this.zoomOutMenuItem,
            this.zoomAllMenuItem});
            this.zoomMenuItem.Name = "zoomMenuItem";
            this.zoomMenuItem.Size = new System.Drawing.Size(155, 22);
            this.zoomMenuItem.Text = "";
            // 
            // zoomInMenuItem
            // 
            this.zoomInMenuItem.Name = "zoomInMenuItem";
            this.zoomInMenuItem.Size = new System.Drawing.Size(136, 22);
            this.zoomInMenuItem.Text = "";
            this.zoomInMenuItem.Click += new System.EventHandler(this.zoomInMenuItem_Click);
            // 
            // zoomOutMenuItem
            // 
            this.zoomOutMenuItem.Name = "zoomOutMenuItem";
            this.zoomOutMenuItem.Size = new System.Drawing.Size(136, 22);
            this.zoomOutMenuItem.Text = "";
            this.zoomOutMenuItem.Click += new System.EventHandler(this.zoomOutMenuItem_Click);
            // 
            // zoomAllMenuItem
            // 
            this.zoomAllMenuItem.Name = "zoomAllMenuItem";
            this.zoomAllMenuItem.Size = new System.Drawing.Size(136, 22);
            this.zoomAllMenuItem.Text = "";
            this.zoomAllMenuItem.Click += new System.EventHandler(this.zoomAllMenuItem_Click);
            // 
            // dropPinMenuItem
            // 
            this.dropPinMenuItem.Name = "dropPinMenuItem";
            this.dropPinMenuItem.Size = new System.Drawing.Size(155, 22);
            this.dropPinMenuItem.Text = "";
            this.dropPinMenuItem.Click += new System.EventHandler(this.dropPinMenuItem_Click);
            // 
            // menuPanel
            // 
            this.menuPanel.Controls.Add(this.logoPictureBox);
            this.menuPanel.Controls.Add(this.mainMenuStrip);
            this.menuPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.menuPanel.Location = new System.Drawing.Point(0, 0);
            this.menuPanel.Name = "menuPanel";
            this.menuPanel.Size = new System.Drawing.Size(400, 22);
            this.menuPanel.TabIndex = 10;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("logoPictureBox.InitialImage")));
            this.logoPictureBox.Location = new System.Drawing.Point(352, 4);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(28, 17);
            this.logoPictureBox.TabIndex = 1;
            this.logoPictureBox.TabStop = false;
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyMenuItem,
            this.selectMenuItem,
            this.printMenuItem,
            this.captureMenuItem,
            this.exportMenuItem,
            this.spacerMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(400, 24);
            this.mainMenuStrip.TabIndex = 0;
            this.mainMenuStrip.Text = "mainMenuStrip";
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyLocationMenuItem,
            this.copyImageMenuItem});
            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Size = new System.Drawing.Size(88, 20);
            this.copyMenuItem.Text = "";
            // 
            // copyLocationMenuItem
            // 
            this.copyLocationMenuItem.Name = "copyLocationMenuItem";
            this.copyLocationMenuItem.Size = new System.Drawing.Size(237, 22);
            this.copyLocationMenuItem.Text = "";
            this.copyLocationMenuItem.ToolTipText = "";
            this.copyLocationMenuItem.Click += new System.EventHandler(this.copyLocationMenuItem_Click);
            // 
            // copyImageMenuItem
            // 
            this.copyImageMenuItem.Name = "copyImageMenuItem";
            this.copyImageMenuItem.Size = new System.Drawing.Size(237, 22);
            this.copyImageMenuItem.Text = "";
            this.copyImageMenuItem.Click += new System.EventHandler(this.copyImageMenuItem_Click);
            // 
            // selectMenuItem
            // 
            this.selectMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableSelectionMenuItem,
            this.disableSelectionMenuItem});
            this.selectMenuItem.Name = "selectMenuItem";
            this.selectMenuItem.Size = new System.Drawing.Size(77, 20);
            this.selectMenuItem.Text = "";
            // 
            // enableSelectionMenuItem
            // 
            this.enableSelectionMenuItem.Name = "enableSelectionMenuItem";
            this.enableSelectionMenuItem.Size = new System.Drawing.Size(136, 22);
            this.enableSelectionMenuItem.Text = "";
            this.enableSelectionMenuItem.Click += new System.EventHandler(this.enableSelectionMenuItem_Click);
            // 
            // disableSelectionMenuItem
            // 
            this.disableSelectionMenuItem.Name = "disableSelectionMenuItem";
            this.disableSelectionMenuItem.Size = new System.Drawing.Size(136, 22);
            this.disableSelectionMenuItem.Text = "";
            this.disableSelectionMenuItem.Click += new System.EventHandler(this.disableSelectionMenuItem_Click);
            // 
            // printMenuItem
            // 
            this.printMenuItem.Name = "printMenuItem";
            this.printMenuItem.Size = new System.Drawing.Size(44, 20);
            this.printMenuItem.Text = "";
            this.printMenuItem.Click += new System.EventHandler(this.printMenuItem_Click);
            // 
            // captureMenuItem
            // 
            this.captureMenuItem.Name = "captureMenuItem";
            this.captureMenuItem.Size = new System.Drawing.Size(71, 20);
            this.captureMenuItem.Text = "";
            this.captureMenuItem.Click += new System.EventHandler(this.captureMenuItem_Click);
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportWordMenuItem,
            this.exportOption2MenuItem,
            this.exportOption3MenuItem});
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Size = new System.Drawing.Size(62, 20);
            this.exportMenuItem.Text = "";
            this.exportMenuItem.Visible = false;
            // 
            // exportWordMenuItem
            // 
            this.exportWordMenuItem.Name = "exportWordMenuItem";
            this.exportWordMenuItem.Size = new System.Drawing.Size(135, 22);
            this.exportWordMenuItem.Text = "";
            this.exportWordMenuItem.Click += new System.EventHandler(this.exportWordMenuItem_Click);
            // 
            // exportOption2MenuItem
            // 
            this.exportOption2MenuItem.Name = "exportOption2MenuItem";
            this.exportOption2MenuItem.Size = new System.Drawing.Size(135, 22);
            this.exportOption2MenuItem.Text = "";
            // 
            // exportOption3MenuItem
            // 
            this.exportOption3MenuItem.Name = "exportOption3MenuItem";
            this.exportOption3MenuItem.Size = new System.Drawing.Size(135, 22);
            this.exportOption3MenuItem.Text = "";
            this.exportOption3MenuItem.Visible = false;
            // 
            // spacerMenuItem
            // 
            this.spacerMenuItem.Name = "spacerMenuItem";
            this.spacerMenuItem.Size = new System.Drawing.Size(12, 20);
            // 
            // bingKeyButton
            // 
            this.bingKeyButton.ContextMenuStrip = this.mapContextMenu;
            this.bingKeyButton.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bingKeyButton.ForeColor = System.Drawing.Color.Red;
            this.bingKeyButton.Location = new System.Drawing.Point(166, 27);
            this.bingKeyButton.Name = "bingKeyButton";
            this.bingKeyButton.Size = new System.Drawing.Size(215, 23);
            this.bingKeyButton.TabIndex = 1;
            this.bingKeyButton.Text = "";
            this.bingKeyButton.UseVisualStyleBackColor = true;
            this.bingKeyButton.Visible = false;
            this.bingKeyButton.Click += new System.EventHandler(this.bingKeyButton_Click);
            // 
            // printDialog
            // 
            this.printDialog.UseEXDialog = true;
            // 
            // printPreviewDialog
            // 
            this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog.Enabled = true;
            this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog.Icon")));
            this.printPreviewDialog.Name = "printPreviewDialog";
            this.printPreviewDialog.Visible = false;
            // 
            // Evrovo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.bingKeyButton);
            this.Controls.Add(this.menuPanel);
            this.Controls.Add(this.MapBrowser);
            this.MinimumSize = new System.Drawing.Size(400, 4);
            this.Name = "Evrovo";
            this.Size = new System.Drawing.Size(400, 574);
            this.mapContextMenu.ResumeLayout(false);
            this.menuPanel.ResumeLayout(false);
            this.menuPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.WebBrowser MapBrowser;
        private System.Windows.Forms.Panel menuPanel;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyLocationMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableSelectionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disableSelectionMenuItem;
        private System.Windows.Forms.Button bingKeyButton;
        private System.Windows.Forms.ToolStripMenuItem copyImageMenuItem;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private System.Windows.Forms.ToolStripMenuItem printMenuItem;
        private System.Windows.Forms.ToolStripMenuItem captureMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportWordMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOption2MenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOption3MenuItem;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.ToolStripMenuItem spacerMenuItem;
        private System.Windows.Forms.ContextMenuStrip mapContextMenu;
        private System.Windows.Forms.ToolStripMenuItem labelsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clusterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showPinsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem heatmapMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectionMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator1;
        private System.Windows.Forms.ToolStripSeparator separator2;
        private System.Windows.Forms.ToolStripSeparator separator3;
        private System.Windows.Forms.ToolStripMenuItem zoomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomInMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dropPinMenuItem;
    }
}
