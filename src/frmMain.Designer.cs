using System.Drawing;
using System.Windows.Forms;

namespace Decryptor
{
    partial class frmMain
    {
        private void InitializeComponent ()
        {
            this.txtPath = new TextBox ();
            this.btnRootPath = new Button ();
            this.lblLorenz = new Label ();
            this.txtExt = new TextBox ();
            this.btnDecode = new Button ();
            this.rtbOutput = new RichTextBox ();
            this.rtbError = new RichTextBox ();
            this.ssStatus = new StatusStrip ();
            this.lblStatus = new ToolStripStatusLabel ();
            this.pbProgress = new ToolStripProgressBar ();
            this.txtPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPath.Location = new Point (12, 12);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size (490, 20);
            this.btnRootPath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRootPath.Location = new Point (508, 10);
            this.btnRootPath.Name = "btnRootPath";
            this.btnRootPath.Size = new Size (80, 23);
            this.btnRootPath.Text = "Folder...";
            this.btnRootPath.Click += new System.EventHandler (this.btnRootPath_Click);
            this.lblLorenz.AutoSize = true;
            this.lblLorenz.Location = new Point (12, 44);
            this.lblLorenz.Name = "lblLorenz";
            this.lblLorenz.Text = ".Lorenz";
            this.txtExt.Location = new Point (60, 41);
            this.txtExt.Name = "txtExt";
            this.txtExt.Size = new Size (80, 20);
            this.btnDecode.Location = new Point (146, 39);
            this.btnDecode.Name = "btnDecode";
            this.btnDecode.Size = new Size (80, 23);
            this.btnDecode.Text = "Decode";
            this.btnDecode.Click += new System.EventHandler (this.btnDecode_Click);
            this.rtbOutput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rtbOutput.Location = new Point (12, 68);
            this.rtbOutput.Name = "rtbOutput";
            this.rtbOutput.ReadOnly = true;
            this.rtbOutput.Size = new Size (576, 304);
            this.rtbError.Anchor = this.rtbOutput.Anchor;
            this.rtbError.Location = this.rtbOutput.Location;
            this.rtbError.Name = "rtbError";
            this.rtbError.ReadOnly = true;
            this.rtbError.Size = this.rtbOutput.Size;
            this.ssStatus.Items.AddRange (new ToolStripItem[] { this.lblStatus, this.pbProgress });
            this.ssStatus.Name = "ssStatus";
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Spring = true;
            this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.pbProgress.Name = "pbProgress";
            this.ClientSize = new Size (600, 400);
            this.Controls.Add (this.txtPath);
            this.Controls.Add (this.btnRootPath);
            this.Controls.Add (this.lblLorenz);
            this.Controls.Add (this.txtExt);
            this.Controls.Add (this.btnDecode);
            this.Controls.Add (this.rtbOutput);
            this.Controls.Add (this.rtbError);
            this.Controls.Add (this.ssStatus);
            this.Name = "frmMain";
            this.Text = "Decryptor";
        }

        private TextBox txtPath;
        private Button btnRootPath;
        private Label lblLorenz;
        private TextBox txtExt;
        private Button btnDecode;
        private RichTextBox rtbOutput;
        private RichTextBox rtbError;
        private StatusStrip ssStatus;
        private ToolStripStatusLabel lblStatus;
        private ToolStripProgressBar pbProgress;
    }
}
