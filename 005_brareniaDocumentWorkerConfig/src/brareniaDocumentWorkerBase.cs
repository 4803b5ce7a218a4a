/*
 * Loads an input document into a DevExpress RichEditDocumentServer, fills it from a
 * brareniaDocumentWorkerValues object and writes the result as .doc, .docx, HTML or PDF. The usual
 * order is an InitDocumentWorker overload (store the values, create the server, load the input),
 * then ReplaceText, ReplaceBookmarks and CreateOutputFile, which is the sequence FullService runs.
 * All steps share the server, its Document and the values object. CheckOutputFile writes a
 * resolved output type back into that object, and CreateOutPutFile then reads it. The public steps
 * turn inner failures into exceptions with fixed messages, which FullService(string) maps to
 * brareniaReturnValues codes, while FullService(values, bool) returns -10 on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.Office;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

using System.IO;

using DevExpress.XtraPrinting;

using cyravik.Contract.Common;

using log4net;
using log4net.Config;

namespace brarenia.DocumentWorker.Config
{
    /// <summary>
    /// This is a base class for document with Richtext
    /// </summary>
    public class brareniaDocumentWorkerBase
    {
        /// <summary>
        /// One logger shared by all instances and named after this class. Of the constructors
        /// shown, only the parameterless one configures log4net before logging.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Values as Stringarray for document woker
        /// </summary>
        public string brareniaWorkerValues
        {
            get;
            set;
        }
        /// <summary>
        /// Holds the values that drive every step: input and output names, output type, text
        /// values, bookmarks and the header, body and footer flags. It is null until
        /// InitDocumentWorker, the BrareniaDocumentValues setter or the values constructor assigns
        /// it, and the public steps check for that null. CheckOutputFile and the format helpers
        /// write FileType back into this object, so a caller's instance can be changed by a run.
        /// </summary>
        private brareniaDocumentWorkerValues brareniaDocumentValues;
        /// <summary>
        /// Instance of DevExpress.XtraRichEdit
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditDocumentServer documentServer;
        /// <summary>
        /// Instance of DevExpress.XtraRichEdit.API.Native.Document
        /// </summary>
        private DevExpress.XtraRichEdit.API.Native.Document document;

        /// <summary>
        /// Dokumentworkerinstance
        /// </summary>
        public brareniaDocumentWorkerValues BrareniaDocumentValues { set { brareniaDocumentValues = value; } }

        /// <summary>
        /// Creare an new instance of brareniaDocumentWorkerBase.
        /// </summary>
        public brareniaDocumentWorkerBase()
        {
            // The log4net file is expected in the folder of the executing assembly, and the path
            // is joined with a plain backslash. If the file is missing, construction stops with
            // FileLoadException. No document server is created here, so InitDocumentWorker has to
            // run before the replacement and output steps.
            var config = new FileInfo(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                                    + "\\brarenia.DocumentWorker.Lib.dll.log4net");
            if (!config.Exists)
            {
                throw new FileLoadException(String.Format("The configuration file {0} does not exist", config));
            }
            XmlConfigurator.Configure(config);
            LogVersion();
        }
        /// <summary>
        /// Creates an new instance of brareniaDocumentWorkerBase with Contructor 
        /// and loaded documentserver with no set brareniaDocumentWorkerValues
        /// </summary>
        /// <param name="inputFile"></param>
        public brareniaDocumentWorkerBase(string inputFile)
        {
            // Loads the file at once but leaves the values object null, so the public steps throw
            // until values are supplied through BrareniaDocumentValues. Unlike the parameterless
            // constructor, it does not configure log4net. A missing file throws
            // FileNotFoundException with the message "InputfileWasNotFound".
            LogVersion();
            Log.Debug("Create a new instance of DocumentServer");
            this.documentServer = new DevExpress.XtraRichEdit.RichEditDocumentServer();
            CheckFileExits(inputFile);
            Log.InfoFormat("Start reading input file: '{0}'", inputFile);
            this.documentServer.LoadDocument(inputFile);
            this.document = this.documentServer.Document;
        }
        /// <summary>
        /// Creates an new instance of brareniaDocumentWorkerBase with Contructor 
        ///and loaded documentserver with set brareniaDocumentWorkerValues
        /// </summary>
        /// <param name="brareniaDocumentValue">ash array values for documentworker</param>
        public brareniaDocumentWorkerBase(brareniaDocumentWorkerValues brareniaDocumentValue)
        {
            // Loads the same way as the file-name constructor, but stores the values first, so
            // ReplaceText, ReplaceBookmarks and CreateOutputFile can run right after construction.
            // A null argument fails with NullReferenceException when InputFile is read, after the
            // server has already been created.
            LogVersion();
            brareniaDocumentValues = brareniaDocumentValue;
            Log.Debug("Create a new instance of DocumentServer");
            this.documentServer = new DevExpress.XtraRichEdit.RichEditDocumentServer();
            CheckFileExits(brareniaDocumentValue.InputFile);
            Log.InfoFormat("Start reading input file: '{0}'", brareniaDocumentValue.InputFile);
            this.documentServer.LoadDocument(brareniaDocumentValue.InputFile);
            this.document = this.documentServer.Document;
        }

        private void LogVersion()
        {
            // Logs the executing assembly's name together with all four version parts, Major,
            // Minor, Build and Revision, separated by dots.
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            Log.InfoFormat("{0} Version {1}.{2}.{3}.{4}",
               System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
               version.Major, version.Minor, version.Build, version.Revision);
        }

        /// <summary>
        /// Get the fileformat for the outputfile
        /// </summary>
        /// <param name="fileType">Outputfileformat</param>
        /// <returns>
        /// depend on on the outputformat, the method pick the documentserver format 
        /// </returns>
        private DevExpress.XtraRichEdit.DocumentFormat GetOutputDocumentType(brareniaOutPutFileType fileType)
        {
            // Maps the output type to the format given to SaveDocument. Default and pdf both give
            // Undefined: by the time CreateOutPutFile calls this, CheckOutputFile has replaced
            // Default with a concrete type, and pdf goes through ExportToPdf rather than here. Any
            // value outside the listed cases falls back to the input file's format, which throws
            // for inputs other than .doc or .docx.
            switch (fileType)
            {
                case brareniaOutPutFileType.Default:
                    Log.Debug("Output format will be set from outputfilename");
                    return DevExpress.XtraRichEdit.DocumentFormat.Undefined;
                case brareniaOutPutFileType.doc:
                    Log.Debug("Create a new '.doc' file");
                    return DevExpress.XtraRichEdit.DocumentFormat.Doc;
                case brareniaOutPutFileType.docx:
                    Log.Debug("Create a new '.docx' file");
                    return DevExpress.XtraRichEdit.DocumentFormat.OpenXml;
                case brareniaOutPutFileType.html:
                    Log.Debug("Create a new '.html' file");
                    return DevExpress.XtraRichEdit.DocumentFormat.Html;
                case brareniaOutPutFileType.pdf:
                    Log.Debug("Create a new '.pdf' file");
                    return DevExpress.XtraRichEdit.DocumentFormat.Undefined;
                default:
                    return GetInputDocumentType();
            }
        }
        /// <summary>
        /// Gt the fileformat for the documentserver instance from the inputfile
        /// </summary>
        /// <returns>
        /// depend on inputfile extension, the method pick the documentserver format 
        /// </returns>
        private DevExpress.XtraRichEdit.DocumentFormat GetInputDocumentType()
        {
            // The extension is compared exactly, so only all-lower or all-upper spellings match:
            // "x.docx" and "x.DOCX" pass, while "x.Docx" throws FileLoadException. The values
            // object must be set, because InputFile is read from it.
            FileInfo inputFile = new FileInfo(brareniaDocumentValues.InputFile);
            switch (inputFile.Extension)
            {
                case ".doc":
                case ".DOC":
                    return DevExpress.XtraRichEdit.DocumentFormat.Doc;
                case ".docx":
                case ".DOCX":
                    return DevExpress.XtraRichEdit.DocumentFormat.OpenXml;
                default:
                    throw new FileLoadException("Input fileformat not allowed. " + inputFile.Extension);
            }
        }
        /// <summary>
        /// Gt the fileformat for the documentservers outputfile
        /// </summary>
        /// <returns>
        /// depend on inputfilename extension of the brareniaDocumentWorkerValues instance, 
        /// the method pick the documentserver outputformat 
        /// </returns>
        private string GetInputFileFormat()
        {
            // Follows the same extension rules as GetInputDocumentType, but returns the extension
            // text and also sets FileType to doc or docx. That write lets CreateOutPutFile choose
            // a save format when the output name did not give one.
            FileInfo inputFile = new FileInfo(brareniaDocumentValues.InputFile);
            switch (inputFile.Extension)
            {
                case ".doc":
                case ".DOC":
                    brareniaDocumentValues.FileType = brareniaOutPutFileType.doc;
                    return ".doc";
                case ".docx":
                case ".DOCX":
                    brareniaDocumentValues.FileType = brareniaOutPutFileType.docx;
                    return ".docx";
                default:
                    throw new FileLoadException("Input fileformat not allowed. " + inputFile.Extension);
            }
        }
        /// <summary>
        /// Gt the fileformat for the documentservers outputfile
        /// </summary>
        /// <returns>
        /// depend on outputfilename extension on the brareniaDocumentWorkerValues instance, 
        /// the method pick the documentserver outputformat 
        /// </returns>
        private string GetOutputFileFormat()
        {
            // Chooses the output type from the output file name. It is called from CheckOutputFile
            // only while FileType is Default, and the type is written only if it is still Default,
            // so an explicit type is never replaced. An unknown extension falls back to the input:
            // output "a.txt" with input "b.doc" returns ".doc" and sets FileType to doc. Mixed
            // spellings such as "a.Pdf" also take the fallback.
            FileInfo outputFile = new FileInfo(brareniaDocumentValues.OutputFileName);
            switch (outputFile.Extension)
            {
                case ".doc":
                case ".DOC":
                    if(brareniaDocumentValues.FileType == brareniaOutPutFileType.Default)
                        brareniaDocumentValues.FileType = brareniaOutPutFileType.doc;
                    return ".doc";
                case ".docx":
                case ".DOCX":
                    if (brareniaDocumentValues.FileType == brareniaOutPutFileType.Default)
                        brareniaDocumentValues.FileType = brareniaOutPutFileType.docx;
                    return ".docx";
                case ".html":
                case ".HTML":
                    if (brareniaDocumentValues.FileType == brareniaOutPutFileType.Default)
                        brareniaDocumentValues.FileType = brareniaOutPutFileType.html;
                    return ".html";
                case ".pdf":
                case ".PDF":
                    if (brareniaDocumentValues.FileType == brareniaOutPutFileType.Default)
                        brareniaDocumentValues.FileType = brareniaOutPutFileType.pdf;
                    return ".pdf";
                default:
                    Log.DebugFormat("No supporteed output file format fount. It will be set to the format of the input file.");
                    return GetInputFileFormat();
            }
        }
        /// <summary>
        /// Corrects the name of the outputfile, if the extension doesn't compatible
        /// with the set of brareniaOutPutFileType Fileformat of the brareniaDocumentWorkerValues instance
        /// </summary>
        /// <param name="filename">the full path and filename</param>
        /// <returns></returns>
        private string CheckOutputFile(string filename)
        {
            // Returns the path that is actually written. A null or empty name throws
            // FileNotFoundException. An existing file is only logged, because CreateOutPutFile
            // overwrites it.
            if (string.IsNullOrEmpty(filename))
            {
                throw new System.IO.FileNotFoundException("No outputfile was selected");
            }

            if (System.IO.File.Exists(filename))
            {
                Log.DebugFormat("Output file '{0}' exits. This file will be overwrite.", filename);
            }
            FileInfo outputfile = new FileInfo(filename);
            string outputExtension = "";
            // Turns FileType into the expected extension. For Default the output name decides
            // through GetOutputFileFormat, which also sets FileType in the values object before
            // CreateOutPutFile switches on it.
            switch (brareniaDocumentValues.FileType)
            {
                case brareniaOutPutFileType.Default:
                    outputExtension = GetOutputFileFormat();
                    break;
                case brareniaOutPutFileType.doc:
                    outputExtension = ".doc";
                    break;
                case brareniaOutPutFileType.docx:
                    outputExtension = ".docx";
                    break;
                case brareniaOutPutFileType.html:
                    outputExtension = ".html";
                    break;
                case brareniaOutPutFileType.pdf:
                    outputExtension = ".pdf";
                    break;
            }
            // The comparison ignores case, so "a.DOCX" with type docx keeps its name. On a
            // mismatch the new extension is appended rather than swapped, because FileInfo.Name
            // still carries the old one: "C:\out\a.txt" with type pdf becomes "C:\out\a.txt.pdf",
            // and "C:\out\a" with type docx becomes "C:\out\a.docx".
            if (string.Compare(outputExtension, outputfile.Extension, true) != 0)
            {
                // The extension is empty only when FileType is none of the five values handled
                // above. In that case the input's extension is appended and FileType is set to doc
                // or docx.
                if (string.IsNullOrEmpty(outputExtension))
                {
                    return outputfile.FullName + GetInputFileFormat();
                }
                else
                {
                    return outputfile.DirectoryName + @"\" + outputfile.Name + outputExtension;
                }
            }
            return outputfile.FullName;
        }
        /// <summary>
        /// Check input file exits
        /// </summary>
        /// <param name="inputFile">full path and filename</param>
        private void CheckFileExits(string inputFile)
        {
            // Relies on File.Exists, which returns false for a null or empty path and for a path
            // it cannot access. All of these end in the same FileNotFoundException, whose fixed
            // message "InputfileWasNotFound" is recognised by FullService(string).
            Log.DebugFormat("Input file: {0}", inputFile);
            if (System.IO.File.Exists(inputFile))
            {
                Log.DebugFormat("Found inputfile: {0}", inputFile);
                return;
            }
            else
            {
                Log.WarnFormat("Inputfile not found: {0}", inputFile);
                throw new System.IO.FileNotFoundException("InputfileWasNotFound");
            }

        }
        /// <summary>
        /// Chekc the type of bookmark and read the value
        /// </summary>
        /// <param name="bookmark">brareniaBookmarkValue in the instance of brareniaDocumentWorkerValue</param>
        /// <returns>the value of fieldvalue as string</returns>
        private string ReadBookmarkValue(brareniaBookmarkValue bookmark)
        {
            // Turns a bookmark value into the text that is inserted. Currency uses exactly two
            // decimals with the current culture's separator and no grouping, so 1234.5 becomes
            // "1234.50" or "1234,50". Dates use a two-digit day and month and a four-digit year,
            // separated by literal dots. The currency, date and number cases read .Value, so the
            // field for the chosen type must hold a value. Picture returns the image path, but
            // ReplaceBookmarks handles pictures without calling this.
            switch (bookmark.BrareniaFieldType)
            {
                case brareniaFieldType.strings:
                    return bookmark.FieldValueString;
                case brareniaFieldType.currency:
                    return bookmark.FieldValueCurrency.Value.ToString("0.00");
                case brareniaFieldType.boolean:
                    return bookmark.FieldValueBool.ToString();
                case brareniaFieldType.dateTime:
                    return bookmark.FieldValueDateTime.Value.ToString("dd.MM.yyyy");
                case brareniaFieldType.number:
                    return bookmark.FieldValueNumeric.Value.ToString();
                case brareniaFieldType.picture:
                    return bookmark.ValueImage;
                default:
                    return bookmark.FieldValueString;
            }
        }
        /// <summary>
        /// Chekc the type of textvalue and read the value
        /// </summary>
        /// <param name="tempTextValues">brareniaTextValue in the instance of brareniaDocumentWorkerValue</param>
        /// <returns>the value of fieldvalue as string</returns>
        private string ReadTextValue(brareniaTextValues tempTextValues)
        {

            // Uses the same conversions as ReadBookmarkValue, for text placeholders. There is no
            // picture case, so a picture-typed text value falls to the default and yields
            // FieldValueString.
            switch (tempTextValues.BrareniaFieldType)
            {
                case brareniaFieldType.strings:
                    return tempTextValues.FieldValueString;
                case brareniaFieldType.currency:
                    return tempTextValues.FieldValueCurrency.Value.ToString("0.00");
                case brareniaFieldType.boolean:
                    return tempTextValues.FieldValueBool.ToString();
                case brareniaFieldType.dateTime:
                    return tempTextValues.FieldValueDateTime.Value.ToString("dd.MM.yyyy");
                case brareniaFieldType.number:
                    return tempTextValues.FieldValueNumeric.Value.ToString();
                default:
                    return tempTextValues.FieldValueString;
            }
        }
        /// <summary>
        /// Create an new Instance of documentserver from XtraRichEdit
        /// </summary>
        private void CreateServer()
        {
            // Replaces the current server. The document field is not reset here and keeps the
            // previous document until ServerLoadFile runs. Any failure during construction becomes
            // an exception with the fixed message "ErrorOnCreateDocumentServer", and the original
            // exception is dropped.
            Log.Debug("Create a new instance of DocumentServer");
            try
            {
                this.documentServer = new DevExpress.XtraRichEdit.RichEditDocumentServer();
            }
            catch (Exception)
            {
                throw new Exception("ErrorOnCreateDocumentServer");
            }
        }
        /// <summary>
        /// Load the inputfile in the document
        /// </summary>
        /// <param name="inputFile"></param>
        private void ServerLoadFile(string inputFile)
        {
            // The existence check runs before loading, so a missing input gives the recognised
            // "InputfileWasNotFound" message rather than a loader exception. The document field is
            // refreshed after loading, and all later steps work on it.
            CheckFileExits(inputFile);
            Log.InfoFormat("Start reading input file: '{0}'", inputFile);
            this.documentServer.LoadDocument(inputFile);
            this.document = this.documentServer.Document;
        }
        /// <summary>
        /// Search all bookmarks in the set area
        /// </summary>
        /// <param name="workerValues">ash array values of brareniaDocumentWorkerValues instance</param>
        private void ReplaceBookmarks(brareniaDocumentWorkerValues workerValues)
        {
            // Needs a loaded document. The header, body and footer passes share one pattern: walk
            // the bookmarks by index, find a value whose FieldName equals the bookmark name in
            // upper case, delete the bookmark's range and insert the value at the saved start.
            // FieldName is compared case-sensitively, so bookmark "Total" matches only FieldName
            // "TOTAL". If several entries match, the first one is used.
            if (document == null)
            {
                Log.WarnFormat("No document loaded.");
                throw new InvalidOperationException("No inputfile was loaded");
            }
            // A null or empty bookmark list skips all passes. The three ReplaceBookmark flags
            // select which parts are processed.
            if (workerValues.Bookmarks != null && workerValues.Bookmarks.Count > 0)
            {
                Log.Debug("Found bookmarks in list.");
                if (workerValues.ReplaceBookmarkHeader)
                {
                    try
                    {
                        string tempBookmarkValue = "";
                        Log.Debug("Start searching bookmarks in header");
                        // Only the primary header of section 0 is searched. BeginUpdateHeader
                        // hands out an editable sub-document, and EndUpdateHeader below commits
                        // the changes.
                        SubDocument headerDocument = this.documentServer.Document.Sections[0].BeginUpdateHeader(HeaderFooterType.Primary);
                        for (int i = 0; i < headerDocument.Bookmarks.Count; i++)
                        {
                            string tempBookmarkName = headerDocument.Bookmarks[i].Name;
                            if (workerValues.Bookmarks.Where(x => x.FieldName == tempBookmarkName.ToUpper()).Count() > 0)
                            {
                                Log.DebugFormat("Found bookmark '{0}'", tempBookmarkName);
                                brareniaBookmarkValue tempValue = workerValues.Bookmarks.Where(x => x.FieldName == tempBookmarkName.ToUpper()).First();

                                DevExpress.XtraRichEdit.API.Native.DocumentPosition startBookmarkPosition = headerDocument.Bookmarks[i].Range.Start;
                                // The start position is saved before the delete because the value
                                // is inserted at that spot afterwards.
                                headerDocument.Delete(headerDocument.Bookmarks[i].Range);

                                if (tempValue.BrareniaFieldType != brareniaFieldType.picture)
                                {
                                    tempBookmarkValue = ReadBookmarkValue(tempValue);
                                    Log.InfoFormat("Bookmark '{0}' will be replace with value '{1}'.", tempBookmarkName, tempBookmarkValue);
                                    DevExpress.XtraRichEdit.API.Native.DocumentRange range = headerDocument.InsertText(startBookmarkPosition, tempBookmarkValue);
                                    // Re-creates the bookmark name over the inserted text, so the
                                    // bookmark stays in the document and can be filled again in a
                                    // later run on the output.
                                    headerDocument.Bookmarks.Create(range, tempBookmarkName);
                                }
                                else
                                {
                                    // No bookmark is re-created for a picture, so i is stepped
                                    // back and the next round reads the same index again.
                                    i--;
                                    if (string.IsNullOrEmpty(tempValue.ValueImage))
                                    {
                                        Log.WarnFormat("No imagepaht for bookmark {0}", tempValue.FieldName);
                                    }
                                    // If the path is empty or the file is missing, the bookmark's
                                    // content stays deleted and only a warning is logged. Nothing
                                    // is inserted in its place.
                                    if (System.IO.File.Exists(tempValue.ValueImage))
                                    {
                                        DevExpress.XtraRichEdit.API.Native.DocumentImage img;
                                        Log.InfoFormat("At bookmark '{0}' will be insert an picture.", tempBookmarkName);
                                        // The image is inserted, then every image whose start lies
                                        // within 2 positions of the new image's end is deleted,
                                        // and finally the image is inserted again at the saved
                                        // start. For example, if the first insert ends at 41,
                                        // images starting anywhere from 39 to 43 are removed. The
                                        // same sequence is used in the body and footer passes.
                                        img = headerDocument.Images.Insert(startBookmarkPosition, DevExpress.XtraRichEdit.API.Native.DocumentImageSource.FromFile(tempValue.ValueImage));

                                        System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.DocumentImage> imgAll = headerDocument.Images.ToList();
                                        foreach (DevExpress.XtraRichEdit.API.Native.DocumentImage item in imgAll)
                                        {

                                            if (Math.Abs(img.Range.End.ToInt() - item.Range.Start.ToInt()) <= 2)
                                            {
                                                headerDocument.Delete(item.Range);
                                            }
                                        }
                                        img = headerDocument.Images.Insert(startBookmarkPosition, DevExpress.XtraRichEdit.API.Native.DocumentImageSource.FromFile(tempValue.ValueImage));
                                    }
                                    else
                                    {
                                        Log.WarnFormat("Image \"{0}\" for bookmark {1} not found", tempValue.ValueImage, tempValue.FieldName);
                                    }
                                }
                            }
                        }
                        // Commits the header edits once the loop has gone through the bookmarks.
                        this.documentServer.Document.Sections[0].EndUpdateHeader(headerDocument);
                    }
                    catch (Exception e)
                    {
                        // The error is logged and rethrown unchanged. The public ReplaceBookmarks
                        // then replaces it with its fixed message.
                        Log.ErrorFormat("Replace bookmark in header.{0} {1}", e.Message, e.InnerException);
                        throw;
                    }
                    Log.Debug("End searching bookmarks in header");
                }

                if (workerValues.ReplaceBookmarkBody)
                {
                    try
                    {
                        string tempBookmarkValue = "";
                        Log.Debug("Start searching bookmarks in body");
                        // Works on the main document's bookmarks across all sections, while the
                        // header and footer passes cover section 0 only.
                        for (int i = 0; i < document.Bookmarks.Count; i++)
                        {
                            string tempBookmarkName = document.Bookmarks[i].Name;

                            if (workerValues.Bookmarks.Where(x => x.FieldName == tempBookmarkName.ToUpper()).Count() > 0)
                            {
                                Log.DebugFormat("Found bookmark '{0}'", tempBookmarkName);
                                brareniaBookmarkValue tempValue = workerValues.Bookmarks.Where(x => x.FieldName == tempBookmarkName.ToUpper()).First();

                                DevExpress.XtraRichEdit.API.Native.DocumentPosition startBookmarkPosition = document.Bookmarks[i].Range.Start;
                                document.Delete(document.Bookmarks[i].Range);


                                if (tempValue.BrareniaFieldType != brareniaFieldType.picture)
                                {
                                    tempBookmarkValue = ReadBookmarkValue(tempValue);

                                    Log.InfoFormat("Bookmark '{0}' will be replace with value '{1}'.", tempBookmarkName, tempBookmarkValue);
                                    DevExpress.XtraRichEdit.API.Native.DocumentRange range = document.InsertText(startBookmarkPosition, tempBookmarkValue);
                                    document.Bookmarks.Create(range, tempBookmarkName);
                                }
                                else
                                {
                                    // Uses the same index step-back as in the header pass, because
                                    // a picture leaves no bookmark behind.
                                    i--;
                                    if (string.IsNullOrEmpty(tempValue.ValueImage))
                                    {
                                        Log.WarnFormat("No imagepaht for bookmark {0}", tempValue.FieldName);
                                    }
                                    if (System.IO.File.Exists(tempValue.ValueImage))
                                    {
                                        DevExpress.XtraRichEdit.API.Native.DocumentImage img;
                                        Log.InfoFormat("At bookmark '{0}' will be insert an picture.", tempBookmarkName);
                                        img = document.Images.Insert(startBookmarkPosition, DevExpress.XtraRichEdit.API.Native.DocumentImageSource.FromFile(tempValue.ValueImage));

                                        System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.DocumentImage> imgAll = document.Images.ToList();
                                        foreach (DevExpress.XtraRichEdit.API.Native.DocumentImage item in imgAll)
                                        {
                                            if (Math.Abs(img.Range.End.ToInt() - item.Range.Start.ToInt()) <= 2)
                                            {
                                                document.Delete(item.Range);
                                            }
                                        }
                                        document.Images.Insert(startBookmarkPosition, DevExpress.XtraRichEdit.API.Native.DocumentImageSource.FromFile(tempValue.ValueImage));
                                    }
                                    else
                                    {
                                        // Logs the field name in both places, not the image path.
                                        Log.WarnFormat("Image \"{0}\" for bookmark {1} not found", tempValue.FieldName, tempValue.FieldName);
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        Log.ErrorFormat("Replace bookmark in body.{0} {1}", e.Message, e.InnerException);
                        throw;
                    }
                    Log.Debug("End searching bookmarks in body");
                }
                if (workerValues.ReplaceBookmarkFooter)
                {
                    try
                    {
                        string tempBookmarkValue = "";
                        Log.Debug("Start searching bookmarks in footer");
                        // Handles only the primary footer of section 0. The footer is committed by
                        // EndUpdateFooter after the loop.
                        SubDocument footer = this.documentServer.Document.Sections[0].BeginUpdateFooter(HeaderFooterType.Primary);
                        for (int i = 0; i < footer.Bookmarks.Count; i++)
                        {
                            string tempBookmarkName = footer.Bookmarks[i].Name;

                            if (workerValues.Bookmarks.Where(x => x.FieldName == tempBookmarkName.ToUpper()).Count() > 0)
                            {
                                Log.DebugFormat("Found bookmark '{0}'", tempBookmarkName);
                                brareniaBookmarkValue tempValue = workerValues.Bookmarks.Where(x => x.FieldName == tempBookmarkName.ToUpper()).First();

                                DevExpress.XtraRichEdit.API.Native.DocumentPosition startBookmarkPosition = footer.Bookmarks[i].Range.Start;
                                DevExpress.XtraRichEdit.API.Native.DocumentRange range = footer.Bookmarks[i].Range;
                                footer.Delete(footer.Bookmarks[i].Range);

                                if (tempValue.BrareniaFieldType != brareniaFieldType.picture)
                                {
                                    tempBookmarkValue = ReadBookmarkValue(tempValue);

                                    Log.InfoFormat("Bookmark '{0}' will be replace with value '{1}'.", tempBookmarkName, tempBookmarkValue);
                                    DevExpress.XtraRichEdit.API.Native.DocumentRange rangeTemp = footer.InsertText(startBookmarkPosition, tempBookmarkValue);
                                    footer.Bookmarks.Create(rangeTemp, tempBookmarkName);
                                }
                                else
                                {
                                    i--;
                                    if (string.IsNullOrEmpty(tempValue.ValueImage))
                                    {
                                        Log.WarnFormat("No imagepaht for bookmark {0}", tempValue.FieldName);
                                    }
                                    if (System.IO.File.Exists(tempValue.ValueImage))
                                    {
                                        DevExpress.XtraRichEdit.API.Native.DocumentImage img;
                                        Log.InfoFormat("At bookmark '{0}' will be insert an picture.", tempBookmarkName);
                                        img = footer.Images.Insert(startBookmarkPosition, DevExpress.XtraRichEdit.API.Native.DocumentImageSource.FromFile(tempValue.ValueImage));

                                        System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.DocumentImage> imgAll = footer.Images.ToList();
                                        foreach (DevExpress.XtraRichEdit.API.Native.DocumentImage item in imgAll)
                                        {
                                            if (Math.Abs(img.Range.End.ToInt() - item.Range.Start.ToInt()) <= 2)
                                            {
                                                footer.Delete(item.Range);
                                            }
                                        }
                                        footer.Images.Insert(startBookmarkPosition, DevExpress.XtraRichEdit.API.Native.DocumentImageSource.FromFile(tempValue.ValueImage));
                                    }
                                    else
                                    {
                                        Log.WarnFormat("Image \"{0}\" for bookmark {1} not found", tempValue.FieldName, tempValue.FieldName);
                                    }
                                }
                            }

                        }
                        this.documentServer.Document.Sections[0].EndUpdateFooter(footer);
                    }
                    catch (Exception e)
                    {
                        Log.ErrorFormat("Replace bookmark in footer.{0} {1}", e.Message, e.InnerException);
                        throw;
                    }
                    Log.Debug("End searching bookmarks in footer.");
                }
                else
                {
                    // Logged whenever the footer flag is off, regardless of the header and body
                    // flags.
                    Log.Debug("No bookmarks selected to be replaced.");
                }
                Log.Debug("End searching and replace bookmarks.");
            }
        }

        /// <summary>
        /// Search text in set area
        /// </summary>
        /// <param name="workerValues">brareniaDocumentWorkerValue instance</param>
        private void ReplaceText(brareniaDocumentWorkerValues workerValues)
        {
            // Needs a loaded document. The public wrapper passes brareniaDocumentValues itself, so
            // the list checked here and the lists iterated below are the same object.
            if (document == null)
            {
                Log.WarnFormat("No document loaded.");
                throw new InvalidOperationException("No inputfile was loaded");
            }

            if (workerValues.TextValues != null && workerValues.TextValues.Count > 0)
            {
                Log.DebugFormat("Found {0} textvalues for replace.", workerValues.TextValues.Count);
                Log.Debug("Start searching ...");


                // Text replacement does not use bookmarks. Each FieldName is searched as literal
                // text, and every whole-word occurrence is replaced. Only the primary header of
                // section 0 is searched.
                if (brareniaDocumentValues.ReplaceTextHeader)
                {
                    SubDocument header = this.documentServer.Document.Sections[0].BeginUpdateHeader(HeaderFooterType.Primary);

                    Log.Debug("Search replace text in header.");
                    foreach (brareniaTextValues item in brareniaDocumentValues.TextValues)
                    {
                        string tempText = ReadTextValue(item);

                        // ReplaceAll returns how many places were replaced: a placeholder found
                        // three times gives 3 and one info line, while none gives a debug line.
                        // Entries run in list order, so text inserted by an earlier entry can be
                        // matched by a later FieldName.
                        int replacments = header.ReplaceAll(item.FieldName, tempText, DevExpress.XtraRichEdit.API.Native.SearchOptions.WholeWord);
                        if (replacments != 0)
                        {
                            Log.InfoFormat("Replace '{0}' with '{1}' for {2} time(s) in header.", item.FieldName, tempText, replacments);
                        }
                        else
                        {
                            Log.DebugFormat("Text '{0}' not found in header.", item.FieldName);
                        }
                    }
                    this.documentServer.Document.Sections[0].EndUpdateHeader(header);
                }

                if (brareniaDocumentValues.ReplaceTextBody)
                {
                    Log.Debug("Search replace text in body.");
                    foreach (brareniaTextValues item in brareniaDocumentValues.TextValues)
                    {
                        string tempText = ReadTextValue(item);

                        // Covers the main document across all sections.
                        int replacments = document.ReplaceAll(item.FieldName, tempText, DevExpress.XtraRichEdit.API.Native.SearchOptions.WholeWord);
                        if (replacments != 0)
                        {
                            Log.InfoFormat("Replace '{0}' with '{1}' for {2} time(s) in body.", item.FieldName, tempText, replacments);
                        }
                        else
                        {
                            Log.DebugFormat("Text '{0}' not found in body.", item.FieldName);
                        }
                    }
                }

                if (brareniaDocumentValues.ReplaceTextFooter)
                {
                    // As in the header pass, only the primary footer of section 0 is searched, and
                    // it is committed after the loop.
                    SubDocument footer = this.documentServer.Document.Sections[0].BeginUpdateFooter(HeaderFooterType.Primary);

                    Log.Debug("Search replace text in footer.");
                    foreach (brareniaTextValues item in brareniaDocumentValues.TextValues)
                    {
                        string tempText = ReadTextValue(item);

                        int replacments = footer.ReplaceAll(item.FieldName, tempText, DevExpress.XtraRichEdit.API.Native.SearchOptions.WholeWord);
                        if (replacments != 0)
                        {
                            Log.InfoFormat("Replace '{0}' with '{1}' for {2} time(s) in footer.", item.FieldName, tempText, replacments);
                        }
                        else
                        {
                            Log.DebugFormat("Text '{0}' not found in footer.", item.FieldName);
                        }
                    }
                    this.documentServer.Document.Sections[0].EndUpdateFooter(footer);
                }

                Log.Debug("End searching replace text.");
            }
        }
        /// <summary>
        /// Write outputfile from instance of brareniaDocumentWorkerValue
        /// </summary>
        /// <param name="workerValues"></param>
        private void CreateOutPutFile(brareniaDocumentWorkerValues workerValues)
        {
            // First resolves the final path, which can append an extension and set FileType. Then
            // it creates a missing folder and writes through one stream, choosing by type: HTML
            // through a separate combined document, PDF by export, and doc or docx by
            // SaveDocument.
            string tempOutputFile = workerValues.OutputFileName;
            Log.DebugFormat("Start cheking outputfile '{0}'.", tempOutputFile);
            tempOutputFile = CheckOutputFile(tempOutputFile);
            FileInfo outputFileInfo = new FileInfo(tempOutputFile);
            if (outputFileInfo.Directory.Exists == false)
            {
                Log.WarnFormat("The output folder '{0}' doesn't exits. It will be create.", outputFileInfo.Directory);
                outputFileInfo.Directory.Create();
            }
            Log.DebugFormat("Start creating outputfile '{0}'.", tempOutputFile);
            // File.Create truncates an existing file before anything is written. If the save below
            // throws, the error is logged and passed on: the created file stays, possibly empty.
            using (System.IO.Stream stream = System.IO.File.Create(tempOutputFile))
            {
                try
                {
                    switch (workerValues.FileType)
                    {
                        case brareniaOutPutFileType.html:
                            #region Before HTML Wirtte, full text of header, body, footer will be combine in an new  Documentr
                            // HTML is built in a fresh server that is emptied first. For each
                            // section, the header, body and footer are appended to it as RTF in
                            // that order, so header and footer text become part of the exported
                            // content. The loaded document itself is not changed by this.
                            DevExpress.XtraRichEdit.RichEditDocumentServer destDoc = new DevExpress.XtraRichEdit.RichEditDocumentServer();
                            destDoc.Document.Delete(destDoc.Document.Range);
                            string strRtfHeader = "";
                            string strRtfDoc = "";
                            string strRtfFooter = "";
                            foreach (DevExpress.XtraRichEdit.API.Native.Section section in documentServer.Document.Sections)
                            {
                                // The strings are cleared at the top of each section, so both
                                // IsNullOrWhiteSpace checks always hold and every section adds its
                                // own header and footer.
                                strRtfHeader = "";
                                strRtfDoc = "";
                                strRtfFooter = "";
                                if (string.IsNullOrWhiteSpace(strRtfHeader))
                                {
                                    SubDocument headerSource = section.BeginUpdateHeader();
                                    DocumentRange headerSourceFileRange = headerSource.Range;
                                    strRtfHeader = headerSource.GetRtfText(headerSourceFileRange);
                                    section.EndUpdateHeader(headerSource);
                                }

                                if (string.IsNullOrWhiteSpace(strRtfFooter))
                                {
                                    SubDocument footerSource = section.BeginUpdateFooter();
                                    DocumentRange footerSourceFileRange = footerSource.Range;
                                    strRtfFooter = footerSource.GetRtfText(footerSourceFileRange);
                                    section.EndUpdateFooter(footerSource);
                                }

                                DocumentRange DocsRange = section.Range;
                                strRtfDoc = documentServer.Document.GetRtfText(DocsRange);
                                destDoc.Document.AppendRtfText(strRtfHeader);
                                destDoc.Document.AppendRtfText(strRtfDoc);
                                destDoc.Document.AppendRtfText(strRtfFooter);
                            }
                            #endregion
                            // Images are written into the HTML itself instead of into separate
                            // files, so the result is a single file.
                            destDoc.Options.Export.Html.EmbedImages = true;
                            destDoc.SaveDocument(stream, GetOutputDocumentType(workerValues.FileType));
                            break;
                        case brareniaOutPutFileType.pdf:
                            // PDF is exported from the loaded server, not from the combined HTML
                            // document. It is written as PDF/A-2b with high JPEG quality, and
                            // DocumentTitle from the values is used as the title.
                            PdfExportOptions options = new PdfExportOptions();
                            options.PdfACompatibility = DevExpress.XtraPrinting.PdfACompatibility.PdfA2b;
                            options.ImageQuality = DevExpress.XtraPrinting.PdfJpegImageQuality.High;
                            options.DocumentOptions.Title = workerValues.DocumentTitle;
                            this.documentServer.ExportToPdf(stream, options);
                            break;
                        default:
                            // FileType is doc or docx at this point, or the input's format for any
                            // other value, mapped through GetOutputDocumentType.
                            this.documentServer.SaveDocument(stream, GetOutputDocumentType(workerValues.FileType));
                            break;
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e);
                    throw;
                }
            }
            // Logs the requested name, which differs from the written path when CheckOutputFile
            // appended an extension.
            Log.InfoFormat("New file will be storaged at '{0}'", workerValues.OutputFileName);
        }

        /// <summary>
        /// Init the documentserver with set brareniaDocumentWorkerValue
        /// </summary>
        /// <param name="workerValues">brareniaDocumentWorkerValue</param>
        public void InitDocumentWorker(brareniaDocumentWorkerValues workerValues)
        {
            // The values are stored before loading, so they stay set even if the load fails.
            // Calling this again replaces the server and document, and earlier edits are lost.
            brareniaDocumentValues = workerValues;
            // create a new instance of RichEditDocument
            CreateServer();

            //Load the inputfile
            ServerLoadFile(brareniaDocumentValues.InputFile);
        }
        /// <summary>
        /// Init the documentserver with the serialized brareniaDocumentWorkerValue
        /// </summary>
        /// <param name="workerValues">string that represent the serialized brareniaDocumentWorkerValue class</param>
        public void InitDocumentWorker(string workerValues)
        {
            // Deserializes with brareniaDocumentWorkerValues.ToClass and then continues like the
            // other overload. FullService(string) has its own code for an exception with the
            // message "DeserializeFromString".
            brareniaDocumentValues = brareniaDocumentWorkerValues.ToClass(workerValues);
            // create a new instance of RichEditDocument
            CreateServer();

            //Load the inputfile
            ServerLoadFile(brareniaDocumentValues.InputFile);
        }
        /// <summary>
        /// Call the method to replace bookmarks. Only working with initial
        /// the documentserver and with set a brareniaDocumentWorkerValue.
        /// </summary>
        public void ReplaceBookmarks()
        {
            // Values are set only by InitDocumentWorker, the BrareniaDocumentValues setter or the
            // constructor that takes them. Until then every public step throws.
            if (brareniaDocumentValues == null)
            {
                Log.WarnFormat("Use the init methode before replace booksmarks");
                throw new ArgumentNullException("No instance of documentServer found.", "Use the init method before replace bookmarks");
            }
            try
            {
                ReplaceBookmarks(brareniaDocumentValues);
            }
            catch
            {
                // Any inner exception is replaced by this fixed message, which FullService(string)
                // maps to -10.
                throw new Exception("ErrorOnRepalceBookmarks");
            }
        }
        /// <summary>
        /// Call the method to replace Textfield. Only working with initial
        /// the documentserver and with set a brareniaDocumentWorkerValue.
        /// </summary>
        public void ReplaceText()
        {
            if (brareniaDocumentValues == null)
            {
                Log.WarnFormat("Use the init methode before replace text.");
                throw new ArgumentNullException("No instance of documentServer found.", "Use the init method before replace test.");
            }
            try
            {
                ReplaceText(brareniaDocumentValues);
            }
            catch
            {
                // As in ReplaceBookmarks, the inner exception is dropped and only this fixed
                // message reaches the caller.
                throw new Exception("ErrorOnRepalceText");
            }

        }
        /// <summary>
        /// Call the method to track an new file. Only working with initial
        /// the documentserver and with set a brareniaDocumentWorkerValue.
        /// </summary>
        public void CreateOutputFile()
        {
            if (brareniaDocumentValues == null)
            {
                Log.WarnFormat("Use the init methode before create a new document");
                throw new ArgumentNullException("No instance of documentServer found.", "Use the init method before create a new document");
            }
            try
            {
                CreateOutPutFile(brareniaDocumentValues);
            }
            catch
            {
                // Mapped to -11 by FullService(string), also when the save inside CreateOutPutFile
                // fails.
                throw new Exception("ErrorCreateOutputFile");
            }
        }
        /// <summary>
        /// Executing all method in class from delivered instance of brareniaDocumentWorkerValue. 
        /// Call the method InitDocumentWorker().
        /// </summary>
        /// <param name="workerValues">brareniaDocumentWorkerValue</param>
        /// <param name="logOn">only for compatibility with old service</param>
        /// <returns></returns>
        public int FullService(brareniaDocumentWorkerValues workerValues, bool logOn)
        {
            // Runs init, text, bookmarks and output in a fixed order. Because text replacement
            // runs first, values inserted at bookmarks are not searched for text placeholders. Any
            // failure returns -10, and logOn is not read.
            try
            {
                //init the work
                InitDocumentWorker(workerValues);
                ReplaceText();
                ReplaceBookmarks();
                CreateOutputFile();
                return (int)brareniaReturnValues.OK;
            }
            catch (Exception)
            {
                return -10;
            }
        }
        /// <summary>
        /// Executing all method in class from delivered array of string. 
        /// Call the method InitDocumentWorker().
        /// </summary>
        /// <param name="workerValues"> string that represent the serialized brareniaDocumentWorkerValue class</param>
        /// <param name="logOn">only for compatibility with old service</param>
        /// <returns></returns>
        public int FullService(string workerValues, bool logOn)
        {
            try
            {
                // Same order as the other overload.
                InitDocumentWorker(workerValues);
                ReplaceText();
                ReplaceBookmarks();
                CreateOutputFile();
                return (int)brareniaReturnValues.OK;
            }
            catch (Exception e)
            {
                // The exception message picks the return code. The public steps wrap everything
                // they call, so any failure inside CreateOutputFile, including an unsupported
                // input extension found while resolving the output type, arrives as
                // "ErrorCreateOutputFile". Messages not listed fall to the general Error code, for
                // example a loader exception for an unreadable input during InitDocumentWorker.
                switch (e.Message)
                {
                    case "DeserializeFromString":
                        return (int)brareniaReturnValues.DeserializeFromString;
                    case "ErrorOnCreateDocumentServer":
                        return (int)brareniaReturnValues.ErrorOnCreateDocumentServer;
                    case "InputfileWasNotFound":
                        return (int)brareniaReturnValues.InputfileWasNotFound;
                    case "ErrorOnRepalceText":
                        return (int)brareniaReturnValues.ErrorOnRepalceText;
                    case "ErrorOnRepalceBookmarks":
                        return (int)brareniaReturnValues.ErrorOnRepalceBookmarks;
                    case "ErrorCreateOutputFile":
                        return (int)brareniaReturnValues.ErrorCreateOutputFile;
                }
                return (int)brareniaReturnValues.Error;
            }
        }
        /// <summary>
        /// Creat an new document from set inputfile and set outputfilename(full path and filename) 
        /// and set acceptet outputfileformat casted by brareniaOutPutFileType
        /// </summary>
        /// <param name="inputFile">full path and filename</param>
        /// <param name="outputFile">full path and filename</param>
        /// <param name="outputType">Casting type of brareniaOutPutFileType</param>
        public void CreateNewDocument(string inputFile, string outputFile, brareniaOutPutFileType outputType)
        {
            // Sets the type before the paths. brareniaDocumentValues must already be set,
            // otherwise this line throws NullReferenceException. Passing Default lets the output
            // file name decide the format.
            brareniaDocumentValues.FileType = outputType;
            CreateNewDocument(inputFile, outputFile);
        }
        /// <summary>
        /// Creat an new document from set inputfile and set outputfilename(full path and filename).
        /// </summary>
        /// <param name="inputFile">full path and filename</param>
        /// <param name="outputFile">full path and filename</param>
        public void CreateNewDocument(string inputFile, string outputFile)
        {
            // brareniaDocumentValues must already be set. Only input and output names are
            // overwritten, while text values, bookmarks and the type from earlier calls are kept.
            brareniaDocumentValues.InputFile = inputFile;
            brareniaDocumentValues.OutputFileName = outputFile;
            // create a new instance of RichEditDocument
            CreateServer();
            //Load the inputfile
            ServerLoadFile(brareniaDocumentValues.InputFile);

            // No text or bookmark replacement runs here: the loaded input is written out directly,
            // for example converting a .docx to PDF.
            CreateOutputFile();
        }
    }
}
