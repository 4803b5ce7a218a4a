/*
 * Holds one font's metrics in private fields behind getter and setter methods, seeded with
 * fallback values by the constructor so a parser overwrites only what its source provides. The AFM
 * and PFM parsers fill it through the setters and write widths straight into the dictionary from
 * GetCharWidths, and PostScriptFont reads it to build PDF font and descriptor dictionaries.
 * get_Flags is the one derived value, built from pitch, encoding, italic angle, name and weight.
 */
using System.Collections.Generic;

namespace FontFileParsers
{
	/// <summary>
	/// Represents Adobe font metrics (AFM) file
	/// </summary>
	internal class AfmFontMetrics
	{
		#region Private Members

		#region Variables

		/// <summary>
		/// Font name
		/// </summary>
		string fontName;

		/// <summary>
		/// Font full name
		/// </summary>
		string fullName;

		/// <summary>
		/// Font family name
		/// </summary>
		string familyName;

		/// <summary>
		/// Font weight.
		/// </summary>
		string weight;

		/// <summary>
		/// Italic angle.
		/// </summary>
		double italicAngle;

		/// <summary>
		/// Monospace font
		/// </summary>
		bool isFixedPitch;

		/// <summary>
		/// Character set.
		/// </summary>
		string characterSet;

		/// <summary>
		/// Font bounding box.
		/// </summary>
		double[] fontBBox;

		/// <summary>
		/// Underline position.
		/// </summary>
		double underlinePosition;

		/// <summary>
		/// Underline thickness.
		/// </summary>
		double underlineThickness;

		/// <summary>
		/// Capital height.
		/// </summary>
		double capHeight;

		/// <summary>
		/// xHeight.
		/// </summary>
		double xHeight;

		/// <summary>
		/// Ascender.
		/// </summary>
		double ascender;

		/// <summary>
		/// Descender.
		/// </summary>
		double descender;

		/// <summary>
		/// Horizontal stem thickness.
		/// </summary>
		double stdHw;

		/// <summary>
		/// Vertical stem thickness.
		/// </summary>
		double stdVw;

		/// <summary>
		/// Width of each character.
		/// </summary>
		Dictionary<int, double> charWidths;

		#endregion

		/// <summary>
		/// Set by the parsers to the width of code 32, or 0 when there is none; PostScriptFont uses
		/// it for every code from 0 to 255 that has no width of its own.
		/// </summary>
		double missingWidth;
		double maxCharWidth;
		/// <summary>
		/// The AFM parser sets these to the lowest and highest codes it read; the PFM parser copies
		/// its header's range.
		/// </summary>
		int firstChar;
		int lastChar;

		string encodingScheme = "FontSpecific";

		#endregion



		#region Constructors

		/// <summary>
		/// Keys a source lacks keep these fallbacks, for example bounding box -50 -200 1000 900 and
		/// cap height 700; missingWidth, maxCharWidth, firstChar and lastChar are not set here and
		/// start at 0.
		/// </summary>
		internal AfmFontMetrics()
		{
			fontName = "";
			fullName = "";
			familyName = "";
			weight = "";
			italicAngle = 0;
			isFixedPitch = false;
			characterSet = "";
			fontBBox = new double[] { -50, -200, 1000, 900 };
			underlinePosition = -100;
			underlineThickness = 50;
			encodingScheme = "FontSpecific";
			capHeight = 700;
			xHeight = 480;
			ascender = 800;
			descender = -200;
			stdHw = 0;
			stdVw = 80;
			charWidths = new Dictionary<int, double>();
		}

		#endregion



		#region Properties

		/// <summary>
		/// Font name
		/// </summary>
		internal string get_FontName()
		{
			return this.fontName;
		}

		internal void SetFontName(string value)
		{
			this.fontName = value;
		}

		internal void SetFullName(string value)
		{
			this.fullName = value;
		}

		internal void SetFamilyName(string value)
		{
			this.familyName = value;
		}

		internal string GetWeight()
		{
			return this.weight;
		}

		internal void SetWeight(string value)
		{
			this.weight = value;
		}

		internal double GetItalicAngle()
		{
			return this.italicAngle;
		}

		internal void SetItalicAngle(double value)
		{
			this.italicAngle = value;
		}

		/// <summary>
		/// Monospace font?
		/// </summary>
		internal bool IsFixedPitch()
		{
			return this.isFixedPitch;
		}

		internal void SetIsFixedPitch(bool value)
		{
			this.isFixedPitch = value;
		}

		internal void set_CharacterSet(string value)
		{
			this.characterSet = value;
		}

		internal double[] GetFontBBox()
		{
			// Returns the stored array itself, so changing an element changes these metrics.
			return this.fontBBox;
		}

		internal void SetFontBBox(double[] value)
		{
			this.fontBBox = value;
		}

		internal void SetUnderlinePosition(double value)
		{
			this.underlinePosition = value;
		}

		internal void SetUnderlineThickness(double value)
		{
			this.underlineThickness = value;
		}

		/// <summary>
		/// Font encoding
		/// </summary>
		internal string GetEncodingScheme()
		{
			return this.encodingScheme;
		}

		internal void SetEncodingScheme(string value)
		{
			this.encodingScheme = value;
		}

		internal double GetCapHeight()
		{
			return this.capHeight;
		}

		internal void SetCapHeight(double value)
		{
			this.capHeight = value;
		}

		internal void SetXHeight(double value)
		{
			this.xHeight = value;
		}

		internal double GetAscender()
		{
			return this.ascender;
		}

		internal void SetAscender(double value)
		{
			this.ascender = value;
		}

		internal double GetDescender()
		{
			return this.descender;
		}

		internal void SetDescender(double value)
		{
			this.descender = value;
		}

		internal void SetStdHw(double value)
		{
			this.stdHw = value;
		}

		internal void SetStdVw(double value)
		{
			this.stdVw = value;
		}

		/// <summary>
		/// Returns the live dictionary, not a copy; both parsers add widths through it, keyed by
		/// character code.
		/// </summary>
		internal Dictionary<int, double> GetCharWidths()
		{
			return this.charWidths;
		}

		/// <summary>
		/// Builds PDF descriptor flags with zero-based shifts: 1 for fixed pitch, 32 for
		/// AdobeStandardEncoding or StandardEncoding and 4 for any other encoding, 64 for a
		/// negative italic angle, 1 &lt;&lt; 17 for a name containing Caps or ending in SC, and 1
		/// &lt;&lt; 18 for weight exactly Bold. For example, a fixed-pitch upright Medium font with
		/// AdobeStandardEncoding gives 1 | 32 = 33, and with the default FontSpecific it gives 1 |
		/// 4 = 5.
		/// </summary>
		internal int get_Flags()
		{
			int flags = 0;

			if (this.IsFixedPitch()) flags |= 0x0001; // fixedPitch

			// specific
			if (this.GetEncodingScheme() == "AdobeStandardEncoding" || this.GetEncodingScheme() == "StandardEncoding") flags |= (1 << 5);
		    else flags |= (1 << 2);


		    if (this.GetItalicAngle() < 0) flags |= (1 << 6); // italic

			if(this.get_FontName().IndexOf("Caps") >= 0 || this.get_FontName().EndsWith("SC")) // SmallCaps
				flags |= (1 << 17);

			// ForceBold
			if (this.GetWeight() == "Bold") flags |= (1 << 18);

			return flags;
		}

		internal double GetMissingWidth()
		{
			return this.missingWidth;
		}

		internal void SetMissingWidth(double value)
		{
			this.missingWidth = value;
		}

		internal void SetMaxCharWidth(double value)
		{
			this.maxCharWidth = value;
		}

		internal void SetFirstChar(int value)
		{
			this.firstChar = value;
		}

		internal void SetLastChar(int value)
		{
			this.lastChar = value;
		}

	    #endregion
	}
}
