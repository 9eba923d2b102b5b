// Stands in for hhc.exe, the HTML Help Workshop's command-line compiler (Windows only): compiles the .hhp project named
// by the first argument with chmcmd (Debian package fp-utils) and, like hhc, exits with 1 on success and 0 on failure.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

static class Program
{
    static int Main(string[] args)
    {
        string project = Path.GetFullPath(args[0]);
        string folder = Path.GetDirectoryName(project) + Path.DirectorySeparatorChar;
        // hhc packs files listed by full path under their place in the project folder; chmcmd wants that relative path.
        string[] lines = File.ReadAllLines(project).Select(l => l.StartsWith(folder) ? l.Substring(folder.Length) : l).ToArray();
        File.WriteAllLines(project, lines);
        string compiled = lines.Where(l => l.StartsWith("Compiled file=")).Select(l => Path.Combine(folder, l.Substring(14))).FirstOrDefault();
        if (compiled != null && File.Exists(compiled))
            File.Delete(compiled);

        ProcessStartInfo info = new ProcessStartInfo("chmcmd", "\"" + project + "\"") { UseShellExecute = false, WorkingDirectory = folder };
        using (Process process = Process.Start(info))
        {
            process.WaitForExit();
            return process.ExitCode == 0 && compiled != null && File.Exists(compiled) ? 1 : 0;
        }
    }
}
