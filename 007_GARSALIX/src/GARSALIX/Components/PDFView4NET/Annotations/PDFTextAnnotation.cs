/*
 * Note-style text annotation backed by its PDF dictionary. Its hit area is a fixed 20-unit square
 * at the top-left of /Rect, and every constructor clears isResizable. State maps onto /State and
 * /StateModel, and Icon and IconName onto /Name. Opacity, Appearance and Rotation split the same
 * way between standard icons, whose /AP comes from CreateAppearance, and a custom appearance,
 * which sets /Name to /Image.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.Drawing;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents a text annotation.
    /// </summary>
    [Serializable()]
    public class PDFTextAnnotation : PDFMarkupAnnotation, ISerializable
    {	

        #region Ctor/Dtor
        public PDFTextAnnotation()
            : base()
        {
            // set default values
            GetDictionary().SetName("/Subtype", "/Text");
            // A new text annotation starts with the /Note icon name.
            GetDictionary().SetName("/Name", "/Note"); // set default name for text annotations
            this.isResizable = false;
            base.annotationType = PDFAnnotationType.Text;
        }

        internal PDFTextAnnotation(PdfStreamObject dictionary)
            : base(dictionary)
        {
            this.isResizable = false;
            base.annotationType = PDFAnnotationType.Text;
            // An existing normal (/N) appearance stream is wrapped so the custom Rotation path can
            // use it.
            PdfDictionary appearanceDictionary = GetDictionary().GetSubDictionary("/AP", null);
            if (appearanceDictionary != null)
            {
                PdfStreamObject normalAppearanceDictionary = appearanceDictionary["/N"] as PdfStreamObject;
                if (normalAppearanceDictionary != null)
                    appearance = new PDFAnnotationAppearance(normalAppearanceDictionary);
            }
        }

        #endregion

        #region Serialization Support

        protected PDFTextAnnotation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            base.annotationType = PDFAnnotationType.Text;
            this.isResizable = false;
        }

        #endregion

        internal override PDFRectangle GetBoundingRectangle()
        {
            // Only the top-left corner of /Rect counts: LLX 100 and URY 500 give the box (100,
            // 480, 120, 500), whatever the lower-right corner is.
            PDFRectangle rectAnnot = this.PDFRectangle;
            return new PDFRectangle(rectAnnot.LLX, rectAnnot.URY - 20, rectAnnot.LLX + 20, rectAnnot.URY);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the state of this text annotation.
        /// </summary>
        /// <seealso cref="PDFTextAnnotationState"/>
        public PDFTextAnnotationState State
        {
            get
            {
                // With neither key present the result is NoState. A /StateModel of /Review
                // defaults to None and /Marked to Unmarked. A /State that parses
                // case-insensitively as an enum member then overrides that default, and a value
                // that fails to parse keeps it.
                PDFTextAnnotationState result = PDFTextAnnotationState.NoState;

                string stateModel = GetDictionary().GetObjectText("/StateModel", "");
                if (stateModel == "/Review")
                    result = PDFTextAnnotationState.None;
                else if (stateModel == "/Marked")
                    result = PDFTextAnnotationState.Unmarked;

                string state = GetDictionary().GetObjectText("/State", "");
                if (state.Length > 0)
                {
                    try
                    {
                        result = (PDFTextAnnotationState)Enum.Parse(
                            typeof(PDFTextAnnotationState),
                            state,
                            true);
                    }
                    catch
                    {
                        // just ignore; the state is custom
                    }
                }
                return result;
            }
            set
            {
                if (value != this.State)
                {
                    // NoState removes both keys. Any other value writes its enum name to /State
                    // and picks the model: Marked and Unmarked use "Marked", all other states
                    // "Review".
                    if (value == PDFTextAnnotationState.NoState)
                    {
                        GetDictionary().Remove("/State");
                        GetDictionary().Remove("/StateModel");
                    }
                    else
                    {
                        GetDictionary().SetString("/State", value.ToString());
                        if ((value == PDFTextAnnotationState.Marked) || (value == PDFTextAnnotationState.Unmarked))
                            GetDictionary().SetString("/StateModel", "Marked");
                        else
                            GetDictionary().SetString("/StateModel", "Review");

                    }
                    this.NotifyPropertyChanged("State", false);
                }
            }
        }

        /// <summary>
        /// Gets or sets the icon used to display text annotations.
        /// </summary>
        public PDFTextAnnotationIcon Icon
        {
            get
            {
                PDFTextAnnotationIcon icon = PDFTextAnnotationIcon.Custom;
                string iconName = GetDictionary().GetObjectText("/Name", "");
                if (iconName.Length > 0)
                {
                    // The leading slash is optional here, and IsDefined checks the exact name
                    // before parsing, so no parse exception can occur; unknown names give Custom.
                    if (iconName.StartsWith("/"))
                        iconName = iconName.Substring(1);
                    if (Enum.IsDefined(typeof(PDFTextAnnotationIcon), iconName))
                        icon = (PDFTextAnnotationIcon)Enum.Parse(
                            typeof(PDFTextAnnotationIcon),
                            iconName,
                            true);
                }
                return (icon);
            }
            set
            {
                if (value != Icon)
                {
                    // Writing the current icon is skipped, so no notification is raised for it.
                    GetDictionary().SetName("/Name", "/" + value.ToString());
                    this.NotifyPropertyChanged("Icon", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the icon name used to display text annotations.
        /// </summary>
        public string IconName
        {
            get
            {
                // A missing /Name reads as Custom; DecodeName reverses the encoding the setter
                // applies to non-standard names.
                string iconName = GetDictionary().GetObjectText("/Name", "/Custom").Substring(1);
                return StreamFilters.StreamDecoder.DecodeName(iconName);
            }
            set
            {
                if (value == null || value == "")
                    throw new ArgumentNullException("IconName cannot be null or empty.");

                if (value != IconName)
                {
                    bool isStandardAppearance = false;
                    // Case-sensitive check, so only exact member names are stored as they are and
                    // flagged standard; anything else is encoded as a custom name.
                    if (Enum.IsDefined(typeof(PDFTextAnnotationIcon), value))
                    {
                        GetDictionary().SetName("/Name", "/" + value);
                        isStandardAppearance = true; // text annotation is of standard type
                    }
                    else
                        GetDictionary().SetName("/Name", "/" + StreamFilters.StreamDecoder.EncodeName(value));
                    this.NotifyPropertyChanged("IconName", isStandardAppearance);
                }
            }
        }

        /// <summary>
        /// Gets or sets the opacity of the annotation as a value between
        /// 0.0 (completely transparent) and 100.0 (completely opaque).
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
                    // Standard icons use the base implementation; only Custom icons are clamped
                    // and have their image rewritten.
                    if (Icon != PDFTextAnnotationIcon.Custom)
                    {
                        base.Opacity = value;
                        return;
                    }

                    // Clamped to 0 to 100, then divided by 100: 120 is stored in /CA as 1.0, and
                    // 25 as 0.25, which is also the alpha given to the image.
                    if (value > 100.0f)
                        value = 100.0f;
                    if (value < 0.0f)
                        value = 0.0f;

                    GetDictionary().SetDouble("/CA", value / 100.0);
                    // A missing link anywhere from /AP to /ImageStamp leaves the image alone,
                    // while /CA is still written.
                    PdfDictionary appearanceDictionary = GetDictionary().GetSubDictionary("/AP", null); // get the appearance dictionary
                    if (appearanceDictionary != null)
                    {
                        PdfStreamObject normal = appearanceDictionary["/N"] as PdfStreamObject; // get the normal appearance
                        if (normal != null)
                        {
                            PdfDictionary resources = normal.GetDictionary().GetSubDictionary("/Resources", null); // get the resources
                            if (resources != null)
                            {
                                PdfDictionary xobject = resources.GetSubDictionary("/XObject", null); // get xobject dictionary
                                if (xobject != null)
                                {
                                    PdfStreamObject img = xobject["/ImageStamp"] as PdfStreamObject; // get the stamp image
                                    if (img != null)
                                    {
                                        ViewerRendering.ImageOpacityEditor.SetImageOpacity(img, value/100);
                                        // Clears the normal stream's metafile after its image
                                        // changed.
                                        normal.SetMetafile(null);
                                    }
                                }
                            }
                        }
                    }
                    this.hasAppearanceChanged = true;
                    this.NotifyPropertyChanged("Opacity", this.isStandardAppearance);
                }
            }
        }

        /// <summary>
        /// Gets or sets the annotation appearance.
        /// </summary>
        public override PDFAnnotationAppearance Appearance
        {
            get
            {
                return appearance;
            }
            set
            {
                if (appearance != value)
                {
                    appearance = value;
                    if (appearance != null)
                    {
                        // The new appearance fills both the normal (/N) and the down (/D) entries
                        // and inherits the current rotation; /Name becomes /Image and
                        // isStandardAppearance is cleared.
                        PdfDictionary ap = new PdfDictionary();
                        ap["/N"] = appearance.GetAnnotationDictionary();
                        ap["/D"] = appearance.GetAnnotationDictionary();
                        GetDictionary()["/AP"] = ap;
                        appearance.Rotation = this.Rotation;
                        GetDictionary().SetName("/Name", "/Image");
                        this.isStandardAppearance = false;
                    }
                    else
                    {
                        // Clearing removes /AP and sets /Name to /Draft.
                        GetDictionary()["/AP"] = null;
                        GetDictionary().SetName("/Name", "/Draft");
                        this.isStandardAppearance = true;
                    }
                    this.hasAppearanceChanged = true;
                    this.NotifyPropertyChanged("Appearance", this.isStandardAppearance);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rotation to be applied to appearance of the annotation.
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
                    // Without a custom appearance the base handles rotation; otherwise it is
                    // stored in the appearance and in /Rotate.
                    if (appearance == null)
                    {
                        base.Rotation = value;
                        return;
                    }
                    appearance.Rotation = value;
                    GetDictionary().SetInt("/Rotate", (int)value);
                    this.hasAppearanceChanged = true;
                    this.NotifyPropertyChanged("Rotation", false);
                }
            }
        }

        #endregion

        internal override void CreateAppearance()
        {
            // Only non-Custom icons get a generated /AP, holding just the normal (/N) stream.
            if (Icon != PDFTextAnnotationIcon.Custom)
            {
                PdfStreamObject apdict = ViewerRendering.AppearanceBuilder.BuildAppearance(GetDictionary(), null, null);
                appearance = new PDFAnnotationAppearance(apdict);
                PdfDictionary an = new PdfDictionary();
                an["/N"] = appearance.GetAnnotationDictionary();
                GetDictionary()["/AP"] = an;
                this.isStandardAppearance = true;
            }
        }

        #region Serialization
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
