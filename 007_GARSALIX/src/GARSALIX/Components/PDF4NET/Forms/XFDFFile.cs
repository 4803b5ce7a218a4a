using System.Xml;
using System.IO;
using System.Collections;

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represents an XFDF file.
	/// </summary>
	public class XFDFFile
	{
		private string fileName;
		private string pdfFileName;
		private XFDFFieldCollection fields;
		private ArrayList annotations;
		/// <summary>
		/// Dispose only sets this flag and releases nothing; it is never cleared in the shown code.
		/// </summary>
		private bool mustDispose=true;


		#region Constructors

		/// <summary>
		/// Creates a new instance of the XFDFFile class.
		/// </summary>
		protected XFDFFile()
		{
			this.fileName="";
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the xfdf file name.
		/// </summary>
		internal string FileName
		{
			get
			{
				return this.fileName;
			}
			set
			{
	            this.fileName=value;
			}
		}


		/// <summary>
		/// Gets the pdf file name.
		/// </summary>
		public string PDFFileName
		{
			get
			{
				return this.pdfFileName;
			}
		}


		/// <summary>
		/// Gets the XFDF fileds collection.
		/// </summary>
		public XFDFFieldCollection Fields
		{
			get
			{
				return this.fields;
			}
		}

		/// <summary>
		/// Gets the XFDF annotations collection.
		/// </summary>
		internal ArrayList Annotations
		{
			get
			{
				return this.annotations;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Opens the XFDF file from a disk file.
		/// </summary>
		public static XFDFFile FromFile(string fileName)
		{
			//Create the input stream from the xfdf file.
			FileStream stream=new FileStream(fileName,FileMode.Open,FileAccess.Read,FileShare.Read);
			// The non-null file name makes Load close the FileStream it was given here. If Load
			// throws, the finally block there still closes it.
			return Load(fileName,stream); //Open from the input stram and pass the file name to singnal so that the input stream will be closed after opening.
		}
		

		/// <summary>
		/// Opens the XFDF file from an input stream.
		/// </summary>
		public static XFDFFile FromStream(Stream stream)
		{
			// Passes null so that Load leaves the caller's stream open.
			return Load(null,stream); //Open from the input stream.
		}


		/// <summary>
		/// Opens the XFDF file from an input stream.
		/// </summary>
		internal static XFDFFile Load(string fileName,Stream stream)
		{
			XFDFFile xdoc=new XFDFFile(); //Create new XFDFFile instance.

			try
			{
				//Open the xfdf file from the input stream.
				xdoc.Parse(stream);
			}
			catch
			{
				// Rethrows as is; the try exists only so the finally block closes the stream on
				// both success and failure.
				throw;
			}
			finally
			{
				//Close the stream if the file name is not null;
				if(fileName!=null)
					stream.Close();
			}
    
			return xdoc; //Return the reference to the xfdf document.
		}

		
		/// <summary>
		/// Closes the current XFDF file.
		/// </summary>
		public void Close()
		{
			this.Dispose(true); //Dispose the current XFDFFile object and close the file handle.
		}


		/// <summary>
		/// Closes the current XFDF file.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			// Only a file opened with a non-empty name can set mustDispose; no handle is released
			// here.
			if(!this.mustDispose&&this.fileName!="")
				this.mustDispose=true;
		}


		/// <summary>
		/// Parses the XFDF file.
		/// </summary>
		protected void Parse(Stream xfdfStream)
		{
			XmlDocument xmlDocument=new XmlDocument();
			// With no resolver, external DTDs and entities in the XFDF are not fetched while
			// loading.
			xmlDocument.XmlResolver=null;

			// Open the xfdf file.
			xmlDocument.Load(xfdfStream);

			// Create the XFDF reader.
			Layout.XfdfReader xfdfHandler=new Layout.XfdfReader(xmlDocument);

			// Parse the xfdf document.
			xfdfHandler.ParseXFDFDocument();

			// Initialize the object.
			this.fields=xfdfHandler.Fields;
			// Annotations and the PDF file name come straight from the reader and may be null if
			// the document lacks them.
			this.annotations=xfdfHandler.Annotations;
			this.pdfFileName=xfdfHandler.PDFFileName;

			// Drops the local reference only; the reader built above still holds the document.
			xmlDocument=null;
		}

	    #endregion

	}
}
