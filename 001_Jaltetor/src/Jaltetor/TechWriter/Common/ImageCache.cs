using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Ionic.Zip;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// The images kept in a project file. They are listed in manifest.xml and stored in the zip as
	/// images/&lt;id&gt;; while the project is open they live as &lt;id&gt; files in CacheFolder,
	/// which is also the image folder that publishing reads. An image is found by its key
	/// (ImageFile.Key, group and name) or by its id.
	/// </summary>
	public class ImageCache
	{
		private const string ImageFolder = "images/";
		private readonly Dictionary<string, ImageFile> mImages = new Dictionary<string, ImageFile>();
		private string mCacheFolder;

		public ImageCache()
		{
		}

		/// <summary>
		/// Copies the images of an open project zip into a new cache folder; a null zip gives an
		/// empty cache.
		/// </summary>
		public ImageCache(ZipFile zip)
		{
			if (zip == null || !zip.ContainsEntry("manifest.xml"))
				return;
			Manifest manifest;
			using (StreamReader reader = new StreamReader(zip["manifest.xml"].OpenReader()))
			{
				manifest = Manifest.Deserialize(reader);
			}
			if (manifest == null)
				return;
			foreach (PropertyGroup group in manifest.Images)
			{
				ImageFile file = new ImageFile(group);
				ZipEntry entry = zip[ImageFolder + file.Id];
				if (entry == null)
					continue;
				using (Stream input = entry.OpenReader())
				using (Stream output = File.Create(System.IO.Path.Combine(CacheFolder, file.Id)))
				{
					input.CopyTo(output);
				}
				mImages[file.Key] = file;
			}
		}

		public int ImageCount
		{
			get { return mImages.Count; }
		}

		/// <summary>
		/// The folder holding the image files, created on first use.
		/// </summary>
		public string CacheFolder
		{
			get
			{
				if (mCacheFolder == null)
				{
					mCacheFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TechWriterImages" + System.IO.Path.GetRandomFileName());
					Directory.CreateDirectory(mCacheFolder);
				}
				return mCacheFolder;
			}
		}

		public void Save(Manifest manifest)
		{
			foreach (ImageFile file in mImages.Values)
				manifest.AddImage(file);
		}

		/// <summary>
		/// Adds the image files to the zip; they are read when the zip is saved.
		/// </summary>
		public void Save(ZipFile zip)
		{
			foreach (ImageFile file in mImages.Values)
				zip.AddFile(GetPath(file)).FileName = ImageFolder + file.Id;
		}

		/// <summary>
		/// Deletes the cache folder.
		/// </summary>
		public void Close()
		{
			if (mCacheFolder != null && Directory.Exists(mCacheFolder))
			{
				try
				{
					Directory.Delete(mCacheFolder, true);
				}
				catch (IOException)
				{
					// A file still in use stays behind in the temporary folder.
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
			mCacheFolder = null;
		}

		public string[] GetAllImageKeys()
		{
			return mImages.Keys.ToArray();
		}

		/// <summary>
		/// Finds an image by key, or else by id; null when neither matches.
		/// </summary>
		public ImageFile GetImageFile(string reference)
		{
			ImageFile file;
			if (reference != null && mImages.TryGetValue(reference, out file))
				return file;
			return GetImageFileById(reference);
		}

		public ImageFile GetImageFileById(string id)
		{
			return mImages.Values.FirstOrDefault(file => file.Id == id);
		}

		public string GetImagePath(string reference)
		{
			ImageFile file = GetImageFile(reference);
			return file == null ? null : GetPath(file);
		}

		/// <summary>
		/// Loads an image by id or key; null when it is unknown.
		/// </summary>
		public Image GetImage(string reference)
		{
			string path = GetImagePath(reference);
			if (path == null)
				return null;
			using (Stream stream = File.OpenRead(path))
			using (Image image = Image.FromStream(stream))
			{
				return new Bitmap(image);
			}
		}

		public bool Contains(string name, string group)
		{
			return mImages.ContainsKey(new ImageFile(name, group).Key);
		}

		public void RenameImage(string key, string name, string group)
		{
			ImageFile file = mImages[key];
			mImages.Remove(key);
			file.Name = name;
			file.Group = group;
			mImages[file.Key] = file;
		}

		/// <summary>
		/// Stores a copy of the image and returns its id. An image with the same name and group is
		/// replaced and keeps its id, so references to it stay valid.
		/// </summary>
		public string PutImage(Image image, string name, string group, string extension = null)
		{
			ImageFile file = new ImageFile(name, group);
			ImageFile old;
			if (mImages.TryGetValue(file.Key, out old))
			{
				file = old;
			}
			else
			{
				if (string.IsNullOrEmpty(extension))
					extension = System.IO.Path.GetExtension(name);
				if (string.IsNullOrEmpty(extension))
					extension = ".png";
				file.Extension = extension.ToLowerInvariant();
				file.Id = Guid.NewGuid().ToString("N") + file.Extension;
			}
			ImageFormat format = GetFormat(file.Extension);
			file.Type = format.ToString().ToLowerInvariant();
			file.Width = image.Width;
			file.Height = image.Height;
			using (Bitmap copy = new Bitmap(image))
			{
				copy.Save(GetPath(file), format);
			}
			mImages[file.Key] = file;
			return file.Id;
		}

		public void RemoveImages(string group)
		{
			foreach (ImageFile file in mImages.Values.Where(file => file.Group == group).ToList())
			{
				mImages.Remove(file.Key);
				File.Delete(GetPath(file));
			}
		}

		private string GetPath(ImageFile file)
		{
			return System.IO.Path.Combine(CacheFolder, file.Id);
		}

		private static ImageFormat GetFormat(string extension)
		{
			switch (extension)
			{
				case ".jpg":
				case ".jpeg":
					return ImageFormat.Jpeg;
				case ".gif":
					return ImageFormat.Gif;
				case ".bmp":
					return ImageFormat.Bmp;
				default:
					return ImageFormat.Png;
			}
		}
	}
}
