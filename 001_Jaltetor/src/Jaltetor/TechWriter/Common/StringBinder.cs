using System.Reflection;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// This is a simple binding class used to do two-way binding of text fields. 
	/// It is important that this class be used as the read-write property that is bound
	/// to the actual source property using the getter and setter of Text.
	/// </summary>
	public class StringBinder
	{
		#region Private Data Members

		private object mSource;

		private string mText;

		private PropertyInfo mPropertyInfo;

		#endregion

		#region Public Methods

		public StringBinder()
		{
			mText = string.Empty;
		}

		public StringBinder(string text)
		{
			mText = text != null ? text : string.Empty;
		}

		/// <summary>
		/// The member must be a public property of source; a value that is null or not a string
		/// reads as empty.
		/// </summary>
		public StringBinder(object source, string member)
		{
			mSource = source;
			mPropertyInfo = source.GetType().GetProperty(member);
			string text = mPropertyInfo.GetValue(mSource, null) as string;
			mText = text != null ? text : string.Empty;
		}
		#endregion

		#region Properties
		public string Text
		{
			get
			{
				return mText;
			}
			set
			{
				mText = value;
				// Only the source constructor sets mSource, so binders made without a source hold
				// the text alone.
				if (mSource != null)
				{
					mPropertyInfo.SetValue(mSource, value, null);
				}
			}
		}
		#endregion
	}
}
