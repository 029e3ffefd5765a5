/*
 * Shows an error dialog: the caller's message and the exception's message in a fixed label, with
 * the exception's full text in a read-only scrolling box above an OK button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evrovo.Utility
{
    /// <summary>
    /// Tells the user that something went wrong, with the error's message and details.
    /// </summary>
    public class UnexpectedError : Form
    {
        private Label lblMessage;
        private TextBox txtDetails;
        private Button btnOK;

        public UnexpectedError(Exception ex) : this("An unexpected error occurred.", ex)
        {
        }

        public UnexpectedError(string message, Exception ex)
        {
            // This must run first, because it creates the label and text box that the next two
            // lines fill.
            InitializeComponent();
            // A null exception leaves only the caller's message; otherwise the exception's message
            // goes on a new line below it.
            lblMessage.Text = message + (ex != null ? Environment.NewLine + ex.Message : "");
            txtDetails.Text = ex != null ? ex.ToString() : "";
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.txtDetails = new TextBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(460, 48);
            // 
            // txtDetails
            // 
            this.txtDetails.Location = new Point(12, 60);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = ScrollBars.Both;
            this.txtDetails.Size = new Size(460, 160);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(397, 228);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            // 
            // UnexpectedError
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(484, 261);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnexpectedError";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "EVROVO - Unexpected error";
            this.ResumeLayout(false);
        }
    }
}
