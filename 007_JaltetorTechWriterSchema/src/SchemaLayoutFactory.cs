/*
 * Builds the fixed catalogues of sections that a documentation topic for an XML schema, an
 * element, an attribute, a complex type or a simple type can show, plus the catalogues for the
 * summary topics that list each of those kinds, and the default setting lists handed to newly
 * created topics. Every static field is filled once, during type initialization, by its private
 * Initialize method, and the public getters return those stored objects rather than building new
 * ones. The property builders number their entries with a running counter, so DefaultOrder follows
 * the order in which entries are added. Their flags drop detail sections when the same layout is
 * reused as the nested columns of a listing topic or of an attribute table inside an element or
 * complex type. The default settings lists name a subset of those same property types, and their
 * nested settings carry integer values that add up to 100 in every group.
 */
using System;
using System.Collections.Generic;

using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Dtd;

namespace Jaltetor.TechWriter.Schema
{
    public class SchemaLayoutFactory
    {
        #region Properties

        // Schema properties
        private static OrderedDictionary<string, LayoutProperty> mSchemaLayoutProperties =
            InitializeSchemaProperties(false);

        // Element properties
        private static OrderedDictionary<string, LayoutProperty> mElementLayoutProperties =
            InitializeElementProperties(false);

        // Attribute properties
        private static OrderedDictionary<string, LayoutProperty> mAttributeLayoutProperties =
            InitializeAttributeProperties(false, false);

        // Complex type properties
        private static OrderedDictionary<string, LayoutProperty> mComplexTypeLayoutProperties =
            InitializeComplexTypeProperties(false);

        // Simple type properties
        private static OrderedDictionary<string, LayoutProperty> mSimpleTypeLayoutProperties =
            InitializeSimpleTypeProperties(false);

        // Element topic properties
        private static OrderedDictionary<string, LayoutProperty> mElementSummaryLayoutProperties =
            InitializeElementSummaryProperties();

        // Attribute topic properties
        private static OrderedDictionary<string, LayoutProperty> mAttributeSummaryLayoutProperties =
            InitializeAttributeSummaryProperties();

        // Complex type topic properties
        private static OrderedDictionary<string, LayoutProperty> mComplexTypeSummaryLayoutProperties =
            InitializeComplexTypeSummaryProperties();

        // Simple type topic properties
        private static OrderedDictionary<string, LayoutProperty> mSimpleTypeSummaryLayoutProperties =
            InitializeSimpleTypeSummaryProperties();

        // Schema content controls settings
        private static List<LayoutSetting> mDefaultSchemaSettings =
            InitializeDefaultSchemaSettings();

        // Element content controls settings
        private static List<LayoutSetting> mDefaultElementSettings =
            InitializeDefaultElementSettings();

        // Attribute content controls settings
        private static List<LayoutSetting> mDefaultAttributeSettings =
            InitializeDefaultAttributeSettings();

        // Complex type content controls settings
        private static List<LayoutSetting> mDefaultComplexTypeSettings =
            InitializeDefaultComplexTypeSettings();

        // Simple type content controls settings
        private static List<LayoutSetting> mDefaultSimpleTypeSettings =
            InitializeDefaultSimpleTypeSettings();

        // Element topic content controls settings
        private static List<LayoutSetting> mDefaultElementSummarySettings =
            InitializeDefaultElementSummarySettings();

        // Attribute topic content controls settings
        private static List<LayoutSetting> mDefaultAttributeSummarySettings =
            InitializeDefaultAttributeSummarySettings();

        // Complex type topic content controls settings
        private static List<LayoutSetting> mDefaultComplexTypeSummarySettings =
            InitializeDefaultComplexTypeSummarySettings();

        // Simple type topic content controls settings
        private static List<LayoutSetting> mDefaultSimpleTypeSummarySettings =
            InitializeDefaultSimpleTypeSummarySettings();

        // Get schema layout properties (for all schema topics)
        public static OrderedDictionary<string, LayoutProperty> GetSchemaLayoutProperties()
        {
            // Returns the catalogue built during type initialization; nothing is rebuilt per call,
            // so every caller receives the same stored catalogue.
            return (mSchemaLayoutProperties);
        }

        // Get element layout properties
        public static OrderedDictionary<string, LayoutProperty> GetElementLayoutProperties()
        {
            // Same stored-object behaviour as the schema getter; the returned element catalogue
            // holds 13 top-level entries.
            return (mElementLayoutProperties);
        }

        // Get attribute layout properties
        public static OrderedDictionary<string, LayoutProperty> GetAttributeLayoutProperties()
        {
            // Returns the stand-alone attribute catalogue (plain Name, no Required), not the
            // reference form nested inside element and complex type layouts.
            return (mAttributeLayoutProperties);
        }

        // Get complex type layout properties
        public static OrderedDictionary<string, LayoutProperty> GetComplexTypeLayoutProperties()
        {
            return (mComplexTypeLayoutProperties);
        }

        // Get simple type layout properties
        public static OrderedDictionary<string, LayoutProperty> GetSimpleTypeLayoutProperties()
        {
            return (mSimpleTypeLayoutProperties);
        }

        // Get element summary topic layout properties
        public static OrderedDictionary<string, LayoutProperty> GetElementSummaryLayoutProperties()
        {
            // The summary getters return three-entry catalogues whose middle entry carries the
            // nested listing columns.
            return (mElementSummaryLayoutProperties);
        }

        // Get attribute summary topic layout properties
        public static OrderedDictionary<string, LayoutProperty> GetAttributeSummaryLayoutProperties()
        {
            return (mAttributeSummaryLayoutProperties);
        }

        // Get complex type summary topic layout properties
        public static OrderedDictionary<string, LayoutProperty> GetComplexTypeSummaryLayoutProperties()
        {
            return (mComplexTypeSummaryLayoutProperties);
        }

        // Get simple type summary topic layout properties
        public static OrderedDictionary<string, LayoutProperty> GetSimpleTypeSummaryLayoutProperties()
        {
            return (mSimpleTypeSummaryLayoutProperties);
        }

        // Get settings for any new schema
        public static List<LayoutSetting> GetDefaultSchemaSettings()
        {
            // List<T> is a reference type, so every caller gets this same list instance; adding,
            // removing or editing entries through it changes the defaults that all later callers
            // receive for a new schema.
            return (mDefaultSchemaSettings);
        }

        // Get settings for any new element
        public static List<LayoutSetting> GetDefaultElementSettings()
        {
            // Shares one list instance across callers in the same way as the schema defaults
            // getter.
            return (mDefaultElementSettings);
        }

        // Get settings for any new attribute
        public static List<LayoutSetting> GetDefaultAttributeSettings()
        {
            return (mDefaultAttributeSettings);
        }

        // Get settings for any new complex type
        public static List<LayoutSetting> GetDefaultComplexTypeSettings()
        {
            return (mDefaultComplexTypeSettings);
        }

        // Get settings for any new simple type
        public static List<LayoutSetting> GetDefaultSimpleTypeSettings()
        {
            return (mDefaultSimpleTypeSettings);
        }

        // Get settings for any new element summary topic
        public static List<LayoutSetting> GetDefaultElementSummarySettings()
        {
            // The four summary defaults getters each return a two-entry list: Description plus the
            // listing entry with its two nested settings.
            return (mDefaultElementSummarySettings);
        }

        // Get settings for any new attribute summary topic
        public static List<LayoutSetting> GetDefaultAttributeSummarySettings()
        {
            return (mDefaultAttributeSummarySettings);
        }

        // Get settings for any new complex type summary topic
        public static List<LayoutSetting> GetDefaultComplexTypeSummarySettings()
        {
            return (mDefaultComplexTypeSummarySettings);
        }

        // Get settings for any new simple type summary topic
        public static List<LayoutSetting> GetDefaultSimpleTypeSummarySettings()
        {
            return (mDefaultSimpleTypeSummarySettings);
        }

        #endregion

        #region Private Methods

        // Get schema layout properties (for any schema topic)
        private static OrderedDictionary<string, LayoutProperty> InitializeSchemaProperties(bool forListing)
        {
            // Each call creates a new dictionary and new property objects, so different flag
            // values never share entries.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            SchemaLayoutProperty property;
            // The counter starts at 1 and is incremented after each assignment, so DefaultOrder is
            // 1-based and equals the insertion position. With forListing false: Name 1,
            // Description 2, Remarks 3, See Also Links 4, Namespace 5, Prefix 6, User Defined 7.
            // With forListing true: Name 1, Description 2, Namespace 3, Prefix 4, User Defined 5.
            int order = 1;

            // Name
            property = new SchemaLayoutProperty();
            // A new SchemaLayoutProperty is created before every entry; setting fields on the
            // previous object instead would change the entry that the dictionary already holds,
            // because the same object reference was added.
            property.SchemaPropertyType = SchemaLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "SchemaNameHeading";
            // The key is the property's own Id, which the catalogue uses in place of the caption
            // or the enum value; every entry in one dictionary has a different SchemaPropertyType.
            properties.Add(property.Id, property);

            // Description
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            // In this builder CanEdit is set only on Description, Remarks and User Defined; Name,
            // See Also Links, Namespace and Prefix leave it unset.
            property.CanEdit = true;
            property.HeadingTextId = "SchemaDescriptionHeading";
            properties.Add(property.Id, property);

            // With forListing true, Remarks and See Also Links are skipped, and because the
            // counter only advances when an entry is added, Namespace gets the next number and no
            // gap is left.
            if (!forListing)
            {
                // Remarks
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.CanEdit = true;
                property.HeadingTextId = "SchemaRemarksHeading";
                properties.Add(property.Id, property);

                // See Also Links
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.SeeAlso;
                property.Caption = "See Also Links";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "SchemaSeeAlsoHeading";
                properties.Add(property.Id, property);
            }

            // Namespace
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Namespace;
            property.Caption = "Namespace";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "SchemaNamespaceHeading";
            properties.Add(property.Id, property);

            // Prefix
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Prefix;
            // The enum value is Prefix while the caption reads Namespace Prefix; the caption is
            // shown text and can differ from the type name.
            property.Caption = "Namespace Prefix";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "SchemaPrefixHeading";
            properties.Add(property.Id, property);

            // User Defined
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            // User Defined is the only entry with Display set to UserDefined and the only one with
            // no HeadingTextId. It is added last in every builder in this class, so it always
            // receives the highest DefaultOrder of its catalogue.
            property.Display = LayoutPropertyDisplay.UserDefined;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return (properties);
        }

        // Get element layout properties (for any element topic)
        private static OrderedDictionary<string, LayoutProperty> InitializeElementProperties(bool forListing)
        {
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            SchemaLayoutProperty property;
            // With forListing false the numbering is Name 1, Description 2, Derived By 3,
            // Attributes 4, Content Model 5, Restrictions 6, Default Value 7, Enumeration 8,
            // Referenced By 9, Remarks 10, Example 11, Definition 12, User Defined 13. With
            // forListing true it is Name 1, Description 2, Derived By 3, Default Value 4, User
            // Defined 5.
            int order = 1;

            // Name
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ElementNameHeading";
            properties.Add(property.Id, property);

            // Description
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            property.HeadingTextId = "ElementDescriptionHeading";
            properties.Add(property.Id, property);

            // Derived By
            property = new SchemaLayoutProperty();
            // Derived By is stored under the Type property type; the default settings refer to it
            // as Type, and that is the value they need to use to match it.
            property.SchemaPropertyType = SchemaLayoutPropertyType.Type;
            property.Caption = "Derived By";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ElementDefinedByHeading";
            properties.Add(property.Id, property);

            // First of two forListing blocks; Default Value sits between them, so it is entry 7 in
            // the full layout but entry 4 in the listing form.
            if (!forListing)
            {
                // Attributes
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Attributes;
                property.Caption = "Attributes";
                // In this class DisplayAlways is used on exactly the entries that carry nested
                // sub-entries, either through AddProperty or through a nested Properties
                // catalogue.
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "AttributesHeading";
                // The nested attribute table is built with forListing true and forReference true:
                // NameReference 1, Description 2, Type 3, Default 4, Required 5, User Defined 6,
                // with no restrictions, enumerations or referenced-by detail. These property types
                // are the ones the Attributes settings in InitializeDefaultElementSettings name.
                property.Properties = InitializeAttributeProperties(true, true);
                properties.Add(property.Id, property);

                // Content Model
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.ContentModel;
                property.Caption = "Content Model";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ContentModelHeading";

                // Content Model keeps its columns as sub-entries added through AddProperty, given
                // as property type, caption and heading id, in the sequence Component, Type,
                // Occurs, Nillable, Default, Description, User Defined.
                property.AddProperty(SchemaLayoutPropertyType.Component, "Component", "ContentModelComponentHeading");
                property.AddProperty(SchemaLayoutPropertyType.Type, "Type", "ContentModelTypeHeading");
                property.AddProperty(SchemaLayoutPropertyType.Occurrences, "Occurs", "ContentModelOccursHeading");
                property.AddProperty(SchemaLayoutPropertyType.Nillable, "Nillable", "ContentModelNillableHeading");
                property.AddProperty(SchemaLayoutPropertyType.Default, "Default", "ContentModelDefaultHeading");
                // Only Description, Remarks and User Defined sub-entries pass true as the fourth
                // argument in this class, the same kinds that get CanEdit at top level.
                property.AddProperty(SchemaLayoutPropertyType.Description, "Description", "ContentModelDescriptionHeading", true);
                // The User Defined sub-entry passes a null heading id, matching the top-level User
                // Defined entries, which never set one.
                property.AddProperty(SchemaLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Restrictions
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Restrictions;
                property.Caption = "Restrictions";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ElementRestrictionsHeading";
                properties.Add(property.Id, property);
            }

            // Default Value
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.DefaultValue;
            property.Caption = "Default Value";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ElementDefaultHeading";
            properties.Add(property.Id, property);

            // Second forListing block: Enumeration 8, Referenced By 9, Remarks 10, Example 11 and
            // Definition 12 in the full layout. Example appears only in the element layout, in no
            // other builder.
            if (!forListing)
            {
                // Enumerations
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Enumerations;
                property.Caption = "Enumeration";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ElementEnumerationHeading";

                // The enumeration value column uses the Name property type under the caption
                // Value; settings that target this column must use Name.
                property.AddProperty(SchemaLayoutPropertyType.Name, "Value", "ElementEnumerationValueHeading");
                property.AddProperty(SchemaLayoutPropertyType.Description, "Description", "ElementEnumerationDescriptionHeading", true);
                property.AddProperty(SchemaLayoutPropertyType.Remarks, "Remarks", "ElementEnumerationRemarksHeading", true);
                property.AddProperty(SchemaLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Referenced By
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.ReferencedBy;
                property.Caption = "Referenced By";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ElementReferencedByHeading";

                // Referenced By has two sub-entries, Name and Type, and the default settings give
                // each of them 50.
                property.AddProperty(SchemaLayoutPropertyType.Name, "Name", "ElementReferencedByNameHeading");
                property.AddProperty(SchemaLayoutPropertyType.Type, "Type", "ElementReferencedByTypeHeading");
                properties.Add(property.Id, property);

                // Remarks
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.CanEdit = true;
                property.HeadingTextId = "ElementRemarksHeading";
                properties.Add(property.Id, property);

                // Example
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Example;
                property.Caption = "Example";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.CanEdit = true;
                property.HeadingTextId = "ElementExampleHeading";
                properties.Add(property.Id, property);

                // Definition
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Definition;
                property.Caption = "Definition";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ElementDefinitionHeading";
                properties.Add(property.Id, property);
            }

            // User Defined
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            // Element User Defined is entry 13 in the full layout and entry 5 in the listing form.
            property.Display = LayoutPropertyDisplay.UserDefined;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return (properties);

        }

        // Get attribute layout properties (for any attribute topic)
        private static OrderedDictionary<string, LayoutProperty> InitializeAttributeProperties(
            bool forListing, bool forReference)
        {
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            SchemaLayoutProperty property;
            // Numbering by flags: (false, false) gives Name 1, Description 2, Type 3, Default 4,
            // Restrictions 5, Enumeration 6, Referenced By 7, Remarks 8, Definition 9, User
            // Defined 10. (true, true) gives NameReference 1, Description 2, Type 3, Default 4,
            // Required 5, User Defined 6. (true, false) gives Name 1, Description 2, Type 3,
            // Default 4, User Defined 5.
            int order = 1;

            // Name
            if (forReference)
            {
                // forReference picks NameReference instead of Name for the first entry while
                // keeping the same caption and heading id. The element and complex type attribute
                // tables pass true; the stand-alone and summary calls pass false.
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.NameReference;
                property.Caption = "Name";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "AttributeNameHeading";
                properties.Add(property.Id, property);
            }
            else
            {
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Name;
                property.Caption = "Name";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "AttributeNameHeading";
                properties.Add(property.Id, property);
            }

            // Description
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            property.HeadingTextId = "AttributeDescriptionHeading";
            properties.Add(property.Id, property);

            // Type
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Type;
            property.Caption = "Type";

            property.Display = LayoutPropertyDisplay.InheritedFromReader;


            property.DefaultOrder = order++;
            property.HeadingTextId = "AttributeTypeHeading";
            properties.Add(property.Id, property);

            // Default
            property = new SchemaLayoutProperty();
            // This entry uses DefaultValue with the caption Default; it is a different property
            // type from the Default sub-entry of Content Model.
            property.SchemaPropertyType = SchemaLayoutPropertyType.DefaultValue;
            property.Caption = "Default";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "AttributeDefaultHeading";
            properties.Add(property.Id, property);

            // Required (for attribute instance in an element only)
            if (forReference)
            {
                // Required exists only in the reference form; in the (true, true) case it takes
                // number 5 and pushes User Defined to 6.
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Required;
                property.Caption = "Required";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "AttributeRequiredHeading";
                properties.Add(property.Id, property);
            }

            // Everything else ignored if this is a listing topic
            if (!forListing)
            {
                // Restrictions
                property = new SchemaLayoutProperty();
                // The stand-alone topic (forListing false) numbers Restrictions 5, Enumeration 6,
                // Referenced By 7, Remarks 8 and Definition 9, because no Required entry precedes
                // them.
                property.SchemaPropertyType = SchemaLayoutPropertyType.Restrictions;
                property.Caption = "Restrictions";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "AttributeRestrictionsHeading";
                properties.Add(property.Id, property);

                // Enumerations
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Enumerations;
                property.Caption = "Enumeration";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "AttributeEnumerationHeading";

                // Unlike the element and simple type enumerations, the attribute enumeration has
                // no Remarks sub-entry: only Value, Description and User Defined.
                property.AddProperty(SchemaLayoutPropertyType.Name, "Value", "AttributeEnumerationValueHeading");
                property.AddProperty(SchemaLayoutPropertyType.Description, "Description", "AttributeEnumerationDescriptionHeading", true);
                property.AddProperty(SchemaLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Referenced By
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.ReferencedBy;
                property.Caption = "Referenced By";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "AttributeReferencedByHeading";

                // Referenced By sub-entries match the element form, Name then Type.
                property.AddProperty(SchemaLayoutPropertyType.Name, "Name", "AttributeReferencedByNameHeading");
                property.AddProperty(SchemaLayoutPropertyType.Type, "Type", "AttributeReferencedByTypeHeading");
                properties.Add(property.Id, property);

                // Remarks
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.CanEdit = true;
                property.HeadingTextId = "AttributeRemarksHeading";
                properties.Add(property.Id, property);

                // Definition
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Definition;
                property.Caption = "Definition";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "AttributeDefinitionHeading";
                properties.Add(property.Id, property);
            }

            // User Defined
            property = new SchemaLayoutProperty();
            // Attribute User Defined gets 10, 6 or 5 depending on the flag combination, as traced
            // at the top of this method.
            property.SchemaPropertyType = SchemaLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.UserDefined;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return (properties);

        }

        // Get complex type layout properties (for any complex type topic)
        private static OrderedDictionary<string, LayoutProperty> InitializeComplexTypeProperties(bool forListing)
        {
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            SchemaLayoutProperty property;
            // Full layout: Name 1, Description 2, Derived By 3, Referenced By 4, Attributes 5,
            // Content Model 6, Remarks 7, Definition 8, User Defined 9. Listing form: Name 1,
            // Description 2, Derived By 3, User Defined 4.
            int order = 1;

            // Name
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ComplexTypeNameHeading";
            properties.Add(property.Id, property);

            // Description
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            property.HeadingTextId = "ComplexTypeDescriptionHeading";
            properties.Add(property.Id, property);

            // Derived By
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Type;
            property.Caption = "Derived By";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ComplexTypeDerivedByHeading";
            properties.Add(property.Id, property);

            if (!forListing)
            {
                // Referenced By
                property = new SchemaLayoutProperty();
                // Here Referenced By comes before Attributes and Content Model, while the element
                // layout places it after Enumeration, so the two kinds order their sections
                // differently.
                property.SchemaPropertyType = SchemaLayoutPropertyType.ReferencedBy;
                property.Caption = "Referenced By";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ComplexTypeReferencedByHeading";

                property.AddProperty(SchemaLayoutPropertyType.Name, "Name", "ComplexTypeReferencedByNameHeading");
                property.AddProperty(SchemaLayoutPropertyType.Type, "Type", "ComplexTypeReferencedByTypeHeading");
                properties.Add(property.Id, property);

                // Attributes
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Attributes;
                property.Caption = "Attributes";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "AttributesHeading";
                // A second, independent call builds this nested attribute table, so it shares no
                // objects with the element layout's table even though its contents are equal.
                property.Properties = InitializeAttributeProperties(true, true);
                properties.Add(property.Id, property);

                // Content Model
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.ContentModel;
                property.Caption = "Content Model";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ContentModelHeading";

                // The same seven Content Model sub-entries as the element layout, added in the
                // same sequence and with the same heading ids.
                property.AddProperty(SchemaLayoutPropertyType.Component, "Component", "ContentModelComponentHeading");
                property.AddProperty(SchemaLayoutPropertyType.Type, "Type", "ContentModelTypeHeading");
                property.AddProperty(SchemaLayoutPropertyType.Occurrences, "Occurs", "ContentModelOccursHeading");
                property.AddProperty(SchemaLayoutPropertyType.Nillable, "Nillable", "ContentModelNillableHeading");
                property.AddProperty(SchemaLayoutPropertyType.Default, "Default", "ContentModelDefaultHeading");
                property.AddProperty(SchemaLayoutPropertyType.Description, "Description", "ContentModelDescriptionHeading", true);
                property.AddProperty(SchemaLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Remarks
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.CanEdit = true;
                property.HeadingTextId = "ComplexTypeRemarksHeading";
                properties.Add(property.Id, property);

                // Definition
                property = new SchemaLayoutProperty();
                // The complex type layout has no Restrictions, Enumeration or Example entries, and
                // its default settings also name no Restrictions or Enumerations.
                property.SchemaPropertyType = SchemaLayoutPropertyType.Definition;
                property.Caption = "Definition";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ComplexTypeDefinitionHeading";
                properties.Add(property.Id, property);
            }

            // User Defined
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.UserDefined;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return (properties);

        }

        // Get simple type layout properties (for any simple type topic)
        private static OrderedDictionary<string, LayoutProperty> InitializeSimpleTypeProperties(bool forListing)
        {
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            SchemaLayoutProperty property;
            // Full layout: Name 1, Description 2, Derived By 3, Restrictions 4, Enumeration 5,
            // Referenced By 6, Remarks 7, Definition 8, User Defined 9. Listing form: Name 1,
            // Description 2, Derived By 3, User Defined 4.
            int order = 1;

            // Name
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "SimpleTypeNameHeading";
            properties.Add(property.Id, property);

            // Description
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            property.HeadingTextId = "SimpleTypeDescriptionHeading";
            properties.Add(property.Id, property);

            // Derived By
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Type;
            property.Caption = "Derived By";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.HeadingTextId = "SimpleTypeDerivedByHeading";
            properties.Add(property.Id, property);

            // Everything else ignored if this is a listig topic
            if (!forListing)
            {
                // Restrictions
                property = new SchemaLayoutProperty();
                // Simple types get Restrictions and Enumeration but no Attributes or Content Model
                // entries, which matches the simple type default settings.
                property.SchemaPropertyType = SchemaLayoutPropertyType.Restrictions;
                property.Caption = "Restrictions";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "SimpleTypeRestrictionsHeading";
                properties.Add(property.Id, property);

                // Enumerations
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Enumerations;
                property.Caption = "Enumeration";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "SimpleTypeEnumerationHeading";

                // Same four enumeration sub-entries as the element layout: Value, Description,
                // Remarks and User Defined.
                property.AddProperty(SchemaLayoutPropertyType.Name, "Value", "SimpleTypeEnumerationValueHeading");
                property.AddProperty(SchemaLayoutPropertyType.Description, "Description", "SimpleTypeEnumerationDescriptionHeading", true);
                property.AddProperty(SchemaLayoutPropertyType.Remarks, "Remarks", "SimpleTypeEnumerationRemarksHeading", true);
                property.AddProperty(SchemaLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Referenced By
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.ReferencedBy;
                property.Caption = "Referenced By";
                property.Display = LayoutPropertyDisplay.DisplayAlways;
                property.DefaultOrder = order++;
                property.HeadingTextId = "SimpleTypeReferencedByHeading";

                // Referenced By sub-entries are Name then Type, matching the 50 and 50 settings in
                // InitializeDefaultSimpleTypeSettings.
                property.AddProperty(SchemaLayoutPropertyType.Name, "Name", "SimpleTypeReferencedByNameHeading");
                property.AddProperty(SchemaLayoutPropertyType.Type, "Type", "SimpleTypeReferencedByTypeHeading");
                properties.Add(property.Id, property);

                // Remarks
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.CanEdit = true;
                property.HeadingTextId = "SimpleTypeRemarksHeading";
                properties.Add(property.Id, property);

                // Definition
                property = new SchemaLayoutProperty();
                property.SchemaPropertyType = SchemaLayoutPropertyType.Definition;
                property.Caption = "Definition";
                property.Display = LayoutPropertyDisplay.InheritedFromReader;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ComplexTypeDefinitionHeading";
                properties.Add(property.Id, property);
            }

            // User Defined
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.UserDefined;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return (properties);

        }

        // Get layout properties for element summary topics
        private static OrderedDictionary<string, LayoutProperty> InitializeElementSummaryProperties()
        {
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            SchemaLayoutProperty property;
            // Summary layouts have exactly three entries: Description 1, the listing 2 and User
            // Defined 3. No Name entry is added.
            int order = 1;

            // Description
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            // Summary topics use their own topic-level heading ids, not the per-element heading
            // ids used inside the nested listing.
            property.HeadingTextId = "ElementsTopicDescription";
            properties.Add(property.Id, property);

            // Elements
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Elements;
            property.Caption = "Element Listing";
            property.Display = LayoutPropertyDisplay.DisplayAlways;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ElementsTopicTitle";
            // Nested listing form of the element layout: Name, Description, Derived By, Default
            // Value and User Defined, numbered 1 to 5. The Elements default settings name Name and
            // Description from it.
            property.Properties = InitializeElementProperties(true);
            properties.Add(property.Id, property);

            // User Defined
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.UserDefined;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return (properties);
        }

        // Get layout properties for attribute summary topics
        private static OrderedDictionary<string, LayoutProperty> InitializeAttributeSummaryProperties()
        {
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            SchemaLayoutProperty property;
            int order = 1;

            // Description
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            property.HeadingTextId = "AttributesTopicDescription";
            properties.Add(property.Id, property);

            // Attributes
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Attributes;
            property.Caption = "Attribute Listing";
            property.Display = LayoutPropertyDisplay.DisplayAlways;
            property.DefaultOrder = order++;
            property.HeadingTextId = "AttributesTopicTitle";
            // Built with forReference false, so the listing has a plain Name entry and no Required
            // column; that is why the attribute summary settings use Name rather than
            // NameReference.
            property.Properties = InitializeAttributeProperties(true, false);
            properties.Add(property.Id, property);

            // User Defined
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.UserDefined;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return (properties);
        }

        // Get layout properties for complex type summary topics
        private static OrderedDictionary<string, LayoutProperty> InitializeComplexTypeSummaryProperties()
        {
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            SchemaLayoutProperty property;
            int order = 1;

            // Description
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            property.HeadingTextId = "ComplexTypesTopicDescription";
            properties.Add(property.Id, property);

            // Complex Types
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.ComplexTypes;
            property.Caption = "Complex Type Listing";
            property.Display = LayoutPropertyDisplay.DisplayAlways;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ComplexTypesTopicTitle";
            // Complex type listing form has four entries: Name, Description, Derived By and User
            // Defined.
            property.Properties = InitializeComplexTypeProperties(true);
            properties.Add(property.Id, property);

            // User Defined
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.UserDefined;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return (properties);
        }

        // Get layout properties for simple type summary topics
        private static OrderedDictionary<string, LayoutProperty> InitializeSimpleTypeSummaryProperties()
        {
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            SchemaLayoutProperty property;
            int order = 1;

            // Description
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.InheritedFromReader;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            property.HeadingTextId = "SimpleTypesTopicDescription";
            properties.Add(property.Id, property);

            // Simple Types
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.SimpleTypes;
            property.Caption = "Simple Type Listing";
            property.Display = LayoutPropertyDisplay.DisplayAlways;
            property.DefaultOrder = order++;
            property.HeadingTextId = "SimpleTypesTopicTitle";
            // Simple type listing form has the same four entries as the complex type listing.
            property.Properties = InitializeSimpleTypeProperties(true);
            properties.Add(property.Id, property);

            // User Defined
            property = new SchemaLayoutProperty();
            property.SchemaPropertyType = SchemaLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.UserDefined;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return (properties);
        }
        
        // Set up settings for any new schema
        private static List<LayoutSetting> InitializeDefaultSchemaSettings()
        {
            // Schema defaults name three of the seven schema properties, Description, Remarks and
            // See Also Links, and none of them has nested settings.
            List<LayoutSetting> settings = new List<LayoutSetting>();
            SchemaLayoutSetting setting;

            // Each SchemaLayoutSetting is constructed from the property type it refers to, so the
            // type given here needs to match an entry in the corresponding layout catalogue.
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.SeeAlso);
            settings.Add(setting);

            return (settings);
        }

        // Set up settings for any new element topic
        private static List<LayoutSetting> InitializeDefaultElementSettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();
            SchemaLayoutSetting setting;

            // Element defaults list Description, Type, Attributes, Content Model, Restrictions,
            // Enumeration, Referenced By, Remarks and Definition. Name, Default Value, Example and
            // User Defined are not listed.
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Attributes);
            // The five values are 17 + 17 + 15 + 17 + 34 = 100. They name five of the six entries
            // of the nested attribute table built with forReference true, leaving out User
            // Defined, so the first one is NameReference rather than Name.
            setting.AddSetting(SchemaLayoutPropertyType.NameReference, 17);
            setting.AddSetting(SchemaLayoutPropertyType.Type, 17);
            setting.AddSetting(SchemaLayoutPropertyType.Required, 15);
            setting.AddSetting(SchemaLayoutPropertyType.DefaultValue, 17);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 34);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.ContentModel);
            // 22 + 22 + 12 + 44 = 100 across Component, Type, Occurs and Description; Nillable,
            // Default and User Defined sub-entries get no setting.
            setting.AddSetting(SchemaLayoutPropertyType.Component, 22);
            setting.AddSetting(SchemaLayoutPropertyType.Type, 22);
            setting.AddSetting(SchemaLayoutPropertyType.Occurrences, 12);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 44);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Restrictions);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Enumerations);
            // 35 + 65 = 100 for the enumeration Value and Description sub-entries; the Remarks and
            // User Defined sub-entries are not named.
            setting.AddSetting(SchemaLayoutPropertyType.Name, 35);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 65);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.ReferencedBy);
            // 50 + 50 = 100 across the two Referenced By sub-entries, which are all the
            // sub-entries that property has.
            setting.AddSetting(SchemaLayoutPropertyType.Name, 50);
            setting.AddSetting(SchemaLayoutPropertyType.Type, 50);
            settings.Add(setting);

            // Remarks and Definition are added without nested settings, like every entry that has
            // no sub-entries.
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Definition);
            settings.Add(setting);

            return (settings);
        }

        // Set up settings for any new attribute topic
        private static List<LayoutSetting> InitializeDefaultAttributeSettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();
            SchemaLayoutSetting setting;

            // Attribute defaults are the element defaults without Attributes and Content Model:
            // Description, Type, Restrictions, Enumeration, Referenced By, Remarks and Definition.
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Restrictions);
            settings.Add(setting);

            // Same 35 and 65 split as the element Enumeration settings; the attribute enumeration
            // has three sub-entries, and User Defined is not named here.
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Enumerations);
            setting.AddSetting(SchemaLayoutPropertyType.Name, 35);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 65);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.ReferencedBy);
            setting.AddSetting(SchemaLayoutPropertyType.Name, 50);
            setting.AddSetting(SchemaLayoutPropertyType.Type, 50);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Definition);
            settings.Add(setting);

            return (settings);
        }
  
        // Set up settings for any new complex type topic
        private static List<LayoutSetting> InitializeDefaultComplexTypeSettings()
        {
            // Complex type defaults have no Restrictions or Enumeration settings, since the
            // complex type layout has no such entries.
            List<LayoutSetting> settings = new List<LayoutSetting>();
            SchemaLayoutSetting setting;

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
            settings.Add(setting);

            // Values identical to the element Attributes settings, again 17 + 17 + 15 + 17 + 34 =
            // 100 with NameReference first.
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Attributes);
            setting.AddSetting(SchemaLayoutPropertyType.NameReference, 17);
            setting.AddSetting(SchemaLayoutPropertyType.Type, 17);
            setting.AddSetting(SchemaLayoutPropertyType.Required, 15);
            setting.AddSetting(SchemaLayoutPropertyType.DefaultValue, 17);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 34);
            settings.Add(setting);

            // Same Content Model split as for elements, 22 + 22 + 12 + 44 = 100.
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.ContentModel);
            setting.AddSetting(SchemaLayoutPropertyType.Component, 22);
            setting.AddSetting(SchemaLayoutPropertyType.Type, 22);
            setting.AddSetting(SchemaLayoutPropertyType.Occurrences, 12);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 44);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.ReferencedBy);
            setting.AddSetting(SchemaLayoutPropertyType.Name, 50);
            setting.AddSetting(SchemaLayoutPropertyType.Type, 50);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Definition);
            settings.Add(setting);

            return (settings);
        }

        // Set up settings for any new simple type topic
        private static List<LayoutSetting> InitializeDefaultSimpleTypeSettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();
            SchemaLayoutSetting setting;

            // Simple type defaults match the attribute defaults entry for entry, including the 35
            // and 65 and the 50 and 50 nested values.
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Restrictions);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Enumerations);
            setting.AddSetting(SchemaLayoutPropertyType.Name, 35);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 65);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.ReferencedBy);
            setting.AddSetting(SchemaLayoutPropertyType.Name, 50);
            setting.AddSetting(SchemaLayoutPropertyType.Type, 50);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
            settings.Add(setting);
            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Definition);
            settings.Add(setting);

            return (settings);
        }

        // Set up settings for any new element summary topic
        private static List<LayoutSetting> InitializeDefaultElementSummarySettings()
        {
            // Every summary default list has two entries, Description and the listing, and the
            // listing's nested settings always split 35 and 65 between Name and Description.
            List<LayoutSetting> settings = new List<LayoutSetting>();
            SchemaLayoutSetting setting;

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Elements);
            // Name and Description exist in the nested element listing, so both settings refer to
            // entries that are present there.
            setting.AddSetting(SchemaLayoutPropertyType.Name, 35);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 65);
            settings.Add(setting);

            return (settings);
        }

        // Set up settings for any new attribute summary topic
        private static List<LayoutSetting> InitializeDefaultAttributeSummarySettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();
            SchemaLayoutSetting setting;

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Attributes);
            // Uses Name, not NameReference, because the attribute summary listing was built with
            // forReference false.
            setting.AddSetting(SchemaLayoutPropertyType.Name, 35);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 65);
            settings.Add(setting);

            return (settings);
        }

        // Set up settings for any new complex type summary topic
        private static List<LayoutSetting> InitializeDefaultComplexTypeSummarySettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();
            SchemaLayoutSetting setting;

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.ComplexTypes);
            // Name and Description match the first two entries of the complex type listing form.
            setting.AddSetting(SchemaLayoutPropertyType.Name, 35);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 65);
            settings.Add(setting);

            return (settings);
        }

        // Set up settings for any new simple type summary topic
        private static List<LayoutSetting> InitializeDefaultSimpleTypeSummarySettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();
            SchemaLayoutSetting setting;

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            settings.Add(setting);

            setting = new SchemaLayoutSetting(SchemaLayoutPropertyType.SimpleTypes);
            // Name and Description match the first two entries of the simple type listing form.
            setting.AddSetting(SchemaLayoutPropertyType.Name, 35);
            setting.AddSetting(SchemaLayoutPropertyType.Description, 65);
            settings.Add(setting);

            return (settings);
        }
        #endregion
    }
}
