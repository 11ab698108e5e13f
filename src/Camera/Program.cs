using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Talrelor.BlueWater.Camera.Properties;


namespace Talrelor.Camera
{
    /// <summary>
    /// Entry point of the camera viewer; allows only one running instance.
    /// </summary>
    public static class Program
    {
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
      
        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);
      
        [DllImport("user32.dll")]
        static extern bool EnableWindow(IntPtr hwnd, bool enabled);
      
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Enforce one instance running only
            Process currentProcess = Process.GetCurrentProcess();
            // Instances are matched by process name, so a renamed copy of the executable is not
            // detected and runs alongside.
            Process[] existingProcesses =  Process.GetProcessesByName(currentProcess.ProcessName);
            if (existingProcesses.Length > 1)
            {
                // The array order is not defined, so the running instance is the first match that
                // is not this new process.
                IntPtr hWnd = Array.Find(existingProcesses, process => process.Id != currentProcess.Id).MainWindowHandle;
                SwitchToThisWindow(hWnd, true);
                // Five is the show-window command that activates the window in its current size
                // and position.
                ShowWindow(hWnd, 5);
                // Re-enables the window in case it was left disabled, such as behind a modal
                // dialog.
                EnableWindow(hWnd, true);
            }
            else
            {
                try
                {
                    Application.Run(new CameraViewer());
                }
                catch (Exception ex)
                {
                    // Errors that reach here end the application after the message box closes.
                    MessageBox.Show(ex.Message, 
                        Resources.CaptionNanoflowCamera, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                }
            }
        }
    }
}
