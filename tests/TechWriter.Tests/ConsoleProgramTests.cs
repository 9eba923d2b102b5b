/*
 * Runs the built console program under Mono through ProgramRunner and checks its exit code and
 * output. It expects 2 with an error when no project is named or when the console runs from a
 * folder holding only its own copy, 0 with progress lines for a saved project, and 10 with a
 * licence error under STE settings.
 */
using System.IO;
using Xunit;

namespace TechWriter.Tests
{
    public class ConsoleProgramTests
    {
        [Fact]
        public void NoProjectArgumentExitsWithTwo()
        {
            var result = ProgramRunner.Run("TechWriter2012Console.exe", "/refresh");
            Assert.Equal(2, result.ExitCode);
            Assert.Contains("TechWriter project not specified", result.Error);
        }

        [Fact]
        public void MissingWindowProgramBesideConsoleExitsWithTwo()
        {
            string folder = Path.Combine(Path.GetTempPath(), "twconsole-alone");
            Directory.CreateDirectory(folder);
            // Only the console is copied into the temp folder, so nothing else from the output
            // folder sits beside it.
            File.Copy(Path.Combine(ProgramRunner.OutputFolder, "TechWriter2012Console.exe"), Path.Combine(folder, "TechWriter2012Console.exe"), true);
            var result = ProgramRunner.Run("TechWriter2012Console.exe", "project.techwriter", folder);
            Assert.Equal(2, result.ExitCode);
            Assert.Contains("TechWriter project not found", result.Error);
        }

        [Fact]
        public void RelaysSuccessfulBuild()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // The path is quoted because ProgramRunner appends arguments as given;
            // Settings("Trial") gives a copied settings folder whose FeatureCodes value is Trial.
            var result = ProgramRunner.Run("TechWriter2012Console.exe", "\"" + ProgramTests.SaveProject(folder) + "\"", null, ProgramRunner.Settings("Trial"));
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Building project shop.techwriter", result.Output);
            Assert.Contains("TechWriter build successfully completed", result.Output);
        }

        [Fact]
        public void RelaysFailedBuildAndItsExitCode()
        {
            var result = ProgramRunner.Run("TechWriter2012Console.exe", "project.txt /refresh", null, ProgramRunner.Settings("STE"));
            Assert.Equal(10, result.ExitCode);
            Assert.Contains("Product license is invalid.", result.Error);
            Assert.EndsWith("TechWriter build failed" + System.Environment.NewLine, result.Output);
        }
    }
}
