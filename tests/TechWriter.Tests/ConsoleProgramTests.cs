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
            File.Copy(Path.Combine(ProgramRunner.OutputFolder, "TechWriter2012Console.exe"), Path.Combine(folder, "TechWriter2012Console.exe"), true);
            var result = ProgramRunner.Run("TechWriter2012Console.exe", "project.techwriter", folder);
            Assert.Equal(2, result.ExitCode);
            Assert.Contains("TechWriter project not found", result.Error);
        }
    }
}
