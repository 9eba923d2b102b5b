/*
 * Builds one static registry of the supported output formats, keyed by each OutputType's Id. Each
 * entry pairs a display name and description with a publisher class and an icon loaded from an
 * embedded resource. CreateOutputPublisher then uses reflection to instantiate the chosen type's
 * publisher with a name and file name. Because the registry is filled in the static initializer, a
 * missing icon or a duplicate Id fails the whole type's initialization.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Jaltetor.TechWriter.Common
{
  public class OutputFactory
  {
    private static Dictionary<string, OutputType> InitializeTypes()
    {
      Dictionary<string, OutputType> types = new Dictionary<string, OutputType>();

      OutputType outputType;

      outputType = new OutputType();
      outputType.Name = "PDF Document";
      outputType.Description = "An Adobe Acrobat portable document file.";
      outputType.PublisherType = typeof(PdfOutput);
      LoadIcon(outputType, "PdfOutput.png");
      // Dictionary.Add throws if two entries produce the same Id.
      types.Add(outputType.Id, outputType);

      outputType = new OutputType();
      outputType.Name = "Compiled Help File";
      outputType.Description = "A Compiled Help/HTML Help 1.x file.";
      outputType.PublisherType = typeof(Help1Output);
      LoadIcon(outputType, "Help1Output.png");
      types.Add(outputType.Id, outputType);

      outputType = new OutputType();
      outputType.Name = "HTML Page";
      outputType.Description = "A single HTML page.";
      outputType.PublisherType = typeof(HtmlOutput);
      LoadIcon(outputType, "HtmlOutput.png");
      types.Add(outputType.Id, outputType);

      outputType = new OutputType();
      outputType.Name = "Web Site";
      outputType.Description = "A set of web pages.";
      outputType.PublisherType = typeof(WebOutput);
      LoadIcon(outputType, "WebOutput.png");
      types.Add(outputType.Id, outputType);

      outputType = new OutputType();
      outputType.Name = "Word/RTF Document";
      outputType.Description = "A Word/RTF document.";
      outputType.PublisherType = typeof(RtfOutput);
      LoadIcon(outputType, "RtfOutput.png");
      types.Add(outputType.Id, outputType);

      outputType = new OutputType();
      outputType.Name = "XML (DocBook)";
      outputType.Description = "A DocBook document.";
      outputType.PublisherType = typeof(DocBookOutput);
      LoadIcon(outputType, "DocBookOutput.png");
      types.Add(outputType.Id, outputType);

      outputType = new OutputType();
      outputType.Name = "XPS Document";
      outputType.Description = "An XML Paper Specification (XPS) document.";
      outputType.PublisherType = typeof(XpsOutput);
      LoadIcon(outputType, "XpsOutput.png");
      types.Add(outputType.Id, outputType);

      return types;
    }

    private static void LoadIcon(OutputType outputType, string iconFile)
    {
      Assembly assembly = Assembly.GetExecutingAssembly();

      // A missing resource gives a null stream, and the Bitmap constructor then throws. The stream
      // stays open because a Bitmap built from a stream needs it for its lifetime.
      System.IO.Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Common.Icons." + iconFile);
      outputType.Icon = new System.Drawing.Bitmap(stream);
    }

    /// <summary>
    /// Runs once, before the class is first used; every caller shares this one dictionary.
    /// </summary>
    static Dictionary<string, OutputType> mOutputTypes = OutputFactory.InitializeTypes();

    public static Dictionary<string, OutputType> GetOutputTypes()
    {
      // Returns the shared dictionary itself, so a change made by one caller is seen by all.
      return mOutputTypes;
    }

    public static Output CreateOutputPublisher(OutputType outputType, string name, string fileName)
    {
      // Only a public instance constructor taking (string, string) matches; for PdfOutput this
      // becomes new PdfOutput(name, fileName).
      ConstructorInfo constructor = outputType.PublisherType.GetConstructor(new Type[] { typeof(string), typeof(string) });

      if (constructor == null)
        return null;

      // The "as" cast gives null when the created object is not an Output, so callers get null
      // both here and when no constructor is found.
      Output publisher = constructor.Invoke(new object[] { name, fileName }) as Output;

      return publisher;
    }
  }
}
