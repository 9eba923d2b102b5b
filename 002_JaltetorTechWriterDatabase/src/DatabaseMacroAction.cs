using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// Object representing a macro action (a Microsoft Access construct).
    /// </summary>
    public class DatabaseMacroAction : IDescribable
    {
        private String mName;
        private DocBookFragment mDescription;
        private String mArguments;
        private String mTitle;
        private DocBookFragmentMap mUserDefinedComments;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseMacroAction"/> class.
        /// </summary>
        public DatabaseMacroAction()
        {
            // Starts with DocBookFragment.Empty so Description is not null on a new action.
            mDescription = DocBookFragment.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseMacroAction"/> class with the
        /// specified initial values.
        /// </summary>
        /// <param name="name">The macro action's name.</param>
        public DatabaseMacroAction(String name)
            : this()
        {
            this.mName = name;
        }

        /// <summary>
        /// Gets or sets the macro action's name.
        /// </summary>
        public String Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// Gets the macro action's globally unique name.
        /// </summary>
        public string GlobalName
        {
            // Macro actions have no owner scope here, so the global name is just Name.
            get { return this.Name; }
        }

        /// <summary>
        /// Gets or sets the description of the macro action.
        /// </summary>
        public DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        /// <summary>
        /// Gets or sets the summary title of this macro action markup in the collection.
        /// </summary>
        /// <value>The markup title, or null the markup title is the standard summary title.</value>
        public String Title
        {
            get
            {
                // A title set explicitly always wins; otherwise it is built from Name, for example
                // "Action: Beep" when Name is "Beep".
                if (mTitle == null)
                {
                    if (this.Name != null)
                    {
                        return "Action: " + this.Name;
                    }
                    else
                    {
                        // With neither a title nor a name there is nothing to build a title from.
                        return null;
                    }
                }

                return mTitle;
            }
            set { this.mTitle = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the macro action should be excluded from topic generation.
        /// </summary>
        /// <value>False always, as this markup is now used to describe arguments.</value>
        [XmlIgnore]
        public Boolean Exclude
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the action arguments and their descriptions.
        /// </summary>
        public String Arguments
        {
            get { return mArguments; }
            set { mArguments = value; }
        }

        /// <summary>
        /// Gets or sets comments information not normally collected by the collector engines.
        /// </summary>
        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        /// <summary>
        /// Converts a list of macro actions to a dictionary.
        /// </summary>
        /// <param name="actions">The list of the actions which should be converted.</param>
        /// <returns>The converted dictionary.</returns>
        public static Dictionary<String, DatabaseMacroAction> ListToDictionary(
            List<DatabaseMacroAction> actions)
        {
            // An empty list yields an empty dictionary; a null list throws.
            if (actions == null)
            {
                throw new ArgumentNullException("actions");
            }

            Dictionary<String, DatabaseMacroAction> dict = new Dictionary<string, DatabaseMacroAction>();

            foreach (DatabaseMacroAction actionInst in actions)
            {
                // Actions are keyed by Name; a duplicate name throws ArgumentException, and a null
                // name throws ArgumentNullException.
                dict.Add(actionInst.Name, actionInst);
            }

            return dict;
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public IDescribable Clone()
        {
            // A shallow copy: Description, UserDefinedComments and other reference members are
            // shared with the original.
            return MemberwiseClone() as IDescribable;
        }
    }
}
