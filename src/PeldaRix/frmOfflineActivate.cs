/*
 * Shows a fixed dialog where a product key is typed. Activate (or Enter, through AcceptButton)
 * trims the text and passes it to the utility's offline key check. Only a key that passes is
 * recorded as activated, and the dialog then closes with OK. Any other key brings up a warning and
 * leaves the dialog open.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PeldaRix
{
    /// <summary>
    /// Activates the add-in with a product key typed in by hand, for a computer that can't reach
    /// the activation server.
    /// </summary>
    public class frmOfflineActivate : Form
    {
        private Label lblKey;
        private TextBox txtKey;
        private Button btnActivate;
        private Button btnCancel;

        public frmOfflineActivate()
        {
            InitializeComponent();
        }

        private void btnActivate_Click(object sender, System.EventArgs e)
        {
            if (global::Evrovo.Utility.Utility.IsValidOfflineProductKey(txtKey.Text.Trim()))
            {
                global::Evrovo.Utility.Utility.Activated(txtKey.Text.Trim());
                // ShowDialog callers get OK only from here; Cancel or Escape return Cancel through
                // btnCancel's DialogResult.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("Enter a valid product key.", ThisAddIn.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void InitializeComponent()
        {
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.btnActivate = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new Point(12, 12);
            this.lblKey.Name = "lblKey";
            this.lblKey.Text = "Product key:";
            // 
            // txtKey
            // 
            this.txtKey.Location = new Point(12, 34);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(360, 20);
            // 
            // btnActivate
            // 
            this.btnActivate.Location = new Point(216, 66);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new Size(75, 23);
            this.btnActivate.Text = "Activate";
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 66);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // frmOfflineActivate
            // 
            this.AcceptButton = this.btnActivate;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 101);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOfflineActivate";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "EVROVO - Offline activation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
