/*
 * Edits the geocoding key held in BMSettings. Load fills the controls. OK trims the key, tests a
 * non-empty key with a request to the Bing Maps REST service, then saves and closes. A failed test
 * keeps the dialog open with nothing saved.
 */
namespace BingMaps {
	using System;
	using System.ComponentModel;
	using System.Net;
	using System.Windows.Forms;

	public class BingGeocodeConfiguration : Form {
		public BingGeocodeConfiguration() {
			InitializeComponent();
		}

		/// <summary>
		/// Filled by the Load handler. btnOK_Click writes into this same instance, so it relies on
		/// Load having run first.
		/// </summary>
		BMSettings settings;

		void BingGeocodeConfiguration_Load(object sender, EventArgs e) {
			settings = BMSettings.Load();

			tbKey.Text = settings.GeocodeKey;
			// Puts the caret at the start with no text selected.
			tbKey.Select(0, 0);
			cbShare.Checked = settings.ShareKey;
		}

		void btnOK_Click(object sender, EventArgs e) {
			tbKey.Text = tbKey.Text.Trim();
			if (tbKey.Text != "") {
				try {
					Cursor       = Cursors.WaitCursor;
					btnOK.Enabled = false;

					// The downloaded image is discarded; only whether the call throws matters.
					new WebClient().DownloadString("http://dev.virtualearth.net/REST/v1/Imagery/Map/AerialWithLabels/0,0/1?key=" + tbKey.Text);
				}
				catch (Exception exc) {
					Cursor       = Cursors.Default;
					btnOK.Enabled = true;

					// The HTTP status is found by searching the exception message for its digits.
					if (exc.Message.Contains("401")) {
						MessageBox.Show("Validation of the Bing Maps API security key has failed.  Please check the security key, and ensure that it is a Maps key and not a Portal (user) key.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else if (exc.Message.Contains("502") || exc.Message.Contains("503")) {
						MessageBox.Show("Your network connection does not appear to be working, or perhaps the Bing Maps web service is down.  Try the operation again later.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else {
						new global::Evrovo.Utility.UnexpectedError("A connection could not be established with the Bing Maps web service to validate the specified API key.  Please verify your network connection, or try again later.", exc).ShowDialog();
					}

					// Returning here leaves the settings unsaved and the form open for another
					// try.
					tbKey.Focus();
					return;
				}
			}

			// An empty key skips the test and is saved as empty.
			settings.GeocodeKey = tbKey.Text;
			settings.ShareKey   = cbShare.Checked;

			// Runs after the key is stored, so the new value is what gets copied to MapKey.
			if (settings.ShareKey) {
				settings.MapKey = settings.GeocodeKey;
			}

			settings.Save();

			// Resets the wait cursor set before the test.
			Cursor       = Cursors.Default;
			DialogResult = DialogResult.OK;
			Close();
		}

		void btnLocate_Click(object sender, EventArgs e) {
			System.Diagnostics.Process.Start("http://msdn.microsoft.com/en-us/library/ff428642.aspx");
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		System.ComponentModel.IContainer components;
		Label                           lbMessage;
		CheckBox                        cbShare;
		Button                          btnLocate;
		Button                          btnCancel;
		Button                          btnOK;
		TextBox                         tbKey;
		Label                           label1;

		void InitializeComponent() {
			lbMessage       = new System.Windows.Forms.Label();
			cbShare         = new System.Windows.Forms.CheckBox();
			btnLocate       = new System.Windows.Forms.Button();
			btnCancel       = new System.Windows.Forms.Button();
			btnOK           = new System.Windows.Forms.Button();
			tbKey           = new System.Windows.Forms.TextBox();
			label1          = new System.Windows.Forms.Label();
			SuspendLayout();
			// 
			// lbMessage
			// 
			lbMessage.AutoSize   = true;
			lbMessage.Location   = new System.Drawing.Point(100, 55);
			lbMessage.Name       = "lbMessage";
			lbMessage.Size       = new System.Drawing.Size(170, 13);
			lbMessage.TabIndex   = 108;
			lbMessage.Text       = "Clearing your key will disable geocoding.";
			// 
			// cbShare
			// 
			cbShare.AutoSize   = true;
			cbShare.Location   = new System.Drawing.Point(100, 79);
			cbShare.Name       = "cbShare";
			cbShare.Size       = new System.Drawing.Size(141, 17);
			cbShare.TabIndex   = 105;
			cbShare.Text       = "Same key for Map control";
			cbShare.UseVisualStyleBackColor = true;
			// 
			// btnLocate
			// 
			btnLocate.Location = new System.Drawing.Point(358, 18);
			btnLocate.Name     = "btnLocate";
			btnLocate.Size     = new System.Drawing.Size(75, 23);
			btnLocate.TabIndex = 104;
			btnLocate.Text     = "Locate";
			btnLocate.UseVisualStyleBackColor = true;
			btnLocate.Click   += new System.EventHandler(btnLocate_Click);
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location     = new System.Drawing.Point(358, 124);
			btnCancel.Name         = "btnCancel";
			btnCancel.Size         = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex     = 107;
			btnCancel.Text         = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			btnOK.Location = new System.Drawing.Point(276, 125);
			btnOK.Name     = "btnOK";
			btnOK.Size     = new System.Drawing.Size(75, 23);
			btnOK.TabIndex = 106;
			btnOK.Text     = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click   += new System.EventHandler(btnOK_Click);
			// 
			// tbKey
			// 
			tbKey.Location    = new System.Drawing.Point(100, 18);
			tbKey.Multiline   = true;
			tbKey.Name        = "tbKey";
			tbKey.Size        = new System.Drawing.Size(252, 34);
			tbKey.TabIndex    = 103;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 21);
			label1.Name     = "label1";
			label1.Size     = new System.Drawing.Size(81, 13);
			label1.TabIndex = 102;
			label1.Text     = "Security Key:";
			// 
			// BingGeocodeConfiguration
			// 
			AcceptButton = btnOK;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton  = btnCancel;
			ClientSize    = new System.Drawing.Size(448, 160);
			Controls.Add(lbMessage);
			Controls.Add(cbShare);
			Controls.Add(btnLocate);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(tbKey);
			Controls.Add(label1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Name            = "BingGeocodeConfiguration";
			StartPosition   = System.Windows.Forms.FormStartPosition.CenterParent;
			Text            = "Geocode Settings";
			Load           += new System.EventHandler(BingGeocodeConfiguration_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
