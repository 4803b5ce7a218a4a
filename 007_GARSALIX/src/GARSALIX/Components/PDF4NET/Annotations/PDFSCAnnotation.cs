using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// The base class for all PDF square or circle annotions.
	/// </summary>
	public class PDFSCAnnotation : PDFBaseMarkupAnnotation
	{
		PDFAnnotationBorder m_border;

		/// <summary>
		/// Initializes a new instance of the PDFSCAnnotation class.
		/// </summary>
		internal PDFSCAnnotation()
		{
			// Square is the default subtype; derived shapes such as the ellipse overwrite it in
			// their own constructor.
			RawAnnotation.SetName("/Subtype", "/Square");
			// Every new shape starts with a border dictionary and a red colour, so the first
			// appearance has something to draw.
			Border = new PDFAnnotationBorder();
			Color = new PDFRgbColor(255, 0, 0);
		}

		/// <summary>
		/// Initializes a new instance of the PDFSCAnnotation class.
		/// </summary>
		/// <param name="author">The author setting of the annotation.</param>
		/// <param name="contents">The contents setting of the annotation.</param>
		internal PDFSCAnnotation(string author, string contents)
			: this()
		{
			Author = author;
			Contents = contents;
		}

		/// <summary>
		/// Initializes a new instance of the PDFSCAnnotation class, which is derived from specified raw dictionary.
		/// </summary>
		/// <param name="rawAnnotation">The raw annotation dictionary</param>
		internal PDFSCAnnotation(PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
			// A loaded shape keeps a null border when /BS is absent; Border then reads null rather
			// than a default.
			PDFDictionary borderDictionary = RawAnnotation.GetDictionary("/BS", (PDFDictionary)null);
			if (borderDictionary != null)
				m_border = new PDFAnnotationBorder(borderDictionary);
		}


		/// <summary>
		/// Gets or sets the annotation interior color.
		/// </summary>
		/// <remarks>
		/// Setting this property will reset all appearance in this annotation.
		/// </remarks>
		public PDFDeviceColor InteriorColor
		{
			get
			{
				PDFArray colorArray = RawAnnotation.GetArray("/IC", (PDFArray)null);
				return PDFDeviceColor.CreateFromArray(colorArray);
			}
			set
			{
				// A null value removes /IC, which the getter turns back into whatever
				// CreateFromArray gives for a null array.
				if (InteriorColor != value)
				{
					if (value != null)
					{
						double[] colorComponents = value.GetComponents();
						RawAnnotation.SetArray("/IC", new PDFArray(colorComponents));
					}
					else
						RawAnnotation.RemoveItem("/IC");
					RebuildStandardAppearance();
				}
			}
		}

		/// <summary>
		/// Gets or sets the border characteristics.
		/// </summary>
		/// <remarks>
		/// Setting this property will reset all appearance in this annotation.
		/// </remarks>
		public PDFAnnotationBorder Border
		{
			get { return m_border; }
			set
			{
				// Reference comparison: assigning the same border object again does not rebuild,
				// so changes made inside it need another trigger.
				if (value != m_border)
				{
					m_border = value;
					if (m_border != null)
						RawAnnotation.SetDictionary("/BS", m_border.RawBorder);
					else
						RawAnnotation.RemoveItem("/BS");
					RebuildStandardAppearance();
				}
			}
		}

		/// <summary>
		/// The size arguments are ignored; the standard appearance is rebuilt from the annotation's
		/// own rectangle.
		/// </summary>
		internal override void UpdateAppearanceSize(double width, double height)
		{
			RebuildStandardAppearance();
		}
	}
}
