/*
 * Collects account details and activates a license online, or hands off to an offline activation
 * dialog. Activate runs the whole flow: it trims the inputs, rejects missing fields or an empty
 * netid, checks the connection, and builds a request URL that DownloadLicense fetches. The netid
 * field is the state shared between the two steps: the click handler sets it, and DownloadLicense
 * uses it to check the downloaded license. Every close path, including after a successful
 * activation, runs the FormClosing handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.CSharp;
using System.Net;
using System.IO;
using System.Windows.Forms;
using GalreBex;
using System.Diagnostics;

namespace PeldaRix
{
    public partial class frmWelcomeToEvrovo : Form
    {
        /// <summary>
        /// Holds "webuser" unless the academic unit option is chosen, in which case it holds the
        /// trimmed netid; DownloadLicense checks the license against this value.
        /// </summary>
        string netid = "";

        public frmWelcomeToEvrovo()
        {
            InitializeComponent();
            netid = "webuser";
        }

        public frmWelcomeToEvrovo(bool paidVersion)
        {
            InitializeComponent();
            netid = "webuser";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void lnkItStat_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.campus.example/consulting/");
        }

        private void frmWelcomeToEvrovo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including the Close button, successful activation and offline
            // activation, so the setting is always saved as true.
            EvrovoSettings.Default.SuppressWelcomeWindow = true;
            EvrovoSettings.Save();
        }

        private void lnkEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(lnkEmail.Text);
        }

        private void btnOnlineActivate_Click(object sender, EventArgs e)
        {
            // Disables the button to block repeat requests; each early return and each outcome in
            // DownloadLicense turns it back on.
            btnOnlineActivate.Enabled = false;
            //trim leading or trailing spaces for user convenience
            tbAdminId.Text = tbAdminId.Text.Trim();
            tbAdminPass.Text = tbAdminPass.Text.Trim();
            tbEmail.Text = tbEmail.Text.Trim();
            tbFirstname.Text = tbFirstname.Text.Trim();
            tbLastname.Text = tbLastname.Text.Trim();

            ////make sure they've filled in all the neccesary boxes
            string missingtxtbox = "";
            if (tbAdminId.Text == "")
            { missingtxtbox += "\r\n- AdminID"; }
            // Builds a readable list; e.g. empty AdminID with a filled password gives "\r\n-
            // AdminID\r\nand\r\n", while an empty password alone gives "ITSO Password (needed to
            // verify paid account)" without a leading bullet.
            if (tbAdminPass.Text == "")
            {
                if (missingtxtbox != "")
                    missingtxtbox += "\r\n- ITSO Password";
                else
                    missingtxtbox += "ITSO Password";
                missingtxtbox += " (needed to verify paid account)";
            }
            else if (missingtxtbox != "")
                missingtxtbox += "\r\nand\r\n";
            if (tbEmail.Text == "")
            {
                if (missingtxtbox != "")
                    missingtxtbox += "\r\n- Email address (to receive your license key)";
                else
                    missingtxtbox += "Email address (to receive your license key)";
                missingtxtbox += "\r\n";
            }
            if (missingtxtbox != "")
            {
                btnOnlineActivate.Enabled = true;
                MessageBox.Show("Please enter the following required information:\r\n" + missingtxtbox + "\r\n\r\nYour activation request was not sent.", "Missing Input", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Only the academic unit choice reads the netid box; otherwise netid is reset to
            // "webuser", so a netid typed earlier is ignored.
            if (cbAcademicUnit.Checked)
            {
                netid = tbNetId.Text.Trim();
                if (netid == "")
                {
                    btnOnlineActivate.Enabled = true;
                    MessageBox.Show("Please enter a netid.\r\n\r\nYour activation request was not sent.", "Missing Input", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else
                netid = "webuser";

            if (!global::Evrovo.Utility.Utility.ConnectionToEvrovoExists())
            {
                btnOnlineActivate.Enabled = true;
                MessageBox.Show("Could not connect to the activation server.\r\n\r\nYour activation request was not sent.", "Missing Input", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The segment order (AdminID, password, first name, email, last name, machine id,
            // netid) defines the request path; empty names become "none" so no segment is left
            // blank.
            string machineId = EvrovoLicense.ThisMachineId;
            string[] parts =
            {
                tbAdminId.Text,
                tbAdminPass.Text,
                tbFirstname.Text != "" ? tbFirstname.Text : "none",
                tbEmail.Text,
                tbLastname.Text != "" ? tbLastname.Text : "none",
                machineId,
                netid
            };
            // EscapeDataString encodes "/" as %2F, so a slash inside a value cannot add a path
            // segment.
            string url = "https://activation.example/activate/" + string.Join("/", parts.Select(p => Uri.EscapeDataString(p)));
            DownloadLicense(url);
        }

        private void DownloadLicense(string url)
        {
            string license = null;
            try
            {
                WebClient client = new WebClient();
                license = client.DownloadString(url);
                // The response is stored in settings and in the license file before Load runs, so
                // even a failed or error response replaces what was stored.
                EvrovoSettings.Default.License = license;
                EvrovoSettings.Save();
                File.WriteAllText(LicenseStorage.GetLicenseFilePath(), license);
                EvrovoLicense.license.Load();
                if (EvrovoLicense.license.IsLicensedForKey(netid))
                {
                    btnOnlineActivate.Enabled = true;
                    global::Evrovo.Utility.Utility.Activated(netid);
                    this.Close();
                    // The ribbon refresh happens after Close and only when the map toggle is
                    // checked.
                    if (Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked)
                        Globals.Ribbons.EvrovoRibbon.RefreshMap();
                }
                else
                {
                    btnOnlineActivate.Enabled = true;
                    string message = "The license could not be activated.\r\n\r\n";
                    message += cbAcademicUnit.Checked ? "Please check your AdminID, password and netid." : "Please check your AdminID and password.";
                    // Server text is added only when the response begins with "Error"; other
                    // failures show just the generic hint.
                    if (license.StartsWith("Error"))
                        message = message + "\r\n\r\n" + license;
                    MessageBox.Show(message, "Missing Input", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Catches any failure in downloading, saving, writing or loading, and reports it
                // in a separate dialog instead of the message box.
                btnOnlineActivate.Enabled = true;
                new global::Evrovo.Utility.UnexpectedError("An error occurred while activating the license.", ex).ShowDialog();
            }
        }

        private void tbNetId_TextChanged(object sender, EventArgs e)
        {
            // Wired to the academic unit radio's CheckedChanged; because that radio shares the
            // group with Individual, choosing Individual fires this too and disables the box.
            if (cbAcademicUnit.Checked)
            {
                tbNetId.Enabled = true;
                tbNetId.Focus();
                return;
            }
            tbNetId.Enabled = false;
        }

        private void lnkBoxStudy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process myProcess = new Process();
            // Any failure to open the link is swallowed, so the form stays open without a message.
            try
            {
                myProcess.StartInfo.UseShellExecute = true;
                myProcess.StartInfo.FileName = "http://www.campus.example/research/spatialdatabase/";
                myProcess.Start();
            }
            catch
            {
            }
        }

        private void btnOfflineActivate_Click(object sender, EventArgs e)
        {
            // The offline dialog is modal; this form closes afterward whatever its result.
            frmOfflineActivate offlineActivateForm = new frmOfflineActivate();
            offlineActivateForm.ShowDialog();
            this.Close();
        }

        /// <summary>
        /// Wired to Load: it hides the owner window only when its title exactly matches "Evrovo -
        /// Excel".
        /// </summary>
        private void frmWelcomeToEvrovo_Activated(object sender, EventArgs e)
        {
            //test to see where we are launched from
            if (this.Owner != null)
               if(this.Owner.Text=="Evrovo - Excel")//we launched from the addin window
                this.Owner.Visible=false;
        }
    }
}
