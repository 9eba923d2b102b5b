using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Document
{
    /// <summary>
    /// A document source whose topics are entered by the user rather than read from an external
    /// location.
    /// </summary>
    public class UserDefinedSource : DocumentSource
    {
        #region Constructors & Destructors

        /// <summary>
        /// Create an instance of the UserDefinedSource class.
        /// </summary>
        public UserDefinedSource()
    {
    }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get the property pages that will be attached to the Properties window.
        /// </summary>
        /// <returns>The property page controls.</returns>
        public override Control[] GetPropertyControls()
        {
            Control[] pages = new Control[1] { new UserDefinedSourcePage(this) };
            return pages;
        }

        /// <summary>
        /// A brief, but unique description of the type of source represented by the derived
        /// class.
        /// </summary>
        public override string SourceType
        {
            get
            {
                return "User-defined Topics";
            }
        }

        /// <summary>
        /// Load the source and return its topics.
        /// </summary>
        /// <param name="project">The project for which the source is to be verified.</param>
        /// <returns>The list of topics of the source.</returns>
        public override List<IDescribable> Verify(Project project)
        {
            // Loading only marks the source as connected. The returned list is a copy of the
            // current topics.
            Load(project);
            return new List<IDescribable>(Topics.ToArray());
        }

        /// <summary>
        /// Load the source. The topics are user-defined, so loading only marks the
        /// source as connected.
        /// </summary>
        /// <param name="project">The project for which the source is to be loaded.</param>
        public override void Load(Project project)
        {
            Status = "Connected";
        }

        /// <summary>
        /// Get list of sources on which this source depends.
        /// </summary>
        /// <returns>The list of sources.</returns>
        public override List<Source> GetDependencies()
        {
            // A fresh empty list is returned on every call, so callers may modify it.
            List<Source> dependencies = new List<Source>();
            return dependencies;
        }

        /// <summary>
        /// A string describing the current location of the Source.
        /// </summary>
        public override string Location
        {
            get
            {
                // User-defined topics have no external location, so an empty string is returned.
                return String.Empty;
            }
        }
        #endregion
    }
}
