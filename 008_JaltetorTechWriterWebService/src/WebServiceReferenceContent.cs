using System;
using System.Data;
using System.Collections.Generic;
using System.Xml;

using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter.WebService
{
	/// <summary>
	/// Provides content within DocBook format based on the contents of a Web service definition source file.
	/// </summary>
	public class WebServiceReferenceContent : Content
	{
		#region Private Fields
		private string mSourceName;
		private WebServiceSource mSource;

		private List<Source> mSources;
		private WebServiceReferenceSettings mSettings;
		private SchemaReferenceSettings mSchemaSettings;

		// Main project object.
		private Project mProject;

		private Dictionary<string, Source> mNamespaceToSourceMap;
		private Dictionary<string, List<SchemaParticle>> mSubstitutionGroupMap;
		private SortedDictionary<string, string> mTextMap;
		private Dictionary<string, string> mFriendlyIdMap;
		private Dictionary<string, Source> mSourceMap;
		private LayoutGenerator mItemGenerator;
		private string mItemGeneratorType;
		private SchemaReferenceContent mSchemaContent;
		#endregion
		#region Instance Properties
		public override SortedDictionary<string, string> TextMap
		{
			get { return mTextMap; }
			set { mTextMap = value; }
		}
		#endregion
		#region Instance Methods
		/// <summary>
		/// Delegate for generating layout properties that can vary based on item type.
		/// </summary>
		private LayoutGenerator.WriteListingProperty WriteSummaryListingProperty = delegate(LayoutGenerator generator, XmlWriter writer,
			Content content, LayoutSetting listingSetting, LayoutProperty listingProperty,
			int listingIndex, LayoutSetting columnSetting, LayoutProperty propertySetting, IDescribable item)
		{
			// The default is Excluded, so any column not handled below falls back to the
			// generator's own output.
			LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.Excluded;
			// Get the source or merged source from the item.
			WebServiceSource source = item as WebServiceSource;
			WebServiceLayoutSetting listingPropertyType = listingSetting as WebServiceLayoutSetting;
			WebServiceLayoutSetting columnPropertyType = columnSetting as WebServiceLayoutSetting;
			WebServiceReferenceContent webServiceContent = content as WebServiceReferenceContent;
			SchemaReferenceContent schemaContent = webServiceContent.mSchemaContent;
			// Get schema settings if Name column is shared.
			SchemaLayoutSetting schemaListingPropertyType = listingSetting as SchemaLayoutSetting;
			SchemaLayoutSetting schemaColumnPropertyType = columnSetting as SchemaLayoutSetting;
			// Note that this is not the best way to handle item-specific types, since the coder has to know which column will display the
			// name of the item.  Could consider overriding the name in LayoutGenerator.GetPropertyValue(string) to handle this.
			if (listingPropertyType != null && listingPropertyType.WebServicePropertyType == WebServiceLayoutPropertyType.Methods)
			{
				// The listing index counts into the full method list of the source, so the
				// generator must list these items in that same order.
				WebServiceMethod method = source.Methods[listingIndex];
				if (columnPropertyType.WebServicePropertyType == WebServiceLayoutPropertyType.Name)
				{
					WriteLinkElement(writer, method.Name,
						generator.LinkManager.GenerateIdRef(method.Name, "Methods", webServiceContent.mSource));
					status = LayoutGenerator.PropertyStatus.Written;
				}
			}
			else if (schemaListingPropertyType != null)
			{
				switch (schemaListingPropertyType.SchemaPropertyType)
				{
					case SchemaLayoutPropertyType.Elements:
						SchemaElement element = source.Elements[listingIndex];
						switch (schemaColumnPropertyType.SchemaPropertyType)
						{
							case SchemaLayoutPropertyType.Name:
								// Summary names never include the parent of a local item, and they
								// show the prefix only when the web service settings ask for it.
								string sname = webServiceContent.FormatElementName(element, false, !webServiceContent.mSettings.IncludePrefixOnObjects);
								WriteLinkElement(writer, sname,
									generator.LinkManager.GenerateIdRef(element.Name, "Elements", webServiceContent.mSource));
								status = LayoutGenerator.PropertyStatus.Written;
								break;
							case SchemaLayoutPropertyType.Type:
								// An element with no named type shows its base type, and the type
								// is treated as complex when the element has complex content.
								string selementType = element.TypeName == null ? element.BaseType : element.TypeName;
								webServiceContent.WriteDerivedByType(writer, selementType, element.IsComplexType, webServiceContent.mSource);
								status = LayoutGenerator.PropertyStatus.Written;
								break;
						}
						break;
					case SchemaLayoutPropertyType.Attributes:
						SchemaAttribute attribute = source.Attributes[listingIndex];
						switch (schemaColumnPropertyType.SchemaPropertyType)
						{
							case SchemaLayoutPropertyType.Name:
								string aname = webServiceContent.FormatAttributeName(attribute, false, !webServiceContent.mSettings.IncludePrefixOnObjects);
								WriteLinkElement(writer, aname,
									generator.LinkManager.GenerateIdRef(attribute.Name, "Attributes", webServiceContent.mSource));
								status = LayoutGenerator.PropertyStatus.Written;
								break;
							case SchemaLayoutPropertyType.Type:
								string aelementType = attribute.TypeName == null ? attribute.BaseType : attribute.TypeName;
								webServiceContent.WriteDerivedByType(writer, aelementType, false, webServiceContent.mSource);
								status = LayoutGenerator.PropertyStatus.Written;
								break;
						}
						break;
					case SchemaLayoutPropertyType.ComplexTypes:
						SchemaComplexType complexType = source.ComplexTypes[listingIndex];
						switch (schemaColumnPropertyType.SchemaPropertyType)
						{
							case SchemaLayoutPropertyType.Name:
								string sname = webServiceContent.FormatComplexTypeName(complexType, !webServiceContent.mSettings.IncludePrefixOnObjects);
								WriteLinkElement(writer, sname,
									generator.LinkManager.GenerateIdRef(complexType.Name, "Complex Types", webServiceContent.mSource));
								status = LayoutGenerator.PropertyStatus.Written;
								break;
							case SchemaLayoutPropertyType.Type:
								webServiceContent.WriteDerivedByType(writer, complexType.BaseType, true, webServiceContent.mSource);
								status = LayoutGenerator.PropertyStatus.Written;
								break;
						}
						break;
					case SchemaLayoutPropertyType.SimpleTypes:
						SchemaSimpleType type = source.SimpleTypes[listingIndex];
						switch (schemaColumnPropertyType.SchemaPropertyType)
						{
							case SchemaLayoutPropertyType.Name:
								string sname = webServiceContent.FormatSimpleTypeName(type, !webServiceContent.mSettings.IncludePrefixOnObjects);
								WriteLinkElement(writer, sname,
									generator.LinkManager.GenerateIdRef(type.Name, "Simple Types", webServiceContent.mSource));
								status = LayoutGenerator.PropertyStatus.Written;
								break;
							case SchemaLayoutPropertyType.Type:
								webServiceContent.WriteDerivedByType(writer, type.BaseType, false, webServiceContent.mSource);
								status = LayoutGenerator.PropertyStatus.Written;
								break;
						}
						break;
				}
			}
			return status;
		};

		private LayoutGenerator.WriteListingProperty WriteMethodListingProperty = delegate(LayoutGenerator generator, XmlWriter writer,
			Content content, LayoutSetting listingSetting, LayoutProperty listingProperty,
			int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item)
		{
			LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.Excluded;
			WebServiceReferenceContent webServiceContent = content as WebServiceReferenceContent;
			WebServiceMethod method = item as WebServiceMethod;
			WebServiceLayoutSetting listingPropertyType = listingSetting as WebServiceLayoutSetting;
			WebServiceLayoutSetting columnPropertyType = columnSetting as WebServiceLayoutSetting;
			// The maps are read from the current service, so this delegate depends on
			// MapSourceItems having run for the same source.
			ItemCache itemCache = webServiceContent.mProject.ItemCache;
			ItemCacheMap elementMap = itemCache.GetItemMap("Elements", webServiceContent.mSource);
			ItemCacheMap complexTypeMap = itemCache.GetItemMap("Complex Types", webServiceContent.mSource);
			switch (listingPropertyType.WebServicePropertyType)
			{
				// Note that the cast to listingArgument may be invalid for some column types.
				case WebServiceLayoutPropertyType.Parameters:
				case WebServiceLayoutPropertyType.ParameterDetails:
					WebServiceArgument listingArgument = method.Parameters[listingIndex];
					switch (columnPropertyType.WebServicePropertyType)
					{
						case WebServiceLayoutPropertyType.Name:
							writer.WriteString(listingArgument.Name);
							status = LayoutGenerator.PropertyStatus.Written;
							break;
						case WebServiceLayoutPropertyType.Direction:
							writer.WriteString(listingArgument.Direction.ToString());
							status = LayoutGenerator.PropertyStatus.Written;
							break;
						case WebServiceLayoutPropertyType.Type:
							webServiceContent.WriteArgumentType(generator, writer, listingArgument);
							status = LayoutGenerator.PropertyStatus.Written;
							break;
						case WebServiceLayoutPropertyType.Required:
							// Required is derived only from minOccurs. For example, minOccurs 0
							// writes the "not required" text, and minOccurs 1 writes the
							// "required" text.
							writer.WriteString(listingArgument.MinOccurs > 0 ? webServiceContent.TextMap["MethodArgumentRequiredTrue"] : webServiceContent.TextMap["MethodArgumentRequiredFalse"]);
							status = LayoutGenerator.PropertyStatus.Written;
							break;
						case WebServiceLayoutPropertyType.Occurrences:
							if (listingArgument.MinOccurs == 0)
							{
								// Unbounded occurrence is represented as int.MaxValue. Both values
								// are passed so that each text entry can choose what to show.
								if (listingArgument.MaxOccurs == int.MaxValue)
								{
									writer.WriteString(string.Format(webServiceContent.TextMap["MethodArgumentZeroMinOccursInfiniteMaxOccurs"], listingArgument.MinOccurs, listingArgument.MaxOccurs));
								}
								else
								{
									writer.WriteString(string.Format(webServiceContent.TextMap["MethodArgumentZeroMinOccursFiniteMaxOccurs"], listingArgument.MinOccurs, listingArgument.MaxOccurs));
								}
							}
							else
							{
								if (listingArgument.MaxOccurs == int.MaxValue)
								{
									writer.WriteString(string.Format(webServiceContent.TextMap["MethodArgumentNonZeroMinOccursInfiniteMaxOccurs"], listingArgument.MinOccurs, listingArgument.MaxOccurs));
								}
								else
								{
									writer.WriteString(string.Format(webServiceContent.TextMap["MethodArgumentNonZeroMinOccursFiniteMaxOccurs"], listingArgument.MinOccurs, listingArgument.MaxOccurs));
								}
							}
							status = LayoutGenerator.PropertyStatus.Written;
							break;
						case WebServiceLayoutPropertyType.Nillable:
							writer.WriteString(listingArgument.IsNillable ? webServiceContent.TextMap["MethodArgumentNillableTrue"] : webServiceContent.TextMap["MethodArgumentNillableFalse"]);
							status = LayoutGenerator.PropertyStatus.Written;
							break;
						case WebServiceLayoutPropertyType.ContentModel:
							List<SchemaParticle> particles = null;
							string typeName = listingArgument.Type;
							// A named type is resolved directly. Otherwise the element's type is
							// used, and if that is empty, its base type is used.
							if (!string.IsNullOrEmpty(typeName))
							{
								if (complexTypeMap.ContainsKey(typeName))
								{
									SchemaComplexType complexType = complexTypeMap[typeName].Item as SchemaComplexType;
									if (complexType.ContentModel != null)
									{
										particles = complexType.ContentModel.Particles;
									}
								}
							}
							else if (!string.IsNullOrEmpty(listingArgument.Element))
							{
								if (elementMap.ContainsKey(listingArgument.Element))
								{
									SchemaElement element = elementMap[listingArgument.Element].Item as SchemaElement;
									typeName = element.TypeName;
									if (string.IsNullOrEmpty(typeName))
									{
										typeName = element.BaseType;
									}
									if (complexTypeMap.ContainsKey(typeName))
									{
										SchemaComplexType complexType = complexTypeMap[typeName].Item as SchemaComplexType;
										if (complexType.ContentModel != null)
										{
											particles = complexType.ContentModel.Particles;
										}
									}
								}
							}
							// A parameter without a resolvable content model still counts as
							// written, and its cell stays empty.
							if (particles != null)
							{
								webServiceContent.WriteContentModel(writer, generator, columnSetting, columnProperty, particles);
							}
							status = LayoutGenerator.PropertyStatus.Written;
							break;
						case WebServiceLayoutPropertyType.Attributes:
						case WebServiceLayoutPropertyType.AttributesDescription:
							// These columns are marked written without any content, so they are
							// shown as empty cells in the parameter listing.
							status = LayoutGenerator.PropertyStatus.Written;
							break;
					}
					break;
				case WebServiceLayoutPropertyType.Faults:
					WebServiceFault listingFault = method.Faults[listingIndex];
					switch (columnPropertyType.WebServicePropertyType)
					{
						case WebServiceLayoutPropertyType.Content:
							// A fault element is used only when it can be found in the element
							// map. Otherwise the fault type is written, and an unknown element
							// name falls back to the type.
							if (listingFault.Element != null && elementMap.ContainsKey(listingFault.Element))
							{
								webServiceContent.WriteElementName(generator, writer, listingFault.Element);
							}
							else
							{
								webServiceContent.WriteTypeName(generator, writer, listingFault.Type);
							}
							status = LayoutGenerator.PropertyStatus.Written;
							break;
					}
					break;
			}
			return status;
		};

		private LayoutGenerator.BuildPropertyHeading BuildMethodPropertyHeading = delegate(Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
		{
			// Extract the heading.
			string heading = null;
			WebServiceReferenceContent webServiceContent = content as WebServiceReferenceContent;
			WebServiceMethod method = item as WebServiceMethod;
			WebServiceLayoutSetting wsSetting = setting as WebServiceLayoutSetting;
			switch (wsSetting.WebServicePropertyType)
			{
				case WebServiceLayoutPropertyType.InputDocument:
					// Note that the use is not included if the collector is embedded.
					if (method.InputUse != null && wsSetting.Settings.Count > 0 && wsSetting.Settings[0].PropertyType == "InputUse")
					{
						heading = string.Format(webServiceContent.mTextMap["MethodInputArgumentsWithUseHeading"], method.InputUse);
					}
					break;
				case WebServiceLayoutPropertyType.OutputDocument:
					// Note that the use is not included if the collector is embedded.
					if (method.OutputUse != null && wsSetting.Settings.Count > 0 && wsSetting.Settings[0].PropertyType == "OutputUse")
					{
						heading = string.Format(webServiceContent.mTextMap["MethodOutputArgumentsWithUseHeading"], method.OutputUse);
					}
					break;
			}
			return heading;
		};

		private LayoutGenerator.GetPropertyStatus GetMethodPropertyStatus = delegate(Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
		{
			LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.Excluded;
			WebServiceMethod method = item as WebServiceMethod;
			WebServiceLayoutSetting wsSetting = setting as WebServiceLayoutSetting;
			switch (wsSetting.WebServicePropertyType)
			{
				case WebServiceLayoutPropertyType.InputDocument:
				case WebServiceLayoutPropertyType.Parameters:
				case WebServiceLayoutPropertyType.ParameterDetails:
					status = LayoutGenerator.PropertyStatus.Written;
					break;
				case WebServiceLayoutPropertyType.OutputDocument:
					// Without a return value, the output section is reported as Empty rather than
					// Excluded.
					if (method.ReturnValue != null)
					{
						status = LayoutGenerator.PropertyStatus.Written;
					}
					else
					{
						status = LayoutGenerator.PropertyStatus.Empty;
					}
					break;
			}
			return status;
		};

		/// <summary>
		/// Delegate for generating layout properties that can vary based on item type.
		/// </summary>
		private LayoutGenerator.WriteProperty WriteMethodProperty = delegate(LayoutGenerator generator, XmlWriter writer,
			Content content, LayoutSetting setting, LayoutProperty property, IDescribable item)
		{
			WebServiceReferenceContent webServiceContent = content as WebServiceReferenceContent;
			LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.Excluded;
			WebServiceMethod method = item as WebServiceMethod;
			WebServiceLayoutSetting wsSetting = setting as WebServiceLayoutSetting;
			switch (wsSetting.WebServicePropertyType)
			{
				case WebServiceLayoutPropertyType.InputDocument:
					status = LayoutGenerator.PropertyStatus.Written;
					foreach (WebServiceLayoutSetting variableSetting in setting.Settings)
					{
						LayoutProperty variableProperty = property.Properties[variableSetting.PropertyType];
						switch (variableSetting.WebServicePropertyType)
						{
							case WebServiceLayoutPropertyType.InputUse:
								// The use is skipped here when it is the first nested setting,
								// because the heading already shows it in that case.
								if (variableSetting != setting.Settings[0])
								{
									writer.WriteStartElement("para");
									writer.WriteString(method.InputUse);
									writer.WriteEndElement();
								}
								break;
							case WebServiceLayoutPropertyType.Description:
								// Document-style methods describe their message document, and
								// RPC-style methods, which have no document, describe their
								// parameters.
								if (method.InputDocument != null)
								{
									webServiceContent.WriteDocumentArgumentDescription(writer, generator, variableSetting, variableProperty, method.InputDocument, method);
								}
								else
								{
									webServiceContent.WriteRpcParameterDescription(writer, generator, variableSetting, variableProperty, method, ParameterDirection.Input);
								}
								break;
							case WebServiceLayoutPropertyType.ContentModel:
								if (method.InputDocument != null)
								{
									webServiceContent.WriteDocumentArgumentContentModel(writer, generator, variableSetting, variableProperty, method.InputDocument, method);
								}
								else
								{
									webServiceContent.WriteRpcParameterList(writer, generator, variableSetting, variableProperty, method.Parameters, method);
								}
								break;
							case WebServiceLayoutPropertyType.AttributesDescription:
								if (method.InputDocument != null)
								{
									webServiceContent.WriteDocumentArgumentAttributesDescription(writer, generator, variableSetting, variableProperty, method.InputDocument);
								}
								break;
							case WebServiceLayoutPropertyType.Attributes:
								if (method.InputDocument != null)
								{
									webServiceContent.WriteDocumentArgumentAttributesList(writer, generator, variableSetting, variableProperty, method.InputDocument);
								}
								break;
							case WebServiceLayoutPropertyType.UserDefined:
								// In editing mode, user-defined content is wrapped in a section
								// marked for editing, and the section is closed after the content
								// is written.
								if (generator.EnableEditing)
								{
									writer.WriteStartElement("section");
									writer.WriteAttributeString("role", "edit");
									writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
								}
								generator.WriteAnnotatedDocBook(writer, method.InputDocument, variableSetting, variableProperty, DocBookFragment.Empty);
								if (generator.EnableEditing)
								{
									writer.WriteEndElement();
								}
								break;
						}
					}
					break;
				case WebServiceLayoutPropertyType.OutputDocument:
					status = LayoutGenerator.PropertyStatus.Written;
					foreach (WebServiceLayoutSetting variableSetting in setting.Settings)
					{
						LayoutProperty variableProperty = property.Properties[variableSetting.PropertyType];
						switch (variableSetting.WebServicePropertyType)
						{
							case WebServiceLayoutPropertyType.OutputUse:
								if (variableSetting != setting.Settings[0])
								{
									writer.WriteStartElement("para");
									writer.WriteString(method.OutputUse);
									writer.WriteEndElement();
								}
								break;
							case WebServiceLayoutPropertyType.Description:
								if (method.OutputDocument != null)
								{
									webServiceContent.WriteDocumentArgumentDescription(writer, generator, variableSetting, variableProperty, method.OutputDocument, method);
								}
								else
								{
									webServiceContent.WriteRpcParameterDescription(writer, generator, variableSetting, variableProperty, method, ParameterDirection.Output);
								}
								break;
							case WebServiceLayoutPropertyType.ContentModel:
								if (method.OutputDocument != null)
								{
									webServiceContent.WriteDocumentArgumentContentModel(writer, generator, variableSetting, variableProperty, method.OutputDocument, method);
								}
								else
								{
									// An RPC output is shown as a parameter list that holds only
									// the return value.
									webServiceContent.WriteRpcParameterList(writer, generator, variableSetting, variableProperty, new List<WebServiceArgument> { method.ReturnValue }, method);
								}
								break;
							case WebServiceLayoutPropertyType.AttributesDescription:
								if (method.OutputDocument != null)
								{
									webServiceContent.WriteDocumentArgumentAttributesDescription(writer, generator, variableSetting, variableProperty, method.OutputDocument);
								}
								break;
							case WebServiceLayoutPropertyType.Attributes:
								if (method.OutputDocument != null)
								{
									webServiceContent.WriteDocumentArgumentAttributesList(writer, generator, variableSetting, variableProperty, method.OutputDocument);
								}
								break;
							case WebServiceLayoutPropertyType.UserDefined:
								if (generator.EnableEditing)
								{
									writer.WriteStartElement("section");
									writer.WriteAttributeString("role", "edit");
									writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
								}
								generator.WriteAnnotatedDocBook(writer, method.OutputDocument, variableSetting, variableProperty, DocBookFragment.Empty);
								if (generator.EnableEditing)
								{
									writer.WriteEndElement();
								}
								break;
						}
					}
					break;
				case WebServiceLayoutPropertyType.ReturnValue:
					if (method.ReturnValue != null)
					{
						webServiceContent.WriteReturnArgument(writer, generator, method, method.ReturnValue, setting, property);
					}
					else
					{
						// A method without a return value states that it is not defined, instead
						// of leaving the section empty.
						writer.WriteElementString("emphasis", content.TextMap["NotDefined"]);
					}
					status = LayoutGenerator.PropertyStatus.Written;
					break;
			}
			return status;
		};

		private LayoutGenerator.GetListingLength GetMethodListingLength = delegate(Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
		{
			WebServiceMethod method = item as WebServiceMethod;
			WebServiceLayoutSetting wsSetting = setting as WebServiceLayoutSetting;
			// -1 is returned for settings that are not listings. Otherwise the output listing has
			// one row when there is a return value and none without one.
			int length = -1;
			switch (wsSetting.WebServicePropertyType)
			{
				case WebServiceLayoutPropertyType.Parameters:
				case WebServiceLayoutPropertyType.ParameterDetails:
					length = method.Parameters.Count;
					break;
				case WebServiceLayoutPropertyType.InputDocument:
					length = 1;
					break;
				case WebServiceLayoutPropertyType.OutputDocument:
				case WebServiceLayoutPropertyType.ReturnValue:
					// The output and return value listings have one row with a return value and
					// no rows without one (REST and WADL methods without a response element).
					length = method.ReturnValue == null ? 0 : 1;
					break;
			}
			return length;
		};

		private LayoutGenerator.GetPropertyStatus GetWebServicePropertyStatus = delegate(Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
		{
			LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.Excluded;
			WebServiceLayoutSetting wsSetting = setting as WebServiceLayoutSetting;
			switch (wsSetting.WebServicePropertyType)
			{
				case WebServiceLayoutPropertyType.SeeAlso:
					// The section is written if at least one of the Web service items is generated.
					status = LayoutGenerator.PropertyStatus.Written;
					break;
			}
			return status;
		};

		/// <summary>
		/// Delegate for generating layout properties that can vary based on item type.
		/// </summary>
		private LayoutGenerator.WriteProperty WriteWebServiceProperty = delegate(LayoutGenerator generator, XmlWriter writer,
			Content content, LayoutSetting setting, LayoutProperty property, IDescribable item)
		{
			LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.Excluded;
			WebServiceSource source = item as WebServiceSource;
			WebServiceLayoutSetting wsSetting = setting as WebServiceLayoutSetting;
			WebServiceReferenceContent webServiceContent = content as WebServiceReferenceContent;
			switch (wsSetting.WebServicePropertyType)
			{
				case WebServiceLayoutPropertyType.SeeAlso:
					writer.WriteStartElement("simplelist");
					writer.WriteAttributeString("type", "inline");
					// Generate links to any topics that are not empty.
					if (!source.ExcludeAllMethods && source.Methods.Count > 0)
					{
						WriteLinkMember(writer, content.TextMap["MethodsTopicTitle"],
							generator.LinkManager.GenerateIdRef("Methods", source));
					}
					if (!source.ExcludeAllElements && source.Elements.Count > 0)
					{
						WriteLinkMember(writer, content.TextMap["ElementsTopicTitle"],
							generator.LinkManager.GenerateIdRef("Elements", source));
					}
					if (!source.ExcludeAllAttributes && source.Attributes.Count > 0 && !webServiceContent.mSchemaSettings.OmitAttributeTopics)
					{
						WriteLinkMember(writer, content.TextMap["AttributesTopicTitle"],
							generator.LinkManager.GenerateIdRef("Attributes", source));
					}
					if (!source.ExcludeAllComplexTypes && source.ComplexTypes.Count > 0)
					{
						WriteLinkMember(writer, content.TextMap["ComplexTypesTopicTitle"],
							generator.LinkManager.GenerateIdRef("Complex Types", source));
					}
					if (!source.ExcludeAllSimpleTypes && source.SimpleTypes.Count > 0)
					{
						WriteLinkMember(writer, content.TextMap["SimpleTypesTopicTitle"],
							generator.LinkManager.GenerateIdRef("Simple Types", source));
					}
					writer.WriteEndElement();
					status = LayoutGenerator.PropertyStatus.Written;
					break;
			}
			return status;
		};

		/// <summary>
		/// Creates an instance of the class with the specified project and settings.
		/// </summary>
		/// <param name="project">A reference to the main project object.</param>
		public WebServiceReferenceContent(Project project) : base(project)
		{
			// Check the argument.
			if (project == null)
			{
				throw new ArgumentNullException("project");
			}

			// Get settings from the project.
			foreach (object output in project.GetOutputSettings())
			{
				WebServiceReferenceSettings settings = output as WebServiceReferenceSettings;
				if (settings != null)
				{
					mSettings = settings;
				}
				SchemaReferenceSettings schemaSettings = output as SchemaReferenceSettings;
				if (schemaSettings != null)
				{
					mSchemaSettings = schemaSettings;
				}
			}
			// Only the web service settings are required. Schema settings may remain null, and the
			// members that read them then throw.
			if (mSettings == null)
			{
				throw new ArgumentException("Could not locate settings in project.", "project");
			}

			Name = "Web Service Reference";
			// Initialize structures.
			mSubstitutionGroupMap = new Dictionary<string, List<SchemaParticle>>();
			System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

			// SchemaReferenceContent can optionally autonumber topics, but Web services will not.
			AutonumberTopics = false;

			// Initialize here in case sources need to be cached for linking.
			mNamespaceToSourceMap = new Dictionary<string, Source>();
			mFriendlyIdMap = new Dictionary<string, string>();

			mProject = project;
			mSources = project.Sources;
			mTextMap = WebServiceSource.GetLanguageText(project.Language);
		}
		#endregion
		#region Instance Methods
		/// <summary>
		/// Creates an instance of the class with the specified project and settings.
		/// </summary>
		/// <param name="project">A reference to the main project object.</param>
		/// <param name="settings">A reference to a WebServiceReferenceSettings object.</param>
		public WebServiceReferenceContent(Project project, WebServiceReferenceSettings settings) : base(project)
		{
			// Check the arguments.
			if (project == null)
			{
				throw new ArgumentNullException("project");
			}
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			Name = "Web Service Reference";
			// Initialize structures.
			mSubstitutionGroupMap = new Dictionary<string, List<SchemaParticle>>();
			System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

			// SchemaReferenceContent can optionally autonumber topics, but Web services will not.
			AutonumberTopics = false;

			// Initialize here in case sources need to be cached for linking.
			mNamespaceToSourceMap = new Dictionary<string, Source>();
			mFriendlyIdMap = new Dictionary<string, string>();

			// This constructor never sets the schema settings. Members that read them need those
			// settings to be assigned some other way.
			mSettings = settings;
			mProject = project;
			mSources = project.Sources;
			mTextMap = WebServiceSource.GetLanguageText(project.Language);
		}
		#endregion
		#region Static Methods
		/// <summary>
		/// Gets controls to display in the options dialog for the range of sources.
		/// </summary>
		/// <param name="sources">An object that contains the list of sources.</param>
		/// <param name="options">A collection to which controls are added.</param>
		public static void GetOptionsControls(List<Source> sources, List<IOptionsControl> options)
		{
			bool serviceFound = false;
			bool methodFound = false;
			foreach (Source source in sources)
			{
				WebServiceSource service = source as WebServiceSource;
				if (service != null)
				{
					serviceFound = true;
					// The method options are offered only when at least one service has methods
					// that are not all excluded.
					if (!service.ExcludeAllMethods && service.Methods.Count > 0)
					{
						methodFound = true;
					}
				}
			}
			if (serviceFound)
			{
				options.Add(new WebServiceOptionsControl());
			}
			if (methodFound)
			{
				options.Add(new MethodOptionsControl());
			}
		}
		#endregion
		#region Instance Methods
		#region Source Mapping
		private void MapSourceItems(WebServiceSource source)
		{
			// Generate topic identifiers for each of the component items.
			if (!object.ReferenceEquals(mSource, source))
			{
				mSource = source;
				// Create an internal content object to use for generating elements, attributes, and types for WSDL's embedded schemas.
				// This is needed for considering grouping settings that may be set in the schema settings.
				mSchemaContent = (new XsdSource()).CreateReferenceContent(mProject) as SchemaReferenceContent;
				mSchemaContent.OmitPrefixes = !mSettings.IncludePrefixOnObjects;
				// Both maps are cleared before they are refilled. Otherwise entries from an
				// earlier source would stay in the maps, and the first-wins rule for namespaces
				// would keep them.
				mSubstitutionGroupMap.Clear();
				mNamespaceToSourceMap.Clear();
				// The service's own items are mapped first, so that its namespaces (a REST response's
				// empty one among them) resolve to its own topics, not to another source's.
				// Map items in the list, even if they are set to be excluded.
				MapSchemaItems(source);
				// The xsd:any and xsd:anyAttribute references can refer to global elements within namespaces imported or included
				// in other sources.  Create a mapping of namespaces to sources so that we can create links between actual
				// elements and references to them via xsd:any and xsd:anyAttribute.
				foreach (Source candidateSource in mSources)
				{
					// Items in the Web service's schema are mapped already, avoid doing them twice.
					if (!object.ReferenceEquals(candidateSource, source))
					{
						SchemaSource schema = candidateSource as SchemaSource;
						// Don't map Web service schemas that are not explictly referred to with xsd:any or xsd:anyAttribute.
						if (schema != null && schema.AllowNamespaceReferences)
						{
							MapSchemaItems(schema);
						}
						// If it's a Web service source, look for merged Web services.
						if (candidateSource.IncludeCommonTypesOnly)
						{
							foreach (SchemaSource schemaSource in candidateSource.MergedSources)
							{
								MapSchemaItems(schemaSource);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates entries for all items within a Web service's embedded schemas.
		/// </summary>
		/// <param name="schema">A reference to the ISchemaSource object for which items are mapped.</param>
		private void MapSchemaItems(ISchemaSource schema)
		{
			Source parent = schema as Source;
			foreach (SchemaElement element in schema.Elements)
			{
				// A null namespace is stored under the empty-string key. The GetSource lookups use
				// the same rule, so items without a namespace resolve consistently.
				string ns = element.Namespace == null ? string.Empty : element.Namespace;
				// Match the namespace to the source, use first one in case more than one is used
				// (e.g., name of a source, name of a merged source, name of an included schema).
				if (!mNamespaceToSourceMap.ContainsKey(ns))
				{
					mNamespaceToSourceMap.Add(ns, parent);
				}
				// Remember that a head element might be in a different schema from its substituters,
				// so we need to create a mapping between each element and its substituters.
				if (!element.IsLocal && element.Head != null)
				{
					if (!mSubstitutionGroupMap.ContainsKey(element.Head))
					{
						mSubstitutionGroupMap.Add(element.Head, new List<SchemaParticle>());
					}
					mSubstitutionGroupMap[element.Head].Add(element);
				}
			}
			foreach (SchemaAttribute attribute in schema.Attributes)
			{
				string ns = attribute.Namespace == null ? string.Empty : attribute.Namespace;
				// Match the namespace to the source, use first one in case more than one is used
				// (e.g., name of a source, name of a merged source, name of an included schema).
				if (!mNamespaceToSourceMap.ContainsKey(ns))
				{
					mNamespaceToSourceMap.Add(ns, parent);
				}
			}
			foreach (SchemaSimpleType type in schema.SimpleTypes)
			{
				string ns = type.Namespace == null ? string.Empty : type.Namespace;
				// Match the namespace to the source, use first one in case more than one is used
				// (e.g., name of a source, name of a merged source, name of an included schema).
				if (!mNamespaceToSourceMap.ContainsKey(ns))
				{
					mNamespaceToSourceMap.Add(ns, parent);
				}
			}
			foreach (SchemaComplexType type in schema.ComplexTypes)
			{
				string ns = type.Namespace == null ? string.Empty : type.Namespace;
				// Match the namespace to the source, use first one in case more than one is used
				// (e.g., name of a source, name of a merged source, name of an included schema).
				if (!mNamespaceToSourceMap.ContainsKey(ns))
				{
					mNamespaceToSourceMap.Add(ns, parent);
				}
			}
		}
		#endregion

		/// <summary>
		/// Gets or sets the source based on that source's name.
		/// </summary>
		public override string Source
		{
			get { return mSourceName; }
			set { mSourceName = value; }
		}

		/// <summary>
		/// Generates combined topic output during a project generation for a source corresponding to the Source property.
		/// </summary>
		/// <param name="sources">A list of Source objects.</param>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		public override void Map(List<Source> sources, XmlWriter writer)
		{
			if (sources == null)
			{
				throw new ArgumentNullException("sources");
			}
			if (mSourceName == null)
			{
				throw new InvalidOperationException("Source property must be set.");
			}
			mSources = sources;
			mSourceMap = MakeSourceMap(sources);
			// The source name must match a name in the list. A missing name throws
			// KeyNotFoundException, and a source that is not a WebServiceSource becomes null here,
			// which makes the next call throw ArgumentNullException.
			Map(mSourceMap[mSourceName] as WebServiceSource, writer);
		}

		/// <summary>
		/// Makes a map for sources and their names, for speedy lookup.
		/// </summary>
		/// <param name="sources">A list of Source objects.</param>
		/// <returns>A Dictionary of Source objects, indexed by name.</returns>
		private Dictionary<string, Source> MakeSourceMap(List<Source> sources)
		{
			Dictionary<string, Source> map = new Dictionary<string, Source>();
			foreach (Source source in sources)
			{
				// Source names must be unique, because Dictionary.Add throws on a duplicate key.
				map.Add(source.Name, source);
			}
			return map;
		}

		/// <summary>
		/// Maps all output from items within the specified Web service.
		/// </summary>
		/// <param name="source">A reference to the WebServiceSource object to map.</param>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		public void Map(WebServiceSource source, XmlWriter writer)
		{
			// Check the arguments.
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			MapSourceItems(source);
			// Generate all topics without taking into account the specific object types.
			GenerateAllTopics(writer, source);

			// This closes an element that the generated topics leave open, so the writer is
			// balanced when mapping finishes.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Generates output only for the schema item with the specified name.
		/// </summary>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="source">A reference to the source containing the item to write.</param>
		/// <param name="item">A reference to the IDescribable from which to generate topics.</param>
		/// <param name="forEditing">true to generated output to be edited in the content viewer, otherwise false.</param>
		/// <param name="boundAnnotationIds">A mapping of IDescribable object hash codes and annotation category counts.</param>
		/// <param name="boundAnnotations">A mapping of annotation ids and annotations.</param>
		/// <returns>The topic id corresponding to the item.</returns>
		public override string GenerateItemTopic(XmlWriter writer, Source source, IDescribable item, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
		{
			// The item map is built before the item is recognized, so the elements, attributes and
			// types passed to the schema content object below can be resolved against this
			// service.
			WebServiceSource webServiceSource = source as WebServiceSource;
			// Generate component items and parent maps.
			MapSourceItems(webServiceSource);
			// Determine the type of item by casting it to specific types.
			string id = null;
			WebServiceMethod method = item as WebServiceMethod;
			if (method != null)
			{
				// Make the method's title, for consistency.
				method.Title = string.Format(mTextMap["MethodTitle"], method.Name);
				// Use to generate property values.
				if (mItemGenerator == null || mItemGeneratorType != "Methods")
				{
					mItemGenerator = new LayoutGenerator(mProject, source, mSettings.MethodLayoutSettings, WebServiceLayoutFactory.GetMethodLayoutProperties(), mTextMap);
					mItemGenerator.WritePropertyDelegate = WriteMethodProperty;
					mItemGenerator.GetListingLengthDelegate = GetMethodListingLength;
					mItemGenerator.WriteListingPropertyDelegate = WriteMethodListingProperty;
					mItemGenerator.GetPropertyStatusDelegate = GetMethodPropertyStatus;
					mItemGenerator.BuildPropertyHeadingDelegate = BuildMethodPropertyHeading;
					mItemGeneratorType = "Methods";
				}
				id = mItemGenerator.LinkManager.GenerateIdRef(method.Name, "Methods", source);
			}
			WebServiceSource service = item as WebServiceSource;
			if (service != null)
			{
				// Make the service's title, for consistency.
				service.Title = string.Format(mTextMap["WebServiceTitle"], service.Name);
				// Use to generate property values.
				if (mItemGenerator == null || mItemGeneratorType != "Sources")
				{
					mItemGenerator = new LayoutGenerator(mProject, mSource, mSettings.WebServiceLayoutSettings, WebServiceLayoutFactory.GetWebServiceLayoutProperties(), mTextMap);
					mItemGenerator.WritePropertyDelegate = WriteWebServiceProperty;
					mItemGenerator.GetPropertyStatusDelegate = GetWebServicePropertyStatus;
					mItemGeneratorType = "Sources";
				}
				id = mItemGenerator.LinkManager.GenerateIdRef("Sources", source);
			}
			// Schema items are passed to the internal schema content object and return at once.
			// Their return value is null, because id is only set for methods and services.
			SchemaElement element = item as SchemaElement;
			if (element != null)
			{
				mSchemaContent.GenerateItemSubtopic(writer, mSource, item, mSubtopicId, forEditing, boundAnnotationIds, boundAnnotations);
				return id;
			}
			SchemaAttribute attribute = item as SchemaAttribute;
			if (attribute != null)
			{
				mSchemaContent.GenerateItemSubtopic(writer, mSource, item, mSubtopicId, forEditing, boundAnnotationIds, boundAnnotations);
				return id;
			}
			SchemaComplexType complexType = item as SchemaComplexType;
			if (complexType != null)
			{
				mSchemaContent.GenerateItemSubtopic(writer, mSource, item, mSubtopicId, forEditing, boundAnnotationIds, boundAnnotations);
				return id;
			}
			SchemaSimpleType simpleType = item as SchemaSimpleType;
			if (simpleType != null)
			{
				mSchemaContent.GenerateItemSubtopic(writer, mSource, item, mSubtopicId, forEditing, boundAnnotationIds, boundAnnotations);
				return id;
			}
			// Anything that is not a method, a service or a schema item reaches this point with no
			// id and throws.
			if (id == null)
			{
				throw new InvalidOperationException("Unrecognized item.");
			}
			// Resolve any links that may not have been resolvable in other sources.
			mItemGenerator.EnableEditing = forEditing;
			mItemGenerator.BoundAnnotationIds = boundAnnotationIds;
			mItemGenerator.BoundAnnotations = boundAnnotations;
			mItemGenerator.GenerateTopic(writer, this, item, id, null, null);
			// In editing mode, the element that the generated topic leaves open is closed here. In
			// normal mapping, the caller closes it instead.
			if (forEditing)
			{
				writer.WriteEndElement();
			}
			return id;
		}

		/// <summary>
		/// Generates summary output for all methods, elements, attributes, complex types, or simple types within the specified source.
		/// </summary>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="source">A reference to the source containing the summary.</param>
		/// <param name="itemType">The type of items for which to generate the summary.</param>
		/// <param name="forEditing">true to generated output to be edited in the content viewer, otherwise false.</param>
		/// <param name="boundAnnotationIds">A mapping of IDescribable object hash codes and annotation category counts.</param>
		/// <param name="boundAnnotations">A mapping of annotation ids and annotations.</param>
		/// <returns>The topic id corresponding to the summary.</returns>
		public override string GenerateSummaryTopic(XmlWriter writer, Source source, string itemType, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
		{
			WebServiceSource webServiceSource = source as WebServiceSource;
			// Generate component items and parent maps.
			MapSourceItems(webServiceSource);
			LayoutGenerator itemGenerator = null;
			// A clone is used so that clearing the description and renaming it for the summary
			// never changes the source object that is shared with other topics.
			WebServiceSource mergedSource = source.Clone() as WebServiceSource;
			// To make the source's heading line up with the contained items, wipe out the description.
			mergedSource.Description = DocBookFragment.Empty;
			// Make the subtopic's title, for consistency.  Note that it is the name that is actually indexed, not the title.
			mergedSource.Title = string.Format(mTextMap[itemType.Replace(" ", "") + "Title"], source.Name);
			mergedSource.Name = mTextMap[itemType.Replace(" ", "") + "TopicTitle"];
			string id = mProject.LinkManager.GenerateIdRef(itemType, source);
			// Use to generate property values.
			switch (itemType)
			{
				case "Methods":
					itemGenerator = new LayoutGenerator(mProject, source, mSettings.MethodSummaryLayoutSettings,
						WebServiceLayoutFactory.GetMethodSummaryLayoutProperties(), mTextMap);
					itemGenerator.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					break;
				case "Elements":
					// The summaries of schema items use the schema settings and the text map of
					// the internal schema content object, while the method summary uses the web
					// service settings and text map.
					itemGenerator = new LayoutGenerator(mProject, source, mSchemaSettings.ElementSummaryLayoutSettings,
						SchemaLayoutFactory.GetElementSummaryLayoutProperties(), mSchemaContent.TextMap);
					itemGenerator.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					break;
				case "Attributes":
					itemGenerator = new LayoutGenerator(mProject, source, mSchemaSettings.AttributeSummaryLayoutSettings,
						SchemaLayoutFactory.GetAttributeSummaryLayoutProperties(), mSchemaContent.TextMap);
					itemGenerator.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					break;
				case "Complex Types":
					itemGenerator = new LayoutGenerator(mProject, source, mSchemaSettings.ComplexTypeSummaryLayoutSettings,
						SchemaLayoutFactory.GetComplexTypeSummaryLayoutProperties(), mSchemaContent.TextMap);
					itemGenerator.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					break;
				case "Simple Types":
					itemGenerator = new LayoutGenerator(mProject, source, mSchemaSettings.SimpleTypeSummaryLayoutSettings,
						SchemaLayoutFactory.GetSimpleTypeSummaryLayoutProperties(), mSchemaContent.TextMap);
					itemGenerator.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					break;
				// Only the five item types handled in the cases above are accepted. Any other
				// value throws.
				default:
					throw new InvalidOperationException("Unrecognized item type: " + itemType);
			}
			// Generate the summary subtopic using the LayoutGenerator.
			itemGenerator.IsSummary = true;
			itemGenerator.EnableEditing = forEditing;
			itemGenerator.BoundAnnotationIds = boundAnnotationIds;
			itemGenerator.BoundAnnotations = boundAnnotations;
			itemGenerator.GenerateTopic(writer, this, mergedSource, id, itemType, null);
			if (forEditing)
			{
				writer.WriteEndElement();
			}
			return id;
		}

		/// <summary>
		/// Writes DocBook for the name of a type derived from its name and whether it its name is global or local.
		/// </summary>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="typeName">The qualified name of a type.</param>
		/// <param name="isComplex">A value indicating whether the type is complex or simple.</param>
		/// <param name="source">A reference to the source containing the type.</param>
		private void WriteDerivedByType(XmlWriter writer, string typeName, bool isComplex, Source source)
		{
			ItemCache items = mProject.ItemCache;
			ItemCacheMap complexTypes = items.GetItemMap("Complex Types", source);
			ItemCacheMap simpleTypes = items.GetItemMap("Simple Types", source);
			if (isComplex)
			{
				// Excluded types are formatted from their qualified name with the plain-name
				// formatter instead of from the type object. This can change how the prefix is
				// shown.
				if (complexTypes.ContainsKey(typeName) && !complexTypes[typeName].Item.Exclude)
				{
					SchemaComplexType type = complexTypes[typeName].Item as SchemaComplexType;
					typeName = FormatComplexTypeName(type, !mSettings.IncludePrefixOnObjects);
				}
				else
				{
					typeName = FormatComplexTypeName(typeName);
				}
			}
			else
			{
				if (simpleTypes.ContainsKey(typeName) && !simpleTypes[typeName].Item.Exclude)
				{
					SchemaSimpleType type = simpleTypes[typeName].Item as SchemaSimpleType;
					typeName = FormatSimpleTypeName(type, !mSettings.IncludePrefixOnObjects);
				}
				else
				{
					typeName = FormatSimpleTypeName(typeName);
				}
			}
			writer.WriteString(typeName);
		}

		/// <summary>
		/// Writes the qualified name of a parameter or return value.
		/// </summary>
		/// <param name="generator">A reference to an LayoutGenerator object.</param>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="argument">A reference to the object from which to generate the type.</param>
		private void WriteArgumentType(LayoutGenerator generator, XmlWriter writer, WebServiceArgument argument)
		{
			// A named type takes precedence over the element. When neither is set, the element
			// path writes an empty cell.
			if (!string.IsNullOrEmpty(argument.Type))
			{
				WriteTypeName(generator, writer, argument.Type);
			}
			else
			{
				WriteElementType(generator, writer, argument.Element);
			}
		}

		/// <summary>
		/// Writes the qualified name of a soap:body or soap:header element.
		/// </summary>
		/// <param name="generator">A reference to an LayoutGenerator object.</param>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="elementName">The qualified name of a global element.</param>
		private void WriteElementName(LayoutGenerator generator, XmlWriter writer, string elementName)
		{
			ItemCacheMap elements = mProject.ItemCache.GetItemMap("Elements", mSource);
			if (!string.IsNullOrEmpty(elementName) && elements.ContainsKey(elementName))
			{
				SchemaElement element = elements[elementName].Item as SchemaElement;
				// Excluded elements are written as text, because no topic exists for a link to
				// point to.
				if (element.Exclude)
				{
					writer.WriteString(FormatElementName(element, true, !mSettings.IncludePrefixOnObjects));
				}
				else
				{
					// Writes a link for the cell.
					WriteLinkElement(writer, FormatElementName(element, true, !mSettings.IncludePrefixOnObjects),
						generator.LinkManager.GenerateIdRef(element.Name, "Elements", GetSource(element)));
				}
			}
			else
			{
				WritePlainCell(writer, string.Empty);
			}
		}

		/// <summary>
		/// Writes the qualified name of the element's type.
		/// </summary>
		/// <param name="generator">A reference to an LayoutGenerator object.</param>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="elementName">The qualified name of a global element.</param>
		private void WriteElementType(LayoutGenerator generator, XmlWriter writer, string elementName)
		{
			ItemCacheMap elements = mProject.ItemCache.GetItemMap("Elements", mSource);
			if (!string.IsNullOrEmpty(elementName) && elements.ContainsKey(elementName))
			{
				SchemaElement element = elements[elementName].Item as SchemaElement;
				if (!string.IsNullOrEmpty(element.TypeName))
				{
					WriteTypeName(generator, writer, element.TypeName);
				}
				else
				{
					WriteTypeName(generator, writer, element.BaseType);
				}
			}
			else
			{
				WritePlainCell(writer, string.Empty);
			}
		}

		/// <summary>
		/// Writes the qualified name of a global complex or simple type.
		/// </summary>
		/// <param name="generator">A reference to an LayoutGenerator object.</param>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="typeName">The qualified name of a global complex or simple type.</param>
		private void WriteTypeName(LayoutGenerator generator, XmlWriter writer, string typeName)
		{
			ItemCacheMap complexTypes = mProject.ItemCache.GetItemMap("Complex Types", mSource);
			ItemCacheMap simpleTypes = mProject.ItemCache.GetItemMap("Simple Types", mSource);
			if (!string.IsNullOrEmpty(typeName))
			{
				if (complexTypes.ContainsKey(typeName))
				{
					SchemaComplexType type = complexTypes[typeName].Item as SchemaComplexType;
					if (type.Exclude)
					{
						writer.WriteString(FormatComplexTypeName(type, !mSettings.IncludePrefixOnObjects));
					}
					else
					{
						WriteLinkElement(writer, FormatComplexTypeName(type, !mSettings.IncludePrefixOnObjects),
							generator.LinkManager.GenerateIdRef(type.Name, "Complex Types", GetSource(type)));
					}
				}
				else if (simpleTypes.ContainsKey(typeName))
				{
					SchemaSimpleType type = simpleTypes[typeName].Item as SchemaSimpleType;
					if (type.Exclude)
					{
						writer.WriteString(FormatSimpleTypeName(type, !mSettings.IncludePrefixOnObjects));
					}
					else
					{
						WriteLinkElement(writer, FormatSimpleTypeName(type, !mSettings.IncludePrefixOnObjects),
							generator.LinkManager.GenerateIdRef(type.Name, "Simple Types", GetSource(type)));
					}
				}
				else
				{
					// A name that is in neither map is written as a simple type name without a
					// link. This covers built-in types.
					writer.WriteString(FormatSimpleTypeName(typeName));
				}
			}
		}

		/// <summary>
		/// Writes a description of a method's return value.
		/// </summary>
		/// <param name="writer">A reference to the XmlWriter to use for writing.</param>
		/// <param name="generator">A reference to the LayoutGenerator to use for generating output.</param>
		/// <param name="method">A reference to the WebServiceMethod for which to generate output.</param>
		/// <param name="argument">A reference to the argument returned from a method.</param>
		/// <param name="setting">A reference to the LayoutSetting object controlling writing a the listing.</param>
		/// <param name="property">A reference to the LayoutProperty containing display data for the table.</param>
		public void WriteReturnArgument(XmlWriter writer, LayoutGenerator generator, WebServiceMethod method, WebServiceArgument argument,
			LayoutSetting setting, LayoutProperty property)
		{
			ItemCacheMap complexTypeMap = mProject.ItemCache.GetItemMap("Complex Types", mSource);
			ItemCacheMap elementMap = mProject.ItemCache.GetItemMap("Elements", mSource);
			string returnTypeName;
			SchemaCompositor contentModel = null;
			for (int i = 0; i < setting.Settings.Count; i++)
			{
				WebServiceLayoutSetting variableSetting = setting.Settings[i] as WebServiceLayoutSetting;
				LayoutProperty variableProperty = property.Properties[variableSetting.PropertyType];
				switch (variableSetting.WebServicePropertyType)
				{
					case WebServiceLayoutPropertyType.Description:
						// Advise the user that a separate table precedes the subsequent table.
						bool writeBelow = false;
						// The "below" wording is used only when the setting directly after
						// Description is ContentModel and a content model exists, so the text
						// never points to a table that will not be written.
						if (i + 1 < setting.Settings.Count)
						{
							WebServiceLayoutSetting nextSetting = setting.Settings[i + 1] as WebServiceLayoutSetting;
							if (nextSetting.WebServicePropertyType == WebServiceLayoutPropertyType.ContentModel)
							{
								writeBelow = true;
							}
						}
						if (generator.EnableEditing)
						{
							writer.WriteStartElement("section");
							writer.WriteAttributeString("role", "edit");
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						}
						// The content model is found before the description is written so that the
						// description can say whether a table follows.
						contentModel = GetContentModel(argument, complexTypeMap, elementMap);
						returnTypeName = argument.Type;
						if (!string.IsNullOrEmpty(returnTypeName))
						{
							string topicRef = null;
							// Only complex types are looked up here. A return type that is not in
							// the complex type map is formatted as a complex type name and written
							// without a link.
							if (complexTypeMap.ContainsKey(returnTypeName))
							{
								SchemaComplexType returnType = complexTypeMap[returnTypeName].Item as SchemaComplexType;
								returnTypeName = FormatComplexTypeName(returnType, !mSettings.IncludePrefixOnObjects);
								if (!returnType.Exclude)
								{
									// A link is made only for types that are not excluded, because
									// excluded types have no topic. Link text with a null topic
									// reference is written as plain text.
									topicRef = generator.LinkManager.GenerateTopicReference(GetSource(returnType).Name, returnType);
								}
							}
							else
							{
								returnTypeName = FormatComplexTypeName(returnTypeName);
							}
							string linkText = Content.FormatLinkElement(returnTypeName, topicRef);
							DocBookFragment tableDescription = DocBookFragment.Format(Content.XmlEncode(
								writeBelow && contentModel != null ? TextMap["MethodTypeReturnBelow"] : TextMap["MethodTypeReturn"]),
								linkText, null, null, null);
							generator.WriteAnnotatedDocBook(writer, argument, method, variableSetting, variableProperty, tableDescription);
						}
						else if (!string.IsNullOrEmpty(argument.Element))
						{
							string returnElementName = argument.Element;
							string topicRef = null;
							if (elementMap.ContainsKey(argument.Element))
							{
								SchemaElement returnElement = elementMap[argument.Element].Item as SchemaElement;
								returnElementName = FormatElementName(returnElement, true, !mSettings.IncludePrefixOnObjects);
								if (!returnElement.Exclude)
								{
									topicRef = generator.LinkManager.GenerateTopicReference(GetSource(returnElement).Name, returnElement);
								}
							}
							else
							{
								returnElementName = FormatElementName(returnElementName);
							}
							string linkText = Content.FormatLinkElement(returnElementName, topicRef);
							DocBookFragment tableDescription = DocBookFragment.Format(Content.XmlEncode(
								writeBelow && contentModel != null ? TextMap["MethodElementReturnBelow"] : TextMap["MethodElementReturn"]),
								linkText, null, null, null);
							generator.WriteAnnotatedDocBook(writer, argument, method, variableSetting, variableProperty, tableDescription);
						}
						else
						{
							DocBookFragment tableDescription = DocBookFragment.Format(Content.XmlEncode(TextMap["MethodNonXmlReturn"]),
								method.OutputUse, null, null, null);
							generator.WriteAnnotatedDocBook(writer, argument, method, variableSetting, variableProperty, tableDescription);
						}
						if (generator.EnableEditing)
						{
							writer.WriteEndElement();
						}
						break;
					case WebServiceLayoutPropertyType.ContentModel:
						contentModel = GetContentModel(argument, complexTypeMap, elementMap);
						if (contentModel != null)
						{
							// The content model table uses the column property of this setting
							// rather than the outer property, so its columns follow the nested
							// settings.
							WriteContentModel(writer, generator, variableSetting, property.Properties[variableSetting.PropertyType],
								contentModel.Particles);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Gets the content model for an argument to a method.
		/// </summary>
		/// <param name="argument">The argument to a method.</param>
		/// <param name="complexTypeMap">A mapping of complex type names to complex type objects.</param>
		/// <param name="elementMap">A mapping of element names to element objects.</param>
		/// <returns>A SchemaCompositor object representing the content model.</returns>
		private SchemaCompositor GetContentModel(WebServiceArgument argument, ItemCacheMap complexTypeMap, ItemCacheMap elementMap)
		{
			// The type takes precedence over the element. An argument that has a type is never
			// resolved through its element, even when both are set.
			if (!string.IsNullOrEmpty(argument.Type))
			{
				// The content model may be directly referenced in the complex type's content model. 
				if (complexTypeMap.ContainsKey(argument.Type))
				{
					SchemaComplexType complexType = complexTypeMap[argument.Type].Item as SchemaComplexType;
					if (complexType.ContentModel != null)
					{
						return complexType.ContentModel;
					}
				}
			}
			else if (!string.IsNullOrEmpty(argument.Element))
			{
				// The content model may be directly referenced in the element's content model.
				if (elementMap.ContainsKey(argument.Element))
				{
					SchemaElement element = elementMap[argument.Element].Item as SchemaElement;
					// The element's own inline content model takes precedence. Its named complex
					// type is used only when the element defines no content model of its own.
					if (element.ContentModel != null)
					{
						return element.ContentModel;
					}
					else if (element.TypeName != null && complexTypeMap.ContainsKey(element.TypeName))
					{
						// The content model also may be referenced in the element's referenced complex type's content model.
						SchemaComplexType complexType = complexTypeMap[element.TypeName].Item as SchemaComplexType;
						if (complexType.ContentModel != null)
						{
							return complexType.ContentModel;
						}
					}
				}
			}
			// Null means there is no content model to describe, either because nothing matched in
			// the maps or because the matched item has no model. Callers then skip the table.
			return null;
		}

		/// <summary>
		/// Writes the description of a content model.
		/// </summary>
		/// <param name="writer">A reference to the XmlWriter to use for writing.</param>
		/// <param name="generator">A reference to the LayoutGenerator to use for generating output.</param>
		/// <param name="setting">A reference to the LayoutSetting object controlling writing a the listing.</param>
		/// <param name="property">A reference to the LayoutProperty containing display data for the table.</param>
		/// <param name="particles">A reference to list of SchemaParticles comprising the content model.</param>
		private void WriteContentModel(XmlWriter writer, LayoutGenerator generator, LayoutSetting setting, LayoutProperty property, List<SchemaParticle> particles)
		{
			OrderedDictionary<string, LayoutProperty> properties = property.Properties;
			// Start the DocBook table.
			// Set the class attribute to "grouped" so that it can display groups of name/type/annotations.
			writer.WriteStartElement("informaltable");
			writer.WriteAttributeString("class", "grouped");
			// Set column widths to be the same as specified in the main property.
			foreach (WebServiceLayoutSetting childSetting in setting.Settings)
			{
				// Each column setting writes one width entry, so the number of widths always
				// equals the number of heading and body cells.
				Content.WriteColumnWidthElement(writer, string.Format("{0}%", childSetting.Width));
			}
			writer.WriteStartElement("thead");
			writer.WriteStartElement("tr");
			// List headings in the order specified in the settings.  Ignore any extra settings.
			foreach (LayoutSetting propertySetting in setting.Settings)
			{
				// A column setting with no matching property throws, so a misnamed setting is
				// reported instead of producing a table with a missing column.
				if (!properties.ContainsKey(propertySetting.PropertyType))
				{
					throw new InvalidOperationException(
						string.Format("Unknown property {0} of listing {1}", propertySetting.PropertyType, setting.PropertyType));
				}
				LayoutProperty childProperty = properties[propertySetting.PropertyType];
				Content.WriteColumnHeadingElement(writer, generator.BuildHeading(this, propertySetting, childProperty, null));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteStartElement("tbody");
			WriteParticles(writer, generator, setting, property, particles, 0, false);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		#region Map Document Generation
		/// <summary>
		/// Writes all non-empty Methods topics for the specified source.
		/// </summary>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="source">A reference to the source containing the method topics.</param>
		private void MapMethodTopics(XmlWriter writer, WebServiceSource source)
		{
			// Nothing is written when all methods are excluded or when there are none, so no empty
			// summary topic is produced.
			if (!source.ExcludeAllMethods && source.Methods.Count > 0)
			{
				GenerateSummaryTopic(writer, source, "Methods", false, null, null);
				foreach (WebServiceMethod method in source.Methods)
				{
					if (!method.Exclude)
					{
						GenerateItemTopic(writer, source, method, false, null, null);
						// Each item topic is left open by GenerateItemTopic and closed here, and
						// the summary topic is closed after the loop.
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}
		}
		#endregion

		#region Item Lookup
		/// <summary>
		/// Gets the source corresponding to the namespace of the specified element.
		/// </summary>
		/// <param name="element">A reference to a SchemaElement.</param>
		/// <returns>A reference to a Source, or null if the source is not found.</returns>
		private Source GetSource(SchemaElement element)
		{
			// A null namespace is looked up under the empty string, matching MapSchemaItems. Null
			// is returned for an unmapped namespace, and callers that use Name on the result need
			// a mapped namespace.
			string ns = element.Namespace == null ? string.Empty : element.Namespace;
			if (mNamespaceToSourceMap.ContainsKey(ns))
			{
				return mNamespaceToSourceMap[ns];
			}
			return null;
		}

		/// <summary>
		/// Gets the source corresponding to the namespace of the specified attribute.
		/// </summary>
		/// <param name="attribute">A reference to a SchemaAttribute.</param>
		/// <returns>A reference to a Source, or null if the source is not found.</returns>
		private Source GetSource(SchemaAttribute attribute)
		{
			string ns = attribute.Namespace == null ? string.Empty : attribute.Namespace;
			if (mNamespaceToSourceMap.ContainsKey(ns))
			{
				return mNamespaceToSourceMap[ns];
			}
			return null;
		}

		/// <summary>
		/// Gets the source corresponding to the namespace of the specified simple type.
		/// </summary>
		/// <param name="type">A reference to a SchemaSimpleType.</param>
		/// <returns>A reference to a Source, or null if the source is not found.</returns>
		private Source GetSource(SchemaSimpleType type)
		{
			string ns = type.Namespace == null ? string.Empty : type.Namespace;
			if (mNamespaceToSourceMap.ContainsKey(ns))
			{
				return mNamespaceToSourceMap[ns];
			}
			return null;
		}

		/// <summary>
		/// Gets the source corresponding to the namespace of the specified complexType.
		/// </summary>
		/// <param name="type">A reference to a SchemaComplexType.</param>
		/// <returns>A reference to a Source, or null if the source is not found.</returns>
		private Source GetSource(SchemaComplexType type)
		{
			string ns = type.Namespace == null ? string.Empty : type.Namespace;
			if (mNamespaceToSourceMap.ContainsKey(ns))
			{
				return mNamespaceToSourceMap[ns];
			}
			return null;
		}
		#endregion
		#region Queries
		/// <summary>
		/// Gets information about generated topics, using the specified source as context.
		/// </summary>
		/// <param name="source">A reference to a Source object.</param>
		/// <param name="showFiltered">true if topics for filtered items should be included in output, otherwise false.</param>
		/// <returns>A list of Topic objects, or null if no topics are to be generated.</returns>
		public override List<Topic> GetTopics(Source source, bool showFiltered)
		{
			// Needed to get generation settings from the Web service source.
			MapSourceItems(source as WebServiceSource);

			List<Topic> topics = new List<Topic>();
			Topic topic = new Topic();
			topic.Title = source.Name;
			topic.Context = source;
			topic.Source = source;
			topic.Id = mProject.LinkManager.GenerateId("Sources", source);
			topic.TopicType = TopicType.Source;
			topics.Add(topic);
			// Generate topics for each setting subtopic we'll actually be using.
			List<LayoutSetting> settings = source.GetItemSettings(mProject, "Sources");
			foreach (LayoutSetting subtopic in settings)
			{
				if (subtopic.MakeSubtopic)
				{
					topic = new Topic();
					topic.Title = subtopic.Heading;
					topic.Context = source;
					topic.Source = source;
					topic.Id = mProject.LinkManager.GenerateSubtopicId(subtopic.Id, null, "Sources", source);
					topic.Level = 1;
					topic.TopicType = TopicType.SubtopicSource;
					topic.SubtopicId = subtopic.Id;
					topics.Add(topic);
				}
			}

			// Create a topic for each summary inside a namespace, using a localized name if possible, then list each item of that type.
			List<string> topLevelTypes = source.GetTopLevelItemTypes();
			foreach (string topItemType in topLevelTypes)
			{
				// Item types whose items are all filtered get no group topic at all.
				if (source.AllItemsFiltered(topItemType))
				{
					continue;
				}
				// Don't generate namespace topics if there are none left after filtering.  We have to check this here because that's how much information we have.
				if (topItemType == "Attributes" && mSchemaSettings.OmitAttributeTopics)
				{
					continue;
				}
				// Retrieve items at the input level of aggregation.
				List<IDescribable> topItems = source.GetTopLevelItems(topItemType);
				if (topItems.Count > 0)
				{
					topic = new Topic();
					topic.Title = topItemType;
					topic.Context = topItemType;
					topic.Source = source;
					topic.Id = mProject.LinkManager.GenerateId(topItemType, source);
					topic.Level = 1;
					topic.TopicType = TopicType.Group;
					topics.Add(topic);

					// Create topics for the summary subtopic corresponding to the list of items at this level (Namespace, Global Elements, etc.)
					// Generate topics for each setting subtopic we'll actually be using.
					List<LayoutSetting> summarySettings = source.GetSummarySettings(mProject, topItemType);
					foreach (LayoutSetting subtopic in summarySettings)
					{
						if (subtopic.MakeSubtopic)
						{
							topic = new Topic();
							topic.Title = subtopic.Heading;
							topic.Context = topItemType;
							topic.Source = source;
							topic.Id = mProject.LinkManager.GenerateSubtopicId(subtopic.Id, null, topItemType, source);
							topic.Level = 2;
							topic.TopicType = TopicType.SubtopicGroup;
							topic.SubtopicId = subtopic.Id;
							topics.Add(topic);
						}
					}
					if (topItemType == "Elements" && mSchemaSettings.GroupLocalElementsByParent)
					{
						// Otherwise, generate a topic for each item it contains (Element, Simple Type, etc.)
						foreach (SchemaElement child in topItems)
						{
							// Filter this type.
							if (child.IsLocal && child.ParentType != "Element Groups")
							{
								continue;
							}
							// Respect the filter setting.
							if (child.Exclude && !showFiltered)
							{
								continue;
							}
							topic = new Topic();
							topic.Title = FormatElementName(child, true, !mSchemaSettings.IncludePrefixOnObjects);
							topic.Context = child;
							topic.Source = source;
							topic.Id = mProject.LinkManager.GenerateId(child.Name, topItemType, source);
							topic.Level = 2;
							topic.TopicType = TopicType.Item;
							topics.Add(topic);
							// Generate topics for each setting subtopic we'll actually be using.
							List<LayoutSetting> childSettings = source.GetItemSettings(mProject, topItemType);
							foreach (LayoutSetting subtopic in childSettings)
							{
								if (subtopic.MakeSubtopic)
								{
									topic = new Topic();
									topic.Title = subtopic.Heading;
									topic.Context = child;
									topic.Source = source;
									topic.Id = mProject.LinkManager.GenerateSubtopicId(subtopic.Id, child.Name, topItemType, source);
									topic.Level = 3;
									topic.TopicType = TopicType.SubtopicItem;
									topic.SubtopicId = subtopic.Id;
									topics.Add(topic);
								}
							}
							// Generate subtopics for any local elements and attributes defined within this element, recursively.
							if (child.ParentType == "Element Groups")
							{
								// Members of an element group look for their local children under
								// the group's name and type, while other elements use their own
								// qualified name as the parent.
								GetLocalTopics(source, child.ContentModel, child.Attributes, child.ParentName, child.ParentType, string.Empty, topics, 3);
							}
							else
							{
								GetLocalTopics(source, child.ContentModel, child.Attributes, child.QualifiedName, "Elements", string.Empty, topics, 3);
							}
						}
					}
					else if (topItemType == "Attributes" && mSchemaSettings.GroupLocalAttributesByParent)
					{
						foreach (SchemaAttribute child in topItems)
						{
							// Filter this type.
							if (child.IsLocal && child.ParentType != "Attribute Groups")
							{
								continue;
							}
							// Respect the filter setting.
							if (child.Exclude && !showFiltered)
							{
								continue;
							}
							topic = new Topic();
							topic.Title = FormatAttributeName(child, true, !mSchemaSettings.IncludePrefixOnObjects);
							topic.Context = child;
							topic.Source = source;
							topic.Id = mProject.LinkManager.GenerateId(child.Name, topItemType, source);
							topic.Level = 2;
							topic.TopicType = TopicType.Item;
							topics.Add(topic);
							// Generate topics for each setting subtopic we'll actually be using.
							List<LayoutSetting> childSettings = source.GetItemSettings(mProject, topItemType);
							foreach (LayoutSetting subtopic in childSettings)
							{
								if (subtopic.MakeSubtopic)
								{
									topic = new Topic();
									topic.Title = subtopic.Heading;
									topic.Context = child;
									topic.Source = source;
									topic.Id = mProject.LinkManager.GenerateSubtopicId(subtopic.Id, child.Name, topItemType, source);
									topic.Level = 3;
									topic.TopicType = TopicType.SubtopicItem;
									topic.SubtopicId = subtopic.Id;
									topics.Add(topic);
								}
							}
						}
					}
					else if (topItemType == "Complex Types" &&
						(mSchemaSettings.GroupLocalAttributesByParent || mSchemaSettings.GroupLocalElementsByParent))
					{
						foreach (SchemaComplexType child in topItems)
						{
							// Respect the filter setting.
							if (child.Exclude && !showFiltered)
							{
								continue;
							}
							topic = new Topic();
							topic.Title = FormatComplexTypeName(child, !mSchemaSettings.IncludePrefixOnObjects);
							topic.Context = child;
							topic.Source = source;
							topic.Id = mProject.LinkManager.GenerateId(child.Name, topItemType, source);
							topic.Level = 2;
							topic.TopicType = TopicType.Item;
							topics.Add(topic);
							// Generate topics for each setting subtopic we'll actually be using.
							List<LayoutSetting> childSettings = source.GetItemSettings(mProject, topItemType);
							foreach (LayoutSetting subtopic in childSettings)
							{
								if (subtopic.MakeSubtopic)
								{
									topic = new Topic();
									topic.Title = subtopic.Heading;
									topic.Context = child;
									topic.Source = source;
									topic.Id = mProject.LinkManager.GenerateSubtopicId(subtopic.Id, child.Name, topItemType, source);
									topic.Level = 3;
									topic.TopicType = TopicType.SubtopicItem;
									topic.SubtopicId = subtopic.Id;
									topics.Add(topic);
								}
							}
							GetLocalTopics(source, child.ContentModel, child.Attributes, child.QualifiedName, "Complex Types", string.Empty, topics, 3);
						}
					}
					else
					{
						foreach (IDescribable child in topItems)
						{
							// Respect the filter setting.
							if (child.Exclude && !showFiltered)
							{
								continue;
							}
							topic = new Topic();
							switch (topItemType)
							{
								case "Elements":
									topic.Title = FormatElementName(child as SchemaElement, true, !mSchemaSettings.IncludePrefixOnObjects);
									break;
								case "Attributes":
									topic.Title = FormatAttributeName(child as SchemaAttribute, true, !mSchemaSettings.IncludePrefixOnObjects);
									break;
								case "Simple Types":
									topic.Title = FormatSimpleTypeName(child as SchemaSimpleType, !mSchemaSettings.IncludePrefixOnObjects);
									break;
								case "Complex Types":
									topic.Title = FormatComplexTypeName(child as SchemaComplexType, !mSchemaSettings.IncludePrefixOnObjects);
									break;
								default:
									topic.Title = child.Name;
									break;
							}
							topic.Context = child;
							topic.Source = source;
							topic.Id = mProject.LinkManager.GenerateId(child.Name, topItemType, source);
							topic.Level = 2;
							topic.TopicType = TopicType.Item;
							topics.Add(topic);
							// Generate topics for each setting subtopic we'll actually be using.
							List<LayoutSetting> childSettings = source.GetItemSettings(mProject, topItemType);
							foreach (LayoutSetting subtopic in childSettings)
							{
								if (subtopic.MakeSubtopic)
								{
									topic = new Topic();
									topic.Title = subtopic.Heading;
									topic.Context = child;
									topic.Source = source;
									topic.Id = mProject.LinkManager.GenerateSubtopicId(subtopic.Id, child.Name, topItemType, source);
									topic.Level = 3;
									topic.TopicType = TopicType.SubtopicItem;
									topic.SubtopicId = subtopic.Id;
									topics.Add(topic);
								}
							}
							// Local topics are collected here only for elements and complex types.
							// Other item types have no content model to walk.
							if (mSchemaSettings.GroupLocalAttributesByParent || mSchemaSettings.GroupLocalElementsByParent)
							{
								switch (topItemType)
								{
									case "Elements":
										SchemaElement element = child as SchemaElement;
										GetLocalTopics(source, element.ContentModel, element.Attributes, element.ParentName, element.ParentType, element.Path, topics, 3);
										break;
									case "Complex Types":
										SchemaComplexType complexType = child as SchemaComplexType;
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
		/// Gets information about generated topics for local elements and attributes.
		/// </summary>
		/// <param name="source">A reference to the Source representing the document.</param>
		/// <param name="topics">A reference to the object into which topics are added.</param>
		/// <param name="level">The recursion level, starting with each recursion passing the previous level plus one.</param>
		/// <param name="compositor">A reference to a SchemaCompositor representing the root compositor element of the content model.</param>
		/// <param name="attributes">A reference to the list of attributes that are used within the original element type.</param>
		/// <param name="parentName">The local name of the local element represented by the content model.</param>
		/// <param name="parentType">The type of parent represented by the content model.</param>
		/// <param name="elementPath">The path to be used if local elements with the same name are filtered inconsistently.</param>
		private void GetLocalTopics(Source source, SchemaCompositor compositor, List<SchemaAttribute> attributes, string parentName,
			string parentType, string elementPath, List<Topic> topics, int level)
		{
			Topic topic;
			// Add the top-level subtopics.
			if (mSchemaSettings.GroupLocalAttributesByParent && attributes != null)
			{
				// Create a topic for each attribute in the set.
				foreach (SchemaAttribute attribute in attributes)
				{
					// An attribute is listed only when it is local and declared directly by this
					// parent, which is matched by both name and parent type.
					if (attribute.IsLocal && attribute.ParentType == parentType && attribute.ParentName == parentName)
					{
						topic = new Topic();
						topic.Title = FormatAttributeName(attribute, true, !mSchemaSettings.IncludePrefixOnObjects);
						topic.Context = attribute;
						topic.Source = source;
						topic.Id = mProject.LinkManager.GenerateId(attribute.Name, "Attributes", source);
						topic.Level = 3;
						topic.TopicType = TopicType.Item;
						topics.Add(topic);
						List<LayoutSetting> itemSettings = source.GetItemSettings(mProject, "Attributes");
						foreach (LayoutSetting subtopic in itemSettings)
						{
							if (subtopic.MakeSubtopic)
							{
								topic = new Topic();
								topic.Title = subtopic.Heading;
								topic.Context = attribute;
								topic.Source = source;
								topic.Id = mProject.LinkManager.GenerateSubtopicId(subtopic.Id, attribute.Name, "Attributes", source);
								topic.Level = level + 1;
								topic.TopicType = TopicType.SubtopicItem;
								topic.SubtopicId = subtopic.Id;
								topics.Add(topic);
							}
						}
					}
				}
			}
			ItemCacheMap elementMap = mProject.ItemCache.GetItemMap("Elements", mSource);
			if (compositor != null)
			{
				foreach (SchemaParticle particle in compositor.Particles)
				{
					SchemaElement element = particle as SchemaElement;
					if (element != null)
					{
						if (mSchemaSettings.GroupLocalElementsByParent && element.IsLocal &&
							element.ParentName == parentName && element.ParentType == parentType && element.Path == elementPath &&
							!mProject.LinkManager.IsTopicIdDefined(element.Name, "Elements", source))
						{
							// Create a topic for each subelement in the set.
							if (element.IsReference && elementMap.ContainsKey(element.QualifiedName))
							{
								element = elementMap[element.QualifiedName].Item as SchemaElement;
							}
							if (!element.Exclude)
							{
								topic = new Topic();
								topic.Title = FormatElementName(element, true, !mSchemaSettings.IncludePrefixOnObjects);
								topic.Context = element;
								topic.Source = source;
								topic.Id = mProject.LinkManager.GenerateId(element.Name, "Elements", source);
								topic.Level = level;
								topic.TopicType = TopicType.Item;
								topics.Add(topic);
								List<LayoutSetting> itemSettings = source.GetItemSettings(mProject, "Elements");
								foreach (LayoutSetting subtopic in itemSettings)
								{
									if (subtopic.MakeSubtopic)
									{
										topic = new Topic();
										topic.Title = subtopic.Heading;
										topic.Context = element;
										topic.Source = source;
										topic.Id = mProject.LinkManager.GenerateSubtopicId(subtopic.Id, element.Name, "Elements", source);
										topic.Level = level + 1;
										topic.TopicType = TopicType.SubtopicItem;
										topic.SubtopicId = subtopic.Id;
										topics.Add(topic);
									}
								}
								// Each level down adds the element's local name to the path. For
								// example, "" becomes "/order" and then "/order/item", which keeps
								// local elements with the same name apart.
								GetLocalTopics(source, element.ContentModel, element.Attributes, parentName, parentType, elementPath + "/" + element.LocalName, topics, level + 1);
							}
						}
					}
					else
					{
						// Nested compositors are flattened at the same level and path. Their
						// attributes are passed as null because only elements carry attributes
						// here.
						GetLocalTopics(source, particle as SchemaCompositor, null, parentName, parentType, elementPath, topics, level);
					}
				}
			}
		}

		/// <summary>
		/// Determines whether individual items are to be output as a merged topic.  Interactive programs can use this when presenting users with a list of items to include or skip.
		/// </summary>
		/// <param name="itemType">The type of item to test for merging.</param>
		/// <returns>true if the items should be output as merged topic, false if they should be output as separate topics.</returns>
		public override bool AreTopicsMerged(string itemType)
		{
			switch (itemType)
			{
				case "Methods":
					return mSettings.MergeMethodTopics;
				case "Elements":
					return mSchemaSettings.MergeElementTopics;
				case "Attributes":
					return mSchemaSettings.MergeAttributeTopics;
				case "Complex Types":
					return mSchemaSettings.MergeComplexTypeTopics;
				case "Simple Types":
					return mSchemaSettings.MergeSimpleTypeTopics;
			}
			// Item types that are not listed are never merged.
			return false;
		}
		#endregion
		#region Content Model
		/// <summary>
		/// Writes text elements and topic references for component items.
		/// </summary>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="generator">A reference to an LayoutGenerator object.</param>
		/// <param name="setting">A reference to the LayoutSetting of the listing.</param>
		/// <param name="property">A reference to the LayoutProperty of the listing.</param>
		/// <param name="particles">A reference to a SchemaCompositor object.</param>
		/// <param name="level">The relative nesting depth of the current item.  Starts at 0 for the topmost element's immediate children.</param>
		/// <param name="isSubstitutionGroup">true if the particles are members of a substitution group, otherwise false.</param>
		private void WriteParticles(XmlWriter writer, LayoutGenerator generator, LayoutSetting setting, LayoutProperty property,
			List<SchemaParticle> particles, int level, bool isSubstitutionGroup)
		{
			// Creating more instance variables creates more dependencies.  This does mean the arguments get a little long.
			ItemCacheMap elementMap = mProject.ItemCache.GetItemMap("Elements", mSource);
			ItemCacheMap complexTypeMap = mProject.ItemCache.GetItemMap("Complex Types", mSource);
			ItemCacheMap simpleTypeMap = mProject.ItemCache.GetItemMap("Simple Types", mSource);

			// Every compositor row that opens a group also gets a matching "endGroup" row below,
			// under the same condition. The "startGroupN" and
			// "endGroupN" classes therefore always come in pairs for the grouped table styling.

			OrderedDictionary<string, LayoutProperty> properties = property.Properties;

			// Gather information about the particle for filling in cells.
			foreach (SchemaParticle particle in particles)
			{
				// If there's an element link element to refer to the item, set href to the link id.
				string elementRef = null;
				// If there's a type link element to refer to the item for the type, set href to the link id.
				string typeRef = null;
				string type = null;
				string derivedBySuffix = null;
				// minOccurs xsd:nonNegativeInteger
				// maxOccurs xsd:nonNegativeInteger | xsd:token
				string occurrences = null;
				string required = null;
				string nillable = null;
				string name = particle.Name;
				string defaultValue = string.Empty;
				DocBookFragment description = particle.Description;
				SchemaCompositor compositor = null;

				SchemaElement element = particle as SchemaElement;
				// Write minOccurs and maxOccurs as readable text.
				if (particle.MinOccurs == 0)
				{
					// An unbounded maxOccurs is represented as int.MaxValue. Each of the four
					// format strings receives both the minimum and the maximum, so a text entry
					// can choose which of the two values it shows.
					if (particle.MaxOccurs == int.MaxValue)
					{
						occurrences = string.Format(TextMap["MethodArgumentZeroMinOccursInfiniteMaxOccurs"], particle.MinOccurs, particle.MaxOccurs);
					}
					else
					{
						occurrences = string.Format(TextMap["MethodArgumentZeroMinOccursFiniteMaxOccurs"], particle.MinOccurs, particle.MaxOccurs);
					}
				}
				else
				{
					if (particle.MaxOccurs == int.MaxValue)
					{
						occurrences = string.Format(TextMap["MethodArgumentNonZeroMinOccursInfiniteMaxOccurs"], particle.MinOccurs, particle.MaxOccurs);
					}
					else
					{
						occurrences = string.Format(TextMap["MethodArgumentNonZeroMinOccursFiniteMaxOccurs"], particle.MinOccurs, particle.MaxOccurs);
					}
				}
				// Write required/optional as good grammar.
				required = particle.MinOccurs > 0 ? TextMap["MethodArgumentRequiredTrue"] : TextMap["MethodArgumentRequiredFalse"];
				if (element != null)
				{
					string elementName = element.QualifiedName;
					// The substitution group map is keyed by the head element's name only, not its
					// namespace. Substituters defined in any mapped source are gathered under the
					// same key.
					if (!isSubstitutionGroup && mSubstitutionGroupMap.ContainsKey(element.Name))
					{
						// If the element is a substitutionGroup head element, then generate an extensible set of elements, using
						// only the name as the set identifier (namespaces could be the same but not part of the same substitution
						// group, and we don't need to know where they came from if they substitute for the same element).
						// The map also includes any substituters defined within this schema.  Note that the structure
						// of the output is the same as a choice in a content model, because either one of the elements can be chosen for the instance.
						compositor = new SchemaCompositor();
						compositor.CompositorType = SchemaCompositorType.Choice;
						// A substitution group is shown as an optional single choice (minOccurs 0,
						// maxOccurs 1), whatever the occurrence settings of the head element are.
						compositor.MinOccurs = 0;
						compositor.MaxOccurs = 1;
						// The list of substituters is copied so that inserting the head element
						// below does not change the list held in the shared map.
						compositor.Particles = new List<SchemaParticle>(mSubstitutionGroupMap[element.Name].ToArray());
						// If it's a non-abstract head element, insert it into the choice also, at the top.
						if (elementMap.ContainsKey(elementName) && !(elementMap[elementName].Item as SchemaElement).IsAbstract)
						{
							// A non-abstract head can itself appear in an instance, so it is
							// listed first among the choices. Abstract heads appear only through
							// their substituters.
							compositor.Particles.Insert(0, element);
						}
						// The row name of a substitution group is the compositor type text, the
						// same as for a real choice in the content model.
						name = compositor.CompositorType.ToString();
					}
					else
					{
						if (elementMap.ContainsKey(elementName))
						{
							// When the particle is a reference, it is replaced by the global
							// element from the cache, so the name, type, default value and
							// description come from the definition rather than from the reference.
							element = elementMap[elementName].Item as SchemaElement;
						}
						// Don't include abstract elements in the output.
						if (!element.IsAbstract)
						{
							defaultValue = element.DefaultValue;
							// Create a link for the element itself if it's not a local element or a Web service item.  Otherwise, it won't be generated in the output.
							if (!element.Exclude && !element.IsReference)
							{
								elementRef = generator.LinkManager.GenerateIdRef(element.Name, "Elements", GetSource(element));
							}
							description = element.Description;
							name = FormatElementName(element, true, !mSettings.IncludePrefixOnObjects);
							type = element.TypeName;
							// Write nillable/non-nillable as good grammar.
							nillable = element.IsNillable ? TextMap["MethodArgumentNillableTrue"] : TextMap["MethodArgumentNillableFalse"];
							derivedBySuffix = "";
							// Inline-defined types cannot be linked to since they are always complex.
							if (type == null)
							{
								type = element.BaseType;
								derivedBySuffix = FormatDerivedBySuffix(element.DerivedBy);
							}
							if (type != null)
							{
								string typeName = type;
								if (element.IsComplexType)
								{
									if (complexTypeMap.ContainsKey(typeName) && !complexTypeMap[typeName].Item.Exclude)
									{
										SchemaComplexType complexType = complexTypeMap[typeName].Item as SchemaComplexType;
										typeRef = generator.LinkManager.GenerateIdRef(complexType.Name, "Complex Types", GetSource(complexType));
									}
									type = FormatComplexTypeName(type);
								}
								else
								{
									if (simpleTypeMap.ContainsKey(typeName) && !simpleTypeMap[typeName].Item.Exclude)
									{
										SchemaSimpleType simpleType = simpleTypeMap[typeName].Item as SchemaSimpleType;
										typeRef = generator.LinkManager.GenerateIdRef(simpleType.Name, "Simple Types", GetSource(simpleType));
									}
									type = FormatSimpleTypeName(type);
								}
							}
						}
					}
				}
				else
				{
					compositor = particle as SchemaCompositor;
				}
				// A row is written only for non-abstract elements, and for compositors only when
				// element compositors are not omitted. The nested particles of a compositor are
				// still written below even when its own row is skipped.
				if ((element == null || element.IsAbstract == false) && (compositor == null || mSchemaSettings.OmitElementCompositors == false))
				{
					// Output the name, type or compositor type, occurrences, nillable, default value, and description in columns.
					writer.WriteStartElement("tr");
					if (compositor != null)
					{
						// Compositor rows open a group at the current level. For example, a choice
						// at level 1 writes class "startGroup1", and its matching closing row
						// writes "endGroup1".
						writer.WriteAttributeString("class", "startGroup" + level);
						// No description for compositors.
						description = null;
					}
					else
					{
						// Element rows are tagged with the level minus one, so an element at level
						// 0 gets class "group-1" and one nested under a level-1 compositor gets
						// "group1".
						writer.WriteAttributeString("class", "group" + (level - 1));
					}

					// The order needs to be the same as the order of headings that have been created.
					foreach (WebServiceLayoutSetting propertySetting in setting.Settings)
					{
						switch (propertySetting.WebServicePropertyType)
						{
							case WebServiceLayoutPropertyType.Name:
								if (elementRef != null)
								{
									WriteLinkCell(writer, name, elementRef);
								}
								else if (compositor != null)
								{
									WriteImageCell(writer, name);
								}
								else
								{
									WritePlainCell(writer, name);
								}
								break;
							case WebServiceLayoutPropertyType.Type:
								// When no type could be resolved, the cell holds only the
								// derivation suffix, or is empty if there is none, because string
								// concatenation with null gives the other operand.
								if (type == null || typeRef == null)
								{
									WritePlainCell(writer, type + derivedBySuffix);
								}
								else
								{
									WriteLinkCell(writer, type + derivedBySuffix, typeRef);
								}
								break;
							case WebServiceLayoutPropertyType.Required:
								WritePlainCell(writer, required);
								break;
							case WebServiceLayoutPropertyType.Occurrences:
								WritePlainCell(writer, occurrences);
								break;
							case WebServiceLayoutPropertyType.Nillable:
								WritePlainCell(writer, nillable);
								break;
							case WebServiceLayoutPropertyType.DefaultValue:
								WritePlainCell(writer, defaultValue);
								break;
							case WebServiceLayoutPropertyType.Description:
								writer.WriteStartElement("td");
								if (generator.EnableEditing)
								{
									writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
								}
								// Description and user-defined cells are left empty for compositor
								// rows, since only elements carry annotations.
								if (element != null)
								{
									generator.WriteAnnotatedDocBook(writer, element, propertySetting, properties[propertySetting.PropertyType],
										description);
								}
								writer.WriteEndElement();
								break;
							case WebServiceLayoutPropertyType.UserDefined:
								writer.WriteStartElement("td");
								if (generator.EnableEditing)
								{
									writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
								}
								if (element != null)
								{
									generator.WriteAnnotatedDocBook(writer, element, propertySetting, properties[propertySetting.PropertyType],
										DocBookFragment.Empty);
								}
								writer.WriteEndElement();
								break;
						}
					}
					writer.WriteEndElement();
					// Nested element content is written two levels deeper so that its group class
					// sits below any compositor row at the next level. For example, children of an
					// element at level 0 are written at level 2 and tagged "group1".
					if (mSettings.IncludeNestedElements && element != null && element.ContentModel != null)
					{
						WriteParticles(writer, generator, setting, property, element.ContentModel.Particles, level + 2, element != null);
					}
				}
				if (compositor != null)
				{
					// The flag passed here is true only when the particle was an element, which
					// means the compositor was built from a substitution group. Inside that group,
					// the head and its substituters are not expanded into substitution groups a
					// second time, which also keeps the recursion from looping on the head
					// element.
					WriteParticles(writer, generator, setting, property, compositor.Particles, level + 1, element != null);
					// Make closing compositor tags as an empty rows if they are used, otherwise there will be a mismatch with opening compositor tags.
					if (mSchemaSettings.OmitElementCompositors == false)
					{
						// Write an empty row
						writer.WriteStartElement("tr");
						writer.WriteAttributeString("class", "endGroup" + level);
						foreach (LayoutSetting propertySetting in setting.Settings)
						{
							WritePlainCell(writer, "");
						}
						writer.WriteEndElement();
					}
				}
			}
		}
		#endregion
		#region Utility
		/// <summary>
		/// Writes the state of the input argument as a content model, using the results of the LayoutGenerator to determine whether to include the listing.
		/// </summary>
		/// <param name="writer">A reference to the XmlWriter to use for writing.</param>
		/// <param name="generator">A reference to the LayoutGenerator to use for generating output.</param>
		/// <param name="setting">A reference to the LayoutSetting object controlling writing a the listing.</param>
		/// <param name="property">A reference to the LayoutProperty containing display data for the table.</param>
		/// <param name="argument">A reference to the WebServiceArgument from which to generate output.</param>
		/// <param name="method">A reference to the WebServiceMethod that owns the argument.</param>
		private void WriteDocumentArgumentContentModel(XmlWriter writer, LayoutGenerator generator, LayoutSetting setting, LayoutProperty property, WebServiceArgument argument, WebServiceMethod method)
		{
			ItemCacheMap elementMap = mProject.ItemCache.GetItemMap("Elements", mSource);
			ItemCacheMap complexTypeMap = mProject.ItemCache.GetItemMap("Complex Types", mSource);
			ItemCacheMap simpleTypeMap = mProject.ItemCache.GetItemMap("Simple Types", mSource);
			SchemaCompositor contentModel = null;
			List<SchemaParticle> particles = null;
			string name = argument.Element != null ? argument.Element : argument.Name;
			// The element name is used when the argument has one, and otherwise the argument name
			// is looked up as if it were an element name. The type of the argument is tried only
			// when that lookup fails.
			if (elementMap.ContainsKey(name))
			{
				SchemaElement element = elementMap[name].Item as SchemaElement;
				contentModel = element.ContentModel;
				// If the element's content model isn't locally defined, then look for it in the complex type's content model.
				if (contentModel == null && element.TypeName != null && complexTypeMap.ContainsKey(element.TypeName))
				{
					SchemaComplexType complexType = complexTypeMap[element.TypeName].Item as SchemaComplexType;
					contentModel = complexType.ContentModel;
				}
				if (contentModel != null)
				{
					particles = contentModel.Particles;
				}
			}
			else if (argument.Type != null && complexTypeMap.ContainsKey(argument.Type))
			{
				SchemaComplexType complexType = complexTypeMap[argument.Type].Item as SchemaComplexType;
				contentModel = complexType.ContentModel;
				if (contentModel != null)
				{
					particles = contentModel.Particles;
				}
			}
			// An empty content model writes no table at all, instead of a table with headings
			// only.
			if (particles != null && particles.Count > 0)
			{
				WriteContentModel(writer, generator, setting, property, particles);
			}
		}

		/// <summary>
		/// Writes the state of the method's input parameters as a description.
		/// </summary>
		/// <param name="writer">A reference to the XmlWriter to use for writing.</param>
		/// <param name="generator">A reference to the LayoutGenerator to use for generating output.</param>
		/// <param name="setting">A reference to the LayoutSetting object controlling writing a the listing.</param>
		/// <param name="property">A reference to the LayoutProperty containing display data for the table.</param>
		/// <param name="parameters">A reference to a list of WebServiceArguments from which to generate output.</param>
		/// <param name="method">A reference to the WebServiceMethod that owns the arguments.</param>
		private void WriteRpcParameterList(XmlWriter writer, LayoutGenerator generator, LayoutSetting setting, LayoutProperty property, List<WebServiceArgument> parameters, WebServiceMethod method)
		{
			ItemCacheMap elementMap = mProject.ItemCache.GetItemMap("Elements", mSource);
			ItemCacheMap complexTypeMap = mProject.ItemCache.GetItemMap("Complex Types", mSource);
			ItemCacheMap simpleTypeMap = mProject.ItemCache.GetItemMap("Simple Types", mSource);

			// Gather information about the particle for filling in cells.
			// Start the DocBook table.
			// Set the class attribute to "grouped" so that it can display groups of name/type/annotations.
			OrderedDictionary<string, LayoutProperty> properties = property.Properties;
			writer.WriteStartElement("informaltable");
			writer.WriteAttributeString("class", "grouped");

			// Set column widths to be the same as specified in the main property.
			foreach (WebServiceLayoutSetting childSetting in setting.Settings)
			{
				Content.WriteColumnWidthElement(writer, string.Format("{0}%", childSetting.Width));
			}
			writer.WriteStartElement("thead");
			writer.WriteStartElement("tr");
			// List headings in the order speficied in the settings.  Ignore any extra settings.
			foreach (LayoutSetting variableSetting in setting.Settings)
			{
				if (!properties.ContainsKey(variableSetting.PropertyType))
				{
					throw new InvalidOperationException(
						string.Format("Unknown property {0} of listing {1}", variableSetting.PropertyType, setting.PropertyType));
				}
				LayoutProperty variableProperty = properties[variableSetting.PropertyType];
				Content.WriteColumnHeadingElement(writer, generator.BuildHeading(this, variableSetting, variableProperty, null));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteStartElement("tbody");
			foreach (WebServiceArgument argument in parameters)
			{
				// If there's an element or type link element to refer to the item for the type, set href to the link id.
				string typeRef = null;
				// The element name takes precedence over the argument name, both for the lookup
				// and for the displayed title.
				string name = argument.Element != null ? argument.Element : argument.Name;
				string type = null;
				if (elementMap.ContainsKey(name))
				{
					SchemaElement elementType = elementMap[name].Item as SchemaElement;
					if (!elementType.Exclude)
					{
						// In this table, the link on the Name column goes to the element's topic,
						// and the Type column carries its own separate link.
						typeRef = generator.LinkManager.GenerateIdRef(elementType.Name, "Elements", GetSource(elementType));
					}
					type = elementType.TypeName;
					if (string.IsNullOrEmpty(type))
					{
						type = elementType.BaseType;
					}
					name = FormatElementName(elementType, true, !mSettings.IncludePrefixOnObjects);
				}
				string title = name != null ? name : argument.Name;
				// A type declared on the argument takes precedence over the type of the matched
				// element.
				string typeName = argument.Type != null ? argument.Type : type;
				string typeTopicRef = null;
				if (typeName != null)
				{
					if (complexTypeMap.ContainsKey(typeName) && !complexTypeMap[typeName].Item.Exclude)
					{
						SchemaComplexType complexType = complexTypeMap[typeName].Item as SchemaComplexType;
						typeTopicRef = generator.LinkManager.GenerateIdRef(complexType.Name, "Complex Types", GetSource(complexType));
						typeName = FormatComplexTypeName(typeName);
					}
					else if (simpleTypeMap.ContainsKey(typeName) && !simpleTypeMap[typeName].Item.Exclude)
					{
						SchemaSimpleType simpleType = simpleTypeMap[typeName].Item as SchemaSimpleType;
						typeTopicRef = generator.LinkManager.GenerateIdRef(simpleType.Name, "Simple Types", GetSource(simpleType));
						typeName = FormatSimpleTypeName(typeName);
					}
					else
					{
						typeName = FormatSimpleTypeName(typeName);
					}
				}
				// Output the name, type, occurrences, and description in columns.
				writer.WriteStartElement("tr");
				List<SchemaParticle> particles = new List<SchemaParticle>();
				// Write the name attribute first.
				foreach (LayoutSetting variableSetting in setting.Settings)
				{
					writer.WriteStartElement("td");
					LayoutProperty variableProperty = property.Properties[variableSetting.PropertyType];
					WebServiceLayoutSetting wsSetting = variableSetting as WebServiceLayoutSetting;
					switch (wsSetting.WebServicePropertyType)
					{
						case WebServiceLayoutPropertyType.Name:
							if (typeRef == null)
							{
								writer.WriteString(title);
							}
							else
							{
								WriteLinkElement(writer, title, typeRef);
							}
							break;
						case WebServiceLayoutPropertyType.Type:
							if (typeName == null || typeTopicRef == null)
							{
								writer.WriteString(typeName);
							}
							else
							{
								WriteLinkElement(writer, typeName, typeTopicRef);
							}
							break;
						case WebServiceLayoutPropertyType.Occurrences:
							// RPC parameters are always shown as occurring exactly once, so the
							// format receives 1 and 1 whatever schema information exists.
							WritePlainCell(writer, string.Format(mTextMap["ContentModelNonZeroMinOccursFiniteMaxOccurs"], 1, 1));
							break;
						case WebServiceLayoutPropertyType.Description:
							if (generator.EnableEditing)
							{
								// The edit attributes go on the open "td" before
								// WriteAnnotatedDocBook writes its content, since attributes
								// cannot be added after child nodes.
								writer.WriteAttributeString("role", "edit");
								writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
							}
							generator.WriteAnnotatedDocBook(writer, argument, method, variableSetting, variableProperty, argument.Description);
							break;
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the state of the method's RPC arguments as a text description.
		/// </summary>
		/// <param name="writer">A reference to the XmlWriter to use for writing.</param>
		/// <param name="generator">A reference to the LayoutGenerator to use for generating output.</param>
		/// <param name="setting">A reference to the LayoutSetting object controlling writing a the listing.</param>
		/// <param name="property">A reference to the LayoutProperty containing display data for the table.</param>
		/// <param name="method">A reference to the WebServiceMethod that owns the arguments.</param>
		/// <param name="direction">The direction of the arguments to describe.</param>
		private void WriteRpcParameterDescription(XmlWriter writer, LayoutGenerator generator, LayoutSetting setting, LayoutProperty property, WebServiceMethod method, ParameterDirection direction)
		{
			string text = direction == ParameterDirection.Input ? Content.XmlEncode(mTextMap["ContentModelRpcInputArguments"]) :
				Content.XmlEncode(mTextMap["ContentModelRpcOutputArguments"]);
			DocBookFragment description = DocBookFragment.Format(text, null, null, null, null);
			if (generator.EnableEditing)
			{
				writer.WriteStartElement("section");
				writer.WriteAttributeString("role", "edit");
				writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
			}
			// This placeholder argument has an empty name, carries only the direction, and is
			// marked as a document argument. Annotations for the whole RPC parameter list are then
			// bound to it rather than to any single parameter.
			WebServiceArgument argument = new WebServiceArgument();
			argument.Name = string.Empty;
			argument.Direction = direction;
			argument.IsDocumentArgument = true;
			generator.WriteAnnotatedDocBook(writer, argument, method, setting, property, description);
			if (generator.EnableEditing)
			{
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes the state of the input argument as a text description.
		/// </summary>
		/// <param name="writer">A reference to the XmlWriter to use for writing.</param>
		/// <param name="generator">A reference to the LayoutGenerator to use for generating output.</param>
		/// <param name="setting">A reference to the LayoutSetting object controlling writing a the listing.</param>
		/// <param name="property">A reference to the LayoutProperty containing display data for the table.</param>
		/// <param name="argument">A reference to the WebServiceArgument from which to generate output.</param>
		/// <param name="method">A reference to the WebServiceMethod that owns the argument.</param>
		private void WriteDocumentArgumentDescription(XmlWriter writer, LayoutGenerator generator, LayoutSetting setting, LayoutProperty property, WebServiceArgument argument, WebServiceMethod method)
		{
			ItemCacheMap elementMap = mProject.ItemCache.GetItemMap("Elements", mSource);
			ItemCacheMap complexTypeMap = mProject.ItemCache.GetItemMap("Complex Types", mSource);
			ItemCacheMap simpleTypeMap = mProject.ItemCache.GetItemMap("Simple Types", mSource);
			SchemaContentType contentType = SchemaContentType.TextOnly;
			SchemaCompositor contentModel = null;
			SchemaElement element = null;
			SchemaComplexType complexType = null;
			SchemaSimpleType simpleType = null;
			List<SchemaAttribute> attributes = null;
			string name = argument.Element != null ? argument.Element : argument.Name;
			if (elementMap.ContainsKey(name))
			{
				element = elementMap[name].Item as SchemaElement;
				contentType = element.ContentType;
				contentModel = element.ContentModel;
				// If the element's content model or content type isn't locally defined, then look for it in the complex type's content model.
				if (contentModel == null && element.TypeName != null && complexTypeMap.ContainsKey(element.TypeName))
				{
					complexType = complexTypeMap[element.TypeName].Item as SchemaComplexType;
					contentType = complexType.ContentType;
					contentModel = complexType.ContentModel;
					// Attributes stay null when the list is empty, so a Count of 0 is handled the
					// same as having no attributes.
					if (complexType.Attributes.Count > 0)
					{
						attributes = complexType.Attributes;
					}
				}
				else if (element.Attributes.Count > 0)
				{
					attributes = element.Attributes;
				}
			}
			else if (argument.Type != null && complexTypeMap.ContainsKey(argument.Type))
			{
				complexType = complexTypeMap[argument.Type].Item as SchemaComplexType;
				contentType = complexType.ContentType;
				contentModel = complexType.ContentModel;
				if (complexType.Attributes.Count > 0)
				{
					attributes = complexType.Attributes;
				}
			}
			else if (argument.Type != null && simpleTypeMap.ContainsKey(argument.Type))
			{
				simpleType = simpleTypeMap[argument.Type].Item as SchemaSimpleType;
			}
			Annotation annotation = new Annotation();
			annotation.AnnotationType = "Description";
			string intro = null;
			if (argument.Direction == ParameterDirection.Input)
			{
				intro = Content.XmlEncode(mTextMap["ContentModelDocumentInputElement"]);
			}
			else
			{
				intro = Content.XmlEncode(mTextMap["ContentModelDocumentOutputElement"]);
			}
			string elementTypeMessage;
			// A linked element sentence is written only for elements that are not excluded and not
			// abstract. Otherwise the argument's local name is used, and if there is no name, a
			// generic sentence is used.
			if (element != null && !element.Exclude && !element.IsAbstract)
			{
				string topicRef = generator.LinkManager.GenerateTopicReference(GetSource(element).Name, element);
				string linkText = Content.FormatLinkElement(FormatElementName(element, true, !mSettings.IncludePrefixOnObjects), topicRef);
				if (element.IsComplexType)
				{
					elementTypeMessage = string.Format(Content.XmlEncode(mTextMap["ContentModelDocumentComplexElement"]), linkText);
				}
				else
				{
					elementTypeMessage = string.Format(Content.XmlEncode(mTextMap["ContentModelDocumentSimpleElement"]), linkText);
				}
			}
			else if (argument.Name != null && argument.Name.Length > 0)
			{
				elementTypeMessage = Content.XmlEncode(string.Format(mTextMap["ContentModelDocumentArgumentElement"], argument.LocalName));
			}
			else
			{
				elementTypeMessage = Content.XmlEncode(mTextMap["ContentModelDocumentElement"]);
			}
			string typeMessage = string.Empty;
			if (complexType != null && !complexType.Exclude)
			{
				string topicRef = generator.LinkManager.GenerateTopicReference(GetSource(complexType).Name, complexType);
				string linkText = Content.FormatLinkElement(FormatComplexTypeName(complexType.QualifiedName), topicRef);
				typeMessage = string.Format(Content.XmlEncode(mTextMap["ContentModelDocumentElementType"]), linkText);
			}
			else if (simpleType != null && !simpleType.Exclude)
			{
				string topicRef = generator.LinkManager.GenerateTopicReference(GetSource(simpleType).Name, simpleType);
				string linkText = Content.FormatLinkElement(FormatSimpleTypeName(simpleType.QualifiedName), topicRef);
				typeMessage = string.Format(Content.XmlEncode(mTextMap["ContentModelDocumentElementType"]), linkText);
			}
			else if (argument.Type != null && argument.Type.Length > 0)
			{
				typeMessage = Content.XmlEncode(string.Format(mTextMap["ContentModelDocumentElementType"], argument.Type));
			}

			string contentTypeMessage = string.Empty;
			switch (contentType)
			{
				case SchemaContentType.TextOnly:
					contentTypeMessage = Content.XmlEncode(mTextMap["ContentModelDocumentTextOnly"]);
					break;
				// An empty content type is mentioned only when no attributes were found, since an
				// element that has attributes is not shown as empty.
				case SchemaContentType.Empty:
					if (attributes == null)
					{
						contentTypeMessage = Content.XmlEncode(mTextMap["ContentModelDocumentEmpty"]);
					}
					break;
				case SchemaContentType.ElementOnly:
					contentTypeMessage = Content.XmlEncode(mTextMap["ContentModelDocumentElementOnly"]);
					break;
				case SchemaContentType.Mixed:
					contentTypeMessage = Content.XmlEncode(mTextMap["ContentModelDocumentMixed"]);
					break;
				// Any content type added to the enumeration later must get a case here, or
				// describing a document argument throws an exception.
				default:
					throw new InvalidOperationException("Unrecognized content type: " + contentType.ToString());
			}

			DocBookFragment description;
			// The text is built from its parts only when the argument has no description of its
			// own. An existing description replaces the generated text completely, so nothing is
			// combined.
			if (argument.Description.Nodes.Count == 0)
			{
				description = DocBookFragment.Format(intro, elementTypeMessage, typeMessage, contentTypeMessage, null);
			}
			else
			{
				description = argument.Description;
			}
			if (generator.EnableEditing)
			{
				writer.WriteStartElement("section");
				writer.WriteAttributeString("role", "edit");
				writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
			}
			generator.WriteAnnotatedDocBook(writer, argument, method, setting, property, description);
			if (generator.EnableEditing)
			{
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes a list of links that are direct children of the document element.  Also writes the document itself, if the argument is an either an element or type.
		/// </summary>
		/// <param name="writer">A reference to the XmlWriter to use for writing.</param>
		/// <param name="generator">A reference to the LayoutGenerator to use for generating output.</param>
		/// <param name="setting">A reference to the LayoutSetting object controlling writing a the listing.</param>
		/// <param name="property">A reference to the LayoutProperty containing display data for the table.</param>
		/// <param name="argument">A reference to the WebServiceArgument from which to generate output.</param>
		private void WriteDocumentArgumentAttributesList(XmlWriter writer, LayoutGenerator generator, LayoutSetting setting, LayoutProperty property, WebServiceArgument argument)
		{
			ItemCacheMap elementMap = mProject.ItemCache.GetItemMap("Elements", mSource);
			ItemCacheMap complexTypeMap = mProject.ItemCache.GetItemMap("Complex Types", mSource);
			List<SchemaAttribute> attributes = null;
			string name = argument.Element != null ? argument.Element : argument.Name;
			if (elementMap.ContainsKey(name))
			{
				SchemaElement element = elementMap[name].Item as SchemaElement;
				// If the element's attributes aren't locally defined, then look for them in the complex type's attribute list.
				if (element.ContentModel == null && element.TypeName != null && complexTypeMap.ContainsKey(element.TypeName))
				{
					SchemaComplexType complexType = complexTypeMap[element.TypeName].Item as SchemaComplexType;
					if (complexType.Attributes.Count > 0)
					{
						attributes = complexType.Attributes;
					}
				}
				else if (element.Attributes.Count > 0)
				{
					attributes = element.Attributes;
				}
			}
			else if (argument.Type != null && complexTypeMap.ContainsKey(argument.Type))
			{
				SchemaComplexType complexType = complexTypeMap[argument.Type].Item as SchemaComplexType;
				if (complexType.Attributes.Count > 0)
				{
					attributes = complexType.Attributes;
				}
			}
			string intro = null;
			if (argument.Direction == ParameterDirection.Input)
			{
				intro = Content.XmlEncode(mTextMap["ContentModelDocumentInputAttributes"]);
			}
			else
			{
				intro = Content.XmlEncode(mTextMap["ContentModelDocumentOutputAttributes"]);
			}
			// Nothing is written when there are no attributes or when all attributes of the source
			// are excluded.
			if (attributes != null && !mSource.ExcludeAllAttributes)
			{
				// Write a listing of attribute details if there is at least one available.
				WriteAttributes(writer, generator, setting, property, attributes);
			}
		}

		/// <summary>
		/// Writes a list of links that are direct children of the document element.  Also writes the document itself, if the argument is an either an element or type.
		/// </summary>
		/// <param name="writer">A reference to the XmlWriter to use for writing.</param>
		/// <param name="generator">A reference to the LayoutGenerator to use for generating output.</param>
		/// <param name="setting">A reference to the LayoutSetting object controlling writing a the listing.</param>
		/// <param name="property">A reference to the LayoutProperty containing display data for the table.</param>
		/// <param name="argument">A reference to the WebServiceArgument from which to generate output.</param>
		private void WriteDocumentArgumentAttributesDescription(XmlWriter writer, LayoutGenerator generator, LayoutSetting setting, LayoutProperty property, WebServiceArgument argument)
		{
			ItemCacheMap elementMap = mProject.ItemCache.GetItemMap("Elements", mSource);
			ItemCacheMap complexTypeMap = mProject.ItemCache.GetItemMap("Complex Types", mSource);
			List<SchemaAttribute> attributes = null;
			string name = argument.Element != null ? argument.Element : argument.Name;
			if (elementMap.ContainsKey(name))
			{
				SchemaElement element = elementMap[name].Item as SchemaElement;
				// If the element's attributes aren't locally defined, then look for them in the complex type's attribute list.
				if (element.ContentModel == null && element.TypeName != null && complexTypeMap.ContainsKey(element.TypeName))
				{
					SchemaComplexType complexType = complexTypeMap[element.TypeName].Item as SchemaComplexType;
					if (complexType.Attributes.Count > 0)
					{
						attributes = complexType.Attributes;
					}
				}
				else if (element.Attributes.Count > 0)
				{
					attributes = element.Attributes;
				}
			}
			else if (argument.Type != null && complexTypeMap.ContainsKey(argument.Type))
			{
				SchemaComplexType complexType = complexTypeMap[argument.Type].Item as SchemaComplexType;
				if (complexType.Attributes.Count > 0)
				{
					attributes = complexType.Attributes;
				}
			}
			string intro = null;
			if (argument.Direction == ParameterDirection.Input)
			{
				intro = Content.XmlEncode(mTextMap["ContentModelDocumentInputAttributes"]);
			}
			else
			{
				intro = Content.XmlEncode(mTextMap["ContentModelDocumentOutputAttributes"]);
			}
			// The intro paragraph follows the same rule as the attribute listing, so it appears
			// only when that listing would be written.
			if (attributes != null && !mSource.ExcludeAllAttributes)
			{
				// Write a description if there really are attributes available.
				writer.WriteElementString("para", intro);
			}
		}

		/// <summary>
		/// Writes attributes described in an AttributeGroupRef.
		/// </summary>
		/// <param name="writer">A reference to an XmlWriter object.</param>
		/// <param name="generator">A reference to an LayoutGenerator object.</param>
		/// <param name="setting">A reference to the LayoutSetting of the listing.</param>
		/// <param name="property">A reference to the LayoutProperty of the listing.</param>
		/// <param name="attributes">A reference to the list of SchemaAttribute objects containing the attribute group's attributes.</param>
		private void WriteAttributes(XmlWriter writer, LayoutGenerator generator, LayoutSetting setting, LayoutProperty property,
			List<SchemaAttribute> attributes)
		{
			// Exit if there are no attributes to write.
			if (attributes.Count == 0)
			{
				return;
			}
			ItemCacheMap elements = mProject.ItemCache.GetItemMap("Elements", mSource);
			ItemCacheMap complexTypes = mProject.ItemCache.GetItemMap("Complex Types", mSource);
			ItemCacheMap simpleTypes = mProject.ItemCache.GetItemMap("Simple Types", mSource);
			ItemCacheMap attributeCache = mProject.ItemCache.GetItemMap("Attributes", mSource);
			// Gather information about the particle for filling in cells.
			// Start the DocBook table.
			// Set the class attribute to "grouped" so that it can display groups of name/type/annotations.
			OrderedDictionary<string, LayoutProperty> properties = property.Properties;
			writer.WriteStartElement("informaltable");
			writer.WriteAttributeString("class", "grouped");

			// Set column widths to be the same as specified in the main property.
			foreach (LayoutSetting attributeSetting in setting.Settings)
			{
				Content.WriteColumnWidthElement(writer, string.Format("{0}%", attributeSetting.Width));
			}
			writer.WriteStartElement("thead");
			writer.WriteStartElement("tr");
			// List headings in the order specified in the settings.  Ignore any extra settings.
			foreach (LayoutSetting propertySetting in setting.Settings)
			{
				if (!properties.ContainsKey(propertySetting.PropertyType))
				{
					throw new InvalidOperationException(
						string.Format("Unknown property {0} of listing {1} referenced in {2}",
						propertySetting.PropertyType, setting.PropertyType, "WriteAttributes"));
				}
				LayoutProperty childProperty = properties[propertySetting.PropertyType];
				Content.WriteColumnHeadingElement(writer, generator.BuildHeading(this, propertySetting, childProperty, null));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteStartElement("tbody");
			foreach (SchemaAttribute item in attributes)
			{
				SchemaAttribute attribute = item;
				// Attribute references are replaced by their global definition, so the type,
				// default value and description come from the attribute that is actually declared.
				if (attribute.IsReference && attributeCache.ContainsKey(attribute.QualifiedName))
				{
					attribute = attributeCache[attribute.QualifiedName].Item as SchemaAttribute;
				}
				// Output the name, type, occurrences, and description in columns.
				writer.WriteStartElement("tr");
				List<SchemaParticle> particles = new List<SchemaParticle>();
				// Write the name attribute first.
				foreach (LayoutSetting propertySetting in setting.Settings)
				{
					SchemaComplexType complexType = null;
					SchemaSimpleType simpleType = null;
					writer.WriteStartElement("td");
					LayoutProperty childProperty = property.Properties[propertySetting.PropertyType];
					WebServiceLayoutSetting wsSetting = propertySetting as WebServiceLayoutSetting;
					switch (wsSetting.WebServicePropertyType)
					{
						case WebServiceLayoutPropertyType.Name:
							Source source = GetSource(attribute);
							// Only generate topics for attributes with no links to them and defined in the schema (not a reference).
							if (source == null || attribute.Exclude || attribute.IsReference || mSchemaSettings.OmitAttributeTopics)
							{
								writer.WriteString(FormatAttributeName(attribute, true, !mSettings.IncludePrefixOnObjects));
							}
							else
							{
								WriteLinkElement(writer, FormatAttributeName(attribute, true, !mSettings.IncludePrefixOnObjects),
									generator.LinkManager.GenerateIdRef(attribute.Name, "Attributes", source));
							}
							break;
						case WebServiceLayoutPropertyType.Type:
							string type = null;
							string occurrences = null;
							// The local variable named occurrences actually holds the derivation
							// suffix. It is empty when the attribute has a named type, and
							// otherwise it is taken from the attribute's derivation.
							if (attribute.TypeName != null && attribute.TypeName.Trim().Length > 0)
							{
								occurrences = "";
								type = attribute.TypeName;
							}
							else
							{
								type = attribute.BaseType;
								occurrences = FormatDerivedBySuffix(attribute.DerivedBy);
							}
							if (type != null && simpleTypes.ContainsKey(type))
							{
								simpleType = simpleTypes[type].Item as SchemaSimpleType;
							}
							string typeName = FormatSimpleTypeName(type);
							if (simpleType != null && !simpleType.Exclude)
							{
								WriteLinkElement(writer, typeName + occurrences, generator.LinkManager.GenerateIdRef(simpleType.Name, "Simple Types",
								GetSource(simpleType)));
							}
							else
							{
								writer.WriteString(typeName + occurrences);
							}
							break;
						case WebServiceLayoutPropertyType.Required:
							writer.WriteString(attribute.Required ? TextMap["AttributeRequiredTrue"] : TextMap["AttributeRequiredFalse"]);
							break;
						case WebServiceLayoutPropertyType.DefaultValue:
							// Only a SOAP-encoding arrayType attribute whose default value is
							// longer than two characters is treated as an array declaration. The
							// last two characters are cut off to get the item type name, so for
							// example "xsd:string[]" becomes "xsd:string".
							if (attribute.DefaultValue != null && attribute.DefaultValue.Length > 2 &&
								attribute.LocalName == "arrayType" &&
								attribute.Namespace == "http://schemas.xmlsoap.org/soap/encoding/")
							{
								// WSDL <= 1.2 doesn't have good support for arrays.  Unique identification of
								// nodes is needed to validate the values of arrays, and the following
								// restrictions will not allow a valid WSDL file to be created:
								// Must be global to allow for references to be made to the element.
								// Must not have SOAP arrayType constraint if it refers to element names.
								// Look up array contents
								string subArrayType = attribute.DefaultValue.Substring(0, attribute.DefaultValue.Length - 2);
								// The item type is looked up first among simple types, then among
								// complex types. If neither contains it, it is written as a simple
								// type name without a link.
								if (simpleTypes.ContainsKey(subArrayType))
								{
									SchemaSimpleType type2 = simpleTypes[subArrayType].Item as SchemaSimpleType;
									if (!type2.Exclude)
									{
										WriteLinkCell(writer, FormatSimpleTypeName(subArrayType),
											generator.LinkManager.GenerateIdRef(type2.Name, "Simple Types", GetSource(type2)));
									}
									else
									{
										WritePlainCell(writer, FormatSimpleTypeName(subArrayType));
									}
								}
								else if (complexTypes.ContainsKey(subArrayType))
								{
									SchemaComplexType type2 = complexTypes[subArrayType].Item as SchemaComplexType;
									if (!type2.Exclude)
									{
										WriteLinkCell(writer, FormatComplexTypeName(subArrayType),
											generator.LinkManager.GenerateIdRef(type2.Name, "Complex Types", GetSource(type2)));
									}
									else
									{
										WritePlainCell(writer, FormatComplexTypeName(subArrayType));
									}
								}
								else
								{
									WritePlainCell(writer, FormatSimpleTypeName(subArrayType));
								}
							}
							else
							{
								// Every other default value is written as plain text. A null value
								// produces an empty cell.
								WritePlainCell(writer, attribute.DefaultValue);
							}
							break;
						case WebServiceLayoutPropertyType.UserDefined:
							if (generator.EnableEditing)
							{
								// These attributes are written onto the open "td" element, so they
								// must come before any child content that WriteAnnotatedDocBook
								// writes.
								writer.WriteAttributeString("role", "edit");
								writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
							}
							generator.WriteAnnotatedDocBook(writer, attribute, propertySetting, childProperty, DocBookFragment.Empty);
							break;
						case WebServiceLayoutPropertyType.Description:
							if (generator.EnableEditing)
							{
								writer.WriteAttributeString("role", "edit");
								writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
							}
							generator.WriteAnnotatedDocBook(writer, attribute, propertySetting, childProperty, attribute.Description);
							break;
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			// End the DocBook table.
			writer.WriteEndElement();
		}
		#endregion
		#region Formatting
		/// <summary>
		/// Returns the DocBook fragment to append to a derived type name, based on the lexical representation of the enumeration.
		/// </summary>
		/// <param name="derivedBy">The derivation method for the type.</param>
		/// <returns>A string of length >= 0.</returns>
		private string FormatDerivedBySuffix(SchemaDerivationType derivedBy)
		{
			switch (derivedBy)
			{
				// The New derivation adds no suffix, and every other known derivation maps to a
				// text entry. An unknown value throws instead of silently adding no suffix.
				case SchemaDerivationType.Extension:
					return mTextMap["DerivedBySuffixExtension"];
				case SchemaDerivationType.List:
					return mTextMap["DerivedBySuffixList"];
				case SchemaDerivationType.New:
					return string.Empty;
				case SchemaDerivationType.Restriction:
					return mTextMap["DerivedBySuffixRestriction"];
				case SchemaDerivationType.Substitution:
					return mTextMap["DerivedBySuffixSubstitution"];
				case SchemaDerivationType.Union:
					return mTextMap["DerivedBySuffixUnion"];
				default:
					throw new InvalidOperationException("Unrecognized derived by type: " + derivedBy.ToString());
			}
		}

		#region Name Formatting
		/// <summary>
		/// Returns a combination of prefix and local name, combined with a prefix if the prefix is non-empty.
		/// </summary>
		/// <param name="name">An item name.</param>
		/// <param name="prefix">A namespace prefix.</param>
		/// <returns>A string of length >= 1.</returns>
		public string FormatName(string name, string prefix)
		{
			// A null prefix throws here, so callers must pass string.Empty when there is no
			// prefix. For example, "tns" and "Order" give "tns:Order", and "" and "Order" give
			// "Order".
			if (prefix.Length > 0)
			{
				return prefix + ":" + name;
			}
			return name;
		}

		/// <summary>
		/// Returns the namespace corresponding to the specified namespace string.
		/// </summary>
		/// <param name="ns">The namespace URI.</param>
		/// <returns>A SchemaNamespace object, or null if the specified namespace doesn't have a mapping defined.</returns>
		private SchemaNamespace FindNamespace(string ns)
		{
			// A null or empty namespace never maps to a prefix. Names without a namespace
			// therefore always take the "no namespace" format.
			if (!string.IsNullOrEmpty(ns))
			{
				ItemCacheMap namespaces = mProject.ItemCache.GetItemMap("Namespaces", mSource);
				if (namespaces.ContainsKey(ns))
				{
					return namespaces[ns].Item as SchemaNamespace;
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Returns a string suitable for display as the full name for the specified element (parent name + local name).
		/// </summary>
		/// <param name="element">A reference to a SchemaElement object.</param>
		/// <param name="omitParent">true to omit the parent name in the finished name, otherwise false.</param>
		/// <param name="omitPrefix">true to omit the prefix in the finished name, otherwise false.</param>
		/// <returns>A string of length >= 1.</returns>
		private string FormatElementName(SchemaElement element, bool omitParent, bool omitPrefix)
		{
			SchemaNamespace ns = FindNamespace(element.Namespace);
			// Local names carry their parent inside square brackets, and the text between the
			// first '[' and the first ']' is taken as the parent. For example, a name "qty[Item]"
			// gives the parent "Item".
			if (element.IsLocal && !omitParent)
			{
				int bracket = element.Name.IndexOf('[');
				int closingBracket = element.Name.IndexOf(']');
				string localParent = element.Name.Substring(bracket + 1, closingBracket - bracket - 1);
				// The prefix is dropped when the caller asks for that, when the namespace is
				// unmapped, or when its prefix is empty. In each of these cases the format without
				// a namespace is used.
				if (omitPrefix || ns == null || ns.Prefix.Length == 0)
				{
					return string.Format(mTextMap["ElementLocalNameNoNamespace"], element.LocalName, localParent);
				}
				return string.Format(mTextMap["ElementLocalName"], ns.Prefix, element.LocalName, localParent);
			}
			if (omitPrefix || ns == null || ns.Prefix.Length == 0)
			{
				return string.Format(mTextMap["ElementGlobalNameNoNamespace"], element.LocalName);
			}
			return string.Format(mTextMap["ElementGlobalName"], ns.Prefix, element.LocalName);
		}

		/// <summary>
		/// Returns a string suitable for display as the full name for the specified element reference.
		/// </summary>
		/// <param name="element">The qualified name of a schema element.</param>
		/// <returns>A string of length >= 1.</returns>
		private string FormatElementName(string element)
		{
			if (element == null)
			{
				return null;
			}
			string ns = SchemaSource.GetNamespace(element);
			// Use the settings to determine whether to use prefixes or not.
			if (ns != null)
			{
				SchemaNamespace prefix = FindNamespace(ns);
				string localName = SchemaSource.GetLocalName(element);
				// A namespace found in the qualified name is expected to be in the namespace map.
				// The prefix is shown only when the settings ask for prefixes and the prefix is
				// not empty.
				if (mSettings.IncludePrefixOnObjects && prefix.Prefix.Length > 0)
				{
					return string.Format(mTextMap["ElementGlobalName"], prefix.Prefix, localName);
				}
				return string.Format(mTextMap["ElementGlobalNameNoNamespace"], localName);
			}
			else
			{
				return string.Format(mTextMap["ElementGlobalNameNoNamespace"], element);
			}
		}

		/// <summary>
		/// Returns a string suitable for display as the full name for the specified element (parent name + local name).
		/// </summary>
		/// <param name="attribute">A reference to a SchemaAttribute object.</param>
		/// <param name="omitParent">true to omit the parent name in the finished name, otherwise false.</param>
		/// <param name="omitPrefix">true to omit the prefix in the finished name, otherwise false.</param>
		/// <returns>A string of length >= 1.</returns>
		private string FormatAttributeName(SchemaAttribute attribute, bool omitParent, bool omitPrefix)
		{
			SchemaNamespace ns = FindNamespace(attribute.Namespace);
			if (attribute.IsLocal && !omitParent)
			{
				int bracket = attribute.Name.IndexOf('[');
				int closingBracket = attribute.Name.IndexOf(']');
				string localParent = attribute.Name.Substring(bracket + 1, closingBracket - bracket - 1);
				if (omitPrefix || ns == null || ns.Prefix.Length == 0)
				{
					return string.Format(mTextMap["AttributeLocalNameNoNamespace"], attribute.LocalName, localParent);
				}
				return string.Format(mTextMap["AttributeLocalName"], ns.Prefix, attribute.LocalName, localParent);
			}
			if (omitPrefix || ns == null || ns.Prefix.Length == 0)
			{
				return string.Format(mTextMap["AttributeGlobalNameNoNamespace"], attribute.LocalName);
			}
			return string.Format(mTextMap["AttributeGlobalName"], ns.Prefix, attribute.LocalName);
		}

		/// <summary>
		/// Returns a string suitable for display as the full name for the specified complex type.
		/// </summary>
		/// <param name="complexType">A reference to a SchemaComplexType object.</param>
		/// <param name="omitPrefix">true to omit the prefix in the finished name, otherwise false.</param>
		/// <returns>A string of length >= 1.</returns>
		private string FormatComplexTypeName(SchemaComplexType complexType, bool omitPrefix)
		{
			SchemaNamespace ns = FindNamespace(complexType.Namespace);
			if (omitPrefix || ns == null || ns.Prefix.Length == 0)
			{
				return string.Format(mTextMap["ComplexTypeNameNoNamespace"], complexType.LocalName);
			}
			return string.Format(mTextMap["ComplexTypeName"], ns.Prefix, complexType.LocalName);
		}

		/// <summary>
		/// Returns a string suitable for display as the full name for the referenced complex type.
		/// </summary>
		/// <param name="complexType">The qualified name of a schema complexType.</param>
		/// <returns>A string of length >= 1.</returns>
		private string FormatComplexTypeName(string complexType)
		{
			if (complexType == null)
			{
				return null;
			}
			string ns = SchemaSource.GetNamespace(complexType);
			// Use the settings to determine whether to use prefixes or not.
			if (ns != null)
			{
				SchemaNamespace prefix = FindNamespace(ns);
				string localName = SchemaSource.GetLocalName(complexType);
				if (mSettings.IncludePrefixOnObjects && prefix.Prefix.Length > 0)
				{
					return string.Format(mTextMap["ComplexTypeName"], prefix.Prefix, localName);
				}
				return string.Format(mTextMap["ComplexTypeNameNoNamespace"], localName);
			}
			else
			{
				return string.Format(mTextMap["ComplexTypeNameNoNamespace"], complexType);
			}
		}

		/// <summary>
		/// Returns a string suitable for display as the full name for the specified simple type.
		/// </summary>
		/// <param name="simpleType">A reference to a SchemaSimpleType object.</param>
		/// <param name="omitPrefix">true to omit the prefix in the finished name, otherwise false.</param>
		/// <returns>A string of length >= 1.</returns>
		private string FormatSimpleTypeName(SchemaSimpleType simpleType, bool omitPrefix)
		{
			SchemaNamespace ns = FindNamespace(simpleType.Namespace);
			// Anonymous simple types have an empty local name, so the text "anonymous" is shown in
			// place of the name.
			string name = simpleType.LocalName.Length == 0 ? "anonymous" : simpleType.LocalName;
			if (omitPrefix || ns == null || ns.Prefix.Length == 0)
			{
				return string.Format(mTextMap["SimpleTypeNameNoNamespace"], name);
			}
			return string.Format(mTextMap["SimpleTypeName"], ns.Prefix, name);
		}

		/// <summary>
		/// Returns a string suitable for display as the full name for the referenced simple type.
		/// </summary>
		/// <param name="simpleType">The qualified name of a schema simpleType.</param>
		/// <returns>A string of length >= 1.</returns>
		private string FormatSimpleTypeName(string simpleType)
		{
			if (simpleType == null)
			{
				return null;
			}
			string ns = SchemaSource.GetNamespace(simpleType);
			// Use the settings to determine whether to use prefixes or not.
			if (ns != null)
			{
				SchemaNamespace prefix = FindNamespace(ns);
				string localName = SchemaSource.GetLocalName(simpleType);
				if (mSettings.IncludePrefixOnObjects && prefix.Prefix.Length > 0)
				{
					return string.Format(mTextMap["SimpleTypeName"], prefix.Prefix, localName);
				}
				return string.Format(mTextMap["SimpleTypeNameNoNamespace"], localName);
			}
			else
			{
				return string.Format(mTextMap["SimpleTypeNameNoNamespace"], simpleType);
			}
		}
		#endregion
		#endregion
		#endregion
	}
}
