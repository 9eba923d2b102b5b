/*
 * Builds, once when the type is first initialized, the static layout definitions for three views:
 * a web service, a single method, and a summary listing of methods. Three ordered dictionaries
 * hold WebServiceLayoutProperty entries keyed by each entry's Id and numbered through DefaultOrder
 * in the order they are added. Some entries carry nested child properties made with AddProperty,
 * and some children carry children of their own. Three lists of WebServiceLayoutSetting entries
 * name a subset of those properties as the defaults. The public getters hand back these prebuilt
 * objects instead of building new ones.
 */
using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// The WebServiceLayoutFactory class defines default layout properties and
    /// settings used to display web services, methods, and method summaries.
    /// </summary>
    public class WebServiceLayoutFactory
    {
        /// <summary>
        /// Static field initializers run in the order written, before any static member is first
        /// used. None of the initializer functions reads these fields, so their order does not
        /// matter as the code stands, but an initializer changed to read a field declared below it
        /// would find null. This set is built with forEdit false, so Remarks and See Also are
        /// included and its seven entries are numbered 1 to 7.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> mWebServiceLayoutProperties =
            InitializeWebServiceProperties(false);

        /// <summary>
        /// Built with forListing false, so it holds all thirteen method entries, numbered from Name
        /// (1) to User Defined (13), including the parameter, return value, fault, input and output
        /// groups.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> mMethodLayoutProperties =
            InitializeMethodProperties(false);

        /// <summary>
        /// Its Method Listing entry holds its own reduced method dictionary, built by a separate
        /// call, not a reference to mMethodLayoutProperties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> mMethodSummaryLayoutProperties =
            InitializeMethodSummaryProperties();

        /// <summary>
        /// The web service defaults name only Description, Remarks and See Also; Name, Binding
        /// Type, Binding Style and User Defined have no default setting.
        /// </summary>
        private static List<LayoutSetting> mDefaultWebServiceSettings = InitializeDefaultWebServiceSettings();

        /// <summary>
        /// The method defaults name Description, Parameters, Return Value, Faults and Remarks;
        /// Action, Style, Parameter Details, Example, Input, Output and User Defined are not
        /// listed.
        /// </summary>
        private static List<LayoutSetting> mDefaultMethodSettings = InitializeDefaultMethodSettings();

        /// <summary>
        /// The summary defaults name Description and the Method Listing.
        /// </summary>
        private static List<LayoutSetting> mDefaultMethodSummarySettings = InitializeDefaultMethodSummarySettings();

        /// <summary>
        /// Builds a new dictionary on every call, with DefaultOrder counting up from 1 in the order
        /// entries are added. When forEdit is true, Remarks and See Also are left out and the
        /// numbers close up, so User Defined gets 5 instead of 7. The only call in this class
        /// passes false.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeWebServiceProperties(bool forEdit)
        {
            OrderedDictionary<string, LayoutProperty> returnValue = new OrderedDictionary<string,LayoutProperty>();

            WebServiceLayoutProperty property;

            // Each order++ hands out the current value and then advances it, so the order of the
            // blocks below is the display order; moving or removing a block renumbers every later
            // entry.
            int order = 1;

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.CaptionAndValue;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ServiceNameHeading";
            returnValue.Add(property.Id, property);

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.CaptionAndValue;
            property.DefaultOrder = order++;
            // CanEdit is set only on Description, Remarks and User Defined in this set; the other
            // entries keep whatever default WebServiceLayoutProperty gives them.
            property.CanEdit = true;
            property.HeadingTextId = "ServiceDescriptionHeading";
            returnValue.Add(property.Id, property);

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.BindingType;
            property.Caption = "Binding Type";
            property.Display = LayoutPropertyDisplay.CaptionAndValue;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ServiceTypeHeading";
            returnValue.Add(property.Id, property);

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.BindingStyle;
            property.Caption = "Default Binding Style";
            property.Display = LayoutPropertyDisplay.CaptionAndValue;
            property.DefaultOrder = order++;
            property.HeadingTextId = "ServiceStyleHeading";
            returnValue.Add(property.Id, property);

            // Skipped when forEdit is true. Numbering reaches 5 here either way, so with forEdit
            // false Remarks is 5 and See Also is 6.
            if (forEdit == false)
            {
                property = new WebServiceLayoutProperty();
                property.WebServicePropertyType = WebServiceLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.CaptionAndValue;
                property.DefaultOrder = order++;
                property.CanEdit = true;
                property.HeadingTextId = "ServiceRemarksHeading";
                returnValue.Add(property.Id, property);

                property = new WebServiceLayoutProperty();
                property.WebServicePropertyType = WebServiceLayoutPropertyType.SeeAlso;
                property.Caption = "See Also Links";
                property.Display = LayoutPropertyDisplay.CaptionAndValue;
                property.DefaultOrder = order++;
                property.HeadingTextId = "ServiceSeeAlsoHeading";
                returnValue.Add(property.Id, property);
            }

            // User Defined is added in every case, always last. It sets no HeadingTextId and is
            // the only entry in the set that uses CaptionAndUserProperties.
            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.CaptionAndUserProperties;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            returnValue.Add(property.Id, property);

            return returnValue;
        }

        /// <summary>
        /// Builds a new method dictionary on every call. With forListing false it yields thirteen
        /// entries numbered 1 to 13. With forListing true only Name, Description, Action, Style and
        /// User Defined remain, numbered 1 to 5, and that is the shape placed under the summary's
        /// Method Listing.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeMethodProperties(bool forListing)
        {
            OrderedDictionary<string, LayoutProperty> returnValue = new OrderedDictionary<string, LayoutProperty>();

            WebServiceLayoutProperty property;

            int order = 1;

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.CaptionAndValue;
            property.DefaultOrder = order++;
            property.HeadingTextId = "MethodNameHeading";
            returnValue.Add(property.Id, property);

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.CaptionAndValue;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            property.HeadingTextId = "MethodDescriptionHeading";
            returnValue.Add(property.Id, property);

            // Action and Style sit outside the optional block, so they appear in both the full
            // method set and the listing set.
            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.Action;
            property.Caption = "Action";
            property.Display = LayoutPropertyDisplay.CaptionAndValue;
            property.DefaultOrder = order++;
            property.HeadingTextId = "MethodActionHeading";
            returnValue.Add(property.Id, property);

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.Style;
            property.Caption = "Style";
            property.Display = LayoutPropertyDisplay.CaptionAndValue;
            property.DefaultOrder = order++;
            property.HeadingTextId = "MethodStyleHeading";
            returnValue.Add(property.Id, property);

            // This block holds the detail-only entries: parameters, return value, faults, remarks,
            // example, input and output. Adding an entry here raises User Defined's number by one.
            if (forListing == false)
            {
                // Reused for each nested group. AddProperty returns the child it creates, so the
                // AddProperty calls made on subProperty attach grandchildren to that child rather
                // than to property.
                WebServiceLayoutProperty subProperty = null;

                property = new WebServiceLayoutProperty();
                property.WebServicePropertyType = WebServiceLayoutPropertyType.Parameters;
                property.Caption = "Parameter Summary";
                // Parameter Summary is a flat list of child columns. Throughout this method the
                // fourth AddProperty argument is true only for Description, Attributes Description
                // and User Defined children, and is passed as false only for the two Binding Use
                // children.
                property.Display = LayoutPropertyDisplay.CaptionAndLayout;
                property.DefaultOrder = order++;
                property.HeadingTextId = "MethodArgumentsHeading";
                property.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentNameHeading");
                property.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentTypeHeading");
                property.AddProperty(WebServiceLayoutPropertyType.Direction, "Direction", "MethodArgumentDirectionHeading");
                property.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentRequiredHeading");
                property.AddProperty(WebServiceLayoutPropertyType.Occurrences, "Occurrences", "MethodArgumentOccursHeading");
                property.AddProperty(WebServiceLayoutPropertyType.Nillable, "Nillable", "MethodArgumentNillableHeading");
                property.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodArgumentDescriptionHeading", true);
                property.AddProperty(WebServiceLayoutPropertyType.UserDefined, "User Defined", null, true);
                returnValue.Add(property.Id, property);

                // Parameter Details shares the MethodArgumentsHeading text id with Parameter
                // Summary. Unlike the summary, it passes no heading id for its Description child
                // and nests Content Model and Attributes groups.
                property = new WebServiceLayoutProperty();
                property.WebServicePropertyType = WebServiceLayoutPropertyType.ParameterDetails;
                property.Caption = "Parameter Details";
                property.Display = LayoutPropertyDisplay.LayoutAndUserProperties;
                property.DefaultOrder = order++;
                property.HeadingTextId = "MethodArgumentsHeading";
                property.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentNameHeading");
                property.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentTypeHeading");
                // Because AddProperty returns the new child, Advanced can be set in the same
                // statement; Direction, Required, Occurrences and Nillable are Advanced here but
                // not in Parameter Summary.
                property.AddProperty(WebServiceLayoutPropertyType.Direction, "Direction", "MethodArgumentDirectionHeading").Advanced = true;
                property.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentRequiredHeading").Advanced = true;
                property.AddProperty(WebServiceLayoutPropertyType.Occurrences, "Occurrences", "MethodArgumentOccursHeading").Advanced = true;
                property.AddProperty(WebServiceLayoutPropertyType.Nillable, "Nillable", "MethodArgumentNillableHeading").Advanced = true;
                property.AddProperty(WebServiceLayoutPropertyType.Description, "Description", null, true);
                // The Content Model children repeat the summary columns without Direction, and end
                // with User Defined.
                subProperty = property.AddProperty(WebServiceLayoutPropertyType.ContentModel, "Content Model");
                subProperty.Display = LayoutPropertyDisplay.CaptionAndLayout;
                subProperty.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentNameHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentTypeHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentRequiredHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Occurrences, "Occurrences", "MethodArgumentOccursHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Nillable, "Nillable", "MethodArgumentNillableHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodArgumentDescriptionHeading", true);
                subProperty.AddProperty(WebServiceLayoutPropertyType.UserDefined, "User Defined", null, true);
                // Attributes Description and the Attributes group are marked Advanced here, but
                // not in Return Value, Input or Output.
                property.AddProperty(WebServiceLayoutPropertyType.AttributesDescription, "Attributes Description", null, true).Advanced = true;
                // Attribute children use the attribute-specific heading ids and have Default in
                // place of Occurrences and Nillable.
                subProperty = property.AddProperty(WebServiceLayoutPropertyType.Attributes, "Attributes");
                subProperty.Advanced = true;
                subProperty.Display = LayoutPropertyDisplay.CaptionAndLayout;
                subProperty.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentAttributeNameHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentAttributeTypeHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentAttributeRequiredHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.DefaultValue, "Default", "MethodArgumentAttributeDefaultHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodArgumentAttributeDescriptionHeading", true);
                subProperty.AddProperty(WebServiceLayoutPropertyType.UserDefined, "User Defined", null, true);
                property.AddProperty(WebServiceLayoutPropertyType.UserDefined, "User Defined", null, true);
                returnValue.Add(property.Id, property);

                // Return Value has no Name or Type child of its own. It starts with a Content
                // Description, then carries the same Content Model and Attributes groups as
                // Parameter Details, each ending with User Defined, plus a top-level User Defined
                // child.
                property = new WebServiceLayoutProperty();
                property.WebServicePropertyType = WebServiceLayoutPropertyType.ReturnValue;
                property.Caption = "Return Value";
                property.Display = LayoutPropertyDisplay.LayoutAndUserProperties;
                property.DefaultOrder = order++;
                property.HeadingTextId = "MethodReturnArgumentHeading";
                property.AddProperty(WebServiceLayoutPropertyType.Description, "Content Description", null, true);
                subProperty = property.AddProperty(WebServiceLayoutPropertyType.ContentModel, "Content Model");
                subProperty.Display = LayoutPropertyDisplay.CaptionAndLayout;
                subProperty.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentNameHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentTypeHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentRequiredHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Occurrences, "Occurrences", "MethodArgumentOccursHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Nillable, "Nillable", "MethodArgumentNillableHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodArgumentDescriptionHeading", true);
                subProperty.AddProperty(WebServiceLayoutPropertyType.UserDefined, "User Defined", null, true);
                property.AddProperty(WebServiceLayoutPropertyType.AttributesDescription, "Attributes Description", null, true);
                subProperty = property.AddProperty(WebServiceLayoutPropertyType.Attributes, "Attributes");
                subProperty.Display = LayoutPropertyDisplay.CaptionAndLayout;
                subProperty.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentAttributeNameHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentAttributeTypeHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentAttributeRequiredHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.DefaultValue, "Default", "MethodArgumentAttributeDefaultHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodArgumentAttributeDescriptionHeading", true);
                subProperty.AddProperty(WebServiceLayoutPropertyType.UserDefined, "User Defined", null, true);
                property.AddProperty(WebServiceLayoutPropertyType.UserDefined, "User Defined", null, true);
                returnValue.Add(property.Id, property);

                // Faults is a flat column list, like Parameter Summary: Name, Content, Description
                // and User Defined.
                property = new WebServiceLayoutProperty();
                property.WebServicePropertyType = WebServiceLayoutPropertyType.Faults;
                property.Caption = "Faults";
                property.Display = LayoutPropertyDisplay.CaptionAndLayout;
                property.DefaultOrder = order++;
                property.HeadingTextId = "MethodFaultsHeading";
                property.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodFaultNameHeading");
                property.AddProperty(WebServiceLayoutPropertyType.Content, "Content", "MethodFaultContentHeading");
                property.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodFaultDescriptionHeading", true);
                property.AddProperty(WebServiceLayoutPropertyType.UserDefined, "User Defined", null, true);
                returnValue.Add(property.Id, property);

                property = new WebServiceLayoutProperty();
                property.WebServicePropertyType = WebServiceLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.CaptionAndValue;
                property.DefaultOrder = order++;
                property.CanEdit = true;
                property.HeadingTextId = "MethodRemarksHeading";
                returnValue.Add(property.Id, property);

                // Example is editable and, like Remarks, exists only in the full method set; the
                // default method settings include Remarks but not Example.
                property = new WebServiceLayoutProperty();
                property.WebServicePropertyType = WebServiceLayoutPropertyType.Example;
                property.Caption = "Example";
                property.Display = LayoutPropertyDisplay.CaptionAndValue;
                property.DefaultOrder = order++;
                property.CanEdit = true;
                property.HeadingTextId = "MethodExampleHeading";
                returnValue.Add(property.Id, property);

                property = new WebServiceLayoutProperty();
                // Input starts with its Binding Use child and then follows the Return Value
                // layout, except that neither its groups nor Input itself get a User Defined
                // child.
                property.WebServicePropertyType = WebServiceLayoutPropertyType.InputDocument;
                property.Caption = "Input";
                property.Display = LayoutPropertyDisplay.LayoutAndUserProperties;
                property.DefaultOrder = order++;
                property.HeadingTextId = "MethodInputArgumentsHeading";
                property.AddProperty(WebServiceLayoutPropertyType.InputUse, "Binding Use", null, false);
                property.AddProperty(WebServiceLayoutPropertyType.Description, "Content Description", null, true);
                subProperty = property.AddProperty(WebServiceLayoutPropertyType.ContentModel, "Content Model");
                subProperty.Display = LayoutPropertyDisplay.CaptionAndLayout;
                subProperty.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentNameHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentTypeHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentRequiredHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Occurrences, "Occurrences", "MethodArgumentOccursHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Nillable, "Nillable", "MethodArgumentNillableHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodArgumentDescriptionHeading", true);
                property.AddProperty(WebServiceLayoutPropertyType.AttributesDescription, "Attributes Description", null, true);
                subProperty = property.AddProperty(WebServiceLayoutPropertyType.Attributes, "Attributes");
                subProperty.Display = LayoutPropertyDisplay.CaptionAndLayout;
                subProperty.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentAttributeNameHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentAttributeTypeHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentAttributeRequiredHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.DefaultValue, "Default", "MethodArgumentAttributeDefaultHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodArgumentAttributeDescriptionHeading", true);
                returnValue.Add(property.Id, property);

                property = new WebServiceLayoutProperty();
                property.WebServicePropertyType = WebServiceLayoutPropertyType.OutputDocument;
                property.Caption = "Output";
                // Output uses LayoutAndUserProperties, as Input does, and their children are
                // otherwise parallel.
                property.Display = LayoutPropertyDisplay.LayoutAndUserProperties;
                property.DefaultOrder = order++;
                property.HeadingTextId = "MethodOutputArgumentsHeading";
                property.AddProperty(WebServiceLayoutPropertyType.OutputUse, "Binding Use", null, false);
                property.AddProperty(WebServiceLayoutPropertyType.Description, "Content Description", null, true);
                subProperty = property.AddProperty(WebServiceLayoutPropertyType.ContentModel, "Content Model");
                subProperty.Display = LayoutPropertyDisplay.CaptionAndLayout;
                subProperty.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentNameHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentTypeHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentRequiredHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Occurrences, "Occurrences", "MethodArgumentOccursHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Nillable, "Nillable", "MethodArgumentNillableHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodArgumentDescriptionHeading", true);
                property.AddProperty(WebServiceLayoutPropertyType.AttributesDescription, "Attributes Description", null, true);
                subProperty = property.AddProperty(WebServiceLayoutPropertyType.Attributes, "Attributes");
                subProperty.Display = LayoutPropertyDisplay.CaptionAndLayout;
                subProperty.AddProperty(WebServiceLayoutPropertyType.Name, "Name", "MethodArgumentAttributeNameHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Type, "Type", "MethodArgumentAttributeTypeHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Required, "Required", "MethodArgumentAttributeRequiredHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.DefaultValue, "Default", "MethodArgumentAttributeDefaultHeading");
                subProperty.AddProperty(WebServiceLayoutPropertyType.Description, "Description", "MethodArgumentAttributeDescriptionHeading", true);
                returnValue.Add(property.Id, property);
            }

            // Added after the optional block, so it is numbered 13 when forListing is false and 5
            // when it is true.
            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.CaptionAndUserProperties;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            returnValue.Add(property.Id, property);

            return returnValue;
        }

        /// <summary>
        /// Builds the summary view as Description (1), Method Listing (2) and User Defined (3).
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeMethodSummaryProperties()
        {
            OrderedDictionary<string, LayoutProperty> returnValue = new OrderedDictionary<string, LayoutProperty>();

            WebServiceLayoutProperty property;

            int order = 1;

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.CaptionAndValue;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            property.HeadingTextId = "MethodsTopicDescription";
            returnValue.Add(property.Id, property);

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.Methods;
            property.Caption = "Method Listing";
            property.Display = LayoutPropertyDisplay.CaptionAndLayout;
            property.DefaultOrder = order++;
            property.HeadingTextId = "MethodsTopicTitle";
            // This call creates a new five-entry dictionary for the listing's columns, distinct
            // from the one built for mMethodLayoutProperties.
            property.Properties = InitializeMethodProperties(true);
            returnValue.Add(property.Id, property);

            property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = WebServiceLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.CaptionAndUserProperties;
            property.DefaultOrder = order++;
            property.CanEdit = true;
            returnValue.Add(property.Id, property);

            return returnValue;
        }

        /// <summary>
        /// Builds a new list on each call; none of these three settings has child settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultWebServiceSettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();

            WebServiceLayoutSetting setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Description);
            settings.Add(setting);

            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Remarks);
            settings.Add(setting);

            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.SeeAlso);
            settings.Add(setting);

            return settings;
        }

        /// <summary>
        /// Builds the method defaults. Child settings name children of the matching property
        /// groups; Parameters uses only Name, Type, Direction and Description of its eight child
        /// properties.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultMethodSettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();

            WebServiceLayoutSetting setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Description);
            settings.Add(setting);

            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Parameters);
            // The numbers in each group of this class add up to 100: 20 + 20 + 15 + 45 here, 25 +
            // 25 + 50 under Content Model, 30 + 30 + 40 for Faults, and 35 + 65 in the summary
            // settings.
            setting.AddSetting(WebServiceLayoutPropertyType.Name, 20);
            setting.AddSetting(WebServiceLayoutPropertyType.Type, 20);
            setting.AddSetting(WebServiceLayoutPropertyType.Direction, 15);
            setting.AddSetting(WebServiceLayoutPropertyType.Description, 45);
            settings.Add(setting);

            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.ReturnValue);
            // Description is added without a number, unlike the other leaf settings in this
            // method.
            setting.AddSetting(WebServiceLayoutPropertyType.Description);
            // AddSetting returns the new child setting, so the next three calls nest Name, Type
            // and Description under Content Model. Return Value's Attributes group has no setting.
            WebServiceLayoutSetting subSetting = setting.AddSetting(WebServiceLayoutPropertyType.ContentModel);
            subSetting.AddSetting(WebServiceLayoutPropertyType.Name, 25);
            subSetting.AddSetting(WebServiceLayoutPropertyType.Type, 25);
            subSetting.AddSetting(WebServiceLayoutPropertyType.Description, 50);
            settings.Add(setting);

            // Faults names three of its four child properties; User Defined is left out.
            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Faults);
            setting.AddSetting(WebServiceLayoutPropertyType.Name, 30);
            setting.AddSetting(WebServiceLayoutPropertyType.Content, 30);
            setting.AddSetting(WebServiceLayoutPropertyType.Description, 40);
            settings.Add(setting);

            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Remarks);
            settings.Add(setting);

            return settings;
        }

        /// <summary>
        /// Builds the summary defaults. The Methods setting's children, Name and Description, both
        /// exist in the five-entry listing dictionary under Method Listing; Action, Style and User
        /// Defined do not get a setting.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultMethodSummarySettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();

            WebServiceLayoutSetting setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Description);
            settings.Add(setting);

            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Methods);
            setting.AddSetting(WebServiceLayoutPropertyType.Name, 35);
            setting.AddSetting(WebServiceLayoutPropertyType.Description, 65);
            settings.Add(setting);

            return settings;
        }

        /// <summary>
        /// Returns the dictionary built during type initialization rather than a new one; the same
        /// holds for the two getters below.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetWebServiceLayoutProperties()
        {
            return mWebServiceLayoutProperties;
        }

        public static OrderedDictionary<string, LayoutProperty> GetMethodLayoutProperties()
        {
            return mMethodLayoutProperties;
        }

        public static OrderedDictionary<string, LayoutProperty> GetMethodSummaryLayoutProperties()
        {
            return mMethodSummaryLayoutProperties;
        }

        /// <summary>
        /// Returns the shared list itself, so adding, removing or changing settings through it
        /// alters the defaults that every later caller receives.
        /// </summary>
        public static List<LayoutSetting> GetDefaultWebServiceSettings()
        {
            return mDefaultWebServiceSettings;
        }

        /// <summary>
        /// Returns the same shared list on every call, as GetDefaultWebServiceSettings does.
        /// </summary>
        public static List<LayoutSetting> GetDefaultMethodSettings()
        {
            return mDefaultMethodSettings;
        }

        /// <summary>
        /// Returns the same shared list on every call; a caller that needs to change the defaults
        /// for its own use should copy the list first.
        /// </summary>
        public static List<LayoutSetting> GetDefaultMethodSummarySettings()
        {
            return mDefaultMethodSummarySettings;
        }
    }
}
