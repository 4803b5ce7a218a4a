using GARSALIX.Components.PDFEngine.PDFObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

namespace GARSALIX.Components.PDFView4NET
{
  /// <summary>
  /// This class defines the PDF file attachment object.
  /// </summary>
  public class PDFFileAttachment : INotifyPropertyChanged
  {
    #region Fields
    /// <summary>
    /// Reference to the document object which owns this attached file object.
    /// </summary>
    PDFDocument mDocument;
    
    /// <summary>
    /// Dictionary which hold information about the embedded file.
    /// </summary>
    PdfStreamObject pdfStm;
    
    /// <summary>
    /// Name of this PDF file attachment.
    /// </summary>
    string mName;
    
    /// <summary>
    /// This event is used to indicate when the data inside PDFFileAttachment class changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
    
    #endregion
    
    #region Constructors
    /// <summary>
    /// Creates a new instance of PDFFileAttachment class.
    /// </summary>
    public PDFFileAttachment()
    {
      // create size object
      Hashtable htSize = new Hashtable();
      // A new attachment starts empty: size 0, with both dates set to the moment it was created.
      htSize["/Size"] = new PdfNumber(0.0D);
      htSize["/CreationDate"] = new PdfString(StreamFilters.DateFormatter.FormatDate(DateTime.Now));
      htSize["/ModDate"] = new PdfString(StreamFilters.DateFormatter.FormatDate(DateTime.Now));
      PdfDictionary psizeObj = new PdfDictionary(htSize);
      // create params
      Hashtable htParams = new Hashtable();
      htParams["/Params"] = psizeObj;
      // /Filter is declared FlateDecode up front to match how the Data setter encodes data.
      htParams["/Filter"] = new PdfName("/FlateDecode");
      PdfDictionary pparamsObj = new PdfDictionary(htParams);
      // create embedded file
      PdfStreamObject psfObj = new PdfStreamObject(pparamsObj);
      // create EF
      Hashtable htEF = new Hashtable();
      htEF["/F"] = psfObj;
      PdfDictionary pdictEmbedded = new PdfDictionary(htEF);   
      // create file spec
      Hashtable htFileSpec = new Hashtable();
      htFileSpec["/Type"] = new PdfName("/Filespec");
      htFileSpec["/EF"] = pdictEmbedded;
      PdfDictionary pdict = new PdfDictionary(htFileSpec);
      pdfStm = new PdfStreamObject(pdict);
    }

    /// <summary>
    /// Creates a new instance of PDFFileAttachment class.
    /// </summary>
    /// <param name="obj">file specification object of the attachment</param>
    internal PDFFileAttachment(PdfStreamObject obj)
    {
      pdfStm = obj;
    }
    #endregion
    
    #region Properties
    /// <summary>
    /// Document property.
    /// </summary>
    internal PDFDocument Document
    {
      set { mDocument = value; }
    }

    /// <summary>
    /// This method returns the file specification object of the attached file.
    /// </summary>
    internal PdfStreamObject GetFileSpecObject()
    {
      return pdfStm;
    }
    
    /// <summary>
    /// Gets or sets the attached file data.
    /// </summary>
    public byte[] Data
    {
      get
      {
        byte[] vData = null;
        PdfDictionary embeded = pdfStm.GetDictionary().GetSubDictionary("/EF", null);
        if (embeded != null)
        {
          PdfStreamObject attachmentStream = embeded["/F"] as PdfStreamObject;
          if (attachmentStream != null)
          {
            string filter = attachmentStream.GetDictionary().GetObjectText("/Filter", "");
            // A missing /Filter reads as an empty string, which is then handed to the decoder.
            vData = StreamFilters.StreamDecoder.Decode(attachmentStream.GetRawStream(), filter);
          }
        }
        return vData;
      }
      // Missing /EF, /F and /Params parts are created on demand, so this setter works on a file
      // specification of any shape.
      set
      {
        // embedded file data dict
        PdfDictionary embeded = pdfStm.GetDictionary().GetSubDictionary("/EF", null);
        if (embeded == null)
        {
          // create embedded file data
          Hashtable htStm = new Hashtable();
          embeded = new PdfDictionary(htStm);
          pdfStm.GetDictionary()["/EF"] = embeded;
        }
        PdfStreamObject attachmentStream = embeded["/F"] as PdfStreamObject;
        if (attachmentStream == null)
        {
          // create attachment file data
          Hashtable htStm = new Hashtable();
          htStm["/Filter"] = new PdfName("/FlateDecode");
          PdfDictionary stmd = new PdfDictionary(htStm);
          attachmentStream = new PdfStreamObject(stmd);
          embeded["/F"] = attachmentStream;
        }
        // add the params
        PdfDictionary fileparams = attachmentStream.GetDictionary().GetSubDictionary("/Params",null);
        if (fileparams == null)
        {
          Hashtable htParams = new Hashtable();
          fileparams = new PdfDictionary(htParams);
          attachmentStream.GetDictionary()["/Params"] = fileparams;
        }
        // write the data
        attachmentStream.SetRawStream(StreamFilters.StreamDecoder.Encode(value, null, 0));
        attachmentStream.GetDictionary()["/Filter"] = new PdfName("/FlateDecode");
        // set the params
        PdfNumber fileSize = fileparams["/Size"] as PdfNumber;
        if (fileSize == null)
        {
          fileSize = new PdfNumber();
          fileparams["/Size"] = fileSize;
        }
        // /Size holds the uncompressed length, not the length of the stored stream.
        fileSize.Value = value.Length;
        PdfString fileCreationDate = fileparams["/CreationDate"] as PdfString;
        if (fileCreationDate == null)
        {
          fileCreationDate = new PdfString();
          fileparams["/CreationDate"] = fileCreationDate;
        }
        // Setting the data also resets the creation date to now, replacing any earlier creation
        // date.
        fileCreationDate.Value = StreamFilters.DateFormatter.FormatDate(DateTime.Now);
        PdfString fileModDate = fileparams["/ModDate"] as PdfString;
        if (fileModDate == null)
        {
          fileModDate = new PdfString();
          fileparams["/ModDate"] = fileModDate;
        }
        fileModDate.Value = StreamFilters.DateFormatter.FormatDate(DateTime.Now);
        NotifyPropertyChanged("Data");
      }
    }
    
    ///<summary>
    ///  Gets or sets the displayed name of the attached file.
    ///</summary>
    public string FileName
    {
      get
      {
        // the UF object is a 'more recent attempt by the reference writers to get unicode filenames in the doc without going crazy with individual encodings.
        // so on load we should prefer to use this over the des attribute if it exists
        if (pdfStm.GetDictionary()["/UF"] != null)
          return pdfStm.GetDictionary().GetObjectText("/UF","") ;
        return pdfStm.GetDictionary().GetObjectText("/F","");
      }
      set
      {
        // the spec says both these attributes should be set as a string encoded in unicode
        pdfStm.GetDictionary().SetString("/F", value);
        // Both /F and /UF get the same value, so readers that prefer either key see the same name.
        pdfStm.GetDictionary().SetString("/UF", value);
        NotifyPropertyChanged("FileName");
      }
    }
    
    /// <summary>
    /// Gets the size of the attached file in bytes (read-only).
    /// </summary>
    public int Size
    {
      get
      {
        // The data is decoded in full on every call, so the size always matches the current data
        // and not the stored /Size value.
        byte[] data = Data;
        int length = 0;
        if (data != null)
          length = data.Length;
        return length;
      }  
    }
    
    /// <summary>
    /// Gets or sets the description for the attached file.
    /// </summary>
    public string Description
    {
      get { return pdfStm.GetDictionary().GetObjectText("/Desc", ""); }
      set
      {
        pdfStm.GetDictionary().SetString("/Desc", value);
        NotifyPropertyChanged("Description");
      }
    }

    /// <summary>
    /// Sets the name of this file attachment.
    /// </summary>
    internal void SetAttachmentName(string value)
    {
      mName = value;
    }

    /// <summary>
    /// Gets or sets the attached file creation date/time.
    /// </summary>
    public DateTime CreationDate
    {
      get { return getTime("/CreationDate"); }
      set 
      {
        setTime("/CreationDate", value);
        NotifyPropertyChanged("CreationDate");
      }
    }

    /// <summary>
    /// Gets or sets the attached file modification date/time.
    /// </summary>
    public DateTime ModDate
    {
      get { return getTime("/ModDate"); }
      set 
      { 
        setTime("/ModDate", value);
        NotifyPropertyChanged("ModDate");
      }
    }
    #endregion

    #region Methods
    private DateTime getTime(string tag)
    {
      // DateTime.MinValue means the date is missing or the /EF, /F or /Params part is absent.
      DateTime dt = DateTime.MinValue; 
      PdfDictionary embeded = pdfStm.GetDictionary().GetSubDictionary("/EF", null);
      if (embeded != null)
      {
        PdfStreamObject attachmentStream = embeded["/F"] as PdfStreamObject;
        if (attachmentStream != null)
        {
          PdfDictionary stmdata = attachmentStream.GetDictionary().GetSubDictionary("/Params", null);
          if (stmdata != null)
          {
            PdfString dateString = stmdata[tag] as PdfString;
            if (dateString != null)
              dt = StreamFilters.DateFormatter.ParseDate(dateString.Value);
          }
        }
      }      
      return dt;
    }

    /// <summary>
    /// Builds the same missing /EF, /F and /Params chain as the Data setter, so a date can be set
    /// before any data exists.
    /// </summary>
    private void setTime(string tag, DateTime dt)
    {
      PdfDictionary embeded = pdfStm.GetDictionary().GetSubDictionary("/EF", null);
      if (embeded == null)
      {
        // create embedded file data
        Hashtable htStm = new Hashtable();
        embeded = new PdfDictionary(htStm);
        pdfStm.GetDictionary()["/EF"] = embeded;
      }
      PdfStreamObject attachmentStream = embeded["/F"] as PdfStreamObject;
      if (attachmentStream == null)
      {
        // create attachment file data
        Hashtable htStm = new Hashtable();
        htStm["/Filter"] = new PdfName("/FlateDecode");
        PdfDictionary stmd = new PdfDictionary(htStm);
        attachmentStream = new PdfStreamObject(stmd);
        embeded["/F"] = attachmentStream;
      }
      PdfDictionary stmdata = attachmentStream.GetDictionary().GetSubDictionary("/Params", null);
      if (stmdata == null)
      {
        Hashtable htParams = new Hashtable();
        stmdata = new PdfDictionary(htParams);
        attachmentStream.GetDictionary()["/Params"] = stmdata;
      }
      // update the date
      PdfString dateString = stmdata[tag] as PdfString;
      if (dateString == null)
      {
        dateString = new PdfString();
        stmdata[tag] = dateString;
      }
      dateString.Value = StreamFilters.DateFormatter.FormatDate(dt);
    }

    /// <summary>
    /// This methods loads the file data after the document is loaded.
    /// </summary>
    public void Load()
    {
      // Loading happens only when Data is still null, which means the embedded stream has not been
      // resolved yet.
      if (Data == null)
      {        
        // we need to locate this in the pdf file and load it
        PdfObject embed = pdfStm.GetDictionary()["/EF"];
        PdfIndirectReference stmobject = embed as PdfIndirectReference;
        if (stmobject != null)
        {
          // mDocument is set only while the attachment is in a document's collection; otherwise
          // this dereference fails.
          PdfObject loadedStream = mDocument.GetCatalog().ReadObject(stmobject, true);
          if (loadedStream != null)
          {
            // The reference is replaced by the loaded object in place, so later reads use it
            // without loading again.
            pdfStm.GetDictionary()["/EF"] = loadedStream;
            NotifyPropertyChanged("Data");
          }
        }
        else
        {
          PdfDictionary obEmbed = embed as PdfDictionary;
          if (obEmbed != null)
          {
            stmobject = obEmbed["/F"] as PdfIndirectReference;
            // /F may not be an indirect reference here; the result is passed on to
            // LoadIndirectObject unchecked.
            PdfObject loadedStream = mDocument.GetCatalog().ReadObject(stmobject, true);
            if (loadedStream != null)
            {
              obEmbed["/F"] = loadedStream;
              NotifyPropertyChanged("Data");
            }
          }
        }        
      }
    }
    
    /// <summary>
    /// This method saves the file attachment data to the specified file path.
    /// </summary>
    /// <param name="fileName">Path of the file to save this file attachment to.</param>
    public void Save(string fileName)
    {
      System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create,
        System.IO.FileAccess.Write, System.IO.FileShare.None);
      // If Save throws, Flush and Close are never reached, and the file stays open until the
      // stream is finalized.
      Save(fs);
      fs.Flush();
      fs.Close();
    }
    
    /// <summary>
    /// This method saves the file attachment data to the specified stream.
    /// </summary>
    /// <param name="stream">Stream to write the attached file data to.</param>
    public void Save(System.IO.Stream stream)
    {
      byte[] data = this.Data;
      if (data == null)
      {
        // Data is retried once after Load; if it is still null, nothing is written.
        this.Load();
        data = this.Data;
      }
      if (data != null)
        stream.Write(data, 0, data.Length);
    }
 
    /// <summary>
    /// Notifies that a property has changed
    /// </summary>
    /// <param name="propertyName">The name of the changed property</param>
    private void NotifyPropertyChanged(String propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion    
  }

  /// <summary>
  /// This class holds a collection of embedded files in a PDFDocument.
  /// </summary>
  public class PDFFileAttachmentCollection : PDFCollection<PDFFileAttachment, PDFDocument>
  {
    /// <summary>
    /// This event is used to indicate when the data inside the PDFFileAttachmentCollection class changes.
    /// </summary>
    public event EventHandler<PDFCollectionChangedEventArgs<PDFFileAttachment>> CollectionChanged;
    /// <summary>
    /// Creates a new instance of PDFFileAttachmentCollection class.
    /// </summary>
    /// <param name="document"></param>
    internal PDFFileAttachmentCollection(PDFDocument document)
      : base(document)
    {
    }          
    /// <summary>
    /// Override Inserts the specified item.
    /// </summary>
    /// <param name="index">index where the item will be inserted.</param>
    /// <param name="newItem">item that will be inserted.</param>
    protected override void InsertItem(int index, PDFFileAttachment newItem)
    {
      // The collection subscribes to each item it holds, so edits to an item are raised again as
      // ItemUpdate.
      newItem.PropertyChanged+=new PropertyChangedEventHandler(OnPropertyChanged);
      // determine action
      ChangeType cs = ChangeType.AddLast;
      // Inserting at Count means appending, which is reported as AddLast; any other position is
      // reported as Add.
      if (index != Count)
        cs = ChangeType.Add;
      base.InsertItem(index, newItem);
      newItem.Document = this.parent;      
      if (CollectionChanged != null)
        CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFFileAttachment>(cs, null, newItem));
    }

    /// <summary>
    /// Override Change Item
    /// </summary>
    /// <param name="index"></param>
    /// <param name="newItem"></param>
    protected override void SetItem(int index, PDFFileAttachment newItem)
    {
      PDFFileAttachment oldItem = Items[index];
      // The old item is unsubscribed but keeps its Document reference, unlike RemoveItem, which
      // clears it.
      oldItem.PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
      // set
      base.SetItem(index, newItem);
      newItem.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
      newItem.Document = this.parent;      
      // event
      if (CollectionChanged != null)
        CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFFileAttachment>(ChangeType.Replace, oldItem, newItem));
    }

    /// <summary>
    /// Override Remove Item
    /// </summary>
    /// <param name="index"></param>
    protected override void RemoveItem(int index)
    {
      PDFFileAttachment oldItem = Items[index];
      oldItem.PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
      // The document link is cleared so a removed attachment no longer loads data through this
      // document.
      oldItem.Document = null;     
      base.RemoveItem(index);
      if (CollectionChanged != null)
        CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFFileAttachment>(ChangeType.Remove, oldItem, null));
    }

    /// <summary>
    /// This method clears the PDFFileAttachmentCollection.
    /// </summary>
    protected override void ClearItems()
    {      
      foreach (PDFFileAttachment file in Items)
      {
        // Items are unhooked before base.ClearItems empties the list, since afterwards they can no
        // longer be reached.
        file.PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
        file.Document = null;
      }
      base.ClearItems();

      if (CollectionChanged != null)
        CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFFileAttachment>(ChangeType.Clear, null, null));
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (CollectionChanged != null)
        CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFFileAttachment>(ChangeType.ItemUpdate, (PDFFileAttachment)sender, null));
    }
  }
}
