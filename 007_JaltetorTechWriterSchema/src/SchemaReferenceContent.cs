/*
 * Turns parsed XML Schema sources into reference topics in DocBook-style markup. GetTopics and
 * GetLocalTopics build the ordered Topic list: the source, one summary per item category, one
 * topic per item, and local items nested under their parents. GenerateItemTopic and
 * GenerateSummaryTopic build LayoutGenerator instances and hand them the delegate fields below,
 * which decide whether a layout property appears, how long a listing is, and what markup each cell
 * gets. Those delegates and the shared helpers look items up in the project's ItemCache keyed by
 * mSource, so each entry point sets mSource before a generator runs.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Jaltetor.TechWriter.Common;
using PropertyStatus = Jaltetor.TechWriter.Common.LayoutGenerator.PropertyStatus;

namespace Jaltetor.TechWriter.Schema
{
   /// <summary>
   /// Renders one schema source at a time. Settings come from the project once, in the constructor,
   /// while mSource is reassigned by every public entry point, so one instance can render several
   /// sources in turn.
   /// </summary>
   public class SchemaReferenceContent : Content
   {
      /// <summary>
      /// Name of the source that Map(List, XmlWriter) renders. It is set through the Source
      /// property, and Map throws InvalidOperationException while it is still null.
      /// </summary>
      private string mSourceName;
      /// <summary>
      /// The source being rendered. The constructor, both Map overloads, GenerateItemTopic and
      /// GenerateSummaryTopic assign it. Every ItemCache lookup and every GetSource comparison in
      /// this class reads it, so a delegate run against a stale value resolves names in the wrong
      /// source.
      /// </summary>
      private Source mSource;
      private Project mProject;
      /// <summary>
      /// First SchemaReferenceSettings found among the project's output settings. The constructor
      /// throws when there is none, so the rest of the class dereferences it without null checks.
      /// </summary>
      private SchemaReferenceSettings mSettings;
      /// <summary>
      /// Maps an element Name to the particles that may stand in for it. WriteParticles turns each
      /// match into an optional choice group. The map starts empty, so no substitution rows appear
      /// until the SubstitutionGroupMap setter or a caller fills it.
      /// </summary>
      private Dictionary<string, List<SchemaParticle>> mSubstitutionGroupMap;
      /// <summary>
      /// Language strings keyed by message name. Many entries are composite format strings whose
      /// positional arguments are filled by the Format methods, for example prefix, local name and
      /// path.
      /// </summary>
      private SortedDictionary<string, string> mTextMap;
      private Dictionary<string, string> mFriendlyIdMap;
      /// <summary>
      /// Generator cached across GenerateItemTopic calls. mItemGeneratorType records the category
      /// it was built for, and a new generator is built only when that category changes between
      /// calls.
      /// </summary>
      private LayoutGenerator mItemGenerator;
      private string mItemGeneratorType;

      /// <summary>
      /// Starts as the inverse of IncludePrefixOnObjects and is exposed through OmitPrefixes.
      /// </summary>
      private bool mOmitPrefixes;

      /// <summary>
      /// Constructs a new instance of this class.
      /// </summary>
      public SchemaReferenceContent(Project project, SchemaSource source)
         : base(project)
      {
         // validate arguments

         if (project == null) {
            throw new ArgumentNullException("project");
         }

         // locate settings and save reference

         object[] settings = project.GetOutputSettings();
         // Takes the first matching settings object in the order GetOutputSettings returns. Any
         // later SchemaReferenceSettings entries are ignored.
         foreach (object setting in settings) {
            SchemaReferenceSettings myFormat = setting as SchemaReferenceSettings;
            if (myFormat != null) {
               mSettings = myFormat;
               break;
            }
         }
         if (mSettings == null) {
            throw new ArgumentException("Could not locate settings in project.", "project");
         }

         // With IncludePrefixOnObjects true this is false, and with it false this is true.
         mOmitPrefixes = (!mSettings.IncludePrefixOnObjects);

         // initialize contents

         base.Name = "Schema Reference";
         mFriendlyIdMap = new Dictionary<string, string>();
         base.AutonumberTopics = false;        // user turns this on only if they want it
         mProject = project;
         // Topic images resolve against the project's image cache folder.
         base.ImageFolder = mProject.ImageCache.CacheFolder;
         mSubstitutionGroupMap = new Dictionary<string, List<SchemaParticle>>();
         // Every TextMap key read later must be present in this map. Indexing a SortedDictionary
         // with a missing key throws KeyNotFoundException, so a gap in a language table stops
         // rendering at the first property that needs that key.
         mTextMap = SchemaSource.GetLanguageText(project.Language);
         mSource = source;
      }

      // Summary listings

      private LayoutGenerator.GetListingPropertyStatus GetSummaryListingPropertyStatus = delegate(
         Content content, 
         LayoutSetting listingSetting, 
         LayoutProperty listingProperty, 
         int listingIndex, 
         LayoutSetting columnSetting, 
         LayoutProperty columnProperty, 
         IDescribable item)
      {
         // Decides whether row listingIndex of an Elements or Attributes summary is shown. A field
         // initializer cannot refer to the instance, so the anonymous method reaches private
         // settings through the content argument, cast back to this class. Local items are Missing
         // when grouped by parent, because GetTopics gives them topics only under their parents,
         // and excluded items are Missing as well. Other listing types return Default.
         PropertyStatus status = PropertyStatus.Default;

         SchemaSource source = item as SchemaSource;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Elements:
            {
               // listingIndex indexes source.Elements directly. The row count the generator uses
               // must therefore equal the size of that collection, or rows will not line up with
               // elements.
               SchemaElement element = source.Elements[listingIndex];
               if ((myContent.mSettings.GroupLocalElementsByParent && element.IsLocal) || element.Exclude) {
                  status = PropertyStatus.Missing;
               }
               else {
                  status = PropertyStatus.Ok;
               }
               break;
            }

            case SchemaLayoutPropertyType.Attributes:
            {
               SchemaAttribute attribute = source.Attributes[listingIndex];
               if ((myContent.mSettings.GroupLocalAttributesByParent && attribute.IsLocal) || attribute.Exclude) {
                  status = PropertyStatus.Missing;
               }
               else {
                  status = PropertyStatus.Ok;
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.WriteListingProperty WriteSummaryListingProperty = delegate(
         LayoutGenerator generator, 
         XmlWriter writer, 
         Content content, 
         LayoutSetting listingSetting, 
         LayoutProperty listingProperty, 
         int listingIndex, 
         LayoutSetting columnSetting, 
         LayoutProperty propertySetting, 
         IDescribable item)
      {
         // Writes one summary cell. The Name column links to the item's topic using the item Name
         // and a category string, the same pair GetTopics passes to GenerateId, so the link
         // matches the topic id. Every other column is handed to the matching per-category write
         // delegate, with the listed item as its subject.
         PropertyStatus status = PropertyStatus.Default;

         SchemaSource source = item as SchemaSource;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaLayoutSetting myColumnSetting = columnSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Elements:
            {
               SchemaElement element = source.Elements[listingIndex];

               switch (myColumnSetting.SchemaPropertyType) {
                  case SchemaLayoutPropertyType.Name:
                  {
                     // The link target comes from the generator's LinkManager for the current
                     // source, so the source must be set before the summary is generated.
                     WriteLinkElement(writer, element.Name, generator.LinkManager.GenerateIdRef(element.Name, "Elements", myContent.mSource));
                     status = PropertyStatus.Ok;
                     break;
                  }

                  default: {
                     // Reusing the item-page writer means a summary cell and the item's own topic
                     // format a property the same way, including type links and derivation
                     // suffixes.
                     status = myContent.WriteElementProperty(
                        generator, 
                        writer, 
                        content, 
                        columnSetting, 
                        propertySetting, 
                        element);
                     break;
                  }
               }
               break;
            }

            case SchemaLayoutPropertyType.Attributes:
            {
               SchemaAttribute attribute = source.Attributes[listingIndex];

               switch (myColumnSetting.SchemaPropertyType) {
                  case SchemaLayoutPropertyType.Name:
                  {
                     WriteLinkElement(writer, attribute.Name, generator.LinkManager.GenerateIdRef(attribute.Name, "Attributes", myContent.mSource));
                     status = PropertyStatus.Ok;
                     break;
                  }

                  default:
                  {
                     status = myContent.WriteAttributeProperty(
                        generator, 
                        writer, 
                        content, 
                        columnSetting, 
                        propertySetting, 
                        attribute);
                     break;
                  }
               }
               break;
            }

            case SchemaLayoutPropertyType.ComplexTypes:
            {
               // Complex and simple type summaries reach only this writer. GenerateSummaryTopic
               // wires the summary status delegate for the element and attribute generators alone.
               SchemaComplexType complexType = source.ComplexTypes[listingIndex];

               switch (myColumnSetting.SchemaPropertyType) {
                  case SchemaLayoutPropertyType.Name: {
                     WriteLinkElement(writer, complexType.Name, generator.LinkManager.GenerateIdRef(complexType.Name, "Complex Types", myContent.mSource));
                     status = PropertyStatus.Ok;
                     break;
                  }

                  default: {
                     status = myContent.WriteComplexTypeProperty(
                        generator, 
                        writer, 
                        content, 
                        columnSetting, 
                        propertySetting, 
                        complexType);
                     break;
                  }
               }
               break;
            }

            case SchemaLayoutPropertyType.SimpleTypes:
            {
               SchemaSimpleType simpleType = source.SimpleTypes[listingIndex];

               switch (myColumnSetting.SchemaPropertyType) {
                  case SchemaLayoutPropertyType.Name:
                  {
                     WriteLinkElement(writer, simpleType.Name, generator.LinkManager.GenerateIdRef(simpleType.Name, "Simple Types", myContent.mSource));
                     status = PropertyStatus.Ok;
                     break;
                  }

                  default: {
                     status = myContent.WriteSimpleTypeProperty(
                        generator,
                        writer,
                        content,
                        columnSetting, 
                        propertySetting, 
                        simpleType);
                     break;
                  }
               }
               break;
            }
         }
         return status;
      };

      // Schema properties

      private LayoutGenerator.GetPropertyStatus GetSchemaPropertyStatus = delegate(
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // Status of the schema-level properties. See Also is Ok unconditionally. Namespace and
         // Prefix are Missing when the source has no target namespace or when the matching value
         // is null or empty. Any other property type returns Default.
         PropertyStatus status = PropertyStatus.Default;

         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;
         SchemaSource source = item as SchemaSource;

         switch (mySetting.SchemaPropertyType)
         {
            case SchemaLayoutPropertyType.SeeAlso:
            {
               status = PropertyStatus.Ok;          
               break;
            }

            case SchemaLayoutPropertyType.Namespace:
            {
               // Checking TargetNamespace for null first keeps the property access from running on
               // a missing namespace object.
               if (source.TargetNamespace == null || string.IsNullOrEmpty(source.TargetNamespace.Namespace)) {
                  status = PropertyStatus.Missing;
               }
               else {
                  status = PropertyStatus.Ok;          
               }
               break;
            }

            case SchemaLayoutPropertyType.Prefix:
            {
               if (source.TargetNamespace == null || string.IsNullOrEmpty(source.TargetNamespace.Prefix)) {
                  status = PropertyStatus.Missing;
               }
               else {
                  status = PropertyStatus.Ok;          
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.WriteProperty WriteSchemaProperty = delegate(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // Writes schema-level properties into the source's own topic. Only See Also, Namespace
         // and Prefix are handled, and any other property type returns Default with nothing
         // written.
         PropertyStatus status = PropertyStatus.Default;

         SchemaSource source = item as SchemaSource;
         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         switch (mySetting.SchemaPropertyType)
         {
            case SchemaLayoutPropertyType.SeeAlso:
            {
               // Builds an inline list of links to the category summary topics. Each link appears
               // only when the category has items and is not excluded wholesale, which mirrors the
               // checks GetTopics makes before it creates a summary topic.
               writer.WriteStartElement("simplelist");
               writer.WriteAttributeString("type", "inline");

               if (!source.ExcludeAllElements && source.Elements.Count > 0) {
                  // Summary ids come from GenerateIdRef(category, source), the reference form of
                  // the GenerateId(itemType, source) call that GetTopics uses to create the
                  // summary topic.
                  WriteLinkMember(writer, content.TextMap["ElementsTopicTitle"], generator.LinkManager.GenerateIdRef("Elements", source));
               }

               // Attributes also require attribute topics to be enabled. GetTopics skips the
               // attribute summary when OmitAttributeTopics is set, so a link written here in that
               // case would have no topic to reach.
               if (!source.ExcludeAllAttributes && source.Attributes.Count > 0 && !myContent.mSettings.OmitAttributeTopics) {
                  WriteLinkMember(writer, content.TextMap["AttributesTopicTitle"], generator.LinkManager.GenerateIdRef("Attributes", source));
               }

               if (!source.ExcludeAllComplexTypes && source.ComplexTypes.Count > 0) {
                  WriteLinkMember(writer, content.TextMap["ComplexTypesTopicTitle"], generator.LinkManager.GenerateIdRef("Complex Types", source));
               }

               if (!source.ExcludeAllSimpleTypes && source.SimpleTypes.Count > 0) {
                  WriteLinkMember(writer, content.TextMap["SimpleTypesTopicTitle"], generator.LinkManager.GenerateIdRef("Simple Types", source));
               }
               writer.WriteEndElement();
               status = PropertyStatus.Ok;
               break;
            }

            case SchemaLayoutPropertyType.Namespace:
            {
               // With no target namespace object nothing is written, but the case still returns
               // Ok.
               if (source.TargetNamespace != null) {
                  writer.WriteString(source.TargetNamespace.Namespace);
               }
               status = PropertyStatus.Ok;
               break;
            }

            case SchemaLayoutPropertyType.Prefix:
            {
               if (source.TargetNamespace != null) {
                  writer.WriteString(source.TargetNamespace.Prefix);
               }
               status = PropertyStatus.Ok;
               break;
            }
         }
         return status;
      };

      // Complex type properties

      private LayoutGenerator.GetListingPropertyStatus GetComplexTypeListingPropertyStatus = delegate(
         Content content, 
         LayoutSetting listingSetting, 
         LayoutProperty listingProperty, 
         int listingIndex, 
         LayoutSetting columnSetting, 
         LayoutProperty columnProperty, 
         IDescribable item)
      {
         // Row status for a complex type's attribute listing. A reference is swapped for the
         // global declaration in the attribute map when one exists, so Exclude is read from the
         // declaration that owns the topic. A row is Missing only when attribute topics are
         // omitted and that attribute is excluded; every other row is Ok.
         PropertyStatus status = PropertyStatus.Default;

         SchemaComplexType complexType = item as SchemaComplexType;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;
         ItemCacheMap attributesMap;
         SchemaAttribute attribute;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Attributes: {  // handle Attributes listings

               // The attribute map is scoped to mSource, so a reference resolves only against
               // declarations cached for the current source.
               attributesMap = itemCache.GetItemMap("Attributes", myContent.mSource);
               attribute = complexType.Attributes[listingIndex];
               string attributeName = attribute.QualifiedName;
               if (attribute.IsReference && attributesMap.ContainsKey(attributeName)) {
                  attribute = attributesMap[attributeName].Item as SchemaAttribute;
               }

               if (myContent.mSettings.OmitAttributeTopics && attribute.Exclude) {
                  status = PropertyStatus.Missing;
               }
               else {
                  status = PropertyStatus.Ok;
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.WriteListingProperty WriteComplexTypeListingProperty = delegate(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content,
         LayoutSetting listingSetting,
         LayoutProperty listingProperty,
         int listingIndex,
         LayoutSetting columnSetting,
         LayoutProperty columnProperty,
         IDescribable item)
      {
         // Writes complex type listing cells. Attribute rows pass the raw list entry to
         // WriteAttributeProperty, which resolves references itself. Referenced-by rows look up
         // the referer by index in the item cache's referer map.
         PropertyStatus status = PropertyStatus.Default;

         SchemaComplexType complexType = item as SchemaComplexType;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaLayoutSetting myColumnSetting = columnSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Attributes: {
               SchemaAttribute attribute = complexType.Attributes[listingIndex];

               status = myContent.WriteAttributeProperty(
                  generator, 
                  writer, 
                  content, 
                  columnSetting, 
                  columnProperty, 
                  attribute);
               break;
            }

            case SchemaLayoutPropertyType.ReferencedBy: {
               string complexTypeName = complexType.QualifiedName;
               // Keys are copied into a list in SortedDictionary order, so listingIndex selects
               // the same referer the length delegate counted. For example, with three referers,
               // index 2 is the alphabetically last key.
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Complex Types", complexTypeName, myContent.mSource);
               List<string> keys = new List<string>(referers.Keys);
               string key = keys[listingIndex];
               ItemReferer referer = referers[key];

               switch (myColumnSetting.SchemaPropertyType) {

                  case SchemaLayoutPropertyType.Name: {
                     // A referer whose type matches none of the cases below writes no link, yet
                     // the cell still reports Ok.
                     switch (referer.RefererType) {
                        case "Elements": {
                           SchemaElement element = referer.Referer as SchemaElement;
                           WriteLinkElement(writer, myContent.FormatElementName(element, false), generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }

                        case "Complex Types": {
                           SchemaComplexType complex = referer.Referer as SchemaComplexType;
                           WriteLinkElement(writer, myContent.FormatComplexTypeName(complex), generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }

                        case "Methods": {
                           WriteLinkElement(writer, referer.Referer.Name, generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }
                     }
                     status = PropertyStatus.Ok;
                     break;
                  }

                  case SchemaLayoutPropertyType.Type: {
                     // FormatItemType removes spaces and wraps the result, so "Complex Types"
                     // reads the text key "ReferencedByComplexTypesType".
                     writer.WriteString(myContent.FormatItemType(referer.RefererType));
                     status = PropertyStatus.Ok;
                     break;
                  }
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.GetPropertyStatus GetComplexTypePropertyStatus = delegate(
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // Type is Missing when no base type is recorded. ReferencedBy is Ok only when the cache
         // returns at least one referer, and a null result counts as none.
         PropertyStatus status = PropertyStatus.Default;

         SchemaComplexType complexType = item as SchemaComplexType;
         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Type: {
               if (complexType.BaseType == null) {
                  status = PropertyStatus.Missing;
               }
               else {
                  status = PropertyStatus.Ok;
               }
               break;
            }

            case SchemaLayoutPropertyType.ReferencedBy: {
               status = PropertyStatus.Missing;
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Complex Types", complexType.QualifiedName, myContent.mSource);
               if (referers != null && referers.Count > 0) {
                  status = PropertyStatus.Ok;
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.WriteProperty WriteComplexTypeProperty = delegate(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // Writes complex type properties: the name, the base-type sentence, the content model
         // with its particle table, and the XML definition.
         PropertyStatus status = PropertyStatus.Default;

         SchemaComplexType complexType = item as SchemaComplexType;
         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Name: {
               status = PropertyStatus.Ok;
               writer.WriteString(myContent.FormatComplexTypeName(complexType));
               break;
            }

            case SchemaLayoutPropertyType.Type: {
               status = PropertyStatus.Ok;
               // The derivation format is XML-encoded before string.Format, while typeMarkup is
               // either encoded text or prebuilt link markup. This lets WriteRaw insert a link
               // without escaping it twice. Encoding leaves the braces of the {0} placeholder
               // intact.
               string format = null;
               string typeMarkup = null;

               switch (complexType.DerivedBy) {
                  case SchemaDerivationType.Extension:
                     format = XmlEncode(content.TextMap["ComplexTypeDerivedByExtending"]);
                     break;
                  case SchemaDerivationType.Restriction:
                     format = XmlEncode(content.TextMap["ComplexTypeDerivedByRestricting"]);
                     break;
                  case SchemaDerivationType.Union:
                     format = XmlEncode(content.TextMap["ComplexTypeDerivedByUnion"]);
                     break;
                  case SchemaDerivationType.Substitution:
                     format = XmlEncode(content.TextMap["ComplexTypeDerivedBySubstitution"]);
                     break;
                  case SchemaDerivationType.List:
                     format = XmlEncode(content.TextMap["ComplexTypeDerivedByList"]);
                     break;
                  case SchemaDerivationType.None:
                     // With no derivation the format is just the placeholder, so only the base
                     // type itself is written.
                     format = XmlEncode("{0}");
                     break;
                  default:
                     // A derivation value outside the listed cases stops rendering with
                     // InvalidOperationException.
                     throw new InvalidOperationException("Unexpected derived by type: " + complexType.DerivedBy.ToString());
               }

               string baseType = complexType.BaseType;
               // A complex base is looked up in the complex type map, and any other non-null base
               // in the simple type map. A base that is found and not excluded becomes a link to
               // its topic in the source GetSource selects. Otherwise the formatted name is
               // written as plain, encoded text.
               if (complexType.IsBaseComplex) {
                  ItemCacheMap complexTypeMap = itemCache.GetItemMap("Complex Types", myContent.mSource);
                  if (complexTypeMap.ContainsKey(baseType) && !complexTypeMap[baseType].Item.Exclude) {
                     SchemaComplexType baseComplexType = complexTypeMap[baseType].Item as SchemaComplexType;
                     typeMarkup = FormatLinkElement(myContent.FormatComplexTypeName(baseComplexType), generator.LinkManager.GenerateIdRef(baseComplexType.Name, "Complex Types", myContent.GetSource(baseComplexType)));
                  }
                  else {
                     typeMarkup = XmlEncode(myContent.FormatComplexTypeName(complexType.BaseType));
                  }
               }
               else if (baseType != null) {
                  ItemCacheMap simpleTypeMap = itemCache.GetItemMap("Simple Types", myContent.mSource);
                  if (simpleTypeMap.ContainsKey(baseType) && !simpleTypeMap[baseType].Item.Exclude) {
                     SchemaSimpleType baseSimpleType = simpleTypeMap[baseType].Item as SchemaSimpleType;
                     typeMarkup = FormatLinkElement(myContent.FormatSimpleTypeName(baseSimpleType), generator.LinkManager.GenerateIdRef(baseSimpleType.Name, "Simple Types", myContent.GetSource(baseSimpleType)));
                  }
                  else {
                     typeMarkup = XmlEncode(myContent.FormatSimpleTypeName(complexType.BaseType));
                  }
               }

               // With no base type typeMarkup stays null, so no paragraph is written, but the
               // status is still Ok.
               if (typeMarkup != null) {
                  writer.WriteStartElement("para");
                  writer.WriteRaw(string.Format(format, typeMarkup));
                  writer.WriteEndElement();
               }
               break;
            }

            case SchemaLayoutPropertyType.ContentModel: {
               status = PropertyStatus.Ok;
               // The content-type sentence comes first. An unrecognized content type throws before
               // any table is written.
               switch (complexType.ContentType) {
                  case SchemaContentType.TextOnly:
                     writer.WriteElementString("para", content.TextMap["ContentModelTextOnly"]);
                     break;
                  case SchemaContentType.Empty:
                     writer.WriteElementString("para", content.TextMap["ContentModelEmpty"]);
                     break;
                  case SchemaContentType.ElementOnly:
                     writer.WriteElementString("para", content.TextMap["ContentModelElementOnly"]);
                     break;
                  case SchemaContentType.Mixed:
                     writer.WriteElementString("para", content.TextMap["ContentModelMixed"]);
                     break;
                  default:
                     throw new InvalidOperationException("Unrecognized content type: " + complexType.ContentType.ToString());
               }

               // The table is written only when a model exists and has at least one particle, so
               // an empty model produces the sentence alone.
               if (complexType.ContentModel != null && complexType.ContentModel.Particles.Count > 0) {
                  // Passing false makes WriteParticles consult OmitComplexTypeCompositors rather
                  // than the element setting.
                  myContent.WriteContentModelTable(generator, writer, content, setting, property, item, complexType.ContentModel, false);
               }
               break;
            }

            case SchemaLayoutPropertyType.Definition: {
               myContent.WriteDefinition(writer, complexType.Definition);
               status = PropertyStatus.Ok;
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.GetListingLength GetComplexTypeListingLength = delegate(
         Content content,
         LayoutSetting listingSetting,
         LayoutProperty listingProperty,
         IDescribable item)
      {
         // Listing lengths for complex type topics. ContentModel reports a single entry.
         // ReferencedBy reports the referer count, or 0 when the cache returns null. Any other
         // listing returns -1.
         SchemaComplexType complexType = item as SchemaComplexType;
         SchemaLayoutSetting mySetting = listingSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;
         int length = -1;

         switch (mySetting.SchemaPropertyType) {

            case SchemaLayoutPropertyType.ContentModel: {
               length = 1;
               break;
            }

            case SchemaLayoutPropertyType.ReferencedBy: {
               string complexTypeName = complexType.QualifiedName;
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Complex Types", complexTypeName, myContent.mSource);
               length = referers == null ? 0 : referers.Count;
               break;
            }
         }
         return length;
      };

      // Simple type properties

      private LayoutGenerator.GetListingPropertyStatus GetSimpleTypeListingPropertyStatus = delegate(
         Content content, 
         LayoutSetting listingSetting, 
         LayoutProperty listingProperty, 
         int listingIndex, 
         LayoutSetting columnSetting, 
         LayoutProperty propertySetting, 
         IDescribable item)
      {
         // Row status for a simple type's referenced-by listing. Referer keys begin with the
         // referer's category, so the key prefix selects which item map holds RefererName. A row
         // is Missing when the referer is excluded or GetSource finds no source for its namespace,
         // since there is then no topic to link to. Keys with none of the four prefixes leave the
         // status Default.
         PropertyStatus status = PropertyStatus.Default;

         SchemaSimpleType simpleType = item as SchemaSimpleType;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.ReferencedBy: {  // handle ReferenceBy listings

               string simpleTypeName = simpleType.QualifiedName;

               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy(
                  "Simple Types", 
                  simpleTypeName, 
                  myContent.mSource);
               // This list must be built the same way as in the writer and the length delegate, so
               // that a given index refers to the same referer in all three.
               List<string> keys = new List<string>(referers.Keys);
               string key = keys[listingIndex];

               if (key.StartsWith("Elements")) {
                  ItemCacheMap elementMap = itemCache.GetItemMap("Elements", myContent.mSource);
                  SchemaElement element = elementMap[referers[key].RefererName].Item as SchemaElement;
                  if (element.Exclude || myContent.GetSource(element) == null) {
                     status = PropertyStatus.Missing;
                  }
                  else {
                     status = PropertyStatus.Ok;
                  }
               }
               else if (key.StartsWith("Attributes")) {
                  ItemCacheMap attributeMap = itemCache.GetItemMap("Attributes", myContent.mSource);
                  SchemaAttribute attribute = attributeMap[referers[key].RefererName].Item as SchemaAttribute;
                  if (attribute.Exclude || myContent.GetSource(attribute) == null) {
                     status = PropertyStatus.Missing;
                  }
                  else {
                     status = PropertyStatus.Ok;
                  }
               }
               else if (key.StartsWith("Simple Types")) {
                  ItemCacheMap simpleTypeMap = itemCache.GetItemMap("Simple Types", myContent.mSource);
                  SchemaSimpleType attribute = simpleTypeMap[referers[key].RefererName].Item as SchemaSimpleType;
                  if (attribute.Exclude || myContent.GetSource(attribute) == null) {
                     status = PropertyStatus.Missing;
                  }
                  else {
                     status = PropertyStatus.Ok;
                  }
               }
               else if (key.StartsWith("Complex Types")) {
                  ItemCacheMap complexTypeMap = itemCache.GetItemMap("Complex Types", myContent.mSource);
                  SchemaComplexType attribute = complexTypeMap[referers[key].RefererName].Item as SchemaComplexType;
                  if (attribute.Exclude || myContent.GetSource(attribute) == null) {
                     status = PropertyStatus.Missing;
                  }
                  else {
                     status = PropertyStatus.Ok;
                  }
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.WriteListingProperty WriteSimpleTypeListingProperty = delegate(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content, 
         LayoutSetting listingSetting, 
         LayoutProperty listingProperty, 
         int listingIndex, 
         LayoutSetting columnSetting, 
         LayoutProperty columnProperty, 
         IDescribable item)
      {
         // Writes simple type referenced-by cells. Unlike complex types, simple types can be
         // referenced by attributes and by other simple types, so the Name column handles five
         // referer categories.
         PropertyStatus status = PropertyStatus.Default;

         SchemaSimpleType simpleType = item as SchemaSimpleType;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaLayoutSetting myColumnSetting = columnSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.ReferencedBy: {  // handle ReferenceBy listings

               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy(
                  "Simple Types", 
                  simpleType.QualifiedName, 
                  myContent.mSource);
               List<string> keys = new List<string>(referers.Keys);
               string key = keys[listingIndex];
               ItemReferer referer = referers[key];

               switch (myColumnSetting.SchemaPropertyType) {

                  case SchemaLayoutPropertyType.Name: {
                     switch (referer.RefererType) {
                        case "Elements": {
                           SchemaElement element = referer.Referer as SchemaElement;
                           WriteLinkElement(writer, myContent.FormatElementName(element, false), generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }

                        case "Attributes": {
                           SchemaAttribute attribute = referer.Referer as SchemaAttribute;
                           WriteLinkElement(writer, myContent.FormatAttributeName(attribute, false), generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }

                        case "Simple Types": {
                           SchemaSimpleType simple = referer.Referer as SchemaSimpleType;
                           WriteLinkElement(writer, myContent.FormatSimpleTypeName(simple), generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }

                        case "Complex Types": {
                           SchemaComplexType complex = referer.Referer as SchemaComplexType;
                           WriteLinkElement(writer, myContent.FormatComplexTypeName(complex), generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }

                        case "Methods": {
                           WriteLinkElement(writer, referer.Referer.Name, generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }
                     }
                     status = PropertyStatus.Ok;
                     break;
                  }

                  case SchemaLayoutPropertyType.Type: {
                     writer.WriteString(myContent.FormatItemType(referer.RefererType));
                     status = PropertyStatus.Ok;
                     break;
                  }
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.GetPropertyStatus GetSimpleTypePropertyStatus = delegate(
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // Simple type status. Type is Missing without a base type, Restrictions is Missing when
         // the list is empty, and ReferencedBy is Ok only when at least one referer is cached.
         PropertyStatus status = PropertyStatus.Default;

         SchemaSimpleType simpleType = item as SchemaSimpleType;
         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Type: {
               if (simpleType.BaseType == null) {
                  status = PropertyStatus.Missing;
               }
               else {
                  status = PropertyStatus.Ok;
               }
               break;
            }

            case SchemaLayoutPropertyType.Restrictions: {
               if (simpleType.Restrictions.Count > 0) {
                  status = PropertyStatus.Ok;
               }
               else {
                  status = PropertyStatus.Missing;
               }
               break;
            }

            case SchemaLayoutPropertyType.ReferencedBy: {
               status = PropertyStatus.Missing;
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Simple Types", simpleType.QualifiedName, myContent.mSource);
               if (referers != null && referers.Count > 0) {
                  status = PropertyStatus.Ok;
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.WriteProperty WriteSimpleTypeProperty = delegate(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // Writes simple type properties: the name, the base-type sentence, the restriction list
         // and the definition listing.
         SchemaReferenceContent myContent = content as SchemaReferenceContent;
         PropertyStatus status = PropertyStatus.Default;

         SchemaSimpleType simpleType = item as SchemaSimpleType;
         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Name: {
               status = PropertyStatus.Ok;
               writer.WriteString(myContent.FormatSimpleTypeName(simpleType));
               break;
            }

            case SchemaLayoutPropertyType.Type: {
               status = PropertyStatus.Ok;
               string format = null;
               string typeMarkup = null;

               // This mirrors the complex type derivation switch but reads the SimpleType text
               // keys, so the two can be worded differently per language.
               switch (simpleType.DerivedBy) {
                  case SchemaDerivationType.Extension:
                     format = XmlEncode(content.TextMap["SimpleTypeDerivedByExtending"]);
                     break;
                  case SchemaDerivationType.Restriction:
                     format = XmlEncode(content.TextMap["SimpleTypeDerivedByRestricting"]);
                     break;
                  case SchemaDerivationType.Union:
                     format = XmlEncode(content.TextMap["SimpleTypeDerivedByUnion"]);
                     break;
                  case SchemaDerivationType.Substitution:
                     format = XmlEncode(content.TextMap["SimpleTypeDerivedBySubstitution"]);
                     break;
                  case SchemaDerivationType.List:
                     format = XmlEncode(content.TextMap["SimpleTypeDerivedByList"]);
                     break;
                  case SchemaDerivationType.None:
                     format = XmlEncode("{0}");
                     break;
                  default:
                     throw new InvalidOperationException("Unexpected derived by type: " + simpleType.DerivedBy.ToString());
               }

               // Only the simple type map is consulted here. A base that is found and not excluded
               // is linked. Otherwise a non-null base is written as formatted text, and a null
               // base leaves typeMarkup null, so no paragraph is written.
               string baseType = simpleType.BaseType;
               ItemCacheMap simpleTypeMap = itemCache.GetItemMap("Simple Types", myContent.mSource);
               if (simpleTypeMap.ContainsKey(baseType) && !simpleTypeMap[baseType].Item.Exclude) {
                  SchemaSimpleType baseSimpleType = simpleTypeMap[baseType].Item as SchemaSimpleType;
                  typeMarkup = FormatLinkElement(myContent.FormatSimpleTypeName(baseSimpleType), generator.LinkManager.GenerateIdRef(baseSimpleType.Name, "Simple Types", myContent.GetSource(baseSimpleType)));
               }
               else if (baseType != null) {
                  typeMarkup = XmlEncode(myContent.FormatSimpleTypeName(simpleType.BaseType));
               }

               if (typeMarkup != null) {
                  writer.WriteStartElement("para");
                  writer.WriteRaw(string.Format(format, typeMarkup));
                  writer.WriteEndElement();
               }
               break;
            }

            case SchemaLayoutPropertyType.Restrictions: {
               // Each restriction becomes one list item. The format is described at
               // WriteRestrictions.
               myContent.WriteRestrictions(writer, simpleType.Restrictions);
               status = PropertyStatus.Ok;
               break;
            }

            case SchemaLayoutPropertyType.Definition: {
               myContent.WriteDefinition(writer, simpleType.Definition);
               status = PropertyStatus.Ok;
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.GetListingLength GetSimpleTypeListingLength = delegate(
         Content content,
         LayoutSetting listingSetting,
         LayoutProperty listingProperty,
         IDescribable item)
      {
         // Simple type listings handle only ReferencedBy, which returns the referer count or 0
         // when the cache returns null. Everything else returns -1.
         SchemaSimpleType simpleType = item as SchemaSimpleType;
         SchemaLayoutSetting mySetting = listingSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;
         int length = -1;

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.ReferencedBy: {
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Simple Types", simpleType.QualifiedName, myContent.mSource);
               length = referers == null ? 0 : referers.Count;
               break;
            }
         }
         return length;
      };

      // Element properties

      private LayoutGenerator.GetListingPropertyStatus GetElementListingPropertyStatus = delegate(
         Content content, 
         LayoutSetting listingSetting, 
         LayoutProperty listingProperty, 
         int listingIndex, 
         LayoutSetting columnSetting, 
         LayoutProperty columnProperty, 
         IDescribable item)
      {
         // Row status for an element's attribute listing. GetAttributes returns the element's own
         // attributes or those of its named complex type, and listingIndex indexes that same list,
         // as GetElementListingLength counts it. References resolve to the global declaration when
         // one is found. A row is Missing when attribute topics are omitted and the attribute is
         // excluded, Disabled when it is still a reference in a namespace other than the
         // element's, and Ok otherwise.
         PropertyStatus status = PropertyStatus.Default;

         SchemaElement element = item as SchemaElement;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Attributes:
               List<SchemaAttribute> attributes = myContent.GetAttributes(element);
               SchemaAttribute attribute;
               ItemCacheMap attributesMap = itemCache.GetItemMap("Attributes", myContent.mSource);

               // If GetAttributes returned null, the length delegate reported 0, so no row index
               // should reach this line.
               attribute = attributes[listingIndex];
               string attributeName = attribute.QualifiedName;

               if (attribute.IsReference && attributesMap.ContainsKey(attributeName)) {
                  attribute = attributesMap[attributeName].Item as SchemaAttribute;
               }

               if (myContent.mSettings.OmitAttributeTopics && attribute.Exclude) {
                  status = PropertyStatus.Missing;
               }
               else if (attribute.IsReference && attribute.Namespace != element.Namespace) {
                  status = PropertyStatus.Disabled;
               }
               else {
                  status = PropertyStatus.Ok;
               }
               break;
         }
         return status;
      };

      private LayoutGenerator.WriteListingProperty WriteElementListingProperty = delegate(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content,
         LayoutSetting listingSetting,
         LayoutProperty listingProperty,
         int listingIndex,
         LayoutSetting columnSetting,
         LayoutProperty columnProperty,
         IDescribable item)
      {
         // Writes element listing cells. Attribute rows defer to WriteAttributeProperty.
         // Referenced-by rows resolve the referer by sorted key index, as the complex type writer
         // does. Any other listing leaves Default.
         PropertyStatus status = PropertyStatus.Default;

         SchemaElement element = item as SchemaElement;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaLayoutSetting myColumnSetting = columnSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Attributes: {
               List<SchemaAttribute> attributes = myContent.GetAttributes(element);
               SchemaAttribute attribute;

               attribute = attributes[listingIndex];

               status = myContent.WriteAttributeProperty(
                  generator, 
                  writer, 
                  content, 
                  columnSetting, 
                  columnProperty, 
                  attribute);
               break;
            }

            case SchemaLayoutPropertyType.ReferencedBy: {

               ItemCache itemCache = myContent.mProject.ItemCache;
               string elementName = element.QualifiedName;
               // The referer map for an element is keyed by its qualified name in the current
               // source. The length delegate queries it the same way, so the indexes agree.
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Elements", elementName, myContent.mSource);
               List<string> keys = new List<string>(referers.Keys);
               string key = keys[listingIndex];
               ItemReferer referer = referers[key];

               switch (myColumnSetting.SchemaPropertyType) {

                  case SchemaLayoutPropertyType.Name: {
                     switch (referer.RefererType) {
                        case "Elements": {
                           SchemaElement myElement = referer.Referer as SchemaElement;
                           WriteLinkElement(writer, myContent.FormatElementName(myElement, false), generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }

                        case "Complex Types": {
                           SchemaComplexType myComplex = referer.Referer as SchemaComplexType;
                           WriteLinkElement(writer, myContent.FormatComplexTypeName(myComplex), generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }

                        case "Methods": {
                           WriteLinkElement(writer, referer.Referer.Name, generator.LinkManager.GenerateIdRef(referer));
                           break;
                        }
                     }
                     status = PropertyStatus.Ok;
                     break;
                  }

                  case SchemaLayoutPropertyType.Type: {
                     writer.WriteString(myContent.FormatItemType(referer.RefererType));
                     status = PropertyStatus.Ok;
                     break;
                  }
               }

               break;
            }

            default: {
               break;
            }
         }

         return status;
      };

      private LayoutGenerator.GetPropertyStatus GetElementPropertyStatus = delegate(
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // Element property status. Each case decides only whether the property is shown, and the
         // writer below produces the markup.
         PropertyStatus status = PropertyStatus.Default;

         SchemaElement element = item as SchemaElement;
         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Type: {
               // Either a named type or a derivation base is enough for the type sentence to be
               // shown.
               if (element.TypeName != null || element.BaseType != null) {
                  status = PropertyStatus.Ok;
               }
               else {
                  status = PropertyStatus.Missing;
               }
               break;
            }

            case SchemaLayoutPropertyType.Restrictions: {
               if (element.Restrictions.Count > 0) {
                  status = PropertyStatus.Ok;
               }
               else {
                  status = PropertyStatus.Missing;
               }
               break;
            }

            case SchemaLayoutPropertyType.ReferencedBy: {
               status = PropertyStatus.Missing;
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Elements", element.QualifiedName, myContent.mSource);
               if (referers != null && referers.Count > 0) {
                  status = PropertyStatus.Ok;
               }
               break;
            }

            case SchemaLayoutPropertyType.Definition: {
               // An element without its own definition can still show the property when it is
               // local and its parent, a complex type or an element, has a topic. The writer then
               // renders a See link to that parent.
               if (element.Definition != null) {
                  status = PropertyStatus.Ok;
               }
               else {
                  ItemCacheMap elementMap = itemCache.GetItemMap("Elements", myContent.mSource);
                  ItemCacheMap complexTypeMap = itemCache.GetItemMap("Complex Types", myContent.mSource);
                  string parentName = element.ParentName;

                  // local elements refer to the definition of a documented parent
                  if (element.IsLocal && (
                     (element.ParentType == "Complex Types" && !complexTypeMap[parentName].Item.Exclude) ||
                     (element.ParentType == "Elements" && !elementMap[parentName].Item.Exclude))) {
                     status = PropertyStatus.Ok;
                  }
                  else {
                     status = PropertyStatus.Missing;
                  }
               }
               break;
            }

            case SchemaLayoutPropertyType.ContentModel: {
               // GetContentModel falls back to the named complex type's model. A complex element
               // is Ok only when that resolved model has at least one particle, and elements that
               // are not complex are Missing.
               if (element.IsComplexType) {
                  SchemaCompositor contentModel = myContent.GetContentModel(element);
                  if (contentModel != null && contentModel.Particles.Count > 0) {
                     status = PropertyStatus.Ok;
                  }
                  else {
                     status = PropertyStatus.Missing;
                  }
               }
               else {
                  status = PropertyStatus.Missing;
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.WriteProperty WriteElementProperty = delegate(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // Writes element properties. The item is resolved to its global declaration first, and
         // type and content-model lookups go through the three item maps of the current source.
         SchemaReferenceContent myContent = content as SchemaReferenceContent;
         PropertyStatus status = PropertyStatus.Default;

         SchemaElement element = item as SchemaElement;
         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;

         ItemCache itemCache = myContent.mProject.ItemCache;
         ItemCacheMap elementMap = itemCache.GetItemMap("Elements", myContent.mSource);
         ItemCacheMap complexTypeMap = itemCache.GetItemMap("Complex Types", myContent.mSource);
         ItemCacheMap simpleTypeMap = itemCache.GetItemMap("Simple Types", myContent.mSource);

         // A reference is replaced by the global element with the same qualified name before
         // anything is written. Names, types and descriptions then come from the declaration. That
         // name must be present in the element map.
         if (element.IsReference) {
            element = elementMap[element.QualifiedName].Item as SchemaElement;
         }

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Name: {
               status = PropertyStatus.Ok;
               writer.WriteString(myContent.FormatElementName(element, true));
               break;
            }

            case SchemaLayoutPropertyType.Description: {

               // without a description of its own, describe the element by its type

               if (element.Description.Nodes.Count == 0) {
                  // The fallback runs only when the element has no description nodes and no
                  // annotation of its own. The type's annotation wins over the type's built-in
                  // description. If no type is found, or the element already has text, the status
                  // stays Default and the generator handles the property as usual.
                  Annotation reference = new Annotation("Elements", element.Name, SchemaLayoutPropertyType.Description.ToString());
                  Annotation annotation = myContent.mProject.AnnotationManager.GetAnnotationByReference(reference, myContent.mSource);
                  if (annotation == null) {
                     IDescribable type = null;
                     string typeCategory = null;
                     // A named type is preferred. An element defined by derivation is described
                     // through its base type.
                     string typeName = (element.TypeName != null) ? element.TypeName : element.BaseType;
                     if (element.IsComplexType) {
                        if (complexTypeMap.ContainsKey(typeName)) {
                           type = complexTypeMap[typeName].Item as SchemaComplexType;
                           typeCategory = "Complex Types";
                        }
                     }
                     else if (simpleTypeMap.ContainsKey(typeName)) {
                        type = simpleTypeMap[typeName].Item as SchemaSimpleType;
                        typeCategory = "Simple Types";
                     }

                     if (type != null) {
                        DocBookFragment description = null;
                        reference = new Annotation(typeCategory, type.Name, SchemaLayoutPropertyType.Description.ToString());
                        annotation = myContent.mProject.AnnotationManager.GetAnnotationByReference(reference, myContent.mSource);
                        if (annotation != null) {
                           description = annotation.Xml;
                        }
                        else {
                           description = type.Description;
                        }
                        if (description != null) {
                           // The element, not its type, is passed as the subject, so any
                           // annotation binding stays on the element while the text comes from the
                           // type.
                           generator.WriteAnnotatedDocBook(writer, element, setting, property, description);
                           status = PropertyStatus.Ok;
                        }
                     }
                  }
               }
               break;
            }

            case SchemaLayoutPropertyType.Type: {
               status = PropertyStatus.Ok;
               string typeName = null;
               string format = null;
               string typeMarkup = null;

               // A named type uses the plain "defined by type" sentence. Otherwise the sentence
               // reflects how the element derives from its base. Unrecognized derivation values
               // throw.
               if (element.TypeName != null) {
                  format = XmlEncode(content.TextMap["ElementDefinedByType"]);
                  typeName = element.TypeName;
               }
               else {
                  typeName = element.BaseType;
                  switch (element.DerivedBy) {
                     case SchemaDerivationType.Extension:
                        format = XmlEncode(content.TextMap["ElementDefinedByExtending"]);
                        break;
                     case SchemaDerivationType.Restriction:
                        format = XmlEncode(content.TextMap["ElementDefinedByRestricting"]);
                        break;
                     case SchemaDerivationType.Union:
                        format = XmlEncode(content.TextMap["ElementDefinedByUnion"]);
                        break;
                     case SchemaDerivationType.Substitution:
                        format = XmlEncode(content.TextMap["ElementDefinedBySubstitution"]);
                        break;
                     case SchemaDerivationType.List:
                        format = XmlEncode(content.TextMap["ElementDefinedByList"]);
                        break;
                     case SchemaDerivationType.None:
                        format = XmlEncode("{0}");
                        break;
                     default:
                        throw new InvalidOperationException("Unexpected derived by type: " + element.DerivedBy.ToString());
                  }
               }

               // When neither a type name nor a base exists, nothing is written, but the status
               // stays Ok. The status delegate marks this case Missing before the writer would
               // normally run.
               if (typeName != null) {
                  if (element.IsComplexType) {
                     if (complexTypeMap.ContainsKey(typeName) && !complexTypeMap[typeName].Item.Exclude) {
                        SchemaComplexType myComplexType = complexTypeMap[typeName].Item as SchemaComplexType;
                        typeMarkup = FormatLinkElement(myContent.FormatComplexTypeName(myComplexType), generator.LinkManager.GenerateIdRef(myComplexType.Name, "Complex Types", myContent.GetSource(myComplexType)));
                     }
                     else {
                        typeMarkup = XmlEncode(myContent.FormatComplexTypeName(typeName));
                     }
                  }
                  else if (simpleTypeMap.ContainsKey(typeName) && !simpleTypeMap[typeName].Item.Exclude) {
                     SchemaSimpleType mySimpleType = simpleTypeMap[typeName].Item as SchemaSimpleType;
                     typeMarkup = FormatLinkElement(myContent.FormatSimpleTypeName(mySimpleType), generator.LinkManager.GenerateIdRef(mySimpleType.Name, "Simple Types", myContent.GetSource(mySimpleType)));
                  }
                  else {
                     typeMarkup = XmlEncode(myContent.FormatSimpleTypeName(typeName));
                  }

                  // WriteRaw is used because typeMarkup may already contain link markup. Both
                  // parts were encoded earlier, so nothing is escaped twice.
                  writer.WriteStartElement("para");
                  writer.WriteRaw(string.Format(format, typeMarkup));
                  writer.WriteEndElement();
               }
               break;
            }

            case SchemaLayoutPropertyType.ContentModel: {
               status = PropertyStatus.Ok;
               // GetContentType takes the element's own content type when it has an inline model,
               // then the named complex type's, and finally the element's own value.
               switch (myContent.GetContentType(element)) {
                  case SchemaContentType.TextOnly:
                     writer.WriteElementString("para", content.TextMap["ContentModelTextOnly"]);
                     break;
                  case SchemaContentType.Empty:
                     writer.WriteElementString("para", content.TextMap["ContentModelEmpty"]);
                     break;
                  case SchemaContentType.ElementOnly:
                     writer.WriteElementString("para", content.TextMap["ContentModelElementOnly"]);
                     break;
                  case SchemaContentType.Mixed:
                     writer.WriteElementString("para", content.TextMap["ContentModelMixed"]);
                     break;
                  default:
                     throw new InvalidOperationException("Unrecognized content type: " + element.ContentType.ToString());
               }

               // The table is written for any complex-type element with a resolved model; a
               // simple-content type has none. GetElementPropertyStatus only marks this property
               // Ok when the resolved model has at least one particle.
               if (element.IsComplexType && myContent.GetContentModel(element) != null) {
                  myContent.WriteContentModelTable(generator, writer, content, setting, property, item, myContent.GetContentModel(element), true);
               }
               break;
            }

            case SchemaLayoutPropertyType.Restrictions: {
               // Restrictions are written from the resolved element, so a reference shows the
               // global declaration's facets.
               myContent.WriteRestrictions(writer, element.Restrictions);
               status = PropertyStatus.Ok;
               break;
            }

            case SchemaLayoutPropertyType.Definition: {
               if (element.Definition != null) {
                  myContent.WriteDefinition(writer, element.Definition);
               }
               else {

                  // refer to the definition of the parent

                  string parentTitle = null;
                  string parentLink = null;
                  // The parent is looked up in the current source's maps and linked within
                  // mSource. A parent category other than the two handled leaves parentLink null,
                  // so nothing is written, though the status is Ok.
                  switch (element.ParentType) {
                     case "Complex Types": {
                        SchemaComplexType parentType = complexTypeMap[element.ParentName].Item as SchemaComplexType;
                        parentLink = generator.LinkManager.GenerateIdRef(parentType.Name, element.ParentType, myContent.mSource);
                        parentTitle = myContent.FormatComplexTypeName(parentType);
                        break;
                     }

                     case "Elements": {
                        SchemaElement parentElement = elementMap[element.ParentName].Item as SchemaElement;
                        parentLink = generator.LinkManager.GenerateIdRef(parentElement.Name, element.ParentType, myContent.mSource);
                        parentTitle = myContent.FormatElementName(parentElement, false);
                        break;
                     }
                  }

                  if (parentLink != null) {
                     writer.WriteStartElement("para");
                     // The "See " prefix is literal text and is not taken from the language map.
                     WriteLinkElement(writer, "See " + parentTitle, parentLink);
                     writer.WriteEndElement();
                  }
               }
               status = PropertyStatus.Ok;
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.GetListingLength GetElementListingLength = delegate(
         Content content,
         LayoutSetting listingSetting,
         LayoutProperty listingProperty,
         IDescribable item)
      {
         SchemaElement element = item as SchemaElement;
         SchemaLayoutSetting mySetting = listingSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;
         // Element listing lengths. ContentModel reports 1, ReferencedBy the referer count or 0,
         // and Attributes the resolved attribute list's count or 0 when GetAttributes returns
         // null. Required and any unlisted type leave -1.
         int length = -1;

         switch (mySetting.SchemaPropertyType) {

            case SchemaLayoutPropertyType.ContentModel: {
               length = 1;
               break;
            }

            case SchemaLayoutPropertyType.ReferencedBy: {
               string elementName = element.QualifiedName;
               SortedDictionary<string, ItemReferer> referencedBy = itemCache.GetReferencedBy("Elements", elementName, myContent.mSource);
               length = referencedBy == null ? 0 : referencedBy.Count;
               break;
            }

            case SchemaLayoutPropertyType.Attributes: {
               List<SchemaAttribute> attributes = myContent.GetAttributes(element);
               if (attributes == null) {
                  length = 0;
               }
               else {
                  length = attributes.Count;
               }
               break;
            }

            case SchemaLayoutPropertyType.Required: {
               break;
            }

         }
         return length;
      };

      // Attribute properties

      private LayoutGenerator.GetPropertyStatus GetAttributePropertyStatus = delegate(
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // Attribute property status. As in the writer, a reference is first swapped for its
         // global declaration, so every case judges the declaration that has its own topic.
         PropertyStatus status = PropertyStatus.Default;

         SchemaAttribute attribute = item as SchemaAttribute;
         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;
         ItemCacheMap attributeMap = itemCache.GetItemMap("Attributes", myContent.mSource);
         string attributeName = attribute.QualifiedName;
         if (attribute.IsReference && attributeMap.ContainsKey(attributeName)) {
            attribute = attributeMap[attributeName].Item as SchemaAttribute;
         }

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Description: {
               // The description is Disabled for excluded attributes and for references that did
               // not resolve to a global declaration.
               if (attribute.Exclude || attribute.IsReference) {
                  status = PropertyStatus.Disabled;
               }
               else {
                  status = PropertyStatus.Ok;
               }
               break;
            }

            case SchemaLayoutPropertyType.Type: {
               // Type is shown unconditionally. The writer falls back to an empty or suffix-only
               // string when no type is known.
               status = PropertyStatus.Ok;
               break;
            }

            case SchemaLayoutPropertyType.Restrictions: {
               if (attribute.Restrictions.Count > 0) {
                  status = PropertyStatus.Ok;
               }
               else {
                  status = PropertyStatus.Missing;
               }
               break;
            }

            case SchemaLayoutPropertyType.ReferencedBy: {
               status = PropertyStatus.Missing;
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Attributes", attribute.QualifiedName, myContent.mSource);
               if (referers != null && referers.Count > 0) {
                  status = PropertyStatus.Ok;
               }
               break;
            }

            case SchemaLayoutPropertyType.Definition: {
               // Local attributes without their own definition can show a See link when their
               // parent complex type or element has a topic. The parent lookup uses the map
               // indexer, so the parent must be cached.
               if (attribute.Definition != null) {
                  status = PropertyStatus.Ok;
               }
               else {
                  ItemCacheMap elementMap = itemCache.GetItemMap("Elements", myContent.mSource);
                  ItemCacheMap complexTypeMap = itemCache.GetItemMap("Complex Types", myContent.mSource);
                  string parentName = attribute.ParentName;

                  // local attributes refer to the definition of a documented parent
                  if (attribute.IsLocal && (
                     (attribute.ParentType == "Complex Types" && !complexTypeMap[parentName].Item.Exclude) ||
                     (attribute.ParentType == "Elements" && !elementMap[parentName].Item.Exclude))) {
                     status = PropertyStatus.Ok;
                  }
                  else {
                     status = PropertyStatus.Missing;
                  }
               }
               break;
            }
         }
         return status;
      };

      public LayoutGenerator.WriteProperty WriteAttributeProperty = delegate(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item)
      {
         // This delegate is public, unlike the others, and is shared by the element, complex type
         // and summary writers through myContent for every attribute cell they render.
         PropertyStatus status = PropertyStatus.Default;

         SchemaAttribute attribute = item as SchemaAttribute;
         SchemaLayoutSetting mySetting = setting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;
         ItemCacheMap attributeMap = itemCache.GetItemMap("Attributes", myContent.mSource);
         ItemCacheMap simpleTypeMap = itemCache.GetItemMap("Simple Types", myContent.mSource);
         string attributeName = attribute.QualifiedName;
         if (attribute.IsReference && attributeMap.ContainsKey(attributeName)) {
            attribute = attributeMap[attributeName].Item as SchemaAttribute;
         }

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.Name: {
               status = PropertyStatus.Ok;
               writer.WriteString(myContent.FormatAttributeName(attribute, true));
               break;
            }

            case SchemaLayoutPropertyType.NameReference: {
               Source attributeSource = myContent.GetSource(attribute);
               // A name becomes a link only when its source is known, it is not excluded, it is
               // not an unresolved reference, and attribute topics are generated. Otherwise the
               // target topic would not exist, so the plain name is written.
               if (attributeSource == null || attribute.Exclude || attribute.IsReference || myContent.mSettings.OmitAttributeTopics) {
                  writer.WriteString(myContent.FormatAttributeName(attribute, true));
               }
               else {
                  WriteLinkElement(writer, myContent.FormatAttributeName(attribute, true), generator.LinkManager.GenerateIdRef(attribute.Name, "Attributes", attributeSource));
               }
               status = PropertyStatus.Ok;
               break;
            }

            case SchemaLayoutPropertyType.Description: {

               // without a description of its own, describe the attribute by its type

               if (attribute.Description.Nodes.Count == 0) {
                  Annotation reference = new Annotation("Attributes", attribute.Name, SchemaLayoutPropertyType.Description.ToString());
                  Annotation annotation = myContent.mProject.AnnotationManager.GetAnnotationByReference(reference, myContent.mSource);
                  if (annotation == null) {
                     IDescribable type = null;
                     string typeName = (attribute.TypeName != null) ? attribute.TypeName : attribute.BaseType;
                     if (simpleTypeMap.ContainsKey(typeName)) {
                        type = simpleTypeMap[typeName].Item as SchemaSimpleType;
                     }

                     if (type != null) {
                        DocBookFragment description = null;
                        reference = new Annotation("Simple Types", type.Name, SchemaLayoutPropertyType.Description.ToString());
                        annotation = myContent.mProject.AnnotationManager.GetAnnotationByReference(reference, myContent.mSource);
                        if (annotation != null) {
                           description = annotation.Xml;
                        }
                        else {
                           description = type.Description;
                        }
                        if (description != null) {
                           generator.WriteAnnotatedDocBook(writer, attribute, setting, property, description);
                           status = PropertyStatus.Ok;
                        }
                     }
                  }
               }

               // When no type fallback was written, the item's own description is written and Ok
               // is returned, so this property never stays Default. item is the argument as
               // passed, so for a reference it is the referring declaration's description that
               // appears.
               if (status != PropertyStatus.Ok) {
                  generator.WriteAnnotatedDocBook(writer, item, setting, property, item.Description);
                  status = PropertyStatus.Ok;
               }
               break;
            }

            case SchemaLayoutPropertyType.Type: {
               status = PropertyStatus.Ok;
               string typeName = null;
               string derivedBy = null;
               // A TypeName made only of whitespace counts as absent, so the base type with its
               // derivation suffix is used instead.
               if (attribute.TypeName != null && attribute.TypeName.Trim().Length > 0) {
                  derivedBy = "";
                  typeName = attribute.TypeName;
               }
               else {
                  typeName = attribute.BaseType;
                  derivedBy = myContent.FormatDerivedBySuffix(attribute.DerivedBy);
               }

               SchemaSimpleType simpleType = null;
               if (typeName != null && simpleTypeMap.ContainsKey(typeName)) {
                  simpleType = simpleTypeMap[typeName].Item as SchemaSimpleType;
               }

               // FormatSimpleTypeName returns null for a null name, and concatenating null with
               // the suffix yields just the suffix. An attribute with neither a type nor a base
               // therefore writes an empty string, or only a suffix such as the list marker.
               string formattedName = myContent.FormatSimpleTypeName(typeName);
               if (simpleType != null && !simpleType.Exclude) {
                  WriteLinkElement(writer, formattedName + derivedBy, generator.LinkManager.GenerateIdRef(simpleType.Name, "Simple Types", myContent.GetSource(simpleType)));
               }
               else {
                  writer.WriteString(formattedName + derivedBy);
               }
               break;
            }

            case SchemaLayoutPropertyType.Required: {
               status = PropertyStatus.Ok;
               // The required flag is rendered through two language entries rather than as true or
               // false.
               writer.WriteString(attribute.Required ? myContent.TextMap["AttributeRequiredTrue"] : myContent.TextMap["AttributeRequiredFalse"]);
               break;
            }

            case SchemaLayoutPropertyType.DefaultValue: {
               status = PropertyStatus.Ok;
               // DefaultValue is written as is, and nothing is written when it is null.
               writer.WriteString(attribute.DefaultValue);
               break;
            }

            case SchemaLayoutPropertyType.Restrictions: {
               myContent.WriteRestrictions(writer, attribute.Restrictions);
               status = PropertyStatus.Ok;
               break;
            }

            case SchemaLayoutPropertyType.Definition: {
               if (attribute.Definition != null) {
                  myContent.WriteDefinition(writer, attribute.Definition);
               }
               else {

                  // refer to the definition of the parent

                  writer.WriteStartElement("para");
                  // Any parent category other than "Complex Types" is treated as an element
                  // parent. Both branches link into the source GetSource selects for that parent.
                  if (attribute.ParentType == "Complex Types") {
                     ItemCacheMap complexTypeMap = itemCache.GetItemMap("Complex Types", myContent.mSource);
                     string parentTitle = myContent.FormatComplexTypeName(attribute.ParentName);
                     SchemaComplexType parentType = complexTypeMap[attribute.ParentName].Item as SchemaComplexType;
                     WriteLinkElement(writer, "See " + parentTitle, generator.LinkManager.GenerateIdRef(parentType.Name, attribute.ParentType, myContent.GetSource(parentType)));
                  }
                  else {
                     ItemCacheMap elementMap = itemCache.GetItemMap("Elements", myContent.mSource);
                     SchemaElement parentElement = elementMap[attribute.ParentName].Item as SchemaElement;
                     string parentTitle = myContent.FormatElementName(parentElement, false);
                     WriteLinkElement(writer, "See " + parentTitle, generator.LinkManager.GenerateIdRef(parentElement.Name, attribute.ParentType, myContent.GetSource(parentElement)));
                  }
                  writer.WriteEndElement();
               }
               status = PropertyStatus.Ok;
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.GetListingPropertyStatus GetAttributeListingPropertyStatus = delegate(
         Content content, 
         LayoutSetting listingSetting, 
         LayoutProperty listingProperty, 
         int listingIndex, 
         LayoutSetting columnSetting, 
         LayoutProperty propertySetting, 
         IDescribable item)
      {
         // Row status for an attribute's referenced-by listing. The key prefix tells whether the
         // referer is an element or a complex type. The row is Missing when the referer is
         // excluded or has no resolvable source, and keys with any other prefix leave Default.
         PropertyStatus status = PropertyStatus.Default;

         SchemaAttribute attribute = item as SchemaAttribute;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.ReferencedBy: {  // handle ReferenceBy listings

               string attributeName = attribute.QualifiedName;

               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy(
                  "Attributes", 
                  attributeName, 
                  myContent.mSource);
               List<string> keys = new List<string>(referers.Keys);
               string key = keys[listingIndex];

               if (key.StartsWith("Elements")) {
                  ItemCacheMap elementMap = itemCache.GetItemMap("Elements", myContent.mSource);
                  SchemaElement element = elementMap[referers[key].RefererName].Item as SchemaElement;
                  if (element.Exclude || myContent.GetSource(element) == null) {
                     status = PropertyStatus.Missing;
                  }
                  else {
                     status = PropertyStatus.Ok;
                  }
               }
               else if (key.StartsWith("Complex Types")) {
                  ItemCacheMap complexTypeMap = itemCache.GetItemMap("Complex Types", myContent.mSource);
                  SchemaComplexType complexType = complexTypeMap[referers[key].RefererName].Item as SchemaComplexType;
                  if (complexType.Exclude || myContent.GetSource(complexType) == null) {
                     status = PropertyStatus.Missing;
                  }
                  else {
                     status = PropertyStatus.Ok;
                  }
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.WriteListingProperty WriteAttributeListingProperty = delegate(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content,
         LayoutSetting listingSetting,
         LayoutProperty listingProperty,
         int listingIndex,
         LayoutSetting columnSetting,
         LayoutProperty columnProperty,
         IDescribable item)
      {
         // Writes attribute referenced-by cells. In the Name column any referer that is not an
         // element is treated as a complex type.
         PropertyStatus status = PropertyStatus.Default;

         SchemaAttribute attribute = item as SchemaAttribute;
         SchemaLayoutSetting myListingSetting = listingSetting as SchemaLayoutSetting;
         SchemaLayoutSetting myColumnSetting = columnSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;

         switch (myListingSetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.ReferencedBy: {
               string attributeName = attribute.QualifiedName;
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Attributes", attributeName, myContent.mSource);
               List<string> keys = new List<string>(referers.Keys);
               string key = keys[listingIndex];
               ItemReferer referer = referers[key];

               switch (myColumnSetting.SchemaPropertyType) {

                  case SchemaLayoutPropertyType.Name: {
                     if (referer.RefererType == "Elements") {
                        SchemaElement myElement = referer.Referer as SchemaElement;
                        WriteLinkElement(writer, myContent.FormatElementName(myElement, false), generator.LinkManager.GenerateIdRef(referer));
                     }
                     else {
                        SchemaComplexType myComplex = referer.Referer as SchemaComplexType;
                        WriteLinkElement(writer, myContent.FormatComplexTypeName(myComplex), generator.LinkManager.GenerateIdRef(referer));
                     }
                     status = PropertyStatus.Ok;
                     break;
                  }

                  case SchemaLayoutPropertyType.Type: {
                     writer.WriteString(myContent.FormatItemType(referer.RefererType));
                     status = PropertyStatus.Ok;
                     break;
                  }
               }
               break;
            }
         }
         return status;
      };

      private LayoutGenerator.GetListingLength GetAttributeListingLength = delegate(
         Content content,
         LayoutSetting listingSetting,
         LayoutProperty listingProperty,
         IDescribable item)
      {
         // Attribute listings handle only ReferencedBy, which returns the count or 0 for a null
         // map. Everything else returns -1.
         SchemaAttribute attribute = item as SchemaAttribute;
         SchemaLayoutSetting mySetting = listingSetting as SchemaLayoutSetting;
         SchemaReferenceContent myContent = content as SchemaReferenceContent;

         ItemCache itemCache = myContent.mProject.ItemCache;
         int length = -1;

         switch (mySetting.SchemaPropertyType) {
            case SchemaLayoutPropertyType.ReferencedBy: {
               string attributeName = attribute.QualifiedName;
               SortedDictionary<string, ItemReferer> referers = itemCache.GetReferencedBy("Attributes", attributeName, myContent.mSource);
               length = referers == null ? 0 : referers.Count;
               break;
            }
         }
         return length;
      };

      /// <summary>
      /// Gets the collection of option controls for the specified sources.
      /// </summary>
      /// <param name="sources">
      /// The collection of sources.
      /// </param>
      /// <param name="options">
      /// The collection to be populated with the controls.
      /// </param>
      public static void GetOptionsControls(List<Jaltetor.TechWriter.Common.Source> sources, 
         List<IOptionsControl> options)
      {
         // Only SchemaSource entries are examined. A category counts when at least one source has
         // items in it and does not exclude the whole category, so two sources each with one
         // element yield a single element control.
         bool hasSchemas = false; // at least one schema source contains objects
         bool hasElements = false; // at least one element in schema sources
         bool hasAttributes = false; // at least one attribute in schema sources
         bool hasComplexTypes = false; // at least one complex type in schema sources
         bool hasSimpleTypes = false; // at least one simple type in schema sources

         // examine sources to see if they enclose Schema contents

         SchemaSource mySource;
         foreach (Source source in sources) {
            mySource = source as SchemaSource;
            if (mySource != null) {
               hasSchemas = true;

               if (!mySource.ExcludeAllElements && mySource.Elements.Count > 0) {
                  hasElements = true;
               }
               if (!mySource.ExcludeAllAttributes && mySource.Attributes.Count > 0) {
                  hasAttributes = true;
               }
               if (!mySource.ExcludeAllSimpleTypes && mySource.SimpleTypes.Count > 0) {
                  hasSimpleTypes = true;
               }
               if (!mySource.ExcludeAllComplexTypes && mySource.ComplexTypes.Count > 0) {
                  hasComplexTypes = true;
               }

            }
         }

         // add options if sources contain Schema

         if (hasSchemas) {
            // Controls are added in a fixed order: schema, elements, attributes, complex types,
            // simple types. Each is added at most once, however many sources qualify.
            SchemaOptionsControl schemaOpts = new SchemaOptionsControl();
            options.Add(schemaOpts);
         }
         if (hasElements) {
            ElementOptionsControl elementOpts = new ElementOptionsControl();
            options.Add(elementOpts);
         }
         if (hasAttributes) {
            AttributeOptionsControl attributeOpts = new AttributeOptionsControl();
            options.Add(attributeOpts);
         }
         if (hasComplexTypes) {
            ComplexTypeOptionsControl typeOpts = new ComplexTypeOptionsControl();
            options.Add(typeOpts);
         }
         if (hasSimpleTypes) {
            SimpleTypeOptionsControl typeOpts = new SimpleTypeOptionsControl();
            options.Add(typeOpts);
         }
      }

		/// <summary>
		/// Gives ns a prefix that no other namespace in prefixMap uses, changing ns.Prefix in
		/// place. Example: with "" taken by namespace A, a prefixless namespace B becomes "uns". A
		/// third prefixless namespace C then finds "uns" taken and becomes "uns2".
		/// </summary>
		private void ValidatePrefix(Dictionary<string, SchemaNamespace> prefixMap, SchemaNamespace ns) 
		{
			// treat a missing prefix as empty
			if (ns.Prefix == null) ns.Prefix = string.Empty;

			// uniquely mark no-prefix namespaces
			if (ns.Prefix.Length == 0 && prefixMap.ContainsKey(ns.Prefix) && prefixMap[ns.Prefix].Namespace != ns.Namespace) {
				// An empty prefix already owned by another namespace is renamed first, so the
				// numbering below starts from a readable base instead of a bare number.
				ns.Prefix = "uns";
			}
			
			// check for uniqueness
			if (prefixMap.ContainsKey(ns.Prefix) && prefixMap[ns.Prefix].Namespace != ns.Namespace) {
            // The first free suffix from 2 upward wins. If "xs" and "xs2" already belong to other
            // namespaces, the result is "xs3".
            int index = 2;
            while (prefixMap.ContainsKey(ns.Prefix + index.ToString())) index++;
				ns.Prefix = ns.Prefix + index.ToString();
			}

			// save unique prefix
			if (!prefixMap.ContainsKey(ns.Prefix)) {
				// A namespace already registered under this prefix is not added again, so repeated
				// calls for the same namespace leave the map unchanged.
				prefixMap.Add(ns.Prefix, ns);
			}
		}

      /// <summary>
      /// Gets or sets the map of language text used during formatting.
      /// </summary>
      public override SortedDictionary<string, string> TextMap
      {
         get {
            return mTextMap;
         }
         set {
            mTextMap = value;
         }
      }

      /// <summary>
      /// Gets or sets whether namespace prefixes are omitted from object names.
      /// </summary>
      [XmlIgnore]
      public bool OmitPrefixes
      {
         get {
            return mOmitPrefixes;
         }
         set {
            mOmitPrefixes = value;
         }
      }

      /// <summary>
      /// Gets or sets the map of all substitution group members for use during formatting.
      /// </summary>
      public Dictionary<string, List<SchemaParticle>> SubstitutionGroupMap
      {
         get {
            return mSubstitutionGroupMap;
         }
         set {
            // Replacing the map changes which elements WriteParticles expands into choice groups
            // from the next table onward.
            mSubstitutionGroupMap = value;
         }
      }

      /// <summary>
      /// Gets or sets the name of the source of information to map during the next call to <see cref="Map"/>.
      /// </summary>
      public override string Source
      {
         get
         {
            return mSourceName;
         }

         set
         {
            mSourceName = value;
         }
      }

      /// <summary>
      /// Builds the topic tree for one source in output order. The source topic comes first, then
      /// its subtopics at level 1. Each category follows with its summary at level 1 and summary
      /// subtopics at level 2, then item topics at level 2 with subtopics at level 3, and local
      /// items nested below their parents. Excluded items appear only when showFiltered is true.
      /// </summary>
      public override List<Topic> GetTopics(Source source, bool showFiltered)
      {
         // initialize object to return
         List<Topic> topics = new List<Topic>();

         // add a topic for the source
         Topic myTopic = new Topic();
         myTopic.Title = source.Name;
         myTopic.Context = source;
         myTopic.Source = source;
         // The source topic keeps the default Level. Its id uses the "Sources" category, the form
         // GenerateItemTopic uses when it renders the source itself.
         myTopic.Id = mProject.LinkManager.GenerateId("Sources", source);
         myTopic.TopicType = TopicType.Source;
         topics.Add(myTopic);

         // add subtopics for the source
         List<LayoutSetting> settings = source.GetItemSettings(mProject, "Sources");
         foreach (LayoutSetting setting in settings) {
            if (setting.MakeSubtopic) {
               myTopic = new Topic();
               myTopic.Title = setting.Heading;
               myTopic.Context = source;
               myTopic.Source = source;
               // A subtopic is created for each layout setting flagged MakeSubtopic, and its id
               // combines the setting id with the category.
               myTopic.Id = mProject.LinkManager.GenerateSubtopicId(setting.Id, null, "Sources", source);
               myTopic.Level = 1;
               myTopic.TopicType = TopicType.SourceSubtopic;
               myTopic.SubtopicId = setting.Id;
               topics.Add(myTopic);
            }
         }
				
			// iterate through all item types
      
			List<string> itemTypes = source.GetTopLevelItemTypes();
			foreach (string itemType in itemTypes) {
				if (source.AllItemsFiltered(itemType)) continue;
            // No attribute summary or attribute topics are made when attribute topics are omitted.
            // WriteSchemaProperty and the attribute writers check the same flag before linking.
            if (itemType == "Attributes" && mSettings.OmitAttributeTopics) continue;

				// get list of objects related to item type
				List<IDescribable> objList = source.GetTopLevelItems(itemType);
				// An empty category gets no summary topic. The See Also list applies the same
				// count check.
				if (objList.Count == 0) continue;

				// add a summary topic for item tpye
				myTopic = new Topic();
				myTopic.Title = itemType;
				myTopic.Context = itemType;
				myTopic.Source = source;
				// The summary id is built from the category name and the source, matching the
				// GenerateIdRef call in GenerateSummaryTopic.
				myTopic.Id = mProject.LinkManager.GenerateId(itemType, source);
				myTopic.Level = 1;
				myTopic.TopicType = TopicType.Summary;
				topics.Add(myTopic);

				// add summary subtopics for item tpye
				List<LayoutSetting> subsettings = source.GetSummarySettings(mProject, itemType);
				foreach (LayoutSetting setting in subsettings) {
					if (setting.MakeSubtopic) {
						myTopic = new Topic();
						myTopic.Title = setting.Heading;
						myTopic.Context = itemType;
						myTopic.Source = source;
						myTopic.Id = mProject.LinkManager.GenerateSubtopicId(setting.Id, null, itemType, source);
						myTopic.Level = 2;
						myTopic.TopicType = TopicType.SummarySubtopic;
						myTopic.SubtopicId = setting.Id;
						topics.Add(myTopic);
					}
				}

				// add a topic for each item of the type
            if (itemType == "Elements" && mSettings.GroupLocalElementsByParent) {
               // The branches below choose how items become topics: elements grouped under
               // parents, attributes grouped under parents, complex types when either grouping is
               // on, and a flat list otherwise. In this branch only global elements and
               // element-group members get level-2 topics.
               foreach (SchemaElement element in objList) {
                  // Other local elements receive their topics through their parent's
                  // GetLocalTopics walk. Element-group members are kept here because the group
                  // itself has no topic to nest them under.
                  if (element.IsLocal && element.ParentType != "Element Groups") continue;
                  if (element.Exclude && !showFiltered) continue;

                  // add a topic for the element
                  myTopic = new Topic();
                  myTopic.Title = FormatElementName(element, true);
                  myTopic.Context = element;
                  myTopic.Source = source;
                  myTopic.Id = mProject.LinkManager.GenerateId(element.Name, itemType, source);
                  myTopic.Level = 2;
                  myTopic.TopicType = TopicType.Item;
                  topics.Add(myTopic);

                  // add subtopics for the element
                  List<LayoutSetting> settings2 = source.GetItemSettings(mProject, itemType);
                  foreach (LayoutSetting setting in settings2) {
                     if (setting.MakeSubtopic) {
                        myTopic = new Topic();
                        myTopic.Title = setting.Heading;
                        myTopic.Context = element;
                        myTopic.Source = source;
                        myTopic.Id = mProject.LinkManager.GenerateSubtopicId(setting.Id, element.Name, itemType, source);
                        myTopic.Level = 3;
                        myTopic.TopicType = TopicType.Subtopic;
                        myTopic.SubtopicId = setting.Id;
                        topics.Add(myTopic);
                     }
                  }

                  // generate locals

                  if (element.ParentType == "Element Groups") {
                     // Group members collect their locals under the group's name and category.
                     // Other elements use their own qualified name with "Elements". Both start
                     // from an empty path, which GetLocalTopics extends as it descends.
                     this.GetLocalTopics(source, element.ContentModel, element.Attributes, element.ParentName, element.ParentType, string.Empty, topics, 3);
                  }
                  else {
                     this.GetLocalTopics(source, element.ContentModel, element.Attributes, element.QualifiedName, "Elements", string.Empty, topics, 3);
                  }
               }
            }
            else if (itemType == "Attributes" && mSettings.GroupLocalAttributesByParent) {
               foreach (SchemaAttribute attribute in objList) {
                  // Attributes have no content model, so this branch creates no local topics.
                  if (attribute.IsLocal && attribute.ParentType != "Attribute Groups") continue;
                  if (attribute.Exclude && !showFiltered) continue;

                  // add a topic for the attribute
                  myTopic = new Topic();
                  myTopic.Title = FormatAttributeName(attribute, true);
                  myTopic.Context = attribute;
                  myTopic.Source = source;
                  myTopic.Id = mProject.LinkManager.GenerateId(attribute.Name, itemType, source);
                  myTopic.Level = 2;
                  myTopic.TopicType = TopicType.Item;
                  topics.Add(myTopic);

                  // add subtopics for the attribute
                  List<LayoutSetting> settings2 = source.GetItemSettings(mProject, itemType);
                  foreach (LayoutSetting setting in settings2) {
                     if (setting.MakeSubtopic) {
                        myTopic = new Topic();
                        myTopic.Title = setting.Heading;
                        myTopic.Context = attribute;
                        myTopic.Source = source;
                        myTopic.Id = mProject.LinkManager.GenerateSubtopicId(setting.Id, attribute.Name, itemType, source);
                        myTopic.Level = 3;
                        myTopic.TopicType = TopicType.Subtopic;
                        myTopic.SubtopicId = setting.Id;
                        topics.Add(myTopic);
                     }
                  }
               }
            }
            else if (itemType == "Complex Types" && (mSettings.GroupLocalAttributesByParent || mSettings.GroupLocalElementsByParent)) {
               // Complex types need this branch whenever either grouping is on, because their
               // local elements and attributes are nested under the type's topic.
               foreach (SchemaComplexType complexType in objList) {
                  if (complexType.Exclude && !showFiltered) continue;

                  // add a topic for the complex type
                  myTopic = new Topic();
                  myTopic.Title = FormatComplexTypeName(complexType);
                  myTopic.Context = complexType;
                  myTopic.Source = source;
                  myTopic.Id = mProject.LinkManager.GenerateId(complexType.Name, itemType, source);
                  myTopic.Level = 2;
                  myTopic.TopicType = TopicType.Item;
                  topics.Add(myTopic);

                  // add subtopics for the complex type
                  List<LayoutSetting> settings2 = source.GetItemSettings(mProject, itemType);
                  foreach (LayoutSetting setting in settings2) {
                     if (setting.MakeSubtopic) {
                        myTopic = new Topic();
                        myTopic.Title = setting.Heading;
                        myTopic.Context = complexType;
                        myTopic.Source = source;
                        myTopic.Id = mProject.LinkManager.GenerateSubtopicId(setting.Id, complexType.Name, itemType, source);
                        myTopic.Level = 3;
                        myTopic.TopicType = TopicType.Subtopic;
                        myTopic.SubtopicId = setting.Id;
                        topics.Add(myTopic);
                     }
                  }

                  // generate locals

                  this.GetLocalTopics(source, complexType.ContentModel, complexType.Attributes, complexType.QualifiedName, "Complex Types", string.Empty, topics, 3);
               }
            }
            else {
               // The flat branch handles every other combination, including simple types, with
               // titles formatted per category.
               foreach (IDescribable item in objList) {
                  if (item.Exclude && !showFiltered) continue;
       
                  // add a topic for the item
                  myTopic = new Topic();
                  switch (itemType) {
                     case "Elements":
                        myTopic.Title = FormatElementName(item as SchemaElement, true);
                        break;
                     case "Attributes":
                        myTopic.Title = FormatAttributeName(item as SchemaAttribute, true);
                        break;
                     case "Simple Types":
                        myTopic.Title = FormatSimpleTypeName(item as SchemaSimpleType);
                        break;
                     case "Complex Types":
                        myTopic.Title = FormatComplexTypeName(item as SchemaComplexType);
                        break;
                     default: 
                        myTopic.Title = item.Name;
                        break;
                  }
                  myTopic.Context = item;
                  myTopic.Source = source;
                  myTopic.Id = mProject.LinkManager.GenerateId(item.Name, itemType, source);
                  myTopic.Level = 2;
                  myTopic.TopicType = TopicType.Item;
                  topics.Add(myTopic);

                  // add subtopics for the item
                  List<LayoutSetting> settings2 = source.GetItemSettings(mProject, itemType);
                  foreach (LayoutSetting setting in settings2) {
                     if (setting.MakeSubtopic) {
                        myTopic = new Topic();
                        myTopic.Title = setting.Heading;
                        myTopic.Context = item;
                        myTopic.Source = source;
                        myTopic.Id = mProject.LinkManager.GenerateSubtopicId(setting.Id, item.Name, itemType, source);
                        myTopic.Level = 3;
                        myTopic.TopicType = TopicType.Subtopic;
                        myTopic.SubtopicId = setting.Id;
                        topics.Add(myTopic);
                     }
                  }
                  // Locals are gathered only when grouping is on. Elements pass their own parent
                  // name, parent category and path, so a local element found at top level collects
                  // the locals that sit at its path under the same parent.
                  if (mSettings.GroupLocalAttributesByParent || mSettings.GroupLocalElementsByParent) {
                     switch (itemType) {
                        case "Elements":
                        {
                           SchemaElement element = item as SchemaElement;
                           GetLocalTopics(source, element.ContentModel, element.Attributes, element.ParentName, element.ParentType, element.Path, topics, 3);
                           break;
                        }

                        case "Complex Types":
                        {
                           SchemaComplexType complexType = item as SchemaComplexType;
                           GetLocalTopics(source, complexType.ContentModel, complexType.Attributes, complexType.QualifiedName, "Complex Types", string.Empty, topics, 3);
                           break;
                        }
                     }
                  }
               }
            }
			}

			return topics;
		}

      /// <summary>
      /// Walks a content model depth-first and adds a topic for every local attribute and element
      /// that belongs to parentName and parentType. elementPath tracks the walk: it starts as "", a
      /// child named a is matched at path "" and then walked at "/a", and its child b at "/a/b".
      /// Topics are appended to the shared list at the given level, with subtopics one level
      /// deeper.
      /// </summary>
      private void GetLocalTopics(Source source, SchemaCompositor compositor, List<SchemaAttribute> attributes, string parentName, string parentType, string elementPath, List<Topic> topics, int level)
      {
			// Attributes are listed only when they are local and their recorded parent matches
			// exactly. The parent's whole attribute list can therefore be passed without filtering
			// beforehand.
			if (mSettings.GroupLocalAttributesByParent && attributes != null) {
				foreach (SchemaAttribute attribute in attributes) {
					if (!attribute.IsLocal) continue;
					if (attribute.ParentType != parentType) continue;
					if (attribute.ParentName != parentName) continue;

					Topic myTopic = new Topic();
					myTopic.Title = this.FormatAttributeName(attribute, true);
					myTopic.Context = attribute;
					myTopic.Source = source;
					myTopic.Id = mProject.LinkManager.GenerateId(attribute.Name, "Attributes", source);
					myTopic.Level = level;
					myTopic.TopicType = TopicType.Item;
					topics.Add(myTopic);

					// add subtopics for the attribute

					List<LayoutSetting> attributeSettings = source.GetItemSettings(mProject, "Attributes");
					foreach (LayoutSetting setting in attributeSettings) {
						if (setting.MakeSubtopic) {
							myTopic = new Topic();
							myTopic.Title = setting.Heading;
							myTopic.Context = attribute;
							myTopic.Source = source;
							myTopic.Id = mProject.LinkManager.GenerateSubtopicId(setting.Id, attribute.Name, "Attributes", source);
							myTopic.Level = level + 1;
							myTopic.TopicType = TopicType.Subtopic;
							myTopic.SubtopicId = setting.Id;
							topics.Add(myTopic);
						}
					}
				}
			}

				
         // The element map is read from mSource rather than the source argument, so callers must
         // have set mSource to the same source.
         ItemCacheMap itemMap = mProject.ItemCache.GetItemMap("Elements", mSource);

			if (compositor != null) {
				foreach (SchemaParticle particle in compositor.Particles) {
					SchemaElement element = particle as SchemaElement;
					if (element != null) {
						// An element is taken only when it is local to this parent at exactly this
						// path and no topic id for it has been defined yet. The id check keeps a
						// second topic from being created for an element that already has one.
						if (mSettings.GroupLocalElementsByParent && element.IsLocal && element.ParentName == parentName && element.ParentType == parentType && element.Path == elementPath && !mProject.LinkManager.IsTopicIdDefined(element.Name, "Elements", source)) {
							
							// A reference is swapped for its global declaration when the map has
							// it, so the topic shows the declaration's name and settings.
							if (element.IsReference && itemMap.ContainsKey(element.QualifiedName)) {
								element = itemMap[element.QualifiedName].Item as SchemaElement;
							}

							// Excluded elements get no topic, and their descendants are not walked
							// either.
							if (!element.Exclude) {

								Topic myTopic = new Topic();
								myTopic.Title = FormatElementName(element, true);
								myTopic.Context = element;
								myTopic.Source = source;
								myTopic.Id = mProject.LinkManager.GenerateId(element.Name, "Elements", source);
								myTopic.Level = level;
								myTopic.TopicType = TopicType.Item;
								topics.Add(myTopic);
							
								// add subtopics for the element

								List<LayoutSetting> elementSettings = source.GetItemSettings(mProject, "Elements");
								foreach (LayoutSetting setting in elementSettings) {
									if (setting.MakeSubtopic) {
										myTopic = new Topic();
										myTopic.Title = setting.Heading;
										myTopic.Context = element;
										myTopic.Source = source;
										myTopic.Id = mProject.LinkManager.GenerateSubtopicId(setting.Id, element.Name, "Elements", source);
										myTopic.Level = level + 1;
										myTopic.TopicType = TopicType.Subtopic;
										myTopic.SubtopicId = setting.Id;
										topics.Add(myTopic);
									}
								}

								// generate locals

								this.GetLocalTopics(source, element.ContentModel, element.Attributes, parentName, parentType, elementPath + "/" + element.LocalName, topics, level + 1);
							}
						}
					}
					else {
						// A nested compositor is walked at the same level with no attribute list.
						// Its elements stay siblings of the surrounding particles, and the
						// parent's attributes are listed only once.
						GetLocalTopics(source, particle as SchemaCompositor, null, parentName, parentType, elementPath, topics, level);
					}
				}
			}
      }

      /// <summary>
      /// Maps the specified sources to the specified writer.
      /// </summary>
      /// <param name="sources">
      /// The collection of sources for the output.
      /// </param>
      /// <param name="writer">
      /// The XML writer to receive the mapped topic output.
      /// </param>
      public override void Map(List<Source> sources, XmlWriter writer)
      {
         // validate arguments

         if (sources == null) {
            throw new ArgumentNullException("sources");
         }
         if (writer == null) {
            throw new ArgumentNullException("writer");
         }
         // The Source property must be set first. The name chooses which of the supplied sources
         // is rendered.
         if (mSourceName == null) {
            throw new InvalidOperationException("Source property must be set.");
         }

         // make source contents map

         Dictionary<string, Source> sourceMap = MakeSourceMap(sources);

         // The Dictionary indexer throws KeyNotFoundException when no source has that name. A
         // source of another type casts to null, which the overload rejects with
         // ArgumentNullException.
         Map(sourceMap[mSourceName] as SchemaSource, writer);
      }

      private static Dictionary<string, Source> MakeSourceMap(List<Source> sources)
      {
         Dictionary<string, Source> sourceMap = new Dictionary<string, Source>();
         foreach (Source source in sources) {
            // Dictionary.Add throws ArgumentException when two sources share a name, so source
            // names must be unique.
            sourceMap.Add(source.Name, source);
         }
         return sourceMap;
      }

      /// <summary>
      /// Generates markup for a topic featuring a single item.
      /// </summary>
      /// <param name="writer">
      /// The XML writer to receive the output markup.
      /// </param>
      /// <param name="source">
      /// The source containing the item.
      /// </param>
      /// <param name="item">
      /// The item for which to form a topic.
      /// </param>
      /// <param name="forEditing">
      /// Indicates whether to generate topic output for editing.
      /// </param>
      /// <param name="boundAnnotationIds">
      /// The collection of annotation XPathss to be populated with annotation identifiers included in the output.
      /// </param>
      /// <param name="boundAnnotations">
      /// The collection of annotations to be populated with the annotations included in the output.
      /// </param>
      /// <returns>
      /// The output ID of the topic generated.
      /// </returns>
      public override string GenerateItemTopic(XmlWriter writer, Source source, IDescribable item, bool forEditing,
         Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
      {
         // mSource is set first because the delegates, the Format methods and GetSource all read
         // it while the topic is generated.
         mSource = source;
         string topicId = null;

         SchemaElement myElement = item as SchemaElement;
         if (myElement != null) {
            // The formatted title is stored on the item itself, so it stays on the item after this
            // call.
            myElement.Title = string.Format(mTextMap["ElementTitle"], FormatElementName(myElement, false));
            // The cached generator is reused only when the previous item was of the same category.
            // Alternating categories therefore builds a new generator each time.
            if (mItemGenerator == null || mItemGeneratorType != "Elements") {
               mItemGenerator = new LayoutGenerator(mProject, source, 
                  mSettings.ElementLayoutSettings, 
                  SchemaLayoutFactory.GetElementLayoutProperties(), mTextMap);
               mItemGenerator.WritePropertyDelegate = this.WriteElementProperty;
               mItemGenerator.GetListingLengthDelegate = this.GetElementListingLength;
               mItemGenerator.WriteListingPropertyDelegate = this.WriteElementListingProperty;
               mItemGenerator.GetPropertyStatusDelegate = this.GetElementPropertyStatus;
               mItemGenerator.GetListingPropertyStatusDelegate = this.GetElementListingPropertyStatus;
               mItemGeneratorType = "Elements";
            }
            // The returned id comes from the same name, category and source triple that GetTopics
            // passed to GenerateId.
            topicId = mItemGenerator.LinkManager.GenerateIdRef(myElement.Name, "Elements", mSource);
         }

         SchemaAttribute myAttribute = item as SchemaAttribute;
         if (myAttribute != null) {
            myAttribute.Title = string.Format(mTextMap["AttributeTitle"], FormatAttributeName(myAttribute, false));
            if (mItemGenerator == null || mItemGeneratorType != "Attributes") {
               mItemGenerator = new LayoutGenerator(mProject, source, 
                  mSettings.AttributeLayoutSettings, 
                  SchemaLayoutFactory.GetAttributeLayoutProperties(), mTextMap);
               mItemGenerator.WritePropertyDelegate = this.WriteAttributeProperty;
               mItemGenerator.GetListingLengthDelegate = this.GetAttributeListingLength;
               mItemGenerator.WriteListingPropertyDelegate = this.WriteAttributeListingProperty;
               mItemGenerator.GetPropertyStatusDelegate = this.GetAttributePropertyStatus;
               mItemGeneratorType = "Attributes";
            }
            topicId = mItemGenerator.LinkManager.GenerateIdRef(myAttribute.Name, "Attributes", mSource);
         }

         SchemaComplexType myComplexType = item as SchemaComplexType;
         if (myComplexType != null) {
            myComplexType.Title = string.Format(mTextMap["ComplexTypeTitle"], FormatComplexTypeName(myComplexType));
            if (mItemGenerator == null || mItemGeneratorType != "Complex Types") {
               mItemGenerator = new LayoutGenerator(mProject, source, 
                  mSettings.ComplexTypeLayoutSettings, 
                  SchemaLayoutFactory.GetComplexTypeLayoutProperties(), mTextMap);
               mItemGenerator.WritePropertyDelegate = this.WriteComplexTypeProperty;
               mItemGenerator.GetListingLengthDelegate = this.GetComplexTypeListingLength;
               mItemGenerator.WriteListingPropertyDelegate = this.WriteComplexTypeListingProperty;
               mItemGenerator.GetPropertyStatusDelegate = this.GetComplexTypePropertyStatus;
               mItemGenerator.GetListingPropertyStatusDelegate = this.GetComplexTypeListingPropertyStatus;
               mItemGeneratorType = "Complex Types";
            }
            topicId = mItemGenerator.LinkManager.GenerateIdRef(myComplexType.Name, "Complex Types", mSource);
         }

         SchemaSimpleType mySimpleType = item as SchemaSimpleType;
         if (mySimpleType != null) {
            mySimpleType.Title = string.Format(mTextMap["SimpleTypeTitle"], FormatSimpleTypeName(mySimpleType));
            if (mItemGenerator == null || mItemGeneratorType != "Simple Types") {
               mItemGenerator = new LayoutGenerator(mProject, source, 
                  mSettings.SimpleTypeLayoutSettings, 
                  SchemaLayoutFactory.GetSimpleTypeLayoutProperties(), mTextMap);
               mItemGenerator.WritePropertyDelegate = this.WriteSimpleTypeProperty;
               mItemGenerator.GetListingLengthDelegate = this.GetSimpleTypeListingLength;
               mItemGenerator.WriteListingPropertyDelegate = this.WriteSimpleTypeListingProperty;
               mItemGenerator.GetPropertyStatusDelegate = this.GetSimpleTypePropertyStatus;
               mItemGeneratorType = "Simple Types";
            }
            topicId = mItemGenerator.LinkManager.GenerateIdRef(mySimpleType.Name, "Simple Types", mSource);
         }

         SchemaSource mySource = item as SchemaSource;
         if (mySource != null) {
            mySource.Title = string.Format(mTextMap["SchemaTitle"], mySource.Name);
            if (mItemGenerator == null || mItemGeneratorType != "Sources") {
               // The schema-level generator gets only the write and status delegates, because its
               // properties involve no listings.
               mItemGenerator = new LayoutGenerator(mProject, mSource, 
                  mSettings.SchemaLayoutSettings, 
                  SchemaLayoutFactory.GetSchemaLayoutProperties(), mTextMap);
               mItemGenerator.WritePropertyDelegate = this.WriteSchemaProperty;
               mItemGenerator.GetPropertyStatusDelegate = this.GetSchemaPropertyStatus;
               mItemGeneratorType = "Sources";
            }
            topicId = mItemGenerator.LinkManager.GenerateIdRef("Sources", mSource);
         }

         // An item that is none of the five handled types leaves topicId null and is rejected
         // here.
         if (topicId == null) {
            throw new InvalidOperationException("Unrecognized item.");
         }

         // Per-call settings are applied after the cache check, so a reused generator picks up
         // this call's editing mode and binding collections.
         mItemGenerator.EnableEditing = forEditing;
         mItemGenerator.BoundAnnotationIds = boundAnnotationIds;
         mItemGenerator.BoundAnnotations = boundAnnotations;
         mItemGenerator.GenerateTopic(writer, this, item, topicId, null, null);
         if (forEditing)  writer.WriteEndElement();  // close <div> with id and title

         return topicId;
      }

      /// <summary>
      /// Generates markup for a topic featuring an item summary.
      /// </summary>
      /// <param name="writer">
      /// The XML writer to receive the output markup.
      /// </param>
      /// <param name="source">
      /// The collection of sources for the output.
      /// </param>
      /// <param name="itemType">
      /// The type of item for which to form a summary.
      /// </param>
      /// <param name="forEditing">
      /// Indicates whether to generate topic output for editing.
      /// </param>
      /// <returns>
      /// The output ID of the topic generated.
      /// </returns>
      public override string GenerateSummaryTopic(XmlWriter writer, Source source, string itemType, 
         bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
      {
         // mSource is set so the listing delegates resolve against this source.
         mSource = source;
         LayoutGenerator summaryGenerator = null;
         // The summary renders a clone, so the title, name and emptied description do not alter
         // the real source. The empty description also keeps the schema text from repeating on the
         // summary page.
         SchemaSource summarySource = source.Clone() as SchemaSource;
         summarySource.Description = DocBookFragment.Empty;

         string myItemType;

         // Spaces are removed from the category to form the keys, so "Complex Types" reads
         // "ComplexTypesTitle" and "ComplexTypesTopicTitle".
         summarySource.Title = string.Format(mTextMap[itemType.Replace(" ", "") + "Title"], source.Name);
         summarySource.Name = mTextMap[itemType.Replace(" ", "") + "TopicTitle"];

         string myTopicId = mProject.LinkManager.GenerateIdRef(itemType, source);

         myItemType = itemType;
         switch (myItemType)
         {

            case "Elements":
               // Summary generators are built fresh on every call and are not cached like item
               // generators.
               summaryGenerator = new LayoutGenerator(mProject, source, 
                  mSettings.ElementSummaryLayoutSettings, 
                  SchemaLayoutFactory.GetElementSummaryLayoutProperties(), mTextMap);
               summaryGenerator.WriteListingPropertyDelegate = this.WriteSummaryListingProperty;
               summaryGenerator.GetListingPropertyStatusDelegate = this.GetSummaryListingPropertyStatus;
               break;

            case "Attributes":
               summaryGenerator = new LayoutGenerator(mProject, source, 
                  mSettings.AttributeSummaryLayoutSettings, 
                  SchemaLayoutFactory.GetAttributeSummaryLayoutProperties(), mTextMap);
               summaryGenerator.WriteListingPropertyDelegate = this.WriteSummaryListingProperty;
               summaryGenerator.GetListingPropertyStatusDelegate = this.GetSummaryListingPropertyStatus;
               break;

            case "Complex Types":
               summaryGenerator = new LayoutGenerator(mProject, source, 
                  mSettings.ComplexTypeSummaryLayoutSettings, 
                  SchemaLayoutFactory.GetComplexTypeSummaryLayoutProperties(), mTextMap);
               summaryGenerator.WriteListingPropertyDelegate = this.WriteSummaryListingProperty;
               break;

            case "Simple Types":
               summaryGenerator = new LayoutGenerator(mProject, source, 
                  mSettings.SimpleTypeSummaryLayoutSettings, 
                  SchemaLayoutFactory.GetSimpleTypeSummaryLayoutProperties(), mTextMap);
               summaryGenerator.WriteListingPropertyDelegate = this.WriteSummaryListingProperty;
               break;

            // Only the four item categories have summaries. Any other value throws before a
            // generator is used.
            default: throw new InvalidOperationException("Unrecognized item type: " + itemType);
				}

				// The generator is given the clone as its item, and itemType travels along as an
				// argument.
				summaryGenerator.IsSummary  = true;
            summaryGenerator.EnableEditing = forEditing;
            summaryGenerator.BoundAnnotationIds = boundAnnotationIds;
            summaryGenerator.BoundAnnotations = boundAnnotations;
            summaryGenerator.GenerateTopic(writer, this, summarySource, myTopicId, itemType, null);
            if (forEditing) writer.WriteEndElement();  // close <div> with id and title

         return myTopicId;
      }

      private void WriteContentModelTable(
         LayoutGenerator generator,
         XmlWriter writer,
         Content content,
         LayoutSetting setting,
         LayoutProperty property,
         IDescribable item,
         SchemaCompositor contentModel,
         bool isElement)
      {
         // Writes the content model as a grouped table: column widths, a header row built from the
         // column properties, then particle rows from WriteParticles.
         OrderedDictionary<string, LayoutProperty> properties = property.Properties;

         writer.WriteStartElement("informaltable");
         writer.WriteAttributeString("class", "grouped");
         foreach (SchemaLayoutSetting column in setting.Settings) {
            // Each column's Width becomes a percentage, so a width of 25 yields "25%".
            WriteColumnWidthElement(writer, string.Format("{0}%", column.Width));
         }

         // write column headings

         writer.WriteStartElement("thead");
         writer.WriteStartElement("tr");
         foreach (LayoutSetting column in setting.Settings) {
            // Every column must name a property the listing defines. An unknown one throws with
            // the item title in the message, rather than producing a misaligned table.
            if (!properties.ContainsKey(column.PropertyType)) {
               throw new InvalidOperationException(string.Format("Unknown property {0} of listing {1} referenced in {2}", column.PropertyType, setting.PropertyType, item.Title));
            }
            LayoutProperty columnProperty = properties[column.PropertyType];
            WriteColumnHeadingElement(writer, generator.BuildHeading(content, column, columnProperty, item));
         }
         writer.WriteEndElement();
         writer.WriteEndElement();

         // write particle rows

         writer.WriteStartElement("tbody");
         // The root compositor is wrapped in a one-item list, so WriteParticles handles it like
         // any other particle, starting at level 0 outside any substitution group.
         List<SchemaParticle> particles = new List<SchemaParticle>();
         particles.Add(contentModel);
         this.WriteParticles(writer, generator, setting, property, particles, 0, false, isElement);
         writer.WriteEndElement();
         writer.WriteEndElement();
      }

      private void
      WriteParticles(XmlWriter writer,
         LayoutGenerator generator,
         LayoutSetting setting,
         LayoutProperty property,
         List<SchemaParticle> particles,
         int level,
         bool isSubstitutionGroup,
         bool isElement)
      {
         // Writes table rows for each particle, recursing into compositors and, when enabled, into
         // elements' nested models. level drives the row class names so styles can draw group
         // boundaries. For a sequence of two elements at level 0, the rows are classed
         // startGroup0, group0, group0, endGroup0.
         string qualifiedName;

         ItemCacheMap elementMap = mProject.ItemCache.GetItemMap("Elements", mSource);
         ItemCacheMap complexTypeMap = mProject.ItemCache.GetItemMap("Complex Types", mSource);
         ItemCacheMap simpleTypeMap = mProject.ItemCache.GetItemMap("Simple Types", mSource);
         OrderedDictionary<string, LayoutProperty> myProperties = property.Properties;

         string link = null, type = null, typelink = null, derivedBy = null, occurrences = null, nillable = null, defaultValue = null, name = null;
         DocBookFragment description = null;

         SchemaCompositor compositor = null;

         foreach (SchemaParticle particle in particles) {

            // The row values are declared outside the loop, so each is reset here. Without the
            // reset, an abstract or compositor particle would reuse the previous element's link,
            // type or nillable text.
            link = null; type = null; typelink = null; derivedBy = null; occurrences = null; nillable = null; name = particle.Name; defaultValue = string.Empty;
            description = particle.Description;
            compositor = null;

            SchemaElement element = particle as SchemaElement;
            // The occurrence text is chosen by whether the minimum is zero and whether the maximum
            // equals Int32.MaxValue, the unbounded value. For example, min 1 and max 3 use the
            // NonZeroMin FiniteMax entry, with {0}=1 and {1}=3.
            if (particle.MinOccurs == 0) {
               if (particle.MaxOccurs == Int32.MaxValue) {
                  occurrences = string.Format(this.TextMap["ContentModelZeroMinOccursInfiniteMaxOccurs"], particle.MinOccurs, particle.MaxOccurs);
               }
               else {
                  occurrences = string.Format(this.TextMap["ContentModelZeroMinOccursFiniteMaxOccurs"], particle.MinOccurs, particle.MaxOccurs);
               }
            }
            else {
               if (particle.MaxOccurs == Int32.MaxValue) {
                  occurrences = string.Format(this.TextMap["ContentModelNonZeroMinOccursInfiniteMaxOccurs"], particle.MinOccurs, particle.MaxOccurs);
               }
               else {
                  occurrences = string.Format(this.TextMap["ContentModelNonZeroMinOccursFiniteMaxOccurs"], particle.MinOccurs, particle.MaxOccurs);
               }
            }

            if (element != null) {
               qualifiedName = element.QualifiedName;

               // An element heading a substitution group is rendered as an optional Choice group
               // of its substitutes. Inside that group, isSubstitutionGroup is true, so members
               // are not expanded a second time.
               if (!isSubstitutionGroup && mSubstitutionGroupMap.ContainsKey(element.Name)) {
                  compositor = new SchemaCompositor();
                  compositor.CompositorType = SchemaCompositorType.Choice;
                  compositor.MinOccurs = 0;
                  compositor.MaxOccurs = 1;
                  compositor.Particles = new List<SchemaParticle>(mSubstitutionGroupMap[element.Name].ToArray());
                  // The head element itself is listed first among the choices only when its global
                  // declaration is found and is not abstract.
                  if (elementMap.ContainsKey(qualifiedName) && !((elementMap[qualifiedName].Item as SchemaElement).IsAbstract)) {
                     compositor.Particles.Insert(0, element);
                  }
                  // The group row shows the compositor type name, here Choice, in the component
                  // column.
                  name = compositor.CompositorType.ToString();
               }
               else {
                  // An ordinary element is replaced by its global declaration when the map has
                  // one, so references show the declared type, default and description.
                  if (elementMap.ContainsKey(qualifiedName)) {
                     element = elementMap[qualifiedName].Item as SchemaElement;
                  }

                  // Abstract elements contribute no values, and the row check below skips their
                  // row entirely.
                  if (!element.IsAbstract) {

                     defaultValue = element.DefaultValue;

                     if (!element.Exclude && !element.IsReference) {
                        // Only elements that are not excluded and not references get a link, and
                        // GetSource picks the source that holds their topic.
                        link = generator.LinkManager.GenerateIdRef(element.Name, "Elements", this.GetSource(element));
                     }

                     description = element.Description;

						      // when an element has a defined type, just show the type

						      name = this.FormatElementName(element, true);
						      type = element.TypeName;
                     nillable = element.IsNillable ? this.TextMap["ElementNillableTrue"] : this.TextMap["ElementNillableFalse"];
                     
                     derivedBy = "";
						      // Without a named type, the base type plus a derivation suffix is
						      // shown, for example the base name followed by the restriction
						      // suffix.
						      if (type == null) {
							      type = element.BaseType;
							      derivedBy = this.FormatDerivedBySuffix(element.DerivedBy);
						      }

						      if (type != null) {
                        // The type name doubles as the lookup key. A known, non-excluded type gets
                        // a link, while the displayed text is formatted either way.
                        qualifiedName = type;
							      if (element.IsComplexType) {
								      if (complexTypeMap.ContainsKey(qualifiedName) && !complexTypeMap[qualifiedName].Item.Exclude) {
									      SchemaComplexType myComplexType = complexTypeMap[qualifiedName].Item as SchemaComplexType;
									      typelink = generator.LinkManager.GenerateIdRef(myComplexType.Name, "Complex Types", this.GetSource(myComplexType));
								      }
								      type = this.FormatComplexTypeName(type);
							      }
							      else {
								      if (simpleTypeMap.ContainsKey(qualifiedName) && !simpleTypeMap[qualifiedName].Item.Exclude) {
									      SchemaSimpleType mySimpleType = simpleTypeMap[qualifiedName].Item as SchemaSimpleType;
									      typelink = generator.LinkManager.GenerateIdRef(mySimpleType.Name, "Simple Types", this.GetSource(mySimpleType));
								      }
								      type = this.FormatSimpleTypeName(type);
							      }
						      }
                  }
               }
            }
            else {
               // A particle that is not an element is treated as a compositor and expanded below.
               compositor = particle as SchemaCompositor;
            }

            // Compositor rows are written or omitted according to one setting for element tables
            // and another for complex type tables.
            bool includeCompositionElement =
               (isElement && !mSettings.OmitElementCompositors) ||
               (!isElement && !mSettings.OmitComplexTypeCompositors);

            // Element rows are always eligible. Compositor rows appear only when compositors are
            // included, but their children are still written below either way.
            if (compositor == null || includeCompositionElement) {         // write a particle row

               if (element == null || !element.IsAbstract) {
                  writer.WriteStartElement("tr");
                  if (compositor != null) {
                     // Group rows use startGroup and the current level. Member rows use the
                     // parent's level, so children at level 1 get class group0. Compositor rows
                     // carry no description.
                     writer.WriteAttributeString("class", "startGroup" + level);
                     description = null;
                  }
                  else {
                     writer.WriteAttributeString("class", "group" + (level - 1));
                  }

                  foreach (SchemaLayoutSetting mySetting in setting.Settings) {
                     switch (mySetting.SchemaPropertyType) { 

                        // Linked elements become link cells, compositor rows an image cell named
                        // after the compositor type, and everything else plain text.
                        case SchemaLayoutPropertyType.Component: {
                           if (link != null) {
                              WriteLinkCell(writer, name, link);
                           }
                           else if (compositor != null) {
                              WriteImageCell(writer, name);
                           }
                           else {
                              WritePlainCell(writer, name);
                           }
                           break;
                        }

                        case SchemaLayoutPropertyType.Type : {
                           // A type without a link target is written as plain text. A null type
                           // with an empty suffix concatenates to an empty cell.
                           if (type == null || typelink == null)
                              WritePlainCell(writer, type + derivedBy);
                           else
                              WriteLinkCell(writer, type + derivedBy, typelink);
                           break;
                        }

                        case SchemaLayoutPropertyType.Occurrences: {
                           WritePlainCell(writer, occurrences);
                           break;
                        }

                        case SchemaLayoutPropertyType.Nillable: {
                           WritePlainCell(writer, nillable);
                           break;
                        }

                        case SchemaLayoutPropertyType.Default: {
                           WritePlainCell(writer, defaultValue);
                           break;
                        }

                        case SchemaLayoutPropertyType.Description: {
                           writer.WriteStartElement("td");
                           if (generator.EnableEditing) {
                              // In editing mode, description and user-defined cells carry an edit
                              // role attribute so the editor can bind them.
                              writer.WriteAttributeString("a:role", "http://bind.example/bind/edit");
                           }
                           // Only element rows get annotated text. Compositor rows keep an empty
                           // cell so the columns stay aligned.
                           if (element != null) {
                              generator.WriteAnnotatedDocBook(writer, element, mySetting, myProperties[mySetting.PropertyType], description);
                           }
                           writer.WriteEndElement();
                           break;
                        }

                        case SchemaLayoutPropertyType.UserDefined: {
                           writer.WriteStartElement("td");
                           if (generator.EnableEditing) {
                              writer.WriteAttributeString("a:role", "http://bind.example/bind/edit");
                           }
                           if (element != null) {
                              generator.WriteAnnotatedDocBook(writer, element, mySetting, myProperties[mySetting.PropertyType], null);
                           }
                           writer.WriteEndElement();
                           break;
                        }
                     }
                  }

                  writer.WriteEndElement();      // close row element

                  // With IncludeNestedElements on, an element's inline model is written directly
                  // after its row, two levels deeper. Its particles are then treated as inside a
                  // substitution group and are not expanded as substitution heads.
                  if (
                     this.mSettings.IncludeNestedElements && 
                     (element != null) &&
                     (element.ContentModel != null)
                  ) {
                     this.WriteParticles(writer, generator, setting, property, element.ContentModel.Particles, level + 2, element != null, isElement);
                  }
               }
               
            }

            if (compositor != null) {

               // Choice and all groups can be sorted. The sorted list replaces
               // compositor.Particles, so the new order persists on the shared model object.
               // Sequences keep schema order, because their order carries meaning.
               if (this.mSettings.SortNonSequencedContents &&
                  (compositor.CompositorType != SchemaCompositorType.Sequence)
               ) {
                  List<SchemaParticle> particleList = new List<SchemaParticle>(compositor.Particles);
                  particleList.Sort();
                  compositor.Particles = particleList;
               }

               // Children are written one level deeper. isSubstitutionGroup is true only for the
               // choice groups built from a substitution head, which keeps their members from
               // being expanded again.
               this.WriteParticles(writer, generator, setting, property, compositor.Particles, level + 1, element != null, isElement);

               // The closing row has one empty cell per column and is written only when the
               // opening group row was written.
               if (includeCompositionElement) {
                  writer.WriteStartElement("tr");
                  writer.WriteAttributeString("class", "endGroup" + level);
                  foreach (SchemaLayoutSetting mySetting in setting.Settings) {
                     WritePlainCell(writer, string.Empty);
                  }
                  writer.WriteEndElement();      // close row element
               }
            }
         }
      }

      /// <summary>
      /// Renders every topic of one schema source into writer. mSource is set first because the
      /// topic generation that follows reads it through the delegates.
      /// </summary>
      public void Map(SchemaSource source, XmlWriter writer)
      {
         if (source == null) {
            throw new ArgumentNullException("source");
         }
         if (writer == null) {
            throw new ArgumentNullException("writer");
         }

         mSource = source;

         // generate summary and item topics

         this.GenerateAllTopics(writer, source);

         // close content div

         writer.WriteEndElement();
      }

      /// <summary>
      /// Pretty-prints a definition with two-space indentation. The XML Schema namespace
      /// declarations under the xsd and xs prefixes are then removed, so definition listings do not
      /// repeat them.
      /// </summary>
      private string FormatXml(string xml)
      {
         StringWriter writer;
         XmlTextWriter xmlWriter;
         XmlDocument doc;

         // access document

         writer = new StringWriter();
         xmlWriter = new XmlTextWriter(writer);

         try {
            doc = new XmlDocument();
            // With no resolver, external resources referenced by the definition are not fetched
            // while it is parsed.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.Indentation = 2;
            xmlWriter.IndentChar = ' ';

            doc.WriteContentTo(xmlWriter);

            xmlWriter.Flush();
            xmlWriter.Close();
            writer.Close();

            // The text is taken after the writers are flushed and closed. Only declarations that
            // exactly match these prefixes and this namespace are stripped.
            return writer.ToString().Replace(" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "")
               .Replace(" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"","");
         }
         finally {
            writer.Close();
            xmlWriter.Close();
         }
      }

      /// <summary>
      /// Converts a definition into a programlisting of token elements whose roles mark delimiters,
      /// names, attributes, values, text, comments and processing instructions. A token element is
      /// open at every point, and each role change closes it and opens the next. Line breaks are lb
      /// processing instructions. For example, a root a holding an empty b yields the lines
      /// "&lt;a&gt;", "  &lt;b/&gt;" and "&lt;/a&gt;".
      /// </summary>
      private DocBookFragment FormatXmlWithStyles(string xml)
      {
         StringWriter writer;
         XmlTextWriter xmlWriter;
         XmlTextReader reader;
         int i;
         int indent;
         bool endToken = false;
         bool newLine = false;

         // access document

         writer = new StringWriter();
         xmlWriter = new XmlTextWriter(writer);
         reader = new XmlTextReader(new StringReader(xml));
         reader.XmlResolver = null;

         // The listing declares the DocBook namespace as its default and preserves whitespace, so
         // indentation spaces survive into the output.
         xmlWriter.WriteStartElement("programlisting");
         xmlWriter.WriteAttributeString("xmlns", "http://docbook.org/ns/docbook");
         xmlWriter.WriteAttributeString("xml", "space", null, "preserve");

         indent = 0;

         // A delimiter token is opened before the loop, because every branch below starts by
         // closing the token that is currently open.
         xmlWriter.WriteStartElement("token");
         xmlWriter.WriteAttributeString("role", "xml-delimiter");

         while (reader.Read()) {
            switch (reader.NodeType) {
               case XmlNodeType.Element:
                     // endToken means the previous node was a start tag that has not been followed
                     // by text. A nested element then begins on a new line. Text clears the flag,
                     // so text and its closing tag stay on the tag's line.
                     if (endToken) {
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteProcessingInstruction("lb", "");
                        xmlWriter.WriteStartElement("token");
                        xmlWriter.WriteAttributeString("role", "xml-delimiter");
                        endToken = false;
                     }
                     if (indent > 0) {
                        xmlWriter.WriteWhitespace(new string(' ', indent));
                     }
                     xmlWriter.WriteString("<");
                     
                     // The "<" goes in the delimiter token, which is then closed so the element
                     // name gets its own token.
                     xmlWriter.WriteEndElement();
                     xmlWriter.WriteStartElement("token");
                     xmlWriter.WriteAttributeString("role", "xml-element");

                     xmlWriter.WriteString(reader.Name);
                     xmlWriter.WriteEndElement();
                     xmlWriter.WriteStartElement("token");
                     xmlWriter.WriteAttributeString("role", "xml-delimiter");
                  
                  for (i = 0; i < reader.AttributeCount; i++) {
                     reader.MoveToAttribute(i);
                     // xmlns declarations whose value is the XML Schema namespace are skipped,
                     // matching what FormatXml strips. Every other attribute is written as name,
                     // equals-quote, value and closing quote tokens.
                     if (!reader.Name.StartsWith("xmlns:") || reader.Value != "http://www.w3.org/2001/XMLSchema") {
                        xmlWriter.WriteWhitespace(" ");

                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteStartElement("token");
                        xmlWriter.WriteAttributeString("role", "xml-attribute");
                        xmlWriter.WriteString(reader.Name);
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteStartElement("token");
                        xmlWriter.WriteAttributeString("role", "xml-delimiter");
                        xmlWriter.WriteString("=\"");

                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteStartElement("token");
                        xmlWriter.WriteAttributeString("role", "xml-attvalue");
                        xmlWriter.WriteString(reader.Value);
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteStartElement("token");
                        xmlWriter.WriteAttributeString("role", "xml-delimiter");
                        
                        xmlWriter.WriteString("\"");
                     }
                     reader.MoveToElement();
                  }
                  
                  // An empty element ends its line at once. A start tag raises the indent by two
                  // and sets endToken so its first child starts a new line.
                  if (reader.IsEmptyElement) {
                     xmlWriter.WriteString("/>");
                     xmlWriter.WriteEndElement();
                     xmlWriter.WriteProcessingInstruction("lb", "");

                     newLine = true;
                     xmlWriter.WriteStartElement("token");
                     xmlWriter.WriteAttributeString("role", "xml-delimiter");
                  } 
                  else {
                     xmlWriter.WriteString(">");
                     indent += 2;
                     endToken = true;
                  }
                  break;

               case XmlNodeType.Text:
                  endToken = false;
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-text");
                  // WriteXmlText reports whether the text ended on a blank line. That tells the
                  // closing tag whether it needs indentation.
                  newLine = this.WriteXmlText(xmlWriter, reader.Value, indent);
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-delimiter");
                  break;

               case XmlNodeType.Whitespace:
               case XmlNodeType.SignificantWhitespace:
                  // Whitespace from the source is written unindented into the open delimiter
                  // token.
                  this.WriteXmlText(xmlWriter, reader.Value, 0);
                  break;

               case XmlNodeType.CDATA: 
                  if (endToken) {
                     xmlWriter.WriteEndElement();
                     xmlWriter.WriteProcessingInstruction("lb", "");
                     xmlWriter.WriteStartElement("token");
                     xmlWriter.WriteAttributeString("role", "xml-delimiter");
                     endToken = false;
                  }
                  if (indent > 0) {
                     xmlWriter.WriteWhitespace(new string(' ', indent));
                  }
                  xmlWriter.WriteString("<![");
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-element");
                  xmlWriter.WriteString(reader.Value);
                  xmlWriter.WriteString("CDATA");
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteString("[");
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-text");

                  this.WriteXmlText(xmlWriter, reader.Value, 0);
                  
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-delimiter");
                  xmlWriter.WriteString("]]>");
                  break;

               case XmlNodeType.EntityReference: 
                  xmlWriter.WriteEntityRef(reader.Name);
                  break;

               // Processing instructions and the XML declaration each take a full line, with their
               // name and value in an xml-pi token.
               case XmlNodeType.ProcessingInstruction: 
               case XmlNodeType.XmlDeclaration: 
                  if (endToken) {
                     xmlWriter.WriteEndElement();
                     xmlWriter.WriteProcessingInstruction("lb", "");
                     xmlWriter.WriteStartElement("token");
                     xmlWriter.WriteAttributeString("role", "xml-delimiter");
                     endToken = false;
                  }
                  if (indent > 0) {
                     xmlWriter.WriteWhitespace(new string(' ', indent));
                  }
                  xmlWriter.WriteString("<?");
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-pi");
                  
                  xmlWriter.WriteString(reader.Name);
                  xmlWriter.WriteString(" ");
                  xmlWriter.WriteString(reader.Value);
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-delimiter");
                  
                  xmlWriter.WriteString("?>");
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteProcessingInstruction("lb", "");

                  newLine = true;
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-delimiter");
                  break;

               // Comments take a full line in their own xml-comment token, at the current indent.
               case XmlNodeType.Comment: 
                  if (endToken) {
                     xmlWriter.WriteEndElement();
                     xmlWriter.WriteProcessingInstruction("lb", "");
                     xmlWriter.WriteStartElement("token");
                     xmlWriter.WriteAttributeString("role", "xml-delimiter");
                     endToken = false;
                  }
                  if (indent > 0) {
                     xmlWriter.WriteWhitespace(new string(' ', indent));
                  }
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-comment");
                  
                  xmlWriter.WriteString("<!-- ");
                  xmlWriter.WriteString(reader.Value);
                  xmlWriter.WriteString(" -->");
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteProcessingInstruction("lb", "");

                  newLine = true;
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-delimiter");
                  break;

               case XmlNodeType.EndElement:
                  endToken = false;
                  // The indent drops before the closing tag is written. Spaces are added only when
                  // the previous output ended a line, so a closing tag that follows inline text
                  // stays on that line.
                  indent -= 2;
                  if (indent > 0) {
                     if (newLine) {
                        xmlWriter.WriteWhitespace(new string(' ', indent));
                     }
                  }
                  xmlWriter.WriteString("</");

                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-element");
                  xmlWriter.WriteString(reader.Name);
                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-delimiter");
                  xmlWriter.WriteString(">");

                  xmlWriter.WriteEndElement();
                  xmlWriter.WriteProcessingInstruction("lb", "");
                  
                  newLine = true;
                  xmlWriter.WriteStartElement("token");
                  xmlWriter.WriteAttributeString("role", "xml-delimiter");
                  break;
            }
         }

         // The first call closes the open token and the second closes the programlisting.
         xmlWriter.WriteEndElement();
         xmlWriter.WriteEndElement();

         XmlDocument markup = new XmlDocument();
         // Whitespace is preserved on reload, so the indentation and line content are not
         // collapsed when the markup becomes a fragment.
         markup.PreserveWhitespace = true;
         markup.LoadXml(writer.ToString());

         return new DocBookFragment(markup.SelectNodes("/*"));
      }

      /// <summary>
      /// Writes text line by line with lb processing instructions between lines, after normalizing
      /// CRLF and CR to LF. When indent is positive, lines are trimmed and every non-empty line
      /// after the first is indented. The return value is true when the last line is blank.
      /// Example: "a\r\nb\n" splits into "a", "b", "" and writes a, lb, b, lb, then returns true.
      /// </summary>
      private bool
      WriteXmlText(
         XmlTextWriter writer, 
         string text,
         int indent)
      {

         // normalize text

         text = text.Replace("\r\n", "\n").Replace("\r", "\n");    

         // break at line breaks and write lines        

         string[] lines = text.Split('\n');
         string line;

         for (int i = 0; i < lines.Length; i++) {                   // write each line
            line = lines[i];
            if (indent > 0) {
               line = line.Trim();
               if (i > 0 && line.Length > 0) 
                  writer.WriteWhitespace(new string(' ', indent));
            }
            writer.WriteString(line);
            if (i < lines.Length - 1) 
               writer.WriteProcessingInstruction("lb", null);
         }

         // A trailing newline leaves an empty last line. Callers then know the next closing tag
         // starts a fresh line and needs indentation.
         return (lines[lines.Length - 1].Trim().Length == 0);
      }

      /// <summary>
      /// Returns the element's own attributes when it has any. Otherwise it returns the attributes
      /// of its named complex type, found by TypeName only, so a base type is not consulted. It
      /// returns null when neither applies, and callers count that as zero rows.
      /// </summary>
      private List<SchemaAttribute> GetAttributes(SchemaElement element)
      {
         ItemCache itemCache = this.mProject.ItemCache;
         ItemCacheMap complexTypeMap = itemCache.GetItemMap("Complex Types", mSource);

         // use local list when present
         if (element.Attributes != null && element.Attributes.Count > 0) {
            return element.Attributes;
         }

         // use declared complex type list when present
         if (element.IsComplexType && element.TypeName != null && complexTypeMap.ContainsKey(element.TypeName)) {
            return (complexTypeMap[element.TypeName].Item as SchemaComplexType).Attributes;
         }
         return null;
      }

      /// <summary>
      /// An inline model wins over the named or base complex type's model. The result is null when
      /// the element has neither, and the status delegate reports that as Missing.
      /// </summary>
      private SchemaCompositor GetContentModel(SchemaElement element)
      {
         // use local list when present
         if (element.ContentModel != null) {
            return element.ContentModel;
         }

         // use declared complex type list when present
         SchemaComplexType type = GetComplexType(element);
         if (type != null) {
            return type.ContentModel;
         }

         // no content model present
         return null;
      }

      /// <summary>
      /// The content type is chosen in the same order as the content model, so the sentence and the
      /// table describe the same model. With neither an inline model nor a complex type, the
      /// element's own value is returned.
      /// </summary>
      private SchemaContentType
      GetContentType(SchemaElement element)
      {
         // use local list when present
         if (element.ContentModel != null) {
            return element.ContentType;
         }

         // use declared complex type list when present
         SchemaComplexType type = GetComplexType(element);
         if (type != null) {
            return type.ContentType;
         }

         // no content type present
         return element.ContentType;
      }

      /// <summary>
      /// Resolves an element's complex type by TypeName, or by BaseType when there is no name. Only
      /// elements flagged complex are looked up, and only in the current source's map. The result
      /// is null when nothing is found.
      /// </summary>
      private SchemaComplexType
      GetComplexType(SchemaElement element)
      {
         // identify declared or derived type
         string typeName;
         if (element.TypeName != null) {
            typeName = element.TypeName;
         }
         else {
            typeName = element.BaseType;
         }

         // when element has a type, retrieve the type
         string name = typeName;
         if (element.IsComplexType) {
            ItemCacheMap complexTypeMap = mProject.ItemCache.GetItemMap("Complex Types", mSource);

            if (complexTypeMap.ContainsKey(name)) {
               return complexTypeMap[name].Item as SchemaComplexType;
            }
         }
         return null;
      }

      /// <summary>
      /// Spaces are dropped to build the key, so "Simple Types" reads "ReferencedBySimpleTypesType"
      /// from the text map.
      /// </summary>
      public string FormatItemType(string itemType)
      {
         return this.mTextMap["ReferencedBy" + itemType.Replace(" ", "") + "Type"];
      }

      /// <summary>
      /// Null or empty namespace names return null without a cache lookup. The Format methods then
      /// fall back to the unprefixed formats.
      /// </summary>
      private SchemaNamespace
      FindNamespace(string ns)
      {
         if (!string.IsNullOrEmpty(ns)) {
            ItemCacheMap namespaceMap = mProject.ItemCache.GetItemMap("Namespaces", mSource);
            if (namespaceMap.ContainsKey(ns)) {
               return namespaceMap[ns].Item as SchemaNamespace;
            }
         }
         return null;
      }

      /// <summary>
      /// Formats an element name with or without a prefix, and with its parent path when it is
      /// local and omitParent is false. A local Name must contain a bracketed path: for a Name of
      /// "title[book/chapter]", the path is "book/chapter", taken between the first '[' and the
      /// first ']'.
      /// </summary>
      public string
      FormatElementName(SchemaElement element, bool omitParent)
      {
			SchemaNamespace myNamespace = FindNamespace(element.Namespace);
				
			if (element.IsLocal && !omitParent) {
				int lPos = element.Name.IndexOf('[');
				int rPos = element.Name.IndexOf(']');
				string path = element.Name.Substring(lPos + 1, rPos - lPos - 1);
				// The prefix is used only when prefixes are enabled, the namespace is known and
				// the prefix is non-empty. Otherwise the NoNamespace format applies.
				if (mSettings.IncludePrefixOnObjects && myNamespace != null && myNamespace.Prefix.Length > 0) {
					return string.Format(this.mTextMap["ElementLocalName"], myNamespace.Prefix, element.LocalName, path);
				}
				else {
					return string.Format(this.mTextMap["ElementLocalNameNoNamespace"], element.LocalName, path);
				}
			}
			else {
				if (mSettings.IncludePrefixOnObjects && myNamespace != null && myNamespace.Prefix.Length > 0) {
					return string.Format(this.mTextMap["ElementGlobalName"], myNamespace.Prefix, element.LocalName);
				}
				else {
					return string.Format(this.mTextMap["ElementGlobalNameNoNamespace"], element.LocalName);
				}
 			}
      }

		/// <summary>
		/// Formats a qualified element name given as a string. With prefixes enabled, the namespace
		/// parsed from the name must be present in the Namespaces map, since its Prefix is read
		/// directly. A name with no namespace is formatted as is.
		/// </summary>
		public string
			FormatElementName(string element)
		{
         if (element == null) return null;

			string ns = SchemaSource.GetNamespace(element);
			if (ns != null) {
				SchemaNamespace myNamespace = FindNamespace(ns);
				string localName = SchemaSource.GetLocalName(element);
				if (mSettings.IncludePrefixOnObjects && myNamespace.Prefix.Length > 0) {
					return string.Format(this.mTextMap["ElementGlobalName"], myNamespace.Prefix, localName);
				}
				else {
					return string.Format(this.mTextMap["ElementGlobalNameNoNamespace"], localName);
				}
			} 
			else {
				return string.Format(this.mTextMap["ElementGlobalNameNoNamespace"], element);
			}
		}

      /// <summary>
      /// Formats attribute names by the same rules as elements, including the bracketed path for
      /// local attributes when omitParent is false.
      /// </summary>
      public string
      FormatAttributeName(SchemaAttribute attribute, bool omitParent)
      {
			SchemaNamespace myNamespace = FindNamespace(attribute.Namespace);
				
			if (attribute.IsLocal && !omitParent) {
				int lPos = attribute.Name.IndexOf('[');
				int rPos = attribute.Name.IndexOf(']');
				string path = attribute.Name.Substring(lPos + 1, rPos - lPos - 1);
				if (mSettings.IncludePrefixOnObjects && myNamespace != null && myNamespace.Prefix.Length > 0) {
					return string.Format(this.mTextMap["AttributeLocalName"], myNamespace.Prefix, attribute.LocalName, path);
				}
				else {
					return string.Format(this.mTextMap["AttributeLocalNameNoNamespace"], attribute.LocalName, path);
				}
			}
			else {
				if (mSettings.IncludePrefixOnObjects && myNamespace != null && myNamespace.Prefix.Length > 0) {
					return string.Format(this.mTextMap["AttributeGlobalName"], myNamespace.Prefix, attribute.LocalName);
				}
				else {
					return string.Format(this.mTextMap["AttributeGlobalNameNoNamespace"], attribute.LocalName);
				}
 			}
      }

      /// <summary>
      /// Formats a complex type name from its object, adding the prefix only when the namespace is
      /// known and its prefix is non-empty.
      /// </summary>
      public string
      FormatComplexTypeName(SchemaComplexType complexType)
      {
			SchemaNamespace myNamespace = FindNamespace(complexType.Namespace);
				
			if (mSettings.IncludePrefixOnObjects && myNamespace != null && myNamespace.Prefix.Length > 0) {
				return string.Format(this.mTextMap["ComplexTypeName"], myNamespace.Prefix, complexType.LocalName);
			}
			else {
				return string.Format(this.mTextMap["ComplexTypeNameNoNamespace"], complexType.LocalName);
			}
      }

		/// <summary>
		/// Formats a complex type name given as a string and returns null for null. This is what
		/// lets callers pass BaseType through without checking it first.
		/// </summary>
		public string
			FormatComplexTypeName(string complexType)
		{
         if (complexType == null) return null;

			string ns = SchemaSource.GetNamespace(complexType);
			if (ns != null) {
				SchemaNamespace myNamespace = FindNamespace(ns);
				string localName = SchemaSource.GetLocalName(complexType);
				if (mSettings.IncludePrefixOnObjects && myNamespace.Prefix.Length > 0) {
					return string.Format(this.mTextMap["ComplexTypeName"], myNamespace.Prefix, localName);
				}
				else {
					return string.Format(this.mTextMap["ComplexTypeNameNoNamespace"], localName);
				}
			} 
			else {
				return string.Format(this.mTextMap["ComplexTypeNameNoNamespace"], complexType);
			}
		}

      public string
      FormatSimpleTypeName(SchemaSimpleType simpleType)
      {
			SchemaNamespace myNamespace = FindNamespace(simpleType.Namespace);
			// A type with an empty local name is shown as "anonymous", since inline simple types
			// have no name.
			string localName = (simpleType.LocalName.Length == 0) ? "anonymous" : simpleType.LocalName;

			if (mSettings.IncludePrefixOnObjects && myNamespace != null && myNamespace.Prefix.Length > 0) {
				return string.Format(this.mTextMap["SimpleTypeName"], myNamespace.Prefix, localName);
			}
			else {
				return string.Format(this.mTextMap["SimpleTypeNameNoNamespace"], localName);
			}
      }

		/// <summary>
		/// Formats a simple type name given as a string and returns null for null. With prefixes
		/// enabled, the parsed namespace must be known, as in the element overload.
		/// </summary>
		public string
			FormatSimpleTypeName(string simpleType)
		{
         if (simpleType == null) return null;
			string ns = SchemaSource.GetNamespace(simpleType);
			if (ns != null) {
				SchemaNamespace myNamespace = FindNamespace(ns);
				string localName = SchemaSource.GetLocalName(simpleType);
				if (mSettings.IncludePrefixOnObjects && myNamespace.Prefix.Length > 0) {
					return string.Format(this.mTextMap["SimpleTypeName"], myNamespace.Prefix, localName);
				}
				else {
					return string.Format(this.mTextMap["SimpleTypeNameNoNamespace"], localName);
				}
			} 
			else {
				return string.Format(this.mTextMap["SimpleTypeNameNoNamespace"], simpleType);
			}
		}

		/// <summary>
		/// Maps each derivation kind to its language suffix. No derivation returns an empty string,
		/// so appending the suffix changes nothing, and an unknown value throws.
		/// </summary>
		public string FormatDerivedBySuffix(SchemaDerivationType derivedBy)
		{
			switch (derivedBy) {
				case SchemaDerivationType.Extension : return this.mTextMap["DerivedBySuffixExtension"];
				case SchemaDerivationType.List : return this.mTextMap["DerivedBySuffixList"];
				case SchemaDerivationType.Restriction : return this.mTextMap["DerivedBySuffixRestriction"];
				case SchemaDerivationType.Substitution : return this.mTextMap["DerivedBySuffixSubstitution"];
				case SchemaDerivationType.Union : return this.mTextMap["DerivedBySuffixUnion"];
				case SchemaDerivationType.None : return string.Empty;
			}
			throw new InvalidOperationException("Unrecognized derived by type: " + derivedBy.ToString());
		}

      /// <summary>
      /// Reports whether topics of a category are merged, according to the per-category settings.
      /// Categories not listed return false.
      /// </summary>
      public override bool AreTopicsMerged(string itemType)
      {
         switch (itemType) {
            case "Elements": return mSettings.MergeElementTopics;
            case "Attributes": return mSettings.MergeAttributeTopics;
            case "Complex Types": return mSettings.MergeComplexTypeTopics;
            case "Simple Types": return mSettings.MergeSimpleTypeTopics;
         }
         return false;
      }

      /// <summary>
      /// Builds a name qualified by a source, using the "Sources" item map of the given source
      /// keyed by namespace. A name without a namespace is prefixed with the source name and a
      /// hyphen. A namespace found in the map uses that item's Name, a hyphen and the local name.
      /// An unknown namespace returns null.
      /// </summary>
      public string Requalify(SchemaSource source, string name)
      {
                  
         // look up source in dictionary
                  
         ItemCacheMap namespaceMap = mProject.ItemCache.GetItemMap("Sources", source);
                  
         // retrieve the namespace from the name
                  
         string ns = SchemaSource.GetNamespace(name);
         if (ns == null) {
            return source.Name + "-" + name;
         }
                  
         // get the user-defined name for the namespace
                  
         if (namespaceMap.ContainsKey(ns)) {
            string localName = SchemaSource.GetLocalName(name);
            return namespaceMap[ns].Item.Name + "-" + localName;
         }
         return null;
      }

      /// <summary>
      /// Treats equal strings as the same namespace, and also null and empty as the same. So null
      /// and "" compare equal, while "" and a real namespace do not.
      /// </summary>
      public bool CompareNamespaces(string ns1, string ns2)
      {
         if (ns1 == ns2) {
            return true;
         }
         if (string.IsNullOrEmpty(ns1) && string.IsNullOrEmpty(ns2)) {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Finds the source that documents a simple type. A null namespace is treated as empty. A
      /// namespace equal to the current source's global namespace resolves to mSource, and any
      /// other namespace is looked up in the "Sources" map. Null means no source was found, and
      /// callers use that to hide rows or skip links.
      /// </summary>
      public Source GetSource(SchemaSimpleType type)
      {
         string ns = (type.Namespace == null) ? string.Empty : type.Namespace;
         ItemCacheMap sourceMap = mProject.ItemCache.GetItemMap("Sources", mSource);
  
         // for types having the default namespace of the current source

         if (mSource != null && this.CompareNamespaces(ns, mSource.GlobalNamespace)) {
            return mSource;
         }
         
         // for types defined in other sources

         if (ns!=null && sourceMap.ContainsKey(ns)) {
            return sourceMap[ns].Item as Source;
         }
         return null;
      }

      /// <summary>
      /// Same resolution order as the simple type overload: the current source first, then the
      /// "Sources" map, then null.
      /// </summary>
      public Source GetSource(SchemaComplexType type)
      {
         string ns = (type.Namespace == null) ? string.Empty : type.Namespace;
         ItemCacheMap sourceMap = mProject.ItemCache.GetItemMap("Sources", mSource);
  
         // for types having the default namespace of the current source

         if (mSource != null && this.CompareNamespaces(ns, mSource.GlobalNamespace)) {
            return mSource;
         }
         
         // for types defined in other sources

         if (ns!=null && sourceMap.ContainsKey(ns)) {
            return sourceMap[ns].Item as Source;
         }
         return null;
      }

      /// <summary>
      /// Attributes resolve the same way. The attribute writer writes plain text instead of a link
      /// when this returns null.
      /// </summary>
      public Source GetSource(SchemaAttribute attr)
      {
         string ns = (attr.Namespace == null) ? string.Empty : attr.Namespace;
         ItemCacheMap sourceMap = mProject.ItemCache.GetItemMap("Sources", mSource);
  
         // for attributes having the default namespace of the current source

         if (mSource != null && this.CompareNamespaces(ns, mSource.GlobalNamespace)) {
            return mSource;
         }
         
         // for attributes defined in other sources

         if (ns!=null && sourceMap.ContainsKey(ns)) {
            return sourceMap[ns].Item as Source;
         }
         return null;
      }

      /// <summary>
      /// Elements resolve the same way. Referenced-by rows whose element has no source are marked
      /// Missing.
      /// </summary>
      public Source
      GetSource(SchemaElement element)
      {
         string ns = (element.Namespace == null) ? string.Empty : element.Namespace;
         ItemCacheMap sourceMap = mProject.ItemCache.GetItemMap("Sources", mSource);
  
         // for elements having the default namespace of the current source

         if (mSource != null && this.CompareNamespaces(ns, mSource.GlobalNamespace)) {
				return mSource;
         }
         
         // for elements defined in other sources

         if (ns!=null && sourceMap.ContainsKey(ns)) {
				return sourceMap[ns].Item as Source;
         }
		   return null;
      }

      /// <summary>
      /// Each restriction string is a kind followed optionally by "|" and a value. For
      /// "MaxLength|10", the key "RestrictionMaxLength" is formatted with {0}=10. Without a "|" the
      /// value is empty, and any parts after the second are ignored.
      /// </summary>
      private void
      WriteRestrictions(XmlWriter writer, List<string> restrictions)
      {
         writer.WriteStartElement("itemizedlist");
         foreach (string restriction in restrictions) {
            writer.WriteStartElement("listitem");
            string[] values = restriction.Split('|');
            string value = (values.Length > 1) ? values[1] : string.Empty;
            writer.WriteElementString("para", string.Format(mTextMap["Restriction" + values[0]], value));  
            writer.WriteEndElement();
         }
         writer.WriteEndElement();
      }

      private void WriteDefinition(XmlWriter writer, string definition)
      {
         // The exact runtime type is compared, so only a source that is exactly an XsdSource gets
         // formatting. Every other source, including one of a derived type, gets the definition
         // text as written.
         if (this.mSource.GetType() != typeof(XsdSource)) {
            this.WriteProgramListing(writer, definition);
            return;
         }

         // Styled output produces colour-tokenized markup through FormatXmlWithStyles. Otherwise
         // the definition is pretty-printed and written as a plain program listing.
         if (this.mSettings.ApplyDefinitionStyles) {
            DocBookFragment fragment = this.FormatXmlWithStyles(definition);
            fragment.WriteContentTo(writer);
         }
         else {
            this.WriteProgramListing(writer, this.FormatXml(definition));
         }
      }

   }
}
