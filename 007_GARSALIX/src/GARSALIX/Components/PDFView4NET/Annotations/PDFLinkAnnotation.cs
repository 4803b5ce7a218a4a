/*
 * Implements a PDF link annotation whose behaviour is a PDFAction cached in a field and mirrored
 * in the dictionary's "/A" entry. Both loading constructors go through CheckDestinations. It turns
 * an older "/Border" array into "/BS" "/W" and builds the cached action from "/A". LoadDestination
 * turns a "/Dest" entry into a GoTo or remote GoTo action. Custom appearances and rotation are
 * tracked through the Appearance and Rotation setters, and serialization writes dictionary entries
 * directly while leaving out the parent, page and popup links.
 */
namespace GARSALIX.Components.PDFView4NET.Annotations
{
    using GARSALIX.Components.PDFEngine;
    using GARSALIX.Components.PDFEngine.PDFObjects;
    using GARSALIX.Components.PDFView4NET;
    using GARSALIX.Components.PDFView4NET.Actions;
    using ViewerRendering;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class PDFLinkAnnotation : PDFAnnotation, ISerializable
    {
        /// <summary>
        /// Cached action kept in step with "/A" by the Action setter; CheckDestinations fills it
        /// when loading.
        /// </summary>
        private PDFAction action;

        /// <summary>
        /// A new link gets "/H" "/I" as its highlight mode, a 1×1 rectangle at the origin, no color
        /// and a border width of 0.
        /// </summary>
        public PDFLinkAnnotation()
        {
            this.GetDictionary().SetName("/Subtype", "/Link");
            this.GetDictionary().SetName("/H", "/I");
            this.GetDictionary().SetNumberArray("/Rect", new double[] { 0.0, 0.0, 1.0, 1.0 });
            this.Color = null;
            this.BorderWidth = 0.0;
            this.annotationType = PDFAnnotationType.Link;
        }

        internal PDFLinkAnnotation(PdfStreamObject streamObject) : base(streamObject)
        {
            this.CheckDestinations();
        }

        protected PDFLinkAnnotation(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.CheckDestinations();
        }

        /// <summary>
        /// Called by both loading constructors, so it also sets the annotation type for them.
        /// </summary>
        private void CheckDestinations()
        {
            PdfDictionary value = this.GetDictionary().GetSubDictionary("/BS", null);
            if (value == null)
            {
                // Used only when "/BS" is absent. The width comes from the third element of
                // "/Border", or is 0 if that element is missing or not a number. "/Border" is then
                // removed and the width rewritten through BorderWidth. For example, [0 0 2]
                // becomes "/BS" "/W" 2.
                PdfArray array = this.GetDictionary()["/Border"] as PdfArray;
                if (array != null)
                {
                    double defaultValue = 0.0;
                    if (array.Length >= 3)
                    {
                        PdfNumber number = array[2] as PdfNumber;
                        if (number != null)
                        {
                            defaultValue = (float) number.Value;
                        }
                    }
                    this.GetDictionary().Remove("/Border");
                    this.BorderWidth = defaultValue;
                }
            }
            PdfDictionary dictionary2 = this.GetDictionary().GetSubDictionary("/A", null);
            if (dictionary2 != null)
            {
                this.action = PDFAction.CreateFromDictionary(dictionary2);
            }
            this.annotationType = PDFAnnotationType.Link;
        }

        /// <summary>
        /// A string "/Dest" is treated as a named destination. An array is an explicit destination:
        /// a number as its first element selects a remote-page destination and a
        /// PDFRemoteGoToAction, and anything else selects a local PDFGoToAction. Assigning through
        /// Action also writes "/A".
        /// </summary>
        internal void LoadDestination(PdfStreamObject streamObject)
        {
            PdfArray array = null;
            PdfString desc = this.GetDictionary()["/Dest"] as PdfString;
            string text = "";
            if (desc != null)
            {
                text = desc.Value;
            }
            else
            {
                array = this.GetDictionary()["/Dest"] as PdfArray;
            }
            if (array != null)
            {
                PDFAction action = null;
                if (array[0] is PdfNumber)
                {
                    PDFRemotePageDestination destination = new PDFRemotePageDestination(array);
                    action = new PDFRemoteGoToAction();
                    ((PDFRemoteGoToAction) action).Destination = destination;
                }
                else
                {
                    PDFPageDestination destination2 = new PDFPageDestination(array);
                    action = new PDFGoToAction();
                    ((PDFGoToAction) action).Destination = destination2;
                }
                this.Action = action;
            }
            else
            {
                // Reached for a string destination and also whenever "/Dest" is neither a string
                // nor an array. The GoTo is then named with the text found, which stays "" in that
                // second case.
                PDFGoToAction action3 = new PDFGoToAction();
                action3.DestinationName = text;
                this.Action = action3;
            }
        }

        /// <summary>
        /// Builds the standard appearance from the dictionary and installs it as "/AP" "/N".
        /// </summary>
        internal override void CreateAppearance()
        {
            PdfStreamObject form = AppearanceBuilder.BuildAppearance(this.GetDictionary(), null, null);
            this.appearance = new PDFAnnotationAppearance(form);
            PdfDictionary dictionary = new PdfDictionary {
                ["/N"] = this.appearance.GetAnnotationDictionary()
            };
            this.GetDictionary()["/AP"] = dictionary;
            this.isStandardAppearance = true;
        }

        /// <summary>
        /// Skips the base implementation and writes each dictionary entry under its own key. The
        /// one exception is an exact match of "/Parent", "/P" or "/Popup", checked with ';' on both
        /// sides so that, for example, "/PX" is kept. "Keys" records the stored names joined by
        /// ';', such as "/Subtype;/Rect;".
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            string str = ";/Parent;/P;/Popup;";
            string str2 = "";
            string[] array = this.GetDictionary().GetKeys();
            foreach (string str3 in array)
            {
                if (str.IndexOf(";" + str3 + ";") == -1)
                {
                    str2 = str2 + str3 + ";";
                    info.AddValue(str3, (object) this.GetDictionary()[str3]);
                }
            }
            info.AddValue("Keys", str2);
        }

        /// <summary>
        /// Reads "/BS" "/W" and yields 0 when it is missing.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                double defaultValue = 0.0;
                PdfDictionary dictionary = this.GetDictionary().GetSubDictionary("/BS", null);
                if (dictionary != null)
                {
                    defaultValue = dictionary.GetNumber("/W", 0.0);
                }
                return defaultValue;
            }
            // Negative values are clamped to 0. Unlike the line annotation's width, zero is stored
            // explicitly and "/BS" is created when needed.
            set
            {
                if (value < 0.0)
                {
                    value = 0.0;
                }
                PdfDictionary dictionary = this.GetDictionary().GetSubDictionary("/BS", null);
                if (dictionary == null)
                {
                    dictionary = new PdfDictionary();
                    this.GetDictionary().SetDictionaryValue("/BS", dictionary);
                }
                dictionary.SetNumber("/W", value);
                this.NotifyPropertyChanged("BorderWidth", true);
            }
        }

        /// <summary>
        /// The reference comparison avoids rewriting "/A" when the same object is assigned again. A
        /// non-null action puts its ActionDictionary under "/A", and null removes the entry.
        /// </summary>
        public PDFAction Action
        {
            get => 
                this.action;
            set
            {
                if (((object) this.action) != ((object) value))
                {
                    this.action = value;
                    if (this.action != null)
                    {
                        this.GetDictionary().SetDictionaryValue("/A", this.action.ActionDictionary);
                    }
                    else
                    {
                        this.GetDictionary().Remove("/A");
                    }
                }
            }
        }

        /// <summary>
        /// Stored as the "/T" string and read back as an empty string when it is missing.
        /// </summary>
        public string Author
        {
            get => 
                this.GetDictionary().GetObjectText("/T", "");
            set
            {
                if (value != this.Author)
                {
                    this.GetDictionary().SetString("/T", value);
                    this.NotifyPropertyChanged("Author");
                }
            }
        }

        /// <summary>
        /// A custom appearance is used for both the normal "/N" and down "/D" states, takes the
        /// link's current rotation and sets "/Name" to "/Image". Null clears "/AP" and returns to
        /// the standard appearance. Either way the appearance is flagged as changed.
        /// </summary>
        public override PDFAnnotationAppearance Appearance
        {
            get => 
                this.appearance;
            set
            {
                if (((object) this.appearance) != ((object) value))
                {
                    this.appearance = value;
                    if (this.appearance != null)
                    {
                        PdfDictionary dictionary = new PdfDictionary {
                            ["/N"] = this.appearance.GetAnnotationDictionary(),
                            ["/D"] = this.appearance.GetAnnotationDictionary()
                        };
                        this.GetDictionary()["/AP"] = dictionary;
                        this.appearance.Rotation = this.Rotation;
                        this.GetDictionary().SetName("/Name", "/Image");
                        this.isStandardAppearance = false;
                    }
                    else
                    {
                        this.GetDictionary()["/AP"] = null;
                        this.isStandardAppearance = true;
                    }
                    this.hasAppearanceChanged = true;
                    this.NotifyPropertyChanged("Appearance", this.isStandardAppearance);
                }
            }
        }

        /// <summary>
        /// With no appearance object, rotation is left to the base class. Otherwise the appearance
        /// is rotated, "/Rotate" is written directly and the appearance is flagged as changed.
        /// </summary>
        public override PDFRotationMode Rotation
        {
            get => 
                base.Rotation;
            set
            {
                if (value != this.Rotation)
                {
                    if (this.appearance == null)
                    {
                        base.Rotation = value;
                    }
                    else
                    {
                        this.appearance.Rotation = value;
                        this.GetDictionary().SetInt("/Rotate", (int) value);
                        this.hasAppearanceChanged = true;
                        this.NotifyPropertyChanged("Rotation", false);
                    }
                }
            }
        }
    }
}
