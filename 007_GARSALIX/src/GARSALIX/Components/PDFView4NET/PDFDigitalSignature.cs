using System;
using System.Security.Cryptography.X509Certificates;
using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfCore;
using StreamFilters;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Summary description for PDFDigitalSignature.
	/// </summary>
	public class PDFDigitalSignature
	{
		private PdfStreamObject pdfObject;
		private int dataSize = 2048;
		private X509Certificate2 certificate;

		/// <summary>
		/// Initializes a new instance of PDFDigitalSignature class
		/// </summary>
		public PDFDigitalSignature()
		{
			this.pdfObject = new PdfStreamObject(new PdfSignatureDictionary());
			this.pdfObject.GetDictionary().SetText("/ByteRange", "[                                ]");
			this.pdfObject.GetDictionary().SetName("/Type", "/Sig");
			this.pdfObject.GetDictionary().SetName("/Filter", "/Adobe.PPKMS");
			this.pdfObject.GetDictionary().SetName("/SubFilter", "/adbe.pkcs7.sha1");
			this.pdfObject.GetDictionary().SetDate("/M", DateTime.Now);

			string contents = DateFormatter.ToHexString(new Byte[dataSize]);
			this.pdfObject.GetDictionary().SetText("/Contents", contents);
		}

		internal PDFDigitalSignature(PdfStreamObject obj)
		{
			// Wraps the existing dictionary as a signature dictionary so the offset getters below
			// can cast it.
			PdfSignatureDictionary sigDict = new PdfSignatureDictionary(obj.GetDictionary());
			this.pdfObject = obj;
			obj.SetDictionary(sigDict);
		}

		internal PdfStreamObject GetSignatureObject()
		{
			return pdfObject;
		}

		/// <summary>
		/// Gets or sets the location where the document was signed
		/// </summary>
		public string Location
		{
			get { return this.pdfObject.GetDictionary().GetObjectText("/Location", ""); }
			set
			{
				if (value == null)
				{
					this.pdfObject.GetDictionary().Remove("/Location");
					return;
				}

				this.pdfObject.GetDictionary().SetString("/Location", value);
			}
		}

		/// <summary>
		/// Gets or sets the reason for signing
		/// </summary>
		public string Reason
		{
			get { return this.pdfObject.GetDictionary().GetObjectText("/Reason", ""); }
			set
			{
				if (value == null)
				{
					this.pdfObject.GetDictionary().Remove("/Reason");
					return;
				}

				this.pdfObject.GetDictionary().SetString("/Reason", value);
			}
		}

		/// <summary>
		/// Gets or sets the name of the signer
		/// </summary>
		public string Name
		{
			get { return this.pdfObject.GetDictionary().GetObjectText("/Name", ""); }
			set
			{
				if (value == null)
				{
					this.pdfObject.GetDictionary().Remove("/Name");
					return;
				}

				this.pdfObject.GetDictionary().SetString("/Name", value);
			}
		}

		/// <summary>
		/// Gets or sets the contact information of the signer
		/// </summary>
		public string ContactInfo
		{
			get { return this.pdfObject.GetDictionary().GetObjectText("/ContactInfo", ""); }
			set
			{
				if (value == null)
				{
					this.pdfObject.GetDictionary().Remove("/ContactInfo");
					return;
				}

				this.pdfObject.GetDictionary().SetString("/ContactInfo", value);
			}
		}

		/// <summary>
		/// Gets or sets the signing certificate; setting it also sets the signer name from the certificate e-mail
		/// </summary>
		public X509Certificate2 Certificate
		{
			get { return certificate; }
			set
			{
				// A null certificate leaves the current signer name unchanged.
				certificate = value;
				if (certificate != null)
					Name = certificate.GetNameInfo(X509NameType.EmailName, false);
			}
		}

		internal int GetContentsLength()
		{
			return this.dataSize;
		}

		/// <summary>
		/// The first signed range runs from 0 up to the start of /Contents, so its length equals
		/// that offset.
		/// </summary>
		internal long GetFirstRangeLength()
		{
			PdfSignatureDictionary sigDict = this.pdfObject.GetDictionary() as PdfSignatureDictionary;
			return sigDict.GetContentsStart();
		}

		internal long GetSecondRangeOffset()
		{
			PdfSignatureDictionary sigDict = this.pdfObject.GetDictionary() as PdfSignatureDictionary;
			return sigDict.GetContentsEnd();
		}

		internal long GetSecondRangeLength()
		{
			PdfSignatureDictionary sigDict = this.pdfObject.GetDictionary() as PdfSignatureDictionary;
			return sigDict.GetByteRangeStart();
		}
	}
}
