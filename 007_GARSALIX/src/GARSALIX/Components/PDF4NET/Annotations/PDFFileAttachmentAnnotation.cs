using System;
using System.IO;
using ByteGrids;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Represents a file attachment annotation.
	/// </summary>
	public class PDFFileAttachmentAnnotation : PDFBaseMarkupAnnotation
	{
		/// <summary>
		/// Initializes a new instance of the PDFFileAttachmentAnnotation class.
		/// </summary>
		public PDFFileAttachmentAnnotation()
			: base()
		{
			// The new embedded file starts empty with size 0; Data fills in the stream and updates
			// the size and dates.
			PDFDictionary embeddedFileParams = new PDFDictionary();
			embeddedFileParams.SetDate("/CreationDate", DateTime.Now);
			embeddedFileParams.SetDate("/ModDate", DateTime.Now);
			embeddedFileParams.SetInteger("/Size", 0);

			PDFDictionary embeddedFileDictionary = new PDFDictionary();
			embeddedFileDictionary.SetDictionary("/Params", embeddedFileParams); 
			// The filter is declared before any data exists, matching the Flate encoding Data
			// applies when the stream is written.
			embeddedFileDictionary.SetName("/Filter", "/FlateDecode");
			PDFCosObject embeddedFile = new PDFCosObject(embeddedFileDictionary);

			PDFDictionary firstDictionary = new PDFDictionary();
			firstDictionary.SetCosObject("/F", embeddedFile);

			PDFDictionary fileSpecificationDictionary = new PDFDictionary();
			fileSpecificationDictionary.SetName("/Type", "/Filespec");
			fileSpecificationDictionary.SetDictionary("/EF", firstDictionary);


			RawAnnotation.SetName("/Subtype", "/FileAttachment");
			// PushPin is the default icon and the one restored when the appearance is set to null.
			RawAnnotation.SetName("/Name", "/PushPin");
			RawAnnotation.SetDictionary("/FS", fileSpecificationDictionary);
			this.annotationType = PDFAnnotationType.FileAttachment;

			RebuildStandardAppearance();
		}

		/// <summary>
		/// Initializes a new instance of the PDFFileAttachmentAnnotation class.
		/// </summary>
		/// <param name="author">The author setting of the annotation.</param>
		/// <param name="contents">The contents setting of the annotation.</param>
		public PDFFileAttachmentAnnotation(string author, string contents)
			: this()
		{
			Author = author;
			Contents = contents;
		}

		/// <summary>
		/// Initializes a new instance of the PDFFileAttachmentAnnotation class, which is derived from specified raw dictionary.
		/// </summary>
		/// <param name="rawAnnotation">The raw dictionary describing the raw annotation.</param>
		internal PDFFileAttachmentAnnotation(PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
			this.annotationType = PDFAnnotationType.FileAttachment;
		}

		/// <summary>
		/// Gets or sets the icon for file attachment annotation.
		/// </summary>
		public PDFFileAttachmentAnnotationIcon Icon
		{
			get
			{
				PDFFileAttachmentAnnotationIcon result = PDFFileAttachmentAnnotationIcon.Custom;
				string iconFromString = RawAnnotation.GetText("/Name", "");
				// The stored name starts with a slash, stripped before parsing; an empty or
				// unknown name reads as Custom.
				if (iconFromString.Length > 0)
				{
					iconFromString = iconFromString.Substring(1);
					try
					{
						result = (PDFFileAttachmentAnnotationIcon)Enum.Parse(typeof(PDFFileAttachmentAnnotationIcon), iconFromString, true);
					}
					catch { }
				}

				return result;
			}
			set
			{
				if (value != Icon)
				{
					RawAnnotation.SetName("/Name", "/" + value.ToString());
					// A custom icon is drawn by the caller, so only standard icons trigger a
					// rebuild.
					if (value != PDFFileAttachmentAnnotationIcon.Custom)
						RebuildStandardAppearance();
				}
			}
		}

		/// <summary>
		/// Gets or sets icon name for custom file attachment annotation icon.
		/// </summary>
		public string IconName
		{
			get
			{
				// A missing name reads as Custom; the leading slash is dropped before mapping to a
				// caption.
				string result = RawAnnotation.GetText("/Name", "/Custom").Substring(1);
				result = StreamFilters.StreamDecoder.DecodeName(result);
				return result;
			}

			set
			{
				if (value == null || value == String.Empty)
					throw new ArgumentNullException("IconName cannot be null or empty.");
				if (value != IconName)
				{
					// check for standard icons
					if (Enum.IsDefined(typeof(PDFFileAttachmentAnnotationIcon), value) && value != "Custom")
					{
						RawAnnotation.SetName("/Name", "/" + value);
						RebuildStandardAppearance();
					}
					else
						RawAnnotation.SetName("/Name", "/" + StreamFilters.StreamDecoder.EncodeName(value));
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="PDFAnnotationAppearance">PDFAnnotationAppearance</see> object that contains the graphics container associated
		/// with the annotation.
		/// </summary>
		/// <remarks>
		/// If this value is set to null then the standard push pin icon will be used.
		/// </remarks>
		public override PDFAnnotationAppearance Appearance
		{
			get { return base.Appearance; }
			set
			{
				if (base.Appearance != value)
				{
					base.Appearance = value;
					// Without a custom appearance the icon name falls back to PushPin.
					if (base.Appearance == null)
						RawAnnotation.SetName("/Name", "/PushPin");
				}
			}
		}

		/// <summary>
		/// Gets or sets the binary data of associated file.
		/// </summary>
		public byte[] Data
		{
			get
			{
				
				byte[] fileData = null;

				// Each level may be missing in a loaded file; any gap makes the getter return
				// null.
				PDFDictionary fileSpecificationDictionary = RawAnnotation.GetDictionary("/FS", (PDFDictionary)null);
				if (fileSpecificationDictionary != null)
				{
					PDFDictionary embeddedFileDictionary = fileSpecificationDictionary.GetDictionary("/EF", (PDFDictionary)null);
					if (embeddedFileDictionary != null)
					{
						PDFCosObject fileStream = embeddedFileDictionary.GetCosObject("/F", (PDFCosObject)null);
						if (fileStream != null)
						{
							string filter = fileStream.Dictionary.GetText("/Filter", "");
							fileData = global::StreamFilters.StreamDecoder.Decode(fileStream.Stream, filter);
						}
					}
				}

				return fileData;
			}
			set
			{
				// The setter assumes /FS exists, as the public constructor always creates it; a
				// loaded annotation without one throws here.
				PDFDictionary fileSpecificationDictionary = RawAnnotation.GetDictionary("/FS", (PDFDictionary)null);
				PDFDictionary embeddedFileDictionary = fileSpecificationDictionary.GetDictionary("/EF", (PDFDictionary)null);
				if (embeddedFileDictionary == null)
				{
					embeddedFileDictionary = new PDFDictionary();
					fileSpecificationDictionary.SetDictionary("/EF", embeddedFileDictionary);
				}
				PDFCosObject fileStream = embeddedFileDictionary.GetCosObject("/F", (PDFCosObject)null);
				if (fileStream == null)
				{
					PDFDictionary filterDictionary = new PDFDictionary();
					filterDictionary.SetName("/Filter", "/FlateDecode");
					fileStream = new PDFCosObject(filterDictionary);
					embeddedFileDictionary.SetCosObject("/F", fileStream);
				}
				// The data is re-encoded and the filter rewritten every time, so an older stream
				// with another filter is replaced consistently.
				fileStream.Stream = CharacterMap.EncodeStream(value);
				fileStream.Dictionary.SetName("/Filter", "/FlateDecode");
				PDFDictionary paramsDictionary = fileStream.Dictionary.GetDictionary("/Params", (PDFDictionary)null);
				if (paramsDictionary == null)
				{
					paramsDictionary = new PDFDictionary();
					fileStream.Dictionary.SetDictionary("/Params", paramsDictionary);
				}
				// Size records the unencoded length; e.g. a 1,024-byte file stores 1024 however
				// small the compressed stream is.
				paramsDictionary.SetInteger("/Size", value.Length);
				paramsDictionary.SetDate("/CreationDate", DateTime.Now);
				paramsDictionary.SetDate("/ModDate", DateTime.Now);
			}
		}

		/// <summary>
		/// Gets or sets the file name of associated file.
		/// </summary>
		public string FileName
		{
			get
			{
				PDFDictionary fileSpecificationDictionary = RawAnnotation.GetDictionary("/FS", (PDFDictionary)null);
				// Reads /F on the file specification, which is the file name, not the embedded
				// stream held under /EF.
				return fileSpecificationDictionary.GetText("/F", "");
			}

			set
			{
				if (value != FileName)
				{
					PDFDictionary fileSpecificationDictionary = RawAnnotation.GetDictionary("/FS", (PDFDictionary)null);
					fileSpecificationDictionary.SetText("/F", value);
				}

			}
		}

		/// <summary>
		/// Gets size in bytes of the associated file.
		/// </summary>
		public int Size
		{
			get
			{
				// Size comes from the decoded data each call, and throws when no embedded file
				// exists, because Data is then null.
				return Data.Length;
			}
		}

		/// <summary>
		/// Gets or sets the description of the associated file.
		/// </summary>
		public string Description
		{
			get
			{

				PDFDictionary fileSpecificationDictionary = RawAnnotation.GetDictionary("/FS", (PDFDictionary)null);
				return fileSpecificationDictionary.GetText("/Desc", "");
			}

			set
			{
				if (value != Description)
				{
					PDFDictionary fileSpecificationDictionary = RawAnnotation.GetDictionary("/FS", (PDFDictionary)null);
					fileSpecificationDictionary.SetText("/Desc", value);
				}

			}
		}

		/// <summary>
		/// Saves attached file to specified file.
		/// </summary>
		/// <param name="fileName">The destination file name.</param>
		public void Save(string fileName)
		{
			// FileMode.Create truncates an existing file; FileShare.None locks it while writing.
			FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
			Save(fs);
			fs.Flush();
			fs.Close();
		}

		/// <summary>
		/// Saves attached file to specified stream.
		/// </summary>
		/// <param name="stream">The destination stream.</param>
		public void Save(Stream stream)
		{
			byte[] bytesData = Data;
			// Writes the decoded bytes, not the compressed stream.
			stream.Write(bytesData, 0, bytesData.Length);
		}


		internal override void UpdateAppearanceSize(double width, double height)
		{
			// Only a custom appearance is resized to the rectangle; a standard one is left
			// untouched.
			if (!this.isStandardAppearance && this.Appearance != null)
			{
				Appearance.Width = PDFRectangle.Width;
				Appearance.Height = PDFRectangle.Height;
			}
		}
	}
}
