/*
 * Runs the built programs under Mono from the solution's out folder with redirected output, and
 * gives each run its own user settings folder through XDG_DATA_HOME. A settings copy with a chosen
 * FeatureCodes value comes from a folder filled once, lazily, by starting the window program and
 * killing it after it writes user.config. PostgreSql and MySql build database sources from
 * connection strings in environment variables.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;

namespace TechWriter.Tests
{
    /// <summary>Starts one of the built programs from the shared output folder under Mono and collects what it prints.</summary>
    internal static class ProgramRunner
    {
        public static readonly string OutputFolder = FindOutputFolder();
        /// <summary>
        /// Lazy, so the window program is started at most once per test run, and only when a
        /// settings copy is first asked for.
        /// </summary>
        private static readonly Lazy<string> mTrial = new Lazy<string>(StartTrial);

        private static string FindOutputFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test assembly folder to the one holding TechWriter.sln, whose out
            // folder holds the built programs.
            while (!File.Exists(Path.Combine(folder.FullName, "TechWriter.sln")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, "out");
        }

        public static Process Start(string exe, string arguments, string folder = null, IDictionary<string, string> environment = null)
        {
            // Only the program path is quoted; arguments are appended as given, so callers quote
            // their own paths.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(folder ?? OutputFolder, exe) + "\" " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // MONO_IOMAP=all lets Mono map paths case-insensitively and accept backslash
            // separators.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Caller variables are applied after MONO_IOMAP and may replace it.
            foreach (var pair in environment ?? new Dictionary<string, string>())
                info.EnvironmentVariables[pair.Key] = pair.Value;
            return Process.Start(info);
        }

        public static (int ExitCode, string Output, string Error) Run(string exe, string arguments, string folder = null, IDictionary<string, string> environment = null)
        {
            using (var process = Start(exe, arguments, folder, environment))
            {
                // Error output is read asynchronously while standard output is read to its end, so
                // neither pipe can fill and stall the child.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                // The wait is capped at 600000 ms, ten minutes.
                process.WaitForExit(600000);
                return (process.ExitCode, output, error.Result);
            }
        }

        /// <summary>Fresh user settings for the program (XDG_DATA_HOME): none at all (trial never started), or a copy of
        /// those the first window start left, with FeatureCodes as given ("Trial" is what OK on its licence notice sets).</summary>
        public static Dictionary<string, string> Settings(string featureCodes = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), "twsettings-" + Guid.NewGuid().ToString("N"));
            // With no feature codes the folder is only named, not created, giving the program
            // settings it has never seen.
            if (featureCodes != null)
                foreach (string file in Directory.GetFiles(mTrial.Value, "*", SearchOption.AllDirectories))
                {
                    // Each file keeps its path relative to the trial folder inside the new one.
                    string copy = folder + file.Substring(mTrial.Value.Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    // Replaces the text inside the FeatureCodes setting's value element, e.g.
                    // <setting name="FeatureCodes" ...><value>X</value> becomes <value>STE</value>
                    // for "STE".
                    File.WriteAllText(copy, Regex.Replace(File.ReadAllText(file), "(name=\"FeatureCodes\"[^>]*>\\s*<value>)[^<]*", "$1" + featureCodes));
                }
            return new Dictionary<string, string> { ["XDG_DATA_HOME"] = folder };
        }

        /// <summary>Sources on the seeded servers of .ci/databases.sh (TW_PG, TW_MYSQL); null where unset.</summary>
        public static PostgreSqlSource PostgreSql(string name) => Server("TW_PG", s => new PostgreSqlSource { Name = name, CommentModel = CommentModel.PlainText,
            HostName = (string)s["Host"], Port = (string)s["Port"], DatabaseName = (string)s["Database"], SchemaName = "public", UserName = (string)s["User"], Password = (string)s["Password"] });

        /// <summary>
        /// For MySQL the connection string's Database value becomes the schema name.
        /// </summary>
        public static MySqlSource MySql(string name) => Server("TW_MYSQL", s => new MySqlSource { Name = name, CommentModel = CommentModel.PlainText,
            HostName = (string)s["Host"], Port = (string)s["Port"], SchemaName = (string)s["Database"], UserName = (string)s["User"], Password = (string)s["Password"] });

        private static T Server<T>(string variable, Func<DbConnectionStringBuilder, T> source) where T : class
        {
            string setting = Environment.GetEnvironmentVariable(variable);
            // Returns null when the variable is unset or empty, so callers can skip server tests.
            return string.IsNullOrEmpty(setting) ? null : source(new DbConnectionStringBuilder { ConnectionString = setting });
        }

        /// <summary>Starts the window program once with empty settings; its first start records the trial date.</summary>
        private static string StartTrial()
        {
            var environment = Settings();
            string folder = Directory.CreateDirectory(environment["XDG_DATA_HOME"]).FullName;
            using (var window = Start("TechWriter2012.exe", "", null, environment))
            {
                // Polls up to 60 times at 500 ms, about 30 seconds, for a user.config anywhere
                // under the folder.
                for (int i = 0; i < 60 && Directory.GetFiles(folder, "user.config", SearchOption.AllDirectories).Length == 0; i++)
                    Thread.Sleep(500);
                // The program is left running half a second more after user.config appears, then
                // killed.
                Thread.Sleep(500);
                window.Kill();
                window.WaitForExit();
            }
            return folder;
        }
    }
}
