using System;
using System.Drawing;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Describes one kind of output and the publisher class that writes it.
    /// </summary>
    public class OutputType
    {
        private string mName;
        private string mDescription;
        private Bitmap mIcon;
        private Type mPublisherType;

        /// <summary>
        /// The publisher type for this output type
        /// </summary>
        public Type PublisherType
        {
            get { return mPublisherType; }
            set { mPublisherType = value; }
        }

        /// <summary>
        /// The user-friendly name of the output format
        /// </summary>
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// Description of the output format
        /// </summary>
        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        /// <summary>
        /// Icon used to represent the output in a gallery
        /// </summary>
        public Bitmap Icon
        {
            get { return mIcon; }
            set { mIcon = value; }
        }

        /// <summary>
        /// A string identifier for the output type: the publisher class name, such as "HtmlOutput"
        /// </summary>
        public string Id
        {
            get { return mPublisherType.Name; }
        }
    }
}
