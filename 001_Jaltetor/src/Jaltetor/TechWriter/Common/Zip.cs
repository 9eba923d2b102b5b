/*
 * Copies a file from disk into an Open Packaging Conventions package (System.IO.Packaging) as a
 * part named by a relative path, replacing any part already at that name. The file is streamed
 * through a fixed buffer.
 */
using System;
using System.IO.Packaging;
using System.IO;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Summary description for Zip.
	/// </summary>
    public class Zip
    {
        private static void CopyStream(System.IO.Stream source, System.IO.Stream target)
        {
            // 0x1000 gives a 4096-byte buffer.
            const int bufSize = 0x1000;
            byte[] buf = new byte[bufSize];
            int bytesRead = 0;
            // Read returns 0 only at the end of the source, which ends the loop; each pass writes
            // only the bytes actually read.
            while ((bytesRead = source.Read(buf, 0, bufSize)) > 0)
            {
                target.Write(buf, 0, bytesRead);
            }
        }

        public static void AddFileToZip(Package zip, string fileToAdd, string destFilename)
        {
            // CreatePartUri turns a relative name such as "images/a.png" into the part URI
            // "/images/a.png".
            Uri uri = PackUriHelper.CreatePartUri(new Uri(destFilename, UriKind.Relative));
            if (zip.PartExists(uri))
            {
                // The old part is deleted first because CreatePart throws when a part already
                // exists at that URI.
                zip.DeletePart(uri);
            }

            PackagePart part = zip.CreatePart(uri, "", CompressionOption.Normal);

            using (FileStream fileStream = new FileStream(fileToAdd, FileMode.Open, FileAccess.Read))
            {
                using (Stream dest = part.GetStream())
                {
                    CopyStream(fileStream, dest);
                }
            }
        }
    }
}
