using System.Collections.ObjectModel;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// The property groups of a manifest, one for each image.
	/// </summary>
	public class PropertyCollection : Collection<PropertyGroup>
	{
	}
}
