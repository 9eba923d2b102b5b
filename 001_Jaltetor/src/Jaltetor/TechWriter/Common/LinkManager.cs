using System;
using System.Collections.Generic;
using System.Text;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Manages hyperlinks. That includes generating topic references,
	/// id references, and ids and publishing these. In addition, it
	/// can verify references and identify those without corresponding
	/// ids.
	/// </summary>
	public class LinkManager
	{
		/// <summary>
		/// These map internal id to friendly id and back, which keeps friendly ids unique and
		/// stable until Clear.
		/// </summary>
		private Dictionary<string, string> mFriendlyIdMap;
		private Dictionary<string, string> mReverseIdMap;
		private Dictionary<string, string> mIdMap;
		/// <summary>
		/// Referenced ids may repeat, but defined ids must be unique. Only the keys are used.
		/// </summary>
		private Dictionary<string, string> mIdRefs;
		private Dictionary<string, string> mIds;
		private Dictionary<string, string> mMergedMap;
		private Dictionary<string, Source> mSourceMap;
		private Project mProject;

		/// <summary>
		/// Constructs a link manager.
		/// </summary>
		public LinkManager(Project project)
		{
			mProject = project;

			mReverseIdMap = new Dictionary<string, string>();
			mFriendlyIdMap = new Dictionary<string, string>();
			mIdMap = new Dictionary<string, string>();
			mMergedMap = new Dictionary<string, string>();

			mIdRefs = new Dictionary<string, string>();
			mIds = new Dictionary<string, string>();

			if (project == null)
			{
				throw new ArgumentNullException();
			}

			if (mProject.Sources != null)
			{
				mSourceMap = Source.ListToDictionary(mProject.Sources);
			}
		}

		/// <summary>
		/// Clears all internal maps. Should be called before the publishing
		/// of a new set of topics.
		/// </summary>
		public void Clear()
		{
			mFriendlyIdMap.Clear();
			mReverseIdMap.Clear();
			mIdMap.Clear();
			mIdRefs.Clear();
			mMergedMap.Clear();
			mIds.Clear();

			// The source map is rebuilt so sources changed since construction are used by later
			// lookups.
			if (mProject.Sources != null)
			{
				mSourceMap = Source.ListToDictionary(mProject.Sources);
			}
		}


		/// <summary>
		/// Generates a topic reference to the specified documentation item.
		/// Assumes the documentation item is present in source with name sourceName.
		/// </summary>
		/// <param name="sourceName">Name of the source containing the item.</param>
		/// <param name="item">The item to which a link must be made.</param>
		/// <returns>An internal reference string.</returns>
		public string GenerateTopicReference(string sourceName, IDescribable item)
		{
			// An unknown source name throws KeyNotFoundException.
			return mSourceMap[sourceName].GenerateTopicReference(item);
		}

		/// <summary>
		/// Maps a link reference to a actual link for inclusion in a documentation file.
		/// </summary>
		/// <param name="reference">Link reference that needs to be mapped to a link.</param>
		/// <returns>The mapped link.</returns>
		public string MapLinkReference(string reference)
		{
			// These prefix checks are case-sensitive. Anything else is treated as a topic
			// reference, and null means it could not be resolved.
			if (reference.StartsWith("http:") || reference.StartsWith("https:") || reference.StartsWith("."))
			{
				// Handle URLs and relative URIs
				return reference;
			}

			// Assume topic reference with source name prefix
			return MapTopicReference(reference);
		}

		private string MapTopicReference(string reference)
		{
			// The part before the first dot is the item name, with an optional ":subtopic". The
			// part after the dot is either "x#y" or a plain name.
			int dot = reference.IndexOf('.');
			string source, subtopic, itemName, itemType;
			if (dot != -1)
			{
				try
				{
					// Link to item
					source = reference.Substring(dot + 1);
					subtopic = null;
					itemName = Content.DecodeTopic(reference.Substring(0, dot));
					dot = itemName.IndexOf(':');

					// Check whether it is a subtopic link
					if (dot != -1)
					{
						// Subtopic link
						subtopic = itemName.Substring(dot + 1);
						itemName = itemName.Substring(0, dot);
					}

					// Check where the reference points to
					dot = source.IndexOf('#');
					// The text before '#' is looked up as a key in the source map, or is '*'.
					if (dot != -1)
					{
						// Fully qualified reference.
						itemType = Content.DecodeTopic(source.Substring(0, dot));
						string sourceName = Content.DecodeTopic(source.Substring(dot + 1));

						// Perform name mapping
						Source sourceObject = null;
						// '*' tries every project source in list order, and the first one whose
						// ValidItem accepts the names is used.
						if (itemType == "*")
						{
							foreach (Source s in mProject.Sources)
							{
								// Guess type
								if (s.ValidItem(ref sourceName, ref itemName))
								{
									sourceObject = s;
									break;
								}
							}

							if (sourceObject == null)
							{
								return null;
							}

							itemType = sourceObject.Name;
						}
						else
						{
							if (mSourceMap.ContainsKey(itemType))
							{
								sourceObject = mSourceMap[itemType];
							}
							else
							{
								return null;
							}

							// Perform name mapping
							if (!sourceObject.ValidItem(ref sourceName, ref itemName))
							{
								return null;
							}
						}

						if (subtopic != null)
						{
							// Generate subtopic link
							return GenerateSubtopicIdRef(subtopic, sourceName, itemName, sourceObject);
						}
						else
						{
							// Generate item link
							return GenerateIdRef(sourceName, itemName, sourceObject);
						}
					}
					else
					{
						// Source defaults
						Source sourceObject = null;
						if (mSourceMap.ContainsKey(source))
						{
							sourceObject = mSourceMap[source];
						}
						if (sourceObject != null)
						{
							// Source gives hints about type.
							if (itemName == "Sources")
							{
								// Link to sources
								source = string.Empty;
							}
							else
							{
								// Correct capitalization
								string name = null;
								// ValidItem takes its names by ref and may rewrite them, so the
								// rewritten item name goes into the id reference.
								if (!sourceObject.ValidItem(ref name, ref itemName))
								{
									return null;
								}

							}
						}
						else
						{
							// Unqualified link, smallest symbol first.
							sourceObject = null;
							// When there is no source key, each project source in turn gets
							// ValidQualifiedItem, and the first one to accept is used.
							foreach (Source s in mProject.Sources)
							{
								if (s.ValidQualifiedItem(ref source, ref itemName))
								{
									sourceObject = s;
									break;
								}
							}

							if (sourceObject == null)
							{
								return null;
							}
						}

						if (subtopic != null)
						{
							// Generate subtopic link
							return GenerateSubtopicIdRef(subtopic, null, itemName, sourceObject);
						}
						else
						{
							// Generate item link
							return GenerateIdRef(itemName, sourceObject);
						}
					}
				}
				catch (InvalidOperationException)
				{
				}
			}

			// This point means there was no dot, or resolution threw InvalidOperationException.
			// Both cases give null as an unresolved link.
			return null;
		}


		/// <summary>
		/// Call this after all ids are generated. It throws on the first referenced id that was
		/// never defined.
		/// </summary>
		public void VerifyReferences()
		{
			// Check correctness of references
			foreach (string s in mIdRefs.Keys)
			{
				if (!mIds.ContainsKey(s))
				{
					throw new InvalidOperationException("Reference to undefined id: " + s);
				}
			}
		}

		public string GenerateIdRef(string itemType, Source source)
		{
			if (itemType == null || source == null)
			{
				throw new ArgumentNullException();
			}
			string id = string.Format("{0}-{1}", itemType, source.Name);
			// References may repeat, so only the first one is recorded.
			if (!mIdRefs.ContainsKey(id))
			{
				mIdRefs.Add(id, null);
			}
			return EncodeId(id, null, null, itemType, source);
		}

		public string GenerateIdRef(string itemName, string itemType, Source source)
		{
			if (itemName == null || itemType == null || source == null)
			{
				throw new ArgumentNullException();
			}
			string id = string.Format("{0}-{1}-{2}", itemType, source.Name, itemName);
			if (!mIdRefs.ContainsKey(id))
			{
				mIdRefs.Add(id, null);
			}
			return EncodeId(id, null, itemName, itemType, source);
		}

		public string GenerateIdRef(ItemReferer reference)
		{
			return GenerateIdRef(reference.Referer.Name,
				reference.RefererSource.GetTypeOfItem(reference.Referer), reference.RefererSource);
		}

		public string GenerateSubtopicIdRef(string subtopicName, string itemName, string itemType, Source source)
		{
			if (itemType == null || source == null)
			{
				throw new ArgumentNullException();
			}
			// A missing item name leaves an empty field, giving "type-source--subtopic".
			string id = string.Format("{0}-{1}-{2}-{3}", itemType, source.Name, itemName ?? string.Empty, subtopicName);
			if (!mIdRefs.ContainsKey(id))
			{
				mIdRefs.Add(id, null);
			}
			return EncodeId(id, subtopicName, itemName, itemType, source);
		}


		public string GenerateId(string itemType, Source source)
		{
			if (itemType == null || source == null)
			{
				throw new ArgumentNullException();
			}
			string id = string.Format("{0}-{1}", itemType, source.Name);
			// Unlike references, a second definition of the same id throws.
			if (mIds.ContainsKey(id))
			{
				throw new InvalidOperationException("Duplicate id defined: " + id);
			}
			mIds.Add(id, null);
			return EncodeId(id, null, null, itemType, source);
		}

		public string GenerateSubtopicId(string subtopicName, string itemName, string itemType, Source source)
		{
			if (itemType == null || source == null)
			{
				throw new ArgumentNullException();
			}
			string id = string.Format("{0}-{1}-{2}-{3}", itemType, source.Name, itemName ?? string.Empty, subtopicName);
			if (mIds.ContainsKey(id))
			{
				throw new InvalidOperationException("Duplicate id defined: " + id);
			}
			mIds.Add(id, null);
			return EncodeId(id, subtopicName, itemName, itemType, source);
		}

		/// <summary>
		/// This checks only the type-source-item form, not type-only or subtopic ids.
		/// </summary>
		public bool IsTopicIdDefined(string itemName, string itemType, Source source)
		{
			if (itemName == null || itemType == null || source == null)
			{
				throw new ArgumentNullException();
			}
			string id = string.Format("{0}-{1}-{2}", itemType, source.Name, itemName);
			return mIds.ContainsKey(id);
		}

		public string GenerateId(string itemName, string itemType, Source source)
		{
			if (itemName == null || itemType == null || source == null)
			{
				throw new ArgumentNullException();
			}
			string id = string.Format("{0}-{1}-{2}", itemType, source.Name, itemName);
			if (mIds.ContainsKey(id))
			{
				throw new InvalidOperationException("Duplicate id defined: " + id);
			}
			mIds.Add(id, null);
			return EncodeId(id, null, itemName, itemType, source);
		}

		private string EncodeIdCharacters(string id)
		{
			char[] buffer = id.ToCharArray();
			StringBuilder builder = new StringBuilder();

			for (int i = 0; i < buffer.Length; i++)
			{
				// Each character outside this set becomes a single '_', so the length is
				// preserved, e.g. "a b<c" becomes "a_b_c".
				if ("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_-.".IndexOf(buffer[i]) != -1)
				{
					builder.Append(buffer[i]);
				}
				else
				{
					builder.Append("_");
				}
			}

			return builder.ToString();
		}

		private string EncodeId(string id, string subtopicName, string itemName, string itemType,
			Source source)
		{
			if (!mFriendlyIdMap.ContainsKey(id))
			{
				string type = source.EncodeItemType(itemType);
				string item = itemName == null ? null : EncodeIdCharacters(source.EncodeItemName(itemName));
				string sourceName = EncodeIdCharacters(Source.EncodeSourceName(source.Name));
				string subtopic = subtopicName == null ? null : EncodeIdCharacters(subtopicName);

				// EncodeIdCharacters keeps the length, so this is only the length change made by
				// EncodeItemName. A shorter encoded name raises the allowed id length by the same
				// amount.
				int asciiDiff = itemName == null ? 0 : (itemName.Length - item.Length);

				// Reference to item
				string friendly = null;
				if (itemName == null)
				{
					// No item
					if (subtopicName == null)
					{
						friendly = string.Format("{0}-{1}", type, sourceName);
					}
					else
					{
						// Friendly ids are kept near 100 characters by cutting the excess from the
						// end of the subtopic. Here asciiDiff is 0, so a 112 character id cuts 12.
						if (id.Length > 100 + asciiDiff)
						{
							int diff = id.Length - 100 - asciiDiff;
							subtopic = subtopic.Substring(0, subtopic.Length - diff);
						}
						friendly = string.Format("{0}-{1}--{2}", type, sourceName,
							subtopic);
					}
				}
				else if (subtopicName == null)
				{
					// Item yes, subtopic no
					if (id.Length > 100 + asciiDiff)
					{
						// For example, a 130 character id with asciiDiff 10 cuts 20 characters
						// from the end of the encoded item.
						int diff = id.Length - 100 - asciiDiff;
						item = item.Substring(0, item.Length - diff);
					}
					// For merged topics the item follows '#', so it becomes a fragment of the
					// type-source topic.
					if (mProject.AreTopicsMerged(itemType))
					{
						friendly = string.Format("{0}-{1}#{2}", type, sourceName,
							item);
					}
					else
					{
						friendly = string.Format("{0}-{1}-{2}", type, sourceName,
							item);
					}
				}
				else
				{
					// Item and topic
					if (id.Length > 100 + asciiDiff)
					{
						int diff = id.Length - 100 - asciiDiff;
						// The excess is split between the two parts. The subtopic loses half,
						// rounded down, and the item loses the rest, so a diff of 7 cuts 3 from
						// the subtopic and 4 from the item. When the item is shorter than its
						// share, the subtopic loses the remainder as well.
						int h1 = diff / 2;
						if (diff - h1 > item.Length)
						{
							h1 = diff - item.Length;
						}
						subtopic = subtopic.Substring(0, subtopic.Length - h1);
						item = item.Substring(0, item.Length - (diff - h1));
					}
					if (mProject.AreTopicsMerged(itemType))
					{
						friendly = string.Format("{0}-{1}#{2}-{3}", type, sourceName,
							item, subtopic);
					}
					else
					{
						friendly = string.Format("{0}-{1}-{2}-{3}", type, sourceName,
							item, subtopic);
					}
				}

				// Truncation or character replacement can give two ids the same friendly id. The
				// later id then gets "_1", "_2" and so on, for example "T-S-Foo" followed by
				// "T-S-Foo_1".
				if (!mReverseIdMap.ContainsKey(friendly) || mReverseIdMap[friendly] != id)
				{
					if (mReverseIdMap.ContainsKey(friendly))
					{
						string testFriendly = friendly + "_";
						int index = 0;
						while (mReverseIdMap.ContainsKey(friendly))
						{
							index++;
							friendly = testFriendly + index;
						}
					}

					mReverseIdMap.Add(friendly, id);
				}

				// The result is cached, so every later reference or definition of the same id
				// returns the same friendly id.
				mFriendlyIdMap.Add(id, friendly);

				return friendly;
			}

			return mFriendlyIdMap[id];
		}
	}
}
