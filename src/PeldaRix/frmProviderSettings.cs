/*
 * Builds and runs a settings dialog that shows assembly and licence details and lets the user pick
 * a map provider, a geocode provider, two map behaviour flags and a default pin. The Load handler
 * fills the two provider combo boxes from EvrovoMapProviders and EvrovoGeocodeProviders and
 * preselects the entries that Globals.ThisAddIn currently uses. Each selection change builds the
 * provider class by reflection to decide whether its Settings button is enabled. Pins are listed
 * in a hidden ListView whose items line up one-to-one with the owner-drawn pin combo box.
 * btnOK_Click checks that both providers can build an instance, then writes every choice into
 * Globals.ThisAddIn and EvrovoSettings and saves. A Ctrl+Shift-held load reveals two extra buttons
 * that clear the stored licence or toggle CheaterMode.
 */
using Evrovo;
using GalreBex;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PeldaRix
{
    /// <summary>
    /// Represents the Provider Settings dialog box.
    /// </summary>
    internal class frmProviderSettings : Form
    {
        /// <summary>
        /// The selected map provider name
        /// </summary>
        private string m_mapProviderName;

        /// <summary>
        /// The selected geocode provider name
        /// </summary>
        private string m_geocodeProviderName;

        /// <summary>
        /// Built in the Load handler, not in InitializeComponent, and never added to Controls. Item
        /// i holds the pin's display text, a value subitem and image index, and lines up with
        /// cboInfoboxPin item i for drawing and saving.
        /// </summary>
        private ListView lstPins;

        /// <summary>
        /// Owns the ToolTip and ImageList so that Dispose releases them with the form.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Clicking it runs btnOK_Click, which sets the form's DialogResult itself on both the
        /// success and the failure paths.
        /// </summary>
        private Button btnOK;
        private Label lblBlank;
        private Label lblLicensed;
        private PictureBox picLogo;
        private Label lblProduct;
        private Label lblVersion;
        private Label lblCompany;
        private Label lblCopyright;
        private Label lblInformation;
        private RichTextBox txtInfo;
        private Button btnRegister;
        private Button btnResetTrial;
        /// <summary>
        /// Hidden unless Ctrl and Shift are held while the form loads; its text alternates between
        /// ProtectedStrings 502 and 142 to show the CheaterMode state.
        /// </summary>
        private Button btnCheat;
        private Label lblMapProvider;
        private ComboBox cboMapProvider;
        /// <summary>
        /// Enabled only when the selected map provider's class can be built and reports
        /// HasConfigurationUI.
        /// </summary>
        private Button btnMapSettings;
        private Button btnCancel;
        private Button btnLicense;
        private PictureBox picLicensed;
        private Panel pnlSeparator;
        private Label lblGeocodeProvider;
        private ComboBox cboGeocodeProvider;
        private Button btnGeocodeSettings;
        private CheckBox chkAutoChangeZoom;
        private ToolTip toolTip;
        private CheckBox chkAutoPanForInfobox;
        private Label lblInfoboxPin;
        /// <summary>
        /// Owner-drawn: cboInfoboxPin_DrawItem paints each entry from the lstPins item with the
        /// same index.
        /// </summary>
        private ComboBox cboInfoboxPin;
        /// <summary>
        /// Holds 79 images keyed 0 to 78; the pin loop uses only indexes 47 to 78.
        /// </summary>
        private ImageList imgPin;

        /// <summary>
        /// Initializes a new instance of the <see cref="frmProviderSettings"/> class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public frmProviderSettings()
        {
            // Runs before InitializeComponent, so it is done before any control is created or any
            // control text is read through ProtectedStrings.
            ProtectionRuntime.Initialize();
            InitializeComponent();
        }

        #region Assembly Attribute Accessors

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string AssemblyTitle
        {
            // Returns the AssemblyTitle attribute when present and non-empty; otherwise the
            // assembly file name without extension, for example "PeldaRix" from a code base ending
            // in "PeldaRix.dll".
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    System.Reflection.AssemblyTitleAttribute titleAttribute = (System.Reflection.AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                // CodeBase is a URI string, but GetFileNameWithoutExtension only needs the text
                // after the last separator.
                return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public string AssemblyVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string AssemblyDescription
        {
            // Returns an empty string, not null, when the attribute is absent, so callers can
            // assign it straight to label text.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// Gets the product.
        /// </summary>
        /// <value>The product.</value>
        public string AssemblyProduct
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        /// <summary>
        /// Gets the copyright.
        /// </summary>
        /// <value>The copyright.</value>
        public string AssemblyCopyright
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        /// <summary>
        /// Gets the company.
        /// </summary>
        /// <value>The company.</value>
        public string AssemblyCompany
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        /// <summary>
        /// Handles the Click event of the btnRegister control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnRegister_Click(object sender, System.EventArgs e)
        {
            // Which dialog is shown depends only on SuppressRegistrationWindow; both are modal and
            // block until closed.
            if (!EvrovoSettings.Default.SuppressRegistrationWindow)
            {
                new frmWelcomeToEvrovo(true).ShowDialog();
            }
            else
            {
                new frmGetProVersion().ShowDialog();
            }

            // Re-checks the licence after the modal dialog closes, so the labels change only if a
            // valid key was entered during it.
            if (EvrovoLicense.license.IsLicensedForKey(EvrovoSettings.Default.ProductKey))
            {
                // Swaps the text from ProtectedStrings 0 to ProtectedStrings 28, the reverse of
                // the swap in updateTrialText, so the two methods toggle the same fragment back
                // and forth.
                lblLicensed.Text = lblLicensed.Text.Replace(ProtectedStrings.Get(0), ProtectedStrings.Get(28));
                picLicensed.Image = Properties.Resources.tick;
                // Rebuilds the version line the same way as Load, except that the optional
                // ProtectedStrings 88 fragment is never added here.
                lblVersion.Text = string.Format(ProtectedStrings.Get(48), AssemblyVersion) + ProtectedStrings.Get(74) + Globals.ThisAddIn.prodVersionName() + ProtectedStrings.Get(82);
                // Hiding the button prevents a second registration from this dialog once the key
                // is accepted.
                btnRegister.Visible = false;
            }
        }

        /// <summary>
        /// Handles the Load event of the frmProviderSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frmProviderSettings_Load(object sender, System.EventArgs e)
        {
            // Runs before any other label is set, so an unlicensed state is shown even if a later
            // step fails.
            updateTrialText();

            lblProduct.Text = AssemblyProduct;
            // The ProtectedStrings 88 fragment appears only when the ribbon's cmdPrediction button
            // is visible.
            lblVersion.Text = string.Format(ProtectedStrings.Get(48), AssemblyVersion) + (Globals.Ribbons.EvrovoRibbon.cmdPrediction.Visible ? ProtectedStrings.Get(88) : "") + ProtectedStrings.Get(74) + Globals.ThisAddIn.prodVersionName() + ProtectedStrings.Get(82);
            lblCopyright.Text = AssemblyCopyright;
            lblCompany.Text = AssemblyCompany;
            // Replaces the ProtectedStrings 96 placeholder in the info text with 100 for Viewer,
            // 300 for Lite and 3000 for every other version, each formatted with ProtectedStrings
            // 128.
            if (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Viewer)
            {
                txtInfo.Text = txtInfo.Text.Replace(ProtectedStrings.Get(96), 100.ToString(ProtectedStrings.Get(128)));
            }
            else if (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite)
            {
                txtInfo.Text = txtInfo.Text.Replace(ProtectedStrings.Get(96), 300.ToString(ProtectedStrings.Get(128)));
            }
            else
            {
                txtInfo.Text = txtInfo.Text.Replace(ProtectedStrings.Get(96), 3000.ToString(ProtectedStrings.Get(128)));
            }

            // ModifierKeys is read once at load time, so the extra buttons appear only when both
            // Ctrl and Shift are held while the dialog opens.
            if (ModifierKeys.HasFlag(Keys.Control) && ModifierKeys.HasFlag(Keys.Shift))
            {
                btnResetTrial.Visible = btnCheat.Visible = true;
                // Brings the button text in line with the stored CheaterMode state, so the text
                // test in btnCheat_Click starts from the right value.
                if (CheaterMode.IsOn())
                {
                    btnCheat.Text = ProtectedStrings.Get(142);
                }
            }

            //Setup the Map Provider
            var providers = EvrovoMapProviders.Load();
            // Setting the DataSource selects the first item; the index is cleared to -1 and the
            // handler is attached only afterwards, so the handler first fires for the matching
            // provider chosen by the loop below.
            cboMapProvider.DataSource = providers;
            cboMapProvider.DisplayMember = ProtectedStrings.Get(190);
            cboMapProvider.ValueMember = ProtectedStrings.Get(202);
            cboMapProvider.SelectedIndex = -1;
            cboMapProvider.SelectedIndexChanged += cboMapProvider_SelectedIndexChanged;

            for (int i = 0; i < providers.Count; i++)
            {
                // Matches by Name against the provider in use; the first match wins.
                if (providers[i].Name == Globals.ThisAddIn.mapProvider.Name)
                {
                    cboMapProvider.SelectedIndex = i;
                    break;
                }
            }
            // Assumes the current provider is in the loaded list; if no name matched, SelectedItem
            // is null at this point.
            m_mapProviderName = ((EvrovoMapProvider)cboMapProvider.SelectedItem).Name;

            //Setup the Geocode Provider
            var geocodeProviders = EvrovoGeocodeProviders.Load();
            cboGeocodeProvider.DataSource = geocodeProviders;
            cboGeocodeProvider.DisplayMember = ProtectedStrings.Get(190);
            cboGeocodeProvider.ValueMember = ProtectedStrings.Get(202);
            // Same order as for the map list: clear the selection, attach the handler, then select
            // the match so that the handler sets btnGeocodeSettings.Enabled.
            cboGeocodeProvider.SelectedIndex = -1;
            cboGeocodeProvider.SelectedIndexChanged += cboGeocodeProvider_SelectedIndexChanged;

            for (int i = 0; i < geocodeProviders.Count; i++)
            {
                if (geocodeProviders[i].Name == Globals.ThisAddIn.geocodeProvider.Name)
                {
                    cboGeocodeProvider.SelectedIndex = i;
                    break;
                }
            }
            // Keeps the geocode provider name as it was when the dialog opened; like the map case,
            // it relies on a match having been found.
            m_geocodeProviderName = ((EvrovoGeocodeProvider)cboGeocodeProvider.SelectedItem).Name;

            //Setup Behavior
            chkAutoChangeZoom.Checked = EvrovoSettings.Default.AutoZoomMap;
            chkAutoPanForInfobox.Checked = EvrovoSettings.Default.AutoPanForInfobox;

            //Setup Pins
            lstPins = new ListView();
            // Images come from imgPin by index, so an item's image index equals its color value,
            // from 47 to 78.
            lstPins.SmallImageList = imgPin;

            // Eight base strings; the loop walks them four times, once for each of four bands of
            // eight image indexes.
            string[] pinColor = {
			                        ProtectedStrings.Get(222),
			                        ProtectedStrings.Get(232),
			                        ProtectedStrings.Get(244),
			                        ProtectedStrings.Get(260),
			                        ProtectedStrings.Get(276),
			                        ProtectedStrings.Get(290),
			                        ProtectedStrings.Get(302),
			                        ProtectedStrings.Get(316),
		                        };

            // Produces 32 items. For example, color 50 gives base pinColor[3]; because 50 is below
            // 55, it takes display suffix 342 and value suffix 392.
            for (int color = 47; color < 79; color++)
            {
                string pinName;

                // Display suffix alternates by band: 47–54 and 63–70 use ProtectedStrings 342,
                // while 55–62 and 71–78 use ProtectedStrings 328.
                pinName = pinColor[(color - 47) % 8] + (color < 55 ? ProtectedStrings.Get(342) : color < 63 ? ProtectedStrings.Get(328) : color < 71 ? ProtectedStrings.Get(342) : ProtectedStrings.Get(328));
                // Value suffix differs in all four bands (392, 380, 368, 354), so each of the 32
                // items has its own value even where display names repeat.
                string pinValue = pinColor[(color - 47) % 8] + (color < 55 ? ProtectedStrings.Get(392) : color < 63 ? ProtectedStrings.Get(380) : color < 71 ? ProtectedStrings.Get(368) : ProtectedStrings.Get(354));

                // Subitem 1 (value plus ProtectedStrings 402) is the string compared with and
                // saved to EvrovoSettings.DefaultPin.
                lstPins.Items.Add(new ListViewItem(new[] { pinName, pinValue + ProtectedStrings.Get(402) }, color));
            }

            // Attached before the items are added, so every entry is owner-drawn from the first
            // paint.
            cboInfoboxPin.DrawItem += cboInfoboxPin_DrawItem;

            foreach (ListViewItem item in lstPins.Items)
            {
                // Adding in lstPins order keeps combo index i equal to lstPins item index i, which
                // both DrawItem and btnOK_Click rely on.
                cboInfoboxPin.Items.Add(item.Text);
            }

            foreach (ListViewItem pin in lstPins.Items)
            {
                // If no stored DefaultPin matches, the combo keeps index -1 and btnOK_Click then
                // leaves DefaultPin unchanged.
                if (pin.SubItems[1].Text == EvrovoSettings.Default.DefaultPin)
                {
                    cboInfoboxPin.SelectedIndex = pin.Index;
                    break;
                }
            }

        }

        /// <summary>
        /// Updates the trial text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateTrialText()
        {

            // Only the unlicensed case changes the controls; a licensed state keeps the designer
            // text and image and the hidden Register button.
            if (!EvrovoLicense.license.IsLicensedForKey(EvrovoSettings.Default.ProductKey))
            {
                // Text.Replace is a no-op when the ProtectedStrings 28 fragment is absent, so
                // repeated calls leave the label as it is.
                lblLicensed.Text = lblLicensed.Text.Replace(ProtectedStrings.Get(28), ProtectedStrings.Get(0));
                picLicensed.Image = Properties.Resources.cross;
                btnRegister.Visible = true;
            }

        }

        /// <summary>
        /// Handles the DrawItem event of the cboInfoboxPin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DrawItemEventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cboInfoboxPin_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Clears the whole item area first, so a previous selection highlight does not show
            // through.
            e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
            e.DrawFocusRectangle();

            // Index is -1 when the closed box has no selection; only the background and focus
            // rectangle are drawn then.
            if (e.Index > -1)
            {
                // The image is drawn at the item's top-left corner, and the text is offset 25
                // pixels right and 6 pixels down to sit beside it within the 26-pixel item height.
                e.Graphics.DrawImage(lstPins.SmallImageList.Images[lstPins.Items[e.Index].ImageIndex], new PointF(e.Bounds.X, e.Bounds.Y));
                e.Graphics.DrawString(lstPins.Items[e.Index].Text, cboInfoboxPin.Font, SystemBrushes.WindowText, new PointF(e.Bounds.X + 25, e.Bounds.Y + 6));
            }
        }

        /// <summary>
        /// Handles the Click event of the btnResetTrial control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnResetTrial_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception from deleting the licence file is ignored, so the settings reset
                // below still runs when the file is missing or locked.
                System.IO.File.Delete(LicenseStorage.GetLicenseFilePath());
            }
            catch { }


            // Clears the stored licence and saves, then unloads the in-memory licence, so both the
            // persisted and the live state are reset before updateTrialText checks the key again.
            EvrovoSettings.Default.License = null;
            EvrovoSettings.Save();

            EvrovoLicense.license.Unload();

            MessageBox.Show(ProtectedStrings.Get(414), ProtectedStrings.Get(484),
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Re-runs the licence check so the label, the cross image and the Register button
            // reflect the cleared licence straight away.
            updateTrialText();

            Globals.Ribbons.EvrovoRibbon.grpGetPro.Visible = true;
            Globals.Ribbons.EvrovoRibbon.grpGetPro.Visible = true;
        }

        /// <summary>
        /// Handles the Click event of the btnCheat control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnCheat_Click(object sender, System.EventArgs e)
        {

            // State is read from the button text rather than from CheaterMode; Load sets the text
            // to match the stored state whenever the button is shown.
            if (btnCheat.Text == ProtectedStrings.Get(502))
            {
                CheaterMode.Set(true);
                btnCheat.Text = ProtectedStrings.Get(142);
            }
            else
            {
                CheaterMode.Set(false);
                btnCheat.Text = ProtectedStrings.Get(502);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboMapProvider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cboMapProvider_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Cast assumes a selection; the handler is attached only after the list is cleared,
            // and the list is a drop-down list, so a selected item is expected here.
            var mapProvider = (EvrovoMapProvider)cboMapProvider.SelectedItem;
            // Type.GetType resolves the ClassName text; a name that cannot be resolved gives null
            // and disables the button.
            var providerType = Type.GetType(mapProvider.ClassName);

            if (providerType != null)
            {
                // A new instance is built only to read HasConfigurationUI and is then discarded.
                var evrovoMapProvider = (IEvrovoMap)Activator.CreateInstance(providerType);
                btnMapSettings.Enabled = evrovoMapProvider.HasConfigurationUI;
            }
            else
            {
                btnMapSettings.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboGeocodeProvider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cboGeocodeProvider_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var geocodeProvider = (EvrovoGeocodeProvider)cboGeocodeProvider.SelectedItem;
            // Resolves the geocoder class in the same way as the map handler, and likewise
            // disables the Settings button when the name does not resolve.
            var providerType = Type.GetType(geocodeProvider.ClassName);

            if (providerType != null)
            {
                var evrovoGeocodeProvider = (IEvrovoGeocoder)Activator.CreateInstance(providerType);
                btnGeocodeSettings.Enabled = evrovoGeocodeProvider.HasConfigurationUI;
            }
            else
            {
                btnGeocodeSettings.Enabled = false;
            }

        }

        /// <summary>
        /// Handles the Click event of the btnMapSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnMapSettings_Click(object sender, System.EventArgs e)
        {
            var mapProvider = (EvrovoMapProvider)cboMapProvider.SelectedItem;
            var providerType = Type.GetType(mapProvider.ClassName);

            if (providerType != null)
            {

                var evrovoMapProvider = (IEvrovoMap)Activator.CreateInstance(providerType);
                // The provider's own configuration dialog runs modally on a throwaway instance.
                DialogResult result = evrovoMapProvider.ShowConfigurationUI();

                if (result == DialogResult.OK)
                {
                    // Only an OK result rebuilds the live map via GetProvider, so the new
                    // configuration takes effect; Cancel leaves the current map untouched.
                    Globals.ThisAddIn.evrovoMap = mapProvider.GetProvider();

                    // Refreshes only when the ribbon's map toggle is checked, so a hidden map is
                    // not redrawn.
                    if (Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked)
                    {
                        Globals.Ribbons.EvrovoRibbon.RefreshMap();
                    }
                }

            }
        }

        /// <summary>
        /// Handles the Click event of the btnGeocodeSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnGeocodeSettings_Click(object sender, System.EventArgs e)
        {
            var geocodeProvider = (EvrovoGeocodeProvider)cboGeocodeProvider.SelectedItem;
            var providerType = Type.GetType(geocodeProvider.ClassName);


            if (providerType != null)
            {

                var evrovoGeocodeProvider = (IEvrovoGeocoder)Activator.CreateInstance(providerType);
                // Works like btnMapSettings_Click, but has no refresh step; an OK result replaces
                // only the live geocoder.
                DialogResult result = evrovoGeocodeProvider.ShowConfigurationUI();

                if (result == DialogResult.OK)
                {
                    Globals.ThisAddIn.evrovoGeocoder = geocodeProvider.GetProvider();
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            //Check Ihe map provider
            IEvrovoMap mapInstance = ((EvrovoMapProvider)cboMapProvider.SelectedItem).GetProvider();

            // GetProvider returning null blocks saving, so an unusable map provider can never be
            // stored.
            if (mapInstance == null)
            {
                MessageBox.Show(ProtectedStrings.Get(550), ProtectedStrings.Get(484), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //Cancel the dialog box from closing
                DialogResult = DialogResult.None;
                // Returns before any setting is written, leaving globals and saved settings as
                // they were.
                return;
            }

            // Checked only after the map passes, so at most one warning is shown per click.
            IEvrovoGeocoder geocodeInstance = ((EvrovoGeocodeProvider)cboGeocodeProvider.SelectedItem).GetProvider();
            if (geocodeInstance == null)
            {
                MessageBox.Show(ProtectedStrings.Get(738), ProtectedStrings.Get(484), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //Cancel the dialog box from closing
                DialogResult = DialogResult.None;
                return;
            }

            // The provider descriptors, their names in settings and the live instances are all
            // updated together, and only after both instances have been built.
            Globals.ThisAddIn.mapProvider = (EvrovoMapProvider)cboMapProvider.SelectedItem;
            EvrovoSettings.Default.MapProvider = Globals.ThisAddIn.mapProvider.Name;

            Globals.ThisAddIn.geocodeProvider = (EvrovoGeocodeProvider)cboGeocodeProvider.SelectedItem;
            EvrovoSettings.Default.GeocodeProvider = Globals.ThisAddIn.geocodeProvider.Name;

            Globals.ThisAddIn.evrovoMap = mapInstance;
            Globals.ThisAddIn.evrovoGeocoder = geocodeInstance;

            EvrovoSettings.Default.AutoZoomMap = chkAutoChangeZoom.Checked;
            EvrovoSettings.Default.AutoPanForInfobox = chkAutoPanForInfobox.Checked;

            // A -1 selection (no matching pin at load and none chosen) keeps the stored
            // DefaultPin.
            if (cboInfoboxPin.SelectedIndex >= 0)
            {
                EvrovoSettings.Default.DefaultPin = lstPins.Items[cboInfoboxPin.SelectedIndex].SubItems[1].Text;
            }
            // One Save persists the providers, both behaviour flags and the pin together.
            EvrovoSettings.Save();

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the Click event of the btnLicense control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnLicense_Click(object sender, System.EventArgs e)
        {
            // Disabling the button makes the expansion happen only once per dialog, so the height
            // cannot grow again.
            btnLicense.Enabled = false;

            // Grows the form from its designer client height of 357 to uncover txtInfo at y 376
            // and the hidden buttons at y 483.
            this.Height += 166;

            if (!btnCheat.Visible)
            {
                // When the extra buttons are hidden, txtInfo grows from 101 to 127 pixels, so it
                // ends at y 503 and fills their row.
                txtInfo.Height += 26;
            }

            btnOK.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components holds the ToolTip and ImageList; it is null only if InitializeComponent
            // did not reach its first line.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds every control, sets its layout and event handlers, and adds it to the form; the
        /// Load handler then fills data into these controls, so this method must run first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmProviderSettings));
            btnOK = new Button();
            lblBlank = new Label();
            lblLicensed = new Label();
            lblProduct = new Label();
            lblVersion = new Label();
            lblCompany = new Label();
            lblCopyright = new Label();
            lblInformation = new Label();
            txtInfo = new RichTextBox();
            btnRegister = new Button();
            btnResetTrial = new Button();
            btnCheat = new Button();
            lblMapProvider = new Label();
            cboMapProvider = new ComboBox();
            btnMapSettings = new Button();
            btnCancel = new Button();
            pnlSeparator = new Panel();
            picLicensed = new PictureBox();
            btnLicense = new Button();
            picLogo = new PictureBox();
            lblGeocodeProvider = new Label();
            cboGeocodeProvider = new ComboBox();
            btnGeocodeSettings = new Button();
            chkAutoChangeZoom = new CheckBox();
            toolTip = new ToolTip(components);
            chkAutoPanForInfobox = new CheckBox();
            lblInfoboxPin = new Label();
            cboInfoboxPin = new ComboBox();
            imgPin = new ImageList(components);
            ((ISupportInitialize)picLicensed).BeginInit();
            ((ISupportInitialize)picLogo).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.Cancel;
            btnOK.Location = new Point(246, 321);
            btnOK.Name = ProtectedStrings.Get(934);
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 10;
            btnOK.Text = ProtectedStrings.Get(954);
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // lblBlank
            // 
            lblBlank.AutoSize = true;
            lblBlank.Location = new Point(21, 388);
            lblBlank.Name = ProtectedStrings.Get(962);
            lblBlank.Size = new Size(0, 13);
            lblBlank.TabIndex = 27;
            // 
            // lblLicensed
            // 
            lblLicensed.AutoSize = true;
            lblLicensed.Location = new Point(43, 112);
            lblLicensed.Name = ProtectedStrings.Get(978);
            lblLicensed.Size = new Size(243, 13);
            lblLicensed.TabIndex = 30;
            lblLicensed.Text = ProtectedStrings.Get(1000);
            // 
            // lblProduct
            // 
            lblProduct.AutoSize = true;
            lblProduct.Location = new Point(138, 15);
            lblProduct.Name = ProtectedStrings.Get(1096);
            lblProduct.Size = new Size(72, 13);
            lblProduct.TabIndex = 42;
            lblProduct.Text = ProtectedStrings.Get(1128);
            // 
            // lblVersion
            // 
            lblVersion.Location = new Point(138, 33);
            lblVersion.Name = ProtectedStrings.Get(1154);
            lblVersion.Size = new Size(226, 18);
            lblVersion.TabIndex = 43;
            lblVersion.Text = ProtectedStrings.Get(1178);
            // 
            // lblCompany
            // 
            lblCompany.Location = new Point(138, 69);
            lblCompany.Name = ProtectedStrings.Get(1196);
            lblCompany.Size = new Size(226, 14);
            lblCompany.TabIndex = 44;
            lblCompany.Text = ProtectedStrings.Get(1228);
            // 
            // lblCopyright
            // 
            lblCopyright.Location = new Point(138, 51);
            lblCopyright.Name = ProtectedStrings.Get(1256);
            lblCopyright.Size = new Size(226, 19);
            lblCopyright.TabIndex = 45;
            lblCopyright.Text = ProtectedStrings.Get(1284);
            // 
            // lblInformation
            // 
            lblInformation.AutoSize = true;
            lblInformation.Font = new Font(ProtectedStrings.Get(1306), 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblInformation.ForeColor = SystemColors.ControlText;
            lblInformation.Location = new Point(12, 356);
            lblInformation.Name = ProtectedStrings.Get(1350);
            lblInformation.Size = new Size(67, 13);
            lblInformation.TabIndex = 46;
            lblInformation.Text = ProtectedStrings.Get(1366);
            // 
            // txtInfo
            // 
            txtInfo.BackColor = SystemColors.Control;
            txtInfo.Location = new Point(15, 376);
            txtInfo.Name = ProtectedStrings.Get(1392);
            txtInfo.ReadOnly = true;
            txtInfo.Size = new Size(387, 101);
            txtInfo.TabIndex = 7;
            txtInfo.TabStop = false;
            txtInfo.Text = resources.GetString(ProtectedStrings.Get(1422));
            // 
            // btnRegister
            // 
            btnRegister.Location = new Point(327, 107);
            btnRegister.Name = ProtectedStrings.Get(1462);
            btnRegister.Size = new Size(75, 23);
            btnRegister.TabIndex = 0;
            btnRegister.Text = ProtectedStrings.Get(1488);
            btnRegister.UseVisualStyleBackColor = true;
            btnRegister.Visible = false;
            btnRegister.Click += new EventHandler(btnRegister_Click);
            // 
            // btnResetTrial
            // 
            btnResetTrial.Location = new Point(15, 483);
            btnResetTrial.Name = ProtectedStrings.Get(1516);
            btnResetTrial.Size = new Size(75, 23);
            btnResetTrial.TabIndex = 12;
            btnResetTrial.Text = ProtectedStrings.Get(1546);
            btnResetTrial.UseVisualStyleBackColor = true;
            btnResetTrial.Visible = false;
            btnResetTrial.Click += new EventHandler(btnResetTrial_Click);
            // 
            // btnCheat
            // 
            btnCheat.Location = new Point(96, 483);
            btnCheat.Name = ProtectedStrings.Get(1570);
            btnCheat.Size = new Size(154, 23);
            btnCheat.TabIndex = 13;
            btnCheat.Text = ProtectedStrings.Get(502);
            btnCheat.UseVisualStyleBackColor = true;
            btnCheat.Visible = false;
            btnCheat.Click += new EventHandler(btnCheat_Click);
            // 
            // lblMapProvider
            // 
            lblMapProvider.AutoSize = true;
            lblMapProvider.Location = new Point(12, 171);
            lblMapProvider.Name = ProtectedStrings.Get(1612);
            lblMapProvider.Size = new Size(73, 13);
            lblMapProvider.TabIndex = 1;
            lblMapProvider.Text = ProtectedStrings.Get(1628);
            // 
            // cboMapProvider
            // 
            cboMapProvider.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMapProvider.FormattingEnabled = true;
            cboMapProvider.Location = new Point(122, 167);
            cboMapProvider.Name = ProtectedStrings.Get(1660);
            cboMapProvider.Size = new Size(199, 21);
            cboMapProvider.TabIndex = 2;
            toolTip.SetToolTip(cboMapProvider, ProtectedStrings.Get(1692));
            // 
            // btnMapSettings
            // 
            btnMapSettings.Location = new Point(327, 166);
            btnMapSettings.Name = ProtectedStrings.Get(1792);
            btnMapSettings.Size = new Size(75, 23);
            btnMapSettings.TabIndex = 3;
            btnMapSettings.Text = ProtectedStrings.Get(1842);
            btnMapSettings.UseVisualStyleBackColor = true;
            btnMapSettings.Click += new EventHandler(btnMapSettings_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(327, 321);
            btnCancel.Name = ProtectedStrings.Get(1872);
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 11;
            btnCancel.Text = ProtectedStrings.Get(1894);
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlSeparator
            // 
            pnlSeparator.BorderStyle = BorderStyle.FixedSingle;
            pnlSeparator.Location = new Point(13, 145);
            pnlSeparator.Name = ProtectedStrings.Get(1910);
            pnlSeparator.Size = new Size(389, 1);
            pnlSeparator.TabIndex = 54;
            // 
            // picLicensed
            // 
            picLicensed.Image = (Image)resources.GetObject(ProtectedStrings.Get(1926));
            picLicensed.Location = new Point(12, 106);
            picLicensed.Name = ProtectedStrings.Get(1964);
            picLicensed.Size = new Size(24, 24);
            picLicensed.SizeMode = PictureBoxSizeMode.StretchImage;
            picLicensed.TabIndex = 53;
            picLicensed.TabStop = false;
            // 
            // btnLicense
            // 
            btnLicense.Image = Properties.Resources.downarrow;
            btnLicense.ImageAlign = ContentAlignment.MiddleRight;
            btnLicense.Location = new Point(12, 321);
            btnLicense.Name = ProtectedStrings.Get(1990);
            btnLicense.Size = new Size(85, 23);
            btnLicense.TabIndex = 9;
            btnLicense.Text = ProtectedStrings.Get(2020);
            btnLicense.TextAlign = ContentAlignment.MiddleLeft;
            btnLicense.UseVisualStyleBackColor = true;
            btnLicense.Click += new EventHandler(btnLicense_Click);
            // 
            // picLogo
            // 
            picLogo.Image = Properties.Resources.newlogo;
            picLogo.Location = new Point(12, 12);
            picLogo.Name = ProtectedStrings.Get(2046);
            picLogo.Size = new Size(105, 74);
            picLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            picLogo.TabIndex = 32;
            picLogo.TabStop = false;
            // 
            // lblGeocodeProvider
            // 
            lblGeocodeProvider.AutoSize = true;
            lblGeocodeProvider.Location = new Point(12, 198);
            lblGeocodeProvider.Name = ProtectedStrings.Get(2078);
            lblGeocodeProvider.Size = new Size(104, 13);
            lblGeocodeProvider.TabIndex = 4;
            lblGeocodeProvider.Text = ProtectedStrings.Get(2094);
            // 
            // cboGeocodeProvider
            // 
            cboGeocodeProvider.DropDownStyle = ComboBoxStyle.DropDownList;
            cboGeocodeProvider.FormattingEnabled = true;
            cboGeocodeProvider.Location = new Point(122, 195);
            cboGeocodeProvider.Name = ProtectedStrings.Get(2138);
            cboGeocodeProvider.Size = new Size(199, 21);
            cboGeocodeProvider.TabIndex = 5;
            toolTip.SetToolTip(cboGeocodeProvider, ProtectedStrings.Get(2178));
            // 
            // btnGeocodeSettings
            // 
            btnGeocodeSettings.Location = new Point(327, 194);
            btnGeocodeSettings.Name = ProtectedStrings.Get(2304);
            btnGeocodeSettings.Size = new Size(75, 23);
            btnGeocodeSettings.TabIndex = 6;
            btnGeocodeSettings.Text = ProtectedStrings.Get(2362);
            btnGeocodeSettings.UseVisualStyleBackColor = true;
            btnGeocodeSettings.Click += new EventHandler(btnGeocodeSettings_Click);
            // 
            // chkAutoChangeZoom
            // 
            chkAutoChangeZoom.AutoSize = true;
            chkAutoChangeZoom.Location = new Point(13, 226);
            chkAutoChangeZoom.Name = ProtectedStrings.Get(2392);
            chkAutoChangeZoom.Size = new Size(194, 17);
            chkAutoChangeZoom.TabIndex = 7;
            chkAutoChangeZoom.Text = ProtectedStrings.Get(2418);
            toolTip.SetToolTip(chkAutoChangeZoom, ProtectedStrings.Get(2492));
            chkAutoChangeZoom.UseVisualStyleBackColor = true;
            // 
            // chkAutoPanForInfobox
            // 
            chkAutoPanForInfobox.AutoSize = true;
            chkAutoPanForInfobox.Location = new Point(13, 249);
            chkAutoPanForInfobox.Name = ProtectedStrings.Get(2656);
            chkAutoPanForInfobox.Size = new Size(269, 17);
            chkAutoPanForInfobox.TabIndex = 8;
            chkAutoPanForInfobox.Text = ProtectedStrings.Get(2680);
            toolTip.SetToolTip(chkAutoPanForInfobox, ProtectedStrings.Get(2784));
            chkAutoPanForInfobox.UseVisualStyleBackColor = true;
            // 
            // lblInfoboxPin
            // 
            lblInfoboxPin.AutoSize = true;
            lblInfoboxPin.Location = new Point(12, 282);
            lblInfoboxPin.Name = ProtectedStrings.Get(2938);
            lblInfoboxPin.Size = new Size(62, 13);
            lblInfoboxPin.TabIndex = 55;
            lblInfoboxPin.Text = ProtectedStrings.Get(2954);
            // 
            // cboInfoboxPin
            // 
            cboInfoboxPin.DrawMode = DrawMode.OwnerDrawVariable;
            cboInfoboxPin.DropDownStyle = ComboBoxStyle.DropDownList;
            cboInfoboxPin.FormattingEnabled = true;
            cboInfoboxPin.ItemHeight = 26;
            cboInfoboxPin.Location = new Point(81, 273);
            cboInfoboxPin.Name = ProtectedStrings.Get(2984);
            cboInfoboxPin.Size = new Size(240, 32);
            cboInfoboxPin.TabIndex = 56;
            // 
            // imgPin
            // 
            imgPin.ImageStream = (ImageListStreamer)resources.GetObject(ProtectedStrings.Get(3014));
            imgPin.TransparentColor = Color.Transparent;
            imgPin.Images.SetKeyName(0, ProtectedStrings.Get(3062));
            imgPin.Images.SetKeyName(1, ProtectedStrings.Get(3098));
            imgPin.Images.SetKeyName(2, ProtectedStrings.Get(3126));
            imgPin.Images.SetKeyName(3, ProtectedStrings.Get(3162));
            imgPin.Images.SetKeyName(4, ProtectedStrings.Get(3184));
            imgPin.Images.SetKeyName(5, ProtectedStrings.Get(3204));
            imgPin.Images.SetKeyName(6, ProtectedStrings.Get(3232));
            imgPin.Images.SetKeyName(7, ProtectedStrings.Get(3260));
            imgPin.Images.SetKeyName(8, ProtectedStrings.Get(3282));
            imgPin.Images.SetKeyName(9, ProtectedStrings.Get(3300));
            imgPin.Images.SetKeyName(10, ProtectedStrings.Get(3328));
            imgPin.Images.SetKeyName(11, ProtectedStrings.Get(3356));
            imgPin.Images.SetKeyName(12, ProtectedStrings.Get(3390));
            imgPin.Images.SetKeyName(13, ProtectedStrings.Get(3424));
            imgPin.Images.SetKeyName(14, ProtectedStrings.Get(3458));
            imgPin.Images.SetKeyName(15, ProtectedStrings.Get(3492));
            imgPin.Images.SetKeyName(16, ProtectedStrings.Get(3526));
            imgPin.Images.SetKeyName(17, ProtectedStrings.Get(3560));
            imgPin.Images.SetKeyName(18, ProtectedStrings.Get(3588));
            imgPin.Images.SetKeyName(19, ProtectedStrings.Get(3630));
            imgPin.Images.SetKeyName(20, ProtectedStrings.Get(3658));
            imgPin.Images.SetKeyName(21, ProtectedStrings.Get(3694));
            imgPin.Images.SetKeyName(22, ProtectedStrings.Get(3716));
            imgPin.Images.SetKeyName(23, ProtectedStrings.Get(3740));
            imgPin.Images.SetKeyName(24, ProtectedStrings.Get(3762));
            imgPin.Images.SetKeyName(25, ProtectedStrings.Get(3786));
            imgPin.Images.SetKeyName(26, ProtectedStrings.Get(3816));
            imgPin.Images.SetKeyName(27, ProtectedStrings.Get(3852));
            imgPin.Images.SetKeyName(28, ProtectedStrings.Get(3876));
            imgPin.Images.SetKeyName(29, ProtectedStrings.Get(3902));
            imgPin.Images.SetKeyName(30, ProtectedStrings.Get(3930));
            imgPin.Images.SetKeyName(31, ProtectedStrings.Get(3956));
            imgPin.Images.SetKeyName(32, ProtectedStrings.Get(3980));
            imgPin.Images.SetKeyName(33, ProtectedStrings.Get(4016));
            imgPin.Images.SetKeyName(34, ProtectedStrings.Get(4048));
            imgPin.Images.SetKeyName(35, ProtectedStrings.Get(4072));
            imgPin.Images.SetKeyName(36, ProtectedStrings.Get(4090));
            imgPin.Images.SetKeyName(37, ProtectedStrings.Get(4116));
            imgPin.Images.SetKeyName(38, ProtectedStrings.Get(4138));
            imgPin.Images.SetKeyName(39, ProtectedStrings.Get(4172));
            imgPin.Images.SetKeyName(40, ProtectedStrings.Get(4206));
            imgPin.Images.SetKeyName(41, ProtectedStrings.Get(4226));
            imgPin.Images.SetKeyName(42, ProtectedStrings.Get(4262));
            imgPin.Images.SetKeyName(43, ProtectedStrings.Get(4282));
            imgPin.Images.SetKeyName(44, ProtectedStrings.Get(4302));
            imgPin.Images.SetKeyName(45, ProtectedStrings.Get(4324));
            imgPin.Images.SetKeyName(46, ProtectedStrings.Get(4352));
            imgPin.Images.SetKeyName(47, ProtectedStrings.Get(4378));
            imgPin.Images.SetKeyName(48, ProtectedStrings.Get(4402));
            imgPin.Images.SetKeyName(49, ProtectedStrings.Get(4428));
            imgPin.Images.SetKeyName(50, ProtectedStrings.Get(4458));
            imgPin.Images.SetKeyName(51, ProtectedStrings.Get(4488));
            imgPin.Images.SetKeyName(52, ProtectedStrings.Get(4516));
            imgPin.Images.SetKeyName(53, ProtectedStrings.Get(4542));
            imgPin.Images.SetKeyName(54, ProtectedStrings.Get(4570));
            imgPin.Images.SetKeyName(55, ProtectedStrings.Get(4596));
            imgPin.Images.SetKeyName(56, ProtectedStrings.Get(4622));
            imgPin.Images.SetKeyName(57, ProtectedStrings.Get(4650));
            imgPin.Images.SetKeyName(58, ProtectedStrings.Get(4682));
            imgPin.Images.SetKeyName(59, ProtectedStrings.Get(4714));
            imgPin.Images.SetKeyName(60, ProtectedStrings.Get(4744));
            imgPin.Images.SetKeyName(61, ProtectedStrings.Get(4772));
            imgPin.Images.SetKeyName(62, ProtectedStrings.Get(4802));
            imgPin.Images.SetKeyName(63, ProtectedStrings.Get(4830));
            imgPin.Images.SetKeyName(64, ProtectedStrings.Get(4856));
            imgPin.Images.SetKeyName(65, ProtectedStrings.Get(4884));
            imgPin.Images.SetKeyName(66, ProtectedStrings.Get(4916));
            imgPin.Images.SetKeyName(67, ProtectedStrings.Get(4948));
            imgPin.Images.SetKeyName(68, ProtectedStrings.Get(4978));
            imgPin.Images.SetKeyName(69, ProtectedStrings.Get(5006));
            imgPin.Images.SetKeyName(70, ProtectedStrings.Get(5036));
            imgPin.Images.SetKeyName(71, ProtectedStrings.Get(5064));
            imgPin.Images.SetKeyName(72, ProtectedStrings.Get(5092));
            imgPin.Images.SetKeyName(73, ProtectedStrings.Get(5122));
            imgPin.Images.SetKeyName(74, ProtectedStrings.Get(5156));
            imgPin.Images.SetKeyName(75, ProtectedStrings.Get(5190));
            imgPin.Images.SetKeyName(76, ProtectedStrings.Get(5222));
            imgPin.Images.SetKeyName(77, ProtectedStrings.Get(5252));
            imgPin.Images.SetKeyName(78, ProtectedStrings.Get(5284));
            // 
            // frmProviderSettings
            // 
            AcceptButton = btnOK;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(416, 357);
            this.Controls.Add(cboInfoboxPin);
            this.Controls.Add(lblInfoboxPin);
            this.Controls.Add(chkAutoPanForInfobox);
            this.Controls.Add(chkAutoChangeZoom);
            this.Controls.Add(btnGeocodeSettings);
            this.Controls.Add(cboGeocodeProvider);
            this.Controls.Add(lblGeocodeProvider);
            this.Controls.Add(pnlSeparator);
            this.Controls.Add(picLicensed);
            this.Controls.Add(btnLicense);
            this.Controls.Add(btnCancel);
            this.Controls.Add(btnMapSettings);
            this.Controls.Add(cboMapProvider);
            this.Controls.Add(lblMapProvider);
            this.Controls.Add(btnCheat);
            this.Controls.Add(btnResetTrial);
            this.Controls.Add(txtInfo);
            this.Controls.Add(lblInformation);
            this.Controls.Add(lblCopyright);
            this.Controls.Add(lblCompany);
            this.Controls.Add(lblVersion);
            this.Controls.Add(lblProduct);
            this.Controls.Add(picLogo);
            this.Controls.Add(lblLicensed);
            this.Controls.Add(btnRegister);
            this.Controls.Add(lblBlank);
            this.Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = ProtectedStrings.Get(5314);
            this.Padding = new Padding(9);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            this.Text = ProtectedStrings.Get(5328);
            Load += new EventHandler(frmProviderSettings_Load);
            ((ISupportInitialize)picLicensed).EndInit();
            ((ISupportInitialize)picLogo).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
