/*
 * Lists the source types this website module offers and creates providers for them. The type table
 * is built once by a static field initializer and holds a single "Basic Website" entry, keyed by
 * its Id. CreateSourceProvider creates the provider through its public parameterless constructor.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
   public class WebsiteSourceFactory
   {
      static Dictionary<string, SourceType> mSourceTypes = InitializeTypes();

      private static Dictionary<string, SourceType> InitializeTypes()
      {
         Dictionary<string, SourceType> sourceTypes = new Dictionary<string, SourceType>();

         {
            SourceType sourceType = new SourceType();
            sourceType.Name = "Basic Website";
            sourceType.Description = "Static HTML or dynamically scripted website.";
            sourceType.Model = "Websites";
            sourceType.ProviderType = typeof(GenericSource);
            sourceType.Tag = "WebsiteSource";
            LoadIcon(sourceType, "GenericSource.png");
            sourceTypes.Add(sourceType.Id, sourceType);
         }

         return sourceTypes;
      }

      private static void LoadIcon(SourceType sourceType, string iconFile)
      {
         var assembly = Assembly.GetExecutingAssembly();
         // The icon is read from an embedded resource named with the module's Icons prefix plus
         // the file name.
         Stream stream = assembly.GetManifestResourceStream(@"Jaltetor.TechWriter.Website.Icons." + iconFile);
         sourceType.Icon = new Bitmap(stream);
      }

      public static Dictionary<string, SourceType> GetSourceTypes()
      {
         // Returns the shared dictionary itself, so changes made by callers affect every later
         // caller.
         return mSourceTypes;
      }

      public static Source CreateSourceProvider(SourceType sourceType)
      {
         ConstructorInfo constructor = sourceType.ProviderType.GetConstructor(Type.EmptyTypes);

         if (constructor != null)
         {
            Source provider = constructor.Invoke(null) as Source;
            return provider;
         }

         // Also reached when the type has no public parameterless constructor; a constructed
         // object that is not a Source yields null at the as-cast above.
         return null;
      }
   }
}
