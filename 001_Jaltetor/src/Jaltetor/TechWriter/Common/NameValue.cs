/*
 * Pairs a name with an object value. The parameterless constructor leaves both empty, while the
 * other constructor refuses a null name or value.
 */
using System;

namespace Jaltetor.TechWriter.Common
{
	public class NameValue
	{
		private string mName;
		private object mValue;


		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		public object Value
		{
			get
			{
				return mValue;
			}
			set
			{
				mValue = value;
			}
		}


		public NameValue() { }

		public NameValue(string name, object value)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			mName = name;
			mValue = value;
		}
	}
}
