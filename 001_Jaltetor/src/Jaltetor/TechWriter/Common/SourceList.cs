/*
 * Type converter for a property grid that offers the Sources of the edited Content's Settings as
 * the only values a string property may take.
 */
using System;
using System.ComponentModel;

namespace Jaltetor.TechWriter.Common
{
	public class SourceList : StringConverter
	{
		#region Methods
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context == null)
				{
					throw new ArgumentNullException("context");
				}

				// The edited object must be a Content.
				return new TypeConverter.StandardValuesCollection(((Content)context.Instance).Settings.Sources);
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
		#endregion
	}
}
