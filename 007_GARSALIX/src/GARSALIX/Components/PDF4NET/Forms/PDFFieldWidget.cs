/*
 * Wraps a PDF widget annotation dictionary and exposes its border, colours, font, rotation,
 * visibility, tab order and focus/blur actions as properties that read and write the entries under
 * /BS, /MK, /DA, /DR and /AA. Most setters edit the raw dictionary first and then call
 * RebuildStandardAppearance, so the drawn appearance follows the stored values. The text colour
 * and font are kept in the /DA string: BuildFontAndColorOperators writes it, TextColor parses it
 * back, and LoadAppearance reads the font name and size from it to rebuild the font.
 * DrawBackground and DrawBorder paint onto an appearance canvas, and DrawBorder returns the inner
 * rectangle left after the border insets. TabOrder is not stored anywhere; it comes from the
 * widget's position among the page's annotations.
 */
namespace GARSALIX.Components.PDF4NET.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Globalization;
    
    using GARSALIX.Components.PDF4NET;
    using GARSALIX.Components.PDF4NET.Graphics;
    using GARSALIX.Components.PDF4NET.Graphics.Fonts;
    using GARSALIX.Components.PDF4NET.Cos;
    using GARSALIX.Components.PDF4NET.Annotations;
    using GARSALIX.Components.PDF4NET.Actions;
    using Encoding = System.Text.Encoding;
    using ActionHandler = global::Content.ActionHandler;


    /// <summary>
    /// Represents the annotation widget object.
    /// </summary>
    public class PDFFieldWidget : PDFAnnotation
    {
        //Members:
        private PDFField        field;
        /// <summary>
        /// Focus and blur actions are kept here and mirrored into the /AA dictionary under /Fo and
        /// /Bl by the property setters. LoadAdditionalActions fills them from /AA when an existing
        /// widget is loaded.
        /// </summary>
        private PDFAction       focus;
        private PDFAction       blur;


        /// <summary>
        /// Font used in the default appearance. Set through Font, or rebuilt from the /DA "Tf"
        /// operator and the font resources in LoadAppearance.
        /// </summary>
        private PDFFontBase font;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PDFFieldWidget() : base()
        {
            // A new widget gets /Subtype /Widget at once, so the raw dictionary is a widget before
            // any other property is set.
            RawAnnotation.SetName("/Subtype", "/Widget");
            this.annotationType = PDFAnnotationType.Widget;
        }

        /// <summary>
        /// Constructor - for internal use.
        /// </summary>
        /// <param name="rawWidget"></param>
        internal PDFFieldWidget(PDFCosObject rawWidget) : base(rawWidget)
        {
            this.annotationType = PDFAnnotationType.Widget;
            // Widgets read from a document get their /Fo and /Bl actions from the existing /AA
            // dictionary here; new widgets start without them.
            LoadAdditionalActions();
        }

        //Properties:
        /// <summary>
        /// Gets related field. This property equal to "null" for detached widget.
        /// </summary>
        public PDFField Field
        {
            get { return field; }
            internal set{field=value;}
        }

        /// <summary>
        /// Gets or sets focus action. 
        /// </summary>
        public PDFAction Focus
        {
            get { return focus; }
            set 
            {
                focus = value;
                // The action is stored in the field and also written under /AA /Fo in the raw
                // dictionary, so both stay in step.
                SetAdditionalAction("/Fo", focus);
            }
        }

        /// <summary>
        /// Gets or sets blur action.
        /// </summary>
        public PDFAction Blur
        {
            get { return blur; }
            set 
            {
                blur = value;
                SetAdditionalAction("/Bl", blur);
            }
        }
        /// <summary>
        /// Gets or sets a custom appearance for an annotation. 
        /// </summary>
        /// <remarks>
        /// <para>If this annotation has custom appearance stream than the set of PDFAnnotation.Flatten method has no effect. You can
        /// explicitly remove custom appearance stream by setting this property to "null".</para>
        /// </remarks>
        public override PDFAnnotationAppearance Appearance
        {
            set
            {
                // Assigning the same object again does nothing, so the standard-appearance flag
                // and the /AP entry are left as they are.
                if(appearance != value)
                {
                    // Any real change, including setting null, marks the appearance as
                    // non-standard.
                    isStandardAppearance = false;
                    appearance = value;
                    if(appearance != null)
                    {
                        PDFDictionary cosAppearance = RawAnnotation.GetDictionary("/AP", null);
                        if (cosAppearance == null)
                        {
                            cosAppearance = new PDFDictionary();
                            RawAnnotation.SetDictionary("/AP", cosAppearance);
                        }
                        // The custom appearance's container object becomes the normal (/N)
                        // appearance, and the widget's current rotation is copied onto it so it
                        // draws with the same orientation.
                        cosAppearance.SetCosObject("/N",  appearance.GraphicsContainerObject);
                        appearance.Rotation = this.Rotation;
                    }
                    else
                    {
                        PDFDictionary cosAppearance = RawAnnotation.GetDictionary("/AP", null);
                        if (cosAppearance != null)
                        {
                            // Setting null removes only /N; /AP itself is dropped only when no
                            // other appearance states remain in it.
                            cosAppearance.RemoveItem("/N");
                            if (cosAppearance.Count == 0)
                                RawAnnotation.RemoveItem("/AP");
                        }
                    }
                }
            }
            get{return appearance;}
        }

        /// <summary>
        /// Gets or sets the width of the widget border (in points). Set it to 0 or 
        /// a negative value to use default border.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                // Returns -1 when there is no /BS dictionary or no /W in it. DrawBorder treats -1
                // as "not set" and uses 1 point when a border colour exists.
                double type = -1;
                PDFDictionary cosDictionary = RawAnnotation.GetDictionary("/BS", null);
                if (cosDictionary != null)
                    type = cosDictionary.GetDouble("/W", -1);
                return type;
            }
            set
            {
                // Negative widths are clamped to 0, and 0 means "default": /W is removed, and /BS
                // too if it is left empty. For example, setting -3 behaves exactly like setting 0.
                if(value < 0)value = 0;
                if(value != 0)
                {
                    PDFDictionary cosDictionary = RawAnnotation.GetDictionary("/BS", null);
                    if (cosDictionary == null)
                    {
                        cosDictionary = new PDFDictionary();
                        RawAnnotation.SetDictionary("/BS", cosDictionary);
                    }
                    cosDictionary.SetNumber("/W", value);
                }
                else
                {
                    PDFDictionary cosDictionary = RawAnnotation.GetDictionary("/BS", null);
                    if (cosDictionary != null)
                    {
                        cosDictionary.RemoveItem("/W");
                        if (cosDictionary.Count == 0)
                            RawAnnotation.RemoveItem("/BS");
                    }
                }
                // The appearance is rebuilt on both branches, so the drawn border follows the new
                // width straight away.
                RebuildStandardAppearance();
            }
        }

        /// <summary>
        /// Gets or sets a border style for an annotation.
        /// </summary>
        public PDFBorderStyle BorderStyle
        {
            get
            {
                // Solid is the result when /BS or /S is missing, and also for any /S name not
                // listed below.
                PDFBorderStyle type = PDFBorderStyle.Solid;
                PDFDictionary cosDictionary = RawAnnotation.GetDictionary("/BS", null);
                if (cosDictionary != null)
                {
                    string typeStr = cosDictionary.GetText("/S", "/S");
                    switch (typeStr)
                    {
                        case "/S":
                            type = PDFBorderStyle.Solid;
                            break;
                        case "/D":
                            type = PDFBorderStyle.Dashed;
                            break;
                        case "/U":
                            type = PDFBorderStyle.Underline;
                            break;
                        case "/B":
                            type = PDFBorderStyle.Beveled;
                            break;
                        case "/I":
                            type = PDFBorderStyle.Inset; 
                            break;
                        default:                            
                            break;
                    }                
                }
                return type;
            }
            set
            {                
                PDFDictionary cosDictionary = RawAnnotation.GetDictionary("/BS", null);
                if (cosDictionary == null)
                {
                    cosDictionary = new PDFDictionary();
                    RawAnnotation.SetDictionary("/BS", cosDictionary);
                }
                // The name is "/" plus the first letter of the enum name: Solid gives /S, Dashed
                // /D, Underline /U, Beveled /B and Inset /I, which are the same names the getter
                // maps back.
                cosDictionary.SetName("/S", "/" + value.ToString().Substring(0, 1));
                if(value == PDFBorderStyle.Dashed)
                {
                    // Dashed also writes a /D dash array of [3]. DrawBorder draws its own dash
                    // length of 3 times the border width and does not read this array.
                    PDFArray dashPattern = new PDFArray(new double[]{3});
                    cosDictionary.SetArray("/D", dashPattern);
                }                
                RebuildStandardAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the color used to draw the widget border.
        /// </summary>
        public PDFDeviceColor BorderColor
        {
            get
            {
                // Null is returned when /MK is missing. Otherwise the colour is made from the /MK
                // /BC array.
                PDFDeviceColor borderColor = null;
                PDFDictionary cosSpecial = RawAnnotation.GetDictionary("/MK", null);
                if(cosSpecial != null)
                {
                    PDFArray cosBorderColor = cosSpecial.GetArray("/BC", null);
                    borderColor = PDFDeviceColor.CreateFromArray(cosBorderColor);
                }
                return borderColor;
            }
            set
            {
                if (value == null)
                {
                    // Clearing the colour removes /BC, and /MK too once it holds no other entries
                    // such as /BG or /R.
                    PDFDictionary cosSpecial = RawAnnotation.GetDictionary("/MK", null);
                    if (cosSpecial != null)
                    {
                        cosSpecial.RemoveItem("/BC");
                        if (cosSpecial.Count == 0)
                            RawAnnotation.RemoveItem("/MK");
                    }
                }
                else
                {
                    PDFDictionary cosSpecial = RawAnnotation.GetDictionary("/MK", null);
                    if (cosSpecial == null)
                    {
                        cosSpecial = new PDFDictionary();
                        RawAnnotation.SetDictionary("/MK", cosSpecial);
                    }
                    // The colour's components are stored as a plain number array; the number of
                    // entries (1, 3 or 4) is what tells gray, RGB or CMYK apart when the array is
                    // read back.
                    double[] colors = value.GetComponents();
                    PDFArray borderColor = new PDFArray(colors);
                    cosSpecial.SetArray("/BC", borderColor);
                    
                }
                RebuildStandardAppearance();
            }
        }

        /// <summary>
        /// Gets or sets a background color.
        /// </summary>
        public PDFDeviceColor BackColor
        {
            get
            {
                // Same layout as BorderColor, but under /MK /BG. DrawBackground fills only when
                // this is not null.
                PDFDeviceColor backColor = null;
                PDFDictionary cosSpecial = RawAnnotation.GetDictionary("/MK", null);
                if (cosSpecial != null)
                {
                    PDFArray cosBackColor = cosSpecial.GetArray("/BG", null);
                    backColor = PDFDeviceColor.CreateFromArray(cosBackColor);
                }
                return backColor;
            }
            set
            {
                if (value == null)
                {
                    PDFDictionary cosSpecial = RawAnnotation.GetDictionary("/MK", null);
                    if (cosSpecial != null)
                    {
                        cosSpecial.RemoveItem("/BG");
                        if (cosSpecial.Count == 0)
                            RawAnnotation.RemoveItem("/MK");
                    }
                }
                else
                {
                    PDFDictionary cosSpecial = RawAnnotation.GetDictionary("/MK", null);
                    if (cosSpecial == null)
                    {
                        cosSpecial = new PDFDictionary();
                        RawAnnotation.SetDictionary("/MK", cosSpecial);
                    }
                    double[] colors = value.GetComponents();
                    PDFArray backColor = new PDFArray(colors);
                    cosSpecial.SetArray("/BG", backColor);
                    
                }
                RebuildStandardAppearance();
            }
        }

        /// <summary>
        /// Gets or sets a text color.
        /// </summary>
        public PDFDeviceColor TextColor
        {
            get
            {
                // Black gray is returned when there is no default appearance string or it holds
                // no color operator.
                PDFDeviceColor textColor = new PDFGrayColor(0);
                // The default appearance string is split on whitespace, and the tokens are scanned
                // from the end, looking for a colour operator whose operands come just before it.
                string fnt = ActionHandler.GetDefaultAppearance(RawAnnotation);
                if(fnt != "")
                {
                    string[] words = fnt.Split(new char[] {' ','\n','\r'}, StringSplitOptions.RemoveEmptyEntries);


                    for (int i = words.Length - 1; i >= 0; i--)
                    {
                        switch (words[i])
                        {
                            case "g":
                                // For "g" the single operand just before it is the gray level.
                                double redFirst = double.Parse(words[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                                textColor = new PDFGrayColor(redFirst);
                                break;

                            case "rg":
                                double redFirst1 = double.Parse(words[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double redSecond1 = double.Parse(words[i - 2], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double redThird1 = double.Parse(words[i - 3], NumberStyles.Float, CultureInfo.InvariantCulture);
                                // Operands are read back to front, so redThird1 is the first (red)
                                // operand. Each is scaled to a byte with rounding: "0 0.5 1 rg"
                                // gives 0*255+0.5 = 0, 0.5*255+0.5 = 128 and 255.5 = 255, that is
                                // RGB(0,128,255).
                                textColor = new PDFRgbColor((byte)(redThird1 * 255 + 0.5), (byte)(redSecond1 * 255 + 0.5), (byte)(redFirst1 * 255 + 0.5));
                                break;

                            case "k":
                                double kFirst = double.Parse(words[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double kSecond = double.Parse(words[i - 2], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double kThird = double.Parse(words[i - 3], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double kFourth = double.Parse(words[i - 4], NumberStyles.Float, CultureInfo.InvariantCulture);
                                // The four operands before "k" are passed in their written order
                                // as C, M, Y, K.
                                textColor = new PDFCmykColor(kFourth, kThird, kSecond, kFirst);
                                break;

                            case "sc":

                                // For "sc" every number directly before the operator is collected,
                                // stopping at the first token that is not a number. The count
                                // picks the colour space: 1 gray, 3 RGB, 4 CMYK; any other count
                                // leaves the default black.
                                List<double> doubleArray = new List<double>();
                                for (int j = i - 1; j >= 0; j--)
                                {
                                    double val = 0;
                                    if (!double.TryParse(words[j], out val))
                                        break;
                                    doubleArray.Insert(0, val);
                                }
                                switch (doubleArray.Count)
                                {
                                    case 1:
                                        textColor = new PDFGrayColor(doubleArray[0]);
                                        break;
                                    case 3:
                                        textColor = new PDFRgbColor((byte)(doubleArray[0] * 255 + 0.5), (byte)(doubleArray[1] * 255 + 0.5), (byte)(doubleArray[2] * 255 + 0.5));
                                        break;
                                    case 4:
                                        textColor = new PDFCmykColor(doubleArray[0], doubleArray[1], doubleArray[2], doubleArray[3]);
                                        break;
                                }
                                break;
                        }
                        // The loop stops at the first color operator met while scanning backward,
                        // so the last color operator in the string is the one used.
                        if (words[i] == "g" || words[i] == "rg" || words[i] == "k" || words[i] == "sc")
                            break;
                    }
                }
                return textColor;
            }
            set
            {
                // The current font is written together with the new colour, so the /DA string
                // keeps its font part and only the colour changes.
                UpdateDefaultAppearance(this.font, value);
                RebuildStandardAppearance();
            }
        }

        /// <summary>
        /// Gets or sets an annotation rotation mode.
        /// </summary>
        /// <remarks>
        /// Values are measured in degree and are constrained to multiples of 90 degree.
        /// </remarks>
        public override PDFRotationMode Rotation
        {
            set
            {
                // Assigning the current rotation does nothing, which avoids dropping a custom
                // appearance for no reason.
                if(value != this.Rotation)
                {
                    PDFDictionary mk = RawAnnotation.GetDictionary("/MK", null);
                    if(mk == null)
                    {
                        mk = new PDFDictionary();
                        RawAnnotation.SetDictionary("/MK", mk);
                    }
                    // The rotation is stored as an integer under /MK /R. The custom appearance
                    // field is then cleared directly, not through the Appearance setter, so the
                    // /AP entry and the standard-appearance flag are left as they are before the
                    // rebuild.
                    mk.SetInteger("/R", (int)value);
                    this.appearance = null;
                    RebuildStandardAppearance();
                }
            }
            get
            {
                int type = 0;
                PDFDictionary mk = RawAnnotation.GetDictionary("/MK", null);
                if(mk != null)
                    type = mk.GetInt("/R", 0);

                // A stored -90 is reported as 270, so a negative quarter turn maps onto the
                // positive enum value. Other values are cast unchanged.
                if (type == -90)
                    type = 270;
                return (PDFRotationMode)type;
            }
        }
        /// <summary>
        /// Gets or sets a font.
        /// </summary>
        public PDFFontBase Font
        {
            get
            {
                return this.font;
            }
            set
            {
                this.font = value;
                // Subsetting is turned off for TrueType fonts before the font is written into the
                // default appearance resources.
                if (this.font is TrueTypeFont)
                    (this.font as TrueTypeFont).IsFontSubset = false;
                // TextColor is read from the old /DA string before UpdateDefaultAppearance
                // rewrites it, so the existing text colour is carried over into the new string.
                UpdateDefaultAppearance(this.font, this.TextColor);
                RebuildStandardAppearance();
            }
        }

        /// <summary>
        ///      Gets or sets a visibility status of a widget.
        /// </summary>
        /// <remarks>
        ///      <note type="note">Private and technical field. Don't use it directly.</note>
        /// </remarks>
        public PDFFieldWidgetVisibilityStatus VisibilityStatus
        {
            get
            {
                PDFFieldWidgetVisibilityStatus status = PDFFieldWidgetVisibilityStatus.Visible;
                // Bit 1 means "shown on screen" and bit 2 means "printed". Hidden gives 0 and
                // NoView gives 1. A missing Print flag then masks with 2, which leaves 3 as 2 and
                // turns both 1 and 0 into 0.
                int flags = 3;
                if((Flags & PDFAnnotationFlags.Hidden) == PDFAnnotationFlags.Hidden)
                    flags = 0;
                if((Flags & PDFAnnotationFlags.NoView) == PDFAnnotationFlags.NoView)
                    flags = 1;
                if((Flags & PDFAnnotationFlags.Print) != PDFAnnotationFlags.Print)
                    flags &= 2;
                // Examples: Print only gives 3, Visible; no flags give 3&2 = 2,
                // VisibleNonPrintable; NoView+Print gives 1, HiddenPrintable; NoView without Print
                // gives 1&2 = 0, Hidden. Hidden always ends at 0.
                switch (flags) 
                {
                    case 3: 
                        status = PDFFieldWidgetVisibilityStatus.Visible;
                        break;
                    case 2: 
                        status = PDFFieldWidgetVisibilityStatus.VisibleNonPrintable; 
                        break;
                    case 1: 
                        status = PDFFieldWidgetVisibilityStatus.HiddenPrintable; 
                        break;
                    case 0: 
                        status = PDFFieldWidgetVisibilityStatus.Hidden; 
                        break;                    
                }
                return status;
            }
            set
            {
                // The setter writes the numeric value of the status straight into Flags, replacing
                // every other flag bit the annotation had.
                Flags = (PDFAnnotationFlags)value;
            }
        }

        /// <summary>
        ///      Gets or sets a tab order of the widget. The tab order define a sequence in which widgets will gain focus in
        /// response to the user's pressing the TAB key. A value of "0" sets  a widget in the beginning of a queue. When 
        /// a field is inserted or deleted from a document , the PDF4NET library automatically sets tab order starting from zero 
        /// according to their location in the /Annots array.
        /// </summary>
        /// <remarks>
        /// <note type="note">A subsequent removal of the widget may returns a malformed tab order sequence. For example,  a sequence:  0,  1,  2,  3,  4
        /// may return after removal:  0,  2,  4.</note>
        /// <note type="note">Tab order of the unattached widget always equals to "-1".</note>
        /// </remarks>
        public int TabOrder
        {
            get
            {
                // Starts at -1, so the first widget counted gives 0. Widgets up to and including
                // this one are counted. For example, [Link, Widget A, this] gives -1 → 0 at A → 1
                // at this. A widget without a page stays at -1.
                int tabOrder = -1;
                if (page != null)
                {
                    for (int i = 0; i < page.Annotations.Count; i++)
                    {
                        if (page.Annotations[i].Type == PDFAnnotationType.Widget)
                            tabOrder++;
                        if (page.Annotations[i] == this)
                            break;
                    }
                }
                return tabOrder;
            }
            set
            {
                // Negative values are clamped to 0.
                if(value < 0)value = 0;

                int currentValue = TabOrder;
                if (currentValue != value)
                {
                    if (page != null)
                    {
                        // order is how many widgets the widget must pass, and position counts
                        // every annotation slot stepped over, non-widgets included. Example: [W0,
                        // Link, W1, this] moving from 2 to 0 gives order -2; W1 gives position -1
                        // and order -1, Link gives -2, W0 gives -3 and order 0, so the loop stops
                        // there.
                        int order = value - currentValue;
                        int position = 0;
                        int thisIndex = page.Annotations.IndexOf(this);
                        if (order < 0)
                        {
                            for (int i = thisIndex - 1; i >= 0; i--)
                            {
                                position--;
                                if (page.Annotations[i].Type == PDFAnnotationType.Widget)
                                    order++;
                                if (order == 0)
                                    break;
                            }

                        }
                        else
                        {
                            // Moving forward walks toward the end of the list. If the target is
                            // past the last widget, the loop runs out first, and position is the
                            // number of slots up to the end of the list.
                            for (int i = thisIndex + 1; i < page.Annotations.Count; i++)
                            {
                                position++;
                                if (page.Annotations[i].Type == PDFAnnotationType.Widget)
                                    order--;
                                if (order == 0)
                                    break;
                            }
                        }
                        // The signed slot count, not a tab-order value, is what is handed to
                        // MoveItem together with this widget.
                        page.Annotations.MoveItem(this, position);
                    }
                }
            }
        }

        /// <summary>
        /// Flattens current annotation.
        /// </summary>
        /// <remarks>
        /// Flatten operation may cause changes in the way annotation interacts with the user. Page class provides the easiest way to flatten an annotation.
        /// <para>After the Flatten operation any reference to this annotation becomes uninitialized. Avoid using it.</para></remarks>
        public override void Flatten()
        {
            // The page is saved before base.Flatten and put back afterwards, because the field
            // removal below goes through the page's field collection.
            PDFPage oldPage = Page;
            base.Flatten();
            this.page = oldPage;
            // A field with only this widget is removed from the page as a whole; otherwise only
            // this widget is detached from the field. The page reference is cleared at the end in
            // both cases.
            if (Field.Widgets.Count == 1)
                oldPage.Fields.Remove(Field);
            else
                Field.Widgets.Remove(this);
            this.page = null;
        }

        internal override void LoadAppearance()
        {
            base.LoadAppearance();
            // The font resource name and size are read from the /DA "name size Tf" operator. The
            // loop does not stop at a match, so if several "Tf" appear, the values of the first
            // one in the string are the ones kept.
            string fontObject = "";
            double size = 0;            
            string fnt = ActionHandler.GetDefaultAppearance(RawAnnotation);
            if(fnt != "")
            {
                string[] words = fnt.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = words.Length - 1; i >= 0; i--)
                    if (words[i] == "Tf")
                    {
                        if (i - 2 >= 0)
                            fontObject = words[i - 2];
                        // The size stays 0 if its token does not parse as an invariant-culture
                        // number.
                        double.TryParse(words[i - 1],NumberStyles.Float, CultureInfo.InvariantCulture, out size);
                    }
            }
            // An empty name or a bare "/" means no usable font reference, and then the font field
            // keeps its previous value.
            if (fontObject != "" && fontObject !="/")
            {
                PDFCosObject document = ActionHandler.FindFontResource(AnnotationObject, fontObject);

                
                if (document != null)
                {
                    // The font is built from the resource found for that name, and it gets the
                    // size taken from /DA.
                    font = PDFFontBase.CreateFont(document);
                    if (font != null)
                    {
                        font.Size = size;
                        PDFDictionary acro_form = AnnotationObject.Dictionary.GetDictionary("/DR", null);
                        if (acro_form == null)
                        {
                            acro_form = new PDFDictionary();
                            AnnotationObject.Dictionary["/DR"] = acro_form;
                        }
                        PDFDictionary fonts = acro_form.GetDictionary("/Font", null);
                        if (fonts == null)
                        {
                            fonts = new PDFDictionary();
                            acro_form["/Font"] = fonts;
                        }
                        // An existing entry under that resource name in /DR /Font is kept; the
                        // font's dictionary is only added when the name is missing, so later
                        // lookups by the same name resolve.
                        if (fonts[fontObject] == null)
                            fonts[fontObject] = font.FontDictionaryObject;
                    }
                }
            }            
        }

        internal override void LoadAdditionalActions()
        {
            // The base actions are loaded first; then this class reads only the focus (/Fo) and
            // blur (/Bl) entries, each into its own field by reference.
            base.LoadAdditionalActions();
            PDFDictionary cosAdditionalActions = RawAnnotation.GetDictionary("/AA", null);
            if (cosAdditionalActions != null)
            {
                InitAdditionalAction(cosAdditionalActions, "/Fo", ref focus);
                InitAdditionalAction(cosAdditionalActions, "/Bl", ref blur);
            }
        }

        internal virtual string BuildFontAndColorOperators(PDFFontBase font, string fontResourceID, PDFDeviceColor textColor)
        {
            // With no resource ID given, the font's own name is used, so the /DA string matches
            // the /DR /Font key that UpdateDefaultAppearance writes.
            if(fontResourceID == "" && font != null)fontResourceID = font.FontName;
            string fontStr = "";
            
            if (font != null)
                fontStr = string.Format(CultureInfo.InvariantCulture, "{0} {1:0.######} Tf ", fontResourceID, font.Size);
            string colorStr = "";
            if (textColor != null)
            {
                double[] colorComponents = textColor.GetComponents();
                // The number of components picks the operator: 1 gives g, 3 gives rg, 4 gives k.
                // Any other count, or a null colour, adds no colour operator, and a null font adds
                // no Tf part.
                switch (colorComponents.Length)
                {
                    case 1:
                        colorStr = string.Format(CultureInfo.InvariantCulture, "{0:0.######} g ", colorComponents[0]);
                        break;
                    case 3:
                        colorStr = string.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} {2:0.######} rg ", colorComponents[0], colorComponents[1], colorComponents[2]);
                        break;
                    case 4:
                        colorStr = string.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} {2:0.######} {3:0.######} k ", colorComponents[0], colorComponents[1], colorComponents[2], colorComponents[3]);
                        break;
                }
            }
            return fontStr + colorStr;
        }

        internal void UpdateDefaultAppearance(PDFFontBase font, PDFDeviceColor textColor)        
        {
            string feature = BuildFontAndColorOperators(font, "", textColor);
            // /DA is overwritten as a whole, so any other operators that were in the string are
            // lost.
            this.RawAnnotation.SetText("/DA", feature);

            if(font != null)
            {
                PDFDictionary counter = RawAnnotation.GetDictionary("/DR", null);
                if (counter == null)
                {
                    counter = new PDFDictionary();
                    RawAnnotation["/DR"] = counter;
                }
                // A fresh /Font dictionary holding only this font replaces the old one, so other
                // font entries in /DR are dropped. The key is the font name, matching the name
                // used in /DA above.
                PDFDictionary cosFonts = new PDFDictionary();
                cosFonts[font.FontName] = font.FontDictionaryObject;
                counter["/Font"] = cosFonts;
            }
        }

        internal virtual void DrawBackground(PDFAnnotationAppearance widgetAppearance)
        {
            
            PDFDeviceColor color = BackColor;
            if (color != null)
            {
                PDFBrush brush = new PDFBrush(color);
                // The fill covers the whole appearance box from (0,0) to its width and height, and
                // the border is drawn over it afterwards.
                widgetAppearance.Canvas.DrawRectangle(brush, 0, 0, widgetAppearance.Width, widgetAppearance.Height);
            }
        }

        internal virtual PDFRectangle DrawBorder(PDFAnnotationAppearance widgetAppearance, bool isDown)
        {
            PDFDeviceColor color = BorderColor;
            // The four insets (rl, tp, rg, bt) record how much each edge loses to the border. They
            // start at 0, so without a border the full box is returned.
            double width = BorderWidth;
            PDFBorderStyle style = BorderStyle;
            // An unset width (-1) with a colour becomes 1 point; an unset width without a colour
            // draws no stroke.
            if (width == -1 && color != null)
                width = 1;
            double rl = 0;
            double tp = 0;
            double rg = 0;
            double bt = 0;

            if (color != null && width > 0)
            {
                
                PDFPen pen = new PDFPen(color, width);
                if (style == PDFBorderStyle.Underline)
                {
                    // Underline draws one line centred at y = width/2, so only the tp inset grows.
                    widgetAppearance.Canvas.DrawLine(pen, 0, width / 2, widgetAppearance.Width, width / 2);
                    tp = width;
                }
                else
                {
                    if (style == PDFBorderStyle.Dashed)
                    {
                        pen.DashStyle = PDFDashStyle.Custom;
                        pen.DashPattern = new double[] { 3 * width };
                    }
                    // The rectangle is inset by half the pen width so the stroke falls inside the
                    // box. With a 100×20 box and width 2 it is stroked at (1,1) with size 96×16,
                    // and every inset becomes 2.
                    widgetAppearance.Canvas.DrawRectangle(pen, width / 2, width / 2, widgetAppearance.Width - width, widgetAppearance.Height - width);
                    bt = tp = rg = rl = width;
                }
            }
            // Beveled and Inset add a shaded band one border width wide inside the stroke. isDown
            // swaps the two gray brushes, and Inset uses the opposite pairing from Beveled.
            if (style == PDFBorderStyle.Beveled || style == PDFBorderStyle.Inset)
            {
                PDFBrush leftBrush = null;
                PDFBrush rightBrush = null;
                switch (style)
                {
                    case PDFBorderStyle.Beveled:
                        if (!isDown)
                        {
                            leftBrush = new PDFBrush(new PDFGrayColor(0.752930));
                            rightBrush = new PDFBrush(new PDFGrayColor(0.501953));
                        }
                        else
                        {
                            leftBrush = new PDFBrush(new PDFGrayColor(0.501953));
                            rightBrush = new PDFBrush(new PDFGrayColor(0.752930));

                        }
                        break;
                    case PDFBorderStyle.Inset:
                        if (!isDown)
                        {
                            leftBrush = new PDFBrush(new PDFGrayColor(0.501953));
                            rightBrush = new PDFBrush(new PDFGrayColor(0.752930));
                        }
                        else
                        {
                            leftBrush = new PDFBrush(new PDFGrayColor(0.752930));
                            rightBrush = new PDFBrush(new PDFGrayColor(0.501953));

                        }
                        break;
                }
                // The first polygon covers the strip along the rl side and the Height-bt side. The
                // second covers the strip along the tp side and the Width-rg side. Both meet on
                // the diagonal at the corners.
                PDFPoint[] leftPoints = new PDFPoint[] { new PDFPoint(rl, tp), new PDFPoint(rl, widgetAppearance.Height - bt), new PDFPoint(widgetAppearance.Width - rg , widgetAppearance.Height - bt), 
                                                           new PDFPoint( widgetAppearance.Width - rg - width, widgetAppearance.Height - bt - width), new PDFPoint(rl + width, widgetAppearance.Height - bt - width),
                                                           new PDFPoint(rl  + width, tp + width), };
                widgetAppearance.Canvas.DrawPolygon(null, leftBrush, leftPoints, PDFFillMode.NonZeroWinding);

                PDFPoint[] rightPoints = new PDFPoint[] { new PDFPoint(rl, tp), new PDFPoint(widgetAppearance.Width - rg, tp), new PDFPoint(widgetAppearance.Width - rg, widgetAppearance.Height - bt), 
                                                           new PDFPoint( widgetAppearance.Width - rg - width, widgetAppearance.Height - bt - width), new PDFPoint(widgetAppearance.Width - rg - width, tp + width),
                                                           new PDFPoint(rl + width, tp + width), };

                widgetAppearance.Canvas.DrawPolygon(null, rightBrush, rightPoints, PDFFillMode.NonZeroWinding);
                // The bands take another border width from each side, so a width of 2 ends with
                // insets of 4 when a stroke was also drawn.
                rl += width; tp += width; rg += width; bt += width;
            }
            // The rectangle left inside all the insets is returned for callers to draw content
            // into.
            return new PDFRectangle(rl, tp, widgetAppearance.Width - rg, widgetAppearance.Height - bt);
        }

        internal override void UpdateAppearanceSize(double width, double height)
        {
            // The width and height arguments are not used; a custom appearance is resized from
            // LogicalRectangle, and only for dimensions greater than zero.
            if(appearance != null)
            {
                PDFRectangle rect = LogicalRectangle;
                if(rect.Width > 0)
                    this.Appearance.Width = rect.Width;
                if(rect.Height > 0)
                    this.Appearance.Height = rect.Height;
            }
            RebuildStandardAppearance();
        }
    }

}
