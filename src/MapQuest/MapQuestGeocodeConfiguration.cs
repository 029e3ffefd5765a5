using Evrovo;
using Evrovo.Utility;
using System;
using System.Linq;
using System.Windows.Forms;

namespace MapQuest
{
    /// <summary>
    /// A form for setting the MapQuest Geocode configuration.
    /// </summary>
    public partial class MapQuestGeocodeConfiguration : Form
    {
        /// <summary>
        /// Loaded when the form loads; the key is written back to it only after the test request
        /// succeeds.
        /// </summary>
        Settings configuration;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MapQuestGeocodeConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Performs initialization operations when the form is loaded.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Data pertaining to the event.</param>
        private void MapQuestGeocodeConfiguration_Load(object sender, EventArgs e)
        {
            configuration = Settings.Load();
            textBoxAPIKey.Text = configuration.APIKey;
        }

        /// <summary>
        /// Saves the settings and closes the form.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Data pertaining to the event.</param>
        private void saveAndCloseButton_Click(object sender, EventArgs e)
        {
            // The trimmed text is written back to the box, so the value tested and the value saved
            // are the same.
            textBoxAPIKey.Text = textBoxAPIKey.Text.Trim();
            if (textBoxAPIKey.Text == "")
            {
                MessageBox.Show("Please enter a valid API key", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The key is tested by a live request before it is saved; a failed request leaves the
            // stored settings unchanged.
            try
            {
                Cursor = Cursors.WaitCursor;
                saveAndCloseButton.Enabled = false;
                using (System.Net.WebClient webClient = new System.Net.WebClient())
                {
                    // Only whether the request throws matters here; the response body is not read.
                    webClient.DownloadString("http://www.mapquestapi.com/geocoding/v1/address?key=" + textBoxAPIKey.Text);
                }
            }
            catch (Exception ex)
            {
                // The cursor and button are restored only on failure; on success the form closes.
                Cursor = Cursors.Default;
                saveAndCloseButton.Enabled = true;
                // Failures are told apart by matching exception message text, so a message in
                // another wording or language falls through to the generic error dialog.
                if (ex.Message.Contains("The remote server returned an error: (400) Bad Request."))
                {
                    MessageBox.Show("The API key is not recognized", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else if (ex.Message.Contains("Unable to connect to the remote server") || ex.Message.Contains("The remote name could not be resolved"))
                {
                    MessageBox.Show("Cannot connect to the Internet", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    new UnexpectedError("MapQuest API returned an unexpected error", ex).ShowDialog();
                }
                // Focus returns to the key box so the user can correct it and try again.
                textBoxAPIKey.Focus();
                return;
            }

            // Reached only when the test request returned without an exception.
            configuration.APIKey = textBoxAPIKey.Text;
            configuration.Save();
            Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Opens the default web browser to access a URL for the application's privacy policy.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Data pertaining to the event.</param>
        private void privacyPolicyButton_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.mapsvendor.example/Privacy");
        }
    }

}
