using System.Drawing;
using System.Windows.Forms;

namespace PeldaRix
{
    /// <summary>
    /// A small window that tells the user a long job, such as loading many map items, is running.
    /// </summary>
    public class Progress : Form
    {
        public Label label2;

        public Progress()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Fill;
            this.label2.Name = "label2";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Progress
            // 
            this.ClientSize = new Size(320, 80);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Progress";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "EVROVO";
            this.ResumeLayout(false);
        }
    }
}
