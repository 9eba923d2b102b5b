/*
 * Keeps Key lookup tables over the annotations of a project and its sources, and writes each add,
 * rename, replace or removal through to both the tables and the owning lists. Methods that take a
 * source find its tables by source.Key, so the source must first be registered through Add, as the
 * constructor does for every source. FlushPendingChanges applies queued edits, then drops source
 * annotations whose content still equals their default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;

namespace Jaltetor.TechWriter.Common
{
	public class AnnotationManager
	{
		/// <summary>
		/// Project annotations by Key; when keys repeat, the first one in project.Annotations wins.
		/// </summary>
		private Dictionary<string, Annotation> mProjectCache;
		private Dictionary<string, Dictionary<string, Annotation>> mSourceCache;
		/// <summary>
		/// Per source Key, the list given to Add; from the constructor this is source.Annotations
		/// itself.
		/// </summary>
		private Dictionary<string, List<Annotation>> mList;
		private Project mProject;

		public AnnotationManager(Project project)
		{
			mProject = project;
			mProjectCache = new Dictionary<string, Annotation>();
			mSourceCache = new Dictionary<string, Dictionary<string, Annotation>>();
			mList = new Dictionary<string, List<Annotation>>();
			if (project == null)
			{
				throw new ArgumentNullException();
			}
			foreach (Annotation annotation in project.Annotations)
			{
				if (!mProjectCache.ContainsKey(annotation.Key))
				{
					mProjectCache.Add(annotation.Key, annotation);
				}
			}
			if (project.Sources != null)
			{
				foreach (Source source in project.Sources)
				{
					Add(source.Annotations, source);
				}
			}
		}

		public void FlushPendingChanges()
		{
			foreach (string key in mProjectCache.Keys)
			{
				Annotation annotation = mProjectCache[key];
				if(annotation.PendingChange != null)
				{
					annotation.PendingChange.Apply(annotation, mProject.ImageCache);
					annotation.PendingChange = null;
				}
			}
			Dictionary<string, Source> sources = Source.ListToDictionary(mProject.Sources);
			foreach (string sourceKey in mSourceCache.Keys)
			{
				Dictionary<string, Annotation> sourceAnnotations = mSourceCache[sourceKey];
                // The keys are copied to an array because RemoveAnnotation below deletes from this
                // same dictionary during the loop.
                foreach (string key in sourceAnnotations.Keys.ToArray())
				{
					Annotation annotation = sourceAnnotations[key];
					if (annotation.PendingChange != null)
					{
						annotation.PendingChange.Apply(annotation, mProject.ImageCache);
						annotation.PendingChange = null;
					}
					//determine if we need to delete any annotations
					if (sources.ContainsKey(sourceKey))
					{
						// Only sources still listed in mProject.Sources are pruned: an annotation
						// goes when its InnerXml equals that of DefaultXml, or when its Text is
						// non-null and equal to DefaultText.
						if (annotation.Xml != null && annotation.DefaultXml != null && annotation.Xml.InnerXml == annotation.DefaultXml.InnerXml)
						{
                            RemoveAnnotation(annotation, sources[sourceKey]);
						}
						else if (annotation.Text != null && annotation.Text == annotation.DefaultText)
						{
                            RemoveAnnotation(annotation, sources[sourceKey]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Duplicate keys keep only their first annotation in the table but all stay in the stored
		/// list; registering the same source Key twice throws from Dictionary.Add.
		/// </summary>
		public void Add(List<Annotation> list, Source source)
		{
			Dictionary<string, Annotation> cacheList = new Dictionary<string, Annotation>();
			foreach (Annotation annotation in list)
			{
				if(!cacheList.ContainsKey(annotation.Key))
				{
					cacheList.Add(annotation.Key, annotation);
				}
			}
			mSourceCache.Add(source.Key, cacheList);
			mList.Add(source.Key, list);
		}

		/// <summary>
		/// The parent element gives the first two values (its local name and its Name child as a
		/// string); the property element's own local name becomes the type.
		/// </summary>
		private Annotation GetAnnotationReference(XPathNavigator property)
		{
			XPathNavigator builder = property.Clone();
			builder.MoveToParent();
			string type = property.LocalName;
			return new Annotation(builder.LocalName, builder.SelectSingleNode("Name").TypedValue as string, type);
		}

		/// <summary>
		/// Adds a new annotation to the source, or to the project when no source is given.
		/// </summary>
		public void AddAnnotation(Annotation annotation, Source source)
		{
			if (source != null)
			{
				Dictionary<string, Annotation> cacheList = mSourceCache[source.Key];
				cacheList.Add(annotation.Key, annotation);
				source.Annotations.Add(annotation);
			}
			else
			{
				mProjectCache.Add(annotation.Key, annotation);
				mProject.Annotations.Add(annotation);
			}
		}

		/// <summary>
		/// Used after an item has been renamed to update all the annotations
		/// </summary>
		public void RenameAnnotations(IDescribable item, Source source, string oldName)
		{
			string type = source.GetTypeOfItem(item);
			Dictionary<string, Annotation> cacheList = mSourceCache[source.Key];
			// Key is read before and after the rename, so each entry is removed under the old Key
			// and re-added under the new one; the first branch matches the item's own annotations,
			// the second those whose parent it is.
			foreach (Annotation annotation in source.Annotations)
            {
                if (annotation.ItemName == oldName && annotation.ItemType == type && annotation.ParentName == null)
                {
                    cacheList.Remove(annotation.Key);
                    annotation.ItemName = item.Name;
                    cacheList.Add(annotation.Key, annotation);
                }
                else if (annotation.ParentName == oldName && annotation.ParentType == type)
                {
                    cacheList.Remove(annotation.Key);
                    annotation.ParentName = item.Name;
                    cacheList.Add(annotation.Key, annotation);
                }
			}
		}

		public void ReplaceAnnotation(Source source, Annotation annotation)
		{
			Dictionary<string, Annotation> cacheList = mSourceCache[source.Key];
            // The cached instance with this Key must be in source.Annotations; it is overwritten
            // at its index, so list order is kept.
            int index = source.Annotations.IndexOf(cacheList[annotation.Key]);
			source.Annotations[index] = annotation;
			cacheList[annotation.Key] = annotation;
		}

		/// <summary>
		/// Does a look up of the annotation based on the reference passed through.
		/// </summary>
		public Annotation GetAnnotationByReference(Annotation reference, Source source)
		{
			// Only reference.Key is used; a source with no match returns null without trying the
			// project table.
			if (source != null)
			{
				Dictionary<string, Annotation> cacheList = mSourceCache[source.Key];
				if (cacheList.ContainsKey(reference.Key))
				{
					return cacheList[reference.Key];
				}
			}
			else
			{
				if (mProjectCache.ContainsKey(reference.Key))
				{
					return mProjectCache[reference.Key];
				}
			}
			return null;
		}

		/// <summary>
		/// Removes the annotation passed in so that it cannot be referenced.
		/// </summary>
		public void RemoveAnnotation(Annotation annotation, Source source)
		{
			if (annotation != null)
			{
                List<Annotation> list = mList[source.Key];
                list.Remove(annotation);
				Dictionary<string, Annotation> cacheList = mSourceCache[source.Key];
                cacheList.Remove(annotation.Key);

                source.Annotations.Remove(annotation);
			}
		}

		public void PutAnnotation(Annotation annotation, Source source)
		{
			mList[source.Key].Add(annotation);
			mSourceCache[source.Key].Add(annotation.Key, annotation);
            // When the stored list is source.Annotations itself, the first Add already placed it
            // there.
            if (!ReferenceEquals(mList[source.Key], source.Annotations))
            {
                source.Annotations.Add(annotation);
            }
		}
	}	
}
