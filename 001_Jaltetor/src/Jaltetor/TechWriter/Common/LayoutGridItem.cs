namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// One row of the LayoutDialog grid: the property's caption, and the setting's width and
    /// property type. Editing Width changes the setting.
    /// </summary>
    public class LayoutGridItem
    {
        private LayoutSetting mSetting;

        public LayoutGridItem(LayoutProperty property, LayoutSetting setting)
        {
            mSetting = setting;
            Caption = property.Caption;
        }

        public string Caption { get; set; }

        public int Width
        {
            get { return mSetting.Width; }
            set { mSetting.Width = value; }
        }

        public string PropertyType
        {
            get { return mSetting.PropertyType; }
        }
    }
}
