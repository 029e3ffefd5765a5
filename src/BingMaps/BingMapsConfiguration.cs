/*
 * Edits the map settings held in BMSettings. Load fills the key, share flag, imagery list and
 * dashboard flag. OK tests a non-empty trimmed key against the Bing Maps REST service before
 * writing the values back and closing. A failed test keeps the dialog open with nothing saved. The
 * share and dashboard boxes are hidden, but their loaded values still carry through to the saved
 * settings.
 */
namespace BingMaps {
	using System;
	using System.Net;
	using System.Windows.Forms;

	public class BingMapsConfiguration : Form {
		public BingMapsConfiguration() {
			InitializeComponent();
		}

		BMSettings settings;

		void BingMapsConfiguration_Load(object sender, EventArgs e) {
			settings = BMSettings.Load();

			tbKey.Text   = settings.MapKey;
			tbKey.Select(0, 0);
			cbShare.Checked = settings.ShareKey;

			cbImagery.Items.AddRange(settings.AvailableMapTypes.ToArray());
			// With no stored default, "Road" is chosen; if the chosen name isn't among the added
			// items, nothing is selected.
			cbImagery.SelectedItem = settings.DefaultMapType != null ? settings.DefaultMapType : "Road";

			cbDashboard.Checked  = settings.ShowDashboard;
		}

		void btnOK_Click(object sender, EventArgs e) {
			tbKey.Text = tbKey.Text.Trim();
			if (tbKey.Text != "") {
				try {
					Cursor       = Cursors.WaitCursor;
					btnOK.Enabled = false;

					// The client is disposed once the request ends, whether it succeeds or throws.
					using (WebClient client = new WebClient()) {
						client.DownloadString("http://dev.virtualearth.net/REST/v1/Imagery/Map/AerialWithLabels/0,0/1?key=" + tbKey.Text);
					}
				}
				catch (Exception exc) {
					Cursor       = Cursors.Default;
					btnOK.Enabled = true;

					// The status is matched by searching the message text; for example, an HTTP
					// 401 response shows the key message.
					if (exc.Message.Contains("401")) {
						MessageBox.Show("Validation of the Bing Maps API security key has failed.  Please check the security key, and ensure that it is a Maps key and not a Portal (user) key.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else if (exc.Message.Contains("502") || exc.Message.Contains("503")) {
						MessageBox.Show("Your network connection does not appear to be working, or perhaps the Bing Maps web service is down.  Try the operation again later.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else {
						new global::Evrovo.Utility.UnexpectedError("A connection could not be established with the Bing Maps web service to validate the specified API key.  Please verify your network connection, or try again later.", exc).ShowDialog();
					}

					tbKey.Focus();
					// Leaves the settings unsaved so the user can correct the key.
					return;
				}
			}

			settings.MapKey       = tbKey.Text;
			settings.ShareKey     = cbShare.Checked;

			// Here the map key is copied to GeocodeKey, the reverse of what the geocode dialog
			// does.
			if (settings.ShareKey) {
				settings.GeocodeKey = settings.MapKey;
			}

			// With no map type selected the stored default is kept.
			if (cbImagery.SelectedItem != null) {
				settings.DefaultMapType = cbImagery.SelectedItem.ToString();
			}

			settings.ShowDashboard  = cbDashboard.Checked;

			settings.Save();

			// Clears the wait cursor set before a successful test.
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
		Label                           label1;
		TextBox                         tbKey;
		Button                          btnOK;
		Button                          btnCancel;
		Label                           label2;
		ComboBox                        cbImagery;
		Button                          btnLocate;
		CheckBox                        cbShare;
		Label                           lbMessage;
		CheckBox                        cbDashboard;

		void InitializeComponent() {
			label1            = new System.Windows.Forms.Label();
			tbKey             = new System.Windows.Forms.TextBox();
			btnOK             = new System.Windows.Forms.Button();
			btnCancel         = new System.Windows.Forms.Button();
			label2            = new System.Windows.Forms.Label();
			cbImagery         = new System.Windows.Forms.ComboBox();
			btnLocate         = new System.Windows.Forms.Button();
			cbShare           = new System.Windows.Forms.CheckBox();
			lbMessage         = new System.Windows.Forms.Label();
			cbDashboard       = new System.Windows.Forms.CheckBox();
			SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 29);
			label1.Name     = "label1";
			label1.Size     = new System.Drawing.Size(81, 13);
			label1.TabIndex = 0;
			label1.Text     = "Security Key:";
			// 
			// tbKey
			// 
			tbKey.Location  = new System.Drawing.Point(100, 26);
			tbKey.Multiline = true;
			tbKey.Name      = "tbKey";
			tbKey.Size      = new System.Drawing.Size(252, 34);
			tbKey.TabIndex  = 1;
			// 
			// btnOK
			// 
			btnOK.Location = new System.Drawing.Point(277, 136);
			btnOK.Name     = "btnOK";
			btnOK.Size     = new System.Drawing.Size(75, 23);
			btnOK.TabIndex = 99;
			btnOK.Text     = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click   += new System.EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location     = new System.Drawing.Point(358, 136);
			btnCancel.Name         = "btnCancel";
			btnCancel.Size         = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex     = 100;
			btnCancel.Text         = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(12, 95);
			label2.Name     = "label2";
			label2.Size     = new System.Drawing.Size(70, 13);
			label2.TabIndex = 4;
			label2.Text     = "Map Colors:";
			// 
			// cbImagery
			// 
			cbImagery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cbImagery.FormattingEnabled = true;
			cbImagery.Location          = new System.Drawing.Point(100, 92);
			cbImagery.Name              = "cbImagery";
			cbImagery.Size              = new System.Drawing.Size(333, 21);
			cbImagery.TabIndex          = 5;
			// 
			// btnLocate
			// 
			btnLocate.Location = new System.Drawing.Point(358, 26);
			btnLocate.Name     = "btnLocate";
			btnLocate.Size     = new System.Drawing.Size(75, 23);
			btnLocate.TabIndex = 2;
			btnLocate.Text     = "Locate";
			btnLocate.UseVisualStyleBackColor = true;
			btnLocate.Click   += new System.EventHandler(btnLocate_Click);
			// 
			// cbShare
			// 
			cbShare.AutoSize = true;
			cbShare.Location = new System.Drawing.Point(15, 154);
			cbShare.Name     = "cbShare";
			cbShare.Size     = new System.Drawing.Size(152, 17);
			cbShare.TabIndex = 3;
			cbShare.Text     = "Same Key for geocoding";
			cbShare.UseVisualStyleBackColor = true;
			cbShare.Visible = false;
			// 
			// lbMessage
			// 
			lbMessage.AutoSize = true;
			lbMessage.Location = new System.Drawing.Point(100, 63);
			lbMessage.Name     = "lbMessage";
			lbMessage.Size     = new System.Drawing.Size(170, 13);
			lbMessage.TabIndex = 101;
			lbMessage.Text     = "Clearing your key will disable geocoding.";
			// 
			// cbDashboard
			// 
			cbDashboard.AutoSize = true;
			cbDashboard.Location = new System.Drawing.Point(100, 120);
			cbDashboard.Name     = "cbDashboard";
			cbDashboard.Size     = new System.Drawing.Size(108, 17);
			cbDashboard.TabIndex = 6;
			cbDashboard.Text     = "Show Dashboard";
			cbDashboard.UseVisualStyleBackColor = true;
			cbDashboard.Visible = false;
			// 
			// BingMapsConfiguration
			// 
			AcceptButton = btnOK;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton  = btnCancel;
			ClientSize    = new System.Drawing.Size(448, 173);
			Controls.Add(cbDashboard);
			Controls.Add(lbMessage);
			Controls.Add(cbShare);
			Controls.Add(btnLocate);
			Controls.Add(cbImagery);
			Controls.Add(label2);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(tbKey);
			Controls.Add(label1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Name            = "BingMapsConfiguration";
			StartPosition   = System.Windows.Forms.FormStartPosition.CenterParent;
			Text            = "Mapping Settings";
			Load           += new System.EventHandler(BingMapsConfiguration_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
