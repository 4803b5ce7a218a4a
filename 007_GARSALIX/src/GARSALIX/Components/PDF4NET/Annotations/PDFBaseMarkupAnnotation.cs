using System;
using Annotations;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// The base class for all PDF markup annotations.
	/// </summary>
	public class PDFBaseMarkupAnnotation : PDFAnnotation
	{
		PDFAnnotation m_inReplyTo;

		/// <summary>
		/// Initializes a new instance of the PDFBaseMarkupAnnotation class.
		/// </summary>
		protected PDFBaseMarkupAnnotation()
		{
			// The creation date is stamped once, at construction; nothing shown updates it
			// afterwards.
			RawAnnotation.SetText("/CreationDate", global::StreamFilters.DateFormatter.FormatDate(DateTime.Now));
			// Defaults the author to the current OS user name, so a new annotation is never
			// authorless.
			Author = System.Environment.UserName;
			Subject = this.GetType().Name;
		}

		/// <summary>
		/// Initializes a new instance of the PDFBaseMarkupAnnotation class, which is derived from specified raw dictionary.
		/// </summary>
		/// <param name="rawAnnotation">the dictionary describing the raw annotation.</param>
		internal PDFBaseMarkupAnnotation(PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
		}

		/// <summary>
		/// Gets or sets the annotation opacity.
		/// </summary>
		public virtual double Opacity
		{
			get
			{
				// The stored value is a 0..1 fraction and is clamped on read, so an out-of-range
				// /CA from a loaded file still yields 0..100; e.g. 1.7 reads as 100.
				double opacity = RawAnnotation.GetDouble("/CA", 1.0);
				if (opacity > 1)
					opacity = 1;
				if (opacity < 0)
					opacity = 0;
				return opacity * 100;
			}
			set
			{
				// The comparison is against the clamped getter, so setting 150 when /CA is already
				// 1 writes nothing and skips the rebuild.
				if (Opacity != value)
				{
					if (value > 100)
						value = 100;
					if (value < 0)
						value = 0;
					// Percent is converted back to a fraction; e.g. 40 is stored as 0.4.
					RawAnnotation.SetNumber("/CA", (double)(value / 100d));
					RebuildStandardAppearance();
				}
			}
		}

		/// <summary>
		/// Gets or sets the annotation author.
		/// </summary>
		public string Author
		{
			get { return RawAnnotation.GetText("/T", string.Empty); }
			set
			{
				if (value != Author)
					RawAnnotation.SetText("/T", value);
			}
		}

		/// <summary>
		/// Gets or sets the annotation subject.
		/// </summary>
		public string Subject
		{
			get { return RawAnnotation.GetText("/Subj", string.Empty); }
			set
			{
				if (value != Subject)
					RawAnnotation.SetText("/Subj", value);
			}
		}

		/// <summary>
		/// Gets or sets the annotation being replyed.
		/// </summary>
		/// <remarks>Setting this property with a non-null value hides this annotation.</remarks>
		public PDFAnnotation InReplyTo
		{
			get
			{
				return m_inReplyTo;
			}
			set
			{
				if (value != InReplyTo)
				{
					m_inReplyTo = value;
					// Clearing the reply drops both /IRT and /RT so no stale reply type is left
					// behind.
					if (m_inReplyTo == null)
					{
						RawAnnotation.RemoveItem("/IRT");
						RawAnnotation.RemoveItem("/RT");
						return;
					}

					RawAnnotation.SetCosObject("/IRT", value.AnnotationObject);
					// A reply is hidden on its own; it is shown through the annotation it answers.
					Flags |= PDFAnnotationFlags.Hidden;
					// An existing reply type is kept; /R is written only when none is present.
					if (RawAnnotation["/RT"] == null)
						RawAnnotation.SetName("/RT", "/R");
					// A reply with no rectangle borrows the parent's rectangle so it still has a
					// position.
					if (RawAnnotation["/Rect"] == null)
						RawAnnotation["/Rect"] = m_inReplyTo.RawAnnotation["/Rect"];
				}
			}
		}
	}
}
