namespace Jaltetor.TechWriter.Common.Properties
{
    /// <summary>
    /// Strongly typed access to Common's images (Resources.resx); public, because the other parts'
    /// designers use them too.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Jaltetor.TechWriter.Common.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Drawing.Bitmap Hint
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Hint"); }
        }
    }
}
