using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;

using GARSALIX.Components.PDFView4NET.Actions;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using GARSALIX.Components.PDFView4NET.Graphics;
using PdfContent;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
	/// <summary>
	/// 
	/// The PDFAnnotation class represents a PDF annotation.<br> 
	/// <br> 
	/// </summary>
	[Serializable]
	public class PDFAnnotation : ISerializable, ICloneable, IDisposable, INotifyPropertyChanged, IRawPDFData
	{
		#region private members

		protected bool isResizable;
		protected PDFAnnotationType annotationType;
		protected bool hasAppearanceChanged;
        protected bool isStandardAppearance;
		private PdfStreamObject pdfObject;
		private PDFAction mouseEnter;
		private PDFAction mouseLeave;
		private PDFAction mouseDown;
		private PDFAction mouseUp;
		private PDFAction pageOpen;
		private PDFAction pageClose;
		private PDFAction pageShow;
		private PDFAction pageHide;

		protected PDFAnnotationAppearance appearance;
		protected PDFPage page;
        protected bool enableAppearanceChangedNotification;

		private PDFAnnotationReplyCollection replies;
		private PropertyChangedEventHandler propertyChangedHandler;

		#endregion

		#region class constructor

		/// <summary>
		/// Constructor method
		/// </summary>
		protected PDFAnnotation() 
		{
			isResizable = true;
            hasAppearanceChanged = false;
            enableAppearanceChangedNotification = true;

			pdfObject = new PdfStreamObject();

			GetDictionary().SetName("/Type", "/Annot");
			// Sets the Print flag (bit 3) of the PDF annotation flags.
			GetDictionary().SetInt("/F", (int)PDFAnnotationFlags.Print);
			GetDictionary().SetDate("/M", DateTime.Now);
			// Each new annotation gets a GUID in /NM, which the ID property returns.
			GetDictionary().SetString("/NM", Guid.NewGuid().ToString("D"));
			// Starts with an all-zero /Rect so PDFRectangle and HitTest always find four numbers.
			GetDictionary().SetNumberArray("/Rect", new double[4]);

			annotationType = PDFAnnotationType.Unknown;
			CreationDate = DateTime.Now;

            replies = new PDFAnnotationReplyCollection(this);
            replies.CollectionChanged += OnRepliesCollectionChanged; 
		}

		internal PDFAnnotation(PdfStreamObject m_auxAnnot)
		{
			isResizable = true;
			pdfObject = m_auxAnnot;
			annotationType = PDFAnnotationType.Unknown;
            enableAppearanceChangedNotification = true;

            // Loaded annotations without /NM are given one, so ID is never empty for them.
            string uid = m_auxAnnot.GetDictionary().GetObjectText("/NM", "");
            if (uid == "")
                GetDictionary().SetString("/NM", Guid.NewGuid().ToString("D"));

			// LoadActions reads /A again below and overwrites this value.
			PdfDictionary actionDict = GetDictionary().GetSubDictionary("/A", null);
			if (actionDict != null)
				mouseUp = PDFAction.CreateFromDictionary(actionDict);


			// This constructor does not subscribe OnRepliesCollectionChanged. Removing it in
			// DisposeResources is still harmless.
			replies = new PDFAnnotationReplyCollection(this);

            LoadActions();
		}

		/// <summary>
		/// Constructor method
		/// </summary>
		/// <param name="info">A SerializationInfo object containing the information required to serialize the new instance.</param>
		/// <param name="context">A StreamingContext structure containing the source and destination of the serialized stream associated with the new instance.</param>
		protected PDFAnnotation(SerializationInfo info, StreamingContext context) : this()
		{
			if(info == null)
				throw new ArgumentNullException("info");
            enableAppearanceChangedNotification = true;

			// The chained this() call has already set /Type, /F, /M, /NM and /Rect. Any of these
			// keys that was serialized is overwritten here with the stored value, so a round trip
			// keeps the original /NM.
			string keys = info.GetString("Keys");
			// RemoveEmptyEntries drops the empty entry left by the trailing ";" and also copes
			// with an empty "Keys" string.
			string[] arr = keys.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < arr.Length; i++)
				GetDictionary()[arr[i]] = (PdfObject)info.GetValue(arr[i], typeof(PdfObject));
		}

		#endregion

		#region internal properties

		/// <summary>
		/// Gets a boolean value indicating whether this annotation is resizable.
		/// </summary>
		internal bool IsResizable() { return isResizable; }

		/// <summary>
		/// Gets a boolean value indicating whether this annotation is visible and is not a reply.
		/// </summary>
		internal virtual bool IsInteractive()
		{
			// A reply (one with /IRT) is not interactive even when visible.
			bool hasInReplyTo = GetDictionary()["/IRT"] != null;
			if((Flags & PDFAnnotationFlags.Hidden) != PDFAnnotationFlags.Hidden)
				return (Flags & PDFAnnotationFlags.NoView) != PDFAnnotationFlags.NoView && !hasInReplyTo;

			return false;
		}

		internal string GetSubtype()
		{
			return GetDictionary().GetObjectText("/Subtype", "");
		}

		#endregion

		#region public properties

		/// <summary>
		/// Gets a string corresponding to an ID unique to this annotation.
		/// </summary>
		public string ID
		{
			get { return GetDictionary().GetObjectText("/NM", ""); }
		}

        /// <summary>
        /// User defined tag
        /// </summary>
        public string Tag
        {
            get
            {
                // Returns null when /Tag is missing, unlike ID, which returns an empty string.
                string tag = GetDictionary().GetObjectText("/Tag", null);

                return tag;
            }
            set
            {
                // Setting null removes /Tag instead of storing an empty string.
                if (value != null)
                    GetDictionary().SetString("/Tag", value);
                else
                    GetDictionary().Remove("/Tag");
            }
        }

        /// <summary>
		/// Gets the type of this PDF annotation object.
		/// </summary>
		public PDFAnnotationType Type
		{
			get { return annotationType; }
		}

		/// <summary>
		/// Gets a boolean value indicating whether this PDF annotation object needs its appearance to be updated.
		/// </summary>
		internal bool HasAppearanceChanged()	{ return hasAppearanceChanged; }

        /// <summary>
        /// Sets a boolean value indicating whether this PDF annotation object needs its appearance to be updated.
        /// </summary>
        internal void SetAppearanceChanged(bool value) { hasAppearanceChanged = value; }

		internal PdfDictionary GetDictionary()	{ return pdfObject.GetDictionary(); }

		internal PdfStreamObject GetPdfObject()		{ return pdfObject; }
		internal void SetPdfObject(PdfStreamObject value)
		{
            pdfObject = value;
        }

		/// <summary>
		/// Gets or sets the action to be performed when the cursor enters the annotation's active area.
		/// </summary>
		public PDFAction MouseEnter
		{
			get { return mouseEnter; }
			set
			{
				mouseEnter = value;
				SetAction("/E", mouseEnter);
			}
		}

		/// <summary>
		/// Gets or sets the action to be performed when the cursor exits the annotation's active area.
		/// </summary>
		public PDFAction MouseLeave
		{
			get { return mouseLeave; }
			set
			{
				mouseLeave = value;
				SetAction("/X", mouseLeave);
			}
		}

		/// <summary>
		/// Gets or sets the action to be performed when the mouse's button is pressed inside the annotation's active area.
		/// </summary>
		public PDFAction MouseDown
		{
			get { return mouseDown; }
			set
			{
				mouseDown = value;
				SetAction("/D", mouseDown);
			}
		}

		/// <summary>
		/// Gets or sets the action to be performed when the mouse's button is released inside the annotation's active area.
		/// </summary>
		public PDFAction MouseUp
		{
			get { return mouseUp; }
			set
			{
				mouseUp = value;
				SetAction("/U", mouseUp);
				// /A is also loaded into mouseUp, and LoadActions reads /A after /AA, so a
				// leftover /A would override this value on reload.
				GetDictionary().Remove("/A");
			}
		}

		/// <summary>
		/// Gets or sets the action to be performed when the page which contains this annotation is opened.
		/// </summary>
		public PDFAction PageOpen
		{
			get { return pageOpen; }
			set { 
				pageOpen = value;
				SetAction("/PO", pageOpen);
			}
		}

		/// <summary>
		/// Gets or sets the action to be performed when the page which contains this annotation is closed.
		/// </summary>
		public PDFAction PageClose
		{
			get { return pageClose; }
			set
			{
				pageClose = value;
				SetAction("/PC", pageClose);
			}
		}

		/// <summary>
		/// Gets or sets the action to be performed when the page which contains this annotation becomes visible.
		/// </summary>
		public PDFAction PageShow
		{
			get { return pageShow; }
			set
			{
				pageShow = value;
				SetAction("/PV", pageShow);
			}
		}

		/// <summary>
		/// Gets or sets the action to be performed when the page which contains this annotation is no longer visible.
		/// </summary>
		public PDFAction PageHide
		{
			get { return pageHide; }
			set
			{
				pageHide = value;
				SetAction("/PI", pageHide);
			}
		}

		/// <summary>
		/// Gets or sets the appearance this object should have in a PDF document.
		/// </summary>
		public virtual PDFAnnotationAppearance Appearance
		{
			get { return appearance; }
			set
			{
				// Reference comparison. Assigning the same instance again does nothing.
				if((object)appearance != (object)value)
				{
					appearance = value;
					if(appearance != null)
					{
						// The new appearance stream becomes /N under a new /AP, replacing any
						// other appearance states.
						PdfDictionary info = new PdfDictionary();
						info.SetStreamObject("/N", appearance.GetAnnotationDictionary());
						GetDictionary().SetDictionaryValue("/AP", info);
					}
					else
						GetDictionary().Remove("/AP");

                    // While notifications are disabled, the appearance is replaced without
                    // flagging it as changed or raising PropertyChanged.
                    if (enableAppearanceChangedNotification)
                    {
                        hasAppearanceChanged = true;
                        NotifyPropertyChanged("Appearance");
                    }
				}
			}	
		}

		/// <summary>
		/// Gets the PDFPage instance which contains this PDFAnnotation.
		/// </summary>
		public PDFPage Page
		{
            get { return page; }
			internal set
			{
				if(value == null)
				{
					if(page != null)
					{
                        // Detaching removes this object from the old page's /Annots and clears the
                        // page selection if it pointed here.
                        PdfArray annots = page.GetPageDictionary()["/Annots"] as PdfArray;
						if(annots != null)
							annots.Remove(pdfObject);

						if(page.SelectedAnnotation == this)
							page.SelectedAnnotation = null;
					}

                    // Detaching drops any stored window rectangle, since it refers to the old
                    // page's display.
                    GetDictionary()["/GARSALIX:DisplayRect"] = null;
				}

				page = value;
				if(page != null)
				{
                    PdfArray annots = page.GetPageDictionary()["/Annots"] as PdfArray;
                    if (annots == null)
                    {
                        annots = new PdfArray();
                        page.GetPageDictionary()["/Annots"] = annots;
                    }

                    // The annotation is added to /Annots only once, even if Page is set again. Its
                    // popup is added alongside it and given the same /P.
                    if (annots.IndexOf(pdfObject) == -1)
                    {
                        annots.Add(pdfObject);
                        GetDictionary().SetStreamObject("/P", page.GetPageObject());

                        PdfStreamObject dictPopup = pdfObject.GetDictionary()["/Popup"] as PdfStreamObject;
                        if (dictPopup != null)
                        {
                            if (annots.IndexOf(dictPopup) == -1)
                            {
                                annots.Add(dictPopup);
                                dictPopup.GetDictionary().SetStreamObject("/P", page.GetPageObject());
                            }
                        }
                    }

                    // A display rectangle stored while the annotation had no page (see the
                    // DisplayRectangle setter and PrepareForCopyPaste) is converted now that page
                    // coordinates are available. It is then removed so it is applied only once.
                    PdfArray displayRect = GetDictionary()["/GARSALIX:DisplayRect"] as PdfArray;
                    DisplayRectangle displayRectangle = null;
                    if (displayRect != null)
                    {
                        double[] rect = displayRect.ToDoubleArray();
                        displayRectangle = new DisplayRectangle(rect[0], rect[1], rect[2], rect[3]);
                        GetDictionary().Remove("/GARSALIX:DisplayRect");
                    }

                    if (displayRectangle != null)
                        this.PDFRectangle = page.ToPageRectangle(displayRectangle);
				}
			}
		}

		/// <summary>
		/// Sets the page field only. Unlike the Page setter, it does not touch /Annots, /P or the
		/// display rectangle.
		/// </summary>
		internal void SetPage(PDFPage value) { page = value; }

		/// <summary>
		/// Gets a PDFAnnotationReplyCollection object corresponding to a collection with all the annotation's replies.
		/// </summary>
		public PDFAnnotationReplyCollection Replies
		{
			get { return replies;  }
		}

		/// <summary>
		/// Gets or sets the rotation of this annotation.
		/// </summary>
		public virtual PDFRotationMode Rotation
		{
			get
			{
                int fPos = GetDictionary().GetInt("/Rotate", 0);
                // -90 is stored by some producers for the same rotation as 270, so it is mapped to
                // Rotate270Degrees. Other values are cast directly to PDFRotationMode.
                if (fPos == -90)
                    return PDFRotationMode.Rotate270Degrees;

                return (PDFRotationMode)fPos;
			}
			set
			{
				if(value != Rotation)
				{
                    GetDictionary().SetInt("/Rotate", (int)value);
					NotifyPropertyChanged("Rotation", true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the text shown when the annotation is open.
		/// </summary>
		public virtual string Contents
		{
			get
			{
                return GetDictionary().GetObjectText("/Contents", ""); 
			}
			set
			{
				if(value != Contents)
				{
                    GetDictionary().SetString("/Contents", value);
					NotifyPropertyChanged("Contents");
				}
			}
		}

		/// <summary>
		/// Gets or sets the date and time when the annotation was created.
		/// </summary>
		public DateTime CreationDate
		{
			get 
			{
                string strDate = GetDictionary().GetObjectText("/CreationDate", "");
                return StreamFilters.DateFormatter.ParseDate(strDate);
			}
			set
			{
				// Comparison is made with the value parsed back from the PDF date string.
				if(value != CreationDate)
				{
                    GetDictionary().SetDate("/CreationDate", value);
					NotifyPropertyChanged("CreationDate");
				}
			}
		}
        /// <summary>
        /// Gets or sets the date and time when the annotation was modified.
        /// </summary>
        public DateTime ModifiedDate
        {
            get
            {
                string strDate = GetDictionary().GetObjectText("/M", "");
                return StreamFilters.DateFormatter.ParseDate(strDate);
            }
            set
            {
                if (value != ModifiedDate)
                {
                    GetDictionary().SetDate("/M", value);
                    NotifyPropertyChanged("ModifiedDate");
                }
            }
        }
		/// <summary>
		/// Gets or sets the annotation's flags.
		/// </summary>
		public PDFAnnotationFlags Flags
		{
			get 
			{
                // A missing /F reads as no flags.
                return (PDFAnnotationFlags)GetDictionary().GetInt("/F", 0); 
			}
			set
			{
				if(value != Flags)
				{
                    GetDictionary().SetInt("/F", (int)value);
					NotifyPropertyChanged("Flags");
				}
			}
		}

		/// <summary>
		/// Gets or sets the annotation's color.
		/// </summary>
		public PDFRgbColor Color
		{
			get 
			{
				PdfArray arrColor = GetDictionary()["/C"] as PdfArray;
				return PDFDeviceColor.FromPdfColor(arrColor) as PDFRgbColor; 
			}
			set
			{
				// Reference comparison: setting an equal but distinct colour object still rewrites
				// /C and rebuilds the appearance.
				if((object)Color != (object)value)
				{
					if(value != null)
						GetDictionary().SetNumberArray("/C", new double[] {value.R / 255f, value.G / 255f, value.B / 255f});
					else
						GetDictionary().Remove("/C");

					// Colour changes rebuild the appearance through CreateAppearance.
					NotifyPropertyChanged("Color", true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the annotation's dimensions.
		/// </summary>
		public virtual PDFRectangle PDFRectangle
		{
			get
			{
				// A missing /Rect is read as an all-zero rectangle. It is not written back.
				PdfArray arr = GetDictionary()["/Rect"] as PdfArray;
				if(arr == null)
				{
					double[] initArr = new double[4];
						arr = new PdfArray(initArr);
				}

				return new PDFRectangle(arr);
			}
			set
			{
				if(value == null)
					throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");

				// The rectangle is normalized first, so /Rect always holds lower-left before
				// upper-right even if the caller gave corners in reverse.
				value.Normalize();
                GetDictionary()["/Rect"] = value.GetBoundsArray();
                // Any stored window rectangle is discarded so DisplayRectangle is computed from
                // the new /Rect.
                GetDictionary()["/GARSALIX:DisplayRect"] = null;
				NotifyPropertyChanged("PDFRectangle");
			}
		}

		/// <summary>
		/// Gets or sets the window-based dimensions of the annotation.
		/// </summary>
		public DisplayRectangle DisplayRectangle
		{
			get 
			{
				DisplayRectangle value = null;
                PdfArray displayRect = GetDictionary()["/GARSALIX:DisplayRect"] as PdfArray;
                if (displayRect != null)
                {
                    double[] rect = displayRect.ToDoubleArray();
                    value = new DisplayRectangle(rect[0], rect[1], rect[2], rect[3]);
                }
                else if (page != null)
                    value = page.ToDisplayRectangle(this.PDFRectangle);

                return value;
			}
			set
			{
				// With no page the rectangle is only stored. The Page setter converts it later.
				if(value != null)
				{
                    GetDictionary()["/GARSALIX:DisplayRect"] = new PdfArray(new double[] { value.Left, value.Top, value.Width, value.Height });

					if(page == null)
                        return;

					PDFRectangle rect = page.ToPageRectangle(value);
					this.PDFRectangle = rect;
				}
				else
                    GetDictionary()["/GARSALIX:DisplayRect"] = null;
			}
		}

		internal System.Drawing.RectangleF GetRectangleF()
		{
			PdfArray arrRect = GetDictionary()["/Rect"] as PdfArray;
			// If /Rect is missing, an empty rectangle at the origin is returned.
			double[] newRectangle = (arrRect != null ?arrRect.ToDoubleArray() : new double[4]);
            // Converts corner form to origin and size. For example, /Rect [10 20 110 70] gives
            // X=10, Y=20, Width=100, Height=50.
            return new System.Drawing.RectangleF((float)newRectangle[0], (float)newRectangle[1], (float)(newRectangle[2] - newRectangle[0]), (float)(newRectangle[3] - newRectangle[1]));
		}

		internal PDFRectangle GetRotatedRectangle()
		{
			// The result is at the origin with the width and height swapped for 90 and 270
			// degrees. For example, a 100x50 annotation rotated 90 degrees gives a 0,0,50,100
			// rectangle.
			PDFRectangle rect = new PDFRectangle(0, 0, this.PDFRectangle.Width, this.PDFRectangle.Height);

			PDFRotationMode rot = Rotation;

			if(rot == PDFRotationMode.Rotate90Degrees || rot == PDFRotationMode.Rotate270Degrees)
			{
				rect.Width = this.PDFRectangle.Height;
				rect.Height = this.PDFRectangle.Width;
			}

			return rect;
		}

		internal virtual PDFRectangle GetBoundingRectangle()
		{
			PDFRectangle rect = this.PDFRectangle;

			return rect;
		}

		internal PdfStreamObject GetAppearanceStream()
		{
			PdfStreamObject stmApperance = null;
			PdfDictionary dictAp = GetDictionary().GetSubDictionary("/AP", null);
			if (dictAp != null)
			{
				PdfDictionary dictN = null;

                stmApperance = dictAp["/N"] as PdfStreamObject;
				if (stmApperance == null)
                    dictN = dictAp["/N"] as PdfDictionary;
				else
					dictN = stmApperance.GetDictionary();

				if(dictN != null)
				{
					// An /N entry without /BBox is a dictionary of appearance states rather than a
					// form. The stream is then picked by the /AS state name, which defaults to
					// "/Off".
					if (dictN["/BBox"] == null)
					{
						string appState = GetDictionary().GetObjectText("/AS", "/Off");
						// The state name is converted by DecodeName before lookup, so "/On" finds
						// the "On" entry. A missing state returns null.
						appState = StreamFilters.StreamDecoder.DecodeName(appState);
                        stmApperance = dictN[appState] as PdfStreamObject;
					}
				}
			}

			return stmApperance;		
		}

        internal virtual void LoadActions()
        {
            PdfDictionary dictAa = GetDictionary().GetSubDictionary("/AA", null);
            if (dictAa != null)
            {
                LoadAction(dictAa, "/E", ref mouseEnter);
                LoadAction(dictAa, "/X", ref mouseLeave);
                LoadAction(dictAa, "/D", ref mouseDown);
                LoadAction(dictAa, "/U", ref mouseUp);
                LoadAction(dictAa, "/PO", ref pageOpen);
                LoadAction(dictAa, "/PC", ref pageClose);
                LoadAction(dictAa, "/PV", ref pageShow);
                LoadAction(dictAa, "/PI", ref pageHide);
            }

            // /A is read after /AA, so when both are present /A wins for mouseUp.
            PdfDictionary dictActions = GetDictionary().GetSubDictionary("/A", null);
            if (dictActions != null)
                mouseUp = PDFAction.CreateFromDictionary(dictActions);
        }

		internal void LoadAction(PdfDictionary dictionary, string key, ref PDFAction action)
		{
			PdfDictionary actionDict = dictionary.GetSubDictionary(key, null);
			if(actionDict != null)
				action = PDFAction.CreateFromDictionary(actionDict);		
		}

		/// <summary>
		/// A null action removes the key. /AA is deleted once it is empty, so no empty dictionary
		/// is left behind.
		/// </summary>
		internal void SetAction(string key, PDFAction action)
		{
			if(action != null)
			{
				PdfDictionary dictAa = GetDictionary().GetSubDictionary("/AA", null);
				if(dictAa == null)
				{
					dictAa = new PdfDictionary();
					GetDictionary().SetDictionaryValue("/AA", dictAa);
				}
				dictAa.SetDictionaryValue(key, action.ActionDictionary);
            }
			else
			{
				PdfDictionary dictAa = GetDictionary().GetSubDictionary("/AA", null);

				if(dictAa != null)
				{
					dictAa.Remove(key);

					if(dictAa.GetCount() == 0)
						GetDictionary().Remove("/AA");
				}
			}
		}

		internal PdfArray GetRotationMatrix()
		{
			double[] identityMat = new double[] {1, 0, 0, 1, 0, 0};

			PdfArray matrix = new PdfArray(identityMat);

			// Rotate0Degrees and any other value keep the identity matrix.
			switch(Rotation)
			{
				case PDFRotationMode.Rotate90Degrees:
					// Rotates 90 degrees and shifts by the width so that rotated content stays in
					// positive coordinates. Each case below applies the same kind of shift for its
					// angle.
					double[] rot90 = new double[] {0, 1, -1, 0, this.PDFRectangle.Width, 0};
					matrix = new PdfArray(rot90);
					break;
				case PDFRotationMode.Rotate180Degrees:
					double[] rot180 = new double[] {-1, 0, 0, -1, this.PDFRectangle.Width, this.PDFRectangle.Height};
					matrix = new PdfArray(rot180);
					break;
				case PDFRotationMode.Rotate270Degrees:
					double[] rot270 = new double[] {0, -1, 1, 0, 0, this.PDFRectangle.Height};
					matrix = new PdfArray(rot270);
					break;
			}

			return matrix;
		}

        internal virtual void CreateAppearance()
        {

        }

		internal virtual void LoadAppearance()
		{
			PdfDictionary dictAp = GetDictionary().GetSubDictionary("/AP", null);
			if(dictAp != null)
			{
				// Only a /N appearance that is a stream is loaded. State dictionaries leave the
				// appearance unchanged.
				PdfStreamObject stmN = dictAp.GetStreamObject("/N", null);

				if(stmN != null)
					appearance = new PDFAnnotationAppearance(stmN);
			}
		}

		internal string FormatText(string text)
		{
			string result = "";

			int start;
			while(true)
			{
				// Replaces each {Property} or {Property:format} with the value of that public
				// property. For example, "By {Contents} on {ModifiedDate:yyyy}" yields "By " +
				// Contents + " on " + the year. A "{" without a closing "}" is copied through
				// literally.
				start = text.IndexOf("{");

				if(start != -1)
				{
					result += text.Substring(0, start);
					int end = text.IndexOf("}", start);

					if(end != -1)
					{
						string propertyName = text.Substring(start + 1, end - start - 1);

						string str = GetFormattedProperty(propertyName);
						
						result += str;

						// Stops when "}" is the last character, because no text remains to scan.
						if(end != text.Length - 1)
						{
							text = text.Substring(end + 1);
							continue;
						}
					}
					else
					{
						result += text.Substring(start);
						break;
					}
				}
				else
					result += text;

				break;
			}

			return result;
		}

		internal void LoadAppearanceFonts()
		{
			PdfDictionary dictAp = GetDictionary().GetSubDictionary("/AP", null);
			if(dictAp != null)
			{
				string[] arrKeys = dictAp.GetKeys();
				for(int i = 0; i < arrKeys.Length; i++)
				{
					PdfDictionary dictState = dictAp.GetSubDictionary(arrKeys[i], null);
					// Only entries that are dictionaries are scanned. Direct stream values are
					// skipped.
					if(dictState != null)
						LoadStateFonts(dictState);
				}
			}
		}

		private void LoadStateFonts(PdfDictionary stateDictionary)
		{
			string subType = stateDictionary.GetObjectText("/Subtype", "");

			switch(subType)
			{
				// A /Form entry is a single appearance form. Any other entry is treated as a set
				// of states, each with its own resources.
				case "/Form":
					{
						PdfDictionary dictResources = stateDictionary.GetSubDictionary("/Resources", null);
						if(dictResources == null)
							return;

						TrueTypeFont.EmbedFontPrograms(dictResources);
					}
					break;
				default:
					{
						string[] arrKeys = stateDictionary.GetKeys();
						for(int i = 0; i <  arrKeys.Length; i++)
						{
                            PdfDictionary auxDict = stateDictionary.GetSubDictionary(arrKeys[i], null);
							if(auxDict != null)
							{
								PdfDictionary dictResources = auxDict.GetSubDictionary("/Resources", null);

								if(dictResources != null)
									TrueTypeFont.EmbedFontPrograms(dictResources);
							}
						}
					}
					break;
			}
		}

		internal static PDFAnnotation CreateFromObject(PdfStreamObject annotationObject)
		{
			PDFAnnotation value = null;

			switch (annotationObject.GetDictionary().GetObjectText("/Subtype", ""))
			{
				case "/Link":
					value = new PDFLinkAnnotation(annotationObject);
					break;
				case "/Line":
					// /IT of /LineDimension picks the measure class for line and polyline
					// subtypes.
					if (annotationObject.GetDictionary().GetObjectText("/IT", "") == "/LineDimension")
						value = new PDFMeasureAnnotation(annotationObject);
					else
						value = new PDFLineAnnotation(annotationObject);
					break;
				case "/Text":
					value = new PDFTextAnnotation(annotationObject);
					break;
				case "/FreeText":
					value = new PDFFreeTextAnnotation(annotationObject);
					break;
				case "/Highlight":
					value = new PDFHighlightAnnotation(annotationObject);
					break;
				case "/Underline":
					value = new PDFUnderlineAnnotation(annotationObject);
					break;
				case "/Popup":
					value = new PDFPopupAnnotation(annotationObject);
					break;
				case "/Polygon":
					value = new PDFPolygonAnnotation(annotationObject);
					break;
				case "/PolyLine":
					if (annotationObject.GetDictionary().GetObjectText("/IT", "") == "/LineDimension")
						value = new PDFPolyMeasureAnnotation(annotationObject);
					else
						value = new PDFPolyLineAnnotation(annotationObject);
					break;
				case "/Circle":
					value = new PDFEllipseAnnotation(annotationObject);
					break;
				case "/Square":
					value = new PDFRectangleAnnotation(annotationObject);
					break;
				case "/Stamp":
					value = new PDFStampAnnotation(annotationObject);
					break;
				case "/StrikeOut":
					value = new PDFStrikeOutAnnotation(annotationObject);
					break;
				case "/Squiggly":
					value = new PDFSquigglyAnnotation(annotationObject);
					break;
				case "/Ink":
					value = new PDFInkAnnotation(annotationObject);
					break;
				case "/FileAttachment":
					value = new PDFFileAttachmentAnnotation(annotationObject);
					break;
                case "/Barcode":
                    value = new PDFBarcodeAnnotation(annotationObject);
					break;
				// Unrecognized subtypes are kept as a plain PDFAnnotation so their data is
				// preserved.
				default:
					value = new PDFAnnotation(annotationObject);
					break;
			}

			return value;
		}

		internal virtual bool HitTest(double x, double y)
		{
			bool hasInReplyTo = GetDictionary()["/IRT"] != null;
			PDFRectangle pDFRectangle = this.GetBoundingRectangle();
			// Hidden, NoView and reply annotations (those with /IRT) never take hits, as in
			// IsInteractive.
			if((this.Flags & PDFAnnotationFlags.Hidden) != PDFAnnotationFlags.Hidden && (this.Flags & PDFAnnotationFlags.NoView) != PDFAnnotationFlags.NoView && !hasInReplyTo)
			{
				// Edges are inclusive, so a point exactly on the border counts as a hit.
				if(pDFRectangle.LLX <= x && x <= pDFRectangle.URX && pDFRectangle.LLY <= y)
				{
					return y <= pDFRectangle.URY;
				}
				else
					return false;
			}
			else
				return false;
		}

		/// <summary>
		/// Needs a /Rect of four numbers and a non-null Page. dx and dy are deltas in the display
		/// direction. Each case maps them onto the /Rect corner that appears on that side at the
		/// page's rotation, flipping signs where the axes are reversed.
		/// </summary>
		internal virtual void ResizeByHandle(ResizeHandle handle, double dx, double dy)
		{
			PdfArray arrRect = GetDictionary()["/Rect"] as PdfArray;
			PdfNumber lowerLeftX = arrRect[0] as PdfNumber;
			PdfNumber lowerLeftY = arrRect[1] as PdfNumber;
			PdfNumber upperRightX = arrRect[2] as PdfNumber;
			PdfNumber upperRightY = arrRect[3] as PdfNumber;
			PDFPageRotation rotation = Page.Rotation;
			switch(handle)
			{
				// Moves the whole rectangle without changing its size.
				case ResizeHandle.All:
					switch(rotation)
					{
						case PDFPageRotation.Rotate0Degrees:
							lowerLeftX.Value += dx;
							lowerLeftY.Value += dy;
							upperRightX.Value += dx;
							upperRightY.Value += dy;
							return;
						case PDFPageRotation.Rotate90Degrees:
							lowerLeftX.Value -= dy;
							lowerLeftY.Value += dx;
							upperRightX.Value -= dy;
							upperRightY.Value += dx;
							return;
						case PDFPageRotation.Rotate180Degrees:
							lowerLeftX.Value -= dx;
							lowerLeftY.Value -= dy;
							upperRightX.Value -= dx;
							upperRightY.Value -= dy;
							return;
						case PDFPageRotation.Rotate270Degrees:
							lowerLeftX.Value += dy;
							lowerLeftY.Value -= dx;
							upperRightX.Value += dy;
							upperRightY.Value -= dx;
							return;
						default:
							return;
					}
				case ResizeHandle.Left:
					switch(rotation)
					{
						case PDFPageRotation.Rotate0Degrees:
							lowerLeftX.Value += dx;
							return;
						case PDFPageRotation.Rotate90Degrees:
							lowerLeftY.Value += dx;
							return;
						case PDFPageRotation.Rotate180Degrees:
							upperRightX.Value -= dx;
							return;
						case PDFPageRotation.Rotate270Degrees:
							upperRightY.Value -= dx;
							return;
						default:
							return;
					}
				case ResizeHandle.TopLeft:
					switch(rotation)
					{
						case PDFPageRotation.Rotate0Degrees:
							lowerLeftX.Value += dx;
							upperRightY.Value += dy;
							return;
						case PDFPageRotation.Rotate90Degrees:
							lowerLeftY.Value += dx;
							lowerLeftX.Value -= dy;
							return;
						case PDFPageRotation.Rotate180Degrees:
							upperRightX.Value -= dx;
							lowerLeftY.Value -= dy;
							return;
						case PDFPageRotation.Rotate270Degrees:
							upperRightY.Value -= dx;
							upperRightX.Value += dy;
							return;
						default:
							return;
					}
				case ResizeHandle.Top:
					switch(rotation)
					{
						case PDFPageRotation.Rotate0Degrees:
							upperRightY.Value += dy;
							return;
						case PDFPageRotation.Rotate90Degrees:
							lowerLeftX.Value -= dy;
							return;
						case PDFPageRotation.Rotate180Degrees:
							lowerLeftY.Value -= dy;
							return;
						case PDFPageRotation.Rotate270Degrees:
							upperRightX.Value += dy;
							return;
						default:
							return;
					}
				case ResizeHandle.TopRight:
					switch(rotation)
					{
						case PDFPageRotation.Rotate0Degrees:
							upperRightY.Value += dy;
							upperRightX.Value += dx;
							return;
						case PDFPageRotation.Rotate90Degrees:
							lowerLeftX.Value -= dy;
							upperRightY.Value += dx;
							return;
						case PDFPageRotation.Rotate180Degrees:
							lowerLeftY.Value -= dy;
							lowerLeftX.Value -= dx;
							return;
						case PDFPageRotation.Rotate270Degrees:
							upperRightX.Value += dy;
							lowerLeftY.Value -= dx;
							return;
						default:
							return;
					}
				case ResizeHandle.Right:
					switch(rotation)
					{
						case PDFPageRotation.Rotate0Degrees:
							upperRightX.Value += dx;
							return;
						case PDFPageRotation.Rotate90Degrees:
							upperRightY.Value += dx;
							return;
						case PDFPageRotation.Rotate180Degrees:
							lowerLeftX.Value -= dx;
							return;
						case PDFPageRotation.Rotate270Degrees:
							lowerLeftY.Value -= dx;
							return;
						default:
							return;
					}
				case ResizeHandle.BottomRight:
					switch(rotation)
					{
						case PDFPageRotation.Rotate0Degrees:
							upperRightX.Value += dx;
							lowerLeftY.Value += dy;
							return;
						case PDFPageRotation.Rotate90Degrees:
							upperRightY.Value += dx;
							upperRightX.Value -= dy;
							return;
						case PDFPageRotation.Rotate180Degrees:
							lowerLeftX.Value -= dx;
							upperRightY.Value -= dy;
							return;
						case PDFPageRotation.Rotate270Degrees:
							lowerLeftY.Value -= dx;
							lowerLeftX.Value += dy;
							return;
						default:
							return;
					}
				case ResizeHandle.Bottom:
					switch(rotation)
					{
						case PDFPageRotation.Rotate0Degrees:
							lowerLeftY.Value += dy;
							return;
						case PDFPageRotation.Rotate90Degrees:
							upperRightX.Value -= dy;
							return;
						case PDFPageRotation.Rotate180Degrees:
							upperRightY.Value -= dy;
							return;
						case PDFPageRotation.Rotate270Degrees:
							lowerLeftX.Value += dy;
							return;
						default:
							return;
					}
				case ResizeHandle.BottomLeft:
					switch(rotation)
					{
						case PDFPageRotation.Rotate0Degrees:
							lowerLeftY.Value += dy;
							lowerLeftX.Value += dx;
							return;
						case PDFPageRotation.Rotate90Degrees:
							upperRightX.Value -= dy;
							lowerLeftY.Value += dx;
							return;
						case PDFPageRotation.Rotate180Degrees:
							upperRightY.Value -= dy;
							upperRightX.Value -= dx;
							return;
						case PDFPageRotation.Rotate270Degrees:
							lowerLeftX.Value += dy;
							upperRightY.Value -= dx;
							return;
						default:
							return;
					}
				default:
					return;
			}
		}

		internal string GetFormattedProperty(string propertyExpression)
		{
			string result = "";
			string format = "";

			// Text after the first ":" is a format string. It is applied only to DateTime values;
			// other values use ToString().
			int idx = propertyExpression.IndexOf(":");
			if(idx != -1)
			{
				format = propertyExpression.Substring(idx + 1);
				propertyExpression = propertyExpression.Substring(0, idx);
            }

			System.Type annotationType = this.GetType();
			// Only public instance properties of the runtime type are looked up. An unknown name,
			// or a property whose value is null, produces an empty string.
			System.Reflection.PropertyInfo propertyInfo = annotationType.GetProperty(propertyExpression.Trim(), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

			if(propertyInfo != null)
			{
				object propertyValue = propertyInfo.GetValue(this, null);
				if(propertyValue != null)
				{
					if(propertyValue is DateTime)
						result = ((DateTime)propertyValue).ToString(format);
					else
						result = propertyValue.ToString();
				}
			}

			return result;
		}

		/// <summary>
		/// Given a point that doesn't lie on its upright position, this operation calculates the upright point's original coordinates.
		/// </summary>
		/// <param name="ox">X coordinate of the point used as base for the transformations.</param>
		/// <param name="oy">Y coordinate of the point used as base for the transformations.</param>
		/// <param name="x">X coordinate of the point for which to calculate the upright position.</param>
		/// <param name="y">Y coordinate of the point for which to calculate the upright position.</param>
		/// <param name="sweepAngle">Counterclockwise rotation angle to apply.</param>
		/// <returns>A PDFPoint object corresponding to the point's upright position.</returns>
		/// <remarks>This method can be used in <see cref="PDFAnnotation.AdjustAnnotationAttributesToRotation"/> to help
		/// adjust annotation attributes such as polygon vertices.</remarks>
		protected PDFPoint RotatePoint(double ox, double oy, double x, double y, int sweepAngle)
		{
			// Angles are measured clockwise from straight up around (ox, oy), with y growing
			// downward. For example, with origin 0,0 the point 0,-10 has angle 0, and a sweep of
			// 90 moves it to 10,0.
			double angle = 0;//we start at an angle of 0 degrees

			#region angle determination
			/* The angle of the point in relation to 'ox' and 'oy' is determined by
			 * the section the point (x, y) lies in, and by the deviation of the angle
			 * from the respective quadrant, calculated with the inverse tangent.
			 */
			if(x - ox != 0)
			{
				if(x > ox && y < oy)//part 1, 0.0 to 90.0
					angle = Math.Atan((x - ox) / (oy - y));

				if(x > ox && y >= oy)//part 2, 90.0 to 180.0
					angle = Math.PI - Math.Atan((x - ox) / (y - oy));

				if(x < ox && y >= oy)//part 3, 180.0 to 270.0
					angle = Math.PI + Math.Atan((ox - x) / (y - oy));

				if(x < ox && y < oy)//part 4, 270.0 to 360/0.0
					angle = (2 * Math.PI) - Math.Atan((ox - x) / (oy - y));
			}
			else
			{
				// The point lies directly above or below the origin, where the Atan formulas would
				// divide by zero. Below it counts as 180 degrees, above it (or at the origin) as
				// 0.
				if(y >= oy)//this deals with the gaps between the quadrants
					angle = Math.PI;
				else
					angle = 0.0;
			}
			#endregion

			#region rotate point counterclockwise
			//we get the distance of the points and the rotation
			double distance = Math.Sqrt((x - ox) * (x - ox) + (oy - y) * (oy - y));

			//and calculate the new point
			x = (float)(ox + distance * Math.Sin(angle + (sweepAngle * Math.PI / 180.0)));
			// The results are cast to float, so the returned coordinates carry float precision
			// only.
			y = (float)(oy - distance * Math.Cos(angle + (sweepAngle * Math.PI / 180.0)));
			#endregion

			return new PDFPoint(x, y);
		}

		/// <summary>
		/// Adjusts the position of the annotation's different attributes to an upright rotation before saving.
		/// </summary>
		/// <param name="oldRectangle">The old rectangle value of the annotation as array.</param>
		/// <param name="newRectangle">The new rectangle value of the annotation as array.</param>
		/// <param name="oldRotation">The old rotation value of the annotation.</param>
		/// <param name="sweep">The rotation angle, in degrees, of the changes.</param>
		/// <remarks>Note that for the properties to be adjusted, first the <see cref="PDFAnnotation.Rotation"/> property is changed.<br>
		/// Also note that the annotation rectangle has already been adjusted before this method is called
		/// (which is why the old rectangle is passed as a parameter).</br></remarks>
		protected virtual void AdjustAnnotationAttributesToRotation(double[] oldRectangle, double[] newRectangle, PDFRotationMode oldRotation, int sweep)
		{
		}
        protected virtual void OnRepliesCollectionChanged(object sender, PDFCollectionChangedEventArgs<PDFMarkupAnnotation> e)
        {

        }
		#endregion

		#region INotifyPropertyChanged

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			// Lock-free subscription. The combined delegate is stored only if the field still
			// holds the delegate it was built from; otherwise the loop retries with the newer
			// value, so concurrent adds are not lost.
			add
			{
				PropertyChangedEventHandler handler;
				PropertyChangedEventHandler value2;
				handler = this.propertyChangedHandler;
				do
				{
					value2 = handler;
					PropertyChangedEventHandler v = (PropertyChangedEventHandler)Delegate.Combine(value2, value);
					handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, v, value2);
				}
				while(handler != value2);
			}
			// Same compare-and-swap retry as add, so concurrent removes do not overwrite each
			// other.
			remove
			{
				PropertyChangedEventHandler handler;
				PropertyChangedEventHandler value2;
				handler = this.propertyChangedHandler;
				do
				{
					value2 = handler;
					PropertyChangedEventHandler v = (PropertyChangedEventHandler)Delegate.Remove(value2, value);
					handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, v, value2);
				}
				while(handler != value2);
			}
		}

		internal void NotifyPropertyChanged(string propertyName)
		{
			NotifyPropertyChanged(propertyName, false);
		}

		internal void NotifyPropertyChanged(string propertyName, bool updateAppearance)
		{
			// Rebuilds the appearance before raising the event, so handlers see the updated
			// appearance.
			if(updateAppearance)
			{
				// CreateAppearance does nothing in this class, but subclasses build their
				// appearance there.
				CreateAppearance();
				hasAppearanceChanged = true;
                isStandardAppearance = true;
			}

			// The handler is read from the field without first copying it to a local.
			if(this.propertyChangedHandler != null)
				this.propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

        #region IRawPDFData Members

        /// <summary>
        /// Gets a raw value from the PDF dictionary which backs this object.
        /// </summary>
        /// <param name="key">The desired key in the dictionary.</param>
        /// <returns>The raw value of the given key.</returns>
        public string GetRawValue(string key)
        {
            // Returns null for a missing key.
            return GetDictionary().GetObjectText(key, null);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Disposes of all the annotation's child objects.
        /// </summary>
        protected virtual void DisposeResources()
        {
            // Unhooks the replies handler so the collection holds no reference back to this
            // annotation.
            replies.CollectionChanged -= OnRepliesCollectionChanged; 
        }

		/// <summary>
		/// Disposes of all the annotation's resources.
		/// </summary>
		public void Dispose()
		{  
		    DisposeResources();
		}

		/// <summary>
		/// Creates a copy of the current annotation object.
		/// </summary>
		/// <returns>An annotation (cast to Object), copy of the original.</returns>
		/// <remarks>The cloned object does not belong to any page, therefore
		/// it needs to be inserted into a page's annotation array to be visible.</remarks>
        public object Clone()
        {
            // The annotation dictionary is duplicated through ToReference(false), and the copy is
            // then edited so the source is left as it was.
            PdfDictionary dictAnnot = GetDictionary().ToReference(false) as PdfDictionary;
            PdfStreamObject aux = new PdfStreamObject(dictAnnot);

            // Drops the page link so the clone belongs to no page. The Page setter sets /P again
            // when the clone is inserted.
            dictAnnot.Remove("/P");

            PdfStreamObject dictPopup = dictAnnot["/Popup"] as PdfStreamObject;
            if (dictPopup != null)
            {
                // The popup is duplicated as well, and its /Parent is pointed at the clone.
                // Otherwise the clone and the source would share one popup whose parent is the
                // source.
                dictAnnot.Remove("/Popup");

                PdfDictionary cloneDictPopup = dictPopup.GetDictionary().ToReference(false) as PdfDictionary;
                cloneDictPopup.SetStreamObject("/Parent", aux);
                PdfStreamObject cloneAuxPopup = new PdfStreamObject(cloneDictPopup);
                dictAnnot.SetStreamObject("/Popup", cloneAuxPopup);
            }

            // The clone gets a fresh /NM so the two annotations never share an ID.
            aux.GetDictionary().SetString("/NM", Guid.NewGuid().ToString("D"));
            PDFAnnotation clone = CreateFromObject(aux);

            // The display rectangle is reapplied so the clone appears at the same window position
            // once it is given a page.
            if (this.DisplayRectangle != null)
                clone.DisplayRectangle = new DisplayRectangle(this.DisplayRectangle.Left, this.DisplayRectangle.Top, this.DisplayRectangle.Width, this.DisplayRectangle.Height);

            return clone;
        }
        /// <summary>
		/// Exports the annotation in XML format.
		/// </summary>
		/// <param name="stream">Output stream to export annotation in XML format.</param>
		public void Export(Stream stream)
		{
			if(stream == null)
				throw new ArgumentNullException("stream", "stream cannot be null.");

			System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(stream, System.Text.Encoding.UTF8);
			writer.Formatting = System.Xml.Formatting.Indented;

			// These keys point at other objects (page, parent, popup) or at destinations, which
			// cannot be carried over into standalone XML.
			List<string> keysToIgnore = new List<string>();
			keysToIgnore.Add("/Parent");
			keysToIgnore.Add("/P");
			keysToIgnore.Add("/Popup");
            keysToIgnore.Add("/Dest");

			writer.WriteStartElement("annotation");

			//Implementation to support export of Go To destination actions
            PdfArray destination = null;
            // A GoTo destination holds a page object, which has no meaning outside this document.
            // For export it is replaced by the page index and restored after writing.
            PdfStreamObject pageObject = null;
            PdfDictionary actionDict = GetDictionary().GetSubDictionary("/A", null);
			if(actionDict != null)
			{
                string s = actionDict.GetObjectText("/S", "");
				if(s == "/GoTo")
				{
                    destination = actionDict.GetArray("/D", null);
					if(destination != null)
					{
                        pageObject = destination[0] as PdfStreamObject;
						if(pageObject != null)
						{
                            // Page must be set whenever the annotation has a GoTo action whose
                            // destination starts with a page object. FindPage and IndexOf are used
                            // to turn that object into a zero-based index.
                            PDFPage destinationPage = Page.Document.Pages.FindPage(pageObject);
							int pageIndex = Page.Document.Pages.IndexOf(destinationPage);
                            // This changes the live destination array. The original page object is
                            // put back after the XML is flushed.
                            destination[0] = new PdfNumber((double)pageIndex);
						}
					}
				}
			}
		
			GetDictionary().WriteXmlExcluding(writer, keysToIgnore.ToArray());
			writer.WriteEndElement();
			writer.Flush();

			//after export, we restore the original page object to the action
			if(pageObject != null && destination != null)
				destination[0] = pageObject;
		}

		/// <summary>
		/// Imports the annotation's values from an XML format file.
		/// </summary>
		/// <param name="stream">Input strem to import annotation in XML file format</param>
		public static PDFAnnotation Import(Stream stream)
		{
			if(stream == null)
				throw new ArgumentNullException("stream", "stream cannot be null.");

			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities named in the XML.
			doc.XmlResolver = null;
			doc.Load(stream);
			System.Xml.XmlNode xAnnotation = doc.DocumentElement;

			// The root element must be "annotation", the element Export writes.
			if(xAnnotation.Name != "annotation")
				throw new InvalidDataException("stream does not contain an annotation in a valid format.");

			// Only the first child of the root is read. Export writes the dictionary as that
			// single child.
			PdfDictionary dictNew = PdfDictionary.ReadXml(xAnnotation.ChildNodes[0]);
			PdfStreamObject annotationObject = new PdfStreamObject(dictNew);

			// The subtype read from the imported dictionary picks the concrete class. The result
			// belongs to no page until it is added to one.
			return CreateFromObject(annotationObject);
		}

		/// <summary>
		/// Called before using the annotation in PDFPage.CopyAnnotation
		/// </summary>
		public virtual void PrepareForCopyPaste()
		{  
			if(page != null)
			{
				DisplayRectangle rect = this.DisplayRectangle;
                // Stores the current window rectangle in the dictionary. When the annotation is
                // pasted onto a page, the Page setter converts it back into a page rectangle. Page
                // must be set and DisplayRectangle non-null here.
                PdfArray arr = new PdfArray(new double[] { rect.Left, rect.Top, rect.Width, rect.Height });
                GetDictionary()["/GARSALIX:DisplayRect"] = arr;
			}
		}

		internal virtual void ApplyDisplayRectangle()
		{
			// The getter prefers the stored /GARSALIX:DisplayRect and falls back to converting
			// /Rect through the page.
			DisplayRectangle rect = this.DisplayRectangle;
			if(page != null && rect != null)
			{
				PDFRectangle r = page.ToPageRectangle(rect);
                GetDictionary()["/Rect"] = r.GetBoundsArray();
                // Clears the stored display rectangle once it is applied, so later reads are
                // computed from /Rect again.
                GetDictionary()["/GARSALIX:DisplayRect"] = null;

                // An appearance with zero width or height is rebuilt to fit the new rectangle.
                if (appearance != null)
                    if (appearance.Width == 0 || appearance.Height == 0)
                        CreateAppearance();
			}
		}

		#endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a SerializationInfo object with the data needed to serialize the PDFAnnotation instance.
        /// </summary>
        /// <param name="info">A SerializationInfo object containing the information required to serialize the PDFAnnotation.</param>
        /// <param name="context">A StreamingContext structure containing the source and destination of the serialized stream associated with the PDFAnnotation.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each key is wrapped in semicolons before the search, so only whole keys match: "/P"
            // does not match inside ";/Popup;". These keys are never written: the page and parent
            // links and the popup point at other objects, and /A is left out along with them.
            string keysToSkip = ";/A;/Parent;/P;/Popup;";

            // Each key name is followed by ";", so "Keys" ends with a trailing separator. The
            // deserializing constructor drops the empty entry this leaves.
            string keys = "";
            string[] arrKeys = GetDictionary().GetKeys();
            for (int i = 0; i < arrKeys.Length; i++)
            {
                if (keysToSkip.IndexOf(";" + arrKeys[i] + ";") == -1)
                {
                    keys += arrKeys[i] + ";";
                    info.AddValue(arrKeys[i], GetDictionary()[arrKeys[i]]);
                }
            }

            info.AddValue("Keys", keys);
        }

        #endregion
    }
}
