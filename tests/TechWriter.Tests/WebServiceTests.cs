/*
 * Checks the WSDL, WADL and REST web service sources against fixtures under Data/WebService and
 * against short-lived HTTP listeners on 127.0.0.1. Verify returns the methods a source would load,
 * and Load fills Methods, Elements and the types. Some tests first write an edited or hand-built
 * service file to the temp folder. Serve answers a fixed number of requests on a background task
 * while the test body runs, then hands back what the body returned so the reply or result can be
 * checked.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.WebService;
using Xunit;

namespace TechWriter.Tests
{
    public class WebServiceTests
    {
        /// <summary>
        /// Resolves a fixture relative to the test assembly's base directory.
        /// </summary>
        static string Data(string name) => Path.Combine(AppContext.BaseDirectory, "Data", "WebService", name);

        // Sources are made the way the source wizard makes them: through the factory, by tag, with its comment model.
        static T Create<T>(string tag) where T : Source
        {
            // GetSourceTypes is searched by Tag, and Single fails the test unless exactly one
            // registered type carries that tag; the cast fails if the created provider is not a T.
            T source = (T)WebServiceSourceFactory.CreateSourceProvider(WebServiceSourceFactory.GetSourceTypes().Values.Single(t => t.Tag == tag));
            source.CommentModel = CommentModel.LocationNotes;
            return source;
        }

        [Fact]
        public void WsdlFileLoadsOperationsFaultAndEmbeddedTypes()
        {
            // The WebServiceSource tag yields a WsdlSource.
            WsdlSource source = Create<WsdlSource>("WebServiceSource");
            source.ServicePath = Data("orders.wsdl");
            WebServiceProject project = new WebServiceProject();
            // Verify runs on the same project before Load and must report exactly two items for
            // this fixture; Load then fills Methods and ComplexTypes.
            Assert.Equal(2, source.Verify(project).Count);
            source.Load(project);
            WebServiceMethod place = source.Methods.Single(m => m.Name == "PlaceOrder");
            Assert.Equal("urn:orders/PlaceOrder", place.Action);
            Assert.Contains("Places an order.", place.Description.InnerText);
            Assert.Equal("OrderFault", place.Faults.Single().Name);
            Assert.Contains(source.ComplexTypes, t => t.LocalName == "Order");
        }

        [Fact]
        public void WadlFileLoadsMethodsWithGrammarParametersAndFaults()
        {
            WadlSource source = Create<WadlSource>("WadlSource");
            source.ServicePath = Data("orders.wadl");
            // For WADL, Verify alone yields the methods, so this test never calls Load; the cast
            // fails if the single item is not a WebServiceMethod.
            WebServiceMethod method = (WebServiceMethod)source.Verify(new WebServiceProject()).Single();
            Assert.Equal("getOrder", method.Name);
            Assert.Equal("HTTP GET", method.Style);
            // The action joins the resources base, the resource path orders/{id} and a
            // ?fields={fields} query, with both placeholders left unresolved.
            Assert.Equal("http://127.0.0.1/api/orders/{id}?fields={fields}", method.Action);
            // The expected order puts fields first, so Parameters[1] below is the id parameter.
            Assert.Equal(new[] { "fields", "id" }, method.Parameters.Select(p => p.Name));
            Assert.Contains("The order number.", method.Parameters[1].Description.InnerText);
            Assert.Equal("urn:orders:order", method.ReturnValue.Element);
            Assert.Contains("No such order.", method.Faults.Single().Description.InnerText);
            // The only dependency is the external grammar that the WADL refers to, whose location
            // ends in orders.xsd.
            Assert.EndsWith("orders.xsd", source.GetDependencies().Single().Location);
        }

        [Fact]
        public void WsdlThrowsCommentNamingTheFaultsChildElementDescribesTheFault()
        {
            // The fault element OrderFault has an anonymous type; its child 'reason' is the name the comment carries.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wsdl");
            // The copy puts a @throws line after the operation's description, and the comment
            // model is then switched to JavaDoc so that line is read as a tag.
            File.WriteAllText(path, File.ReadAllText(Data("orders.wsdl")).Replace("Places an order.", "Places an order.\n@throws reason The order was refused."));
            WsdlSource source = Create<WsdlSource>("WebServiceSource");
            source.CommentModel = CommentModel.JavaDoc;
            source.ServicePath = path;
            source.Load(new WebServiceProject());
            // The tag names reason, the child of the fault element's anonymous type, and its text
            // must end up in that fault's description.
            Assert.Contains("The order was refused.", source.Methods.Single(m => m.Name == "PlaceOrder").Faults.Single().Description.InnerText);
        }

        [Fact]
        public void WadlParameterOnBothResourceAndRequestIsListedOnce()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wadl");
            // fields is declared both on the resource and in the method's request, while id
            // appears only on the resource as a template parameter.
            File.WriteAllText(path, "<application xmlns='http://wadl.dev.java.net/2009/02'><resources base='http://127.0.0.1/api/'><resource path='orders/{id}'>" +
                "<param name='id' style='template' /><param name='fields' style='query' />" +
                "<method name='GET' id='getOrder'><request><param name='fields' style='query' /></request></method></resource></resources></application>");
            WadlSource source = Create<WadlSource>("WadlSource");
            source.ServicePath = path;
            WebServiceMethod method = (WebServiceMethod)source.Verify(new WebServiceProject()).Single();
            // Each name appears once, so a parameter declared at both levels is listed a single
            // time.
            Assert.Equal(new[] { "fields", "id" }, method.Parameters.Select(p => p.Name));
        }

        /// <summary>The wizard's Merge choice (the dependencies set before the load that follows it) outlives Save and Open.</summary>
        [Theory]
        [InlineData("WadlSource", "WebService/orders.wadl", "urn:orders:order")]
        [InlineData("WebServiceSource", "WebService/shop.wsdl", "urn:order:order")]
        public void MergedSchemaStaysMergedAfterSaveAndReopen(string tag, string file, string element)
        {
            WebServiceSource source = Create<WebServiceSource>(tag);
            source.Name = "Shop";
            source.ServicePath = Path.Combine(AppContext.BaseDirectory, "Data", file);
            // A full project is used here because it has to be saved and opened again.
            TechWriterProject project = TechWriterProject.Create();
            project.Sources.Add(source);
            source.Load(project);
            // The dependencies are read after the first Load; adding them to MergedSources and
            // loading again brings their elements into the source.
            source.MergedSources.AddRange(source.GetDependencies());
            source.Load(project);
            string path = Path.Combine(Path.GetTempPath(), "merged-" + Guid.NewGuid().ToString("N") + ".techwriter");
            project.Save(path);
            // The reopened source is loaded from the saved settings alone, so the merged element
            // can only appear if MergedSources was saved.
            project = TechWriterProject.Open(path);
            source = (WebServiceSource)project.Sources.Single();
            source.Load(project);
            Assert.Contains(source.Elements, e => e.QualifiedName == element);
        }

        [Fact]
        public void WadlInlineGrammarDocumentsTheMethodsElements()
        {
            WadlSource source = Create<WadlSource>("WadlSource");
            source.ServicePath = Data("inline.wadl");
            WebServiceMethod method = (WebServiceMethod)source.Verify(new WebServiceProject()).Single();
            // Both the response element and the fault element are declared in the WADL's inline
            // grammar, so they must be among the source's Elements by qualified name.
            Assert.Contains(source.Elements, e => e.QualifiedName == method.ReturnValue.Element);
            Assert.Contains(source.Elements, e => e.QualifiedName == method.Faults.Single().Element);
        }

        /// <summary>Each method's sample response (JSON from a server on 127.0.0.1) is its return value; the command line builds
        /// the saved project, not refreshed, with the fields; with the server gone the load fails with the source offline.</summary>
        [Fact]
        public void RestResponsesAreDocumentedAndBuilt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rest-" + Guid.NewGuid().ToString("N"));
            RestSource source = Create<RestSource>("RestSource");
            source.Name = "Petstore";
            TechWriterProject project = TechWriterProject.Create();
            project.Sources.Add(source);
            // Serve expects two requests, one for each sample URL; the pets/7 path gets an object
            // with a nested owner, and any other path gets an object holding a pets array.
            Serve(2, r => r.Url.AbsolutePath == "/pets/7" ? "{\"name\": \"Rex\", \"owner\": {\"phone\": \"555\"}}" : "{\"pets\": [{\"tag\": \"dog\"}]}", root =>
            {
                // MethodUrl is the template whose {id} becomes the parameter, and SampleUrl is the
                // concrete address fetched for the sample response.
                source.RestMethods.Add(new RestSourceMethod { MethodName = "Pet", HttpMethod = "GET", MethodUrl = root + "pets/{id}", SampleUrl = root + "pets/7" });
                source.RestMethods.Add(new RestSourceMethod { MethodName = "Owner", HttpMethod = "GET", MethodUrl = root + "owners/{id}", SampleUrl = root + "owners/1" });
                source.Load(project);
                return 0;
            });
            // The HTTP method is appended in parentheses, so Pet becomes Pet (GET).
            WebServiceMethod pet = source.Methods.Single(m => m.Name == "Pet (GET)");
            Assert.Equal("HTTP GET", pet.Style);
            Assert.Equal(new[] { "id" }, pet.Parameters.Select(p => p.Name));
            Assert.Equal("Pet (GET)", pet.ReturnValue.Element);
            // Nested JSON members become elements named with their path in brackets: phone lies
            // under owner in Pet's response, and array members lie under an item step, as in Owner
            // (GET)/pets/item.
            Assert.Contains(source.Elements, e => e.Name == "phone [element Pet (GET)/owner]");
            Assert.Contains(source.Elements, e => e.Name == "tag [element Owner (GET)/pets/item]");
            Assert.Empty(source.Attributes);   // JSON has no attributes
            // A JSON instance source has no namespace either; the responses still link to the service's own topics.
            var json = new Jaltetor.TechWriter.Schema.JsonSource { Name = "Shop", CommentModel = CommentModel.LocationNotes, SchemaPath = Path.Combine(AppContext.BaseDirectory, "Data", "Schema", "order.json") };
            project.Sources.Add(json);
            json.Load(project);
            project.Outputs.Add(new HtmlOutput("Page", "rest.html"));
            project.Save(Path.Combine(Directory.CreateDirectory(folder).FullName, "rest.techwriter"));
            // By now Serve has closed its listener, so the separate command-line build works only
            // from what the saved project holds; exit code 0 marks success.
            Assert.Equal(0, ProgramRunner.Run("TechWriter2012.exe", "/commandline \"" + Path.Combine(folder, "rest.techwriter") + "\"", null, ProgramRunner.Settings("Trial")).ExitCode);
            string page = File.ReadAllText(Path.Combine(folder, "rest.html"));
            // The anchor joins the source and method names, with the space and both parentheses
            // turned into underscores: Pet (GET) becomes Pet__GET_.
            Assert.All(new[] { "<a href=\"#EL-Petstore-Pet__GET_\">Pet (GET)</a> element, described below", "owner (element Pet (GET))", "phone", "tag (element Owner (GET)/pets/item)" }, text => Assert.Contains(text, page));
            // Loading again with no server listening throws DataException and leaves the source
            // marked Offline.
            Assert.Throws<DataException>(() => source.Load(project));
            Assert.Equal("Offline", source.Status);
        }

        [Fact]
        public void RestMethodIsVerifiedAgainstLocalServer()
        {
            string content = Path.GetTempFileName();
            File.WriteAllText(content, "<order/>");
            RestSource source = Create<RestSource>("RestSource");
            RestSourceMethod method = new RestSourceMethod { MethodUrl = "http://127.0.0.1/api/orders/{id}?q={q}", MethodName = "Orders",
                HttpMethod = "POST", SampleContentPath = content, SampleContentType = "text/xml", AuthenticationMode = "Basic",
                LoginUsername = "ann", LoginPassword = "pw" };
            method.HttpHeaders.Add(new NameValue("X-Key", "k1"));
            // The server echoes the method, the custom header, the Authorization header, the
            // content type and the body joined by bars, so one string shows everything Verify
            // sent.
            string response = Serve(1, r => string.Join("|", r.HttpMethod, r.Headers["X-Key"], r.Headers["Authorization"], r.ContentType,
                new StreamReader(r.InputStream).ReadToEnd()), root => { method.SampleUrl = root + "api/orders/7"; return source.Verify(method, out string error); });
            // Basic authentication sends base64 of username:password in UTF-8, which the expected
            // value rebuilds from the same credentials.
            Assert.Equal("POST|k1|Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("ann:pw")) + "|text/xml|<order/>", response);
        }

        // Answers count requests on a free 127.0.0.1 port while call (given its root URL) runs; returns what call returns.
        static T Serve<T>(int count, Func<HttpListenerRequest, string> answer, Func<string, T> call)
        {
            // Next excludes its upper bound, so the port lies between 20000 and 39999.
            string root = "http://127.0.0.1:" + new Random().Next(20000, 40000) + "/";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(root);
                listener.Start();
                // The request loop runs on a pool task so that call can send its requests from
                // this thread; each answer is written as UTF-8, and closing the response finishes
                // that request.
                Task server = Task.Run(() =>
                {
                    for (int i = 0; i < count; i++)
                    {
                        // GetContext blocks until the next request arrives, so if call sends fewer
                        // than count requests the task keeps waiting.
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes(answer(context.Request));
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
                T result = call(root);
                // The task must finish within ten seconds, which means all count requests were
                // answered; leaving the using block disposes the listener either way.
                Assert.True(server.Wait(10000));
                return result;
            }
        }
    }
}
