using System;
using System.Threading;
using System.Windows.Forms;

namespace Decryptor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Exposed as delegates so the worker thread can hand them to Invoke.
        /// </summary>
        public Action<string> SetFormStatus;
        public Action<int, int> SetFormProgress;
        public Action<string, bool> EnableControl;

        /// <summary>
        /// Written by the worker with trailing backslashes removed, then read for the process
        /// arguments.
        /// </summary>
        public string lblPath;
        public string lblExt;

        public frmMain ()
        {
            InitializeComponent ();
            SetFormStatus = SetStatus;
            SetFormProgress = SetProgress;
            EnableControl = SetEnabled;
        }

        void SetStatus (string text)
        {
            lblStatus.Text = text;
        }

        void SetProgress (int value, int speed)
        {
            // A negative value selects marquee with the given speed. Otherwise value must lie
            // within the bar's range.
            if (value < 0)
            {
                pbProgress.Style = ProgressBarStyle.Marquee;
                pbProgress.MarqueeAnimationSpeed = speed;
            }
            else
            {
                pbProgress.Style = ProgressBarStyle.Blocks;
                pbProgress.Value = value;
            }
        }

        void SetEnabled (string name, bool enabled)
        {
            // Only direct children of the form are found by name. An unknown name throws.
            Controls[name].Enabled = enabled;
        }

        void btnRootPath_Click (object sender, EventArgs e)
        {
            using (var dlg = new FolderBrowserDialog ())
            {
                if (dlg.ShowDialog (this) == DialogResult.OK)
                {
                    txtPath.Text = dlg.SelectedPath;
                }
            }
        }

        void btnDecode_Click (object sender, EventArgs e)
        {
            // Kept disabled until Run finishes, so only one run happens at a time.
            btnDecode.Enabled = false;
            btnRootPath.Enabled = false;
            lblExt = txtExt.Text;
            var decryptor = new clsDecryptor (this, rtbOutput, rtbError);
            // Read on the UI thread before the worker starts.
            var path = txtPath.Text;
            new Thread (() => decryptor.Run (path)) { IsBackground = true }.Start ();
        }
    }
}
