// Stands in for the vendor's product update and crash-report web services (ProductUpdate.asmx, CrashReport.asmx),
// answering the SOAP calls of 011's proxies on 127.0.0.1 (the proxies' ProductUpdateUrl and CrashReportUrl settings).
// GetLatestVersion answers the newest TechWriter2012.exe under the folder it serves (the first argument, else its own
// folder) and never a licence key; GetLatestDownload gives the URL it serves that build under; Send keeps each report as
// a file in that folder and answers a status naming it. The activation and account services are not served.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml.Linq;

static class Program
{
    const string Address = "http://127.0.0.1:8424/";
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace Update = "http://schema.vendor.example/product/update";
    static readonly XNamespace Crash = "http://schema.jaltetor.example/reporting/crash";
    static string sFolder;

    static void Main(string[] args)
    {
        sFolder = Path.GetFullPath(args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        var listener = new HttpListener();
        listener.Prefixes.Add(Address);
        listener.Start();
        Console.WriteLine("Serving " + sFolder + " at " + Address);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                Answer(context.Request, context.Response);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }
    }

    static void Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        if (request.HttpMethod == "GET")
        {
            string file = Path.GetFullPath(Path.Combine(sFolder, Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/')));
            if (!file.StartsWith(sFolder) || Path.GetFileName(file) != "TechWriter2012.exe" || !File.Exists(file))
            {
                response.StatusCode = 404;
                return;
            }
            using (Stream source = File.OpenRead(file))
                source.CopyTo(response.OutputStream);
            return;
        }
        XElement call = XDocument.Load(request.InputStream).Root.Element(Soap + "Body").Elements().First();
        string latest = Directory.GetFiles(sFolder, "TechWriter2012.exe", SearchOption.AllDirectories)
            .OrderByDescending(f => AssemblyName.GetAssemblyName(f).Version).FirstOrDefault();
        XElement answer;
        if (call.Name == Update + "GetLatestVersion")
        {
            Version version = AssemblyName.GetAssemblyName(latest).Version;
            answer = new XElement(Update + "GetLatestVersionResponse", new XElement(Update + "GetLatestVersionResponse",
                new XElement(Update + "GetLatestVersionSuccessful", true),
                new XElement(Update + "GetLatestVersionMajor", version.Major),
                new XElement(Update + "GetLatestVersionMinor", version.Minor),
                new XElement(Update + "GetLatestVersionRevision", version.Revision),
                new XElement(Update + "GetLatestVersionBuild", version.Build)));
        }
        else if (call.Name == Update + "GetLatestDownload")
        {
            string url = new Uri(new Uri(Address), latest.Substring(sFolder.Length)).AbsoluteUri;
            answer = new XElement(Update + "GetLatestDownloadResponse", new XElement(Update + "GetLatestDownloadResponse",
                new XElement(Update + "GetLatestDownloadSuccessful", true),
                new XElement(Update + "GetLatestDownloadUrl", url)));
        }
        else if (call.Name == Crash + "SendRequest")
        {
            string report = Path.Combine(sFolder, "CrashReport-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fffffff") + ".txt");
            File.WriteAllLines(report, call.Elements().Select(e => e.Name.LocalName + ": " + e.Value));
            answer = new XElement(Crash + "SendResponse", new XElement(Crash + "SendStatus", "Thank you. Your error report was kept as " + report + "."));
        }
        else
        {
            response.StatusCode = 500;
            answer = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", "Unknown call " + call.Name));
        }
        response.ContentType = "text/xml; charset=utf-8";
        new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", answer))).Save(response.OutputStream);
    }
}
