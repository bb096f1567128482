using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Decryptor.Tests
{
    public class frmMainTests
    {
        /// <summary>
        /// Polls for up to 60 seconds until Run re-enables btnDecode, then returns the status
        /// items.
        /// </summary>
        static ToolStripItemCollection Decode (frmMain form, string path)
        {
            form.Show ();
            form.Controls["txtPath"].Text = path;
            form.Controls["txtExt"].Text = ".sz40";
            var btnDecode = (Button)form.Controls["btnDecode"];
            btnDecode.PerformClick ();
            var until = DateTime.Now.AddSeconds (60);
            while (!btnDecode.Enabled && DateTime.Now < until)
            {
                // Any other open form is closed so the run is not left waiting on it.
                foreach (var open in Application.OpenForms.Cast<Form> ().Where (f => f != form).ToArray ())
                {
                    open.Invoke ((MethodInvoker)open.Close);
                }
                // Pumps messages, because the worker's Invoke calls block until the UI thread
                // processes them.
                Application.DoEvents ();
            }
            return ((StatusStrip)form.Controls["ssStatus"]).Items;
        }

        [Fact]
        public void DecodeRestoresTheFolderFiles ()
        {
            var folder = Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ());
            Directory.CreateDirectory (Path.Combine (folder, "sub"));
            // File names end with ".Lorenz" plus the typed extension to match the -f pattern.
            File.WriteAllText (Path.Combine (folder, "a.txt.Lorenz.sz40"), "alpha");
            File.WriteAllText (Path.Combine (folder, "sub", "b.txt.Lorenz.sz40"), "beta");
            using (var form = new frmMain ())
            {
                var status = Decode (form, folder + @"\");
                Assert.Equal ("Decryptor succeeded", status["lblStatus"].Text);
                Assert.Equal (100, ((ToolStripProgressBar)status["pbProgress"]).Value);
                Assert.Equal (folder, form.lblPath);
                Assert.Equal ("alpha", File.ReadAllText (Path.Combine (folder, "a.txt")));
                Assert.Equal ("beta", File.ReadAllText (Path.Combine (folder, "sub", "b.txt")));
                Assert.Contains ("a.txt", form.Controls["rtbOutput"].Text);
                Assert.Contains ("b.txt", form.Controls["rtbOutput"].Text);
            }
        }

        [Fact]
        public void MissingFolderFails ()
        {
            // This folder is never created.
            var folder = Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ());
            using (var form = new frmMain ())
            {
                Assert.Equal ("Decryptor failed", Decode (form, folder)["lblStatus"].Text);
                Assert.Contains ("Folder not found: " + folder, form.Controls["rtbOutput"].Text);
            }
        }
    }
}
