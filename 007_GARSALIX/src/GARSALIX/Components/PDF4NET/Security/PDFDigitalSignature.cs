/*
 * Wraps a PDF signature dictionary in a COS object. It either builds a new dictionary with a blank
 * /ByteRange and a zero-filled /Contents, or adopts an existing signature object. The text
 * properties read and write dictionary entries. Assigning null removes an entry, and a missing
 * entry reads as an empty string. The offset properties cast the dictionary with as, so they
 * assume it is still a SignatureDictionary; otherwise the cast yields null and the access throws.
 */
namespace GARSALIX.Components.PDF4NET.Security
{
	#region Using Directives

	using System;
	using System.Security.Cryptography.X509Certificates;

	using GARSALIX.Components.PDF4NET;
	using GARSALIX.Components.PDF4NET.Cos;
	using global::Annotations;
	using PdfWriting;

	#endregion

	/// <summary>
	/// 	<para>Implements a digital signature as a PDF object.</para>
	/// </summary>
	public class PDFDigitalSignature : PDFObject
	{
		#region Instance members

		/// <summary>
		/// Default constructor
		/// </summary>
		public PDFDigitalSignature()
		{
			this.cosObject = new PDFCosObject(new SignatureDictionary());

			// The bracketed run of spaces gives /ByteRange a fixed width whose position is
			// reported by ByteRangeOffset.
			this.cosObject.Dictionary.SetTextObject("/ByteRange", "[                                ]");
			this.cosObject.Dictionary.SetName("/Type", "/Sig");
			this.cosObject.Dictionary.SetName("/Filter", "/Adobe.PPKMS");
			this.cosObject.Dictionary.SetName("/SubFilter", "/adbe.pkcs7.sha1");

			// /M is stamped with local time when the object is created, not when it is signed.
			this.cosObject.Dictionary.SetDate("/M", DateTime.Now);

			// assume the signature length are 4096
			string contents = global::StreamFilters.DateFormatter.ToHexString(new byte[this.contentsLength]);
			// Field initializers run before this body, so contentsLength is already 4096 and the
			// /Contents text is built from 4096 zero bytes; its size is fixed here.
			this.cosObject.Dictionary.SetTextObject("/Contents", contents);
		}

		/// <summary>
		/// Replaces the object's dictionary with a SignatureDictionary built from it. Both are then
		/// marked unmodified, so wrapping alone does not count as a change. The certificate stays
		/// null.
		/// </summary>
		internal PDFDigitalSignature(PDFCosObject signatureObject)
		{
			SignatureDictionary digDict = new SignatureDictionary(signatureObject.Dictionary);

			this.cosObject = signatureObject;
			signatureObject.Dictionary = digDict;
			signatureObject.Dictionary.Modified = false;
			signatureObject.Modified = false;
		}

		#region Internal members

		internal PDFCosObject SignatureObject => this.cosObject;

        /// <summary>
        /// Always 4096, because nothing here assigns the field after initialization.
        /// </summary>
        internal int ContentsLength => this.contentsLength;

        internal long ContentsStartOffset
		{
			get
			{
				var digDict = this.cosObject.Dictionary as SignatureDictionary;
				return digDict.ContentsStartOffset;
			}
		}

		internal long ContentsEndOffset
		{
			get
			{
				var digDict = this.cosObject.Dictionary as SignatureDictionary;
				return digDict.ContentsEndOffset;
			}
		}

		internal long ByteRangeOffset
		{
			get
			{
				var digDict = this.cosObject.Dictionary as SignatureDictionary;
				return digDict.ByteRangeOffset;
			}
		}

		#endregion Internal members

		#region Public members

		/// <summary>
		/// Location
		/// </summary>
		public string Location
		{
			get => this.cosObject.Dictionary.GetText("/Location", "");
            set
            {
                // Only null removes the entry; an empty string is stored. The getter returns "" in
                // both cases, so reading cannot tell them apart.
                if (value == null)
                {
                    this.cosObject.Dictionary.RemoveItem("/Location");
                    return;
                }
                this.cosObject.Dictionary.SetText("/Location", value);
			}
		}

		/// <summary>
		/// Reason
		/// </summary>
		public string Reason
		{
			get => this.cosObject.Dictionary.GetText("/Reason", "");
            set
            {
                if (value == null)
                {
                    this.cosObject.Dictionary.RemoveItem("/Reason");
                    return;
                }
                this.cosObject.Dictionary.SetText("/Reason", value);
			}
		}

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get => this.cosObject.Dictionary.GetText("/Name", "");
            set
            {
                if (value == null)
                {
                    this.cosObject.Dictionary.RemoveItem("/Name");
                    return;
                }
                this.cosObject.Dictionary.SetText("/Name", value);
			}
		}

		/// <summary>
		/// Contact information
		/// </summary>
		public string ContactInfo
		{
			get => this.cosObject.Dictionary.GetText("/ContactInfo", "");
            set
            {
                if (value == null)
                {
                    this.cosObject.Dictionary.RemoveItem("/ContactInfo");
                    return;
                }
                this.cosObject.Dictionary.SetText("/ContactInfo", value);
			}
		}

		/// <summary>
		/// Set X509 certificate
		/// </summary>
		public X509Certificate2 Certificate
		{
			get => this.certificate;

            set
            {
                this.certificate = value;
                // Only a non-null certificate touches /Name. Clearing the certificate leaves the
                // old name, and a later Name assignment replaces the e-mail name taken here.
                if (this.certificate != null)
                    this.Name = this.certificate.GetNameInfo(X509NameType.EmailName, false);
            }
		}

		#endregion Public Members

		#region Instance fields

		private PDFCosObject cosObject;
		private X509Certificate2 certificate = null;
		/// <summary>
		/// The byte count reserved for /Contents by the default constructor.
		/// </summary>
		private int contentsLength = 4096;

		#endregion Instance fields

		#endregion Instance members
	}
}
