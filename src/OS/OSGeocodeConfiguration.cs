/*
 * Lets the user enter the places API key used for geocoding, tests a changed key with one request
 * before saving it, and closes with OK only once the key is stored. The Load handler reads
 * OSSettings into the Settings field, and the OK handler compares against and saves through that
 * same object, so OK relies on Load having run first. Cancel closes the dialog without touching
 * the settings.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;

using Evrovo.Utility;

namespace OS
{
    public class OSGeocodeConfiguration : Form
    {
        /// <summary>
        /// Filled in by the Load handler; the OK handler reads the stored key and base URL from it
        /// and saves back through it.
        /// </summary>
        private OSSettings Settings;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxKey;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        public OSGeocodeConfiguration()
        {
            InitializeComponent();
        }

        private void OSConfigure_Load(object sender, EventArgs e)
        {
            Settings = OSSettings.Load();
            textBoxKey.Text = Settings.PlacesAPIKey;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Trimming writes back into the box, so the key that is shown, compared and saved is
            // the same text; a key of only spaces becomes empty and is rejected next.
            textBoxKey.Text = textBoxKey.Text.Trim();

            if (textBoxKey.Text == "")
            {
                MessageBox.Show("Please Enter a Valid Api Key", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Test Key by pinging 
            try
            {
                this.Cursor = Cursors.WaitCursor;
                buttonOK.Enabled = false;

                // An unchanged key skips the network test, so reopening the dialog and pressing OK
                // needs no connection.
                if (textBoxKey.Text != Settings.PlacesAPIKey)
                {
                    using (WebClient client = new WebClient())
                    {
                        // The response body is discarded and only whether the request throws
                        // matters; any failure lands in the catch below and the key is not saved.
                        client.DownloadString(Settings.PlacesUrl + "/maps/api/place/autocomplete/json?input=test&key=" + textBoxKey.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                // The cursor and button are restored here because the method returns without
                // closing the dialog.
                this.Cursor = Cursors.Default;
                buttonOK.Enabled = true;

                // Failures are told apart by the exception text: an unauthorized status points at
                // the key, connection text points at the network, and anything else opens the
                // general error dialog.
                if (ex.Message.Contains("401"))
                {
                    MessageBox.Show("Server reported that Google Key is Invalid (401 Unauthorized), please try again", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (ex.Message.Contains("The underlying connection was closed") || ex.Message.Contains("An exception occurred while reading the response"))
                {
                    MessageBox.Show("Unable to establish connection to server, please try again later", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    new UnexpectedError("Unable to validate Google Places API Key", ex).ShowDialog();
                }

                textBoxKey.Focus();
                return;
            }

            // Reached only when the key was unchanged or the test request succeeded.
            Settings.PlacesAPIKey = textBoxKey.Text;
            Settings.Save();

            this.Cursor = Cursors.Default;

            // Setting DialogResult lets the caller of ShowDialog see that new settings were saved.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://developers.google.com/places/web-service/get-api-key");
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

        private void InitializeComponent()
        {

            this.label1 = new System.Windows.Forms.Label();
            this.textBoxKey = new System.Windows.Forms.TextBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Google API Key:";
            // 
            // textBoxKey
            // 
            this.textBoxKey.Location = new System.Drawing.Point(100, 44);
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.Size = new System.Drawing.Size(252, 20);
            this.textBoxKey.TabIndex = 1;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(358, 43);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "Get Api Key";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(277, 104);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(358, 104);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // OSConfigure
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(445, 139);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.textBoxKey);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OSConfigure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Geocode Configuration";
            this.Load += new System.EventHandler(this.OSConfigure_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
