/*
 * Loads OLSettings when the dialog is built and fills the controls from it; OK copies the choices
 * back and saves the file before closing, and Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PeldaRix
{
    /// <summary>
    /// Settings dialog of the OpenLayers map provider: the default map type and the Bing Maps key
    /// used for Bing tiles.
    /// </summary>
    public class OpenLayersConfiguration : Form
    {
        private OLSettings settings;
        private Label lblMapType;
        private ComboBox cbMapType;
        private Label lblKey;
        private TextBox tbKey;
        private Button btnOK;
        private Button btnCancel;

        public OpenLayersConfiguration()
        {
            InitializeComponent();
            settings = OLSettings.Load();
            cbMapType.Items.AddRange(settings.AvailableMapTypes.ToArray());
            // The items are added before this line so the stored type can be matched; a type not
            // in the list leaves nothing selected.
            cbMapType.SelectedItem = settings.DefaultMapType;
            tbKey.Text = settings.BingMapsKey;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no selection the stored default map type is kept unchanged.
            if (cbMapType.SelectedItem != null)
            {
                settings.DefaultMapType = (string)cbMapType.SelectedItem;
            }
            // Trimming keeps leading and trailing spaces out of the saved key.
            settings.BingMapsKey = tbKey.Text.Trim();
            settings.Save();
            // btnOK has no DialogResult of its own, so the save above always runs before this line
            // closes a modal dialog.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblMapType = new Label();
            this.cbMapType = new ComboBox();
            this.lblKey = new Label();
            this.tbKey = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblMapType
            // 
            this.lblMapType.AutoSize = true;
            this.lblMapType.Location = new Point(12, 15);
            this.lblMapType.Name = "lblMapType";
            this.lblMapType.Text = "Default map type:";
            // 
            // cbMapType
            // 
            this.cbMapType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMapType.Location = new Point(130, 12);
            this.cbMapType.Name = "cbMapType";
            this.cbMapType.Size = new Size(242, 21);
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new Point(12, 45);
            this.lblKey.Name = "lblKey";
            this.lblKey.Text = "Bing Maps key:";
            // 
            // tbKey
            // 
            this.tbKey.Location = new Point(130, 42);
            this.tbKey.Name = "tbKey";
            this.tbKey.Size = new Size(242, 20);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(216, 76);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // OpenLayersConfiguration
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 111);
            this.Controls.Add(this.lblMapType);
            this.Controls.Add(this.cbMapType);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.tbKey);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenLayersConfiguration";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "OpenLayers settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
