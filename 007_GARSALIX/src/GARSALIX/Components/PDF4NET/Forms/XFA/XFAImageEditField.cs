/*
 * Holds an image field value as either a file path string or raw bytes in the one inherited
 * internalValue slot, so setting one form replaces the other. GetImageBytes turns either form into
 * bytes: stored data wins, otherwise the file at the path is read. GetCanonicalValue
 * Base64-encodes those bytes, and SaveToDataset writes them as element text. SetCanonicalValue
 * goes the other way and accepts either an "imagehref:" path or Base64 text. Storage mode and
 * aspect are public read-only and can be set only through the internal underscore properties.
 */
using System;
using System.Xml;
using System.IO;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>XFA Image Edit field.</summary>
	public class XFAImageEditField : XFAField
	{
		private XFAImageStorageMode imageStorageMode;
		private XFAImageAspect imageAspect;
		private string contentType;

		internal XFAImageEditField()
		{
			// A new field defaults to linked storage and Fit aspect until the internal setters
			// change them.
			imageStorageMode = XFAImageStorageMode.Link;
			imageAspect = XFAImageAspect.Fit;
		}

		//GETSET PROPERTIES

		/// <summary>Gets or sets the field image path.</summary>
		public string ImagePath
		{
			get
			{
				// ImagePath and ImageData read the same slot by runtime type, so after ImageData
				// is set, ImagePath returns null, and the reverse.
				if (internalValue is string)
					return internalValue.ToString();
				return null;
			}

			set
			{
				SetInternalValue(value);
			}
		}

		/// <summary>Gets or sets the field image data.</summary>
		public byte[] ImageData
		{
			get
			{
				if (internalValue is byte[])
					return (byte[])internalValue;
				return null;
			}

			set
			{
				SetInternalValue(value);
			}
		}

		/// <summary>Gets the field image storage mode.</summary>
		public XFAImageStorageMode ImageStorageMode
		{
			get
			{
				return imageStorageMode;
			}
		}

		internal XFAImageStorageMode _ImageStorageMode
		{
			set
			{
				imageStorageMode = value;
			}
		}

		/// <summary>Gets the field image aspect.</summary>
		public XFAImageAspect ImageAspect
		{
			get
			{
				return imageAspect;
			}
		}

		internal XFAImageAspect _ImageAspect
		{
			set
			{
				imageAspect = value;
			}
		}

		/// <summary>Gets or sets the field content type.</summary>
		public string ContentType
		{
			get
			{
				return contentType;
			}

			set
			{
				contentType = value;
			}
		}

		protected override void SetInternalValue(object internalValue)
		{
			// A read-only or protected field ignores the write silently instead of throwing.
			if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
				return;
			// Only null, a path string or a byte array is kept; after storing, the linked AcroForm
			// field is synchronized.
			if (internalValue == null || internalValue is string || internalValue is byte[])
			{
				this.internalValue = internalValue;
				SynchronizeAcroFormField();
				return;
			}
			throw new ArgumentException("The field accepts only string and byte[] values.", "Value");
		}

		//NON GETSET

		protected internal override string GetCanonicalValue()
		{
			// An image with no bytes, or whose file could not be read, gives an empty string
			// rather than null.
			byte[] b = GetImageBytes();
			if (b != null)
				return Convert.ToBase64String(b);
			else
				return "";
		}

		/// <summary>
		/// In-memory bytes come first; a path is used only when no byte array is stored.
		/// </summary>
		internal byte[] GetImageBytes()
		{
			if (ImageData != null)
				return ImageData;
			else
				if (ImagePath != null)
				{
					try
					{
						// Any failure to open or read the file is swallowed below and gives null.
						FileStream stream = new FileStream(ImagePath, FileMode.Open, FileAccess.Read, FileShare.Read);
						byte[] b = new byte[stream.Length];
						stream.Read(b, 0, b.Length);
						stream.Close();
						return b;
					}
					catch
					{
						return null;
					}
				}
				else
					return null;
		}

		protected internal override void SetCanonicalValue(string canonicalValue)
		{
			if (canonicalValue != null)
			{
				// The 10-character prefix is cut off, so "imagehref:logo.png" stores the path
				// "logo.png".
				if (canonicalValue.StartsWith("imagehref:"))
				{
					ImagePath = canonicalValue.Substring(10);
					return;
				}

				// Text that is not valid Base64 makes FromBase64String throw, and the catch leaves
				// the field empty.
				try
				{
					ImageData = Convert.FromBase64String(canonicalValue);
				}
				catch
				{
					ImageData = null;
				}
			}
			else
			{
				ImageData = null;
				ImagePath = null;
			}
		}

		/// <summary>
		/// An unnamed field writes nothing.
		/// </summary>
		protected internal override void SaveToDataset(XmlTextWriter xtw, bool includeNamespace)
		{
			if (name.Length > 0)
			{
				xtw.WriteStartElement(name);
				if (includeNamespace)
					xtw.WriteAttributeString("xfa", "contentType", "http://www.xfa.org/schema/xfa-data/1.0/", contentType);
				else
					xtw.WriteAttributeString("xfa:contentType", contentType);
				// The image is always embedded as Base64 text with an empty href, even when it
				// came from a path.
				xtw.WriteAttributeString("href", "");
				xtw.WriteString(GetCanonicalValue());
				xtw.WriteEndElement();
			}
		}
	}
}
