/*
 * Drives the Sources tab and Refresh Project in the real main window through WindowDriver. Each
 * test instance starts an HttpListener on a random local port that serves an XML order under /api/
 * and two small HTML pages, so REST and website sources have a server to reach, and gets its own
 * temp folder for files. Wizard and Drive answer source wizards from "control=value" strings, and
 * Add opens a new-project wizard through Sources > Add... and returns the sources the project
 * holds afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Xunit;
using static TechWriter.Tests.WindowDriver;

namespace TechWriter.Tests
{
    /// <summary>Sources tab jobs (Add/Edit/Remove through the source wizard) and File > Refresh Project, in the real main window.</summary>
    public class JobsSourceTests : IDisposable
    {
        private readonly HttpListener mSite = new HttpListener();
        /// <summary>
        /// Port is drawn from 20000 to 39999; the trailing slash matters because HttpListener
        /// prefixes must end with one and paths are appended to it.
        /// </summary>
        private readonly string mRoot = "http://127.0.0.1:" + new Random().Next(20000, 40000) + "/";
        private readonly string mFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "twsrc-" + Guid.NewGuid().ToString("N"))).FullName;

        public JobsSourceTests()
        {
            mSite.Prefixes.Add(mRoot);
            // The serving thread loops while the listener runs; once Dispose closes it, GetContext
            // throws and the thread returns.
            mSite.Start();
            new Thread(() =>
            {
                while (mSite.IsListening)
                {
                    HttpListenerContext context;
                    try { context = mSite.GetContext(); } catch (Exception) { return; }
                    string path = context.Request.Url.AbsolutePath;
                    // Any path under /api/ gets the XML order, /about.html gets the About page,
                    // and every other path, index.html included, gets the home page linking to
                    // about.html.
                    context.Response.ContentType = path.StartsWith("/api/") ? "text/xml" : "text/html";
                    byte[] body = Encoding.UTF8.GetBytes(path.StartsWith("/api/") ? "<order><id>7</id><total>12.5</total></order>"
                        : path == "/about.html" ? "<html><head><title>About</title></head><body>Shop</body></html>"
                        : "<html><head><title>Home</title></head><body><a href='about.html'>About</a></body></html>");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// xUnit disposes each test instance after its test, so every listener is closed when its
        /// test ends.
        /// </summary>
        public void Dispose() => mSite.Close();

        private static string Data(string folder, string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", folder, file);
        /// <summary>
        /// Ends with a separator so "=Data/" in test data becomes a full path, e.g.
        /// "mSchemaFile=Data/Schema/order.xsd" becomes
        /// "mSchemaFile=&lt;base&gt;/Data/Schema/order.xsd".
        /// </summary>
        private static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") + Path.DirectorySeparatorChar;
        private static Project Current(MainForm form) => Get<Project>(form, "mProject");
        /// <summary>
        /// Depth-first search returning the root itself or the first descendant with that name;
        /// null when none matches.
        /// </summary>
        private static Control Named(Control root, string name) =>
            root.Name == name ? root : root.Controls.Cast<Control>().Select(c => Named(c, name)).FirstOrDefault(c => c != null);

        /// <summary>
        /// Answers every wizard the way a user does: picks kind on the type page, types fields ("control=value"; "!item"
        /// clicks a toolbar item once) into the pages, presses Test Settings where offered (its message goes to results),
        /// keeps the suggested names and finishes; a failed test or a refused page cancels it.
        /// </summary>
        private static Func<Form, bool> Wizard(string kind, string[] fields, List<string> results) => dialog =>
        {
            var wizard = dialog as WizardDialog;
            // Driven from the message loop, not the driver's timer tick, so dialogs it raises are answered too.
            wizard?.BeginInvoke((Action)(() => Drive(wizard, kind, fields, results)));
            // Claims only wizard dialogs; any other dialog gets false.
            return wizard != null;
        };

        private static void Drive(WizardDialog wizard, string kind, string[] fields, List<string> results)
        {
            Button next = Get<Button>(wizard, "mNextButton"), finish = Get<Button>(wizard, "mFinishButton");
            try
            {
                // Only a new-source wizard starts on the type page; an edit wizard skips this
                // step, so kind may be null there.
                if (wizard is SourceWizard && !((SourceWizard)wizard).EditSource)
                {
                    var list = Get<ListBox>(Get<object>(wizard, "mAddSourcePage"), "mTypeList");
                    list.SelectedItem = list.Items.Cast<SourceType>().First(t => t.Name == kind);
                    next.PerformClick();
                }
                var clicked = new HashSet<string>();
                // Step 0 fills the opening page without moving; each later step clicks Next while
                // it stays enabled, up to 15 pages.
                for (int step = 0; step < 15 && (step == 0 || next.Enabled); step++)
                {
                    if (step > 0) next.PerformClick();
                    // Split with a count of 2 keeps any '=' inside a value as part of the value.
                    foreach (string[] field in fields.Select(f => f.Split(new[] { '=' }, 2)))
                    {
                        Control control = Named(wizard, field[0].TrimStart('!'));
                        // A "!item" field is clicked only once per wizard run, however many pages
                        // are passed, and only in a SourceWizard.
                        if (field[0].StartsWith("!")) { if (wizard is SourceWizard && clicked.Add(field[0])) Click(wizard, field[0].Substring(1)); }
                        else if (control is RadioButton || control is CheckBox) control.GetType().GetProperty("Checked").SetValue(control, bool.Parse(field[1]));
                        else if (control != null) control.Text = field[1];
                    }
                    // Where a Test Settings button is shown it is pressed on every pass, and its
                    // result and message labels are joined into one entry; a failure stops paging.
                    if (Named(wizard, "mVerifyButton") is Button verify)
                    {
                        verify.PerformClick();
                        results.Add(Named(wizard, "mResultLabel").Text + " " + Named(wizard, "mMessageLabel").Text);
                        if (results.Last().StartsWith("Testing failed")) break;
                    }
                }
                if (finish.Enabled) finish.PerformClick();
            }
            finally { if (wizard.DialogResult == DialogResult.None) Get<Button>(wizard, "mCancelButton").PerformClick(); }
        }

        /// <summary>Sources tab > Add... on a new project; returns the project's sources after the wizard and the load.</summary>
        private List<Source> Add(string kind, string[] fields, List<string> results)
        {
            List<Source> sources = null;
            // Sources are read after the click returns, once the wizard has closed and the load
            // has run.
            Run(null, form => { Click(Get<Control>(form, "mSourceTab"), "mAddButton"); sources = Current(form).Sources; }, Wizard(kind, fields, results));
            return sources;
        }

        [Theory]
        [InlineData("User-defined Topics", "", 1)]
        [InlineData("XSD", "mSchemaFile=Data/Schema/order.xsd|mAddSeparately=True", 2)]
        [InlineData("XML Instance", "mSchemaFile=Data/Schema/order.xml", 1)]
        [InlineData("XML DTD", "mSchemaFile=Data/Schema/book.dtd", 1)]
        [InlineData("JSON Instance", "mSchemaFile=Data/Schema/order.json", 1)]
        [InlineData("Web Service Definition (WSDL)", "mWsdlFile=Data/WebService/orders.wsdl", 1)]
        [InlineData("WADL-based REST Service", "mWadlFile=Data/WebService/orders.wadl", 1)]
        [InlineData("REST Web Service", "!mAddButton|mRestUrl={root}api/orders/{id}|mMethodName=Orders|mHttpMethod=GET|mSampleUrl={root}api/orders/7", 1)]
        [InlineData("Basic Website", "mRootPath={root}|mHomePage={root}index.html", 1)]
        public void WizardAddsAndLoadsSource(string kind, string fields, int count)
        {
            var results = new List<string>();
            // Fields are '|'-separated; {root} becomes the listener address, so
            // "mSampleUrl={root}api/orders/7" points at the local XML order.
            string[] typed = fields.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(f => f.Replace("{root}", mRoot).Replace("=Data/", "=" + DataFolder)).ToArray();
            List<Source> sources = Add(kind, typed, results);
            // Source kinds without a Test Settings button add no entries, and Assert.All passes on
            // an empty list.
            Assert.All(results, r => Assert.StartsWith("Testing succeeded", r));
            // The XSD row checks mAddSeparately, for which two sources are expected; every other
            // row expects one.
            Assert.Equal(count, sources.Count);
            Assert.All(sources, s => Assert.False(string.IsNullOrEmpty(s.Name)));
            Assert.Equal("Connected", sources[0].Status);
            // The first source's Location must start with one of the typed values, e.g. the
            // listener root for Basic Website.
            Assert.True(kind == "User-defined Topics" || typed.Any(f => sources[0].Location.StartsWith(f.Substring(f.IndexOf('=') + 1))), sources[0].Location);
            Assert.NotEmpty(sources[0].GetPreviewItems());
        }

        [Theory]
        [InlineData("PostgreSQL", "TW_PG", "mDatabaseName={0}|mSchemaName=public")]
        [InlineData("MySQL", "TW_MYSQL", "mSchemaName={0}")]
        public void WizardAddsDatabaseFromServer(string kind, string variable, string database)
        {
            string setting = Environment.GetEnvironmentVariable(variable);
            // Returns, and so passes, when the server variable is unset.
            if (string.IsNullOrEmpty(setting)) return;
            var s = new DbConnectionStringBuilder { ConnectionString = setting };
            var results = new List<string>();
            // {0} is the database name, placed by the kind's own fields: PostgreSQL gets it as
            // mDatabaseName with schema public, MySQL as mSchemaName.
            List<Source> sources = Add(kind, string.Format("mHostName={1}|mPort={2}|mUserName={3}|mPassword={4}|" + database,
                s["Database"], s["Host"], s["Port"], s["User"], s["Password"]).Split('|'), results);
            Assert.StartsWith("Testing succeeded", results.Single());
            Assert.Contains(sources.Single().GetPreviewItems(), i => i.Name == "customer");
        }

        [Fact]
        public void WizardVerifyReportsUnreachableServers()
        {
            string file = Path.Combine(mFolder, "shop.sdf"), access = Path.Combine(mFolder, "shop.accdb");
            // Empty files, so the paths exist but hold no database.
            File.WriteAllText(file, "");
            File.WriteAllText(access, "");
            var kinds = new Dictionary<string, string[]>
            {
                ["SQL Server"] = new[] { "mServerName=127.0.0.1,1", "mDatabaseName=shop", "mUseDatabaseAuthentication=True", "mUserName=sa" },
                ["Oracle"] = new[] { "mDataSource=127.0.0.1:1/shop", "mUserName=scott", "mPassword=tiger" },
                ["DB2"] = new[] { "mHostName=127.0.0.1", "mPort=1", "mDatabaseName=shop" },
                ["SAS Data Set"] = new[] { "mDataSource=" + Path.Combine(mFolder, "none") },
                ["SQL Server Compact"] = new[] { "mSqlServerCEFile=" + file },
                ["Access"] = new[] { "mAccessFile=" + access },
            };
            Directory.CreateDirectory(Path.Combine(mFolder, "none"));
            foreach (var kind in kinds)
            {
                var results = new List<string>();
                // A failed test cancels the wizard, so each kind must add no source and give
                // exactly one test result.
                Assert.Empty(Add(kind.Key, kind.Value, results));
                Assert.StartsWith("Testing failed", results.Single());
            }
        }

        /// <summary>A saved project documenting the XSD schema at path as source "Orders".</summary>
        private string Project(string schema)
        {
            Project project = TechWriterProject.Create();
            // The source name "Orders" is the one the edit test expects to survive an edit.
            project.Sources.Add(new XsdSource { Name = "Orders", CommentModel = CommentModel.LocationNotes, SchemaPath = schema });
            project.Save(Path.Combine(mFolder, "shop.techwriter"));
            return project.Path;
        }

        [Fact]
        public void WizardEditsThenRemovesSource()
        {
            string address = Data("Schema", "address.xsd");
            Source edited = null;
            int left = -1;
            Run(Project(Data("Schema", "order.xsd")), form =>
            {
                Control tab = Get<Control>(form, "mSourceTab");
                Click(tab, "mEditButton");
                edited = Current(form).Sources.Single();
                Click(tab, "mRemoveButton");
                left = Current(form).Sources.Count;
            }, Wizard(null, new[] { "mSchemaFile=" + address }, new List<string>()));
            // The edit must change the schema path and keep the name Orders.
            Assert.Equal(new[] { address, "Orders" }, new[] { ((XsdSource)edited).SchemaPath, edited.Name });
            Assert.Contains(edited.GetPreviewItems(), i => i.Name == "address");
            Assert.Equal(0, left);
        }

        [Fact]
        public void RefreshReloadsChangedSource()
        {
            string schema = Path.Combine(mFolder, "a.xsd");
            File.Copy(Data("Schema", "address.xsd"), schema);
            var found = new List<bool>();
            Run(Project(schema), form =>
            {
                foreach (string item in new[] { "mRefreshProjectItem", "mBarRefresh" })
                {
                    // Each round adds an element named after the item, e.g. <xs:element
                    // name="mBarRefresh" type="xs:string"/> before </xs:schema>, so a reload shows
                    // something new.
                    File.WriteAllText(schema, File.ReadAllText(schema).Replace("</xs:schema>", "<xs:element name=\"" + item + "\" type=\"xs:string\"/></xs:schema>"));
                    Click(form, item);
                    // The preview is read only after the window is idle again, once the refresh
                    // has run.
                    WaitIdle(form);
                    found.Add(Current(form).Sources[0].GetPreviewItems().Any(i => i.Name == item));
                }
            });
            Assert.Equal(new[] { true, true }, found);
        }

        [Fact]
        public void WizardKeepsEachUserDefinedTopicsNameAndTitle()
        {
            var shown = new List<string>();
            List<Source> sources = null;
            Run(null, form => { Click(Get<Control>(form, "mSourceTab"), "mAddButton"); sources = Current(form).Sources; }, dialog =>
            {
                var wizard = dialog as SourceWizard;
                wizard?.BeginInvoke((Action)(() =>
                {
                    var list = Get<ListBox>(Get<object>(wizard, "mAddSourcePage"), "mTypeList");
                    list.SelectedItem = list.Items.Cast<SourceType>().First(t => t.Name == "User-defined Topics");
                    Get<Button>(wizard, "mNextButton").PerformClick();
                    Control name = Named(wizard, "mNameBox"), title = Named(wizard, "mTitleBox");
                    // The name box gets focus first so that leaving it later, on Demote or on
                    // focusing the tree, checks the name.
                    Action<string, string> type = (n, t) => { name.Focus(); name.Text = n; title.Text = t; };
                    type("Intro", "Introduction");
                    Click(wizard, "mAddButton");
                    type("Intro", "Setting up");   // a taken name, refused when Demote leaves the box
                    Click(wizard, "mDemoteButton");
                    var tree = (TreeView)Named(wizard, "mTopicTree");
                    tree.Focus();
                    // Selecting the first node shows that topic's name and title, expected to
                    // still be Intro and Introduction.
                    tree.SelectedNode = tree.Nodes[0];
                    shown.AddRange(new[] { name.Text, title.Text });
                    Get<Button>(wizard, "mNextButton").PerformClick();
                    Get<Button>(wizard, "mFinishButton").PerformClick();
                }));
                return wizard != null;
            });
            var source = (Jaltetor.TechWriter.Document.DocumentSource)sources.Single();
            Assert.Equal(new[] { "Intro", "Introduction" }, shown);
            // Topics flatten to name, title and joined subtopics: Intro/Introduction has subtopic
            // "New topic", a topic named "New topic" keeps the refused entry's title "Setting up"
            // and has none.
            Assert.Equal(new[] { "Intro", "Introduction", "New topic", "New topic", "Setting up", "" },
                source.Topics.SelectMany(t => new[] { t.TopicName, t.Title, string.Join(",", t.Subtopics) }));
            // Only the top-level Intro is listed in Contents; the demoted topic is not.
            Assert.Equal(new[] { "Intro" }, source.Contents);
        }
    }
}
