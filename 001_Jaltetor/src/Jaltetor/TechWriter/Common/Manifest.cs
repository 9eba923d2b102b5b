/*
 * Keeps the project's image catalog as a collection of PropertyGroup records, one per ImageFile,
 * written to XML as ImageFile elements. AddImage has each file save itself into a new group.
 * Deserialize ignores DTDs and resolves no external resources. It reports any failure by returning
 * null, not by throwing, so callers must check the result.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;

namespace Jaltetor.TechWriter.Common
{
  /// <summary>
  /// Represents a catalog of image files in a project file.
  /// </summary>
  public class Manifest
  {
    private PropertyCollection mImages;

    /// <summary>
    /// Each PropertyGroup item is written as an ImageFile element inside the Images array.
    /// </summary>
    [XmlArrayItem(typeof(PropertyGroup), ElementName = "ImageFile")]
    public PropertyCollection Images
    {
      get { return mImages; }
      set { mImages = value; }
    }

    /// <summary>
    /// Initializes a new instance of the Manifest class.
    /// </summary>
    public Manifest()
    {
      mImages = new PropertyCollection();
    }

    public void AddImage(ImageFile file)
    {
      PropertyGroup group = new PropertyGroup();
      file.Save(group);

      mImages.Add(group);
    }

    /// <summary>
    /// Writes this catalog to the specified destination.
    /// </summary>
    public void Serialize(XmlWriter writer)
    {
      if (writer == null)
        throw new ArgumentNullException("writer");

      // The serializer is built for this instance's runtime type.
      XmlSerializer serializer = new XmlSerializer(GetType());
      serializer.Serialize(writer, this);
    }

    public static Manifest Deserialize(TextReader reader)
    {
      if (reader == null)
        throw new ArgumentNullException("reader");

      // Malformed XML, a wrong root element or a reader error all end in the catch and come back
      // as null.
      try
      {
        XmlSerializer serializer = new XmlSerializer(typeof(Manifest));
        serializer.UnknownElement += formatter_UnknownElement;
        serializer.UnknownAttribute += formatter_UnknownAttribute;
        serializer.UnreferencedObject += formatter_UnreferencedObject;

        XmlReaderSettings settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Ignore;
        settings.XmlResolver = null;

        // Disposing the XmlReader leaves the TextReader open, since XmlReaderSettings.CloseInput
        // defaults to false; the caller still owns it.
        using (XmlReader xmlReader = XmlReader.Create(reader, settings))
        {
          Manifest manifest = (Manifest)serializer.Deserialize(xmlReader);
          return manifest;
        }
      }
      catch (Exception)
      {
        return null;
      }
    }

    private static void formatter_UnknownAttribute(object sender, XmlAttributeEventArgs e)
    {
      // For backward compatibility
    }

    private static void formatter_UnknownElement(object sender, XmlElementEventArgs eventArgs)
    {
      // For backward compatibility
    }

    private static void formatter_UnreferencedObject(object sender, UnreferencedObjectEventArgs eventArgs)
    {
      // For backward compatibility
    }


  }
}
