using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            // Receives command line arguments
            string projectFile = null;
            bool checkForUpdates = true;
            bool cmdlineMode = false;
            bool refresh = false;
            string buildOutput = null;

            Application.ThreadException += new ThreadExceptionEventHandler(
                ThreadExceptionFunction
            );

#if !DEBUG
            // Catch exceptions that occur in the GUI thread
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            // Catch all unhandled exceptions in all threads
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(
                UnhandledExceptionFunction
            );
#endif

            // Validate server certificates for secure connections
            ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(
                CertificateValidationCallBack
            );

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            foreach (string arg in args) {
                // If this app has been recently updated, show dialog to announce results then quit
                if (arg.StartsWith("/update:")) {
                    string heading = "TechWriter has been successfully updated.";
                    string message = "The updated version of TechWriter is now ready to use. Press OK to continue.";
                    if (arg == "/update:canceled") {
                        heading = "Update Standard canceled.";
                        message = "The update process was canceled before it could complete. Press OK to continue.";
                    }
                    else if (arg == "/update:failed") {
                        heading = "Update of TechWriter failed.";
                        message = "The update process failed. Please visit http://www.vendor.example/ to download a complete install package. Press OK to continue to use your older version of TechWriter.";
                    }
                    UpdateDialog d = new UpdateDialog(heading, message, false);
                    d.CheckForUpdates = (bool)Properties.Settings.Default["CheckForUpdates"];
                    d.ShowDialog();
                    Properties.Settings.Default["CheckForUpdates"] = d.CheckForUpdates;
                    Properties.Settings.Default.Save();
                    checkForUpdates = false;
                }
                else if (arg.StartsWith("/updatedby:")) {
                    Thread.Sleep(500);
                    File.Delete(arg.Substring("/updatedby:".Length));
                }
                else if (arg.StartsWith("/build:", StringComparison.OrdinalIgnoreCase)) {
                    buildOutput = arg.Substring("/build:".Length);
                }
                else if (arg.Equals("/refresh", StringComparison.OrdinalIgnoreCase)) {
                    refresh = true;
                }
                else if (arg == "/commandline") {
                    cmdlineMode = true;
                }
                else {
                    projectFile = arg;
                }
            }

            MainForm mainForm;
            if (projectFile != null && projectFile.Length > 0) {
                if (cmdlineMode) {
                    // Switch to console excpetion handling
                    Application.ThreadException -= new ThreadExceptionEventHandler(
                        ThreadExceptionFunction
                    );
                    AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(
                        UnhandledExceptionFunction
                    );

                    Application.ThreadException += new ThreadExceptionEventHandler(
                        ThreadExceptionConsole
                    );
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(
                        UnhandledExceptionConsole
                    );

                    // Provide feedback to command line user
                    Version version = Assembly.GetExecutingAssembly().GetName().Version;
                    Console.WriteLine(string.Format("TechWriter 20{0} Release {1}.{2} Build {3}", version.Major, version.Minor, version.Revision, version.Build));
                    Console.WriteLine("Building project " + Path.GetFileName(projectFile));

                    // Execute command line batch build mode
                    mainForm = new MainForm(Path.GetFullPath(projectFile), buildOutput, refresh);

                    Environment.Exit(0);
                    return;
                }
                else {
                    // Show GUI and open a file from the projectFile argument
                    mainForm = new MainForm(projectFile);
                }
            }
            else if (cmdlineMode) {
                Console.Error.WriteLine("Usage: TechWriter2012Console projectFile [/build:outputType] [/refresh]");
                Environment.Exit(1);
                return;
            }
            else {
                // Show GUI with no files open
                mainForm = new MainForm();
            }

            Application.DoEvents();

            // Allow the Splash Screen to be displayed for a few seconds
            DateTime before = DateTime.Now;
            if (checkForUpdates &&
              (bool) Properties.Settings.Default["CheckForUpdates"]
            ) {
                mainForm.CheckForUpdates(true);
            }
            DateTime after = DateTime.Now;
            TimeSpan duration = after.TimeOfDay.Subtract(before.TimeOfDay);
            if (duration.Seconds >= 0 && duration.Seconds < 3)
                Thread.Sleep((3 - duration.Seconds) * 1000);
            mainForm.StopSplash();

            // Start the windows message processing
            Application.Run(mainForm);
        }

        static void ThreadExceptionFunction(object sender, ThreadExceptionEventArgs e) {
            ExceptionDialog exceptionDialog = new ExceptionDialog(
                e.Exception,
                Properties.Settings.Default.RegisteredUser,
                Properties.Settings.Default.RegisteredEmail
            );
            exceptionDialog.ShowDialog();
            Environment.Exit(-1);
        }

        static void UnhandledExceptionFunction(object sender, UnhandledExceptionEventArgs args) {
            ExceptionDialog exceptionDialog = new ExceptionDialog(
                args.ExceptionObject as Exception,
                Properties.Settings.Default.RegisteredUser,
                Properties.Settings.Default.RegisteredEmail
            );
            exceptionDialog.ShowDialog();
            Environment.Exit(-1);
        }

        static void ThreadExceptionConsole(object sender, ThreadExceptionEventArgs e) {
            Console.Error.WriteLine(e.Exception.ToString());
            Environment.Exit(-1);
        }

        static void UnhandledExceptionConsole(object sender, UnhandledExceptionEventArgs args) {
            Console.Error.WriteLine((args.ExceptionObject as Exception).ToString());
            Environment.Exit(-1);
        }

        static bool CertificateValidationCallBack(
          object sender,
          X509Certificate certificate,
          X509Chain chain,
          System.Net.Security.SslPolicyErrors sslPolicyErrors) {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;

            // Reject anything else
            return false;
        }


    }

}
