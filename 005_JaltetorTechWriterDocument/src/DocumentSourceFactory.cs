/*
 * Keeps a static table of document source types keyed by each type's Id, loads each type's icon
 * from an embedded resource, and builds provider instances from a type's ProviderType by
 * reflection. GetSourceTypes returns that one shared dictionary on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Document
{
    public class DocumentSourceFactory
    {
        private static Dictionary<String, SourceType> mSourceTypes = InitializeTypes();

        private static Dictionary<String, SourceType> InitializeTypes()
        {
            Dictionary<String, SourceType> sourceTypes = new Dictionary<String, SourceType>();

            SourceType item;

            item = new SourceType();
            item.Name = "User-defined Topics";
            item.Description = "A collection of user-defined topics.";
            item.Model = "Topics";
            item.ProviderType = typeof(UserDefinedSource);
            item.Tag = "UserDefinedSource";
            LoadIcon(item, "UserDefinedSource.png");
            // Dictionary.Add throws if two types share an Id.
            sourceTypes.Add(item.Id, item);
 
            return sourceTypes;
        }


        private static void LoadIcon(SourceType sourceType, String iconFile)
        {
            System.Reflection.Assembly current = System.Reflection.Assembly.GetExecutingAssembly();
            // The resource name is the fixed namespace prefix plus the file name, so
            // UserDefinedSource.png is looked up as
            // Jaltetor.TechWriter.Document.Icons.UserDefinedSource.png.
            System.IO.Stream icon = current.GetManifestResourceStream("Jaltetor.TechWriter.Document.Icons." + iconFile);
            sourceType.Icon = new Bitmap(icon);
        }

        public static Dictionary<String, SourceType> GetSourceTypes()
        {
            return mSourceTypes;
        }

        public static Source CreateSourceProvider(SourceType sourceType)
        {
            // Only a public parameterless constructor is accepted; without one, or if the new
            // object is not a Source, the result is null, and each successful call builds a fresh
            // instance.
            System.Reflection.ConstructorInfo constructor = sourceType.ProviderType.GetConstructor(Type.EmptyTypes);
            if (constructor != null)
            {
                Source provider = constructor.Invoke(null) as Source;
                return provider;
            }
            return null;
        }
    }
}
