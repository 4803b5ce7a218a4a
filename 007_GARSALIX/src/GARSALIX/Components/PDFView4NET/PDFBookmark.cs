using System;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Actions;
using GARSALIX.Components.PDFEngine.PDFObjects;
using StreamFilters;
using PDFBookmarkDisplayStyle = GARSALIX.Components.PDF4NET.PDFBookmarkDisplayStyle;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Summary description for PDFBookmark.
	/// </summary>
	public class PDFBookmark : IRawPDFData
	{
		#region Fields, Constructors

		PdfStreamObject pdfObject;
		PDFDocument document;
		PDFBookmark parent;
		PDFBookmarkCollection bookmarks;
		PDFAction action;

		/// <summary>
		/// Initializes a new instance of PDFBookmark class
		/// </summary>
		public PDFBookmark()
			: this(new PdfStreamObject(new PdfDictionary()))
		{

		}

		/// <summary>
		/// Decodes the stored title in place so later reads of /Title see the decoded text rather
		/// than raw bytes.
		/// </summary>
		internal PDFBookmark(PdfStreamObject pdfObj)
		{
			bookmarks = new PDFBookmarkCollection(this);

			this.pdfObject = pdfObj;

			// decode Title
			PdfString title = pdfObj.GetDictionary()["/Title"] as PdfString;
			if (title != null && title.GetRawBytes() != null)
			{
				string str = DateFormatter.DecodeText(title.GetRawBytes());
				title.Value = str;
			}

			// An /A entry may be an inline dictionary or an indirect object; both are reduced to a
			// dictionary before building the action.
			if (pdfObj.GetDictionary()["/A"] != null)
			{
				PdfDictionary actionDict = pdfObj.GetDictionary()["/A"] as PdfDictionary;
				if (actionDict == null)
				{
					PdfStreamObject actionRef = pdfObj.GetDictionary()["/A"] as PdfStreamObject;
					actionDict = actionRef.GetDictionary();
				}

				action = PDFAction.CreateFromDictionary(actionDict);
			}

			// A /Dest entry is rewritten into an equivalent GoTo action under /A and /Dest is
			// removed, so the object carries a single action from here on.
			if (pdfObj.GetDictionary()["/Dest"] != null)
			{
				PdfArray dest = pdfObj.GetDictionary()["/Dest"] as PdfArray;
				if (dest != null)
				{
					PDFPageDestination destination = new PDFPageDestination(dest);
					action = new PDFGoToAction();
					(action as PDFGoToAction).Destination = destination;
					pdfObj.GetDictionary().Remove("/Dest");
					pdfObj.GetDictionary()["/A"] = action.ActionDictionary;
					// Returns early because the /Dest entry is already gone after the rewrite, so
					// the checks below would find nothing.
					return;
				}

				PdfString destName = pdfObj.GetDictionary()["/Dest"] as PdfString;
				if (destName != null)
				{
					action = new PDFGoToAction();
					action.ActionDictionary["/D"] = destName;
					(action as PDFGoToAction).DestinationName = destName.Value;
					pdfObj.GetDictionary().Remove("/Dest");
					pdfObj.GetDictionary()["/A"] = action.ActionDictionary;
					return;
				}

				// Only a dictionary-valued /Dest is left in place; its action is built without
				// rewriting the entry.
				PdfDictionary destDict = pdfObj.GetDictionary().GetSubDictionary("/Dest", null);
				if (destDict != null)
					action = PDFAction.CreateFromDictionary(destDict);
			}
		}

		internal PdfStreamObject GetRawObject()
		{
			return pdfObject;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the document for which this bookmark is defined 
		/// </summary>
		public PDFDocument Document
		{
			get { return document; }
			// Raises removed on the old document before added on the new one, then copies the
			// document to the direct children without raising events for them.
			internal set
			{
				if (document != value)
				{
					if (document == null)
						value.RaiseBookmarkAdded(this);
					else if (value == null)
						document.RaiseBookmarkRemoved(this);
					else
					{
						document.RaiseBookmarkRemoved(this);
						value.RaiseBookmarkAdded(this);
					}

					document = value;
					for (int i = 0; i < bookmarks.Count; i++)
						bookmarks[i].SetDocument(this.document);
				}
			}
		}

		/// <summary>
		/// Sets the field only, with no events and no effect on children.
		/// </summary>
		internal void SetDocument(PDFDocument doc)
		{
			document = doc;
		}

		/// <summary>
		/// Gets or sets the text of the bookmark 
		/// </summary>
		public string Title
		{
			get
			{
				string str = pdfObject.GetDictionary().GetObjectText("/Title", "");
				str = str.Replace("„", "—");

				return str;
			}
			set
			{
				if (value == null)
				{
					pdfObject.GetDictionary().Remove("/Title");
					return;
				}

				pdfObject.GetDictionary().SetString("/Title", value);
			}
		}

		/// <summary>
		/// Gets or sets the parent bookmark 
		/// </summary>
		public PDFBookmark Parent
		{
			get { return parent; }
			// Detaches from the old parent's collection, or from the document's top-level list
			// when there was no parent, before relinking /Parent and inheriting the document.
			internal set
			{
				if (value != parent)
				{
					if (parent != null)
						parent.Bookmarks.Remove(this);
					else if (document != null)
						document.Bookmarks.Remove(this);

					parent = value;
					if (parent != null)
					{
						pdfObject.GetDictionary()["/Parent"] = parent.GetRawObject();
						this.Document = parent.Document;
					}
					else
					{
						pdfObject.GetDictionary().Remove("/Parent");
						// Clearing the parent also clears the document, so a bookmark removed from
						// the tree belongs to no document.
						this.Document = null;
					}
				}
			}
		}

		/// <summary>
		/// Sets the field only, leaving /Parent and the collections as they are.
		/// </summary>
		internal void SetParentBookmark(PDFBookmark parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// Gets the collection with the child bookmarks associated with this bookmark 
		/// </summary>
		public PDFBookmarkCollection Bookmarks
		{
			get { return bookmarks; }
		}

		/// <summary>
		/// Gets or sets the color of the bookmark.
		/// </summary>
		public PDFRgbColor Color
		{
			// /C holds components from 0 to 1; each is scaled and rounded, so 0.5 gives
			// (byte)(128.0) = 128. A missing /C reads as black.
			get
			{
				PdfArray colors = pdfObject.GetDictionary()["/C"] as PdfArray;
				if (colors != null)
				{
					double[] values = colors.ToDoubleArray();
					return new PDFRgbColor(
						(byte)(255.0 * values[0] + 0.5),
						(byte)(255.0 * values[1] + 0.5),
						(byte)(255.0 * values[2] + 0.5));
				}

				return new PDFRgbColor((byte)0, (byte)0, (byte)0);
			}
			set
			{
				// Stores components back in the 0 to 1 range, so 255 becomes 1.0.
				double[] c = new double[] { value.R / 255f, value.G / 255f, value.B / 255f };
				pdfObject.GetDictionary().SetNumberArray("/C", c);
			}
		}

		/// <summary>
		/// Gets or sets the display style of the bookmark in the bookmarks window tree control.
		/// </summary>
		public PDFBookmarkDisplayStyle DisplayStyle
		{
			// Values above 3 read as style 0; negative values are passed through to the enum
			// unchanged.
			get
			{
				int style = this.pdfObject.GetDictionary().GetInt("/F", 0);
				if (style > 3)
					style = 0;

				return (PDFBookmarkDisplayStyle)style;
			}
			set
			{
				if (value != this.DisplayStyle)
				{
					int style = (int)value;
					if (style < 0 || style > 3)
						style = 0;

					this.pdfObject.GetDictionary().SetInt("/F", style);
				}
			}
		}

		/// <summary>
		/// Gets or sets the action assocaited with this bookmark.
		/// </summary>
		public PDFAction Action
		{
			get { return this.action; }
			set
			{
				if (this.action != value)
				{
					this.action = value;
					if (this.action == null)
					{
						this.pdfObject.GetDictionary().Remove("/A");
						return;
					}

					this.pdfObject.GetDictionary()["/A"] = action.ActionDictionary;
				}
			}
		}

		/// <summary>
		/// Gets or sets a flag indicating if the bookmark is expanded
		/// </summary>
		public bool Expanded
		{
			// A negative /Count means collapsed; a missing or zero /Count reads as expanded.
			get { return GetCount() >= 0; }
			set
			{
				// Flips the sign of /Count. When the count is 0 the sign cannot change, so the
				// bookmark stays expanded.
				if (value != this.Expanded)
					this.SetCount(-this.GetCount());
			}
		}

		internal int GetCount()
		{
			return this.pdfObject.GetDictionary().GetInt("/Count", 0);
		}

		internal void SetCount(int value)
		{
			if (value != this.GetCount())
				this.pdfObject.GetDictionary().SetInt("/Count", value);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Get the bookmark raw value for the specified PDF dictionary key
		/// </summary>
		/// <param name="key">PDF dictionary key</param>
		/// <returns>string representation of the object associated with the specified PDF dictionary key if present, null if there is no object with this key in the bookmark dictionary</returns>
		public string GetRawValue(string key)
		{
			return this.pdfObject.GetDictionary().GetObjectText(key, null);
		}

		/// <summary>
		/// Execute the bookmark action assocaited with the bookmark using document open parameters and a view agent
		/// </summary>
		/// <param name="pageView">View agent control</param>
		public void Execute(PDFPageView pageView)
		{
			ExecuteOn(document, pageView);
		}

		/// <summary>
		/// Runs against the given document instead of the bookmark's own, so a view can execute
		/// bookmarks for the document it shows.
		/// </summary>
		internal void ExecuteOn(PDFDocument doc, PDFPageView pageView)
		{
			if (this.Action != null)
				this.Action.Execute(doc, pageView);
		}
		#endregion
	}
}
