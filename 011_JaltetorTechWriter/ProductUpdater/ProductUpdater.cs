using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Started by MainForm.CheckForUpdates with "downloadUrl" "appPath" ["projectPath"] once the program exits: downloads
    /// the new build, puts it in place of the program and starts the program again with /update:, /updatedby: and the project.
    /// </summary>
    static class ProductUpdater
    {
        static void Main(string[] args)
        {
            string result = "succeeded";
            try
            {
                string download = args[1] + ".download";
                new WebClient().DownloadFile(args[0], download);
                File.Copy(download, args[1], true);
                File.Delete(download);
            }
            catch (Exception)
            {
                result = "failed";
            }
            string arguments = string.Format("/update:{0} \"/updatedby:{1}\"", result, Assembly.GetExecutingAssembly().Location);
            if (args.Length > 2)
            {
                arguments += string.Format(" \"{0}\"", args[2]);
            }
            Process.Start(args[1], arguments);
        }
    }
}
