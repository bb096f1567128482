using System;
using System.Text;
using System.Windows.Forms;

namespace Decryptor
{
    /// <summary>
    /// Runs the embedded decryptor on a worker thread. Every UI touch goes through Invoke, because
    /// Run and the data handlers are off the UI thread.
    /// </summary>
    class clsDecryptor
    {
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindowEx(IntPtr parent, IntPtr child, string lpClassName, IntPtr lpWindowName);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);

        const int SW_HIDE = 0;
        const int SW_SHOW = 5;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        frmMain m_frmMain;
        RichTextBox m_ErrorStream;
        RichTextBox m_OutputStream;

        public clsDecryptor (frmMain form, RichTextBox stdOut, RichTextBox stdError)
        {
            m_frmMain = form;
            m_OutputStream = stdOut;
            m_ErrorStream = stdError;

        }
        public void Run (string txtPath)
        {
            var tmpPath = System.IO.Path.GetTempPath();
            var filename = @"\Decryptor.exe";
            var path = tmpPath + filename;
            //extract exe
            var myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var myStream = myAssembly.GetManifestResourceStream ("Decryptor.resources.LorenzDecryptor.exe");
            // The error pane sits at the same spot as the output pane, so bringing output to the
            // front hides it. Its text is merged in at the end.
            m_OutputStream.Invoke ((MethodInvoker)delegate { m_OutputStream.Clear (); m_OutputStream.BringToFront (); m_OutputStream.Visible = true; });
            m_ErrorStream.Invoke ((MethodInvoker)delegate { m_ErrorStream.Clear (); });
            using (myStream)
            using (var fs = System.IO.File.OpenWrite (path))
            {
                myStream.CopyTo (fs);
            }

            var lenDown = txtPath.Length;
            // Trims trailing backslashes, keeping at least one pass. For example, "C:\x\\" (length
            // 6) gives "C:\x\\", then "C:\x\", then "C:\x". An empty path stops at once with "".
            do
            {
                m_frmMain.lblPath = txtPath.Substring (0, lenDown);
                --lenDown;
            } while (m_frmMain.lblPath.EndsWith (@"\"));

            var proc = new System.Diagnostics.Process ();
            proc.StartInfo.FileName = path;
            proc.StartInfo.WorkingDirectory = tmpPath;
            proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.RedirectStandardError = true;
            proc.OutputDataReceived += new System.Diagnostics.DataReceivedEventHandler (Decryptor_OutputDataReceived);
            proc.ErrorDataReceived += new System.Diagnostics.DataReceivedEventHandler (Decryptor_ErrorDataReceived);
            // A path ending in a backslash would escape the closing quote under Windows argument
            // parsing, which is why the trim above is needed. The -f pattern is ".Lorenz" plus the
            // typed extension.
            proc.StartInfo.Arguments = string.Format ("-d \"{0}\" -f \".Lorenz{1}\"", m_frmMain.lblPath, m_frmMain.lblExt);
            proc.Start ();
            m_frmMain.Invoke (m_frmMain.SetFormStatus, "Decryptor running");
            // These handlers are raised on thread-pool threads.
            proc.BeginErrorReadLine ();
            proc.BeginOutputReadLine ();
            System.Threading.Thread.Sleep (250); //We need to wait a little before console window will be initialized
            //hide the console window.
            StringBuilder windowText = new StringBuilder (1024);
            IntPtr hWndChild = IntPtr.Zero;
            // Each FindWindowEx call resumes after the previous handle, so the loop walks every
            // top-level console window. If no window title contains "Decryptor.exe", the console
            // stays visible.
            do
            {
                hWndChild = FindWindowEx (IntPtr.Zero, hWndChild, "ConsoleWindowClass", IntPtr.Zero);
                GetWindowText (hWndChild, windowText, 1024);
                if (windowText.ToString().Contains ("Decryptor.exe"))
                {
                    ShowWindow (hWndChild, SW_HIDE);
                    break;
                }
            } while (hWndChild != IntPtr.Zero);

            var dt = DateTime.Now;
            // Every 500 ms this sends -1, which switches the bar to marquee at speed 10. Invoke
            // failures are ignored so the wait continues.
            while (!proc.HasExited)
            {
                if (dt.AddMilliseconds (500) < DateTime.Now)
                {
                    try
                    {
                        m_frmMain.Invoke (m_frmMain.SetFormProgress, -1, 10);
                    }
                    catch { }
                    dt = DateTime.Now;
                }
            }
            // Delete fails while the executable is still locked. The loop retries every 500 ms and
            // leaves only once the delete succeeds or the file is gone.
            while (System.IO.File.Exists (path))
            {
                System.Threading.Thread.Sleep (500);
                try
                {
                    System.IO.File.Delete (path);
                }
                catch { continue; }
                break;
            }

            // The parameterless WaitForExit also waits for the redirected streams to end, so every
            // line is delivered before reading is cancelled.
            proc.WaitForExit ();
            proc.CancelOutputRead ();
            proc.CancelErrorRead ();
            m_OutputStream.Invoke ((MethodInvoker)delegate
            {
                m_OutputStream.AppendText ("=================================" + Environment.NewLine);
                m_OutputStream.AppendText (m_ErrorStream.Text);
                m_OutputStream.SelectionStart = m_OutputStream.Text.Length;
                m_OutputStream.ScrollToCaret ();
            });
            if (proc.ExitCode != 0)
            {
                // Shown as 8 hex digits, so -1 appears as FFFFFFFF.
                MessageBox.Show ("Exit code : " + proc.ExitCode.ToString ("X8"), "Something went wrong");
                m_frmMain.Invoke (m_frmMain.SetFormStatus, "Decryptor failed");
            }
            else
            {
                m_frmMain.Invoke (m_frmMain.SetFormStatus, "Decryptor succeeded");
            }
            proc.Dispose ();
            m_frmMain.Invoke (m_frmMain.SetFormProgress, 100, 0);
            // Re-enabling the buttons must stay the last step, because the tests treat an enabled
            // btnDecode as proof that status and progress are final.
            m_frmMain.Invoke (m_frmMain.EnableControl, "btnDecode", true);
            m_frmMain.Invoke (m_frmMain.EnableControl, "btnRootPath", true);
        }

        void Decryptor_ErrorDataReceived (object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            // A null Data marks end of stream. Empty lines are dropped as well.
            if (!string.IsNullOrEmpty (e.Data))
            {
                m_ErrorStream.Invoke ((MethodInvoker)delegate
                {
                    m_ErrorStream.AppendText (e.Data + Environment.NewLine);
                    m_ErrorStream.SelectionStart = m_ErrorStream.Text.Length;
                    m_ErrorStream.ScrollToCaret ();
                });
            }
        }


        void Decryptor_OutputDataReceived (object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty (e.Data))
            {
                m_OutputStream.Invoke ((MethodInvoker)delegate
                {
                    m_OutputStream.AppendText (e.Data + Environment.NewLine);
                    m_OutputStream.SelectionStart = m_OutputStream.Text.Length;
                    m_OutputStream.ScrollToCaret ();
                });
            }

        }

    }
}
