/*
 * Shows a fixed licence message; Close, or Escape, closes it with DialogResult.Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PeldaRix
{
    /// <summary>
    /// Tells the user that no valid licence was found, so the job can't run.
    /// </summary>
    public class frmExpired : Form
    {
        private Label lblMessage;
        private Button btnClose;

        public frmExpired()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(360, 60);
            this.lblMessage.Text = "Your EVROVO licence is missing or has expired. Use Get Pro on the EVROVO tab to activate a licence.";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(297, 80);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            // 
            // frmExpired
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(384, 115);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExpired";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "EVROVO - Licence";
            this.ResumeLayout(false);
        }
    }
}
