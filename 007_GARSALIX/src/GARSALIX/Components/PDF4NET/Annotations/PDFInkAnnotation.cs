using System;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
  /// <summary>
  /// Represents the PDF ink annotation object.
  /// </summary>
  public class PDFInkAnnotation : PDFBaseMarkupAnnotation
  {
    #region Protected Members
    private PDFPointsCollection _points;
    private PDFAnnotationBorder _border;
    #endregion
    #region Public Members
    #region Ctors & destructor
    /// <summary>
    /// Initializes a new instance of a <see cref="PDFInkAnnotation"/> class.
    /// </summary>
    public PDFInkAnnotation()
      : base()
    {
      this.RawAnnotation.SetName("/Subtype", "/Ink");
      // An empty /InkList is written so the dictionary always has the key before any points are
      // added.
      this.RawAnnotation.SetArray("/InkList", new PDFArray());
      this.Border = new PDFAnnotationBorder();
      this.Color = new PDFRgbColor(255, 0, 0);
      this.annotationType = PDFAnnotationType.Ink;

      this._points = new PDFPointsCollection(this);
      // The handler keeps /InkList in sync with the collection when it changes.
      this._points.CollectionChanged += _points_CollectionChanged;
      this.RebuildStandardAppearance();
    }
    /// <summary>
    /// Initializes a new instance of an <see cref="PDFInkAnnotation"/> class.
    /// </summary>
    /// <param name="rawAnnotation">Annotation dictionary.</param>
    internal PDFInkAnnotation(PDFCosObject rawAnnotation)
      : base(rawAnnotation)
    {
      PDFDictionary bs = this.RawAnnotation.GetDictionary("/BS", (PDFDictionary)null);
      if (bs != null)
      {
        this._border = new PDFAnnotationBorder(bs);
      }

      this._points = new PDFPointsCollection(this);
      PDFArray inkList = this.RawAnnotation.GetArray("/InkList", (PDFArray)null);
      if (inkList != null)
      {
        for (int pathIndex = 0; pathIndex < inkList.Length; pathIndex++)
        {
          // Each /InkList entry is one path, a flat list of alternating x and y values; an entry
          // that is not an array throws.
          double[] path = (inkList.GetItem(pathIndex) as PDFArray).ToDoubleArray();
          this._points.Add(path);
        }
      }

      this._points.CollectionChanged += _points_CollectionChanged;

      this.annotationType = PDFAnnotationType.Ink;
    }
    #endregion
    #region Properties
    /// <summary>
    /// Gets the collection of points defined for current annotation.
    /// </summary>
    public PDFPointsCollection Points
    {
      get
      {
        return this._points;
      }
    }
    /// <summary>
    /// Gets or sets the border of the annotation.
    /// </summary>
    public PDFAnnotationBorder Border
    {
      get { return this._border; }
      set
      {
        if (!object.ReferenceEquals(value, this._border))
        {
          this._border = value;
          if (_border != null)
            this.RawAnnotation.SetDictionary("/BS", _border.RawBorder);
          else
            this.RawAnnotation.RemoveItem("/BS");

          this.RebuildStandardAppearance();
        }
      }
    }
    #endregion
    #endregion
    #region Private methods
    void _points_CollectionChanged(object sender, EventArgs e)
    {
      // The whole /InkList is rebuilt from the collection on every change, one array per path.
      PDFArray inkArray = new PDFArray();

      for (int i = 0; i < this._points.Count; i++)
      {
        PDFArray loopArray = new PDFArray(this._points[i]);
        inkArray.Add(loopArray);
      }

      this.RawAnnotation.SetArray("/InkList", inkArray);
    }
    #endregion
  }
}
