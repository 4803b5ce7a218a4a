/*
 * Embeds a file's bytes in a PDF file attachment annotation and lets callers read, replace and
 * save them. The bytes live in a chain of dictionaries: annotation /FS (file specification), then
 * /EF, then an /F stream that is Flate-compressed and carries /Params with size and dates. The
 * public constructor builds that chain before any property is set; the Data, FileName and
 * Description accessors then walk it. Icon and IconName share the /Name entry. Appearance, Opacity
 * and Rotation each set hasAppearanceChanged and raise a notification when they change something.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using Cryptography;
using ViewerRendering;
using StreamFilters;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents a file attachment annotation.
    /// </summary>
    [Serializable()]
    public class PDFFileAttachmentAnnotation : PDFMarkupAnnotation, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Constructs a new PDFFileAttachmentAnnotation instance.
        /// </summary>
        public PDFFileAttachmentAnnotation() : base()
        {
            // Create parameters dictionary...
            PdfDictionary paramsDict = new PdfDictionary();
            // Both dates take the same local time. /Size starts at 0 and is replaced when the Data
            // assignment below runs the Data setter.
            paramsDict.SetDate("/CreationDate", DateTime.Now);
            paramsDict.SetDate("/ModDate", DateTime.Now);
            paramsDict.SetInt("/Size", 0);
            
            // Create data dictionary...
            PdfDictionary dataDict = new PdfDictionary();
            dataDict.SetDictionaryValue("/Params", paramsDict);
            // The filter is declared before any bytes exist; the Data setter encodes the bytes and
            // writes the filter again.
            dataDict.SetName("/Filter", "/FlateDecode");
            PdfStreamObject dataStream = new PdfStreamObject(dataDict);

            // Create ef dictionary...
            PdfDictionary efDict = new PdfDictionary();
            // The Data getter and setter look for the embedded stream at exactly this key under
            // /EF.
            efDict.SetStreamObject("/F", dataStream);

            // Create embedded file & file specification dictionary...
            PdfDictionary fsDict = new PdfDictionary();
            fsDict.SetName("/Type", "/Filespec");
            fsDict.SetDictionaryValue("/EF", efDict);

            // /Name is the entry that both Icon and IconName read and write.
            this.GetDictionary().SetName("/Subtype", "/FileAttachment");
            this.GetDictionary().SetName("/Name", "/PushPin");
            this.GetDictionary().SetDictionaryValue("/FS", fsDict);
            
            // Resizing is disabled, which matches GetBoundingRectangle's fixed 20 by 20 box.
            this.isResizable = false;
            
            this.Data = new byte[] { 0 };
            this.Author = "Unknown";
            this.Subject = "File Attachment";
            // FileName is stored as the /F string of the file specification, separate from the /F
            // stream under /EF.
            this.Contents = "unknown.dat";
            this.FileName = "unknown.dat";
            this.annotationType = PDFAnnotationType.FileAttachment;
        }

        /// <summary>
        /// Wraps an annotation read from an existing document and builds no /FS chain, so the Data
        /// getter returns null if the document lacks one.
        /// </summary>
        internal PDFFileAttachmentAnnotation(PdfStreamObject AnnotationDictionary) : base(AnnotationDictionary)
        {
            this.isResizable = false;
            this.annotationType = PDFAnnotationType.FileAttachment;
        }

        // Deserialization contructor.
        /// <summary>
        /// Initializes a new instance of PDFView4NET.PDFFileAttachmentAnnotation
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">The source for this deserialization</param>
        protected PDFFileAttachmentAnnotation(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Only the resize flag and the annotation type are set here; everything else comes
            // from the base deserialization.
            this.isResizable = false;
            this.annotationType = PDFAnnotationType.FileAttachment;
        }

        #endregion Constructors

        #region Internal methods

        internal override PDFRectangle GetBoundingRectangle()
        {
            // Only the upper-left corner of the stored rectangle is used. For example, LLX 100 and
            // URY 500 give (100, 480, 120, 500), whatever the stored width and height are.
            PDFRectangle rect = base.PDFRectangle;
            return new PDFRectangle(rect.LLX, rect.URY - 20, rect.LLX + 20, rect.URY);
        }

        #endregion Internal methods

        #region Public methods

        /// <summary>
        /// Gets or sets a PDFFileAttachmentAnnotationIcon enum that specifies the icon to be used in displaying the annotation.
        /// </summary>
        public PDFFileAttachmentAnnotationIcon Icon
        {
            get
            {
                // Custom is the result when /Name is missing or names no enum member.
                PDFFileAttachmentAnnotationIcon result = PDFFileAttachmentAnnotationIcon.Custom;

                string iconName = this.GetDictionary().GetObjectText("/Name", "");
                if (iconName.Length > 0)
                {
                    // Drops the leading slash of the PDF name, so "/Paperclip" becomes
                    // "Paperclip". IsDefined is case-sensitive, so only an exact-case name reaches
                    // the case-insensitive Parse.
                    iconName = iconName.Substring(1);
                    if (Enum.IsDefined(typeof(PDFFileAttachmentAnnotationIcon), iconName))
                        result = (PDFFileAttachmentAnnotationIcon)Enum.Parse(typeof(PDFFileAttachmentAnnotationIcon), iconName, true);
                }

                return result;
            }
            set
            {
                // The comparison uses the parsed Icon. Assigning Custom while /Name holds an
                // unknown name therefore changes nothing and raises no notification.
                if (value != Icon)
                {
                    this.GetDictionary().SetName("/Name", "/" + value.ToString());
                    NotifyPropertyChanged("Icon", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets icon name...
        /// </summary>
        public string IconName
        {
            get
            {
                // A missing /Name defaults to "/Custom", which gives "Custom" after the slash is
                // removed. The result goes through DecodeName, which pairs with the EncodeName
                // used by the setter.
                string iconName = this.GetDictionary().GetObjectText("/Name", "/Custom").Substring(1);
                return StreamDecoder.DecodeName(iconName);
            }
            set
            {
                if (value == null || value == "")
                    throw new ArgumentNullException("IconName cannot be null or empty.");

                if (value != IconName)
                {
                    bool operationResult = false;
                    // Enum member names are written as they are, and any other string is passed
                    // through EncodeName. operationResult is true only for enum names and is
                    // passed on to NotifyPropertyChanged.
                    if (Enum.IsDefined(typeof(PDFFileAttachmentAnnotationIcon), value))
                    {
                        this.GetDictionary().SetName("/Name", "/" + value);
                        operationResult = true;
                    }
                    else
                    this.GetDictionary().SetName("/Name", "/" + StreamDecoder.EncodeName(value));

                    NotifyPropertyChanged("IconName", operationResult);
                }
            }
        }

        /// <summary>
        /// Gets or sets the annotation opacity.
        /// </summary>
        public override double Opacity
        {
            get
            {
                return base.Opacity;
            }
            set
            {
                if (Opacity != value)
                {
                    // Standard icons leave opacity to the base class; only the Custom icon is
                    // handled here.
                    if (Icon != PDFFileAttachmentAnnotationIcon.Custom)
                        base.Opacity = value;
                    else
                    {
                        // Input is on a 0 to 100 scale, clamped, then stored in /CA as 0 to 1. For
                        // example, 150 becomes 100 and gives 1.0, while 40 gives 0.4.
                        if (value > 100) value = 100;
                        if (value < 0) value = 0;
                        this.GetDictionary().SetDouble("/CA", value / 100);
                        // Walks /AP, /N, /Resources, /XObject and /ImageStamp. If any link is
                        // missing, the image edit is skipped, but /CA has already been written.
                        PdfDictionary appearanceDictionary = GetDictionary().GetSubDictionary("/AP", null);
                        if (appearanceDictionary != null)
                        {
                            PdfStreamObject sourceStream = appearanceDictionary["/N"] as PdfStreamObject;
                            if (sourceStream != null)
                            {
                                PdfDictionary resourceDictionary = sourceStream.GetDictionary().GetSubDictionary("/Resources", null);
                                if (resourceDictionary != null)
                                {
                                    PdfDictionary xObjectDictionary = resourceDictionary.GetSubDictionary("/XObject", null);
                                    if (xObjectDictionary != null)
                                    {
                                        PdfStreamObject stampImage = xObjectDictionary["/ImageStamp"] as PdfStreamObject;
                                        if (stampImage != null)
                                        {
                                            ImageOpacityEditor.SetImageOpacity(stampImage, value / 100);
                                            // After the image pixels change, the metafile held on
                                            // the appearance stream is cleared.
                                            sourceStream.SetMetafile(null);
                                        }
                                    }
                                }
                            }
                        }

                        // Set even when no stamp image was found, because /CA itself changed.
                        this.hasAppearanceChanged = true;
                        NotifyPropertyChanged("Opacity", isStandardAppearance);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets annotation appearance stream...
        /// </summary>
        public override PDFAnnotationAppearance Appearance
        {
            get
            {
                return appearance;
            }

            set
            {
                // The comparison is by reference, so assigning the same appearance object again
                // does nothing.
                if (appearance != value)
                {
                    this.appearance = value;

                    if (appearance != null)
                    {
                        PdfDictionary apDict = new PdfDictionary();
                        // The same appearance dictionary is used for both the normal (/N) and down
                        // (/D) states.
                        apDict["/N"] = appearance.GetAnnotationDictionary();
                        apDict["/D"] = appearance.GetAnnotationDictionary();
                        this.GetDictionary()["/AP"] = apDict;

                        // A newly assigned appearance takes the annotation's current rotation.
                        appearance.Rotation = this.Rotation;

                        this.GetDictionary().SetName("/Name", "/Image");

                        this.isStandardAppearance = false;
                    }
                    else
                    {
                        // Clearing removes /AP and sets /Name to /Draft; the icon name in use
                        // before the custom appearance is not restored.
                        this.GetDictionary()["/AP"] = null;
                        this.GetDictionary().SetName("/Name", "/Draft");
                        this.isStandardAppearance = true;
                    }

                    this.hasAppearanceChanged = true;
                    NotifyPropertyChanged("Appearance", isStandardAppearance);
                }
            }
        }

        /// <summary>
        /// Gets or sets rotation angle of annotation.
        /// </summary>
        public override PDFRotationMode Rotation
        {
            get
            {
                return base.Rotation;
            }
            set
            {
                if (value != Rotation)
                {
                    // Without a custom appearance the base class handles rotation. Otherwise the
                    // appearance object is rotated and /Rotate stores the enum's integer value.
                    if (appearance == null)
                        base.Rotation = value;
                    else
                    {
                        appearance.Rotation = value;
                        this.GetDictionary().SetInt("/Rotate", (int)value);

                        this.hasAppearanceChanged = true;
                        NotifyPropertyChanged("Rotation", false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets actual file data...
        /// </summary>
        public byte[] Data
        {
            get
            {
                byte[] result = null;
                // Returns null if any link in /FS, /EF or /F is missing.
                PdfDictionary fsDict = this.GetDictionary().GetSubDictionary("/FS", null);
                if (fsDict != null)
                {
                    PdfDictionary efDict = fsDict.GetSubDictionary("/EF", null);
                    if (efDict != null)
                    {
                        PdfStreamObject dataStream = efDict["/F"] as PdfStreamObject;
                        if (dataStream != null)
                        {
                            // The stream's own /Filter, or an empty string if it has none, decides
                            // how the raw bytes are decoded.
                            string filter = dataStream.GetDictionary().GetObjectText("/Filter", "");
                            result = StreamDecoder.Decode(dataStream.GetRawStream(), filter);
                        }
                    }
                }

                return result;
            }
            set
            {
                // /FS must already exist. A missing /EF or /F is created, and a newly created
                // stream is declared FlateDecode.
                PdfDictionary fsDict = this.GetDictionary().GetSubDictionary("/FS", null);

                PdfDictionary efDict = fsDict.GetSubDictionary("/EF", null);
                if (efDict == null)
                {
                    efDict = new PdfDictionary();
                    fsDict.SetDictionaryValue("/EF", efDict);
                }

                PdfStreamObject dataStream = efDict["/F"] as PdfStreamObject;
                if (dataStream == null)
                {
                    PdfDictionary dataDict = new PdfDictionary();
                    dataDict.SetName("/Filter", "/FlateDecode");
                    dataStream = new PdfStreamObject(dataDict);
                    efDict.SetStreamObject("/F", dataStream);
                }

                // The bytes are encoded with no security handler. /Filter is then reset so that a
                // stream that already existed is labelled FlateDecode too.
                dataStream.SetRawStream(StreamDecoder.Encode(value, (StandardSecurityHandler)null, 0));
                dataStream.GetDictionary().SetName("/Filter", "/FlateDecode");

                PdfDictionary paramsDict = dataStream.GetDictionary().GetSubDictionary("/Params", null);
                if (paramsDict == null)
                {
                    paramsDict = new PdfDictionary();
                    dataStream.GetDictionary().SetDictionaryValue("/Params", paramsDict);
                }

                // /Size records the uncompressed length. Both dates are reset on every write, so
                // /CreationDate does not survive a replacement. Unlike the other setters, this one
                // notifies without checking for a change.
                paramsDict.SetInt("/Size", value.Length);
                paramsDict.SetDate("/CreationDate", DateTime.Now);
                paramsDict.SetDate("/ModDate", DateTime.Now);

                NotifyPropertyChanged("Data");
            }
        }

        /// <summary>
        /// Gets or sets file name...
        /// </summary>
        public string FileName
        {
            get
            {
                PdfDictionary fsDict = this.GetDictionary().GetSubDictionary("/FS", null);
                // Returns an empty string when /F is absent.
                return fsDict.GetObjectText("/F", "");
            }
            set
            {
                // Notifies only when the stored name actually differs.
                if (value != FileName)
                {
                    PdfDictionary fsDict = this.GetDictionary().GetSubDictionary("/FS", null);
                    fsDict.SetString("/F", value);
                    NotifyPropertyChanged("FileName");
                }
            }
        }

        /// <summary>
        /// Gets file size...
        /// </summary>
        public int Size
        {
            get
            {
                // Each call decodes the whole embedded stream just to count its bytes.
                return this.Data.Length;
            }
        }

        /// <summary>
        /// Gets or sets description...
        /// </summary>
        public string Description
        {
            get
            {
                PdfDictionary fsDict = this.GetDictionary().GetSubDictionary("/FS", null);
                return fsDict.GetObjectText("/Desc", "");
            }
            set
            {
                if (value != Description)
                {
                    PdfDictionary fsDict = this.GetDictionary().GetSubDictionary("/FS", null);
                    fsDict.SetString("/Desc", value);
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Saves the file to disk.
        /// </summary>
        /// <param name="fileName">Name of file to be saved.</param>
        public void Save(string fileName)
        {
            // FileMode.Create creates the file or truncates an existing one, and FileShare.None
            // blocks other access until Close.
            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
            Save(fs);
            fs.Flush();
            fs.Close();
        }

        /// <summary>
        /// Saves the file into specified stream.
        /// </summary>
        /// <param name="stream">Stream where the file content will be saved.</param>
        public void Save(Stream stream)
        {
            // Writes the decoded bytes, not the compressed raw stream.
            byte[] data = Data;
            stream.Write(data, 0, data.Length);
        }
        #endregion Public Methods

        #region Private Methods
        internal override void CreateAppearance()
        {
            // Only standard icons get a generated appearance; for Custom, any existing /AP is left
            // alone. Only /N is set, whereas the Appearance setter sets both /N and /D.
            if (Icon != PDFFileAttachmentAnnotationIcon.Custom)
            {
                PdfStreamObject appearanceStream = AppearanceBuilder.BuildAppearance(this.GetDictionary(), null, null);
                this.appearance = new PDFAnnotationAppearance(appearanceStream);

                PdfDictionary apDict = new PdfDictionary();
                apDict["/N"] = appearance.GetAnnotationDictionary();
                
                this.GetDictionary()["/AP"] = apDict;

                // Set as standard appearance stream.
                this.isStandardAppearance = true;
            }
        }
        #endregion Private Methods

        #region OVERRIDES

        /// <summary>
        /// Serialize PDFView4NET.PDFFileAttachmentAnnotation
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing to the base serialization; this class keeps its data in the annotation
            // dictionary rather than in fields of its own.
            base.GetObjectData(info, context);
        }

        #endregion OVERRIDES
    }
}
