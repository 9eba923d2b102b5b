using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// A REST service described by hand: each RestSourceMethod (URL template, HTTP verb, sample
    /// request) becomes one WebServiceMethod.
    /// </summary>
    public class RestSource : WebServiceSource
    {
        private BindingList<RestSourceMethod> mRestMethods = new BindingList<RestSourceMethod>();
        private string mHttpMethod;

        public override Control[] GetPropertyControls()
        {
            return new Control[] { new RestSourcePage(this), new VerifyWebServicePage(this) };
        }

        public override bool HasMultipleServices
        {
            get { return false; }
        }

        public override string SourceType
        {
            get { return "REST"; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "RestMethod")]
        public BindingList<RestSourceMethod> RestMethods
        {
            get { return mRestMethods; }
            set { mRestMethods = value; }
        }

        /// <summary>
        /// The HTTP verb of the single method older projects stored on the source itself.
        /// </summary>
        public string HttpMethod
        {
            get { return mHttpMethod; }
            set { mHttpMethod = value; }
        }

        /// <summary>
        /// The URLs of the methods, for a REST source without a service path of its own.
        /// </summary>
        public override string Location
        {
            get { return ServicePath ?? string.Join(", ", mRestMethods.Select(m => m.MethodUrl)); }
        }

        /// <summary>
        /// The kind, not a part of a method URL, names a new REST source.
        /// </summary>
        public override string SuggestName()
        {
            return SourceType;
        }

        public override List<string> GetServices()
        {
            return new List<string>();
        }

        public override List<string> GetPorts(string serviceName)
        {
            return new List<string>();
        }

        public override List<IDescribable> Verify(Project project)
        {
            Load(project);
            return new List<IDescribable>(Methods.ToArray());
        }

        /// <summary>
        /// Makes one method per RestSourceMethod, named "Name (VERB)", with an input argument for
        /// each {placeholder} of its URL template, and its sample request's response, read as an
        /// XML or JSON instance, as its return value.
        /// </summary>
        /// <exception cref="DataException">A sample request failed.</exception>
        public override void Load(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            Status = "Offline";
            BindingType = "REST";
            Methods.Clear();
            Elements.Clear();
            Attributes.Clear();
            ComplexTypes.Clear();
            SimpleTypes.Clear();
            Namespaces.Clear();
            MergedSources = new List<Source>();
            foreach (RestSourceMethod restMethod in mRestMethods)
            {
                WebServiceMethod method = new WebServiceMethod();
                method.Name = string.Format("{0} ({1})", restMethod.MethodName, restMethod.HttpMethod);
                method.Action = restMethod.MethodUrl;
                method.Style = "HTTP " + restMethod.HttpMethod;
                foreach (Match match in Regex.Matches(restMethod.MethodUrl ?? "", @"\{([^}:\s]+)[^}]*\}"))
                {
                    WebServiceArgument argument = new WebServiceArgument();
                    argument.Name = match.Groups[1].Value;
                    argument.Type = "http://www.w3.org/2001/XMLSchema:string";
                    argument.Direction = ParameterDirection.Input;
                    argument.MinOccurs = 1;
                    argument.MaxOccurs = 1;
                    method.Parameters.Add(argument);
                }
                LoadResponse(restMethod, method);
                Methods.Add(method);
            }
            Methods.Sort();
            Elements.Sort();
            Attributes.Sort();
            ComplexTypes.Sort();
            SimpleTypes.Sort();
            Title = null;
            Status = "Connected";
        }

        /// <summary>
        /// Sends the method's sample request and merges the schema inferred from the response into
        /// this source, its root element becoming the method's return value.
        /// </summary>
        private void LoadResponse(RestSourceMethod restMethod, WebServiceMethod method)
        {
            string error;
            string response = Verify(restMethod, out error);
            XmlSource schema = response.TrimStart().StartsWith("<") ? new XmlSource() : new JsonSource();
            schema.Name = Name;
            schema.CommentModel = CommentModel;
            schema.AllowNamespaceReferences = false;
            schema.MapNamespaces(Namespaces);
            string sample = Path.GetTempFileName();
            try
            {
                File.WriteAllText(sample, response);
                schema.Load(sample);
            }
            finally
            {
                File.Delete(sample);
            }
            // A JSON response is read as a "root" element; it takes the method's name so that the
            // responses of several methods stay apart.
            if (schema is JsonSource)
            {
                RenameRoot(schema.Elements.Cast<SchemaParticle>(), method.Name);
            }
            MergedSources.Add(schema);
            Elements.AddRange(schema.Elements);
            Attributes.AddRange(schema.Attributes);
            ComplexTypes.AddRange(schema.ComplexTypes);
            SimpleTypes.AddRange(schema.SimpleTypes);
            SchemaElement root = schema.Elements.First(e => !e.IsLocal);
            method.ReturnValue = new WebServiceArgument { Name = root.QualifiedName, Element = root.QualifiedName };
            method.ReturnValue.Direction = ParameterDirection.Output;
        }

        private static void RenameRoot(IEnumerable<SchemaParticle> particles, string name)
        {
            foreach (SchemaParticle particle in particles)
            {
                SchemaElement element = particle as SchemaElement;
                SchemaCompositor compositor = element == null ? particle as SchemaCompositor : element.ContentModel;
                if (element != null && element.IsLocal)
                {
                    element.ParentName = name;
                }
                else if (element != null)
                {
                    element.LocalName = name;
                }
                if (compositor != null)
                {
                    RenameRoot(compositor.Particles, name);
                }
            }
        }

        /// <summary>
        /// Sends the method's sample request (verb, headers, Basic login and, for POST and PUT,
        /// the sample content) and returns the response text.
        /// </summary>
        /// <exception cref="DataException">The request failed.</exception>
        public string Verify(RestSourceMethod method, out string error)
        {
            error = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(method.SampleUrl);
                request.Method = method.HttpMethod;
                foreach (NameValue header in method.HttpHeaders)
                {
                    request.Headers.Add(header.Name, Convert.ToString(header.Value));
                }
                if (method.AuthenticationMode == "Basic")
                {
                    request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(
                        Encoding.UTF8.GetBytes(method.LoginUsername + ":" + method.LoginPassword));
                }
                if ((method.HttpMethod == "POST" || method.HttpMethod == "PUT") && !string.IsNullOrEmpty(method.SampleContentPath))
                {
                    byte[] content = File.ReadAllBytes(method.SampleContentPath);
                    request.ContentType = method.SampleContentType;
                    request.ContentLength = content.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(content, 0, content.Length);
                    }
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                if (!(ex is WebException || ex is IOException || ex is UriFormatException || ex is NotSupportedException ||
                    ex is ArgumentException || ex is ProtocolViolationException || ex is UnauthorizedAccessException))
                {
                    throw;
                }
                error = ex.Message;
                throw new DataException(ex.Message, ex);
            }
        }
    }
}
