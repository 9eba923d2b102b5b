/*
 * Holds one user note (title, description, remarks, example or another type) about a documented
 * item, found by a key built from item type, parent type, parent name, item name and note type.
 * Static lookups turn a list of notes into a map by key and return a note's text or DocBook
 * content, falling back to a default when no note matches. Export and Import carry every note of a
 * project and its sources through a seven-column quoted text file, one record per note.
 * WriteAsDelimited with EncodeAsDelimited, and ReadAsDelimited with DecodeAsDelimited, are
 * matching pairs. A note keeps either plain Text or DocBook Xml, and Xml is written whenever it is
 * set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Common
{
	public class Annotation
	{
		public const string TitleType = "Title";
		public const string DescriptionType = "Description";
		public const string RemarksType = "Remarks";
		public const string ExampleType = "Example";

		private string mText;
		private DocBookFragment mXml;
		private DocBookFragment mDefaultXml;
		private string mDefaultText;
		/// <summary>
		/// Starts true, so a note that has no default yet counts as edited unless a saved value
		/// says otherwise.
		/// </summary>
		private bool mHasUserEdits = true;
		private AnnotationChange mPendingChange;
 		private string mItemType;
		private string mItemName;
		private string mParentName;
		private string mParentType;
		private string mAnnotationType;

		/// <summary>
		/// Not saved: binary serialization skips the field and XML serialization skips the
		/// property.
		/// </summary>
		[NonSerialized(), XmlIgnore()]
		private bool mOverride;


		[XmlIgnore()]
		public bool Override
		{
			get
			{
				return mOverride;
			}
			set
			{
				mOverride = value;
			}
		}

		public string Text
		{
			get
			{
				return mText;
			}
			set
			{
				mText = value;
			}
		}

		/// <summary>
		/// The DocBook content of a note that is not plain text (all kinds but Title).
		/// </summary>
		public DocBookFragment Xml
		{
			get
			{
				return mXml;
			}
			set
			{
				mXml = value;
			}
		}

		[XmlIgnore()]
		public bool IsXml
		{
			get
			{
				return mXml != null;
			}
		}

		/// <summary>
		/// The content the item itself gives, set each time a topic is generated.
		/// </summary>
		[XmlIgnore()]
		public DocBookFragment DefaultXml
		{
			get
			{
				return mDefaultXml;
			}
			set
			{
				mDefaultXml = value;
			}
		}

		[XmlIgnore()]
		public string DefaultText
		{
			get
			{
				return mDefaultText;
			}
			set
			{
				mDefaultText = value;
			}
		}

		/// <summary>
		/// True when the note holds the user's own content rather than the item's default. Once a
		/// default is known the content is compared with it; until then (a note just loaded or
		/// imported) the stored flag answers, and it is saved with the project.
		/// </summary>
		public bool HasUserEdits
		{
			get
			{
				// Compared by exact InnerXml string, so a difference in whitespace counts as an
				// edit. Example: a default of <para>A</para> with the same Xml gives false, and no
				// Xml at all while a default exists gives true.
				if (mDefaultXml != null)
				{
					return mXml == null || mXml.InnerXml != mDefaultXml.InnerXml;
				}
				// Text is compared exactly, so a null text against an empty default counts as an
				// edit.
				if (mDefaultText != null)
				{
					return mText != mDefaultText;
				}
				return mHasUserEdits;
			}
			set
			{
				mHasUserEdits = value;
			}
		}

		/// <summary>
		/// An edit waiting to be written into this note.
		/// </summary>
		[XmlIgnore()]
		public AnnotationChange PendingChange
		{
			get
			{
				return mPendingChange;
			}
			set
			{
				mPendingChange = value;
			}
		}

		/// <summary>
		/// A later call replaces an earlier pending change rather than combining with it.
		/// </summary>
		public void QueueChange(AnnotationChange change)
		{
			mPendingChange = change;
		}

		public string ItemType
		{
			get
			{
				return mItemType;
			}
			set
			{
				mItemType = value;
			}
		}

		public string ItemName
		{
			get
			{
				return mItemName;
			}
			set
			{
				mItemName = value;
			}
		}

		public string ParentType
		{
			get
			{
				return mParentType;
			}
			set
			{
				mParentType = value;
			}
		}

		public string ParentName
		{
			get
			{
				return mParentName;
			}
			set
			{
				mParentName = value;
			}
		}

		[XmlIgnore()]
		public string Key
		{
			get
			{
				// A null key never matches in GetText or GetXml, and ListToDictionary's Add throws
				// ArgumentNullException on it.
				if (mItemType == null || mItemName == null)
				{
					return null;
				}
				else
				{
					// Null parts concatenate as empty text. A note with no parent gives
					// "Table|||Orders|Description", so a null parent that is read back from a file
					// as empty keeps the same key.
					return mItemType + "|" + mParentType + "|" + mParentName + "|" + mItemName + "|" + mAnnotationType;
				}
			}
		}

		public string AnnotationType
		{
			get
			{
				return mAnnotationType;
			}
			set
			{
				mAnnotationType = value;
			}
		}


		public Annotation()
		{
		}

		/// <summary>
		/// For a note with no parent item; the annotation type may be null.
		/// </summary>
		public Annotation(string itemType, string itemName, string annotationType)
		{
			if (itemType == null)
			{
				throw new ArgumentNullException("itemType");
			}

			if (itemName == null)
			{
				throw new ArgumentNullException("itemName");
			}

			mItemType = itemType;
			mItemName = itemName;
			mAnnotationType = annotationType;
		}

		/// <summary>
		/// For a note under a parent item; all four name parts are required, and the annotation
		/// type may be null.
		/// </summary>
		public Annotation(string itemType, string itemName, string parentType, string parentName, string annotationType)
		{
			if (itemType == null)
			{
				throw new ArgumentNullException("itemType");
			}

			if (itemName == null)
			{
				throw new ArgumentNullException("itemName");
			}

			if (parentType == null)
			{
				throw new ArgumentNullException("parentType");
			}

			if (parentName == null)
			{
				throw new ArgumentNullException("parentName");
			}

			mItemType = itemType;
			mItemName = itemName;
			mParentType = parentType;
			mParentName = parentName;
			mAnnotationType = annotationType;
		}

		/// <summary>
		/// Shallow copy; the copy shares the content fragments and any pending change.
		/// </summary>
		public Annotation Clone()
		{
			return MemberwiseClone() as Annotation;
		}

		public static Dictionary<string, Annotation> ListToDictionary(List<Annotation> annotations)
		{
			if (annotations == null)
			{
				throw new ArgumentNullException("annotations");
			}

			Dictionary<string, Annotation> result = new Dictionary<string, Annotation>();

			foreach (Annotation annotation in annotations)
			{
				// Dictionary.Add throws ArgumentException on a duplicate key, so the list may hold
				// at most one note per key.
				result.Add(annotation.Key, annotation);
			}

			return result;
		}

		public static string GetText(Dictionary<string, Annotation> annotations, string itemType, string itemName, string annotationType, string defaultText)
		{
			if (annotations == null)
			{
				throw new ArgumentNullException("annotations");
			}

			if (itemType == null)
			{
				throw new ArgumentNullException("itemType");
			}

			if (itemName == null)
			{
				throw new ArgumentNullException("itemName");
			}

			// The temporary note only supplies the lookup key.
			Annotation annotation = new Annotation(itemType, itemName, annotationType);
			return GetText(annotations, annotation, defaultText);
		}

		public static string GetText(Dictionary<string, Annotation> annotations, string itemType, string itemName, string parentType, string parentName, string annotationType, string defaultText)
		{
			if (annotations == null)
			{
				throw new ArgumentNullException("annotations");
			}

			if (itemType == null)
			{
				throw new ArgumentNullException("itemType");
			}

			if (itemName == null)
			{
				throw new ArgumentNullException("itemName");
			}

			if (parentType == null)
			{
				throw new ArgumentNullException("parentType");
			}

			if (parentName == null)
			{
				throw new ArgumentNullException("parentName");
			}

			Annotation annotation = new Annotation(itemType, itemName, parentType, parentName, annotationType);
			return GetText(annotations, annotation, defaultText);
		}

		public static string GetText(Dictionary<string, Annotation> annotations, Annotation annotation, string defaultText)
		{
			if (annotations == null)
			{
				throw new ArgumentNullException("annotations");
			}

			if (annotation == null)
			{
				throw new ArgumentNullException("annotation");
			}

			// Returns the stored Text even when it is null, as it is for a note held as Xml.
			// GetXml falls back to its default in that case.
			if (annotation.Key != null && annotations.ContainsKey(annotation.Key))
			{
				return annotations[annotation.Key].Text;
			}
			else
			{
				return defaultText;
			}
		}

		/// <summary>
		/// The stored content of the note, or defaultXml when there is no such note.
		/// </summary>
		public static DocBookFragment GetXml(Dictionary<string, Annotation> annotations, Annotation annotation, DocBookFragment defaultXml)
		{
			if (annotations == null)
			{
				throw new ArgumentNullException("annotations");
			}

			if (annotation == null)
			{
				throw new ArgumentNullException("annotation");
			}

			Annotation found;
			// A matching note that holds only plain text yields defaultXml.
			if (annotation.Key != null && annotations.TryGetValue(annotation.Key, out found) && found.Xml != null)
			{
				return found.Xml;
			}
			return defaultXml;
		}

		public static void Export(ISettings project, string fileName)
		{
			StreamWriter writer = null;

			try
			{
				writer = new StreamWriter(fileName);

				// Project-level notes follow the header with an empty source column, then each
				// source's notes under its name; Import reads this layout back.
				writer.WriteLine("Source,Item Type,Item Name,Parent Type,Parent Name,Annotation Type,Text");

				foreach (Annotation annotation in project.Annotations)
				{
					annotation.WriteAsDelimited(writer, "");
				}

				foreach (Source source in project.Sources)
				{
					foreach (Annotation annotation in source.Annotations)
					{
						annotation.WriteAsDelimited(writer, source.Name);
					}
				}
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
			}
		}

		public static void Import(ISettings project, string fileName)
		{
			StreamReader reader = null;

			try
			{
				reader = new StreamReader(fileName);

				// Skip header as the very first line.
				reader.ReadLine();

				// Every note of the project and of each source is cleared before the first record
				// is read, so the file replaces the notes rather than merging with them.
				project.Annotations.Clear();

				foreach (Source source in project.Sources)
				{
					source.Annotations.Clear();
				}

				// Duplicate source names throw here.
				Dictionary<string, Source> sourceMap = Source.ListToDictionary(project.Sources);

				while (!reader.EndOfStream)
				{
					Annotation annotation = new Annotation();
					string source = annotation.ReadAsDelimited(reader);

					// An empty source column marks a project-level note. Any other name must be a
					// source of the project, or the indexer throws KeyNotFoundException.
					if (source.Length == 0)
					{
						project.Annotations.Add(annotation);
					}
					else
					{
						sourceMap[source].Annotations.Add(annotation);
					}
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}


		public string ReadAsDelimited(TextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// One call reads one record, which spans several lines when a quoted field holds line
			// breaks.
			string[] fields = DecodeAsDelimited(reader);

			// The seven columns match the header: source, item type, item name, parent type,
			// parent name, annotation type, text.
			if (fields.Length != 7)
			{
				throw new InvalidDataException(string.Format("Wrong number of columns found in annotation file. Expected 7 columns but found {0} columns.", fields.Length));
			}

			string sourceName = fields[0];

			this.ItemType = fields[1];
			this.ItemName = fields[2];
			this.ParentType = fields[3];
			this.ParentName = fields[4];
			
			// Only the annotation type must be non-empty. An empty item type or name still gives a
			// non-null key.
			if (fields[5].Length == 0)
			{
				throw new InvalidDataException(String.Format("Invalid AnnotationType value: {0}", fields[5]));
			}
			this.AnnotationType = fields[5];

			// Notes other than titles were written as DocBook markup.
			this.Text = fields[6];
			// A Description field of <para>Hi</para> becomes Xml with Text null. If parsing throws
			// XmlException, the field stays as Text. A Title is always kept as text.
			if (this.AnnotationType != TitleType && fields[6].StartsWith("<"))
			{
				try
				{
					this.Xml = DocBookFragment.ParseXml(fields[6]);
					this.Text = null;
				}
				catch (XmlException)
				{
					// Not markup after all; kept as text.
				}
			}

			return sourceName;
		}

		public void WriteAsDelimited(TextWriter writer, string sourceName)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// Every field is quoted, so commas and quotes inside values do not split columns. A
			// CRLF inside a value is read back as "\n".
			string format = "{0},{1},{2},{3},{4},{5},{6}";
			string text = string.Format(format,
				EncodeAsDelimited(sourceName),
				EncodeAsDelimited(this.ItemType),
				EncodeAsDelimited(this.ItemName),
				EncodeAsDelimited(this.ParentType),
				EncodeAsDelimited(this.ParentName),
				EncodeAsDelimited(this.AnnotationType),
				EncodeAsDelimited(this.IsXml ? this.Xml.InnerXml : this.Text)
				);

			writer.WriteLine(text);
		}

		public static string EncodeAsDelimited(string value)
		{
			// A null value writes as an empty quoted field and reads back as "" rather than null.
			if (value == null)
			{
				value = string.Empty;
			}

			// Example: He said "hi" is written as "He said ""hi""".
			return '"' + value.Replace("\"", "\"\"") + '"';
		}

		/// <summary>
		/// Reads lines until one ends with its last field closed, then returns that record's
		/// fields. Blank lines outside a quoted field are skipped, and at end of input the fields
		/// read so far are returned, possibly none.
		/// </summary>
		public static string[] DecodeAsDelimited(TextReader reader)
		{
			List<string> values = new List<string>();

			bool end = false;
			bool insideQuote = false;
			
			StringBuilder tempValue = new StringBuilder();

			// The loop ends once the last field of a line has closed. A line ending inside an open
			// quote leaves end false, so the next line is read.
			while (!end)
			{
				string line = reader.ReadLine();

				if (line == null)
				{
					return values.ToArray();
				}

				char[] characters = line.ToCharArray();

				// An empty line inside an open quoted field is a blank line of its text.
				if (insideQuote && characters.Length == 0)
				{
					tempValue.Append("\n");
				}

				for (int i = 0; i < characters.Length; i++)
				{
					end = false;

					// A field counts as quoted only if its first character is a quote; a quote
					// later in an unquoted field is kept as text.
					if (insideQuote || (tempValue.Length == 0 && characters[i] == '"'))
					{
						if (!insideQuote)
						{
							insideQuote = true;
							i++;
						}

						// Copies characters up to the lone closing quote, writing a doubled quote
						// once and skipping its second half: the field "b ""x""" gives b "x".
						while (i < characters.Length && (characters[i] != '"' || (i + 1 < characters.Length && characters[i + 1] == '"')))
						{
							tempValue.Append(characters[i++]);

							if (i < characters.Length && characters[i - 1] == '"' && characters[i] == '"')
							{
								i++;
							}
						}

						// With no closing quote on this line, the line break is kept as "\n" and
						// insideQuote stays set, so the next line continues the same field.
						if (i < characters.Length && characters[i] == '"')
						{
							i++;
							end = true;
						}
						else
						{
							tempValue.Append("\n");
						}
					}
					else
					{
						insideQuote = false;
						// An unquoted field runs to the next comma or to the end of the line,
						// spaces included.
						tempValue.Append(characters[i++]);

						while (i < characters.Length && characters[i] != ',')
						{
							tempValue.Append(characters[i++]);
						}

						end = true;
					}

					if (end)
					{
						// i is on the comma that separates this field from the next; the loop steps
						// past it.
						values.Add(tempValue.ToString());
						tempValue.Length = 0;
						insideQuote = false;
					}
				}
			}

			return values.ToArray();
		}
	}
}
