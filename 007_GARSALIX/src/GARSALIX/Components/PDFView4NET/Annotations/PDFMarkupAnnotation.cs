/*
 * Adds the properties shared by markup annotations on top of PDFAnnotation, stored directly in the
 * annotation dictionary: opacity (/CA), author (/T), subject (/Subj) and the reply link (/IRT,
 * /RT). Setting InReplyTo hides the reply, copies the parent's rectangle, and adds the reply to
 * the parent's Replies and to the parent's page. Changes among this annotation's own replies are
 * passed up to the annotation it answers. ShowPopup creates a linked popup annotation on first use
 * and afterwards only toggles its /Open flag.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using System;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
	[Serializable]
	public class PDFMarkupAnnotation : PDFAnnotation, ISerializable
	{
		private PDFAnnotation inReplyTo;

		protected PDFMarkupAnnotation()
		{
			// A newly created annotation is stamped with the current time, the current OS user
			// name as author and its runtime class name as subject. Loaded annotations keep their
			// stored values.
			GetDictionary()["/CreationDate"] = new PdfString(StreamFilters.DateFormatter.FormatDate(DateTime.Now));
			Author = Environment.UserName;
			Subject = GetType().Name;
		}

		internal PDFMarkupAnnotation(PdfStreamObject annotationObject) : base(annotationObject)
		{
		}

		protected PDFMarkupAnnotation(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public virtual double Opacity
		{
			get
			{
				double num = GetDictionary().GetSingle("/CA", 1.0);
				if (num > 1.0)
				{
					num = 1.0;
				}
				if (num < 0.0)
				{
					num = 0.0;
				}
				// /CA is a 0..1 fraction exposed as a percentage and clamped first. For example,
				// 0.5 reads as 50 and 1.4 reads as 100.
				return num * 100.0;
			}
			set
			{
				// The comparison runs before clamping, so setting 150 when the value is already
				// 100 writes nothing. In other cases, 150 stores /CA 1.0.
				if (Opacity != value)
				{
					if (value > 100.0)
					{
						value = 100.0;
					}
					if (value < 0.0)
					{
						value = 0.0;
					}
					GetDictionary().SetDouble("/CA", value / 100.0);
					NotifyPropertyChanged("Opacity", true);
				}
			}
		}

		public string Author
		{
			get
			{
				return GetDictionary().GetObjectText("/T", "");
			}
			set
			{
				if (value != Author)
				{
					GetDictionary().SetString("/T", value);
					NotifyPropertyChanged("Author");
				}
			}
		}

		public string Subject
		{
			get
			{
				return GetDictionary().GetObjectText("/Subj", "");
			}
			set
			{
				if (value != Subject)
				{
					GetDictionary().SetString("/Subj", value);
					NotifyPropertyChanged("Subject");
				}
			}
		}

		public PDFAnnotation InReplyTo
		{
			get
			{
				return inReplyTo;
			}
			set
			{
				if ((object)value != InReplyTo)
				{
					inReplyTo = value;
					// Clearing only removes the dictionary keys. Taking the reply out of the old
					// parent's Replies is done by the reply collection.
					if (inReplyTo == null)
					{
						GetDictionary().Remove("/IRT");
						GetDictionary().Remove("/RT");
					}
					else
					{
						GetDictionary().SetStreamObject("/IRT", value.GetPdfObject());
						GetDictionary().SetName("/RT", "/R");
						Flags |= PDFAnnotationFlags.Hidden;
						PDFRectangle = inReplyTo.PDFRectangle;
						// Because inReplyTo is already assigned, the reply collection's insert
						// sees the link in place and does not set InReplyTo again.
						value.Replies.Add(this);
						if (value.Page != null && value.Page.Annotations.IndexOf(this) == -1)
						{
							value.Page.Annotations.Add(this);
						}
					}
				}
			}
		}

		protected override void OnRepliesCollectionChanged(object sender, PDFCollectionChangedEventArgs<PDFMarkupAnnotation> e)
		{
			if (inReplyTo != null)
			{
				// Forwards the event to the parent's reply collection, so its subscribers also see
				// changes to replies of replies.
				inReplyTo.Replies.RaiseCollectionChanged(e);
			}
		}

		public void ShowPopup(bool showPopup)
		{
			PdfStreamObject popupAnn = GetDictionary()["/Popup"] as PdfStreamObject;
			if (popupAnn == null && !showPopup)
			{
				return;
			}
			bool popupShown = false;
			if (popupAnn != null)
			{
				popupShown = popupAnn.GetDictionary().GetBool("/Open", false);
			}
			// Returns early when the popup is already in the requested state, or when hiding is
			// requested and no popup exists.
			if ((!popupShown && !showPopup) || (popupShown && showPopup))
			{
				return;
			}
			if (showPopup && popupAnn == null)
			{
				double[] pageBox = Page.GetCropBoxValues();
				// The default popup is 180 wide and 120 tall. It starts at pageBox[2], with its
				// top level with the annotation's top. For example, pageBox[2] = 612 and URY = 700
				// give [612, 580, 792, 700]. The rotated cases below replace this rectangle.
				double[] popupRect2 = new double[4]
				{
					pageBox[2],
					PDFRectangle.URY - 120.0,
					pageBox[2] + 180.0,
					PDFRectangle.URY
				};
				switch (Page.Rotation)
				{
				case PDFPageRotation.Rotate90Degrees:
					popupRect2 = new double[4]
					{
						PDFRectangle.URX,
						pageBox[3] - 120.0,
						PDFRectangle.URX + 180.0,
						pageBox[3]
					};
					break;
				case PDFPageRotation.Rotate180Degrees:
					popupRect2 = new double[4]
					{
						0.0,
						pageBox[1] + PDFRectangle.LLY - 120.0,
						180.0,
						pageBox[1] + PDFRectangle.LLY
					};
					break;
				case PDFPageRotation.Rotate270Degrees:
					popupRect2 = new double[4]
					{
						PDFRectangle.LLX,
						-120.0,
						PDFRectangle.LLX + 180.0,
						0.0
					};
					break;
				}
				// The new popup points back to this annotation through /Parent and is added to the
				// page's annotations, so Page must not be null when a popup is first shown.
				popupAnn = new PdfStreamObject();
				GetDictionary()["/Popup"] = popupAnn;
				popupAnn.GetDictionary()["/Parent"] = GetPdfObject();
				popupAnn.GetDictionary().SetName("/Subtype", "/Popup");
				popupAnn.GetDictionary().SetNumberArray("/Rect", popupRect2);
				PDFPopupAnnotation popupAnnotation = (PDFPopupAnnotation)PDFAnnotation.CreateFromObject(popupAnn);
				popupAnnotation.Parent = this;
				Page.Annotations.Add(popupAnnotation);
			}
			popupAnn.GetDictionary().SetBool("/Open", showPopup);
			NotifyPropertyChanged("Popup");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
