/*
 * Runs the executable that sits beside this assembly as a console front end. It rebuilds the
 * arguments into one command line that starts with "/commandline" and has each argument in quotes.
 * It then starts the executable with both output streams redirected, echoes each line to the
 * matching console stream and exits with the child's exit code. It exits with code 2 if no
 * argument counts as a project or the executable is missing.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace TechWriterConsole
{
    class ConsoleProgram
    {
        static void Main(string[] args)
        {
            // Stays null unless some argument counts as a project, and the check below turns null
            // into exit code 2.
            string project = null;

            StringBuilder builder = new StringBuilder();
            builder.Append("/commandline");

            foreach (string arg in args)
            {
                // Every argument is quoted as given, so args {a b, /x} yield /commandline "a b"
                // "/x".
                builder.Append(" \"");
                builder.Append(arg);
                builder.Append("\"");

                if (!arg.StartsWith("/") || System.IO.File.Exists(arg))
                {
                    // Any argument not starting with "/" (or an existing file, as a Unix absolute
                    // path also starts with "/") counts as the project, but what is stored
                    // is the path of the executable beside this assembly; the argument itself
                    // reaches it only through the quoted command line.
                    project = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "TechWriter2012.exe");
                }
            }

            if (project == null)
            {
                Console.Error.WriteLine("TechWriter project not specified.");
                Environment.Exit(2);
            }
            else if (! System.IO.File.Exists(project))
            {
                Console.Error.WriteLine("TechWriter project not found.");
                Environment.Exit(2);
            }
            else
            {
                ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                // Redirecting the output and error streams requires UseShellExecute to be false.
                startInfo.UseShellExecute = false;
                startInfo.FileName = project;
                startInfo.RedirectStandardError = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.Arguments = builder.ToString();

                Process proc = new Process();
                proc.StartInfo = startInfo;

                // Handlers are attached before Start, so the asynchronous reads begun after it
                // have somewhere to deliver lines.
                proc.ErrorDataReceived += new DataReceivedEventHandler(proc_ErrorDataReceived);
                proc.OutputDataReceived += new DataReceivedEventHandler(proc_OutputDataReceived);

                proc.Start();

                proc.BeginErrorReadLine();
                proc.BeginOutputReadLine();

                // Waiting with no timeout also lets the asynchronous reads drain, so every line is
                // echoed before the exit code is read.
                proc.WaitForExit();

                if (proc.ExitCode != 0)
                {
                    Console.WriteLine("TechWriter build failed");
                }

                // Passes the child's exit code on unchanged, so zero still means success.
                Environment.Exit(proc.ExitCode);
            }
        }

        static void proc_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Null Data marks end of stream and is skipped to avoid a trailing blank line.
            if (e.Data != null)
                Console.WriteLine(e.Data);
        }

        static void proc_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null)
                Console.Error.WriteLine(e.Data);
        }
    }
}
