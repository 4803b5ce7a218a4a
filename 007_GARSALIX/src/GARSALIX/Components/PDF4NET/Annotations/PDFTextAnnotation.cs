using System;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Wrapper class for text annotations.
	/// </summary>
	public class PDFTextAnnotation : PDFBaseMarkupAnnotation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFTextAnnotation"/> class.
		/// </summary>
		public PDFTextAnnotation()
		{
			this.RawAnnotation.SetName("/Subtype", "/Text");
			this.RawAnnotation.SetName("/Name", "/Note");
			this.annotationType = PDFAnnotationType.Text;

			// Notes print and keep a fixed size and orientation on zoom or rotation.
			this.Flags = PDFAnnotationFlags.Print | PDFAnnotationFlags.NoZoom | PDFAnnotationFlags.NoRotate;

			this.RebuildStandardAppearance();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFTextAnnotation"/> class.
		/// </summary>
		/// <param name="author">The annotation author.</param>
		/// <param name="contents">The annotation contents.</param>
		public PDFTextAnnotation(string author, string contents)
			: this()
		{
			this.Author = author;
			this.Contents = contents;
		}

		internal PDFTextAnnotation(GARSALIX.Components.PDF4NET.Cos.PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
			this.annotationType = PDFAnnotationType.Text;
		}

		/// <summary>
		/// Gets or sets the state of the annotation.
		/// </summary>
		public PDFTextAnnotationState State
		{
			get
			{
				PDFTextAnnotationState state = PDFTextAnnotationState.NoState;

				// The state model sets the default: Review gives None and Marked gives Unmarked;
				// an explicit /State then overrides it.
				string model = this.RawAnnotation.GetText("/StateModel", "");
				if (model == "/Review")
					state = PDFTextAnnotationState.None;
				else
					if (model == "/Marked")
						state = PDFTextAnnotationState.Unmarked;

				string stateName = this.RawAnnotation.GetText("/State", "");
				if (stateName.Length > 0)
				{
					try
					{
						state = (PDFTextAnnotationState)Enum.Parse(typeof(PDFTextAnnotationState), stateName, true);
					}
					catch
					{
					}
				}
				return state;
			}

			set
			{
				if (value != this.State)
				{
					if (value == PDFTextAnnotationState.NoState)
					{
						this.RawAnnotation.RemoveItem("/State");
						this.RawAnnotation.RemoveItem("/StateModel");
					}
					else
					{
						// Marked and Unmarked belong to the Marked model, every other state to
						// Review.
						this.RawAnnotation.SetText("/State", value.ToString());

						if (value == PDFTextAnnotationState.Marked || value == PDFTextAnnotationState.Unmarked)
							this.RawAnnotation.SetText("/StateModel", "Marked");
						else
							this.RawAnnotation.SetText("/StateModel", "Review");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the annotation's icon.
		/// </summary>
		public PDFTextAnnotationIcon Icon
		{
			get
			{
				PDFTextAnnotationIcon icon = PDFTextAnnotationIcon.Custom;

				string iconName = this.RawAnnotation.GetText("/Name", "");
				if (iconName.Length > 0)
				{
					iconName = iconName.Substring(1);

					try
					{
						icon = (PDFTextAnnotationIcon)Enum.Parse(typeof(PDFTextAnnotationIcon), iconName, true);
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

					if (value != PDFTextAnnotationIcon.Custom)	//standard icons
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
					if (Enum.IsDefined(typeof(PDFTextAnnotationIcon), value) && value != "Custom")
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
				return base.Appearance;
			}
			set
			{
				if (base.Appearance != value)
				{
					base.Appearance = value;

					// Clearing the appearance resets the icon name to Draft.
					if (base.Appearance == null)
						this.RawAnnotation.SetName("/Name", "/Draft");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the annotation pop-up window should be open or closed when the page is displayed.
		/// </summary>
		public bool Open
		{
			get { return this.RawAnnotation.GetBoolean("/Open", false); }
			set { this.RawAnnotation.SetBoolean("/Open", value); }
		}

		internal override void UpdateAppearanceSize(double width, double height)
		{
			// Only custom appearances are resized to the rectangle; standard ones are left
			// unchanged here.
			if (!this.isStandardAppearance)
			{
				if (this.Appearance != null)
				{
					this.Appearance.Width = this.PDFRectangle.Width;
					this.Appearance.Height = this.PDFRectangle.Height;
				}
			}

		}
	}
}
