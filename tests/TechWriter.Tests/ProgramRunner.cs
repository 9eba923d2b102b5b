using System.Diagnostics;
using System.IO;

namespace TechWriter.Tests
{
    /// <summary>Starts one of the built programs from the shared output folder under Mono and collects what it prints.</summary>
    internal static class ProgramRunner
    {
        public static readonly string OutputFolder = FindOutputFolder();

        private static string FindOutputFolder()
        {
            var folder = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "TechWriter.sln")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, "out");
        }

        public static (int ExitCode, string Output, string Error) Run(string exe, string arguments, string folder = null)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(folder ?? OutputFolder, exe) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit(600000);
                return (process.ExitCode, output, error.Result);
            }
        }
    }
}
