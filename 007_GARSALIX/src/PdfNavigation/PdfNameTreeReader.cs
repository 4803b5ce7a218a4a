namespace PdfNavigation
{
  using GARSALIX.Components.PDFEngine;
  using GARSALIX.Components.PDFEngine.PDFObjects;
  using System;
  using System.Collections.Generic;
  using GARSALIX.Components.PDFView4NET;

  ///<summary>
  /// This class has all the functions for finding named destinations and file attachments in a PDF document.
  ///</summary>
  internal class PdfNameTreeReader
  {
    /// <summary>
    /// Protected constructor so the type is never instantiated from outside its hierarchy; every
    /// member is static.
    /// </summary>
    protected PdfNameTreeReader() { }
    
    /// <summary>
    /// This function is to find the specified named destination in a PDF document
    /// </summary>
    /// <param name="document">the PDF document to search</param>
    /// <param name="name">name of the named destination to find</param>
    /// <returns>If no dest is found null, else array object describing destination location</returns>
    internal static PDFDestination FindNamedDestination(PDFDocument document, string name)
    {
      PDFPageDestination dest = null;
      // The lookup starts at the catalog's own dictionary, so both the /Names tree and the legacy
      // /Dests dictionary are reachable from here.
      PdfArray destArray = FindDestinationObject(document.GetCatalog().Root, name);
      if (destArray != null)
      {        
        dest = new PDFPageDestination(destArray);        
        // Only a page given as a stream object can be mapped back to a page index; a number in the
        // first slot is left unresolved and dest.Page stays unset.
        PdfStreamObject p = destArray[0] as PdfStreamObject;
        if (p != null)
        {
          int index = document.GetCatalog().Pages.IndexOf(p);
          // IndexOf can find a page beyond PageCount, so both bounds are checked before indexing
          // document.Pages.
          if (index != -1 && index < document.PageCount)
            dest.Page = document.Pages[index];
        }
      }      
      return dest;
    }

    /// <summary>
    /// This function tries to locate the specified named destination referenced in catalog dictionary.
    /// </summary>
    /// <param name="rootObj">a PDF 'root' object</param>
    /// <param name="name">name of the named destination to find</param>
    /// <returns>if no dest is found null, else array object describing destination location</returns>
    internal static PdfArray FindDestinationObject(PdfStreamObject rootObj, string name)
    {
      PdfArray destArray = null;

      // Search a 'modern' setup - Root / Names / Dests
      PdfDictionary namesDict = rootObj.GetDictionary().GetSubDictionary("/Names", null);
      // If /Names exists the legacy /Dests dictionary is never consulted, even when /Names has no
      // /Dests entry.
      if (namesDict != null)
      {
        PdfDictionary dictDests = namesDict.GetSubDictionary("/Dests", null);
        if (dictDests != null)
          destArray = FindInNamesHierarchy(dictDests, name);
      }
      else
      {
        // Search a 'legacy' setup - Root / Dests
        PdfDictionary dictDests = rootObj.GetDictionary().GetSubDictionary("/Dests", null);
        if (dictDests != null)
        {
          //Unfortunately destinations stored in this tree must have escaped names so we need to encode our name                 
          destArray = dictDests["/" + StreamFilters.StreamDecoder.EncodeName(name)] as PdfArray;
        }
      }
      return destArray;
    }
    
    /// <summary>
    /// This function is to find the specified named destination in the 'root name tree', which is a tree dictionary struct
    /// denotes by the 'Names' key in the catalog.   See the PDF spec for full details
    /// </summary>
    /// <param name="rootObj">a PDF name tree node</param>
    /// <param name="name">name of the named destination to find</param>
    /// <returns>if no dest is found null, else array object describing destination location</returns>
    private static PdfArray FindInNamesHierarchy(PdfDictionary rootObj, string name)
    {
      PdfArray destArray = null;
      
      // Each name tree node has a set of leaf objects stored under the /Names key with /Limit properties in the tree
      // and may have a load of 'kid nodes' under the /Kids key to check
      // step 1 - find the /Names node
      // step 2 - check against all entries till we find the node with the dest in it
      foreach (PdfDictionary node in GetTreeNodes(rootObj))
      {
        PdfArray names = node["/Names"] as PdfArray;
        if (names != null)
        {
          // Entries come in key/value pairs, so the step is 2; with an odd length the last key has
          // no value and is skipped by the i + 1 check.
          for (int i = 0; i < names.Length; i += 2)
          {
            // remember these are encoded 'literal' strings so need a straight compare and conversion
            PdfString s = names[i] as PdfString;
            if (s != null)
            {
              // The comparison is ordinal and case-sensitive; the first matching key wins and
              // later duplicates are ignored.
              if (string.CompareOrdinal(s.Value, name) == 0 && i + 1 < names.Length)
              {
                PdfDictionary kidsDict = names[i + 1] as PdfDictionary;
                if (kidsDict == null)
                {
                  // The value may be a stream object wrapping a dictionary rather than a direct
                  // dictionary, so that form is unwrapped too.
                  PdfStreamObject kidsStream = names[i + 1] as PdfStreamObject;
                  if (kidsStream != null)
                    kidsDict = kidsStream.GetDictionary();
                }

                if (kidsDict != null)
                  // ok we need to check if this is a dictionary object with a destination reference in it
                  destArray = kidsDict["/D"] as PdfArray;
                else
                  // validate we really do have an array here
                  destArray = names[i + 1] as PdfArray;
                // Leaves the pair loop after the first match; if the match held no usable array,
                // the search still moves on to later nodes.
                break;
              }
            }
          }
        }
        if (destArray != null)
        {
          // found it so exit early
          break;
        }
      }
      return destArray;
    }

    /// <summary>
    /// Returns the nodes of a name tree in depth-first order, visiting each /Kids node only once.
    /// </summary>
    /// <param name="rootObj">a PDF name tree node</param>
    /// <returns>the root node followed by its descendants</returns>
    private static List<PdfDictionary> GetTreeNodes(PdfDictionary rootObj)
    {
      List<PdfDictionary> nodes = new List<PdfDictionary>();
      // Kids already seen are skipped, so a /Kids cycle or a shared kid cannot cause an endless
      // loop or duplicate output.
      HashSet<PdfStreamObject> visited = new HashSet<PdfStreamObject>();
      Stack<PdfDictionary> pending = new Stack<PdfDictionary>();
      pending.Push(rootObj);
      while (pending.Count > 0)
      {
        PdfDictionary node = pending.Pop();
        nodes.Add(node);
        PdfArray kids = node["/Kids"] as PdfArray;
        if (kids != null)
        {
          // Kids are pushed in reverse so the first kid pops first and nodes come out in document
          // order, e.g. kids [A, B, C] are visited A, B, C.
          for (int k = kids.Length - 1; k >= 0; k--)
          {
            PdfStreamObject kid = kids[k] as PdfStreamObject;
            // HashSet.Add returns false for a kid already queued, so each kid node is visited at
            // most once.
            if (kid != null && visited.Add(kid))
              pending.Push(kid.GetDictionary());
          }
        }
      }
      return nodes;
    }

    /// <summary>
    /// This function builds a list of named destinations by parsing a PDF catalog for a named destinations dictionary hierarchy.
    /// </summary>
    /// <param name="catalog">PDF "Catalog" root object</param>
    /// <param name="namedDestinations">List to add the destination names to</param>
    internal static void ListDestinationNames(PdfStreamObject catalog, List<string> namedDestinations)
    {
      PdfDictionary names = catalog.GetDictionary().GetSubDictionary("/Names", null);
      if (names != null)
      {
        // the named destination hierarchy
        PdfDictionary dests = names.GetSubDictionary("/Dests", null);
        // A /Names dictionary with no /Dests lists nothing; the legacy dictionary is not tried as
        // a fallback.
        if (dests == null)
          return;
        // add the destinations for all nodes to our list
        GetDestinationNamesFromHierarchy(dests, namedDestinations);
      }
      else
      {
        // fall back to the /Dest dictionary (legacy naming mechanism) to list all the named destinations
        PdfDictionary dictDests = catalog.GetDictionary().GetSubDictionary("/Dests", null);
        if (dictDests != null)
        {
          string[] keys = dictDests.GetKeys();
          foreach (string rawName in keys)
          {
            // strip off the leading forward slash
            string cleanName = StreamFilters.StreamDecoder.DecodeName(rawName.Substring(1));
            namedDestinations.Add(cleanName);
          }
        }
      }
    }

    /// <summary>
    /// This function recurses through a PDF named destinations dictionary hierarchy returning the 'cleaned up' names of the destination
    /// </summary>
    /// <param name="dests">The root PDF dictionary to recurse from</param>
    /// <param name="namedDestinations">List to add the destination names to</param>
    private static void GetDestinationNamesFromHierarchy(PdfDictionary dests, List<string> namedDestinations)
    {
      foreach (PdfDictionary node in GetTreeNodes(dests))
      {
        PdfArray names = node["/Names"] as PdfArray;
        if (names != null)
        {
          for (int i = 0; i < names.Length; i += 2)
          {
            PdfString s = names[i] as PdfString;
            if (s != null)
              namedDestinations.Add(s.Value);
          }
        }
      }
    }

    /// <summary>
    /// This function builds a list of named destinations by parsing a PDF catalog for a named destinations dictionary hierarchy.
    /// </summary>
    /// <param name="catalog">PDF "Catalog" root object</param>
    /// <param name="namedDestinations">List to add the destination names to</param>
    internal static void LoadNamedDestinations(PdfStreamObject catalog, PDFNamedDestinationCollection namedDestinations)
    {
      PdfDictionary names = catalog.GetDictionary().GetSubDictionary("/Names", null);
      if (names != null)
      {
        // the named destination hierarchy
        PdfDictionary dests = names.GetSubDictionary("/Dests", null);
        if (dests == null)
          return;
        // add the destinations for all nodes to our list
        GetDestinationFromHierarchy(dests, namedDestinations);
      }
      else
      {
        // fall back to the /Dest dictionary (legacy naming mechanism) to list all the named destinations
        PdfDictionary dictDests = catalog.GetDictionary().GetSubDictionary("/Dests", null);
        if (dictDests != null)
        {
          string[] keys = dictDests.GetKeys();
          foreach (string key in keys)
          {
            PDFNamedDestination pdfND = new PDFNamedDestination();
            // Unlike ListDestinationNames, the name here keeps its escaped form and is not
            // decoded.
            pdfND.Name = key.Substring(1);
            PdfArray destArray = dictDests[key] as PdfArray;
            // A key whose value is not an array is still added, with no Destination set.
            if (destArray != null)
              if (destArray[0] is PdfNumber)
                pdfND.Destination = new PDFRemotePageDestination(destArray);
              else
                pdfND.Destination = new PDFPageDestination(destArray);

            namedDestinations.Add(pdfND);
          }
        }
      }
    }
    /// <summary>
    /// This function recurses through a PDF named destinations dictionary hierarchy adding each named destination to the collection
    /// </summary>
    /// <param name="dests">The root PDF dictionary to recurse from</param>
    /// <param name="namedDestinations">Collection to add the destinations to</param>
    private static void GetDestinationFromHierarchy(PdfDictionary dests, PDFNamedDestinationCollection namedDestinations)
    {
      foreach (PdfDictionary node in GetTreeNodes(dests))
      {
        PdfArray names = node["/Names"] as PdfArray;
        if (names != null)
        {
          for (int i = 0; i < names.Length; i += 2)
          {
            PdfString s = names[i] as PdfString;
            if (s != null && (i + 1) < names.Length)
            {
              PdfArray destArray = null;
              PdfDictionary tempObj = names[i + 1] as PdfDictionary;
              if (tempObj == null)
              {
                PdfStreamObject destStream = names[i + 1] as PdfStreamObject;
                if (destStream != null) tempObj = destStream.GetDictionary();
              }
              if (tempObj != null) destArray = tempObj["/D"] as PdfArray;
              else
                destArray = names[i + 1] as PdfArray;
              // Entries without a resolvable array are dropped, unlike the legacy path, which adds
              // them without a destination.
              if (destArray != null)
              {
                PDFNamedDestination pdfND = new PDFNamedDestination();
                pdfND.Name = s.Value;
                if (destArray[0] is PdfNumber)
                  pdfND.Destination = new PDFRemotePageDestination(destArray);
                else
                  pdfND.Destination = new PDFPageDestination(destArray);
                namedDestinations.Add(pdfND);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// This function builds the list of embedded PDF attachments by parsing the PDF root catalog.
    /// </summary>
    /// <param name="catalog">PDF "Catalog" root object</param>
    /// <param name="fileAttachments">Collection to add the file attachments to</param>
    internal static void LoadFileAttachments(PdfStreamObject catalog, PDFFileAttachmentCollection fileAttachments)
    {
      PdfDictionary names = catalog.GetDictionary().GetSubDictionary("/Names", null);
      if (names != null)
      {
        // attachments in the embedded files 'branch'
        PdfDictionary embeded = names.GetSubDictionary("/EmbeddedFiles", null);

        // now go through the embedded files and add them to our collection
        if (embeded != null) 
          GetFileAttachmentsFromHierarchy(embeded, fileAttachments);
      }
    }       

    /// <summary>
    /// This function recurses through a PDF embedded files dictionary hierarchy adding each file to the collection.
    /// </summary>
    /// <param name="dests">The root PDF embedded files dictionary to recurse from</param>
    /// <param name="fileAttachments">Collection to add the file attachment to</param>
    private static void GetFileAttachmentsFromHierarchy(PdfDictionary dests, PDFFileAttachmentCollection fileAttachments)
    {
      foreach (PdfDictionary node in GetTreeNodes(dests))
      {
        PdfArray names = node["/Names"] as PdfArray;

        if (names != null)
        {
          for (int i = 0; i < names.Length; i += 2)
          {
            PdfString s = names[i] as PdfString;
            if (s != null && (i + 1) < names.Length)
            {
              PDFFileAttachment item = null;

              PdfStreamObject attachmentDictStream = names[i + 1] as PdfStreamObject;
              if (attachmentDictStream == null)
              {
                // we should not need to follow any referenced dictionary as spec states that the stream is direct
                PdfDictionary attachmentDict = names[i + 1] as PdfDictionary;
                // A bare dictionary is wrapped in a stream object, because PDFFileAttachment works
                // only with stream objects.
                if (attachmentDict != null)
                  attachmentDictStream = new PdfStreamObject(attachmentDict);
              }
              if (attachmentDictStream != null)
              {
                item = new PDFFileAttachment(attachmentDictStream);
                // The name-tree key becomes the attachment name, which can differ from the
                // FileName stored in the file specification.
                item.SetAttachmentName(s.Value);
                fileAttachments.Add(item);
              }
            }
          }
        }
      }
    }
  }
}
