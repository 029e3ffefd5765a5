/*
 * Lets the user pick a default map type and enter the map and insight API keys, testing each
 * changed key with a request before anything is saved. The Load handler reads OSSettings into the
 * Settings field and fills the controls from it. The OK handler compares against that same object
 * and writes all three values back only when every test passes. A separate button reloads the
 * server map config without closing the dialog.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;

using Evrovo.Utility;

namespace OS
{
    public class OSMapConfiguration : Form
    {
        /// <summary>
        /// Set by the Load handler; OK depends on it for the stored keys, the service base URLs and
        /// the list of map types.
        /// </summary>
        private OSSettings Settings;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonHelpMap;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxMapKey;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonHelpInsight;
        private System.Windows.Forms.TextBox textBoxInsightKey;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxMapType;
        private System.Windows.Forms.Button buttonReloadMapConfig;

        public OSMapConfiguration()
        {
            InitializeComponent();
        }

        private void OSMapConfiguration_Load(object sender, EventArgs e)
        {
            Settings = OSSettings.Load();

            textBoxMapKey.Text = Settings.MapKey;
            textBoxInsightKey.Text = Settings.InsightAPIKey;
            foreach (string mapType in Settings.AvailableMapTypes)
            {
                comboBoxMapType.Items.Add(mapType);
            }
            // The list is a DropDownList, so if the stored default isn't among the available types
            // nothing is selected, and saving then stores a null type.
            comboBoxMapType.SelectedItem = Settings.DefaultMapType;
        }

        private void buttonHelpMap_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://developer.ordnancesurvey.co.uk/os-api-developer-hub#get-started");
        }

        private void buttonHelpInsight_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://developer.ordnancesurvey.co.uk/os-api-developer-hub#get-started");
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            textBoxMapKey.Text = textBoxMapKey.Text.Trim();
            textBoxInsightKey.Text = textBoxInsightKey.Text.Trim();

            // Only the map key is required; the insight key may be left empty and is then saved
            // empty without a test.
            if (textBoxMapKey.Text == "")
            {
                MessageBox.Show("Please Enter a Valid OS Map Api Key", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Test Keys by Pinging
            int TestNum = 1;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                buttonUpdate.Enabled = false;

                // Unchanged keys aren't retested, so pressing OK with the loaded values makes no
                // requests.
                if (textBoxMapKey.Text != Settings.MapKey)
                {
                    using (WebClient client = new WebClient())
                    {
                        // A capabilities request serves as a probe; its result is ignored and only
                        // a thrown exception counts.
                        client.DownloadString(Settings.MapUrl + "wms?service=wms&version=1.3.0&request=GetCapabilities&api=" + textBoxMapKey.Text + "&IgnoreReportErrors=1");
                    }
                }

                if (textBoxInsightKey.Text != "" && textBoxInsightKey.Text != Settings.InsightAPIKey)
                {
                    // Set before the request so that a failure from it is reported against the
                    // insight key. For example, an unchanged map key with a new, rejected insight
                    // key gives TestNum 2 and the insight message.
                    TestNum = 2;
                    using (WebClient client = new WebClient())
                    {
                        client.DownloadString(Settings.InsightUrl + "postcode?postcode=SP10 4DH&key=" + textBoxInsightKey.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                buttonUpdate.Enabled = true;

                // Errors are classed by message text: an unauthorized status, a dropped
                // connection, or anything else, which goes to the general error dialog.
                if (ex.Message.Contains("401"))
                {
                    MessageBox.Show("Server reported that " + (TestNum == 1 ? "OS Map" : "OS Insight") + " Key is Invalid (401 Unauthorized), please try again", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (ex.Message.Contains("The underlying connection was closed") || ex.Message.Contains("An exception occurred while reading the response"))
                {
                    MessageBox.Show("Unable to establish connection to " + (TestNum == 1 ? "OS Map" : "OS Insight") + " server, please try again later", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    new UnexpectedError("Unable to validate " + (TestNum == 1 ? "OS Map" : "OS Insight") + " API Key", ex).ShowDialog();
                }

                if (TestNum == 1)
                {
                    textBoxMapKey.Focus();
                }
                else
                {
                    textBoxInsightKey.Focus();
                }
                return;
            }

            // Nothing is written until both tests pass, so a rejected key leaves all stored
            // settings as they were.
            Settings.DefaultMapType = (string)comboBoxMapType.SelectedItem;
            Settings.MapKey = textBoxMapKey.Text;
            Settings.InsightAPIKey = textBoxInsightKey.Text;
            Settings.Save();

            this.Cursor = Cursors.Default;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonReloadMapConfig_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                buttonReloadMapConfig.Enabled = false;
                // Loads the cached map config and refreshes it; the dialog stays open and the key
                // fields are untouched.
                OSConfig config = OSConfig.Load();
                config.Refresh();
                this.Cursor = Cursors.Default;
                MessageBox.Show("Map Config Re-caching Successful", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                buttonReloadMapConfig.Enabled = true;
                // The error is shown and the button re-enabled so the refresh can be retried.
                new UnexpectedError(ex).ShowDialog();
            }
        }

        // ========================================================================= Methods =========================================================================
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            buttonCancel = new System.Windows.Forms.Button();
            buttonUpdate = new System.Windows.Forms.Button();
            buttonHelpMap = new System.Windows.Forms.Button();
            textBoxMapKey = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            buttonHelpInsight = new System.Windows.Forms.Button();
            textBoxInsightKey = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            comboBoxMapType = new System.Windows.Forms.ComboBox();
            buttonReloadMapConfig = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(360, 125);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 9;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonUpdate
            // 
            buttonUpdate.Location = new System.Drawing.Point(279, 125);
            buttonUpdate.Name = "buttonUpdate";
            buttonUpdate.Size = new System.Drawing.Size(75, 23);
            buttonUpdate.TabIndex = 8;
            buttonUpdate.Text = "OK";
            buttonUpdate.UseVisualStyleBackColor = true;
            buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonHelpMap
            // 
            buttonHelpMap.Location = new System.Drawing.Point(360, 52);
            buttonHelpMap.Name = "buttonHelpMap";
            buttonHelpMap.Size = new System.Drawing.Size(75, 23);
            buttonHelpMap.TabIndex = 4;
            buttonHelpMap.Text = "Get Api Key";
            buttonHelpMap.UseVisualStyleBackColor = true;
            buttonHelpMap.Click += new System.EventHandler(this.buttonHelpMap_Click);
            // 
            // textBoxMapKey
            // 
            textBoxMapKey.Location = new System.Drawing.Point(102, 53);
            textBoxMapKey.Name = "textBoxMapKey";
            textBoxMapKey.Size = new System.Drawing.Size(252, 20);
            textBoxMapKey.TabIndex = 3;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(13, 56);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(72, 13);
            label1.TabIndex = 2;
            label1.Text = "OS Map Key:";
            // 
            // buttonHelpInsight
            // 
            buttonHelpInsight.Location = new System.Drawing.Point(360, 81);
            buttonHelpInsight.Name = "buttonHelpInsight";
            buttonHelpInsight.Size = new System.Drawing.Size(75, 23);
            buttonHelpInsight.TabIndex = 7;
            buttonHelpInsight.Text = "Get Api Key";
            buttonHelpInsight.UseVisualStyleBackColor = true;
            buttonHelpInsight.Click += new System.EventHandler(this.buttonHelpInsight_Click);
            // 
            // textBoxInsightKey
            // 
            textBoxInsightKey.Location = new System.Drawing.Point(102, 82);
            textBoxInsightKey.Name = "textBoxInsightKey";
            textBoxInsightKey.Size = new System.Drawing.Size(252, 20);
            textBoxInsightKey.TabIndex = 6;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(13, 85);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(82, 13);
            label2.TabIndex = 5;
            label2.Text = "OS Insight Key:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(13, 25);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(70, 13);
            label3.TabIndex = 0;
            label3.Text = "Default Type:";
            // 
            // comboBoxMapType
            // 
            comboBoxMapType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxMapType.FormattingEnabled = true;
            comboBoxMapType.Location = new System.Drawing.Point(102, 21);
            comboBoxMapType.Name = "comboBoxMapType";
            comboBoxMapType.Size = new System.Drawing.Size(252, 21);
            comboBoxMapType.TabIndex = 1;
            // 
            // buttonReloadMapConfig
            // 
            buttonReloadMapConfig.Location = new System.Drawing.Point(16, 125);
            buttonReloadMapConfig.Name = "buttonReloadMapConfig";
            buttonReloadMapConfig.Size = new System.Drawing.Size(126, 23);
            buttonReloadMapConfig.TabIndex = 10;
            buttonReloadMapConfig.Text = "Refresh Server Config";
            buttonReloadMapConfig.UseVisualStyleBackColor = true;
            buttonReloadMapConfig.Click += new System.EventHandler(this.buttonReloadMapConfig_Click);
            // 
            // OSMapConfiguration
            // 
            AcceptButton = buttonUpdate;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(447, 160);
            Controls.Add(buttonReloadMapConfig);
            Controls.Add(comboBoxMapType);
            Controls.Add(label3);
            Controls.Add(buttonHelpInsight);
            Controls.Add(textBoxInsightKey);
            Controls.Add(label2);
            Controls.Add(buttonCancel);
            Controls.Add(buttonUpdate);
            Controls.Add(buttonHelpMap);
            Controls.Add(textBoxMapKey);
            Controls.Add(label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "OSMapConfiguration";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Map Configuration";
            Load += new System.EventHandler(OSMapConfiguration_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
