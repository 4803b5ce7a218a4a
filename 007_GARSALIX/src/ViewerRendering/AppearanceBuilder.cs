using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using Cos = GARSALIX.Components.PDF4NET.Cos;

namespace ViewerRendering
{
	/// <summary>
	/// Builds the normal appearance (a form XObject whose /BBox is the annotation rectangle moved
	/// to the origin) of the viewer's annotations and form fields. The annotations drawn from
	/// their own entries (shapes, lines, ink, text markups, stamps, notes) go through
	/// CharacterSets.AppearanceStreamResolver on a copy of those entries; links get their
	/// border, free text annotations and text and choice fields their text.
	/// </summary>
	internal static class AppearanceBuilder
	{
		private static readonly string[] DrawnKeys = { "/Subtype", "/Rect", "/BS", "/C", "/IC", "/L", "/Vertices", "/InkList", "/Name", "/QuadPoints" };

		/// <summary>
		/// The appearance stream of the annotation, or null for a subtype that gets none (buttons,
		/// popups, ...). Fields take their default appearance and fonts from the AcroForm when
		/// their own are missing; the resource cache, when given, keeps the one Helvetica font.
		/// </summary>
		internal static PdfStreamObject BuildAppearance(PdfDictionary annotation, PdfDictionary acroForm, Hashtable resources)
		{
			PdfArray rectArray = annotation["/Rect"] as PdfArray;
			if (rectArray == null || rectArray.Length < 4)
				return null;
			double[] rect = rectArray.ToDoubleArray();
			double width = Math.Abs(rect[2] - rect[0]), height = Math.Abs(rect[3] - rect[1]);
			string subtype = annotation.GetObjectText("/Subtype", "");
			if (subtype == "/Link")
				return CreateForm(width, height, LinkBorder(annotation, width, height), null);
			if (subtype == "/Widget" || subtype == "/FreeText")
				return TextAppearance(annotation, acroForm, resources, subtype == "/FreeText", width, height);

			Cos.PDFDictionary source = new Cos.PDFDictionary();
			foreach (string key in DrawnKeys)
				if (annotation[key] != null)
					source[key] = ToCos(annotation[key]);
			Cos.PDFCosObject form = CharacterSets.AppearanceStreamResolver.CreateAppearanceStream(source, null);
			if (form == null)
				return null;
			PdfStreamObject stream = new PdfStreamObject((PdfDictionary)FromCos(form.Dictionary));
			stream.SetRawStream(form.Stream);
			return stream;
		}

		private static Cos.PDFObject ToCos(object value)
		{
			PdfArray array = value as PdfArray;
			if (array != null)
			{
				Cos.PDFArray result = new Cos.PDFArray();
				for (int i = 0; i < array.Length; i++)
				{
					Cos.PDFObject item = ToCos(array[i]);
					if (item != null)
						result.Add(item);
				}
				return result;
			}
			PdfStreamObject stream = value as PdfStreamObject;
			PdfDictionary dictionary = stream != null ? stream.GetDictionary() : value as PdfDictionary;
			if (dictionary != null)
			{
				Cos.PDFDictionary result = new Cos.PDFDictionary();
				foreach (string key in dictionary.GetKeys())
					result[key] = ToCos(dictionary[key]);
				return result;
			}
			if (value is PdfNumber)
				return new Cos.PDFNumber(((PdfNumber)value).Value);
			if (value is PdfName)
				return new Cos.PDFName(((PdfName)value).Value);
			if (value is PdfString)
				return new Cos.PDFString(((PdfString)value).Value);
			if (value is PdfBoolean)
				return new Cos.PDFBoolean(((PdfBoolean)value).Value);
			return null;
		}

		private static PdfObject FromCos(Cos.PDFObject value)
		{
			Cos.PDFArray array = value as Cos.PDFArray;
			if (array != null)
			{
				PdfArray result = new PdfArray();
				for (int i = 0; i < array.Length; i++)
					result.Add(FromCos(array[i]));
				return result;
			}
			Cos.PDFCosObject stream = value as Cos.PDFCosObject;
			Cos.PDFDictionary dictionary = stream != null ? stream.Dictionary : value as Cos.PDFDictionary;
			if (dictionary != null)
			{
				PdfDictionary result = new PdfDictionary();
				foreach (string key in dictionary.Keys)
					result[key] = FromCos(dictionary[key]);
				return result;
			}
			if (value is Cos.PDFNumber)
				return new PdfNumber(((Cos.PDFNumber)value).Value);
			if (value is Cos.PDFName)
				return new PdfName(((Cos.PDFName)value).Value);
			if (value is Cos.PDFBoolean)
				return new PdfBoolean(((Cos.PDFBoolean)value).Value);
			return new PdfString(value.ToString());
		}

		/// <summary>
		/// The border of a link: /BS /W, else the third entry of /Border (1 when both are
		/// missing), in /C (none without a colour).
		/// </summary>
		private static string LinkBorder(PdfDictionary annotation, double width, double height)
		{
			PdfArray border = annotation["/Border"] as PdfArray;
			double lineWidth = border != null && border.Length > 2 ? border.GetNumber(2) : 1;
			PdfDictionary borderStyle = annotation.GetSubDictionary("/BS", null);
			if (borderStyle != null)
				lineWidth = borderStyle.GetNumber("/W", 1);
			StringBuilder content = new StringBuilder();
			if (lineWidth > 0 && AppendColor(content, annotation["/C"] as PdfArray, true))
				content.Append(Format(lineWidth)).Append(" w\n").Append(Format(lineWidth / 2, lineWidth / 2, width - lineWidth, height - lineWidth)).Append(" re\nS\n");
			return content.ToString();
		}

		/// <summary>
		/// A text or choice field, or a free text annotation: the /MK background and border, then
		/// the value (the /Contents of free text) in the font, size and colour of /DA, aligned by
		/// /Q. Multiline fields and free text wrap at the width; lists show their options with the
		/// selected ones marked; password fields show asterisks. Size 0 fits the text to the box.
		/// </summary>
		private static PdfStreamObject TextAppearance(PdfDictionary annotation, PdfDictionary acroForm, Hashtable resources, bool freeText, double width, double height)
		{
			string fieldType = freeText ? "/Tx" : Inherited(annotation, "/FT", "");
			if (fieldType != "/Tx" && fieldType != "/Ch")
				return null;
			int flags = (int)InheritedNumber(annotation, "/Ff", 0);
			bool list = fieldType == "/Ch" && (flags & 0x20000) == 0;
			bool multiline = freeText || (fieldType == "/Tx" && (flags & 0x1000) != 0);
			List<string> values = new List<string>();
			PdfObject value = freeText ? annotation["/Contents"] : InheritedObject(annotation, "/V");
			PdfArray valueArray = value as PdfArray;
			for (int i = 0; valueArray != null && i < valueArray.Length; i++)
				values.Add(valueArray[i].ToString());
			if (value != null && valueArray == null)
				values.Add(value is PdfName ? value.ToString().Substring(1) : value.ToString());

			string defaultAppearance = Inherited(annotation, "/DA", acroForm != null ? acroForm.GetObjectText("/DA", "/Helv 0 Tf 0 g") : "/Helv 0 Tf 0 g");
			string[] tokens = defaultAppearance.Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			int tf = Array.IndexOf(tokens, "Tf");
			string fontName = tf >= 2 ? tokens[tf - 2] : "/Helv";
			double fontSize = 0;
			if (tf >= 2)
				double.TryParse(tokens[tf - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize);
			List<string> color = new List<string>(tokens);
			if (tf >= 2)
				color.RemoveRange(tf - 2, 3);

			StringBuilder content = new StringBuilder();
			PdfDictionary appearanceCharacteristics = annotation.GetSubDictionary("/MK", null);
			PdfDictionary borderStyle = annotation.GetSubDictionary("/BS", null);
			double lineWidth = borderStyle != null ? borderStyle.GetNumber("/W", 1) : 1;
			if (appearanceCharacteristics != null && AppendColor(content, appearanceCharacteristics["/BG"] as PdfArray, false))
				content.Append(Format(0, 0, width, height)).Append(" re\nf\n");
			if ((appearanceCharacteristics != null && AppendColor(content, appearanceCharacteristics["/BC"] as PdfArray, true)) || (freeText && AppendColor(content, annotation["/C"] as PdfArray, true)))
				content.Append(Format(lineWidth)).Append(" w\n").Append(Format(lineWidth / 2, lineWidth / 2, width - lineWidth, height - lineWidth)).Append(" re\nS\n");

			List<string> lines = new List<string>(), exports = new List<string>();
			if (list)
			{
				PdfArray options = InheritedObject(annotation, "/Opt") as PdfArray;
				for (int i = 0; options != null && i < options.Length; i++)
				{
					PdfArray pair = options[i] as PdfArray;
					lines.Add(pair != null && pair.Length > 1 ? pair[1].ToString() : options[i].ToString());
					exports.Add(pair != null ? pair[0].ToString() : options[i].ToString());
				}
			}
			else
			{
				string text = values.Count > 0 ? values[0] : "";
				if (fieldType == "/Tx" && (flags & 0x2000) != 0)
					text = new string('*', text.Length);
				lines.AddRange(text.Replace("\r\n", "\n").Split('\n', '\r'));
			}
			double padding = lineWidth + 1;
			if (fontSize <= 0)
				fontSize = multiline || list ? 12 : Math.Max(1, Math.Min((height - 2 * padding) / 1.2, (width - 2 * padding) / (0.55 * Math.Max(1, lines[0].Length))));
			if (multiline)
				lines = Wrap(lines, (width - 2 * padding) / (0.55 * fontSize));

			int quadding = (int)InheritedNumber(annotation, "/Q", acroForm != null ? acroForm.GetNumber("/Q", 0) : 0);
			double leading = fontSize * 1.15;
			int top = list ? (int)InheritedNumber(annotation, "/TI", 0) : 0;
			content.Append(freeText ? "" : "/Tx BMC\n").Append("q\n").Append(Format(padding, padding, width - 2 * padding, height - 2 * padding)).Append(" re W n\n");
			for (int i = top; list && i < lines.Count; i++)
				if (values.Contains(exports[i]))
					content.Append("0.6 0.75 0.85 rg\n").Append(Format(padding, height - padding - (i - top + 1) * leading, width - 2 * padding, leading)).Append(" re f\n");
			content.Append("BT\n").Append(fontName).Append(' ').Append(Format(fontSize)).Append(" Tf\n").Append(string.Join(" ", color.ToArray())).Append('\n');
			for (int i = top; i < lines.Count; i++)
			{
				double x = padding + 1, textWidth = 0.55 * fontSize * lines[i].Length;
				if (quadding == 1)
					x = (width - textWidth) / 2;
				else if (quadding == 2)
					x = width - padding - 1 - textWidth;
				double y = multiline || list ? height - padding - (i - top + 1) * leading + (leading - fontSize) : (height - 0.7 * fontSize) / 2;
				content.Append("1 0 0 1 ").Append(Format(x, y)).Append(" Tm (").Append(lines[i].Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj\n");
			}
			content.Append("ET\nQ\n").Append(freeText ? "" : "EMC\n");

			PdfDictionary fonts = new PdfDictionary();
			PdfDictionary formResources = acroForm != null ? acroForm.GetSubDictionary("/DR", null) : null;
			PdfDictionary formFonts = formResources != null ? formResources.GetSubDictionary("/Font", null) : null;
			fonts[fontName] = formFonts != null && formFonts[fontName] != null ? formFonts[fontName] : Helvetica(resources);
			PdfDictionary formResourceDictionary = new PdfDictionary();
			formResourceDictionary["/Font"] = fonts;
			return CreateForm(width, height, content.ToString(), formResourceDictionary);
		}

		private static List<string> Wrap(List<string> paragraphs, double charactersPerLine)
		{
			List<string> lines = new List<string>();
			foreach (string paragraph in paragraphs)
			{
				string line = "";
				foreach (string word in paragraph.Split(' '))
				{
					if (line.Length > 0 && line.Length + 1 + word.Length > charactersPerLine)
					{
						lines.Add(line);
						line = word;
					}
					else
						line = line.Length > 0 ? line + " " + word : word;
				}
				lines.Add(line);
			}
			return lines;
		}

		private static PdfObject InheritedObject(PdfDictionary field, string key)
		{
			for (int depth = 0; field != null && depth < 32; depth++, field = field.GetSubDictionary("/Parent", null))
				if (field[key] != null)
					return field[key];
			return null;
		}

		private static double InheritedNumber(PdfDictionary field, string key, double defaultValue)
		{
			PdfNumber value = InheritedObject(field, key) as PdfNumber;
			return value != null ? value.Value : defaultValue;
		}

		private static string Inherited(PdfDictionary field, string key, string defaultValue)
		{
			PdfObject value = InheritedObject(field, key);
			return value != null ? value.ToString() : defaultValue;
		}

		/// <summary>
		/// Helvetica in WinAnsiEncoding, one of the standard fonts every reader has; kept in the
		/// resource cache so all appearances share one font object.
		/// </summary>
		private static PdfDictionary Helvetica(Hashtable resources)
		{
			PdfDictionary helvetica = resources != null ? resources["AppearanceBuilder/Helvetica"] as PdfDictionary : null;
			if (helvetica == null)
			{
				helvetica = new PdfDictionary();
				helvetica.SetName("/Type", "/Font");
				helvetica.SetName("/Subtype", "/Type1");
				helvetica.SetName("/BaseFont", "/Helvetica");
				helvetica.SetName("/Encoding", "/WinAnsiEncoding");
				if (resources != null)
					resources["AppearanceBuilder/Helvetica"] = helvetica;
			}
			return helvetica;
		}

		private static PdfStreamObject CreateForm(double width, double height, string content, PdfDictionary resources)
		{
			PdfStreamObject form = new PdfStreamObject();
			PdfDictionary dictionary = form.GetDictionary();
			dictionary.SetName("/Type", "/XObject");
			dictionary.SetName("/Subtype", "/Form");
			dictionary.SetArray("/BBox", new PdfArray(new double[] { 0, 0, width, height }));
			if (resources != null)
				dictionary.SetDictionaryValue("/Resources", resources);
			form.SetRawStream(System.Text.Encoding.GetEncoding(1252).GetBytes(content));
			return form;
		}

		private static bool AppendColor(StringBuilder content, PdfArray color, bool stroking)
		{
			if (color == null || (color.Length != 1 && color.Length != 3 && color.Length != 4))
				return false;
			string op = color.Length == 1 ? "g" : color.Length == 3 ? "rg" : "k";
			content.Append(Format(color.ToDoubleArray())).Append(' ').Append(stroking ? op.ToUpperInvariant() : op).Append('\n');
			return true;
		}

		internal static string Format(params double[] values)
		{
			string[] parts = new string[values.Length];
			for (int i = 0; i < values.Length; i++)
				parts[i] = values[i].ToString("0.####", CultureInfo.InvariantCulture);
			return string.Join(" ", parts);
		}

		/// <summary>
		/// A form XObject that shows the bitmap (its frame of that index) over its pixel size,
		/// the image as /ImageStamp in its resources.
		/// </summary>
		internal static PdfStreamObject GetImageStream(Bitmap image, int activeFrame)
		{
			if (activeFrame != 0)
				image.SelectActiveFrame(new FrameDimension(image.FrameDimensionsList[0]), activeFrame);
			PdfDictionary xObjects = new PdfDictionary();
			xObjects.SetStreamObject("/ImageStamp", ImageOpacityEditor.CreateImageObject(image));
			PdfDictionary resources = new PdfDictionary();
			resources.SetDictionaryValue("/XObject", xObjects);
			return CreateForm(image.Width, image.Height, "q " + Format(image.Width, 0, 0, image.Height, 0, 0) + " cm /ImageStamp Do Q", resources);
		}

		/// <summary>
		/// Where the appearance is placed on the page: the lower left corner of /Rect.
		/// </summary>
		internal static PDFPoint GetAnnotationLocation(PdfDictionary annotation)
		{
			double[] rect = (annotation["/Rect"] as PdfArray).ToDoubleArray();
			return new PDFPoint(Math.Min(rect[0], rect[2]), Math.Min(rect[1], rect[3]));
		}

		/// <summary>
		/// A length in points in the units of a scale such as "1 in = 2 ft": taken to the first
		/// unit (pt, in, cm, mm, pc, ft, yd, m, km, mi), then scaled to the second, which is the
		/// unit given back. A text that does not read so leaves the length in points.
		/// </summary>
		internal static double ConvertPointToUnit(string scaleAndUnit, double distance, out string unit)
		{
			unit = "pt";
			string[] sides = (scaleAndUnit ?? "").Split('=');
			if (sides.Length != 2)
				return distance;
			string[] from = sides[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			string[] to = sides[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			double fromValue, toValue;
			if (from.Length == 0 || to.Length == 0 || !double.TryParse(from[0], NumberStyles.Float, CultureInfo.InvariantCulture, out fromValue) || !double.TryParse(to[0], NumberStyles.Float, CultureInfo.InvariantCulture, out toValue) || fromValue == 0)
				return distance;
			unit = to.Length > 1 ? to[1] : "pt";
			return distance / PointsPerUnit(from.Length > 1 ? from[1] : "pt") / fromValue * toValue;
		}

		private static double PointsPerUnit(string unit)
		{
			switch (unit.ToLowerInvariant())
			{
				case "in": return 72;
				case "cm": return 72 / 2.54;
				case "mm": return 72 / 25.4;
				case "pc": return 12;
				case "ft": return 864;
				case "yd": return 2592;
				case "m": return 7200 / 2.54;
				case "km": return 7200000 / 2.54;
				case "mi": return 4561920;
			}
			return 1;
		}
	}
}
