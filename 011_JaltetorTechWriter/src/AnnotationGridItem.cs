using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// One row of the AnnotationGrid: an annotation of the project (source null) or of a source.
    /// sourceAnnotations is the mismatch list the row came from, kept in step on remove or remap.
    /// </summary>
    public class AnnotationGridItem
    {
        private Project mProject;
        private Source mSource;
        private Annotation mAnnotation;
        private List<Annotation> mSourceAnnotations;

        public AnnotationGridItem(Project project, Source source, Annotation annotation)
            : this(project, source, annotation, null)
        {
        }

        public AnnotationGridItem(Project project, Source source, Annotation annotation, List<Annotation> sourceAnnotations)
        {
            mProject = project;
            mSource = source;
            mAnnotation = annotation;
            mSourceAnnotations = sourceAnnotations;
        }

        public string Source { get { return mSource == null ? "" : mSource.Name; } }
        public string Type { get { return mAnnotation.ItemType; } }
        public string Item { get { return mAnnotation.ParentName == null ? mAnnotation.ItemName : mAnnotation.ParentName + "." + mAnnotation.ItemName; } }
        public string Overrides { get { return mAnnotation.AnnotationType.ToString(); } }
        public string Text { get { return mAnnotation.Text; } set { mAnnotation.Text = value; } }

        public void Remove()
        {
            if (mSource != null)
                mProject.AnnotationManager.RemoveAnnotation(mAnnotation, mSource);
            else
                mProject.Annotations.Remove(mAnnotation);
            if (mSourceAnnotations != null) mSourceAnnotations.Remove(mAnnotation);
        }

        /// <summary>
        /// The source's items of the annotation's item type (under the same parent for a sub-item).
        /// </summary>
        public List<IDescribable> GetDescribableItems()
        {
            if (mSource == null) return new List<IDescribable>();
            if (mAnnotation.ParentType == null) return mSource.GetTopLevelItems(mAnnotation.ItemType);
            foreach (IDescribable parent in mSource.GetTopLevelItems(mAnnotation.ParentType))
            {
                if (parent.Name == mAnnotation.ParentName)
                    return mSource.GetSubItems(parent, mAnnotation.ItemType);
            }
            return new List<IDescribable>();
        }

        /// <summary>
        /// Moves the annotation onto the given item. Refused (false) when that item already has an
        /// annotation of the same kind.
        /// </summary>
        public bool RemapTo(IDescribable item)
        {
            Annotation target = mAnnotation.Clone();
            target.ItemName = item.Name;
            if (mProject.AnnotationManager.GetAnnotationByReference(target, mSource) != null) return false;
            mProject.AnnotationManager.RemoveAnnotation(mAnnotation, mSource);
            mAnnotation.ItemName = item.Name;
            mProject.AnnotationManager.AddAnnotation(mAnnotation, mSource);
            if (mSourceAnnotations != null) mSourceAnnotations.Remove(mAnnotation);
            return true;
        }
    }
}
