using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.Schema;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// A class representing a VBA form.

    public class DatabaseForm : IDescribable
    {
        /// The list of controls this form contains.

        private List<DatabaseFormControl> mControls;

        /// The list of caller references to this form.

        private List<ItemReference> mReferences;

        /// <summary>
        /// When true, the form is left out of the documentation. The property is marked XmlIgnore,
        /// so this flag is not written to XML.
        /// </summary>
        private bool mExclude;
        private string mName;
        private DocBookFragment mRemarks;
        /// Gets or sets the title or short description.

        private string mTitle;
        /// Gets or sets the description or caption of the form.

        private string mCaption;

        /// Gets or sets the record source in database.

        private string mRecordSource;
        /// Gets or sets the ID of the screenshot of the form appearance.

        private string mScreenshotId;

        /// A list of process definitions defined in this object.

        private List<DatabaseModuleProc> mProcs;

        /// User-defined comments for this item. (Never serialized.) The format is <word, 
        /// fragment> for each comment.

        private DocBookFragmentMap mUserDefinedComments;

        /// Gets or sets the string value representing the form screenshot.

        public string ScreenshotId
        {
            get { return this.mScreenshotId; }
            set { this.mScreenshotId = value; }
        }

        /// A list of references from other items to this item.

        public List<ItemReference> References
        {
            get { return this.mReferences; }
            set { this.mReferences = value; }
        }

        public string RecordSource
        {
            get { return this.mRecordSource; }
            set { this.mRecordSource = value; }
        }

        /// The form's short description or title.

        public string Caption
        {
            get { return this.mCaption; }
            set { this.mCaption = value; }
        }

        /// The form's name.

        public string Name
        {
            get { return this.mName; }
            set { this.mName = value; }
        }

        /// Gets the form's global name.
        
        public string GlobalName
        {
            // The global name is simply the form's name, with no prefix added.
            get { return this.Name; }
        }

        /// Gets the form's title expression. This is usually same as the form name, with 
        /// underscores replaced with spaces, etc.

        public string Title
        {
            get 
            {
                // Only an explicitly set title is stored. A null title falls back to a value built
                // from the "Forms" category and the current name, so it follows later renames. An
                // empty string counts as set and is returned as is.
                if (this.mTitle == null)
                    return Content.FormatItemTitle("Forms", this.Name);
                else
                    return this.mTitle;
            }
            set { this.mTitle = value; }
        }

        /// Gets or sets whether this form should be excluded from documentation.

        [XmlIgnore]
        public bool Exclude
        {
            get { return this.mExclude; }
            set { this.mExclude = value; }
        }


        /// <summary>
        /// Holds user-defined comments, keyed per comment as described on the backing field.
        /// </summary>
        public DocBookFragmentMap UserDefinedComments
        {
            get { return this.mUserDefinedComments; }
            set { this.mUserDefinedComments = value; }
        }

        /// Initializes a new instance of the DatabaseForm class.

        public DatabaseForm()
        {
            // Controls and References start as empty lists, but Procs and UserDefinedComments stay
            // null until assigned, so callers must check those two before use.
            this.mControls = new List<DatabaseFormControl>();
            this.mReferences = new List<ItemReference>();

            // Description and Remarks start as the shared empty fragment rather than null.
            this.mDescription = DocBookFragment.Empty;
            this.mRemarks = DocBookFragment.Empty;
        }

        /// Initializes a new instance of the DatabaseForm class with the specified name.

        public DatabaseForm(string name) : this()
        {
            // Chaining to the parameterless constructor first keeps the list and fragment defaults
            // in place.
            this.mName = name;
        }

        /// The form's description.

        private DocBookFragment mDescription;

        public DocBookFragment Description
        {
            get { return this.mDescription; }
            set { this.mDescription = value; }
        }

        /// Remarks for this form.

        public DocBookFragment Remarks
        {
            get { return this.mRemarks; }
            set { this.mRemarks = value; }
        }

        /// Gets or sets the list of controls for this form.

        [XmlElement(typeof(DatabaseFormControl), ElementName="Control")]
        public List<DatabaseFormControl> Controls
        {
            get { return this.mControls; }
            set { this.mControls = value; }
        }

        /// Gets or sets the list of procedures in this form.

        [XmlElement(typeof(DatabaseModuleProc), ElementName="Proc")]
        public List<DatabaseModuleProc> Procs
        {
            get { return this.mProcs; }
            set { this.mProcs = value; }
        }

        public static Dictionary<string, DatabaseForm> ListToDictionary(
            List<DatabaseForm> forms)
        {
            // An empty list is accepted and gives an empty dictionary. Only a null list is
            // rejected.
            if (forms == null)
                throw new ArgumentNullException("forms");

            Dictionary<string, DatabaseForm> dictionary =
                new Dictionary<string, DatabaseForm>();

            foreach (DatabaseForm form in forms)
            {
                // Dictionary.Add throws ArgumentException when two forms share a name and
                // ArgumentNullException when a form's name is null. A null entry in the list
                // throws NullReferenceException.
                dictionary.Add(form.Name, form);
            }

            return dictionary;
        }

        public IDescribable Clone()
        {
            // Shallow copy: the clone shares the same Controls, Procs, References and
            // UserDefinedComments lists and fragment objects, so changing a list on one copy also
            // changes it on the other. Only the string and bool fields are independent.
            return this.MemberwiseClone() as IDescribable;
        }
    }
}
