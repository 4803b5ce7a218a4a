namespace GARSALIX.Components.PDFView4NET
{
  /// <summary>
  /// This class implements the collection of PDFFileAttachmentsView.
  /// </summary>
  public class PDFFileAttachmentsViewCollection : PDFCollection<PDFFileAttachmentsView, PDFDocument>
  {
    #region Constructors
    /// <summary>
    /// Creates a new instance of PDFFileAttachmentsViewCollection class.
    /// </summary>
    /// <param name="document"></param>
    internal PDFFileAttachmentsViewCollection(PDFDocument document)
      : base(document)
    {
    }
    #endregion

    #region Methods
    /// <summary>
    /// Insert item into the collection.
    /// </summary>
    /// <param name="index"></param>
    /// <param name="newItem"></param>
    protected override void InsertItem(int index, PDFFileAttachmentsView newItem)
    {           
      base.InsertItem(index, newItem);
      // The document is assigned only when it differs, so an item already in this document is not
      // set again.
      if (newItem.Document != parent) newItem.Document = parent;
    }
    /// <summary>
    /// Set item in the collection.
    /// </summary>
    /// <param name="index"></param>
    /// <param name="newItem"></param>
    protected override void SetItem(int index, PDFFileAttachmentsView newItem)
    {      
      base.SetItem(index, newItem);
      if (newItem.Document != parent) newItem.Document = parent;
    }
    /// <summary>
    /// Remove Item
    /// </summary>
    /// <param name="index"></param>
    protected override void RemoveItem(int index)
    {
      PDFFileAttachmentsView pdfFileAttachmentsView = Items[index];
      base.RemoveItem(index);      
      // set document to null
      pdfFileAttachmentsView.Document = null;      
    }
    /// <summary>
    /// This method clears the Collection.
    /// </summary>
    protected override void ClearItems()
    {
      // Unlike RemoveItem, clearing leaves each view's Document reference in place.
      base.ClearItems();
    }
    #endregion
  }
}
