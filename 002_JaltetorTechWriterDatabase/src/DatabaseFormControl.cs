using System;
using System.Collections.Generic;

using Jaltetor.TechWriter.Common;

using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// Holds the definition of a Access Form Control
	/// </summary>
	public class DatabaseFormControl : IDescribable
	{
		private string mName;
		private DocBookFragment mDescription;

		private string mControlType;
		private string mControlSource;
		private long mSize;
		private string mTitle;
		private string mCaption;
		private DocBookFragmentMap mUserDefinedComments;

		/// <summary>
		/// Initializes a new instance of the DatabaseFormControl class.
		/// </summary>
		public DatabaseFormControl()
		{
			// Only the description gets a default; other fields start null or zero.
			mDescription = DocBookFragment.Empty;
		}

		/// <summary>
		/// Initializes a new instance of a DatabaseFormControl class.
		/// </summary>
		/// <param name="name">The name for the object.</param>
		public DatabaseFormControl(string name)
			: this()
		{
			mName = name;
		}

		/// <summary>
		/// Gets or sets the name of the control.
		/// </summary>
		/// <value>The control name.</value>
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>
		/// Gets the global name for this object (same as Name except for columns, indexes and parameters where it includes the Table or Procedure name).
		/// </summary>
		/// <value>The global name.</value>
		public string GlobalName
		{
			get { return Name; }
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public DocBookFragment Description
		{
			get { return mDescription; }
			set { mDescription = value; }
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get
			{
				if (mTitle == null)
				{
					// Without a title or a name the title is null, otherwise it is "Control: "
					// plus the name, e.g. "Control: txtCity".
					if (Name != null)
					{
						return "Control: " + Name;
					}
					else
					{
						return null;
					}
				}

				return mTitle;
			}
			set { mTitle = value; }
		}

		/// <summary>
		/// Gets a value indicating whether [exclude].
		/// </summary>
		/// <value><c>true</c> if exclude; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool Exclude
		{
			// Controls are never excluded, and the value is not serialized.
			get { return false; }
		}

		/// <summary>
		/// Gets or sets the caption.
		/// </summary>
		/// <value>The caption.</value>
		public string Caption
		{
			get { return mCaption; }
			set { mCaption = value; }
		}

		/// <summary>
		/// Gets or sets the type of the control.
		/// </summary>
		/// <value>The type of the control.</value>
		public string ControlType
		{
			get { return mControlType; }
			set { mControlType = value; }
		}

		/// <summary>
		/// Gets or sets the control source.
		/// </summary>
		/// <value>The control source.</value>
		public string ControlSource
		{
			get { return mControlSource; }
			set { mControlSource = value; }
		}

		/// <summary>
		/// Gets or sets the size of the control.
		/// </summary>
		/// <value>The size of the control.</value>
		public long Size
		{
			get { return mSize; }
			set { mSize = value; }
		}

		/// <summary>
		/// Gets or sets the user defined comments.
		/// </summary>
		/// <value>The user defined comments.</value>
		public DocBookFragmentMap UserDefinedComments
		{
			get { return mUserDefinedComments; }
			set { mUserDefinedComments = value; }
		}

		/// <summary>
		/// Lists to dictionary.
		/// </summary>
		/// <param name="controls">The controls.</param>
		/// <returns></returns>
		public static Dictionary<string, DatabaseFormControl> ListToDictionary(List<DatabaseFormControl> controls)
		{
			if (controls == null)
			{
				throw new ArgumentNullException("controls");
			}

			Dictionary<string, DatabaseFormControl> controlMap = new Dictionary<string, DatabaseFormControl>();

			foreach (DatabaseFormControl control in controls)
			{
				// Duplicate or null control names make Add throw.
				controlMap.Add(control.Name, control);
			}

			return controlMap;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public IDescribable Clone()
		{
			// The copy is shallow, so it shares the description and comment map with the original.
			return this.MemberwiseClone() as IDescribable;
		}
	}
}
