using System;
using System.IO;
using System.Xml;
using System.Collections;
using PdfFormInternals;

namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// Represents XFDF (XML Forms Data Format) instance used for importing form
	/// data into PDF form. <see cref="XFDFFile"/> instances can be created
	/// with <see cref="FromFile"/> and <see cref="FromStream"/> static methods.
	/// </summary>
	public class XFDFFile
	{
		/// <summary>
		/// Only Dispose reads this flag, and it starts true, so Dispose never changes it.
		/// </summary>
		private bool _isClosed = true;
		private string _fileName;
		private string pfilename;
		private XFDFFieldCollection _fields;
		private System.Collections.ArrayList _annotations;

		///<summary>
		/// Constructor.
		/// </summary>
		protected XFDFFile()
		{
			_fileName = "";
		}		

		/// <summary>
		/// The name of PDF path which is linked to xml file
		/// </summary>
		public string PDFFileName
		{
			get { return pfilename; }
		}

		/// <summary>
		/// Gets collection of form fields in XFDF form.
		/// </summary>
		public XFDFFieldCollection Fields
		{
			get { return _fields; }
		}

		/// <summary>
		/// Returns a XFDFFile instance using its file name.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static XFDFFile FromFile(String fileName)
		{
			// The stream is opened read-only with read sharing, so other readers can keep the file
			// open at the same time.
			FileStream stream = new FileStream(fileName,FileMode.Open,FileAccess.Read, FileShare.Read);
			return FromStream(fileName,stream);
		}
		
		/// <summary>
		/// Returns a XFDFFile instance using the stream provided.
		/// </summary>
		/// <param name="stream">Stream containing the XFDF document.</param>
		/// <returns></returns>
		public static XFDFFile FromStream(Stream stream)
		{
			// Passes null so that the caller's stream is left open.
			return FromStream(null,stream);
		}		

		/// <summary>
		/// Returns a XFDFFile instance using the stream provided.
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="stream">Stream containing the XFDF document.</param>
		/// <returns></returns>
		internal static XFDFFile FromStream(String filename, Stream stream)
		{
			XFDFFile xfdf = new XFDFFile();
			try
			{
				xfdf.Parse(stream);
			}
			catch
			{
				throw;
			}
			finally
			{
				// Only a stream opened from a file name is closed, whether parsing succeeds or
				// throws.
				if (filename != null) stream.Close();
			}
			return xfdf;
		}

		/// <summary>
		/// Closes the file.
		/// </summary>
		public void Close()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Release the resources used by this XFDFFile object. 
		/// </summary>
		/// <param name="disposing"></param>
		protected void Dispose(bool disposing)
		{
			if (!_isClosed)
			{
				if (_fileName != "")
					_isClosed = true;
			}
		}

		/// <summary>
		/// Parses an XML XFDF stream and fills the object's fields.
		/// </summary>
		/// <param name="xfdfStream"></param>
		protected void Parse(Stream xfdfStream)
		{
			XmlDocument xdocFormDataXFDF = new XmlDocument();
			// With no resolver, external entities and DTDs are not fetched while loading.
			xdocFormDataXFDF.XmlResolver = null;
			xdocFormDataXFDF.Load(xfdfStream);						

			XfdfParser p = new XfdfParser(xdocFormDataXFDF);

			p.ReadDocument();

			// Stays null when the document has no fields element.
			_fields = p.Fields;

			_annotations = p.Annotations;

			pfilename = p.PDFFileName;

			xdocFormDataXFDF = null;			
		}
	}

}
