/*
 * Holds a schema namespace's URI, prefix, description, optional title, exclusion flag and user
 * comments for documentation output. Name and GlobalName both return the namespace URI. That URI
 * is the key for CompareTo ordering and for ListToDictionary. Title and Exclude compute their
 * results rather than only returning stored values.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// Namespace used by a schema.
	/// </summary>
	public class SchemaNamespace : IDescribable, IComparable
	{
		#region Fields
		private string mNamespace = null;
		private string mPrefix = null;
		private DocBookFragment mDescription = null;
		private bool mExclude = false;
		private string mTitle = null;
		private DocBookFragmentMap mUserDefinedComments = null;
		#endregion

		#region Public Properties

		public string Prefix
		{
			get
			{
				return mPrefix;
			}

			set
			{
				mPrefix = value;
			}
		}

		public string Namespace
		{
			get
			{
				return mNamespace;
			}

			set
			{
				mNamespace = value;
			}
		}

		[XmlIgnore()]
		public string Name
		{
			get { return mNamespace; }
		}

		public string GlobalName
		{
			get { return Name; }
		}

        public DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

		/// <summary>
		/// User-defined title overrides builtin title.
		/// </summary>
		[XmlIgnore()]
		public string Title
		{
			get
			{
				// With no title set, a null URI gives a null title, while "urn:a" gives
				// "Namespace: urn:a".
				if (mTitle == null)
				{
					if (mNamespace != null)
						return "Namespace: " + mNamespace;
					else
						return null;
				}
				else
				{
					return mTitle;
				}
			}
			set
			{
				mTitle = value;
			}
		}

		[XmlIgnore()]
		public bool Exclude
		{
			get
			{
				// The XML Schema and XML namespaces are always excluded, so setting Exclude to
				// false has no effect on them.
				if (this.Name == "http://www.w3.org/2001/XMLSchema")
					return true;
				if (this.Name == "http://www.w3.org/XML/1998/namespace")
					return true;

				return mExclude;
			}
			set { mExclude = value; }
		}

		public DocBookFragmentMap UserDefinedComments
		{
			get
			{
				return mUserDefinedComments;
			}
			set
			{
				mUserDefinedComments = value;
			}
		}
		#endregion

		#region Public Methods

		#region IComparable Members

		public int CompareTo(object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			SchemaNamespace ns = obj as SchemaNamespace;
			if (ns == null)
				throw new ArgumentException("Must be of type SchemaNamespace.", "obj");

			// A namespace with a null URI cannot be ordered, so sorting a list that contains one
			// throws.
			if (this.Name == null || ns.Name == null)
				throw new InvalidOperationException("Cannot compare unnamed objects.");

			// Uses string.CompareTo, which orders by culture-sensitive comparison.
			return this.Name.CompareTo(ns.Name);
		}

		#endregion

		/// <summary>
		/// Converts a list of namespaces into a dictionary, indexed by namespace name.
		/// </summary>
		/// <param name="namespaces">List of namespaces to convert.</param>
		/// <returns>Unique dictionary representation of list.</returns>
		public static Dictionary<string, SchemaNamespace> ListToDictionary(List<SchemaNamespace> namespaces)
		{
			if (namespaces == null)
				throw new ArgumentNullException("namespaces");

			Dictionary<string, SchemaNamespace> dictionary = new Dictionary<string, SchemaNamespace>();
			foreach (SchemaNamespace ns in namespaces)
			{
				// Add throws on a duplicate or null Name, so the list must hold uniquely named
				// namespaces.
				dictionary.Add(ns.Name, ns);
			}
			return dictionary;
		}


		public IDescribable Clone()
		{
			// MemberwiseClone copies fields only, so the clone shares the same Description and
			// UserDefinedComments instances.
			return (IDescribable)MemberwiseClone();
		}

		#endregion

	}
}
