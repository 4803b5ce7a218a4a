/*
 * Builds a PDF Type 3 font by filling its font dictionary in the constructor and reading entries
 * back through properties. The constructor sets /Type and /Subtype, a zeroed four-entry /FontBBox,
 * an identity /FontMatrix, a zeroed 256-entry /Widths for codes 0 to 255, a generated /Encoding,
 * and the /CharProcs dictionary owned by the character collection. Setters replace a dictionary
 * entry wholesale, and getters convert it back on every call, so GetCharWidth and AbsoluteHeight
 * read whatever was stored last.
 */
using System;
using System.Collections.Generic;
using System.Text;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
	/// <summary>
	/// Represents a type 3 font.
	/// </summary>
	public class Type3Font : PDFFontBase
	{
        private Type3VisualCharCollection characters;

		///<overloads>
		/// Creates an instance of <see cref="Type3Font"/> class.
		/// </overloads>
		public Type3Font() : this("") {}
		/// <summary>
		/// Creates an instance of <see cref="Type3Font"/> class providing font's name.
		/// </summary>
		public Type3Font(string fontName)
		{
			FontDictionaryObject = new PDFCosObject();
			// A null or empty name leaves /Name out entirely, which is what the parameterless
			// constructor relies on.
			if (!string.IsNullOrEmpty(fontName))
				FontDictionaryObject.Dictionary["/Name"] = new PDFName("/" + fontName);

			this.FontDictionaryObject.Dictionary["/Type"] = new PDFName("/Font");
			this.FontDictionaryObject.Dictionary["/Subtype"] = new PDFName("/Type3");

            this.FontDictionaryObject.Dictionary["/FontBBox"] = new PDFArray(new Double[4]);
            this.FontDictionaryObject.Dictionary["/FontMatrix"] = new PDFArray(new Double[]{1, 0, 0, 1, 0, 0});

			this.FontDictionaryObject.Dictionary["/FirstChar"] = new PDFNumber(0);
			this.FontDictionaryObject.Dictionary["/LastChar"] = new PDFNumber(255);
			this.FontDictionaryObject.Dictionary["/Widths"] = new PDFArray(new Double[256]);
			this.FontDictionaryObject.Dictionary["/Encoding"] = generateEncoding();
            
            this.characters = new Type3VisualCharCollection();
            // The collection's CharProcs object is stored by reference, so glyphs assigned later
            // through Characters appear in the font without further registration.
            FontDictionaryObject.Dictionary["/CharProcs"] = characters.CharProcs;
		}


        private PDFCosObject generateEncoding()
		{
			PDFCosObject encoding = new PDFCosObject();
			encoding.Dictionary["/Type"] = new PDFName("/Encoding");
			PDFArray differences = new PDFArray();
			// The leading 0 makes the 256 names that follow apply to codes 0 through 255 in order.
			differences.Add(new PDFNumber(0));
			for (int index = 0; index < 256; index++)
			{
				// Code 10 becomes /0A and 255 becomes /FF, the same names
				// Type3VisualCharCollection uses as /CharProcs keys.
				string code = index.ToString("X02");
				differences.Add(new PDFName("/" + code));
			}
			encoding.Dictionary["/Differences"] = differences;

			return encoding;

		}


		internal override double AbsoluteHeight
		{
			get
			{
				// Index 3 is the fourth bounding box entry; with size 12 and a value of 0.8 this
				// gives 9.6, and the default zero box gives 0.
				double d = FontBBox[3];
				return this.Size * d;
			}
		}


		internal override double Height
		{
			get
			{
				return this.Size;
			}
		}


		internal override bool IsWordSpacingSupported
		{
			get
			{
				return true;
			}
		}


		internal override byte[] GetEncodedBytes(string text)
		{
            // Escaping first and then adding the parentheses produces a PDF literal string.
            text = "(" + EscapeString(text) + ")";
            

            System.Text.Encoding pdfEncoding = System.Text.Encoding.GetEncoding(1252);

            byte[] parserEncoded = new byte[text.Length];
            for (int i = 0; i < parserEncoded.Length; i++)
            {
                // Each char keeps only its low 8 bits, so 'A' (0x41) becomes byte 0x41.
                parserEncoded[i] = (byte)text[i];                
            }

			return parserEncoded;
		}


		///<summary>
		/// Gets or sets array of four numbers giving the font's bounding box in glyph space.
		///</summary>
		public double[] FontBBox
		{
			get
			{
                // If the entry is not a PDFArray, the as cast yields null and the next line
                // throws.
                PDFArray bbox = (this.FontDictionaryObject.Dictionary["/FontBBox"] as PDFArray);
				return bbox.ToDoubleArray();
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("FontBBox");

				// Exactly four values are required, matching the default array created by the
				// constructor.
				if (value.Length != 4)
					throw new ArgumentException("FontBBox array must have 4 elements.", "FontBBox");

                this.FontDictionaryObject.Dictionary["/FontBBox"] = new PDFArray(value);
			}
		}


		///<summary>
		/// Gets or sets the matrix that maps glyph space to text space.
		///</summary>
		public PDFMatrix FontMatrix
		{
			get
			{
                PDFArray mtx = (this.FontDictionaryObject.Dictionary["/FontMatrix"] as PDFArray);

				return new PDFMatrix(mtx.ToDoubleArray());
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("FontMatrix");


                // The element order here matches the PDFMatrix(double[]) constructor that the
                // getter uses.
                this.FontDictionaryObject.Dictionary["/FontMatrix"] = new PDFArray(new double[] { value.M11, value.M12, value.M21, value.M22, value.TX, value.TY });
			}
		}


		public double[] Widths
		{
			get
			{
                PDFArray widthValue = (this.FontDictionaryObject.Dictionary["/Widths"] as PDFArray);
				return widthValue.ToDoubleArray();
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("Widths");

				// The length must match the 256 codes from /FirstChar 0 to /LastChar 255.
				if (value.Length != 256)
					throw new ArgumentException("Widths array must have 256 elements.", "Widths");

				this.FontDictionaryObject.Dictionary["/Widths"] = new PDFArray(value);
			}
		}


		public Type3VisualCharCollection Characters
		{
			get
			{
                return this.characters;
			}
		}


		///<summary>
		/// Gets the specified character width.
		///</summary>
		///<param name="charCode">Character to get width of.</param>
		///<returns>The width of specified character.</returns>
		public override double GetCharWidth(char charCode)
		{
			double[] widthArray = this.Widths;

			// The byte cast keeps the index within 0 to 255; for example, U+0141 reads the width
			// stored for code 0x41.
			return widthArray[(byte)charCode];
		}
	}
}
