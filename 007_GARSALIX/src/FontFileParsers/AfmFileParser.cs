/*
 * Reads an Adobe Font Metrics text file into an AfmFontMetrics in three passes over one
 * StreamReader: header keys until StartCharMetrics, one character record per line until
 * EndCharMetrics, then a scan for EndFontMetrics. Header values go to the metrics setters, and
 * widths go into the dictionary returned by GetCharWidths. The character pass also derives the
 * missing width, the first and last codes and the maximum width. A wrong extension, an unreadable
 * file or any missing section ends in an exception naming the file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace FontFileParsers
{
	internal class AfmFileParser
	{
		#region Methods

		internal static AfmFontMetrics Parse(string fileName)
		{
			// The extension test ignores case, so Times.AFM passes, and it runs before any file
			// access.
			if (!fileName.ToLower().EndsWith(".afm")) throw new System.Exception("The '" + fileName + "' file does not have .afm extension.");

			FileStream afmfs;
			StreamReader stream;

			try
			{
				afmfs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				stream = new StreamReader(afmfs, System.Text.Encoding.ASCII);
			}
			catch (Exception ex)
			{
				throw new System.Exception("Can not open file '" + fileName + "' for reading. Error: " + ex.Message);
			}

			using (stream)
			{
			string line = stream.ReadLine();
			if (line == null) throw new System.Exception("The '" + fileName + "' file is empty.");

			if (!line.StartsWith("StartFontMetrics"))
				throw new System.Exception("The '" + fileName + "' file is not a valid afm file because it does not starts with StartFontMetrics tag.");

			AfmFontMetrics fm = new AfmFontMetrics();
			// error becomes true when StartCharMetrics is reached, which is the only normal exit
			// from the header loop; if the file ends first it stays false and the check after the
			// loop throws.
			bool error = false;

			// Read header
			do
			{
				line = stream.ReadLine();
				if (line == null) break;

				string[] chunks = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

				// Lines holding a key with no value are skipped, so StartCharMetrics ends the
				// header only when followed by its count. Each value is the first word after its
				// key, so a multi-word FullName keeps its first word only.
				if (chunks.Length > 1)
				{
					switch (chunks[0])
					{
						case "FontName":
							fm.SetFontName(chunks[1]);
							break;
						case "FullName":
							fm.SetFullName(chunks[1]);
							break;
						case "FamilyName":
							fm.SetFamilyName(chunks[1]);
							break;
						case "Weight":
							fm.SetWeight(chunks[1]);
							break;
						case "FontBBox":
							// FontBBox needs four numbers; fewer throws IndexOutOfRangeException.
							// double.Parse uses the invariant culture.
							fm.SetFontBBox(new double[] { double.Parse(chunks[1], CultureInfo.InvariantCulture), double.Parse(chunks[2], CultureInfo.InvariantCulture), double.Parse(chunks[3], CultureInfo.InvariantCulture), double.Parse(chunks[4], CultureInfo.InvariantCulture) });
							break;
						case "EncodingScheme":
							fm.SetEncodingScheme(chunks[1]);
							break;
						case "CharacterSet":
							fm.set_CharacterSet(chunks[1]);
							break;
						case "CapHeight":
							fm.SetCapHeight(double.Parse(chunks[1], CultureInfo.InvariantCulture));
							break;
						case "XHeight":
							fm.SetXHeight(double.Parse(chunks[1], CultureInfo.InvariantCulture));
							break;
						case "Ascender":
							fm.SetAscender(double.Parse(chunks[1], CultureInfo.InvariantCulture));
							break;
						case "Descender":
							fm.SetDescender(double.Parse(chunks[1], CultureInfo.InvariantCulture));
							break;
						case "StdHW":
							fm.SetStdHw(double.Parse(chunks[1], CultureInfo.InvariantCulture));
							break;
						case "StdVW":
							fm.SetStdVw(double.Parse(chunks[1], CultureInfo.InvariantCulture));
							break;
						case "UnderlinePosition":
							fm.SetUnderlinePosition(double.Parse(chunks[1], CultureInfo.InvariantCulture));
							break;
						case "UnderlineThickness":
							fm.SetUnderlineThickness(double.Parse(chunks[1], CultureInfo.InvariantCulture));
							break;
						case "ItalicAngle":
							fm.SetItalicAngle(double.Parse(chunks[1], CultureInfo.InvariantCulture));
							break;
						// Only the exact lowercase word true sets fixed pitch; True or 1 gives
						// false.
						case "IsFixedPitch":
							fm.SetIsFixedPitch(chunks[1] == "true");
							break;
						case "StartCharMetrics":
							error = true;
							break;
						default:
							break;
					}

					if (error)
						break;
				}
			}
			while (!error);

			if (!error) throw new System.Exception("The StartCharMetrics section is missing in '" + fileName + "' file.");

			// Read character widths

			bool _endOfCharMetrics = false;
			// minCharCode starts at 999 and maxCharCode at 0, so a file with no character records
			// yields first char 999 and last char 0.
			double spaceWidth = 0;
			double maxWidth = 0;
			int minCharCode = 999;
			int maxCharCode = 0;

			do
			{
				line = stream.ReadLine();
				if (line == null) break;
				if (line.StartsWith("EndCharMetrics"))
				{
					_endOfCharMetrics = true;
					break;
				}

				// Records split on spaces and semicolons, so C 65 ; WX 722 ; N A ; becomes C, 65,
				// WX, 722, N, A; the scan takes code 65, stores width 722 under key 65 and stops
				// at WX.
				string[] chunks = line.Split(new char[] { ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);
				int charCode = 0;
				for (int i = 0; i < chunks.Length; i++)
				{
					bool breakParent = false;
				    switch (chunks[i])
					{
						case "C":
							charCode = int.Parse(chunks[i + 1]);
							break;
						case "WX":
							fm.GetCharWidths()[charCode] = double.Parse(chunks[i + 1], CultureInfo.InvariantCulture);
							breakParent = true;
							break;
						default:
							break;
				    }

					if (breakParent) break;
				}

				// A record coded C -1 still stores its width under key -1 but is left out of the
				// space width, the code range and the maximum width; without a code 32 record the
				// missing width stays 0.
				if (charCode != -1)
				{
					if (charCode == 32) spaceWidth = fm.GetCharWidths()[charCode];
					if (charCode < minCharCode) minCharCode = charCode;
					if (charCode > maxCharCode) maxCharCode = charCode;
					if (fm.GetCharWidths()[charCode] > maxWidth) maxWidth = fm.GetCharWidths()[charCode];
				}
				charCode = -1;
			}
			while (true);

			fm.SetMissingWidth(spaceWidth);
			fm.SetFirstChar(minCharCode);
			fm.SetLastChar(maxCharCode);
			fm.SetMaxCharWidth(maxWidth);

			if (!_endOfCharMetrics) throw new System.Exception("The EndCharMetrics section is missing in '" + fileName + "' file.");

			// Everything between EndCharMetrics and EndFontMetrics, such as kerning data, is
			// skipped; only reaching EndFontMetrics lets the method return.
			bool _endOfFontMetrics = false;

			do
			{
				line = stream.ReadLine();
				if (line == null) break;
				if (line.StartsWith("EndFontMetrics"))
				{
					_endOfFontMetrics = true;
					break;
				}
			} while (true);

			if (!_endOfFontMetrics) throw new System.Exception("The EndFontMetrics section is missing in '" + fileName + "' file.");

			return fm;
			}
		}

		#endregion
	}
}
