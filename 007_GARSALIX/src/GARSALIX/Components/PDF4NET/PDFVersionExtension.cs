using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;


namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Represents the extendions in PDF document's catalog.
	/// </summary>
	public class PDFVersionExtension
	{
		private PDFDictionary extensionDictionary;

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFVersionExtension"/> class.
		/// </summary>
		public PDFVersionExtension() : this(new PDFDictionary())
		{
			// These two assignments run only for a new, empty dictionary; the internal constructor
			// keeps whatever an existing dictionary holds.
			this.Level = 3;
			this.PDFVersion = PDFVersion.Version17;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFVersionExtension"/> class.
		/// </summary>
		/// <param name="extensionDictionary">The dictionary.</param>
		internal PDFVersionExtension(PDFDictionary extensionDictionary)
		{
			this.extensionDictionary = extensionDictionary;
		}

		/// <summary>
		/// Gets or sets the dictionary.
		/// </summary>
		/// <value>The dictionary.</value>
		internal PDFDictionary Dictionary
		{
			get
			{
				return this.extensionDictionary;
			}
			set
			{
				this.extensionDictionary = value;
			}
		}

		/// <summary>
		/// Gets or sets the level reflecting the precise form of the extension.
		/// </summary>
		/// <value>The level.</value>
		public int Level
		{
			get { return this.extensionDictionary.GetInt("/ExtensionLevel", 0); }
			set { this.extensionDictionary.SetInteger("/ExtensionLevel", value); }
		}

		/// <summary>
		/// Gets or sets the version of the PDF specification that this extension builds on.
		/// </summary>
		/// <value>The version of the PDF specification that this extension builds on.</value>
		public PDFVersion PDFVersion
		{
			get
			{
				PDFVersion version = PDFVersion.Unknown;

				// An entry missing from the dictionary, or a base version outside 1.0 to 1.7,
				// reads as Unknown.
				switch(this.extensionDictionary.GetText("/BaseVersion", ""))
				{
					case "/1.0": version = PDFVersion.Version10; break;
					case "/1.1": version = PDFVersion.Version11; break;
					case "/1.2": version = PDFVersion.Version12; break;
					case "/1.3": version = PDFVersion.Version13; break;
					case "/1.4": version = PDFVersion.Version14; break;
					case "/1.5": version = PDFVersion.Version15; break;
					case "/1.6": version = PDFVersion.Version16; break;
					case "/1.7": version = PDFVersion.Version17; break;
				}

				return version;
			}
			set
			{
				// Unknown cannot be written back, so a value read from an unrecognised
				// /BaseVersion cannot be assigned again as it is.
				if(value == PDFVersion.Unknown) throw new ArgumentOutOfRangeException("PDFVersion", "PDFVersion cannot be set to unknown.");

				// Any enum value outside the cases below is written as 1.4.
				string pdfVersion = "/1.4";

				switch(value)
				{
					case PDFVersion.Version10: pdfVersion = "/1.0"; break;
					case PDFVersion.Version11: pdfVersion = "/1.1"; break;
					case PDFVersion.Version12: pdfVersion = "/1.2"; break;
					case PDFVersion.Version13: pdfVersion = "/1.3"; break;
					case PDFVersion.Version14: pdfVersion = "/1.4"; break;
					case PDFVersion.Version15: pdfVersion = "/1.5"; break;
					case PDFVersion.Version16: pdfVersion = "/1.6"; break;
					case PDFVersion.Version17: pdfVersion = "/1.7"; break;
				}

				// The version is stored as a PDF name, so it keeps the leading slash, for example
				// "/1.7".
				this.extensionDictionary.SetName("/BaseVersion", pdfVersion);
			}
		}
	}
}
