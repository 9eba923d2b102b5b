/*
 * Registers three web-service source types (WSDL, WADL and REST) in one static dictionary keyed by
 * SourceType.Id. The dictionary is built once, when the class is first used, and each entry gets
 * an icon loaded from an embedded resource. GetSourceTypes returns that dictionary, and
 * CreateSourceProvider turns an entry's ProviderType into a live source object by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
	public class WebServiceSourceFactory
	{
		/// <summary>
		/// Built by a static initializer, so any exception thrown in InitializeTypes or LoadIcon
		/// surfaces as a TypeInitializationException on every later use of this class.
		/// </summary>
		private static Dictionary<String, Jaltetor.TechWriter.Common.SourceType> mSourceTypes = InitializeTypes();

		private static Dictionary<String, Jaltetor.TechWriter.Common.SourceType> InitializeTypes()
		{
			Dictionary<String, SourceType> sourceTypes = new Dictionary<String, SourceType>();
			SourceType sourceType = new SourceType();
			sourceType.Name = "Web Service Definition (WSDL)";
			sourceType.Description = "WSDL 1.1 Web Service Definition Language file.";
			sourceType.Model = "Web Services";
			sourceType.ProviderType = typeof(WsdlSource);
			sourceType.Tag = "WebServiceSource";
			LoadIcon(sourceType, "WsdlSource.png");
			// Dictionary.Add throws on a duplicate key, so each registered type needs a distinct
			// Id.
			sourceTypes.Add(sourceType.Id, sourceType);
			sourceType = new SourceType();
			sourceType.Name = "WADL-based REST Service";
			sourceType.Description = "Web Application Description Language (WADL) based on the W3C member submission.";
			sourceType.Model = "Web Services";
			sourceType.ProviderType = typeof(WadlSource);
			sourceType.Tag = "WadlSource";
			LoadIcon(sourceType, "WadlSource.png");
			sourceTypes.Add(sourceType.Id, sourceType);
            sourceType = new SourceType();
            sourceType.Name = "REST Web Service";
            sourceType.Description = "Representational State Transfer (REST) Web Service.";
            sourceType.Model = "Web Services";
            sourceType.ProviderType = typeof(RestSource);
            sourceType.Tag = "RestSource";
            LoadIcon(sourceType, "RestSource.png");
            sourceTypes.Add(sourceType.Id, sourceType);
			return sourceTypes;
		}

		private static void LoadIcon(SourceType sourceType, string iconFile)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// The resource name is the fixed prefix plus the file name, for example
			// "Jaltetor.TechWriter.WebService.Icons.RestSource.png", and it must match the
			// embedded resource's manifest name exactly.
			Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.WebService.Icons." + iconFile);
			sourceType.Icon = new Bitmap(stream);
		}

		public static Dictionary<String, SourceType> GetSourceTypes()
		{
			// Returns the shared instance rather than a copy, so a change made by any caller is
			// seen by all callers.
			return mSourceTypes;
		}

		public static Common.Source CreateSourceProvider(Common.SourceType sourceType)
		{
			// Looks only for a public parameterless constructor. The method returns null when no
			// such constructor exists, or when the created object is not a Common.Source.
			ConstructorInfo ci = sourceType.ProviderType.GetConstructor(Type.EmptyTypes);
			if (ci != null)
			{
				Common.Source source = ci.Invoke(null) as Common.Source;
				return source;
			}
			else
			{
				return null;
			}
		}
	}
}
