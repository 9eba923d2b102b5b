using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Xunit;

namespace TechWriter.Tests
{
    /// <summary>TechWriter2012.exe started the way a user starts it, each time with its own fresh user settings.</summary>
    public class ProgramTests
    {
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

        [Fact]
        public void CommandLineWithoutProjectPrintsUsage()
        {
            var result = Run("/commandline");
            Assert.Equal(1, result.ExitCode);
            Assert.Contains("Usage: TechWriter2012Console projectFile", result.Error);
        }

        [Fact]
        public void CommandLineRefusesTrialNeverStarted()
        {
            var result = Run("/commandline project.techwriter");
            Assert.Equal(86, result.ExitCode);
            Assert.Contains("TechWriter 2012 Release 0.0 Build 0", result.Output);
            Assert.Contains("Your trial period has expired.", result.Error);
        }

        [Fact]
        public void WindowStartBeginsTrialThenCommandLineBuildsProject()
        {
            using (var window = Start(""))
            {
                for (int i = 0; i < 60 && Directory.GetFiles(Directory.CreateDirectory(mConfig).FullName, "user.config", SearchOption.AllDirectories).Length == 0; i++)
                    System.Threading.Thread.Sleep(500);
                window.Kill();
            }
            // The first start recorded the trial date, then showed "Product license is invalid."; OK there turns on the trial.
            string config = Directory.GetFiles(mConfig, "user.config", SearchOption.AllDirectories)[0];
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "(name=\"FeatureCodes\"[^>]*>\\s*<value>)[^<]*", "$1Trial"));
            string folder = Directory.CreateDirectory(Path.Combine(mConfig, "shop")).FullName;
            var project = TechWriterProject.Create();
            project.Sources.Add(new XsdSource { Name = "Orders", CommentModel = CommentModel.LocationNotes, SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", "order.xsd") });
            project.Outputs.Add(new HtmlOutput("Page", "shop.html"));
            project.Save(Path.Combine(folder, "shop.techwriter"));

            var result = Run("/commandline \"" + Path.Combine(folder, "shop.techwriter") + "\" /refresh");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("TechWriter build successfully completed", result.Output);
            Assert.Contains("<table", File.ReadAllText(Path.Combine(folder, "shop.html")));
        }
    }
}
