using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace TechWriter.Tests
{
    /// <summary>TechWriter2012.exe started the way a user starts it, each time with its own fresh user settings.</summary>
    public class ProgramTests
    {
        // Until TechWriter2012.exe builds (it waits for 001/002/010 to land); then drop Skip.
        private const string Pending = "TechWriter2012.exe not built yet";
        private readonly string mConfig = Path.Combine(Path.GetTempPath(), "twsettings-" + Guid.NewGuid().ToString("N"));

        private Process Start(string arguments)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRunner.OutputFolder, "TechWriter2012.exe") + "\" " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["XDG_DATA_HOME"] = mConfig;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        private (int ExitCode, string Output, string Error) Run(string arguments)
        {
            using (var process = Start(arguments))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output, error.Result);
            }
        }

        [Fact(Skip = Pending)]
        public void CommandLineWithoutProjectPrintsUsage()
        {
            var result = Run("/commandline");
            Assert.Equal(1, result.ExitCode);
            Assert.Contains("Usage: TechWriter2012Console projectFile", result.Error);
        }

        [Fact(Skip = Pending)]
        public void CommandLineRefusesTrialNeverStarted()
        {
            var result = Run("/commandline project.techwriter");
            Assert.Equal(86, result.ExitCode);
            Assert.Contains("TechWriter 2012 Release 12.0", result.Output);
            Assert.Contains("Your trial period has expired.", result.Error);
        }

        [Fact(Skip = Pending)]
        public void WindowStartBeginsTrialThenCommandLineOpensProject()
        {
            using (var window = Start(""))
            {
                for (int i = 0; i < 60 && Directory.GetFiles(Directory.CreateDirectory(mConfig).FullName, "user.config", SearchOption.AllDirectories).Length == 0; i++)
                    System.Threading.Thread.Sleep(500);
                window.Kill();
            }
            var result = Run("/commandline missing.techwriter");
            Assert.Equal(4, result.ExitCode);
            Assert.Contains("Unable to open the project.", result.Error);
        }
    }
}
