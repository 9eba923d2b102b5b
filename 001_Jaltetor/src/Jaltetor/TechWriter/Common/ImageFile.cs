/*
 * Describes one image by id, name, group, type, extension and pixel size, and moves it to and from
 * a PropertyGroup of key/value items. Save writes each field as a named item under the group's
 * Key, and Load, also used by the second constructor, reads them back by matching item keys. Key
 * builds a lookup string from the group and name.
 */
using System;
using System.Globalization;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Summary description for Image.
	/// </summary>
    public class ImageFile
    {
        private string mId;
        private string mName;
        private string mType;
        private string mGroup;
        private string mExtension;
        private int mHeight;
        private int mWidth;

        /// <summary>
        /// Only the name and group are set; id, type and extension stay null and height and width
        /// stay 0 until assigned or loaded.
        /// </summary>
        public ImageFile(string name, string group)
        {
            mName = name;
            mGroup = group;
        }

        public ImageFile(PropertyGroup properties)
        {
            Load(properties);
        }

        #region Properties
        public string Id
        {
            get { return mId; }
            set { mId = value; }
        }
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }
        public string Key
        {
            // The group goes through Source.EncodeSourceName and is joined to the name with "#",
            // so name "logo" gives the encoded group followed by "#logo".
            get { return Source.EncodeSourceName(mGroup) + "#" + mName; }
        }
        public string Extension
        {
            get { return mExtension; }
            set { mExtension = value; }
        }
        public string Type
        {
            get { return mType; }
            set { mType = value; }
        }
        public string Group
        {
            get { return mGroup; }
            set { mGroup = value; }
        }
        public int Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }
        public int Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }
        #endregion

        #region Property Load/Save
        /// <summary>
        /// Items are appended, never replaced, so saving twice into one group leaves each key in it
        /// twice. Sizes are written with the invariant culture.
        /// </summary>
        public void Save(PropertyGroup properties)
        {
            properties.Key = mId;
            properties.AddItem("name", mName);
            properties.AddItem("extension", mExtension);
            properties.AddItem("type", mType);
            properties.AddItem("group", mGroup);
            properties.AddItem("height", mHeight.ToString(CultureInfo.InvariantCulture));
            properties.AddItem("width", mWidth.ToString(CultureInfo.InvariantCulture));
        }

        public void Load(PropertyGroup properties)
        {
            mId = properties.Key;

            // Keys not listed below are skipped, and a key that is absent leaves its field as it
            // was. When a key repeats, the last item wins.
            foreach (PropertyItem item in properties.Items)
            {
                switch (item.Key)
                {
                    case "name":
                        mName = item.Value;
                        break;
                    case "extension":
                        mExtension = item.Value;
                        break;
                    case "type":
                        mType = item.Value;
                        break;
                    case "group":
                        mGroup = item.Value;
                        break;
                    case "height":
                        // Convert.ToInt32 turns a null value into 0 and throws FormatException on
                        // non-numeric text, leaving the fields read so far already changed.
                        mHeight = Convert.ToInt32(item.Value);
                        break;
                    case "width":
                        mWidth = Convert.ToInt32(item.Value);
                        break;
                }
            }
        }
        #endregion
    }
}
