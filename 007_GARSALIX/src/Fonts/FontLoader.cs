using System;
using System.Collections.Generic;
using System.IO;

namespace Fonts
{
	/// <summary>
	/// Finds the program of a font that a PDF names but does not embed among the fonts installed
	/// on this machine.
	/// </summary>
	internal static partial class FontLoader
	{
		private static Dictionary<string, string> installedFonts;

		/// <summary>
		/// A stream over the installed font file whose PostScript name or file name matches the
		/// base font name ("/ABCDEF+Arial,Bold" matches ArialBold, Arial-Bold or arialbold.ttf);
		/// in a collection (.ttc) the name of the face of that index is matched, as the table of
		/// installed fonts is made on the first call. Without a match, a regular sans font
		/// (Arial, Liberation Sans or DejaVu Sans) stands in; null when none is installed.
		/// </summary>
		internal static Stream GetResourceFromBase(string baseFont, int index)
		{
			lock (typeof(FontLoader))
			{
				if (installedFonts == null)
					installedFonts = FindInstalledFonts(index);
			}
			string name = baseFont.TrimStart('/');
			if (name.Length > 7 && name[6] == '+')
				name = name.Substring(7);
			string path;
			foreach (string key in new string[] { Normalize(name), Normalize(name.Split(',')[0]), "arial", "arialmt", "liberationsans", "dejavusans" })
				if (installedFonts.TryGetValue(key, out path))
					return File.OpenRead(path);
			return null;
		}

		private static string Normalize(string name)
		{
			return name.Replace(" ", "").Replace("-", "").Replace(",", "").Replace("_", "").ToLowerInvariant();
		}

		private static Dictionary<string, string> FindInstalledFonts(int index)
		{
			Dictionary<string, string> fonts = new Dictionary<string, string>();
			List<string> folders = new List<string>();
			folders.Add(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
			folders.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".fonts"));
			folders.Add("/usr/share/fonts");
			folders.Add("/usr/local/share/fonts");
			foreach (string folder in folders)
			{
				if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
					continue;
				foreach (string file in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories))
				{
					string extension = Path.GetExtension(file).ToLowerInvariant();
					if (extension != ".ttf" && extension != ".otf" && extension != ".ttc")
						continue;
					string fileKey = Normalize(Path.GetFileNameWithoutExtension(file));
					if (!fonts.ContainsKey(fileKey))
						fonts[fileKey] = file;
					try
					{
						using (FileStream stream = File.OpenRead(file))
						{
							FontFileParsers.FontCollectionReader reader = new FontFileParsers.FontCollectionReader(stream);
							reader.SetCollectionIndex(extension == ".ttc" ? index : 0);
							reader.Parse();
							string postScriptKey = Normalize(reader.GetFontName());
							if (postScriptKey.Length > 0 && !fonts.ContainsKey(postScriptKey))
								fonts[postScriptKey] = file;
						}
					}
					catch (Exception)
					{
						// A file that does not parse is found by its file name only.
					}
				}
			}
			return fonts;
		}
	}
}
