using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Resolves like XmlUrlResolver, but keeps every document it has read, so schemas imported
	/// many times are fetched once.
	/// </summary>
	public class XmlCachingResolver : XmlUrlResolver
	{
		private static readonly Dictionary<Uri, byte[]> mCache = new Dictionary<Uri, byte[]>();

		public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
		{
			if (ofObjectToReturn != null && ofObjectToReturn != typeof(Stream) && ofObjectToReturn != typeof(object))
				return base.GetEntity(absoluteUri, role, ofObjectToReturn);

			byte[] data;
			lock (mCache)
			{
				if (!mCache.TryGetValue(absoluteUri, out data))
				{
					using (Stream stream = (Stream)base.GetEntity(absoluteUri, role, typeof(Stream)))
					using (MemoryStream buffer = new MemoryStream())
					{
						stream.CopyTo(buffer);
						data = buffer.ToArray();
					}
					mCache.Add(absoluteUri, data);
				}
			}
			return new MemoryStream(data, false);
		}
	}
}
