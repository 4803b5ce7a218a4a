/*
 * Loads an existing PDF from a path or a stream through a parser object, exposes its catalog,
 * security manager, document information and version, and pulls pages out as imported pages, page
 * contents or page box information. Page numbers throughout are zero-based indexes into the root
 * /Kids array, and string specifiers such as "0,2-4" are split into such indexes before each one
 * goes through a single-page extractor. Static helpers build on this: merging opens each source
 * and appends its pages, scripts and outline tree to a new document, splitting writes one document
 * per page, and encryption attaches a security manager to a reopened document. A stream opened
 * here from a path is owned and closed by Dispose or Close, while a caller-supplied stream is left
 * open. Link destinations inside extracted pages are re-pointed at the imported page objects, or
 * set to null when their target page was not extracted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Security;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Forms;
using Content;
using Encoding.Tables;
using BitSequences;
using App.Digest;

namespace GARSALIX.Components.PDF4NET.PDFFile
{
    /// <summary>
    /// PDF File. Used to load existing pdf files.
    /// </summary>
    public class PDFFile: IDisposable
    {
        /// <summary>
        /// OpenDocument replaces this with a fresh instance that has the load options set. Every
        /// page, catalog and security member reads through it, and Dispose sets it to null, after
        /// which those members cannot be used.
        /// </summary>
        private PdfDocumentWriter _parser;
        /// <summary>
        /// Empty for stream-loaded files. Dispose only closes _stream when this is non-empty, so a
        /// caller's stream stays open while a stream opened here from a path is closed.
        /// </summary>
        private string _fileName = "";
        private Stream _stream;
        /// <summary>
        /// Static, so the result of the last SerialNumber assignment applies to every instance in
        /// the process.
        /// </summary>
        private static bool _isValidSerial;
        /// <summary>
        /// Filled lazily by DocumentInformation and reused afterwards.
        /// </summary>
        private PDFDocumentInformation _documentInfo;

        /// <summary>
        /// Creates new instance of PDF File  
        /// </summary>
        internal PDFFile()
        {
            // Gives the instance a parser before any load; OpenDocument replaces it.
            _parser = new PdfDocumentWriter();
        }

        /// <summary>
        /// Parser
        /// </summary>
        internal PdfDocumentWriter Parser
        {
            get 
            {
                return _parser; 
            }
            set 
            { 
                _parser = value; 
            }
        }

        /// <summary>
        /// Is valid serial number.
        /// </summary>
        internal static bool IsValidSerialNumber
        {
            get
            {
                return _isValidSerial;
            }
            set
            {
                _isValidSerial = value;
            }
        }

        /// <summary>
        /// Serial number of the GARSALIX.Components.PDF4NET. Serial number must be set before using GARSALIX.Components.PDF4NET library.
        /// </summary>
        public static string SerialNumber
        {
            set
            {
                // The validator receives the value together with two embedded resource names, and
                // its boolean result overwrites the flag. Assigning a rejected value after an
                // accepted one therefore clears it.
                _isValidSerial = global::Masks.LicenseValidator.Validate( 
                    value, "GARSALIX.Components.PDF4NET.GARSALIX.Components.PDF4NET.License.GARSALIX.Components.PDF4NET.5.0.lic",
                    "GARSALIX.Components.PDF4NET.GARSALIX.Components.PDF4NET.License.GARSALIX.Components.PDF4NET.5.0.plsk");
            }
        }
        
        /// <summary>
        /// Pages count
        /// </summary>
        public int PagesCount
        {
            get
            {
                // The direct /Kids of the root page tree are counted: the parser flattens a nested
                // page tree on load, so they are the leaf pages.
                // Throws if the catalog has no /Pages dictionary.
                PDFDictionary pageTree = _parser.DocumentCatalog.Dictionary.GetDictionary("/Pages", null);
                // A page tree without /Kids reports zero pages.
                PDFArray kids = pageTree.GetArray("/Kids", null);
                return kids != null ? kids.Length : 0; 
            }
        }

        /// <summary>
        /// Document catalog.
        /// </summary>
        public PDFDictionary DocumentCatalog
        {
            get 
            {
                return _parser.DocumentCatalog.Dictionary;
            }
        }

        /// <summary>
        /// Security manager
        /// </summary>
        public PDFSecurityManager SecurityManager
        {
            get 
            {
                return _parser.SecurityManager;
            }
        }

        /// <summary>
        /// Document information.
        /// </summary>
        public PDFDocumentInformation DocumentInformation
        {
            get
            {
                // Wrapped once and cached. When the parser has no information dictionary, the
                // result is null and the check repeats on each call.
                if (_documentInfo == null && _parser.DocumentInformation != null)
                    _documentInfo = new PDFDocumentInformation(_parser.DocumentInformation);
                return _documentInfo;
            }
        }

        /// <summary>
        /// Document version.
        /// </summary>
        public PDFVersion PDFVersion
        {
            get
            {
                PDFVersion version = PDFVersion.Unknown;
                // Read from the catalog's /Version name, which carries a leading slash. A missing
                // entry yields "", and any value not listed below, such as "/2.0", leaves Unknown.
                switch (Parser.DocumentCatalog.Dictionary.GetText("/Version", ""))
                {
                    case "/1.0":
                        version = PDFVersion.Version10;
                        break;
                    case "/1.1":
                        version = PDFVersion.Version11;
                        break;
                    case "/1.2":
                        version = PDFVersion.Version12;
                        break;
                    case "/1.3":
                        version = PDFVersion.Version13;
                        break;
                    case "/1.4":
                        version = PDFVersion.Version14;
                        break;
                    case "/1.5":
                        version = PDFVersion.Version15;
                        break;
                    case "/1.6":
                        version = PDFVersion.Version16;
                        break;
                    case "/1.7":
                        version = PDFVersion.Version17;
                        break;
                }
                return version;
            }
        }

        /// <summary>
        /// Is file repaired.
        /// </summary>
        public bool IsRepaired
        {
            get
            {
                return _parser.IsRepaired;
            }
        }

        /// <summary>
        /// Loads PDF file.
        /// </summary>
        /// <param name="fileName">Path of PDF file.</param>
        /// <returns>PDF File.</returns>
        public static PDFFile FromFile( string fileName )
        {
            // The cast selects the load-options overload, which replaces null with default options
            // constructed with false.
            return FromFile( fileName, (PDFDocumentLoadOptions)null );            
        }

        /// <summary>
        /// Loads PDF file.
        /// </summary>
        /// <param name="fileName">Path of PDF file.</param>
        /// <param name="userPassword">User password in bytes.</param>
        /// <returns>PDF File.</returns>
        public static PDFFile FromFile(string fileName, byte[] userPassword)
        {
            // Read access with FileShare.Read lets other readers open the same file meanwhile. The
            // stream belongs to the returned object because the path is kept as its file name.
            Stream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            PDFDocumentLoadOptions loadOptions = new PDFDocumentLoadOptions( false );
            // Raw password bytes; the string overloads set UnicodePassword instead, and
            // OpenDocument hands both forms to the parser.
            loadOptions.Password = userPassword;
            
            // If parsing throws, OpenDocument closes the parser and this stream before rethrowing.
            PDFFile file = OpenDocument( fileName, stream, loadOptions, true );
            file._stream = stream;
            return file;
        }
        /// <summary>
        /// Loads PDF file.
        /// </summary>
        /// <param name="fileName">Path of PDF file</param>
        /// <param name="password">User password</param>
        /// <returns>PDF File.</returns>
        public static PDFFile FromFile(string fileName, string password) 
        {
            Stream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            PDFDocumentLoadOptions loadOptions = new PDFDocumentLoadOptions( false );
            // Stored as text; the byte overload shows how both forms reach the parser.
            loadOptions.UnicodePassword = password;

            PDFFile file = OpenDocument( fileName, stream, loadOptions, true );
            file._stream = stream;
            return file;
        }
        /// <summary>
        /// Loads PDF file.
        /// </summary>
        /// <param name="fileName">Path of PDF file.</param>
        /// <param name="loadOptions">Load options</param>
        /// <returns>PDF File.</returns>
        public static PDFFile FromFile( string fileName, PDFDocumentLoadOptions loadOptions )
        {
            // A null argument is accepted and replaced with default options.
            if( loadOptions == null ) loadOptions = new PDFDocumentLoadOptions( false );
            Stream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            PDFFile file = OpenDocument( fileName, stream, loadOptions, true );
            file._stream = stream;
            return file;
        }

        /// <summary>
        /// Loads PDF file.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <returns>PDF File.</returns>
        public static PDFFile FromStream( Stream stream )
        {
            // The cast selects the load-options overload, which supplies default options for null.
            return FromStream( stream, (PDFDocumentLoadOptions)null );            
        }

        /// <summary>
        /// Loads PDF file.
        /// </summary>
        /// <param name="stream">Input stream</param>
        /// <param name="userPassword">User password in bytes.</param>
        /// <returns>PDF File.</returns>
        public static PDFFile FromStream(Stream stream, byte[] userPassword)
        {
            PDFDocumentLoadOptions loadOptions = new PDFDocumentLoadOptions( false );
            loadOptions.Password = userPassword;

            // The empty file name marks the stream as the caller's, so neither Close nor a failed
            // parse disposes it.
            return OpenDocument( "", stream, loadOptions, true );
        }
        /// <summary>
        /// Loads PDF file.
        /// </summary>
        /// <param name="stream">Input stream</param>
        /// <param name="password">User password</param>
        /// <returns>PDF File.</returns>
        public static PDFFile FromStream(Stream stream, string password) 
        {
            PDFDocumentLoadOptions loadOptions = new PDFDocumentLoadOptions( false );
            loadOptions.UnicodePassword = password;

            return OpenDocument( "", stream, loadOptions, true );
        }
        /// <summary>
        /// Loads PDF file.
        /// </summary>
        /// <param name="stream">Input stream</param>
        /// <param name="loadOptions">Load options</param>
        /// <returns>PDF File.</returns>
        public static PDFFile FromStream( Stream stream, PDFDocumentLoadOptions loadOptions )
        {
            if( loadOptions == null ) loadOptions = new PDFDocumentLoadOptions( false );
            // Same ownership rule as the other stream overloads: the empty name keeps the stream
            // open after Close.
            return OpenDocument( "", stream, loadOptions, true );
        }

        #region IDisposable Members
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources. 
        /// </summary>
        public void Dispose()
        {
            // Releases the parser and, for path-loaded files, the stream. A second call finds the
            // fields already null and does nothing more.
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// Closes file stream and release all used resources.
        /// </summary>
        public void Close()
        {
            // Identical to Dispose.
            Dispose(true);
        }

        /// <summary>
        /// Extracts select page content from PDF file.
        /// </summary>
        /// <param name="pageNumber">Page number.</param>
        /// <returns>Page content.</returns>
        public PDFImportedContent ExtractPageContent(int pageNumber)
        {
            // Keeps unused resources by default.
            return ExtractPageContent( pageNumber, false );
        }

        /// <summary>
        /// Extracts page content from PDF file.
        /// </summary>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="removeUnusedResources">Removes unused XObjects, patterns, fonts and shadings from page content.</param>
        /// <returns>Page content.</returns>
        public PDFImportedContent ExtractPageContent( int pageNumber, bool removeUnusedResources )
        {
            // The page count is read again here instead of through PagesCount. Indexes must lie in
            // 0..count-1, so with 5 pages an index of 5 is rejected.
            PDFDictionary pageTree = _parser.DocumentCatalog.Dictionary.GetDictionary("/Pages", null);
            PDFArray kids = pageTree.GetArray( "/Kids", null );
            int pagesLen = kids != null ? kids.Length : 0;
            
            if( pageNumber < 0 || pageNumber >= pagesLen )
                throw new ArgumentOutOfRangeException( "pageNumber", "pageNumber cannot be less than zero or greater than number of pages in the file." );

            // This is a parser-wide setting. It is assigned on every call so the flag from a
            // previous extraction does not carry over.
            _parser.RemoveUnusedResources = removeUnusedResources;
            PDFCosObject pageDictionary = _parser.GetDocumentPage( pageNumber );
            PDFImportedContent content = new PDFImportedContent(pageDictionary.Dictionary);
            // Separation info is built only when the page has a /SeparationInfo entry. It receives
            // the whole /Kids array together with the page's entry.
            if (pageDictionary.Dictionary["/SeparationInfo"] != null)
            {
                PDFDictionary dict = pageDictionary.Dictionary.GetDictionary("/SeparationInfo", null);
                PDFSeparationInfo sepInfo = new PDFSeparationInfo( kids, dict );
                content.SeparationInfo = sepInfo;
            }

            return content;
        }

        /// <summary>
        /// Extracts pages content from PDF file.
        /// </summary>
        /// <param name="pageNumbers">Page number specifier in format 1,4-6,9,12-14</param>
        /// <returns>Pages content.</returns>
        public PDFImportedContent[] ExtractPagesContent( string pageNumbers )
        {
            return ExtractPagesContent( pageNumbers, false );
        }

        /// <summary>
        /// Extracts pages content from PDF file.
        /// </summary>
        /// <param name="pageNumbers">Page number specifier in format 1,4-6,9,12-14</param>
        /// <param name="removeUnusedResources">Removes unused XObjects, patterns, fonts and shadings from page content.</param>
        /// <returns>Pages content.</returns>
        public PDFImportedContent[] ExtractPagesContent( string pageNumbers, bool removeUnusedResources )
        {
            // Items are split on commas and trimmed, and each number is passed straight on as a
            // zero-based index. For "0, 2-3" the items are "0" and "2-3", giving pages 0, 2 and 3
            // in that order. Repeated or overlapping items are extracted again.
            string[] parts = pageNumbers.Split( new char[]{','});
            List<PDFImportedContent> contents = new List<PDFImportedContent>();
            for (int i = 0; i < parts.Length; i++)
            {
                string itm = parts[i].Trim();
                // A dash anywhere makes the item a range. A leading minus, as in "-1", leaves an
                // empty start, which fails to parse and ends in FormatException.
                int part2 = itm.IndexOf( "-" );
                
                if( part2 != -1 )
                {
                    int startPage;
                    int endPage;

                    try
                    {
                        startPage = int.Parse( itm.Substring( 0, part2 ));
                        // Everything after the first dash is taken as the end, so "2-3-4" gives
                        // "3-4", which fails to parse.
                        endPage = int.Parse( itm.Substring( part2 + 1, itm.Length - part2 - 1 ));
                    }
                    catch
                    {
                        throw new FormatException( "Invalid page number specifier." );
                    }

                    // The range is inclusive; a reversed range such as "5-2" yields no pages and
                    // no error.
                    for (int pageNum = startPage; pageNum <= endPage; pageNum++)
                    {
                        // An out-of-range number inside a range reaches ExtractPageContent and
                        // raises its ArgumentOutOfRangeException unchanged.
                        PDFImportedContent content = ExtractPageContent( pageNum, removeUnusedResources );
                        contents.Add( content );
                    }
                }
                else
                {
                    try
                    {
                        int pageNum = int.Parse( itm );
                        PDFImportedContent content = ExtractPageContent( pageNum, removeUnusedResources );
                        contents.Add( content );
                    }
                    catch
                    {
                        throw new FormatException( "Invalid page number specifier." );
                    }
                }
            }

            return contents.ToArray();
        }

        /// <summary>
        /// Extracts pages content from PDF file.
        /// </summary>
        /// <returns>Pages content.</returns>
        public PDFImportedContent[] ExtractPagesContent()
        {
            return ExtractPagesContent(false);
        }

        /// <summary>
        /// Extracts pages content from PDF file.
        /// </summary>
        /// <returns>Pages content.</returns>
        public PDFImportedContent[] ExtractPagesContent(bool removeUnusedResources)
        {
            // One entry per page, extracted in order from 0 to n-1; an empty page tree gives an
            // empty array.
            PDFImportedContent[] contents = new PDFImportedContent[PagesCount];
            for (int i = 0; i < contents.Length; i++ )
                contents[i] = ExtractPageContent( i, removeUnusedResources );
            return contents;
        }

        /// <summary>
        /// Extracts page from PDF file.
        /// </summary>
        /// <param name="pageNumber">Page number.</param>
        /// <returns>Page.</returns>
        /// <remarks>
        /// Please note that only one page returned by this function contains data of the opened file. These data area automatically 
        /// linked and all imported pages share the same physical data of the opened file. Be sure not to close the opened file
        /// before you have finished all operations with it.
        /// </remarks>
        public PDFImportedPage ExtractPage(int pageNumber)
        {
            // Keeps unused resources by default.
            return ExtractPage(pageNumber, false);
        }

        /// <summary>
        /// Extracts page from PDF file.
        /// </summary>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="removeUnusedResources">Removes unused XObjects, patterns, fonts and shadings from page content.</param>
        /// <returns>Page.</returns>
        public PDFImportedPage ExtractPage(int pageNumber, bool removeUnusedResources)
        {
            // Passing true nulls the page target of each link on this page, because a lone page
            // has no imported siblings to point to.
            PDFImportedPage importedPage = ExtractImportedPage(pageNumber, removeUnusedResources, true);
            // Called after extraction is complete; the multi-page paths call it only after all
            // pages are extracted and their links fixed.
            _parser.EndExtractingPages();
            return importedPage;
        }

        /// <summary>
        /// Extracts pages content from PDF file.
        /// </summary>
        /// <param name="pageNumbers">Page number specifier in format 1,4-6,9,12-14</param>
        /// <returns>Pages content.</returns>
        public PDFImportedPage[] ExtractPages(string pageNumbers)
        {
            return ExtractPages(pageNumbers, false);
        }

        /// <summary>
        /// Extracts pages content from PDF file.
        /// </summary>
        /// <param name="pageNumbers">Page number specifier in format 1,4-6,9,12-14</param>
        /// <param name="removeUnusedResources">Removes unused XObjects, patterns, fonts and shadings from page content.</param>
        /// <returns>Pages content.</returns>
        public PDFImportedPage[] ExtractPages(string pageNumbers, bool removeUnusedResources)
        {
            // The specifier is parsed the same way as in ExtractPagesContent, but extraction stays
            // outside the try. An out-of-range single index therefore raises
            // ArgumentOutOfRangeException rather than FormatException.
            string[] parts = pageNumbers.Split(new char[] { ',' });
            List<PDFImportedPage> pages = new List<PDFImportedPage>();
            for (int i = 0; i < parts.Length; i++)
            {
                string itm = parts[i].Trim();
                int part2 = itm.IndexOf("-");

                if (part2 != -1)
                {
                    int startPage;
                    int endPage;

                    try
                    {
                        startPage = int.Parse(itm.Substring(0, part2));
                        endPage = int.Parse(itm.Substring(part2 + 1, itm.Length - part2 - 1));
                    }
                    catch
                    {
                        throw new FormatException("Invalid page number specifier.");
                    }

                    for (int pageNum = startPage; pageNum <= endPage; pageNum++)
                    {
                        // Passes false because links are fixed for the whole set afterwards by
                        // ClearLinkTargets, which needs every imported page present.
                        PDFImportedPage importedPage = ExtractImportedPage(pageNum, removeUnusedResources, false);
                        pages.Add(importedPage);
                    }
                }
                else
                {
                    int pageNum = 0;
                    try
                    {
                        pageNum = int.Parse(itm);
                    }
                    catch
                    {
                        throw new FormatException("Invalid page number specifier.");
                    }

                    PDFImportedPage importedPage = ExtractImportedPage(pageNum, removeUnusedResources, false);
                    pages.Add(importedPage);
                }
            }

            PDFImportedPage[] importedPages = pages.ToArray();
            // Runs before EndExtractingPages. With pages 2-3 extracted, a link on page 2 that
            // targets page 3 now points at the imported page 3, while one targeting page 5 is set
            // to null.
            ClearLinkTargets(importedPages);

            _parser.EndExtractingPages();
            return importedPages;
        }

        /// <summary>
        /// Extracts pages content from PDF file.
        /// </summary>
        /// <returns>Pages content.</returns>
        public PDFImportedPage[] ExtractPages()
        {
            return ExtractPages(false);
        }

        /// <summary>
        /// Extracts pages content from PDF file.
        /// </summary>
        /// <returns>Pages content.</returns>
        public PDFImportedPage[] ExtractPages(bool removeUnusedResources)
        {
            // Sized from PagesCount, so every page is extracted in order.
            PDFImportedPage[] pages = new PDFImportedPage[PagesCount];
            for (int i = 0; i < pages.Length; i++)
                pages[i] = ExtractImportedPage(i, removeUnusedResources, false);
            // Links between these pages are kept, and links to anything else are nulled.
            ClearLinkTargets(pages);
            _parser.EndExtractingPages();
            return pages;
        }

        /// <summary>
        /// Extracts pages from PDF file.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="startPage">Start page.</param>
        /// <param name="endPage">End page.</param>
        /// <returns>Pages.</returns>
        public static PDFImportedPage[] ExtractPages(string fileName, int startPage, int endPage)
        {
            // Builds a "start-end" specifier from the two zero-based indexes, so a start greater
            // than the end returns an empty array.
            string pageNums = startPage + "-" + endPage;
            // Opened with default options and closed before the pages are returned.
            PDFFile srcFile = FromFile(fileName);
            PDFImportedPage[] importedPages = srcFile.ExtractPages(pageNums);
            srcFile.Close();
            return importedPages;
        }

        /// <summary>
        /// Extracts select page information from PDF file.
        /// </summary>
        /// <param name="pageNumber">Page number.</param>
        /// <returns>Page information.</returns>
        public PDFImportedPageInfo ExtractPageInfo( int pageNumber )
        {
            PDFDictionary pageTree = _parser.DocumentCatalog.Dictionary.GetDictionary("/Pages", null);
            PDFArray kids = pageTree.GetArray( "/Kids", null );
            int pagesLen = kids != null ? kids.Length : 0;
            
            // Same zero-based bounds check as the other single-page extractors.
            if( pageNumber < 0 || pageNumber >= pagesLen )
                throw new ArgumentOutOfRangeException( "pageNumber", "pageNumber cannot be less than zero or greater than number of pages in the file." );

            // These keys are handed to the parser, and every value read below comes from this
            // list.
            string[] pageParams = new string[] { "/Rotate", "/MediaBox", "/CropBox", "/ArtBox", "/TrimBox", "/BleedBox", "/SeparationInfo" };

			PDFCosObject pageDictionary = _parser.GetDocumentPageInformation( pageNumber, pageParams );
            
            PDFSeparationInfo sepInfo = null;
            if (pageDictionary.Dictionary["/SeparationInfo"] != null)
            {
                PDFDictionary dict = pageDictionary.Dictionary.GetDictionary( "/SeparationInfo", null );
                sepInfo = new PDFSeparationInfo( kids, dict );
            }

            // A missing /Rotate means 0. The value -90 is mapped to the equivalent 270 before the
            // cast, while other values such as 90 or 180 are cast as they are.
            int rotateAngle = pageDictionary.Dictionary.GetInt( "/Rotate", 0 );
            if( rotateAngle == -90 ) rotateAngle = 270;
            PDFRotationMode rotationMode = (PDFRotationMode)rotateAngle;

            // Each box stays null when the returned page lacks it. No fallback, such as CropBox
            // defaulting to MediaBox, is applied here.
            PDFRectangle pageSize = null;
            PDFArray mediaBox = pageDictionary.Dictionary.GetArray( "/MediaBox", null );
            if( mediaBox != null )
                pageSize = new PDFRectangle( mediaBox );

            PDFRectangle cropBox = null;
            PDFArray cropBoxArr = pageDictionary.Dictionary.GetArray( "/CropBox", null );
            if( cropBoxArr != null )
                cropBox = new PDFRectangle( cropBoxArr );

            PDFRectangle artBox = null;
            PDFArray artBoxArr = pageDictionary.Dictionary.GetArray( "/ArtBox", null );
            if( artBoxArr != null )
                artBox = new PDFRectangle( artBoxArr );

            PDFRectangle trimBox = null;
            PDFArray trimBoxArr = pageDictionary.Dictionary.GetArray( "/TrimBox", null );
            if( trimBoxArr != null )
                trimBox = new PDFRectangle( trimBoxArr );

            PDFRectangle bleedBox = null;
            PDFArray bleedBoxArr = pageDictionary.Dictionary.GetArray( "/BleedBox", null );
            if( bleedBoxArr != null )
                bleedBox = new PDFRectangle( bleedBoxArr );
            
            return new PDFImportedPageInfo( rotationMode, pageSize, cropBox, artBox, trimBox, bleedBox, sepInfo );
        }

        /// <summary>
        /// Extracts pages information from PDF file.
        /// </summary>
        /// <param name="pageNumbers">Page number specifier in format 1,4-6,9,12-14</param>
        /// <returns>Pages information.</returns>
        public PDFImportedPageInfo[] ExtractPagesInfo( string pageNumbers )
        {
            // The specifier is parsed as in the other extractors, but an unparsable number raises
            // ArgumentOutOfRangeException instead of FormatException. Out-of-range indexes are
            // reported by ExtractPageInfo.
            string[] parts = pageNumbers.Split( new char[]{','});
            List<PDFImportedPageInfo> pages = new List<PDFImportedPageInfo>();
            for (int i = 0; i < parts.Length; i++)
            {
                string itm = parts[i].Trim();
                int part2 = itm.IndexOf( "-" );
                
                if( part2 != -1 )
                {
                    int startPage;
                    int endPage;

                    try
                    {
                        startPage = int.Parse( itm.Substring( 0, part2 ));
                        endPage = int.Parse( itm.Substring( part2 + 1, itm.Length - part2 - 1 ));
                    }
                    catch
                    {
                        throw new ArgumentOutOfRangeException( "Invalid page number specifier." );
                    }

                    // The range is inclusive; a reversed range adds nothing.
                    for (int pageNum = startPage; pageNum <= endPage; pageNum++)
                    {
                        PDFImportedPageInfo page = ExtractPageInfo( pageNum );
                        pages.Add( page );
                    }
                }
                else
                {
                    int pageNum = 0;
                    try
                    {
                        pageNum = int.Parse( itm );
                    }
                    catch
                    {
                        throw new ArgumentOutOfRangeException( "Invalid page number specifier." );
                    }

                    PDFImportedPageInfo page = ExtractPageInfo( pageNum );
                    pages.Add( page );
                }
            }

            return pages.ToArray();
        }

        /// <summary>
        /// Gets JavaScript codes from the file.
        /// </summary>
        /// <returns>JavaScripts.</returns>
        public PDFJavaScriptCollection GetJavaScripts()
        {
            // Returns null rather than an empty collection when the catalog has no /Names
            // dictionary or /Names has no /JavaScript entry. Callers such as MergeFiles check for
            // null.
            PDFJavaScriptCollection javaScripts = null;
            PDFCosObject catalog = Parser.DocumentCatalog;
            PDFDictionary names = catalog.Dictionary.GetDictionary( "/Names", null );
            if( names != null )
            {
                // Only used as a presence test; the collection below is built from the catalog
                // itself.
                PDFCosObject jsMap = names.GetCosObject( "/JavaScript", null );
                if( jsMap != null )
                    javaScripts = new PDFJavaScriptCollection( catalog );
            }

            return javaScripts;
        }

        /// <summary>
        /// Gets page labels which overrides default page numbers.
        /// </summary>
        /// <returns>Page numbering ranges.</returns>
        public PDFPageNumberingRangeCollection GetPageNumberingRanges()
        {
            // A new collection over the catalog is created on every call.
            return new PDFPageNumberingRangeCollection( Parser.DocumentCatalog );
        }

        /// <summary>
        /// Merges pdf files together.
        /// </summary>
        /// <param name="destFileName">Destination file name.</param>
        /// <param name="srcFileNames">Source file names to merge together.</param>
        public static void MergeFiles(string destFileName, string[] srcFileNames)
        {
            MergeFiles( destFileName, srcFileNames, false );
        }

        /// <summary>
        /// Merges pdf files together.
        /// </summary>
        /// <param name="destFileName">Destination file name.</param>
        /// <param name="srcFileNames">Source file names to merge together.</param>
        /// <param name="enableFastWebView">Enables fast web viewing optimization.</param>
        public static void MergeFiles(string destFileName, string[] srcFileNames, bool enableFastWebView)
        {
            // Builds the merged document in memory, saves it to the path and disposes it.
            PDFDocument destFile = MergeFiles(srcFileNames);
            destFile.Save( destFileName );

            destFile.Dispose();
        }
        /// <summary>
        /// Merges pdf files together and returns the resultant file.
        /// </summary>
        /// <param name="srcFileNames">Source file names to merge together.</param>
        /// <returns>Merged file.</returns>
        public static PDFDocument MergeFiles(string[] srcFileNames)
        {
            // At least two entries are required, but null or blank names are skipped below. Two
            // blank names therefore pass this check and produce a document with no pages.
            if (srcFileNames == null || srcFileNames.Length < 2)
                throw new ArgumentException("Source files parameter can not be null and it must contain at least 2 files.", "srcFileNames");

            PDFDocument destFile = new PDFDocument();
            // JavaScript loading is switched on so the sources' scripts can be copied. One options
            // object is shared by every source.
            PDFDocumentLoadOptions loadOptions = new PDFDocumentLoadOptions();
	        loadOptions.LoadJavaScript = true;
            for (int i = 0; i < srcFileNames.Length; i++)
            {
                if (srcFileNames[i] != null && srcFileNames[i].Trim() != "")
                {
                    PDFFile srcFile = FromFile(srcFileNames[i], loadOptions);
                    // All pages of the source, whose links already point at each other through
                    // ExtractPages.
                    PDFImportedPage[] pages = srcFile.ExtractPages();
                    for (int pageCounter = 0; pageCounter < pages.Length; pageCounter++)
                        destFile.Pages.Add(pages[pageCounter]);

                    PDFJavaScriptCollection javaScripts = srcFile.GetJavaScripts();
                    if (javaScripts != null && javaScripts.Count > 0)
                    {
                        for (int counter = 0; counter < javaScripts.Count; counter++)
                            destFile.JavaScripts.Add(javaScripts[counter]);
                    }

                    // The destination's /Outlines object. When it is missing, EmbedOutlines
                    // returns at once and the source outline is dropped.
                    PDFCosObject destOutlines = destFile.File.Parser.DocumentCatalog.Dictionary.GetCosObject("/Outlines", null);
                    PDFDictionary srcOutlines = srcFile.Parser.DocumentCatalog.Dictionary.GetDictionary("/Outlines", null);
                    // The imported pages are passed along so outline destinations can be
                    // re-pointed at them.
                    if( srcOutlines != null )
                        EmbedOutlines( destOutlines, srcOutlines, pages );
                    // Closed after its pages, scripts and outlines have been appended.
                    srcFile.Close();
                }
            }

            return destFile;
        }

        /// <summary>
        /// Merges pdf files together.
        /// </summary>
        /// <param name="destFile">Destination file name.</param>
        /// <param name="srcFiles">Source file names to merge together.</param>
        public static void MergeFiles(Stream destFile, Stream[] srcFiles)
        {
            MergeFiles(destFile, srcFiles, false);
        }

        /// <summary>
        /// Merges pdf files together.
        /// </summary>
        /// <param name="destFile">Destination file name.</param>
        /// <param name="srcFiles">Source file names to merge together.</param>
        /// <param name="enableFastWebView">Enables fast web viewing optimization.</param>
        public static void MergeFiles(Stream destFile, Stream[] srcFiles, bool enableFastWebView)
        {
            PDFDocument destDocument = MergeFiles(srcFiles);
            // Saves to the caller's stream with the fast web view flag, then disposes the merged
            // document.
            destDocument.Save(destFile, enableFastWebView);

            destDocument.Dispose();
        }
        /// <summary>
        /// Merges pdf files together and returns the resultant file.
        /// </summary>
        /// <param name="srcFiles">Source file names to merge together.</param>
        /// <returns>Merged file.</returns>
        public static PDFDocument MergeFiles(Stream[] srcFiles)
        {
            // Null entries are skipped below, so the two-stream minimum also counts null entries.
            if (srcFiles == null || srcFiles.Length < 2)
                throw new ArgumentException("Source files parameter can not be null and it must contain at least 2 streams.", "srcFiles");

            PDFDocument destFile = new PDFDocument();
            PDFDocumentLoadOptions loadOptions = new PDFDocumentLoadOptions();
            loadOptions.LoadJavaScript = true;
            for (int i = 0; i < srcFiles.Length; i++)
            {
                if (srcFiles[i] != null)
                {
                    // Loaded with an empty file name, so Close leaves each source stream open for
                    // the caller.
                    PDFFile srcFile = FromStream(srcFiles[i], loadOptions);
                    PDFImportedPage[] pages = srcFile.ExtractPages();
                    for (int pageCounter = 0; pageCounter < pages.Length; pageCounter++)
                        destFile.Pages.Add(pages[pageCounter]);

                    PDFJavaScriptCollection javaScripts = srcFile.GetJavaScripts();
                    if (javaScripts != null && javaScripts.Count > 0)
                    {
                        for (int counter = 0; counter < javaScripts.Count; counter++)
                            destFile.JavaScripts.Add(javaScripts[counter]);
                    }

                    PDFCosObject destOutlines = destFile.File.Parser.DocumentCatalog.Dictionary.GetCosObject("/Outlines", null);
                    PDFDictionary srcOutlines = srcFile.Parser.DocumentCatalog.Dictionary.GetDictionary("/Outlines", null);
                    if (srcOutlines != null)
                        EmbedOutlines(destOutlines, srcOutlines, pages);
                    srcFile.Close();
                }
            }

            return destFile;
        }

        /// <summary>
        /// Encrypts pdf file.
        /// </summary>
        /// <param name="securityManager">Security manager to secure the file.</param>
        /// <param name="srcFileName">Source file name.</param>
        /// <param name="destFileName">Destination file name.</param>
        public static void EncryptFile(PDFSecurityManager securityManager, string srcFileName, string destFileName)
        {
            PDFDocument destDocument = EncryptFile(securityManager, srcFileName);
            destDocument.Save( destFileName );

            destDocument.Dispose();
        }

        /// <summary>
        /// Encrypts pdf file and returns the resultant file which can be saved using Save method later.
        /// </summary>
        /// <param name="securityManager">Security manager to secure the file.</param>
        /// <param name="srcFileName">Source file name.</param>
        /// <returns>encrypted file.</returns>
        public static PDFDocument EncryptFile(PDFSecurityManager securityManager, string srcFileName)
        {
            // Reopens the source by path and attaches the security manager. The overload that
            // takes a destination name saves the document and disposes it.
            PDFDocument destFile = new PDFDocument(srcFileName);
            destFile.SecurityManager = securityManager;
            return destFile;
        }
        /// <summary>
        /// Splits pdf file into pages.
        /// </summary>
        /// <param name="srcFileName">Source file name.</param>
        /// <param name="destFileName">Destination file name.</param>
        public static void SplitFile(string srcFileName, string destFileName)
        {
            PDFFile fl = FromFile(srcFileName);
            // Braces in the name are swapped for marker strings so that string.Format below treats
            // only the inserted index as a placeholder. The braces are restored for each page.
            destFileName = destFileName.Replace("{", "#1#1#");
            destFileName = destFileName.Replace("}", "#2#2#");

            // "out.pdf" becomes "out{0:000}.pdf", written as out000.pdf, out001.pdf and so on. The
            // check is case-sensitive, so "out.PDF" becomes "out.PDF{0:000}.pdf".
            if (destFileName.EndsWith(".pdf")) destFileName = destFileName.Insert(destFileName.Length - 4, "{0:000}");
            else destFileName += "{0:000}.pdf";

            for (int k = 0; k < fl.PagesCount; k++)
            {
                // Each page is extracted alone, so its link targets are nulled.
                PDFImportedPage page = fl.ExtractPage(k);
                PDFDocument newFile = new PDFDocument();
                newFile.Pages.Add(page);
                // k is zero-based. The format 000 is a minimum width, so a file with more than
                // 1000 pages produces four-digit numbers from page index 1000 on.
                string fileName = string.Format(destFileName, k);
                fileName = fileName.Replace("#1#1#", "{");
                fileName = fileName.Replace("#2#2#", "}");
                newFile.Save(fileName);
                newFile.Dispose();
                newFile = null;
            }
            // The source is closed only after every page file has been saved.
            fl.Close();
        }
        #region static Methods        
        internal static PDFFile OpenDocument( string fileName, Stream stream, PDFDocumentLoadOptions loadOptions, bool isSourceObjectIdRequired )
        {
            // All FromFile and FromStream overloads, and through them the static helpers, load
            // documents through this method.
            PDFFile file = new PDFFile();
            file._fileName = fileName;
            file._stream = stream;

            // A fresh parser replaces the one created by the constructor, and its load options are
            // set before parsing.
            file._parser = new PdfDocumentWriter();
            file._parser.LoadOptions = loadOptions;
            try
            {
                // Both password forms are passed; the overloads set one form and leave the other
                // at its default.
                file._parser.Parse(stream, loadOptions.Password, loadOptions.UnicodePassword);

            }
            catch
            {
                // Streams arrive with "" rather than null, so this condition holds for every
                // caller. Close releases the parser and, for path-loaded files, the stream; then
                // the bare throw rethrows the original exception.
                if( fileName != null )
                    file.Close();

                throw;
            }

            return file;
        }
        #endregion

        /// <summary>
        /// Releases the parser first, then the stream, but the stream only when it was opened from
        /// a path (non-empty file name). Fields are nulled so a repeated call skips them.
        /// </summary>
        private void Dispose( bool disposing )
        {
            if( _parser != null )
            {
                _parser.Dispose();
                _parser = null;
            }

            if( _stream != null && _fileName != "" )
            {
                _stream.Dispose();
                _stream = null;
            }
        }
        /// <summary>
        /// Shared by ExtractPage and the multi-page ExtractPages overloads. It validates the
        /// zero-based index the same way as the other extractors.
        /// </summary>
        internal PDFImportedPage ExtractImportedPage(int pageNumber, bool removeUnusedResources, bool clearLinkTargets)
        {
            PDFDictionary pageTree = _parser.DocumentCatalog.Dictionary.GetDictionary("/Pages", null);
            PDFArray kids = pageTree.GetArray("/Kids", null);
            int pagesLen = kids != null ? kids.Length : 0;

            if (pageNumber < 0 || pageNumber >= pagesLen)
                throw new ArgumentOutOfRangeException("pageNumber", "pageNumber cannot be less than zero or greater than number of pages in the file.");

            // Parser-wide flag, reset on every call like in ExtractPageContent.
            _parser.RemoveUnusedResources = removeUnusedResources;
            PDFCosObject pageDictionary = _parser.GetDocumentPage(pageNumber);
            // Wraps the page object and imports its annotations. Form widgets are then bound to
            // the catalog's /AcroForm, which is null when the catalog has none.
            PDFImportedPage page = new PDFImportedPage( pageDictionary, true);
            page.ImportAnnotations(true);
            PDFDictionary acroForm = _parser.DocumentCatalog.Dictionary.GetDictionary("/AcroForm", null);
            page.BindAcroFormWidgets(acroForm);
            #region Separation info
            if (pageDictionary.Dictionary["/SeparationInfo"] != null)
            {
                PDFDictionary dict = pageDictionary.Dictionary.GetDictionary("/SeparationInfo", null);
                PDFSeparationInfo sepInfo = new PDFSeparationInfo(kids, dict);
                page.SeparationInfo = sepInfo;
            }
            #endregion

            // Used only by the single-page path. Every link destination loses its page target
            // (element 0) because no other imported page exists to point to, whereas
            // ClearLinkTargets remaps targets for multi-page sets.
            if (clearLinkTargets)
            {
                PDFArray annots = pageDictionary.Dictionary.GetArray("/Annots", null);
                if (annots != null)
                {
                    for (int i = 0; i < annots.Length; i++)
                    {
                        PDFDictionary annot = annots.GetDictionary(i);
                        if (annot != null)
                        {
                            string annotType = annot.GetText("/Subtype", "");
                            if (annotType == "/Link")
                            {
                                // A direct /Dest array is used first; otherwise the /D array of
                                // the /A action.
                                PDFArray dest = annot.GetArray("/Dest", null);
                                if (dest == null)
                                {
                                    PDFDictionary actionDict = annot.GetDictionary("/A", null);
                                    if (actionDict != null)
                                        dest = actionDict.GetArray("/D", null);
                                }
                                if (dest != null)
                                    dest[0] = new PDFNull();
                            }
                        }
                    }
                }
            }

            return page;
        }
        /// <summary>
        /// Appends copies of the source outline items (with their sub items) to the destination
        /// outlines. A destination that points to a page of the source is pointed to the imported
        /// copy of that page, or to null when the page was not imported.
        /// </summary>
        private static void EmbedOutlines(PDFCosObject destOutlines, PDFDictionary srcOutlines, PDFImportedPage[] pages)
        {
            // Without a destination /Outlines object nothing is copied.
            if (destOutlines == null)
                return;
            // Walks the source's top-level items from /First along /Next, appending each copy
            // after the destination's current /Last.
            for (PDFCosObject item = srcOutlines.GetCosObject("/First", null); item != null; item = item.Dictionary.GetCosObject("/Next", null))
            {
                PDFCosObject copy = CopyOutlineItem(item, pages);
                // Re-read on each pass because the previous iteration's copy has become the new
                // /Last.
                PDFCosObject last = destOutlines.Dictionary.GetCosObject("/Last", null);
                copy.Dictionary.SetCosObject("/Parent", destOutlines);
                if (last == null)
                    destOutlines.Dictionary.SetCosObject("/First", copy);
                else
                {
                    last.Dictionary.SetCosObject("/Next", copy);
                    copy.Dictionary.SetCosObject("/Prev", last);
                }
                destOutlines.Dictionary.SetCosObject("/Last", copy);
                // Incremented once per top-level item appended: with /Count 2 and two source items
                // it becomes 4. Descendants of the copies are not added to this count.
                destOutlines.Dictionary.SetInteger("/Count", destOutlines.Dictionary.GetInt("/Count", 0) + 1);
            }
        }

        private static PDFCosObject CopyOutlineItem(PDFCosObject item, PDFImportedPage[] pages)
        {
            // The copy starts from the item's dictionary obtained through GetSelf. Its tree links
            // are then removed and rebuilt by the caller and by the child loop below.
            PDFCosObject copy = new PDFCosObject(item.Dictionary.GetSelf() as PDFDictionary);
            foreach (string key in new string[] { "/Parent", "/Prev", "/Next", "/First", "/Last" })
                copy.Dictionary.RemoveItem(key);
            PDFDictionary action = copy.Dictionary.GetDictionary("/A", null);
            // A direct /Dest takes precedence over the action's /D.
            PDFArray dest = copy.Dictionary.GetArray("/Dest", null) ?? (action != null ? action.GetArray("/D", null) : null);
            if (dest != null && dest.Length > 0)
            {
                IndirectReference pageReference = dest[0] as IndirectReference;
                PDFCosObject pageObject = dest[0] as PDFCosObject;
                // The target page is identified by the object id it had in the source file,
                // whether element 0 holds a reference or a resolved object; anything else gives
                // -1.
                long pageId = pageReference != null ? pageReference.RefObjectId : pageObject != null ? pageObject.SourceObjectID : -1;
                // Set to null first so that a page which was not imported leaves the destination
                // null.
                dest[0] = new PDFNull();
                // The loop does not stop at a match, so if the same source page was imported
                // twice, the last copy wins. With pages 0 and 2 imported, an outline item pointing
                // to source page 1 ends up null.
                for (int i = 0; i < pages.Length; i++)
                    if (pageId != -1 && pages[i].GraphicsContainerObject.SourceObjectID == pageId)
                        dest[0] = pages[i].GraphicsContainerObject;
            }
            PDFCosObject previous = null;
            // Children are copied recursively in order and linked into a fresh /First to /Last
            // chain under the copy; their own /Count values are kept as copied.
            for (PDFCosObject child = item.Dictionary.GetCosObject("/First", null); child != null; child = child.Dictionary.GetCosObject("/Next", null))
            {
                PDFCosObject childCopy = CopyOutlineItem(child, pages);
                childCopy.Dictionary.SetCosObject("/Parent", copy);
                if (previous == null)
                    copy.Dictionary.SetCosObject("/First", childCopy);
                else
                {
                    previous.Dictionary.SetCosObject("/Next", childCopy);
                    childCopy.Dictionary.SetCosObject("/Prev", previous);
                }
                copy.Dictionary.SetCosObject("/Last", childCopy);
                previous = childCopy;
            }
            return copy;
        }

        /// <summary>
        /// Runs over the full set of pages extracted in one call, so links between them are kept
        /// while links to anything else are nulled.
        /// </summary>
        private void ClearLinkTargets(PDFImportedPage[] importedPages)
        {
            for (int i = 0; i < importedPages.Length; i++)
            {
                PDFArray annots = importedPages[i].Dictionary.GetArray("/Annots", null);
                if (annots != null)
                {
                    for (int j = 0; j < annots.Length; j++)
                    {
                        PDFDictionary annot = annots.GetDictionary(j);
                        if (annot != null)
                        {
                            string annotType = annot.GetText("/Subtype", "");
                            // Widget annotations are handled like links, using their /Dest or the
                            // /D of their /A action.
                            if (annotType == "/Link" || annotType == "/Widget")
                            {
                                PDFArray dest = annot.GetArray("/Dest", null);
                                if (dest == null)
                                {
                                    PDFDictionary actionDict = annot.GetDictionary("/A", null);
                                    if (actionDict != null)
                                        dest = actionDict.GetArray("/D", null);
                                }

                                if (dest != null)
                                {
                                    // -1 marks a destination whose element 0 is neither a
                                    // reference nor an object.
                                    long pageId = -1;
                                    IndirectReference pgRef = dest[0] as IndirectReference;
                                    if (pgRef != null)
                                        pageId = pgRef.RefObjectId;
                                    else
                                    {
                                        PDFCosObject cosObj = dest[0] as PDFCosObject;
                                        if (cosObj != null)
                                            pageId = cosObj.SourceObjectID;
                                    }

                                    if (pageId != -1)
                                    {
                                        // Stays true when no imported page carries the source id,
                                        // in which case the target is set to null below.
                                        bool found = true;
                                        // Compares against each imported page's source object id
                                        // and stops at the first match, unlike CopyOutlineItem,
                                        // which keeps the last match.
                                        for (int k = 0; k < importedPages.Length; k++)
                                            if (importedPages[k].GraphicsContainerObject.SourceObjectID == pageId)
                                            {
                                                dest[0] = importedPages[k].GraphicsContainerObject;
                                                found = false;
                                                break;
                                            }
                                        if (found)
                                            dest[0] = new PDFNull();
                                    }
                                    else
                                        dest[0] = new PDFNull();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
