/*
 * Wraps a page dictionary taken from a PDF as a form XObject that can be drawn elsewhere. The
 * constructor gives the form a random name, then PopulateFromPage gathers the page's content
 * streams into one inner form stored under the resource name /PageContent. It also records the
 * media and crop boxes under /MBox and /CBox and works out the clip offsets. PopulateFromCropBox
 * then writes this form's /BBox and a short content stream that moves the crop box to the origin,
 * applies the page /Rotate and draws /PageContent. The clip properties edit the stored /CBox array
 * and rerun PopulateFromCropBox, so that array is the state they share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using System.IO;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET.PDFFile
{
    /// <summary>
    /// Encapsulates an imported page</summary>
    public class PDFImportedContent : PDFGraphicsContainer
    {
        #region Fields
        /// <summary>
        /// Page /Rotate value, read once in PopulateFromPage; PopulateFromCropBox handles only 0,
        /// 90, 180, 270 and -90, and any other value leaves a zero-size BBox and no transform.
        /// </summary>
        private int m_rotateAngle;
        private int m_defaultUserSpaceUnit;
        /// <summary>
        /// Distance from the media box top down to the crop box top, in page units; the ClipTop and
        /// ClipRectangle setters keep it in step with /CBox.
        /// </summary>
        private double m_clipTop;
        /// <summary>
        /// Distance from the media box left edge to the crop box left edge, kept in step with /CBox
        /// by the ClipLeft and ClipRectangle setters.
        /// </summary>
        private double m_clipLeft;
        // Separation information
        private PDFSeparationInfo m_separationInfo;
        #endregion

        #region Construction & Destruction
        /// <summary>
        /// Initialize an instance of PDFImportedContent from page dictionary</summary>
        /// <param name="pageDictionary">Imported page dictionary</param>
        internal PDFImportedContent(PDFDictionary pageDictionary)
            : base(new PDFCosObject())
        {
            // Create a unique name
            Guid id = Guid.NewGuid();
            // The "N" format gives 32 hex digits with no hyphens, so each instance gets its own
            // form name of /Form_ followed by those digits.
            String strID = id.ToString("N").ToUpper();

            GraphicsContainerObject.Dictionary.SetName("/Subtype", "/Form");
            GraphicsContainerObject.Dictionary.SetName("/Name", "/Form_" + strID);

            PopulateFromPage(pageDictionary);

            // Name reads /Name back from the dictionary, so this must run after /Name is set
            // above; the key is "XO:" followed by that name.
            this.CacheKey = "XO:" + this.Name;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Get or set the page cache key</summary>
        internal String CacheKey
        {
            // The cache key lives in the form dictionary under /Src; it reads as an empty string
            // when the entry is absent.
            get { return GraphicsContainerObject.Dictionary.GetText("/Src", ""); }
            set { GraphicsContainerObject.Dictionary.SetText("/Src", value); }
        }

        /// <summary>
        /// Get the page unique name</summary>
        internal String Name
        {
            get { return GraphicsContainerObject.Dictionary.GetText("/Name", ""); }
        }

        /// <summary>
        /// Builds the inner /PageContent form from the page's streams and resources, stores both
        /// boxes and the clip offsets, then hands the crop box to PopulateFromCropBox to write this
        /// form's own BBox and content.
        /// </summary>
        private void PopulateFromPage(PDFDictionary pageDictionary)
        {
            // /Contents may be one stream or an array of streams; both end up in this array, and a
            // page with no /Contents gets an empty array, which later yields a blank form.
            PDFArray contents = null;
            // Make sure contents is collection
            PDFCosObject contentsDictObj = pageDictionary.GetCosObject("/Contents", (PDFCosObject)null);

            // Content is not a single object
            if (contentsDictObj == null)
            {
                contents = pageDictionary.GetArray("/Contents", (PDFArray)null);

                if (contents == null)
                    contents = new PDFArray();
            }
            else
            {
                contents = new PDFArray();
                contents.Add(contentsDictObj);
            }

            // Both boxes are read by index below (0 and 3 here, all four in PopulateFromCropBox),
            // so each must hold four numbers in left, bottom, right, top order.
            PDFArray mediaBox = pageDictionary.GetArray("/MediaBox", (PDFArray)null);
            PDFArray cropBox = pageDictionary.GetArray("/CropBox", (PDFArray)null);

            if (cropBox == null)
                cropBox = mediaBox;

            PDFCosObject innerContentDict = null;
            PDFDictionary resourceDict = null;

            // If there are multiple contents objects
            if (contents.Length > 1)
            {
                // Create a form XObject
                PDFFormXObject innerContentDictObject = new PDFFormXObject();
                // The inner form's BBox is the full media box, so the page content is not cut
                // before the outer form's crop transform is applied.
                innerContentDictObject.GraphicsContainerObject.Dictionary["/BBox"] = mediaBox;

                // Collect contents into one internal stream
                for (int i = 0; i < contents.Length; i++)
                {
                    // Each stream is decoded before joining, because the pieces may use different
                    // filters; the joined bytes are re-encoded once below.
                    PDFCosObject curContentObj = contents.GetCosObject(i);
                    // Decode the stream
                    byte[] streamData = curContentObj.DecodedStream;
                    // Write content stream to the collected contents
                    innerContentDictObject.GraphicsContainerObject.InternalStream.Write(streamData, 0, streamData.Length);
                    // Append a space separator
                    innerContentDictObject.GraphicsContainerObject.InternalStream.WriteByte((byte)' ');
                }

                // Compress the collected contents
                byte[] compressedData = CharacterMap.EncodeStream(innerContentDictObject.GraphicsContainerObject.InternalStream.ToArray());
                // The /Filter entry tells readers how to decode the bytes produced by
                // EncodeStream, so the two must stay matched.
                innerContentDictObject.GraphicsContainerObject.Stream = compressedData;
                innerContentDictObject.GraphicsContainerObject.Dictionary.SetName("/Filter", "/FlateDecode");

                // The page's resources move onto the inner form, so the fonts, images and other
                // names its content refers to still resolve when it is drawn with Do.
                resourceDict = pageDictionary.GetDictionary("/Resources", (PDFDictionary)null);

                if (resourceDict != null)
                    innerContentDictObject.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resourceDict);

                innerContentDict = innerContentDictObject.GraphicsContainerObject;
            }
            else
            {
                // If there's only one contents object just pack it into an XObject
                if (contents.Length == 1)
                {
                    // A single stream is wrapped in a fresh PDFCosObject that reuses the original
                    // stream bytes, so the type, subtype and BBox keys below are set on the
                    // wrapper's dictionary.
                    innerContentDict = contents.GetCosObject(0);

                    // Create a new dictionary
                    PDFDictionary innerDictCopy = innerContentDict.Dictionary.GetSelf() as PDFDictionary;
                    PDFCosObject innerContentDictTemp = new PDFCosObject(innerDictCopy);
                    innerContentDictTemp.InternalStream = innerContentDict.InternalStream;
                    innerContentDict = innerContentDictTemp;
                }
                else
                {
                    // With no content streams, a one-space stream still gives a valid, empty form.
                    innerContentDict = new PDFCosObject();
                    innerContentDict.Stream = new byte[] { (byte)' ' };
                }

                // /Type and /Subtype mark the inner object as a form XObject so the Do operator
                // can draw it.
                innerContentDict.Dictionary["/Type"] = new PDFName("/XObject");
                innerContentDict.Dictionary["/Subtype"] = new PDFName("/Form");
                innerContentDict.Dictionary["/BBox"] = mediaBox;

                resourceDict = pageDictionary.GetDictionary("/Resources", (PDFDictionary)null);

                if (resourceDict != null)
                    innerContentDict.Dictionary.SetDictionary("/Resources", resourceDict);
            }

            // Set the resources for current object
            PDFDictionary xobjectContainer = new PDFDictionary();
            // The name /PageContent must match the "/PageContent Do" operator written by
            // PopulateFromCropBox and the lookup in ExtractColorSpaces.
            xobjectContainer["/PageContent"] = innerContentDict;

            // The outer form's resources hold only this XObject entry; the page's own resources
            // stay on the inner form.
            resourceDict = new PDFDictionary();
            resourceDict["/XObject"] = xobjectContainer;

            // Add the necessary resources dictionary
            this.GraphicsContainerObject.Dictionary["/Resources"] = resourceDict;

            // Copy some interesting information
            m_rotateAngle = pageDictionary.GetInt("/Rotate", 0);

            // The media size
            this.GraphicsContainerObject.Dictionary.SetArray("/MBox", mediaBox);
            // /MBox and /CBox keep the page boxes on this form; Width and Height read /MBox, and
            // every clip setter edits /CBox.
            this.GraphicsContainerObject.Dictionary.SetArray("/CBox", cropBox);

            // Determine the clip top & left values
            double cropTop = cropBox.GetDouble(3);
            double cropBoxTop = mediaBox.GetDouble(3);
            // Example: media box [0 0 612 792] with crop box [36 36 576 756] gives m_clipTop = 792
            // - 756 = 36 and, below, m_clipLeft = 36 - 0 = 36.
            this.m_clipTop = cropBoxTop - cropTop;

            double cropBoxLeft = cropBox.GetDouble(0);
            double cropBoxLeftMediaBox = mediaBox.GetDouble(0);
            this.m_clipLeft = cropBoxLeft - cropBoxLeftMediaBox;

            this.GraphicsContainerObject.InternalStream = new MemoryStream();
            PopulateFromCropBox(cropBox);
        }

        /// <summary>
        /// Rewrites this form's BBox and replaces its whole content stream, so anything written to
        /// the stream earlier is dropped; PopulateFromPage and every clip setter call it after
        /// changing the crop box.
        /// </summary>
        private void PopulateFromCropBox(PDFArray cropBox)
        {
            double left = cropBox.GetDouble(0);
            double bottom = cropBox.GetDouble(1);
            double right = cropBox.GetDouble(2);
            double top = cropBox.GetDouble(3);

            double bboxRight = 0;
            double bboxTop = 0;
            String textRotate = "";
            // Numbers are formatted with the invariant culture and up to eight decimals, so the
            // content stream always uses '.' as the decimal separator whatever the user's locale.
            switch (m_rotateAngle)
            {
                case 0:
                    // Example with crop box [36 36 576 756]: BBox is 540 by 720, and "1 0 0 1 -36
                    // -36 cm" moves the crop box's bottom-left corner to the origin.
                    bboxRight = right - left;
                    bboxTop = top - bottom;
                    // In the absence of rotation, shift the coordinate system to origin
                    // and stick the resulting "page" into the top-left corner of another page
                    textRotate = String.Format(System.Globalization.CultureInfo.InvariantCulture, "1 0 0 1 {0:0.########} {1:0.########} cm\n", -left, -bottom);
                    break;
                case 90:
                    // Width and height swap. With the same crop box, BBox is 720 by 540, and the
                    // two cm operators map (36,36) to (0,540) and (576,756) to (720,0), so the
                    // crop box fills the BBox turned a quarter turn.
                    bboxRight = top - bottom;
                    bboxTop = right - left;
                    // For 90 degrees rotation, shift the coordinate system and rotate it
                    // before sticking the resulting "page" into the top-left corner of another page
                    textRotate = String.Format(System.Globalization.CultureInfo.InvariantCulture, "1 0 0 1 {0:0.########} {1:0.########} cm\n0 -1 1 0 0 0 cm\n",
                        -bottom, bboxTop + left);
                    break;
                case 180:
                    // With the same crop box the translation is (576,756) and the rotation negates
                    // both axes, so (36,36) lands on (540,720) and (576,756) on (0,0).
                    bboxRight = right - left;
                    bboxTop = top - bottom;
                    textRotate = String.Format(System.Globalization.CultureInfo.InvariantCulture, "1 0 0 1 {0:0.########} {1:0.########} cm\n-1 0 0 -1 0 0 cm\n",
                        bboxRight + left, bboxTop + bottom);
                    break;
                case -90:
                case 270:
                    // Width and height swap again; the translation (756,-36) followed by the
                    // opposite quarter turn maps (36,36) to (720,0) and (576,756) to (0,540).
                    bboxRight = top - bottom;
                    bboxTop = right - left;
                    textRotate = String.Format(System.Globalization.CultureInfo.InvariantCulture, "1 0 0 1 {0:0.########} {1:0.########} cm\n0 1 -1 0 0 0 cm\n",
                        bboxRight + bottom, -left);
                    break;
            }

            // Elements 0 and 1 stay zero, so the BBox is always [0 0 width height], matching where
            // the transform above places the crop box.
            double[] bbox = new double[4];
            bbox[2] = bboxRight;
            bbox[3] = bboxTop;
            PDFArray bboxArray = new PDFArray(bbox);

            GraphicsContainerObject.Dictionary.SetArray("/BBox", bboxArray);
            // Reset content stream
            GraphicsContainerObject.InternalStream = new MemoryStream();

            // CharacterMap.TextEncoding turns the operator text into the bytes written to the
            // stream.
            byte[] textRotateBuffer = CharacterMap.TextEncoding.GetBytes(textRotate);
            GraphicsContainerObject.InternalStream.Write(textRotateBuffer, 0, textRotateBuffer.Length);

            // Set stroking and non-stroking colors and draw the inner content
            byte[] stroke_fill = CharacterMap.TextEncoding.GetBytes("0 G 0 g\n/PageContent Do\n");
            // The inner content starts with black stroke and fill, whatever colors are in effect
            // where this form is drawn.
            GraphicsContainerObject.InternalStream.Write(stroke_fill, 0, stroke_fill.Length);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Gets/Sets the top of clip rectangle</summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// When setting ClipTop to a value less than 0</exception>
        public double ClipTop
        {
            get { return m_clipTop; }
            // The offset is taken from the old value before m_clipTop changes, and the crop top is
            // lowered by it while the bottom stays put; raising ClipTop from 36 to 50 moves the
            // /CBox top from 756 to 742, so the height shrinks by 14.
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("ClipTop", "ClipTop cannot be less than zero.");

                double offset = value - this.ClipTop;
                m_clipTop = value;

                PDFArray cropBox = GraphicsContainerObject.Dictionary.GetItem("/CBox") as PDFArray;
                double cropBoxTop = cropBox.GetDouble(3);
                cropBox[3] = new PDFNumber(cropBoxTop - offset);

                PopulateFromCropBox(cropBox);
            }
        }

        /// <summary>
        /// Gets/Sets the left of clip rectangle</summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// When setting ClipLeft to a value less than 0</exception>
        public double ClipLeft
        {
            get { return m_clipLeft; }
            // The offset moves the crop left edge while the right edge stays put, so the clip
            // width shrinks by the same amount.
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("ClipLeft", "ClipLeft cannot be less than zero.");

                double offset = value - this.ClipLeft;
                m_clipLeft = value;

                PDFArray cropBox = GraphicsContainerObject.Dictionary.GetItem("/CBox") as PDFArray;
                double cropBoxLeft = cropBox.GetDouble(0);
                cropBox[0] = new PDFNumber(cropBoxLeft + offset);

                PopulateFromCropBox(cropBox);
            }
        }

        /// <summary>
        /// Gets/Sets the width of clip rectangle</summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// When setting ClipWidth to a value less than or equal to 0</exception>
        public double ClipWidth
        {
            // BBox element 0 is always zero, so this is the BBox width, which for a 90 or 270
            // rotation is the crop box's height.
            get
            {
                PDFArray bbox = this.GraphicsContainerObject.Dictionary.
                    GetItem("/BBox") as PDFArray;

                double left = bbox.GetDouble(0);
                double right = bbox.GetDouble(2);

                return right - left;
            }
            // Keeps the crop left edge and puts the right edge value units from it; with left 36
            // and value 300 the right edge becomes 336. Only the lower bound is checked.
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("Width", "Width cannot be less than zero.");

                PDFArray cropBox = GraphicsContainerObject.
                    Dictionary.GetItem("/CBox") as PDFArray;
                double cropBoxLeft = cropBox.GetDouble(0);
                cropBox[2] = new PDFNumber(cropBoxLeft + value);

                PopulateFromCropBox(cropBox);
            }
        }

        /// <summary>
        /// Gets/Sets the height of clip rectangle.</summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// When setting height to a value less than or equal to 0</exception>
        public double ClipHeight
        {
            // Element 1 of the BBox is always zero, so this returns the BBox height, element 3.
            get
            {
                PDFArray bbox = this.GraphicsContainerObject.Dictionary.GetItem("/BBox") as PDFArray;
                double top = bbox.GetDouble(1);
                double bottom = bbox.GetDouble(3);

                return bottom - top;
            }
            // Keeps the crop top and puts the bottom value units below it; with top 756 and value
            // 400 the bottom becomes 356.
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("ClipHeight", "ClipHeight cannot be less than zero.");

                PDFArray cropBox = GraphicsContainerObject.Dictionary.
                    GetItem("/CBox") as PDFArray;
                double cropBoxTop = cropBox.GetDouble(3);
                cropBox[1] = new PDFNumber(cropBoxTop - value);

                PopulateFromCropBox(cropBox);
            }
        }

        /// <summary>
        /// Gets/Sets clip rectangle.</summary>
        /// <exception cref="ArgumentNullException">
        /// Setting this property to null</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Setting ClipRectangle.Left or ClipRectangle.Top to a value less than 0
        /// Setting ClipRectangle.Width or ClipRectangle.Height to a value less than or equal to 0</exception>
        public DisplayRectangle ClipRectangle
        {
            get { return new DisplayRectangle(this.ClipLeft, this.ClipTop, this.ClipWidth, this.ClipHeight); }
            // Applies the left and top offsets first, then measures width and height from the
            // updated left and top, like setting ClipLeft, ClipTop, ClipWidth and ClipHeight in
            // that order, but with a single PopulateFromCropBox call.
            set
            {
                if (value == null)
                    throw new ArgumentNullException("ClipRectangle", "ClipRectangle cannot be null.");

                if (value.Left < 0)
                    throw new ArgumentOutOfRangeException("ClipRectangle.Left", "ClipRectangle.Left cannot be less than zero.");

                if (value.Top < 0)
                    throw new ArgumentOutOfRangeException("ClipRectangle.Top", "ClipRectangle.Top cannot be less than zero.");

                if (value.Width <= 0)
                    throw new ArgumentOutOfRangeException("ClipRectangle.Width", "ClipRectangle.Width cannot be less than zero.");

                if (value.Height <= 0)
                    throw new ArgumentOutOfRangeException("ClipRectangle.Height", "ClipRectangle.Height cannot be less than zero.");

                double offset = value.Left - this.ClipLeft;
                m_clipLeft = value.Left;

                PDFArray cropBox = GraphicsContainerObject.
                    Dictionary.GetItem("/CBox") as PDFArray;
                double cropBoxLeft = cropBox.GetDouble(0);
                cropBox[0] = new PDFNumber(cropBoxLeft + offset);

                offset = value.Top - this.ClipTop;
                m_clipTop = value.Top;

                double cropBoxTop = cropBox.GetDouble(3);
                cropBox[3] = new PDFNumber(cropBoxTop - offset);

                // Width
                cropBoxLeft = cropBox.GetDouble(0);
                cropBox[2] = new PDFNumber(cropBoxLeft + value.Width);

                // Height
                cropBoxTop = cropBox.GetDouble(3);
                cropBox[1] = new PDFNumber(cropBoxTop - value.Height);

                PopulateFromCropBox(cropBox);
            }
        }

        ///<summary>
        /// Gets the original width of the imported content.</summary>
        public double Width
        {
            // Read from /MBox, so it reports the media box width, unaffected by clipping or
            // rotation.
            get
            {
                PDFArray mediaBox = GraphicsContainerObject.Dictionary.GetItem("/MBox") as PDFArray;

                double left = mediaBox.GetDouble(0);
                double right = mediaBox.GetDouble(2);

                return right - left;
            }
        }

        /// <summary>
        /// Gets the original height of the imported content.</summary>
        public double Height
        {
            // Element 3 minus element 1 of /MBox, the media box height.
            get
            {
                PDFArray mediaBox = GraphicsContainerObject.Dictionary.GetItem("/MBox") as PDFArray;

                double top = mediaBox.GetDouble(1);
                double bottom = mediaBox.GetDouble(3);

                return bottom - top;
            }
        }

        /// <summary>
        /// Obtains color spaces of the PDF page.</summary>
        /// <returns>Color space collection</returns>
        public PDFColorSpaceCollection ExtractColorSpaces()
        {
            // Walks outer /Resources, then /XObject, then /PageContent, then its /Resources, then
            // /ColorSpace; if any level is missing, the result is an empty collection.
            List<PDFColorSpace> colorSpaces = new List<PDFColorSpace>();

            PDFDictionary resourcesDict = this.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", (PDFDictionary)null);
            if (resourcesDict != null)
            {
                PDFDictionary xObjectsDict = resourcesDict.GetDictionary("/XObject", (PDFDictionary)null);
                if (xObjectsDict != null)
                {
                    PDFDictionary xPageContentDict = xObjectsDict.GetDictionary("/PageContent", (PDFDictionary)null);
                    if (xPageContentDict != null)
                    {
                        resourcesDict = xPageContentDict.GetDictionary("/Resources", (PDFDictionary)null);
                        if (resourcesDict != null)
                        {
                            PDFDictionary colorSpacesDict = resourcesDict.GetDictionary("/ColorSpace", (PDFDictionary)null);
                            if (colorSpacesDict != null)
                            {
                                String[] keys = colorSpacesDict.Keys;
                                foreach (string key in keys)
                                {
                                    // One color space is created for each key of the page's
                                    // /ColorSpace dictionary, in the order Keys returns them.
                                    PDFColorSpace cs = PDFColorSpace.CreateFromObject(colorSpacesDict[key]);
                                    colorSpaces.Add(cs);
                                }
                            }
                        }
                    }
                }
            }

            return new PDFColorSpaceCollection(colorSpaces);
        }
        #endregion
        #region SeparationInfo
        /// <summary>
        /// Gets the separation information.
        /// </summary>
        public PDFSeparationInfo SeparationInfo
        {
            // Nothing in this class assigns it; it is set from inside the assembly through the
            // internal setter and is null until then.
            get { return m_separationInfo; }
            internal set { m_separationInfo = value; }
        }
        #endregion
    }
}
