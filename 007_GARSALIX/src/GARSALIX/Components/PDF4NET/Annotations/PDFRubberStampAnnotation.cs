using System;
using GARSALIX.Components.PDF4NET.Cos;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Wrapper class for rubber stamp annotations.
	/// </summary>
	public class PDFRubberStampAnnotation : PDFBaseMarkupAnnotation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFRubberStampAnnotation"/> class.
		/// </summary>
		public PDFRubberStampAnnotation()
		{
			this.RawAnnotation.SetName("/Subtype", "/Stamp");
			// New stamps start with the standard Draft icon.
			this.RawAnnotation.SetName("/Name", "/Draft");
			this.annotationType = PDFAnnotationType.Stamp;

			this.RebuildStandardAppearance();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFRubberStampAnnotation"/> class.
		/// </summary>
		/// <param name="author">The annotation author.</param>
		/// <param name="contents">The annotation contents.</param>
		public PDFRubberStampAnnotation(string author, string contents)
			: this()
		{
			this.Author = author;
			this.Contents = contents;
		}

		internal PDFRubberStampAnnotation(GARSALIX.Components.PDF4NET.Cos.PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
			this.annotationType = PDFAnnotationType.Stamp;
		}

		/// <summary>
		/// Gets or sets the icon to be used when displaying the annotation.
		/// </summary>
		public PDFRubberStampAnnotationIcon Icon
		{
			get
			{
				PDFRubberStampAnnotationIcon icon = PDFRubberStampAnnotationIcon.Custom;

				string iconName = this.RawAnnotation.GetText("/Name", "");
				if (iconName.Length > 0)
				{
					// The leading slash of the name is stripped before parsing; unknown names read
					// as Custom.
					iconName = iconName.Substring(1);

					try
					{
						icon = (PDFRubberStampAnnotationIcon)Enum.Parse(typeof(PDFRubberStampAnnotationIcon), iconName, true);
					}
					catch
					{
					}
				}
				return icon;
			}

			set
			{
				if (value != this.Icon)
				{
					this.RawAnnotation.SetName("/Name", "/" + value.ToString());

					// Custom icons have no standard drawing, so the appearance is left as it is.
					if (value != PDFRubberStampAnnotationIcon.Custom)	//standard icons
						this.RebuildStandardAppearance();
				}
			}
		}

		/// <summary>
		/// Gets or sets the name of the custom icon that will be used when displaying the annotation.
		/// </summary>
		public string IconName
		{
			get
			{
				string iconName = "/Custom";
				// The stored name includes its leading slash, which is stripped before decoding; a
				// missing /Name reads as "Custom".
				iconName = this.RawAnnotation.GetText("/Name", iconName).Substring(1);
				iconName = StreamFilters.StreamDecoder.DecodeName(iconName);
				return iconName;
			}

			set
			{
				if (value == null || value == "")
					throw new ArgumentNullException("IconName cannot be null or empty.");

				if (value != this.IconName)
				{
					// Names matching a standard icon are stored verbatim and drawn; any other
					// name, including "Custom", is encoded as a name token.
					if (Enum.IsDefined(typeof(PDFRubberStampAnnotationIcon), value) && value != "Custom")
					{
						this.RawAnnotation.SetName("/Name", "/" + value);
						this.RebuildStandardAppearance();
					}
					else
						this.RawAnnotation.SetName("/Name", "/" + StreamFilters.StreamDecoder.EncodeName(value));
				}
			}
		}

		/// <summary>
		/// Gets or sets the appearance of this annotation.
		/// </summary>
		public override PDFAnnotationAppearance Appearance
		{
			get
			{
				return this.appearance;
			}

			set
			{
				if (this.appearance != value)
				{
					this.appearance = value;

					if (this.appearance != null)
					{
						PDFDictionary appearanceStreams = new PDFDictionary();
						// The same stream serves as both the normal and the down appearance.
						appearanceStreams.SetCosObject("/N", this.appearance.GraphicsContainerObject);
						appearanceStreams.SetCosObject("/D", this.appearance.GraphicsContainerObject);
						this.RawAnnotation.SetDictionary("/AP", appearanceStreams);
						this.isStandardAppearance = false;
					}
					else
					{
						// Removing the appearance falls back to the Draft icon.
						this.RawAnnotation.RemoveItem("/AP");
						this.RawAnnotation.SetName("/Name", "/Draft");
					}
				}
			}
		}


		/// <summary>
		/// Stamp appearances are not resized with the annotation.
		/// </summary>
		internal override void UpdateAppearanceSize(double width, double height)
		{
			//do nothing
		}
	}
}
