using System;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Portfolios;
using Annotations;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Represents a file embedded in PDF document.
	/// </summary>
	public class PDFDocumentAttachment
	{
		private PDFCosObject attachmentObject;
		private bool compress;
		private PDFPortfolioAttributes portfolioAttributes;
		private PDFPortfolioFolder folder;

		/// <summary>
		/// Initializes a new instance of the PDFDocumentAttachment class.
		/// </summary>
		public PDFDocumentAttachment()
		{
			// Builds the filespec dictionary: /EF holds /F, the embedded stream, and that stream
			// carries a /Params dictionary for size and dates. GetEmbeddedStream depends on this
			// layout.
			this.attachmentObject = new PDFCosObject();
			this.attachmentObject.Dictionary.SetName("/Type", "/Filespec");
			PDFDictionary emb = new PDFDictionary();
			this.attachmentObject.Dictionary.SetDictionary("/EF", emb);
			PDFCosObject stream = new PDFCosObject();
			emb.SetCosObject("/F", stream);
			PDFDictionary param = new PDFDictionary();
			stream.Dictionary.SetDictionary("/Params", param);
			this.RelationshipWithDocument = PDFDocumentAttachmentRelationship.Unspecified;
			DateTime now = DateTime.Now;
			this.CreationDate = now;
			this.ModifyDate = now;
			this.compress = true;
		}

		/// <summary>
		/// Initializes the PDFDocumentAttachment from the attachment object.
		/// </summary>
		/// <param name="attachmentObject">The attachment object.</param>
		internal PDFDocumentAttachment(PDFCosObject attachmentObject)
		{
			this.attachmentObject = attachmentObject;

			PDFDictionary aipCollection = attachmentObject.Dictionary.GetDictionary("/CI", null);

			if (aipCollection != null)
			{
				this.portfolioAttributes = new PDFPortfolioAttributes(aipCollection);
			}

			// Dates stored in the loaded attachment are kept as they are.
			this.compress = true;
		}

		/// <summary>
		/// Initializes the PDFDocumentAttachment with the specified file name.
		/// </summary>
		/// <param name="fileName">The attachment file name.</param>
		public PDFDocumentAttachment(string fileName)
			: this()
		{
			this.FileName = fileName;
		}

		/// <summary>
		/// Initializes the PDFDocumentAttachment with the specified file data.
		/// </summary>
		/// <param name="fileData">The attachment file data.</param>
		public PDFDocumentAttachment(byte[] fileData)
			: this()
		{
			this.FileData = fileData;
		}

		/// <summary>
		/// Gets or sets the object that defines the embedded document.
		/// </summary>
		internal PDFCosObject AttachmentObject
		{
			get
			{
				return this.attachmentObject;
			}
			set
			{
				attachmentObject = value;
			}
		}

		/// <summary>
		/// Gets the file specification dictionary.
		/// </summary>
		public PDFDictionary Dictionary
		{
			get
			{
				return this.AttachmentObject.Dictionary;
			}
		}

		/// <summary>
		/// Gets or sets the relation of the attached document to the associated data in the PDF document.
		/// </summary>        
		public PDFDocumentAttachmentRelationship RelationshipWithDocument
		{
			get
			{
				PDFDocumentAttachmentRelationship attachmentRelationship = PDFDocumentAttachmentRelationship.Unspecified;
				string relationship = attachmentObject.Dictionary.GetText("/AFRelationship", "/Unspecified");

				if (relationship == "/Source")
				{
					attachmentRelationship = PDFDocumentAttachmentRelationship.Source;
				}
				else if (relationship == "/Data")
				{
					attachmentRelationship = PDFDocumentAttachmentRelationship.Data;
				}
				else if (relationship == "/Alternative")
				{
					attachmentRelationship = PDFDocumentAttachmentRelationship.Alternative;
				}
				else if (relationship == "/Supplement")
				{
					attachmentRelationship = PDFDocumentAttachmentRelationship.Supplement;
				}

				return attachmentRelationship;
			}
			set
			{
				attachmentObject.Dictionary["/AFRelationship"] = new PDFName("/" + value.ToString());
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the stream data of the attachment should be saved compressed.
		/// </summary>
		public bool Compress
		{
			get
			{
				return this.compress;
			}
			set
			{
				this.compress = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of a file in document attachment.
		/// </summary>        
		public string FileName
		{
			get
			{
                return this.attachmentObject.Dictionary.GetText("/F", "");
			}

			set
			{
				if (string.IsNullOrEmpty(value))
				{
					throw new ArgumentNullException("fileName", "fileName cannot be null or empty.");
				}

				// The file is read from disk only when no data has been set yet, so data set
				// earlier is kept and only the name changes.
				PDFCosObject stream = this.GetEmbeddedStream();

				if (stream.Stream == null)
				{
					this.FileData = this.ReadFile(value);
				}

                // Only the file name without its directory is stored in /F and /UF.
                this.attachmentObject.Dictionary.SetText("/F", System.IO.Path.GetFileName(value));
				this.attachmentObject.Dictionary.SetText("/UF", System.IO.Path.GetFileName(value));
				this.ModifyDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Gets or sets the attachment file data.
		/// </summary>        
		public byte[] FileData
		{
			get
			{
				PDFCosObject stream = this.GetEmbeddedStream();
				return stream.DecodedStream;
			}

			set
			{
				if (value == null)
				{
                    throw new ArgumentNullException("fileData", "fileData cannot be null.");
				}

				PDFCosObject stream = this.GetEmbeddedStream();

				// Compress is read at the moment FileData is set. Changing Compress later does not
				// re-encode data already stored.
				if (this.compress)
				{
                    stream.Stream = CharacterMap.EncodeStream(value);

					// Add the flate decode filter
					stream.Dictionary.SetName("/Filter", "/FlateDecode");
				}
				else
				{
					stream.Stream = value;
					stream.Dictionary.RemoveItem("/Filter");
				}

				// Specifies the size (in bytes) for the data length
				stream.Dictionary.SetInteger("/DL", value.Length);

				PDFDictionary param = stream.Dictionary.GetDictionary("/Params", null);

				if (param == null)
				{
					param = new PDFDictionary();
					stream.Dictionary.SetDictionary("/Params", param);
				}

				param.SetInteger("/Size", value.Length);
				ModifyDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Gets or sets the mime type for an attachment.
		/// </summary>
		public string MimeType
		{
			get
			{
				PDFCosObject stream = this.GetEmbeddedStream();
				string subtype = stream.Dictionary.GetText("/Subtype", "");

				if (subtype.Length > 0)
				{
					// The stored name has its leading "/" removed and is decoded back to a plain
					// MIME string. The setter encodes it the same way.
					subtype = StreamFilters.StreamDecoder.DecodeName(subtype.Substring(1));
				}

				return subtype;
			}
			set
			{
                PDFCosObject stream = this.GetEmbeddedStream();
                string s = StreamFilters.StreamDecoder.EncodeName(value);
				stream.Dictionary.SetName("/Subtype", "/" + s);
			}
		}

		/// <summary>
		/// Gets or sets the description for an attachment.
		/// </summary>        
		public string Description
		{
			get
			{
                return this.attachmentObject.Dictionary.GetText("/Desc", "");
			}
			set
			{
				// A null or empty description removes /Desc. Every description change also updates
				// ModifyDate.
				if (String.IsNullOrEmpty(value))
				{
                    this.attachmentObject.Dictionary.RemoveItem("/Desc");
				}
				else
				{
                    this.attachmentObject.Dictionary.SetText("/Desc", value);
				}

				this.ModifyDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Gets or sets the attachment creation date.
		/// </summary>
		public DateTime CreationDate
		{
			get
			{
                DateTime date = DateTime.MinValue;
				PDFCosObject stream = this.GetEmbeddedStream();
				PDFDictionary param = stream.Dictionary.GetDictionary("/Params", null);

				if (param != null)
				{
					string textDate = param.GetText("/CreationDate", "");

					if (textDate != "")
					{
                        date = global::StreamFilters.DateFormatter.ParseDate(textDate);
					}
				}

				return date;
			}
			set
			{
				PDFCosObject stream = this.GetEmbeddedStream();
				PDFDictionary param = stream.Dictionary.GetDictionary("/Params", null);

				if (param == null)
				{
					param = new PDFDictionary();
					stream.Dictionary.SetDictionary("/Params", param);
				}

				param.SetDate("/CreationDate", value);
			}
		}

		/// <summary>
		/// Gets or sets the most recent attachment modification date.
		/// </summary>
		public DateTime ModifyDate
		{
			get
			{
                DateTime date = DateTime.MinValue;
				PDFCosObject stream = this.GetEmbeddedStream();
				PDFDictionary param = stream.Dictionary.GetDictionary("/Params", null);

				if (param != null)
				{
					string textDate = param.GetText("/ModDate", "");

					if (textDate != "")
					{
                        date = global::StreamFilters.DateFormatter.ParseDate(textDate);
					}
				}

				return date;
			}
			set
			{
				PDFCosObject stream = this.GetEmbeddedStream();
				PDFDictionary param = stream.Dictionary.GetDictionary("/Params", null);

				if (param == null)
				{
					param = new PDFDictionary();
					stream.Dictionary.SetDictionary("/Params", param);
				}

				param.SetDate("/ModDate", value);
			}
		}

		/// <summary>
		/// Gets or sets the collection item dictionary of the attachment in a PDF portfolio.
		/// </summary>
		public PDFPortfolioAttributes PortfolioAttributes
		{
			get
			{
				return this.portfolioAttributes;
			}
			set
			{
				if (this.portfolioAttributes != value)
				{
					this.portfolioAttributes = value;

					if (this.portfolioAttributes != null)
					{
						// The attributes' dictionary is stored in /CI, so later edits to those
						// attributes affect the same object.
						this.Dictionary["/CI"] = this.portfolioAttributes.Dictionary;
					}
					else
					{
                        this.Dictionary.RemoveItem("/CI");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the portfolio folder of the attachment.
		/// </summary>
		public PDFPortfolioFolder Folder
		{
			get
			{
				return folder;
			}
			set
			{
				folder = value;
			}
		}

        private byte[] ReadFile(string fileName)
        {
            System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            byte[] data = new byte[fileStream.Length];
            fileStream.Read(data, 0, data.Length);
            fileStream.Close();
            return data;
        }

		/// <summary>
		/// Depends on the /EF and /F layout. It is present for attachments built with the
		/// parameterless constructor.
		/// </summary>
		private PDFCosObject GetEmbeddedStream()
		{
            PDFDictionary embeddedFiles = this.attachmentObject.Dictionary.GetDictionary("/EF", null);
            return embeddedFiles.GetCosObject("/F", null);
		}
	}
}
