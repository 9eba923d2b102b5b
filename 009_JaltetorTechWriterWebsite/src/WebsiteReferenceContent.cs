/*
 * Turns a website source and its pages, images, style sheets, embedded media and scripts into item
 * topics and per-kind summary topics, written to an XmlWriter as DocBook-style elements such as
 * para, simplelist and emphasis. GenerateItemTopic and GenerateSummaryTopic each build or reuse a
 * LayoutGenerator and attach this instance's delegate fields. The generator then calls back
 * through those delegates to ask whether a property or listing row exists, how long a listing is,
 * and to write each property or cell. The delegates get this instance back as their content
 * argument and read its mProject item cache, its text map and mSource. mSource is reassigned at
 * the start of every generate call, so the delegates see the source of the call in progress. Map
 * needs the Source name to be set first, then looks that source up and writes all of its topics.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
	/// <summary>
	/// Content for one project. Construction fails unless the project's output settings contain a
	/// WebsiteReferenceSettings object, so every instance has settings to take layouts and merge
	/// flags from.
	/// </summary>
	public class WebsiteReferenceContent : Content
	{
		/// <summary>
		/// Name of the source that Map(List&lt;Source&gt;, XmlWriter) looks up. It is set only
		/// through the Source property, and Map throws while it is still null.
		/// </summary>
		private string mSourceName;
		/// <summary>
		/// Website source of the generate call in progress, assigned first in GenerateItemTopic and
		/// GenerateSummaryTopic. Delegates reach it through their content argument and use it to
		/// build link ids and item-cache lookups, so it must be set before the generator calls
		/// them.
		/// </summary>
		private WebsiteSource mSource;
		/// <summary>
		/// First WebsiteReferenceSettings found by the constructor. It supplies every layout
		/// setting passed to the generators and the merge flags read by AreTopicsMerged.
		/// </summary>
		private WebsiteReferenceSettings mSettings;
		private Project mProject;

		/// <summary>
		/// Generator kept between GenerateItemTopic calls, so a run of items of one kind shares a
		/// single generator and its LinkManager.
		/// </summary>
		private LayoutGenerator mItemGenerator;
		/// <summary>
		/// Kind tag of mItemGenerator: "Pages", "Images", "Style Sheets", "Embedded Media",
		/// "Scripts" or "Sources". Reuse is decided by this string alone. For the items page, page,
		/// image, page, three generators are built: pages, images, then pages again.
		/// </summary>
		private string mItemGeneratorType;

		/// <summary>
		/// Localized strings keyed by names such as "PageTitle", "ErrorBrokenLink" and
		/// "PagesTopicTitle". Titles, link texts and length templates all come from here. A missing
		/// key makes the SortedDictionary indexer throw KeyNotFoundException.
		/// </summary>
		private SortedDictionary<string, string> mTextMap;

		private Dictionary<string, string> mFriendlyIdMap;

		/// <summary>
		/// Both the delegates' content.TextMap reads and their referenceContent.mTextMap reads go
		/// through this one field, so a value assigned here affects all of them.
		/// </summary>
		public override SortedDictionary<string, string> TextMap
		{
			get
			{
				return mTextMap;
			}
			set
			{
				mTextMap = value;
			}
		}

		/// <summary>
		/// Validates the project, finds the settings, and loads the text map for the project's
		/// language. The order matters: when no settings are found it throws ArgumentException
		/// before any field other than mSettings is assigned.
		/// </summary>
		public WebsiteReferenceContent(Project project)
			: base(project)
		{
			if (project == null)
			{
				throw new ArgumentNullException("project");
			}

			// Each output setting is tested with an as-cast. Entries of other types become null
			// and are skipped.
			object[] outputSettings = project.GetOutputSettings();

			foreach (object ob in outputSettings)
			{
				WebsiteReferenceSettings settings = ob as WebsiteReferenceSettings;

				if (settings != null)
				{
					mSettings = settings;
					// Stops at the first match, so with two WebsiteReferenceSettings entries the
					// second one is never used.
					break;
				}
			}

			if (mSettings == null)
			{
				throw new ArgumentException(
					"Could not locate settings in project.", "project");
			}

			Name = "Website Reference";

			// Turns on topic autonumbering for every topic this content produces.
			AutonumberTopics = true;

			mProject = project;

			// The text map is fixed at construction from project.Language. A later change to the
			// project language is not seen unless TextMap is set again.
			mTextMap = WebsiteSource.GetLanguageText(project.Language);

			mFriendlyIdMap = new Dictionary<string,string>();
		}

		/// <summary>
		/// Holds only the name. Map resolves it to a source object each time it runs.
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

		#region Options -------------------------------------------------------

		/// <summary>
		/// Appends one options control for each category present in any website source. Non-website
		/// sources are ignored. A category counts only when it is not excluded and has at least one
		/// entry. Each control is added at most once, however many sources qualify, and always in
		/// the order website, pages, images, style sheets, scripts, media. Example: one source with
		/// 2 pages and images excluded, plus one with 3 scripts, gives website, page and script
		/// controls.
		/// </summary>
		public static void GetOptionsControls(List<Source> sources,
			List<IOptionsControl> options)
		{
			bool hasWebsiteSource = false;
			bool hasPages = false;
			bool hasImages = false;
			bool hasStyleSheets = false;
			bool hasScripts = false;
			bool hasMedia = false;

			foreach (Source source in sources)
			{
				WebsiteSource webSource = source as WebsiteSource;

				if (webSource != null)
				{
					// The website control is added as soon as any WebsiteSource is seen, even when
					// every category in it is excluded or empty.
					hasWebsiteSource = true;

					// Each category uses the same rule: its ExcludeAll flag must be false and its
					// collection must be non-empty. The see-also links in WriteWebsiteProperty use
					// the same test.
					if (!webSource.ExcludeAllPages && webSource.Pages.Count > 0)
					{
						hasPages = true;
					}
					if (!webSource.ExcludeAllImages && webSource.Images.Count > 0)
					{
						hasImages = true;
					}
					if (!webSource.ExcludeAllStyleSheets &&
						webSource.StyleSheets.Count > 0)
					{
						hasStyleSheets = true;
					}
					if (!webSource.ExcludeAllScripts &&
						webSource.Scripts.Count > 0)
					{
						hasScripts = true;
					}
					if (!webSource.ExcludeAllMedia && webSource.Media.Count > 0)
					{
						hasMedia = true;
					}
				}
			}

			// The flags are read only after the loop, so a category found in several sources still
			// yields one control.
			if (hasWebsiteSource)
			{
				options.Add(new WebsiteOptionsControl());
			}
			if (hasPages)
			{
				options.Add(new PageOptionsControl());
			}
			if (hasImages)
			{
				options.Add(new ImageOptionsControl());
			}
			if (hasStyleSheets)
			{
				options.Add(new StyleSheetOptionsControl());
			}
			if (hasScripts)
			{
				options.Add(new ScriptOptionsControl());
			}
			if (hasMedia)
			{
				options.Add(new MediaOptionsControl());
			}
		}

		#endregion

		#region Items ---------------------------------------------------------

		/// <summary>
		/// Status for a website item's own properties. The as-casts expect a WebsiteSource item and
		/// a WebsiteLayoutSetting; any other type leaves null and is dereferenced in the switch.
		/// Property types without a case stay NotDefined.
		/// </summary>
		LayoutGenerator.GetPropertyStatus GetWebsitePropertyStatus = new LayoutGenerator.GetPropertyStatus(
			delegate(Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteSource source = item as WebsiteSource;
				WebsiteLayoutSetting layoutSetting = setting as WebsiteLayoutSetting;

				switch (layoutSetting.WebsitePropertyType)
				{
					// The see-also list always reports Exists, because WriteWebsiteProperty writes
					// its simplelist even when no category qualifies.
					case WebsiteLayoutPropertyType.SeeAlso:
						status = LayoutGenerator.PropertyStatus.Exists;
						break;
					// Exists only when the first page is present and not excluded.
					// WriteWebsiteProperty reads Pages[0] without checking the count.
					case WebsiteLayoutPropertyType.HomePage:
						if (source.Pages.Count > 0 &&
							!source.Pages[0].Exclude)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						else
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Writes a website item's properties. SeeAlso becomes an inline simplelist with one link
		/// per qualifying category. HomePage becomes a para linking to the first page. Any other
		/// property type writes nothing and returns NotDefined.
		/// </summary>
		LayoutGenerator.WriteProperty WriteWebsiteProperty = new LayoutGenerator.WriteProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, Content content,
			LayoutSetting setting, LayoutProperty property, IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteSource source = item as WebsiteSource;
				WebsiteLayoutSetting layoutSetting = setting as WebsiteLayoutSetting;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.SeeAlso:
						// The list is opened before any member is known, so a source whose
						// categories are all excluded or empty produces an empty inline
						// simplelist.
						writer.WriteStartElement("simplelist");
						writer.WriteAttributeString("type", "inline");

						// Link members come in the order pages, images, embedded media, style
						// sheets, scripts. Each target id is built from the category name and the
						// source, for example ("Pages", source).
						if (!source.ExcludeAllPages && source.Pages.Count > 0)
						{
							WriteLinkMember(writer, content.TextMap["PagesTopicTitle"],
								generator.LinkManager.GenerateIdRef("Pages", source));
						}

						if (!source.ExcludeAllImages && source.Images.Count > 0)
						{
							WriteLinkMember(writer, content.TextMap["ImagesTopicTitle"],
								generator.LinkManager.GenerateIdRef("Images", source));
						}

						if (!source.ExcludeAllMedia && source.Media.Count > 0)
						{
							// The link id uses the spaced category name "Embedded Media", but the
							// text key "EmbeddedMediaTopicTitle" has no space. The same split
							// holds for "Style Sheets".
							WriteLinkMember(writer,
								content.TextMap["EmbeddedMediaTopicTitle"],
								generator.LinkManager.GenerateIdRef(
								"Embedded Media", source));
						}

						if (!source.ExcludeAllStyleSheets &&
							source.StyleSheets.Count > 0)
						{
							WriteLinkMember(writer,
								content.TextMap["StyleSheetsTopicTitle"],
								generator.LinkManager.GenerateIdRef(
								"Style Sheets", source));
						}

						if (!source.ExcludeAllScripts && source.Scripts.Count > 0)
						{
							WriteLinkMember(writer,
								content.TextMap["ScriptsTopicTitle"],
								generator.LinkManager.GenerateIdRef(
								"Scripts", source));
						}

						writer.WriteEndElement();

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
					// The link text is source.HomePage. The target is the first page's topic id,
					// built the same way GenerateItemTopic builds a page's topic id.
					case WebsiteLayoutPropertyType.HomePage:
						writer.WriteStartElement("para");

						WriteLinkElement(writer, source.HomePage,
							generator.LinkManager.GenerateIdRef(
							source.Pages[0].Name, "Pages", source));

						writer.WriteEndElement();

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		#endregion

		#region ItemLists -----------------------------------------------------

		/// <summary>
		/// Writes a number as a right-aligned para. "N0" formats with the current culture's group
		/// separators and no decimals, so 1234567 becomes "1,234,567" under en-US.
		/// </summary>
		private static void WriteLengthCell(XmlWriter writer, long length)
		{
			writer.WriteStartElement("para");
			writer.WriteAttributeString("role", "right");
			writer.WriteString(length.ToString("N0"));
			writer.WriteEndElement();
		}

		/// <summary>
		/// One writer shared by all five summary layouts. listingSetting chooses the collection on
		/// the source, listingIndex chooses the row, and columnSetting chooses the column. Name
		/// columns link to the item's topic; length columns go through WriteLengthCell. Rows are
		/// read from the item argument, while link ids are built from mSource.
		/// </summary>
		LayoutGenerator.WriteListingProperty WriteSummaryListingProperty = new LayoutGenerator.WriteListingProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex,
			LayoutSetting columnSetting, LayoutProperty columnProperty,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteSource source = item as WebsiteSource;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteLayoutSetting columnLayoutSetting =
					columnSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.Pages:

						// listingIndex is used directly as a list index, so it must be below
						// Pages.Count or ArgumentOutOfRangeException follows. The same holds for
						// the other collections below.
						WebsitePage page = source.Pages[listingIndex];

						switch (columnLayoutSetting.WebsitePropertyType)
						{
							// Name columns build the same id that GenerateItemTopic gives the
							// item's own topic: name, category and source.
							case WebsiteLayoutPropertyType.Name:
								WriteLinkElement(writer, page.Name,
									generator.LinkManager.GenerateIdRef(
									page.Name, "Pages", referenceContent.mSource));
								status = LayoutGenerator.PropertyStatus.Exists;
								break;

							// Pages report ContentLength; the other kinds report FileLength.
							case WebsiteLayoutPropertyType.ContentLength:
								WriteLengthCell(writer, page.ContentLength);
								status = LayoutGenerator.PropertyStatus.Exists;
								break;
						}
						break;

					case WebsiteLayoutPropertyType.Images:

						WebsiteImage image = source.Images[listingIndex];

						switch (columnLayoutSetting.WebsitePropertyType)
						{
							case WebsiteLayoutPropertyType.Name:
								WriteLinkElement(writer, image.Name,
									generator.LinkManager.GenerateIdRef(
									image.Name, "Images", referenceContent.mSource));
								status = LayoutGenerator.PropertyStatus.Exists;
								break;

							case WebsiteLayoutPropertyType.FileLength:
								WriteLengthCell(writer, image.FileLength);
								status = LayoutGenerator.PropertyStatus.Exists;
								break;
						}
						break;

					case WebsiteLayoutPropertyType.StyleSheets:

						WebsiteStyleSheet styleSheet = source.StyleSheets[listingIndex];

						switch (columnLayoutSetting.WebsitePropertyType)
						{
							case WebsiteLayoutPropertyType.Name:
								WriteLinkElement(writer, styleSheet.Name,
									generator.LinkManager.GenerateIdRef(
									styleSheet.Name, "Style Sheets",
									referenceContent.mSource));
								status = LayoutGenerator.PropertyStatus.Exists;
								break;

							case WebsiteLayoutPropertyType.FileLength:
								WriteLengthCell(writer, styleSheet.FileLength);
								status = LayoutGenerator.PropertyStatus.Exists;
								break;
						}
						break;

					case WebsiteLayoutPropertyType.EmbeddedMedia:

						WebsiteEmbeddedMedia media = source.Media[listingIndex];

						switch (columnLayoutSetting.WebsitePropertyType)
						{
							case WebsiteLayoutPropertyType.Name:
								WriteLinkElement(writer, media.Name,
									generator.LinkManager.GenerateIdRef(
									media.Name, "Embedded Media",
									referenceContent.mSource));
								status = LayoutGenerator.PropertyStatus.Exists;
								break;

							case WebsiteLayoutPropertyType.FileLength:
								WriteLengthCell(writer, media.FileLength);
								status = LayoutGenerator.PropertyStatus.Exists;
								break;

							// Embedded media is the only listing with a fallback. Any other column
							// goes to the generator's general listing writer, with the media entry
							// as the row object and its status returned as-is.
							default:
								status = generator.WriteLayoutListingProperty(writer,
									media, listingProperty, columnSetting,
									columnProperty, item);
								break;
						}
						break;

					case WebsiteLayoutPropertyType.Scripts:

						WebsiteScript script = source.Scripts[listingIndex];

						switch (columnLayoutSetting.WebsitePropertyType)
						{
							case WebsiteLayoutPropertyType.Name:
								WriteLinkElement(writer, script.Name,
									generator.LinkManager.GenerateIdRef(
									script.Name, "Scripts", referenceContent.mSource));
								status = LayoutGenerator.PropertyStatus.Exists;
								break;

							case WebsiteLayoutPropertyType.FileLength:
								WriteLengthCell(writer, script.FileLength);
								status = LayoutGenerator.PropertyStatus.Exists;
								break;
						}
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Listing length for summaries, attached only to the embedded-media summary. It returns
		/// Media.Count, including excluded entries, and -1 for any other listing type. -1 is the
		/// value every length delegate in this class returns for a listing it does not handle.
		/// </summary>
		LayoutGenerator.GetListingLength GetSummaryListingLength = new LayoutGenerator.GetListingLength(
			delegate(Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty,
			IDescribable item)
			{
				WebsiteSource source = item as WebsiteSource;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.EmbeddedMedia:
						return source.Media.Count;
				}

				return -1;
			}
		);

		/// <summary>
		/// Reports the embedded-media listing as Exists even when Media is empty. All other summary
		/// properties stay NotDefined.
		/// </summary>
		LayoutGenerator.GetPropertyStatus GetSummaryPropertyStatus = new LayoutGenerator.GetPropertyStatus(
			delegate(Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteLayoutSetting layoutSetting =
					setting as WebsiteLayoutSetting;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.EmbeddedMedia:
						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;
			}
		);

		/// <summary>
		/// Decides whether one row of a page's reference listing is shown. External references are
		/// NotExists. An internal reference is Exists only if the item cache maps its name, under
		/// its category and mSource, to an item that is not excluded. Example: images [a.png
		/// internal and cached, b.png external] give Exists then NotExists.
		/// </summary>
		LayoutGenerator.GetListingPropertyStatus GetPageListingPropertyStatus = new LayoutGenerator.GetListingPropertyStatus(
			delegate(Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty,
			int listingIndex, LayoutSetting columnSetting,
			LayoutProperty propertySetting, IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsitePage page = item as WebsitePage;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				// The page map is fetched for every call but is read only by the InternalLinks
				// case.
				ItemCache cache = referenceContent.mProject.ItemCache;
				ItemCacheMap pageMap = cache.GetItemMap(
					"Pages", referenceContent.mSource);

				switch (layoutSetting.WebsitePropertyType)
				{
					// Each reference kind runs the same check: External first, then a cache lookup
					// in that kind's own map, so an image name is never looked up among pages.
					case WebsiteLayoutPropertyType.Images:

						if (page.Images[listingIndex].External)
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						else
						{
							ItemCacheMap imageMap = cache.GetItemMap(
								"Images", referenceContent.mSource);

							string imageName = page.Images[listingIndex].Name;

							// An internal reference is shown only when its cached item exists and
							// is not excluded.
							if (!imageMap.ContainsKey(imageName) ||
								imageMap[imageName].Item.Exclude)
							{
								status = LayoutGenerator.PropertyStatus.NotExists;
							}
							else
							{
								status = LayoutGenerator.PropertyStatus.Exists;
							}
						}
						break;
					case WebsiteLayoutPropertyType.StyleSheets:

						if (page.StyleSheets[listingIndex].External)
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						else
						{
							ItemCacheMap styleSheetMap = cache.GetItemMap(
								"Style Sheets", referenceContent.mSource);

							string styleSheetName = page.StyleSheets[listingIndex].Name;

							if (!styleSheetMap.ContainsKey(styleSheetName) || styleSheetMap[styleSheetName].Item.Exclude)
							{
								status = LayoutGenerator.PropertyStatus.NotExists;
							}
							else
							{
								status = LayoutGenerator.PropertyStatus.Exists;
							}
						}
						break;
					case WebsiteLayoutPropertyType.EmbeddedMedia:

						if (page.Media[listingIndex].External)
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						else
						{
							ItemCacheMap mediaMap = cache.GetItemMap(
								"Embedded Media", referenceContent.mSource);

							string mediaName = page.Media[listingIndex].Name;

							if (!mediaMap.ContainsKey(mediaName) || mediaMap[mediaName].Item.Exclude)
							{
								status = LayoutGenerator.PropertyStatus.NotExists;
							}
							else
							{
								status = LayoutGenerator.PropertyStatus.Exists;
							}
						}
						break;
					case WebsiteLayoutPropertyType.Scripts:

						if (page.Scripts[listingIndex].External)
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						else
						{
							ItemCacheMap scriptMap = cache.GetItemMap(
								"Scripts", referenceContent.mSource);

							string scriptName = page.Scripts[listingIndex].Name;

							if (!scriptMap.ContainsKey(scriptName) || scriptMap[scriptName].Item.Exclude)
							{
								status = LayoutGenerator.PropertyStatus.NotExists;
							}
							else
							{
								status = LayoutGenerator.PropertyStatus.Exists;
							}
						}
						break;
					// Internal links have no External test. A link is shown only when its target
					// page is cached and not excluded.
					case WebsiteLayoutPropertyType.InternalLinks:
						string linkName = page.InternalLinks[listingIndex].Name;

						if (!pageMap.ContainsKey(linkName) ||
							pageMap[linkName].Item.Exclude)
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						else
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Writes one cell of a page's listings. ReferencedBy links to the pages that refer to this
		/// one. Resource listings link to the resource's topic, or print the name with a
		/// broken-link note. External links point at their URL. Every handled case returns Exists.
		/// Unhandled listing types return NotDefined.
		/// </summary>
		LayoutGenerator.WriteListingProperty WritePageListingProperty = new LayoutGenerator.WriteListingProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex,
			LayoutSetting columnSetting, LayoutProperty columnProperty,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsitePage page = item as WebsitePage;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						// Values of a SortedDictionary come out in key order, so copying them to a
						// list gives stable indexes. GetPageListingLength returns Count of the
						// same lookup, which keeps listingIndex in range while the cache is
						// unchanged.
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Pages", page.Name,
							referenceContent.mSource);

						List<ItemReferer> refererList =
							new List<ItemReferer>(referencedBy.Values);

						string refererName = refererList[listingIndex].RefererName;

						// The referer is linked by name under the "Pages" category. The image,
						// style sheet, script and media writers instead pass the whole ItemReferer
						// to GenerateIdRef.
						WriteLinkElement(writer, refererName,
							generator.LinkManager.GenerateIdRef(
							refererName, "Pages", referenceContent.mSource));

						status = LayoutGenerator.PropertyStatus.Exists;
						break;

					case WebsiteLayoutPropertyType.Images:

						WebsiteReference imageReference =
							page.Images[listingIndex];

						// An unavailable reference is written as its bare name followed by an
						// emphasis element holding the localized "ErrorBrokenLink" text, with no
						// link.
						if (imageReference.NotAvailable)
						{
							writer.WriteString(imageReference.Name);
							writer.WriteElementString("emphasis",
								referenceContent.mTextMap["ErrorBrokenLink"]);
						}
						else
						{
							// Available references always get a link here.
							// GetPageListingPropertyStatus is where external and uncached entries
							// are reported as NotExists.
							WriteLinkElement(writer, imageReference.Name,
								generator.LinkManager.GenerateIdRef(
								imageReference.Name, "Images",
								referenceContent.mSource));
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;

					case WebsiteLayoutPropertyType.StyleSheets:

						WebsiteReference styleSheetReference =
							page.StyleSheets[listingIndex];

						if (styleSheetReference.NotAvailable)
						{
							writer.WriteString(styleSheetReference.Name);
							writer.WriteElementString("emphasis",
								referenceContent.mTextMap["ErrorBrokenLink"]);
						}
						else
						{
							WriteLinkElement(writer, styleSheetReference.Name,
								generator.LinkManager.GenerateIdRef(
								styleSheetReference.Name, "Style Sheets",
								referenceContent.mSource));
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;

					case WebsiteLayoutPropertyType.EmbeddedMedia:

						WebsiteReference mediaReference =
							page.Media[listingIndex];

						if (mediaReference.NotAvailable)
						{
							writer.WriteString(mediaReference.Name);
							writer.WriteElementString("emphasis",
								referenceContent.mTextMap["ErrorBrokenLink"]);
						}
						else
						{
							WriteLinkElement(writer, mediaReference.Name,
								generator.LinkManager.GenerateIdRef(
								mediaReference.Name, "Embedded Media",
								referenceContent.mSource));
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;

					case WebsiteLayoutPropertyType.Scripts:

						WebsiteReference scriptReference =
							page.Scripts[listingIndex];

						if (scriptReference.NotAvailable)
						{
							writer.WriteString(scriptReference.Name);
							writer.WriteElementString("emphasis",
								referenceContent.mTextMap["ErrorBrokenLink"]);
						}
						else
						{
							WriteLinkElement(writer, scriptReference.Name,
								generator.LinkManager.GenerateIdRef(
								scriptReference.Name, "Scripts",
								referenceContent.mSource));
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;

					case WebsiteLayoutPropertyType.ExternalLinks:

						WebsiteReference externalLinkReference =
							page.ExternalLinks[listingIndex];

						// External links always link to their Url, even when unavailable. In that
						// case the broken-link emphasis is appended after the link rather than
						// replacing it.
						WriteLinkElement(writer, externalLinkReference.Name,
							externalLinkReference.Url);

						if (externalLinkReference.NotAvailable)
						{
							writer.WriteElementString("emphasis",
								referenceContent.mTextMap["ErrorBrokenLink"]);
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;

					case WebsiteLayoutPropertyType.InternalLinks:

						ItemCacheMap pageMap = cache.GetItemMap(
							"Pages", referenceContent.mSource);

						WebsiteReference internalLinkReference =
							page.InternalLinks[listingIndex];

						// Three outcomes. Unavailable gives name plus broken-link note. A cached
						// page that is not excluded gives a link. Anything else writes nothing,
						// yet still returns Exists.
						if (internalLinkReference.NotAvailable)
						{
							writer.WriteString(internalLinkReference.Name);
							writer.WriteElementString("emphasis",
								referenceContent.mTextMap["ErrorBrokenLink"]);
						}
						else if (pageMap.ContainsKey(internalLinkReference.Name) &&
							!pageMap[internalLinkReference.Name].Item.Exclude)
						{
							WriteLinkElement(writer, internalLinkReference.Name,
								generator.LinkManager.GenerateIdRef(
								internalLinkReference.Name, "Pages",
								referenceContent.mSource));
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Row counts for a page's listings. EmbeddedMedia counts every media reference, external
		/// ones included. ReferencedBy counts the cache's referers for this page. All other listing
		/// types return -1.
		/// </summary>
		LayoutGenerator.GetListingLength GetPageListingLength = new LayoutGenerator.GetListingLength(
			delegate(Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty,
			IDescribable item)
			{
				WebsitePage me = item as WebsitePage;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.EmbeddedMedia:
						return me.Media.Count;

					// Uses the same GetReferencedBy call as WritePageListingProperty, so the count
					// matches the rows that writer can index.
					case WebsiteLayoutPropertyType.ReferencedBy:
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy(
							"Pages", me.Name, referenceContent.mSource);

						return referencedBy.Count;
				}

				return -1;
			}
		);

		/// <summary>
		/// Whole-property status for a page. Resource properties exist when at least one entry
		/// would pass the row test in GetPageListingPropertyStatus. ReferencedBy, ExternalLinks and
		/// ContentLength exist when non-empty or positive. Screenshot exists when it has an id.
		/// Types without a case stay NotDefined.
		/// </summary>
		LayoutGenerator.GetPropertyStatus GetPagePropertyStatus = new LayoutGenerator.GetPropertyStatus(
			delegate(Content content,
			LayoutSetting setting, LayoutProperty property,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status =
					LayoutGenerator.PropertyStatus.NotDefined;

				WebsitePage me = item as WebsitePage;
				WebsiteLayoutSetting layoutSetting =
					setting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;
				ItemCacheMap pageMap = cache.GetItemMap(
					"Pages", referenceContent.mSource);

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						// The default is set to NotExists first, so a null or empty referer
						// dictionary ends as NotExists.
						status = LayoutGenerator.PropertyStatus.NotExists;
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Pages", me.Name,
							referenceContent.mSource);

						if (referencedBy != null && referencedBy.Count > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						break;

					case WebsiteLayoutPropertyType.Images:

						status = LayoutGenerator.PropertyStatus.NotExists;

						ItemCacheMap imageMap = cache.GetItemMap(
							"Images", referenceContent.mSource);

						// Stops at the first internal, cached, non-excluded image. A page whose
						// images are all external reports NotExists even though its Images list is
						// non-empty.
						foreach (WebsiteReference image in me.Images)
						{
							if (!image.External &&
								imageMap.ContainsKey(image.Name) &&
								!imageMap[image.Name].Item.Exclude)
							{
								status = LayoutGenerator.PropertyStatus.Exists;
								break;
							}
						}
						break;

					case WebsiteLayoutPropertyType.StyleSheets:

						status = LayoutGenerator.PropertyStatus.NotExists;

						ItemCacheMap styleSheetMap = cache.GetItemMap(
							"Style Sheets", referenceContent.mSource);

						foreach (WebsiteReference styleSheet in me.StyleSheets)
						{
							if (!styleSheet.External &&
								styleSheetMap.ContainsKey(styleSheet.Name) &&
								!styleSheetMap[styleSheet.Name].Item.Exclude)
							{
								status = LayoutGenerator.PropertyStatus.Exists;
								break;
							}
						}
						break;

					case WebsiteLayoutPropertyType.EmbeddedMedia:

						status = LayoutGenerator.PropertyStatus.NotExists;

						ItemCacheMap mediaMap = cache.GetItemMap(
							"Embedded Media", referenceContent.mSource);

						foreach (WebsiteReference media in me.Media)
						{
							if (!media.External &&
								mediaMap.ContainsKey(media.Name) &&
								!mediaMap[media.Name].Item.Exclude)
							{
								status = LayoutGenerator.PropertyStatus.Exists;
								break;
							}
						}
						break;

					case WebsiteLayoutPropertyType.Scripts:

						status = LayoutGenerator.PropertyStatus.NotExists;

						ItemCacheMap scriptMap = cache.GetItemMap(
							"Scripts", referenceContent.mSource);

						foreach (WebsiteReference script in me.Scripts)
						{
							if (!script.External &&
								scriptMap.ContainsKey(script.Name) &&
								!scriptMap[script.Name].Item.Exclude)
							{
								status = LayoutGenerator.PropertyStatus.Exists;
								break;
							}
						}
						break;

					case WebsiteLayoutPropertyType.ExternalLinks:

						status = LayoutGenerator.PropertyStatus.NotExists;

						// The loop breaks on its first pass, so this is only an emptiness test.
						// External links need no cache lookup.
						foreach (WebsiteReference externalLink in me.ExternalLinks)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
							break;
						}
						break;

					case WebsiteLayoutPropertyType.InternalLinks:

						status = LayoutGenerator.PropertyStatus.NotExists;

						foreach (WebsiteReference internalLink in me.InternalLinks)
						{
							// Same test as the InternalLinks row status, so the property exists
							// when at least one of its rows would be shown.
							if ((pageMap.ContainsKey(internalLink.Name) &&
								!pageMap[internalLink.Name].Item.Exclude))
							{
								status = LayoutGenerator.PropertyStatus.Exists;
								break;
							}
						}
						break;

					case WebsiteLayoutPropertyType.ContentLength:

						// A length of zero or less counts as missing.
						if (me.ContentLength > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						else
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						break;

					case WebsiteLayoutPropertyType.Screenshot:

						// Null and empty ids both count as no screenshot.
						if (String.IsNullOrEmpty(me.ScreenshotId))
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						else
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Writes a page's single-value properties. Every handled case returns Exists, even when it
		/// writes nothing; unhandled types return NotDefined.
		/// </summary>
		LayoutGenerator.WriteProperty WritePageProperty = new LayoutGenerator.WriteProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, 
			Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsitePage me = item as WebsitePage;
				WebsiteLayoutSetting layoutSetting = setting as WebsiteLayoutSetting;
				WebsiteReferenceContent itemContent = content as WebsiteReferenceContent;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.Screenshot:
						// WriteScreenshot is called on the base content with the page's screenshot
						// id. GetPagePropertyStatus reports a null or empty id as NotExists.
						content.WriteScreenshot(writer, me.ScreenshotId);
						status = LayoutGenerator.PropertyStatus.Exists;
						break;

					case WebsiteLayoutPropertyType.MetaTags:
						// GetPagePropertyStatus has no MetaTags case, so that delegate leaves it
						// NotDefined. Here the programlisting is written even for a page with no
						// tags.
						writer.WriteStartElement("programlisting");

						foreach (string metaTag in me.MetaTags)
						{
							writer.WriteString(metaTag);
							// A processing instruction named lb follows every tag, including the
							// last one.
							writer.WriteProcessingInstruction("lb", "");
						}

						writer.WriteEndElement();
						status = LayoutGenerator.PropertyStatus.Exists;
						break;

					case WebsiteLayoutPropertyType.ContentLength:

						if (me.ContentLength > 0)
						{
							// String.Format inserts the raw long without group separators, unlike
							// the N0 cells in summary listings. A length of zero or less writes
							// nothing but still returns Exists.
							writer.WriteElementString("para",
								String.Format(itemContent.TextMap["PageFileLength"],
								me.ContentLength));
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Writes the referenced-by listing of an image. Each row is the listingIndex-th referer in
		/// the cache's sorted order, linked through GenerateIdRef(referer), so the referer decides
		/// the target id. Other listing types return NotDefined.
		/// </summary>
		LayoutGenerator.WriteListingProperty WriteImageListingProperty = new LayoutGenerator.WriteListingProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex,
			LayoutSetting columnSetting, LayoutProperty columnProperty,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteImage me = item as WebsiteImage;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Images", me.Name,
							referenceContent.mSource);

						List<ItemReferer> refererList =
							new List<ItemReferer>(referencedBy.Values);

						ItemReferer referer = refererList[listingIndex];

						WriteLinkElement(writer, referer.RefererName,
							generator.LinkManager.GenerateIdRef(referer));

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Row count for an image's referenced-by listing, from the same cache call the writer
		/// uses. Other listing types return -1.
		/// </summary>
		LayoutGenerator.GetListingLength GetImageListingLength = new LayoutGenerator.GetListingLength(
			delegate(Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty,
			IDescribable item)
			{
				WebsiteImage me = item as WebsiteImage;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy(
							"Images", me.Name, referenceContent.mSource);

						return referencedBy.Count;
				}

				return -1;
			}
		);

		/// <summary>
		/// An image's file length exists when positive. Its thumbnail exists when the id is
		/// non-null and non-empty. Referenced-by exists when the cache returns a non-empty
		/// dictionary; null counts as absent.
		/// </summary>
		LayoutGenerator.GetPropertyStatus GetImagePropertyStatus = new LayoutGenerator.GetPropertyStatus(
			delegate(Content content,
			LayoutSetting setting, LayoutProperty property,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status =
					LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteImage me = item as WebsiteImage;
				WebsiteLayoutSetting layoutSetting =
					setting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.FileLength:

						if (me.FileLength > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						else
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						break;

					case WebsiteLayoutPropertyType.Thumbnail:

						if (String.IsNullOrEmpty(me.ThumbnailId))
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						else
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						break;

					case WebsiteLayoutPropertyType.ReferencedBy:
						status = LayoutGenerator.PropertyStatus.NotExists;
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Images", me.Name,
							referenceContent.mSource);

						if (referencedBy != null && referencedBy.Count > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Writes an image's file length with the "ImageFileLength" template, or nothing when the
		/// length is zero or less. The thumbnail is written through the base content's
		/// WriteThumbnail. Both cases return Exists.
		/// </summary>
		LayoutGenerator.WriteProperty WriteImageProperty = new LayoutGenerator.WriteProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, 
			Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteImage me = item as WebsiteImage;
				WebsiteLayoutSetting layoutSetting = setting as WebsiteLayoutSetting;
				WebsiteReferenceContent itemContent = content as WebsiteReferenceContent;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.FileLength:

						if (me.FileLength > 0)
						{
							writer.WriteElementString("para",
								String.Format(itemContent.TextMap["ImageFileLength"],
								me.FileLength));
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;

					case WebsiteLayoutPropertyType.Thumbnail:
						content.WriteThumbnail(writer, me.ThumbnailId);
						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Style-sheet counterpart of the image listing writer: only ReferencedBy rows, taken from
		/// the "Style Sheets" cache entry and linked by referer.
		/// </summary>
		LayoutGenerator.WriteListingProperty WriteStyleSheetListingProperty = new LayoutGenerator.WriteListingProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex,
			LayoutSetting columnSetting, LayoutProperty columnProperty,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteStyleSheet me = item as WebsiteStyleSheet;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Style Sheets", me.Name,
							referenceContent.mSource);

						List<ItemReferer> refererList =
							new List<ItemReferer>(referencedBy.Values);

						ItemReferer referer = refererList[listingIndex];

						WriteLinkElement(writer, referer.RefererName,
							generator.LinkManager.GenerateIdRef(referer));

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Counts referers under "Style Sheets" for this style sheet. Other listing types return
		/// -1.
		/// </summary>
		LayoutGenerator.GetListingLength GetStyleSheetListingLength = new LayoutGenerator.GetListingLength(
			delegate(Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty,
			IDescribable item)
			{
				WebsiteStyleSheet me = item as WebsiteStyleSheet;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy(
							"Style Sheets", me.Name, referenceContent.mSource);

						return referencedBy.Count;
				}

				return -1;
			}
		);

		/// <summary>
		/// A style sheet has only a file-length property (positive means Exists) and a
		/// referenced-by property (non-null and non-empty means Exists).
		/// </summary>
		LayoutGenerator.GetPropertyStatus GetStyleSheetPropertyStatus = new LayoutGenerator.GetPropertyStatus(
			delegate(Content content,
			LayoutSetting setting, LayoutProperty property,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status =
					LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteStyleSheet me = item as WebsiteStyleSheet;
				WebsiteLayoutSetting layoutSetting =
					setting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.FileLength:

						if (me.FileLength > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						else
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						break;

					case WebsiteLayoutPropertyType.ReferencedBy:
						status = LayoutGenerator.PropertyStatus.NotExists;
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Style Sheets", me.Name,
							referenceContent.mSource);

						if (referencedBy != null && referencedBy.Count > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Writes a style sheet's file length with the "StyleSheetFileLength" template when
		/// positive. It returns Exists even when nothing is written.
		/// </summary>
		LayoutGenerator.WriteProperty WriteStyleSheetProperty = new LayoutGenerator.WriteProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, 
			Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteStyleSheet me = item as WebsiteStyleSheet;
				WebsiteLayoutSetting layoutSetting = setting as WebsiteLayoutSetting;
				WebsiteReferenceContent itemContent = content as WebsiteReferenceContent;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.FileLength:

						if (me.FileLength > 0)
						{
							writer.WriteElementString("para",
								String.Format(itemContent.TextMap["StyleSheetFileLength"],
								me.FileLength));
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Script counterpart of the image listing writer, reading referers stored under "Scripts".
		/// </summary>
		LayoutGenerator.WriteListingProperty WriteScriptListingProperty = new LayoutGenerator.WriteListingProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex,
			LayoutSetting columnSetting, LayoutProperty columnProperty,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteScript me = item as WebsiteScript;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Scripts", me.Name,
							referenceContent.mSource);

						List<ItemReferer> refererList =
							new List<ItemReferer>(referencedBy.Values);

						ItemReferer referer = refererList[listingIndex];

						WriteLinkElement(writer, referer.RefererName,
							generator.LinkManager.GenerateIdRef(referer));

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Counts referers under "Scripts" for this script. Other listing types return -1.
		/// </summary>
		LayoutGenerator.GetListingLength GetScriptListingLength = new LayoutGenerator.GetListingLength(
			delegate(Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty,
			IDescribable item)
			{
				WebsiteScript me = item as WebsiteScript;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy(
							"Scripts", me.Name, referenceContent.mSource);

						return referencedBy.Count;
				}

				return -1;
			}
		);

		/// <summary>
		/// Script file length exists when positive. Referenced-by exists when the "Scripts" referer
		/// dictionary is non-null and non-empty.
		/// </summary>
		LayoutGenerator.GetPropertyStatus GetScriptPropertyStatus = new LayoutGenerator.GetPropertyStatus(
			delegate(Content content,
			LayoutSetting setting, LayoutProperty property,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status =
					LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteScript me = item as WebsiteScript;
				WebsiteLayoutSetting layoutSetting =
					setting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.FileLength:

						if (me.FileLength > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						else
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						break;

					case WebsiteLayoutPropertyType.ReferencedBy:
						status = LayoutGenerator.PropertyStatus.NotExists;
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Scripts", me.Name,
							referenceContent.mSource);

						if (referencedBy != null && referencedBy.Count > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Writes a script's file length with the "ScriptFileLength" template when positive, and
		/// returns Exists either way.
		/// </summary>
		LayoutGenerator.WriteProperty WriteScriptProperty = new LayoutGenerator.WriteProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, 
			Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteScript me = item as WebsiteScript;
				WebsiteLayoutSetting layoutSetting = setting as WebsiteLayoutSetting;
				WebsiteReferenceContent itemContent = content as WebsiteReferenceContent;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.FileLength:
						if (me.FileLength > 0)
						{
							writer.WriteElementString("para",
								String.Format(itemContent.TextMap["ScriptFileLength"],
								me.FileLength));
						}

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Embedded-media counterpart of the image listing writer. Referers come from the "Embedded
		/// Media" cache entry, the same spaced category string used for media link ids.
		/// </summary>
		LayoutGenerator.WriteListingProperty WriteEmbeddedMediaListingProperty = new LayoutGenerator.WriteListingProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex,
			LayoutSetting columnSetting, LayoutProperty columnProperty,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteEmbeddedMedia me = item as WebsiteEmbeddedMedia;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Embedded Media", me.Name,
							referenceContent.mSource);

						List<ItemReferer> refererList =
							new List<ItemReferer>(referencedBy.Values);

						ItemReferer referer = refererList[listingIndex];

						WriteLinkElement(writer, referer.RefererName,
							generator.LinkManager.GenerateIdRef(referer));

						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Counts referers under "Embedded Media" for this media item. Other listing types return
		/// -1.
		/// </summary>
		LayoutGenerator.GetListingLength GetEmbeddedMediaListingLength = new LayoutGenerator.GetListingLength(
			delegate(Content content,
			LayoutSetting listingSetting, LayoutProperty listingProperty,
			IDescribable item)
			{
				WebsiteEmbeddedMedia me = item as WebsiteEmbeddedMedia;
				WebsiteLayoutSetting layoutSetting =
					listingSetting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.ReferencedBy:
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy(
							"Embedded Media", me.Name, referenceContent.mSource);

						return referencedBy.Count;
				}

				return -1;
			}
		);

		/// <summary>
		/// Media file length exists when positive. Referenced-by exists when the cache returns a
		/// non-empty dictionary.
		/// </summary>
		LayoutGenerator.GetPropertyStatus GetEmbeddedMediaPropertyStatus = new LayoutGenerator.GetPropertyStatus(
			delegate(Content content,
			LayoutSetting setting, LayoutProperty property,
			IDescribable item)
			{
				LayoutGenerator.PropertyStatus status =
					LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteEmbeddedMedia me = item as WebsiteEmbeddedMedia;
				WebsiteLayoutSetting layoutSetting =
					setting as WebsiteLayoutSetting;
				WebsiteReferenceContent referenceContent =
					content as WebsiteReferenceContent;

				ItemCache cache = referenceContent.mProject.ItemCache;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.FileLength:

						if (me.FileLength > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						else
						{
							status = LayoutGenerator.PropertyStatus.NotExists;
						}
						break;

					case WebsiteLayoutPropertyType.ReferencedBy:
						status = LayoutGenerator.PropertyStatus.NotExists;
						SortedDictionary<string, ItemReferer> referencedBy =
							cache.GetReferencedBy("Embedded Media", me.Name,
							referenceContent.mSource);

						if (referencedBy != null && referencedBy.Count > 0)
						{
							status = LayoutGenerator.PropertyStatus.Exists;
						}
						break;
				}

				return status;

			}
		);

		/// <summary>
		/// Writes a media item's file length with the "MediaFileLength" template when positive, and
		/// returns Exists either way.
		/// </summary>
		LayoutGenerator.WriteProperty WriteEmbeddedMediaProperty = new LayoutGenerator.WriteProperty(
			delegate(LayoutGenerator generator, XmlWriter writer, 
			Content content, LayoutSetting setting,
			LayoutProperty property, IDescribable item)
			{
				LayoutGenerator.PropertyStatus status = LayoutGenerator.PropertyStatus.NotDefined;

				WebsiteEmbeddedMedia me = item as WebsiteEmbeddedMedia;
				WebsiteLayoutSetting layoutSetting = setting as WebsiteLayoutSetting;
				WebsiteReferenceContent itemContent = content as WebsiteReferenceContent;

				switch (layoutSetting.WebsitePropertyType)
				{
					case WebsiteLayoutPropertyType.FileLength:
						if (me.FileLength > 0)
						{
							writer.WriteElementString("para",
								String.Format(itemContent.TextMap["MediaFileLength"],
								me.FileLength));
						}
						status = LayoutGenerator.PropertyStatus.Exists;
						break;
				}

				return status;

			}
		);

		#endregion

		/// <summary>
		/// Writes the topic for one item and returns its topic id. The item is tested against each
		/// kind in turn. The matching block sets the item's Title, makes sure mItemGenerator is
		/// wired for that kind, and computes the id. Then editing and annotation state is copied to
		/// the generator and the topic is written. An item of no known kind throws
		/// InvalidOperationException before anything is written.
		/// </summary>
		public override string GenerateItemTopic(XmlWriter writer,
			Source source, IDescribable item, Boolean forEditing,
			Dictionary<string, int> boundAnnotationIds,
			Dictionary<int, Annotation> boundAnnotations)
		{
			// Must run before any delegate fires, because the delegates read mSource through their
			// content argument.
			mSource = source as WebsiteSource;
			string topicId = null;

			WebsitePage page = item as WebsitePage;

			if (page != null)
			{
				// Title is set on the item object itself, from a text-map template filled with the
				// item's name.
				page.Title = String.Format(mTextMap["PageTitle"], page.Name);

				// A new generator is built only when there is none yet or the cached one serves
				// another kind. The replacement gets only that kind's delegates, so no delegate
				// from the previous kind carries over.
				if (mItemGenerator == null || mItemGeneratorType != "Pages")
				{
					mItemGenerator = new LayoutGenerator(mProject, mSource,
						mSettings.PageLayoutSettings,
						WebsiteLayoutFactory.GetPageLayoutProperties(), mTextMap);
					// Pages alone also get a listing-status delegate, which hides external or
					// uncached references row by row.
					mItemGenerator.WritePropertyDelegate = WritePageProperty;
					mItemGenerator.WriteListingPropertyDelegate =
						WritePageListingProperty;
					mItemGenerator.GetPropertyStatusDelegate =
						GetPagePropertyStatus;
					mItemGenerator.GetListingPropertyStatusDelegate =
						GetPageListingPropertyStatus;
					mItemGenerator.GetListingLengthDelegate =
						GetPageListingLength;
					mItemGeneratorType = "Pages";
				}

				// The id comes from the generator's own LinkManager, using the same
				// name/category/source pattern the listing writers use, so links in other topics
				// resolve to this topic.
				topicId = mItemGenerator.LinkManager.GenerateIdRef(
					page.Name, "Pages", mSource);
			}

			WebsiteImage image = item as WebsiteImage;

			if (image != null)
			{
				image.Title = String.Format(mTextMap["ImageTitle"],
					image.Name);

				if (mItemGenerator == null || mItemGeneratorType != "Images")
				{
					mItemGenerator = new LayoutGenerator(mProject, mSource,
						mSettings.ImageLayoutSettings,
						WebsiteLayoutFactory.GetImageLayoutProperties(), mTextMap);
					// Image generators get write, listing, status and length delegates but no
					// listing-status delegate.
					mItemGenerator.WritePropertyDelegate = WriteImageProperty;
					mItemGenerator.WriteListingPropertyDelegate =
						WriteImageListingProperty;
					mItemGenerator.GetPropertyStatusDelegate =
						GetImagePropertyStatus;
					mItemGenerator.GetListingLengthDelegate =
						GetImageListingLength;
					mItemGeneratorType = "Images";
				}

				topicId = mItemGenerator.LinkManager.GenerateIdRef(
					image.Name, "Images", mSource);
			}

			WebsiteStyleSheet styleSheet = item as WebsiteStyleSheet;

			if (styleSheet != null)
			{
				styleSheet.Title = String.Format(mTextMap["StyleSheetTitle"],
					styleSheet.Name);

				// The kind string uses the spaced form "Style Sheets", matching the cache and
				// link-id category.
				if (mItemGenerator == null || mItemGeneratorType != "Style Sheets")
				{
					mItemGenerator = new LayoutGenerator(mProject, mSource,
						mSettings.StyleSheetLayoutSettings,
						WebsiteLayoutFactory.GetStyleSheetLayoutProperties(), mTextMap);
					mItemGenerator.WritePropertyDelegate = WriteStyleSheetProperty;
					mItemGenerator.WriteListingPropertyDelegate =
						WriteStyleSheetListingProperty;
					mItemGenerator.GetPropertyStatusDelegate =
						GetStyleSheetPropertyStatus;
					mItemGenerator.GetListingLengthDelegate =
						GetStyleSheetListingLength;
					mItemGeneratorType = "Style Sheets";
				}

				topicId = mItemGenerator.LinkManager.GenerateIdRef(
					styleSheet.Name, "Style Sheets", mSource);
			}

			WebsiteEmbeddedMedia media = item as WebsiteEmbeddedMedia;

			if (media != null)
			{
				media.Title = String.Format(mTextMap["EmbeddedMediaTitle"],
					media.Name);

				if (mItemGenerator == null ||
					mItemGeneratorType != "Embedded Media")
				{
					mItemGenerator = new LayoutGenerator(mProject, mSource,
						mSettings.EmbeddedMediaLayoutSettings,
						WebsiteLayoutFactory.GetEmbeddedMediaLayoutProperties(),
						mTextMap);
					mItemGenerator.WritePropertyDelegate =
						WriteEmbeddedMediaProperty;
					mItemGenerator.WriteListingPropertyDelegate =
						WriteEmbeddedMediaListingProperty;
					mItemGenerator.GetPropertyStatusDelegate =
						GetEmbeddedMediaPropertyStatus;
					mItemGenerator.GetListingLengthDelegate =
						GetEmbeddedMediaListingLength;
					mItemGeneratorType = "Embedded Media";
				}

				topicId = mItemGenerator.LinkManager.GenerateIdRef(
					media.Name, "Embedded Media", mSource);
			}

			WebsiteScript script = item as WebsiteScript;

			if (script != null)
			{
				script.Title = String.Format(mTextMap["ScriptTitle"],
					script.Name);

				if (mItemGenerator == null || mItemGeneratorType != "Scripts")
				{
					mItemGenerator = new LayoutGenerator(mProject, mSource,
						mSettings.ScriptLayoutSettings,
						WebsiteLayoutFactory.GetScriptLayoutProperties(), mTextMap);
					mItemGenerator.WritePropertyDelegate = WriteScriptProperty;
					mItemGenerator.WriteListingPropertyDelegate =
						WriteScriptListingProperty;
					mItemGenerator.GetPropertyStatusDelegate =
						GetScriptPropertyStatus;
					mItemGenerator.GetListingLengthDelegate =
						GetScriptListingLength;
					mItemGeneratorType = "Scripts";
				}

				topicId = mItemGenerator.LinkManager.GenerateIdRef(
					script.Name, "Scripts", mSource);
			}

			WebsiteSource iSource = item as WebsiteSource;

			if (iSource != null)
			{
				iSource.Title = String.Format(mTextMap["WebsiteTitle"],
					iSource.Name);

				// The website generator gets only a property writer and a status delegate, since
				// WriteWebsiteProperty and GetWebsitePropertyStatus cover all its output.
				if (mItemGenerator == null || mItemGeneratorType != "Sources")
				{
					mItemGenerator = new LayoutGenerator(mProject, mSource,
						mSettings.WebsiteLayoutSettings,
						WebsiteLayoutFactory.GetWebsiteLayoutProperties(), mTextMap);
					mItemGenerator.WritePropertyDelegate = WriteWebsiteProperty;
					mItemGenerator.GetPropertyStatusDelegate =
						GetWebsitePropertyStatus;
					mItemGeneratorType = "Sources";
				}

				// The source's own topic id uses the two-argument form, the same one the see-also
				// links use for category topics.
				topicId = mItemGenerator.LinkManager.GenerateIdRef(
					"Sources", mSource);
			}

			// topicId stays null only when no cast matched.
			if (topicId == null)
			{
				throw new InvalidOperationException("Unrecognized item.");
			}

			// These are set on every call, because a reused generator would otherwise keep the
			// previous call's editing flag and annotations.
			mItemGenerator.EnableEditing = forEditing;
			mItemGenerator.BoundAnnotationIds = boundAnnotationIds;
			mItemGenerator.BoundAnnotations = boundAnnotations;

			mItemGenerator.GenerateTopic(writer, this, item, topicId, null, null);

			// In editing mode one extra end element is written after the topic. The writer must
			// therefore hold an open element beyond those GenerateTopic closes, or XmlWriter
			// throws.
			if (forEditing)
			{
				writer.WriteEndElement();
			}

			return topicId;
		}

		/// <summary>
		/// Writes the summary topic for one category of a source and returns its id. Title and Name
		/// are changed on a clone used as the described item. A fresh generator is built for the
		/// category on every call; none is cached. Unknown categories throw.
		/// </summary>
		public override string GenerateSummaryTopic(XmlWriter writer,
			Source source, string itemType, bool forEditing,
			Dictionary<string, int> boundAnnotationIds,
			Dictionary<int, Annotation> boundAnnotations)
		{
			mSource = source as WebsiteSource;
			LayoutGenerator layoutObject = null;

			// The Description, Title and Name changes below are made on the object Clone returns,
			// not on source.
			WebsiteSource summarySource = source.Clone() as WebsiteSource;

			summarySource.Description = DocBookFragment.Empty;

			// Text keys come from the category with spaces removed: "Style Sheets" gives
			// "StyleSheetsTitle" and "StyleSheetsTopicTitle". A category with no such keys throws
			// KeyNotFoundException here, before the switch is reached.
			summarySource.Title = String.Format(
				mTextMap[itemType.Replace(" ", "") + "Title"], source.Name);
			summarySource.Name = mTextMap[
				itemType.Replace(" ", "") + "TopicTitle"];

			// This id comes from the project's LinkManager, not from a generator's, using the same
			// (category, source) pattern as the website see-also links.
			string topicId = mProject.LinkManager.GenerateIdRef(
				itemType, source);

			switch (itemType)
			{
				case "Pages":
					// Pages, images, style sheets and scripts summaries attach only the shared
					// listing writer.
					layoutObject = new LayoutGenerator(
						mProject, mSource, mSettings.PageSummaryLayoutSettings,
						WebsiteLayoutFactory.GetPageSummaryLayoutProperties(), mTextMap);
					layoutObject.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					break;

				case "Images":
					layoutObject = new LayoutGenerator(
						mProject, mSource, mSettings.ImageSummaryLayoutSettings,
						WebsiteLayoutFactory.GetImageSummaryLayoutProperties(), mTextMap);
					layoutObject.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					break;

				case "Style Sheets":
					layoutObject = new LayoutGenerator(
						mProject, mSource, mSettings.StyleSheetSummaryLayoutSettings,
						WebsiteLayoutFactory.GetStyleSheetSummaryLayoutProperties(), mTextMap);
					layoutObject.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					break;

				case "Embedded Media":
					layoutObject = new LayoutGenerator(
						mProject, mSource, mSettings.EmbeddedMediaSummaryLayoutSettings,
						WebsiteLayoutFactory.GetEmbeddedMediaSummaryLayoutProperties(), mTextMap);
					// Only the embedded-media summary also gets status and length delegates, so
					// its listing length comes from GetSummaryListingLength.
					layoutObject.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					layoutObject.GetPropertyStatusDelegate = GetSummaryPropertyStatus;
					layoutObject.GetListingLengthDelegate = GetSummaryListingLength;
					break;

				case "Scripts":
					layoutObject = new LayoutGenerator(
						mProject, mSource, mSettings.ScriptSummaryLayoutSettings,
						WebsiteLayoutFactory.GetScriptSummaryLayoutProperties(), mTextMap);
					layoutObject.WriteListingPropertyDelegate = WriteSummaryListingProperty;
					break;

				default:
					throw new InvalidOperationException(
						"Unrecognized item type: " + itemType);
			}

			// Summary mode is set before GenerateTopic, together with the same editing and
			// annotation state as item topics.
			layoutObject.IsSummary = true;
			layoutObject.EnableEditing = forEditing;
			layoutObject.BoundAnnotationIds = boundAnnotationIds;
			layoutObject.BoundAnnotations = boundAnnotations;
			// The category string is passed through to the generator as well as the cloned source.
			layoutObject.GenerateTopic(writer, this,
				summarySource, topicId, itemType, null);

			// Same rule as for item topics: in editing mode one extra element is closed after the
			// summary.
			if (forEditing)
			{
				writer.WriteEndElement();
			}

			return topicId;
		}

		#region Output Map ----------------------------------------------------

		/// <summary>
		/// Resolves the Source name among the given sources and maps that source. A null list
		/// throws ArgumentNullException; an unset Source throws InvalidOperationException. A name
		/// not in the list throws KeyNotFoundException. A matching source that is not a
		/// WebsiteSource becomes null, and the overload below then throws ArgumentNullException.
		/// </summary>
		public override void Map(List<Source> sources, XmlWriter writer)
		{
			if (sources == null)
			{
				throw new ArgumentNullException("sources");
			}

			if (mSourceName == null)
			{
				throw new InvalidOperationException(
					"Source property must be set.");
			}

			Dictionary<string, Source> sourceMap = MakeSourceMap(sources);

			Map(sourceMap[mSourceName] as WebsiteSource, writer);
		}

		/// <summary>
		/// Indexes sources by Name. Two sources with the same name make Dictionary.Add throw
		/// ArgumentException, so names must be unique.
		/// </summary>
		private static Dictionary<string, Source> MakeSourceMap(List<Source> sources)
		{
			Dictionary<string, Source> sourceMap = new Dictionary<string, Source>();

			foreach (Source source in sources)
			{
				sourceMap.Add(source.Name, source);
			}

			return sourceMap;
		}

		/// <summary>
		/// Writes every topic for the source through the base GenerateAllTopics, then one end
		/// element. The writer therefore needs an element open beyond those the topics close.
		/// </summary>
		public void Map(WebsiteSource source, XmlWriter writer)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			GenerateAllTopics(writer, source);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Maps a category string to its merge flag in the settings; "Embedded Media" reads
		/// MergeMediaTopics. "Sources" and any unknown string return false.
		/// </summary>
		public override bool AreTopicsMerged(string itemType)
		{
			switch (itemType)
			{
				case "Pages":
					return mSettings.MergePageTopics;

				case "Images":
					return mSettings.MergeImageTopics;

				case "Style Sheets":
					return mSettings.MergeStyleSheetTopics;

				case "Embedded Media":
					return mSettings.MergeMediaTopics;

				case "Scripts":
					return mSettings.MergeScriptTopics;
			}

			return false;
		}

		#endregion
	}
}
