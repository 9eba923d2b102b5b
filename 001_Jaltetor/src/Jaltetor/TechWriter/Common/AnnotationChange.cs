namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// An edit to an annotation that is queued (Annotation.QueueChange) and written into the
	/// annotation later. The editor's change type derives from it.
	/// </summary>
	public abstract class AnnotationChange
	{
		/// <summary>
		/// Stores the edited content in the annotation; images the edit holds go into the cache.
		/// </summary>
		public abstract void Apply(Annotation annotation, ImageCache imageCache);
	}
}
