/*
 * Stamp annotation whose properties read and write entries of its PDF dictionary. /Name selects
 * the icon, exposed through Icon and IconName. For a standard icon CreateAppearance builds the /AP
 * stream from the dictionary; assigning a custom Appearance sets /Name to /Custom, and for a
 * Custom icon Opacity edits the stamp image's alpha directly. PrepareForCopyPaste stores the
 * rotation relative to the page's rotation so ApplyDisplayRectangle can re-apply it against the
 * rotation of the page the annotation ends up on.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.Drawing;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents an annotation which rubber stamps a page.
    /// </summary>
    [Serializable()]
    public class PDFStampAnnotation : PDFMarkupAnnotation, ISerializable
    {

        #region Ctor/Dtor
        public PDFStampAnnotation()
            : base()
        {
            // set default values
            GetDictionary().SetName("/Subtype", "/Stamp");
            // A new stamp starts as /Draft, the same name the Appearance setter falls back to when
            // a custom appearance is cleared.
            GetDictionary().SetName("/Name", "/Draft"); // set default name for stamp annotations
            base.annotationType = PDFAnnotationType.Stamp;
        }

        internal PDFStampAnnotation(PdfStreamObject dictionary)
            : base(dictionary)
        {
            base.annotationType = PDFAnnotationType.Stamp;
            // For a stamp read from a file, an existing normal (/N) appearance stream is wrapped
            // so the custom Rotation path can use it; without one, appearance stays unset.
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

        protected PDFStampAnnotation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            base.annotationType = PDFAnnotationType.Stamp;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the icon used to display stamp annotations.
        /// </summary>
        public PDFStampAnnotationIcon Icon
        {
            get
            {
                PDFStampAnnotationIcon icon = PDFStampAnnotationIcon.Custom;
                // /Name is a PDF name with a leading slash, which Substring(1) strips before a
                // case-insensitive parse. A missing name, or one that Enum.Parse rejects, leaves
                // Custom.
                string iconName = GetDictionary().GetObjectText("/Name", "");
                if (iconName.Length > 0)
                {
                    iconName = iconName.Substring(1);
                    try
                    {
                        icon = (PDFStampAnnotationIcon)Enum.Parse(
                            typeof(PDFStampAnnotationIcon), iconName, true);
                    }
                    catch
                    {
                        // just ignore; the icon is custom
                    }
                }
                return icon;
            }
            set
            {
                // Compared through the getter so writing the current icon raises no notification;
                // true is the same flag IconName passes for a standard icon.
                if (value != Icon)
                {
                    GetDictionary().SetName("/Name", "/" + value.ToString());
                    this.NotifyPropertyChanged("Icon", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the icon used to display stamp annotations.
        /// </summary>
        public string IconName
        {
            get
            {
                // A missing /Name reads as Custom; DecodeName reverses the EncodeName applied by
                // the setter to non-standard names.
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
                    // Enum.IsDefined on a string is case-sensitive, so only exact member names are
                    // written as they are and flagged standard. Any other text, including a member
                    // name in other case, is encoded and treated as custom.
                    if (Enum.IsDefined(typeof(PDFStampAnnotationIcon), value))
                    {
                        GetDictionary().SetName("/Name", "/" + value);
                        isStandardAppearance = true; // stamp annotation is of standard type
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
                    // Standard icons use the base implementation; only Custom stamps get the
                    // clamping and image rewrite below.
                    if (Icon != PDFStampAnnotationIcon.Custom)
                    {
                        base.Opacity = value;
                        return;
                    }

                    // The scale is 0 to 100 while /CA holds 0 to 1. A value of 150 is clamped to
                    // 100 and stored as 1.0; 40 becomes 0.4, both in /CA and as the alpha given to
                    // the image.
                    if (value > 100.0f)
                        value = 100.0f;
                    if (value < 0.0f)
                        value = 0.0f;

                    GetDictionary().SetDouble("/CA", value / 100.0);
                    // If any link from /AP through /ImageStamp is missing, the image is left
                    // alone, but /CA has already been written.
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
                                        ViewerRendering.ImageOpacityEditor.SetImageOpacity(img, value / 100);
                                        // Clears the metafile held by the normal appearance stream
                                        // once its image has changed.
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
                        // Both the normal (/N) and the down (/D) entries are taken from the new
                        // appearance.
                        PdfDictionary ap = new PdfDictionary();
                        ap["/N"] = appearance.GetAnnotationDictionary();
                        ap["/D"] = appearance.GetAnnotationDictionary();
                        GetDictionary()["/AP"] = ap;
                        // The new appearance takes the current rotation, and /Custom makes Icon
                        // read Custom, so CreateAppearance will not replace this /AP.
                        appearance.Rotation = this.Rotation;
                        GetDictionary().SetName("/Name", "/Custom");
                        this.isStandardAppearance = false;
                    }
                    else
                    {
                        // Clearing removes /AP and puts /Name back to /Draft.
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
        /// Gets or sets the rotation to be applied to appeareance of the annotation.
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
                    // Without a custom appearance the base handles rotation; otherwise the value
                    // goes into the appearance object and the /Rotate entry.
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

        /// <summary>
        /// Gets or sets the annotation rectangle.
        /// </summary>
        public override PDFRectangle PDFRectangle
        {
            get
            {
                return base.PDFRectangle;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");

                // handle the case when the rectangle is drawn bottom->top or right->left
                if (value.LLX > value.URX)
                {
                    // The swap changes the caller's rectangle object itself: LLX 200 and URX 100
                    // become LLX 100 and URX 200, so /Rect is always written lower-left first.
                    double t = value.LLX;
                    value.LLX = value.URX;
                    value.URX = t;
                }

                if (value.LLY > value.URY)
                {
                    double t = value.LLY;
                    value.LLY = value.URY;
                    value.URY = t;
                }

                GetDictionary()["/Rect"] = value.GetBoundsArray();
                // Any stored /GARSALIX:DisplayRect entry is dropped now that /Rect has been set
                // explicitly.
                GetDictionary()["/GARSALIX:DisplayRect"] = null;
                this.hasAppearanceChanged = true;
                this.NotifyPropertyChanged("PDFRectangle", false);
            }
        }
        #endregion

        internal override void CreateAppearance()
        {
            // Only standard icons get a generated appearance, with /AP holding just /N; a Custom
            // stamp keeps whatever appearance it has.
            if (Icon != PDFStampAnnotationIcon.Custom)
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

        public override void PrepareForCopyPaste()
        {
            base.PrepareForCopyPaste();
            if (this.page != null)
            {
                // The code treats both rotations as degrees and wraps the difference into 0 to
                // 359. An annotation at 90 on a page at 270 gives -180, which is stored as 180.
                int annRot = (int)this.Rotation;
                int pageRot = (int)this.page.Rotation;
                int effectiveRot = annRot - pageRot;
                if (effectiveRot < 0)
                    effectiveRot += 360;
                GetDictionary()["/GARSALIX:DisplayRotation"] = new PdfNumber(effectiveRot);
            }
        }

        internal override void ApplyDisplayRectangle()
        {
            base.ApplyDisplayRectangle();
            // get the rotation value to be applied to annotation
            int relativeRotation = GetDictionary().GetInt("/GARSALIX:DisplayRotation", -1);
            // -1 is the fallback when no relative rotation was stored, and rotation is then left
            // as it is. Otherwise the value is added back to the page rotation and wrapped: 180 on
            // a page at 180 gives 360, set as 0 through the overridden Rotation setter.
            if (relativeRotation != -1)
            {
                if (this.page != null)
                {
                    int pageRot = (int)this.page.Rotation;
                    int annRot = pageRot + relativeRotation;
                    if (annRot >= 360)
                        annRot -= 360;
                    this.Rotation = (PDFRotationMode)annRot;
                }
            }
        }
        #endregion
    }
}
