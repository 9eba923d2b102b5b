/*
 * Holds the fixed settings of this edition, such as version, codes, resource names, file dialog
 * filters and UI text, along with factory methods for options tabs and projects. OpenProject
 * chooses a loader from the file extension and then checks the loaded project's sources against
 * the feature codes of MainForm.License. GetSourceItems uses the same codes to build the list of
 * source types that can be added. Both read the license when called, so it must already be loaded.
 */
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Jaltetor.TechWriter.Document;
using Jaltetor.TechWriter.Schema;
using Jaltetor.TechWriter.Website;
using Jaltetor.TechWriter.WebService;
using System;
using System.Collections.Generic;
using System.IO;

namespace Jaltetor.TechWriter
{
	class ProductConfiguration
	{
        public const double Version = 12.0;
        public const string Edition = "Standard";
        public const string ProductCode = "TECHWRITER";
        public const string StoreCode = "YOUR_STORE_CODE";
        public const string PreviewCode = "YOUR_PREVIEW_CODE";
        public const string PublisherKey = "YOUR_PUBLISHER_KEY";
        public const string SourceTabText = "Sources";
        public const int SourceTabImage = 0;
        public const int AnnotationViewImage = 6;
        public const string MainFormIcon = "Jaltetor.TechWriter.TechWriterIcon.ico";
        /// <summary>
        /// Description and pattern pairs separated by "|". The second pair lists the four
        /// extensions, other than .techwriter, that OpenProject also accepts.
        /// </summary>
        public const string OpenProjectFilter = "TechWriter projects (*.techwriter)|*.techwriter|TechWriter 2009 projects (*.dbwriter;*.wbwriter;*.wswriter;*.xswriter)|*.dbwriter;*.wbwriter;*.wswriter;*.xswriter";
        /// <summary>
        /// The save dialog offers only the .techwriter format.
        /// </summary>
        public const string SaveProjectFilter = "TechWriter projects (*.techwriter)|*.techwriter";
        public const string ProductLogo = "Jaltetor.TechWriter.Icons.TechWriterLogo.png";
        public const string AddSourceHeading = "Add a Source";
        public const string AddSourceSummary = "Select the type of source you wish to add from the list.";
        public const string SourceTypeLabel = "Source";
        public const string SourceLabelText = "Select the sources to document";
        public const string SplashImage = "Jaltetor.TechWriter.Icons.TechWriterStudioSplash.png";
        public const string SourceTypeText = "source";
        public const string HelpFile = "UserGuide.chm";
        public const string SourceTitleKey = "SourceTitle";
        public const int AddSourceImage = 0;

        public static OptionsTabBase CreateOptionsTab()
        {
            return new OptionsTab();
        }

        /// <summary>
        /// A new project is always a TechWriterProject.
        /// </summary>
        public static Project NewProject()
        {
            TechWriterProject project = TechWriterProject.Create();

            return project;
        }

        /// <summary>
        /// The switch compares the extension exactly, including case. For example,
        /// "Plan.TECHWRITER" reaches the default branch and throws InvalidOperationException.
        /// </summary>
        public static Project OpenProject(string fileName)
        {
            string extension = Path.GetExtension(fileName);

            Project project = null;
            switch (extension)
            {
                case ".techwriter":
                    project = TechWriterProject.Open(fileName);
                    break;
                case ".dbwriter":
                    project = DatabaseProject.Open(fileName);
                    break;
                case ".wbwriter":
                    project = WebsiteProject.Open(fileName);
                    break;
                case ".wswriter":
                    project = WebServiceProject.Open(fileName);
                    break;
                case ".xswriter":
                    project = SchemaProject.Open(fileName);
                    break;
                default:
                    throw new InvalidOperationException("Unknown project type.");
            }

            // The source checks run only when the license lacks the STE feature code; with STE,
            // any project opens. The checks also run after loading, so an unsupported project is
            // read in full before the exception is thrown.
            if (project != null && project.Sources != null && !MainForm.License.FeatureCodes.Contains("STE"))
            {
                foreach (Source source in project.Sources)
                {
                    // Web service sources need WSE, website sources are always refused, database
                    // sources need DBE, and schema sources need WSE or XSE. Any other family
                    // passes.
                    switch (source.SourceFamily)
                    {
                        case "WebService":
                            if (!MainForm.License.FeatureCodes.Contains("WSE"))
                                throw new NotSupportedException("Project contains a web services source, which is not supported by your license.");
                            break;
                        case "Website":
                            throw new NotSupportedException("Project contains a website source, which is not supported by your license.");
                        case "Database":
                            if (!MainForm.License.FeatureCodes.Contains("DBE"))
                                throw new NotSupportedException("Project contains a database source, which is not supported by your license.");
                            break;
                        case "Schema":
                            if (!MainForm.License.FeatureCodes.Contains("WSE") &&
                                !MainForm.License.FeatureCodes.Contains("XSE"))
                                throw new NotSupportedException("Project contains an XML schema source, which is not supported by your license.");
                            break;
                    }
                }
            }

            return project;
        }

        /// <summary>
        /// Starts with the document source types, which every license gets. It then adds each other
        /// family when the license has STE or that family's own code; website types need STE
        /// itself. Example: a license with only DBE gets document and database types. Ids must be
        /// unique across all factories, because Dictionary.Add throws ArgumentException on a
        /// repeated key.
        /// </summary>
        public static Dictionary<string, SourceType> GetSourceItems()
        {
            TechWriterLicense license = MainForm.License;
            Dictionary<string, SourceType> items = new Dictionary<string, SourceType>();
            foreach (SourceType type in DocumentSourceFactory.GetSourceTypes().Values)
            {
                items.Add(type.Id, type);
            }

            if (license.FeatureCodes.Contains("STE") || license.FeatureCodes.Contains("DBE"))
            {
                foreach (SourceType type in DatabaseSourceFactory.GetSourceTypes().Values)
                {
                    items.Add(type.Id, type);
                }
            }

            if (license.FeatureCodes.Contains("STE") || license.FeatureCodes.Contains("XSE"))
            {
                foreach (SourceType type in SchemaSourceFactory.GetSourceTypes().Values)
                {
                    items.Add(type.Id, type);
                }
            }

            if (license.FeatureCodes.Contains("STE") || license.FeatureCodes.Contains("WSE"))
            {
                foreach (SourceType type in WebServiceSourceFactory.GetSourceTypes().Values)
                {
                    items.Add(type.Id, type);
                }
            }

            if (license.FeatureCodes.Contains("STE"))
            {
                foreach (SourceType type in WebsiteSourceFactory.GetSourceTypes().Values)
                {
                    items.Add(type.Id, type);
                }
            }

            return items;
        }
    }
}
