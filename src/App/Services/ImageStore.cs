/*
 * Saves PNG images for each candidate under the cache folder and finds them again by file-name
 * prefix or by exact name. Each candidate's subfolder is named from the first 12 characters of
 * CryptoHelper.Sha1Hex of the registration number. The whole cache can also be wiped and
 * recreated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using Support;
using Alerts;

namespace App.Services
{
	class ImageStore
	{

		public static string FolderName(string regno)
		{
			return CryptoHelper.Sha1Hex(regno).Substring(0, 12);
		}

		public static void SaveDatedImage(string regno, string prefix, DateTime time, Image image)
		{
			string folder = FolderName(regno);
			// The name is the prefix followed by table strings around the formatted time, so
			// ListFiles with the same prefix finds every image saved here under that prefix.
			string fileName = $"{prefix}{StringTable.GetString254()}{time.ToString(StringTable.pys())}{StringTable.GetString72()}";

			string path = Path.Combine(AppConfig.CacheFolder, folder);

			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			path = Path.Combine(path, fileName);
			image.Save(path, ImageFormat.Png);
		}

		public static void SaveImage(string regno, string name, Image image)
		{
			string folder = FolderName(regno);
			string fileName = name;

			string path = Path.Combine(AppConfig.CacheFolder, folder);

			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			path = Path.Combine(path, fileName);
			image.Save(path, ImageFormat.Png);
		}

		public static List<string> ListFiles(string regno, string prefix)
		{
			string folder = FolderName(regno);
			string path = Path.Combine(AppConfig.CacheFolder, folder);

			List<string> files = new();

			// A candidate with no saved images has no folder yet, so this returns an empty list
			// instead of letting Directory.GetFiles throw.
			if(!Directory.Exists(path))
			{
				return files;
			}

			foreach(string file in Directory.GetFiles(path))
			{
				if(Path.GetFileName(file).StartsWith(prefix))
				{
					files.Add(file);
				}
			}

			return files;
		}

		public static bool FileExists(string regno, string name)
		{
			string folder = FolderName(regno);
			return File.Exists(Path.Combine(Path.Combine(AppConfig.CacheFolder, folder), name));
		}

		public static void ClearCache()
		{
			string folder = AppConfig.CacheFolder;

			if(Directory.Exists(folder))
			{
				// Deletes the tree recursively, then recreates the empty root so later saves still
				// have a parent folder.
				Directory.Delete(folder, true);
			}

			if(!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
		}

		public static async Task RunAsync(Action callback)
		{
			// If ClearCache throws, the await rethrows and callback is not invoked.
			await Task.Run(() => ClearCache());
			callback?.Invoke();
		}
	}
}
