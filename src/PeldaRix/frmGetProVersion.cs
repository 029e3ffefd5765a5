/*
 * Collects an activation code in a small dialog and activates it online. The Activate handler
 * checks the code and the connection, deletes the stored license file, builds a request from this
 * machine's id and the code, and passes it to DownloadLicense. That method fetches the license
 * text, saves it to settings and to the license file, reloads the license and checks it against
 * the code in sActivationCode, which both methods share. On success it records the activation,
 * closes the form and refreshes the ribbon map if its toggle is checked; otherwise it shows a
 * warning. The Offline button opens a separate activation dialog instead.
 */
using System;
using System.Windows.Forms;
using GalreBex;
using Evrovo.Utility;

namespace PeldaRix
{
	public class frmGetProVersion : Form
	{
		/// <summary>
		/// Set by btnActivate_Click before DownloadLicense runs, because DownloadLicense reads it
		/// to check the reloaded license.
		/// </summary>
		string sActivationCode;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnActivate;
		private System.Windows.Forms.TextBox txtActivationCode;
		private System.Windows.Forms.Label lblActivationCode;
		private System.Windows.Forms.LinkLabel lnkGetProVersion;
		private System.Windows.Forms.Button btnOfflineActivation;

		public frmGetProVersion()
		{
			InitializeComponent();
			sActivationCode = "";
		}
		private void btnActivate_Click( object sender, EventArgs e )
		{
			// Disabled to block repeat clicks while a request runs; each exit path below, the
			// catch included, enables it again.
			btnActivate.Enabled = false;
			try
			{
				sActivationCode = txtActivationCode.Text.Trim();
				if ( sActivationCode == "" )
				{
					btnActivate.Enabled = true;
					MessageBox.Show( "Please enter key in the 'Activation Code' text box.", "Evrovo", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				if( !Utility.ConnectionToEvrovoExists() )
				{
                    btnActivate.Enabled = true;
					MessageBox.Show( "Unable to connect to evrovo.com. Please make sure you are connected to the internet.", "Evrovo", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				// Deleted before the download, so if the download throws, no license file remains
				// until a later attempt succeeds.
				System.IO.File.Delete( LicenseStorage.GetLicenseFilePath() );
				var sActivationMachineId = EvrovoLicense.ThisMachineId;
				// The machine id and the trimmed code become the last two path segments of the
				// request.
				var sUrl = "https://evrovo.com/api/excel/license/"
						   + sActivationMachineId
						   + "/" + sActivationCode;
				DownloadLicense( sUrl );
			}
			catch ( Exception ex )
			{
				new UnexpectedError( ex ).ShowDialog();
				btnActivate.Enabled = true;
			}
		}
		void DownloadLicense( string sUrl )
		{
			string sDownloadString = null;
			try
			{
				var Downloader = new System.Net.WebClient();
				sDownloadString = Downloader.DownloadString( sUrl );
				// The response is saved to settings and to the file before it is checked, so a
				// response that fails the check is saved as well.
				EvrovoSettings.Default.License = sDownloadString;
				EvrovoSettings.Save();
				System.IO.File.WriteAllText( LicenseStorage.GetLicenseFilePath(), sDownloadString );
				EvrovoLicense.license.Load();
				if ( EvrovoLicense.license.IsLicensedForKey( sActivationCode ) )
				{
					btnActivate.Enabled = true;
					Utility.Activated( sActivationCode );
					Close();
					if( Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked )
					{
						Globals.Ribbons.EvrovoRibbon.RefreshMap();
					}
				}
				else
				{
					btnActivate.Enabled = true;
					var sFormattedString = "Enter a valid activation key. Error: ";
					// Only a response that starts with "Maximum" gets the machine-limit advice and
					// the response text; any other failure shows only the generic prefix.
					if( sDownloadString.StartsWith( "Maximum" ) )
					{
						sFormattedString += "Maximum number of allowed machines reached for this activation key, recommend purchase of additional activation codes.\n\nAlternatively, please go to https://evrovo.com and 'Deactivate all'.\n\n" + sDownloadString;
					}
					MessageBox.Show( sFormattedString, "Evrovo", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
			}
			catch ( Exception ex )
			{
				btnActivate.Enabled = true;
				new UnexpectedError( "While attempting to connect to evrovo.com: ", ex ).ShowDialog();
			}
		}

		private void lnkGetProVersion_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			System.Diagnostics.Process.Start( "https://evrovo.com/excel-add-in-pro-version" );
		}

		private void frmGetProVersion_Load( object sender, EventArgs e )
		{
			ActiveControl = txtActivationCode;
			// Only an owner titled "LordeLio" is hidden; any other owner stays visible.
			if ( Owner != null && Owner.Text == "LordeLio" )
			{
				Owner.Visible = false;
			}
		}

		private void btnOfflineActivation_Click( object sender, EventArgs e )
		{
			new frmOfflineActivate().ShowDialog();
			// ShowDialog blocks, so this form closes only after the offline dialog is dismissed.
			Close();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			btnActivate = new System.Windows.Forms.Button();
			txtActivationCode = new System.Windows.Forms.TextBox();
			lblActivationCode = new System.Windows.Forms.Label();
			lnkGetProVersion = new System.Windows.Forms.LinkLabel();
			btnOfflineActivation = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// btnActivate
			// 
			btnActivate.Location = new System.Drawing.Point( 223, 67 );
			btnActivate.Name = "btnActivate";
			btnActivate.Size = new System.Drawing.Size( 92, 23 );
			btnActivate.TabIndex = 2;
			btnActivate.Text = "Activate";
			btnActivate.UseVisualStyleBackColor = true;
			btnActivate.Click += new System.EventHandler( btnActivate_Click );
			// 
			// txtActivationCode
			// 
			txtActivationCode.Location = new System.Drawing.Point( 98, 36 );
			txtActivationCode.Name = "txtActivationCode";
			txtActivationCode.Size = new System.Drawing.Size( 315, 20 );
			txtActivationCode.TabIndex = 1;
			// 
			// lblActivationCode
			// 
			lblActivationCode.AutoSize = true;
			lblActivationCode.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			lblActivationCode.Location = new System.Drawing.Point( 12, 39 );
			lblActivationCode.Name = "lblActivationCode";
			lblActivationCode.Size = new System.Drawing.Size( 68, 13 );
			lblActivationCode.TabIndex = 0;
			lblActivationCode.Text = "Activation Code";
			// 
			// lnkGetProVersion
			// 
			lnkGetProVersion.AutoSize = true;
			lnkGetProVersion.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			lnkGetProVersion.Location = new System.Drawing.Point( 202, 7 );
			lnkGetProVersion.Name = "lnkGetProVersion";
			lnkGetProVersion.Size = new System.Drawing.Size( 215, 16 );
			lnkGetProVersion.TabIndex = 4;
			lnkGetProVersion.TabStop = true;
			lnkGetProVersion.Text = "Get the Pro version";
			lnkGetProVersion.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( lnkGetProVersion_LinkClicked );
			// 
			// btnOfflineActivation
			// 
			btnOfflineActivation.Location = new System.Drawing.Point( 321, 67 );
			btnOfflineActivation.Name = "btnOfflineActivation";
			btnOfflineActivation.Size = new System.Drawing.Size( 92, 23 );
			btnOfflineActivation.TabIndex = 3;
			btnOfflineActivation.Text = "Offline";
			btnOfflineActivation.UseVisualStyleBackColor = true;
			btnOfflineActivation.Click += new System.EventHandler( btnOfflineActivation_Click );
			// 
			// frmGetProVersion
			// 
			AcceptButton = btnActivate;
			AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size( 427, 102 );
			Controls.Add( btnOfflineActivation );
			Controls.Add( lnkGetProVersion );
			Controls.Add( lblActivationCode );
			Controls.Add( txtActivationCode );
			Controls.Add( btnActivate );
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Name = "frmGetProVersion";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Activate Pro Version";
			Load += new System.EventHandler( frmGetProVersion_Load );
			ResumeLayout( false );
			PerformLayout();
		}
	}
}
