using System;

namespace GARSALIX.Components.PDF4NET
{
    using GARSALIX.Components.PDF4NET.Actions;
    using GARSALIX.Components.PDF4NET.Cos;
    using GARSALIX.Components.PDF4NET.Graphics;

    /// <summary>
    /// The PDFBookmark class represents the logical PDF bookmark.
    /// This class is used to access the properties of the PDF bookmark.
    /// Use PDFFile.Bookmarks property to retrieve a collection of PDF bookmarks.
    /// </summary>
    public class PDFBookmark
    {
        /// <summary>
        /// This is a private field for the PDFCosObject which represents PDF bookmark.
        /// </summary>
        PDFCosObject rawBookmark;
        PDFBookmark _parent;
        PDFBookmarkCollection _bookmarks;
        PDFAction _action;

        /// <summary>
        /// This is a default constructor for the PDFBookmark object.
        /// </summary>
        public PDFBookmark() : this(new PDFCosObject())
        {
            // A new bookmark starts with /Count 0, meaning it has no visible children.
            rawBookmark.Dictionary.SetInteger("/Count", 0);
        }

        /// <summary>
        /// This is a constructor for the PDFBookmark object.
        /// </summary>
        /// <param name="rawBookmark">The raw bookmark object.</param>
        internal PDFBookmark(PDFCosObject rawBookmark)
        {
            _bookmarks = new PDFBookmarkCollection(this);
            this.rawBookmark = rawBookmark;
            if (rawBookmark.Dictionary.GetItem("/A") != null)
            {
                // /A may hold a direct dictionary or a reference object; GetDictionary already
                // unwraps a reference, so the branch below runs only for other types of value.
                PDFDictionary action = rawBookmark.Dictionary.GetDictionary("/A", (PDFDictionary)null);
                if (action == null)
                {
                    PDFCosObject cosObjectAction =
                        rawBookmark.Dictionary.GetCosObject("/A", (PDFCosObject)null);
                    action = cosObjectAction.Dictionary;

                }
                _action = PDFAction.FromDictionary(action);
            }
            if (rawBookmark.Dictionary.GetItem("/Dest") != null)
            {
                PDFArray arrDest = rawBookmark.Dictionary.GetArray("/Dest", (PDFArray)null);
                PDFPageDestination dest;
                if (arrDest != null)
                {
                    // An array destination is turned into a GoTo action, and /Dest is replaced by
                    // /A.
                    dest = new PDFPageDestination(arrDest);
                    _action = new PDFGoToAction();
                    (_action as PDFGoToAction).Destination = dest;
                    rawBookmark.Dictionary.RemoveItem("/Dest");
                    rawBookmark.Dictionary.SetDictionary("/A", _action.Dictionary);

                    // The rewrite is marked unmodified, so merely reading a file does not count as
                    // an edit.
                    _action.Dictionary.Modified = false;
                    rawBookmark.Dictionary.Modified = false;
                    return;
                }
                else
                {
                    PDFString destStr = rawBookmark.Dictionary["/Dest"] as PDFString;
                    if (destStr != null)
                    {
                        // A named destination string becomes a GoTo action whose /D entry holds
                        // the same string object.
                        PDFDictionary action = new PDFDictionary();
                        action["/S"] = new PDFName("/GoTo");
                        action["/D"] = destStr;
                        _action = new PDFGoToAction(action);
                        rawBookmark.Dictionary.RemoveItem("/Dest");
                        rawBookmark.Dictionary.SetDictionary("/A", _action.Dictionary);
                        return;
                    }
                    else
                    {
                        PDFDictionary actionDict =
                            rawBookmark.Dictionary.GetDictionary("/Dest", (PDFDictionary)null);
                        if (actionDict != null)
                        {
                            _action = PDFAction.FromDictionary(actionDict);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This property returns the raw PDF object representing PDF bookmark.
        /// </summary>
        internal PDFCosObject RawBookmark
        {
            get { return rawBookmark; }
            set { rawBookmark = value; }
        }

        /// <summary>
        /// This property returns the dictionary which is used to represent the PDF bookmark.
        /// </summary>
        public PDFDictionary Dictionary
        {
            get { return RawBookmark.Dictionary; }
        }

        /// <summary>
        /// This property gets and sets the logical title of the bookmark.
        /// </summary>
        public string Title
        {
            get { return rawBookmark.Dictionary.GetText("/Title", ""); }
            set
            {
                if (value == null)
                {
                    rawBookmark.Dictionary.RemoveItem("/Title");
                    return;
                }
                rawBookmark.Dictionary.SetText("/Title", value);
            }
        }

        /// <summary>
        /// This property gets the parent bookmark of this bookmark.
        /// For each bookmark there can be only one parent.
        /// </summary>
        public PDFBookmark Parent
        {
            get { return _parent; }
            internal set
            {
                if (value != _parent)
                {
                    _parent = value;
                    if (_parent != null)
                        rawBookmark.Dictionary.SetCosObject("/Parent", _parent.RawBookmark);
                    else
                        rawBookmark.Dictionary.RemoveItem("/Parent");
                }
            }
        }

        /// <summary>
        /// This property gets the collection of child bookmarks. For each
        /// bookmark there can be more than one child.
        /// </summary>
        public PDFBookmarkCollection Bookmarks
        {
            get { return this._bookmarks; }
        }

        /// <summary>
        /// This property gets and sets the color of the bookmark.
        /// Default color is black.
        /// </summary>
        public PDFRgbColor Color
        {
            get
            {
                PDFArray objColor = rawBookmark.Dictionary.GetArray("/C", (PDFArray)null);
                if (objColor != null)
                {
                    double[] components = objColor.ToDoubleArray();
                    // Components from 0 to 1 are scaled to bytes with rounding, so 0.5 becomes
                    // 128. The array must hold at least three components.
                    return new PDFRgbColor(
                        (byte)(255 * components[0] + 0.5),
                        (byte)(255 * components[1] + 0.5),
                        (byte)(255 * components[2] + 0.5));
                }
                return new PDFRgbColor(0, 0, 0); // default bookmark color
            }
            set
            {
                // Each byte is mapped to 0..1; for example, 128 becomes about 0.502.
                double[] rgb = new double[3] {
                    value.R / 255.0,
                    value.G / 255.0,
                    value.B / 255.0 };
                PDFArray dArr = new PDFArray(rgb);
                rawBookmark.Dictionary.SetArray("/C", dArr);
            }
        }

        /// <summary>
        /// This property gets and sets the PDF bookmark display style.
        /// </summary>
        public PDFBookmarkDisplayStyle DisplayStyle
        {
            get
            {
                int style = rawBookmark.Dictionary.GetInt("/F", 0);
                // Values above 3 read back as Normal. A negative stored value is passed to the
                // enum as it is.
                if (style > 3)
                    style = 0; // Normal
                return (PDFBookmarkDisplayStyle)style;
            }
            set
            {
                // The entry is written only when the style changes, so an unchanged style adds no
                // /F entry.
                if (value != this.DisplayStyle)
                {
                    int flags = (int)value;
                    if (flags < 0 || flags > 3)
                        flags = 0; // Normal
                    rawBookmark.Dictionary.SetInteger("/F", flags);
                }
            }
        }

        /// <summary>
        /// This property gets and sets the PDF bookmark action.
        /// </summary>
        public PDFAction Action
        {
            get { return _action; }
            set
            {
                if (_action != value)
                {
                    _action = value;
                    // Setting null removes /A; any /Dest entry is left in place.
                    if (_action == null)
                    {
                        rawBookmark.Dictionary.RemoveItem("/A");
                        return;
                    }
                    rawBookmark.Dictionary.SetDictionary("/A", _action.Dictionary);
                }
            }
        }

        /// <summary>
        /// This property returns true if this bookmark object has 
        /// more than 0 child bookmarks and Count property is positive.
        /// </summary>
        public bool Expanded
        {
            get
            {
                // A negative /Count means the bookmark is collapsed; 0 means it has no children.
                return this.Count > 0;
            }
            set
            {
                // A bookmark without children keeps its /Count; expanding or collapsing has no
                // effect.
                if (_bookmarks.Count == 0)
                    return;
                int sign = 1;
                if (!value)
                    sign = -1;
                // The sign of /Count holds the open state and its size is the number of direct
                // children. For example, 3 children give -3 when collapsed.
                Dictionary.SetInteger("/Count", sign * this.Bookmarks.Count);
            }
        }

        /// <summary>
        /// This property gets and sets the Count property of this bookmark.
        /// </summary>
        internal int Count
        {
            get { return rawBookmark.Dictionary.GetInt("/Count", 0); }
            set
            {
                if (value != Count)
                    rawBookmark.Dictionary.SetInteger("/Count", value);
            }
        }

        internal int GetChildCount()
        {
            return _bookmarks.CountVisibleItems();
        }

        internal int GetDescendantCount()
        {
            return _bookmarks.CountExpandedItems();
        }
    }
}
