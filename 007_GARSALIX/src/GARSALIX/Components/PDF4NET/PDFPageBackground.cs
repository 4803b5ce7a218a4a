/*
 * Represents a page background drawn from a form XObject and marked as optional content. The
 * constructors call SetBaseProperties, which attaches a transparency group and an optional-content
 * membership. That membership holds one group whose usage dictionary sets export, print and view
 * to /ON and tags the content as a /BG page element. Display and Print read that usage dictionary
 * without creating anything, and write it through GetUsageDictionary, which builds any missing
 * parts. Setting Location, or changing Orientation, makes each page in Pages call DrawBackground.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.PDFFile;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;

namespace GARSALIX.Components.PDF4NET
{
    public class PDFPageBackground : PDFFormXObject
    {
        /// <summary>
        /// Pages that show this background; each one is redrawn when Location is set or Orientation
        /// changes.
        /// </summary>
        private List<PDFPage> m_pages;
        private DisplayRectangle m_location;
        private double m_orientation;
        /// <summary>
        /// Kept between 0 and 100 by the Opacity setter.
        /// </summary>
        private double m_opacity;
        public PDFPageBackground()
        {
            m_pages = new List<PDFPage>();
            // The optional-content defaults are set right after construction, so a new background
            // is viewable, printable and exportable.
            SetBaseProperties();
        }
        public PDFPageBackground(PDFFile.PDFImportedContent importedContent)
            : base(importedContent)
        {
            m_pages = new List<PDFPage>();
            // Imported content gets the same defaults. Any /Group it carried is replaced, and the
            // /Export, /Print and /View states in its first group's /Usage are reset to /ON.
            SetBaseProperties();
        }

        internal List<PDFPage> Pages
        {
            get { return m_pages; }
        }

        public DisplayRectangle Location
        {
            get
            {
                return m_location;
            }
            set
            {
                // Every assignment redraws, even when the value is unchanged, whereas Orientation
                // redraws only on a change.
                m_location = value;
                for (int i = 0; i < m_pages.Count; i++)
                {
                    m_pages[i].DrawBackground();
                }
            }
        }
        /// <summary>
        /// Each state sits in its own small dictionary under the usage dictionary: /Export holds
        /// /ExportState, /Print holds /PrintState and /View holds /ViewState, all set to /ON.
        /// </summary>
        private void SetBaseProperties()
        {
            PDFDictionary exportStateDictionary = new PDFDictionary();
            exportStateDictionary.SetName("/ExportState", "/ON");

            PDFDictionary printStateDictionary = new PDFDictionary();
            printStateDictionary.SetName("/PrintState", "/ON");

            PDFDictionary viewStateDictionary = new PDFDictionary();
            viewStateDictionary.SetName("/ViewState", "/ON");

            PDFDictionary objectAttributes = new PDFDictionary();
            // /PageElement with /Subtype /BG marks the group's content as a page background.
            objectAttributes.SetName("/Subtype", "/BG");

            PDFDictionary usageDictionary = GetUsageDictionary(); 
            usageDictionary.SetDictionary("/Export", exportStateDictionary);
            usageDictionary.SetDictionary("/Print", printStateDictionary);
            usageDictionary.SetDictionary("/View", viewStateDictionary);
            usageDictionary.SetDictionary("/PageElement", objectAttributes);
        }

        private PDFDictionary GetUsageDictionary()
        {
            PDFDictionary usageDictionary = null;
            // A new transparency group object replaces /Group on every call, so each Display or
            // Print write also resets it.
            PDFCosObject gropuObject = new PDFCosObject();
            gropuObject.Dictionary.SetName("/Type", "/Group");
            gropuObject.Dictionary.SetName("/S", "/Transparency");
            gropuObject.Dictionary.SetBoolean("/K", true);
            GraphicsContainerObject.Dictionary.SetCosObject("/Group", gropuObject);
            



            // The /OC entry is reused when present; otherwise a new membership object with /Type
            // /OCMD is created and set on the form.
            PDFDictionary optionalContentGroupDictionary = GraphicsContainerObject.Dictionary.GetDictionary("/OC", null);
            PDFCosObject oCObject;
            if (optionalContentGroupDictionary == null)
            {
                oCObject = new PDFCosObject();
                GraphicsContainerObject.Dictionary.SetCosObject("/OC", oCObject);
                oCObject.Dictionary.SetName("/Type", "/OCMD");
                optionalContentGroupDictionary = oCObject.Dictionary;
            }

            PDFArray oCGsArray = optionalContentGroupDictionary.GetArray("/OCGs", null);
            PDFCosObject ocgObject;
            // When /OCGs is missing, a single group named Background is created; when it is
            // present, it is kept as it is.
            if (oCGsArray == null)
            {
                ocgObject = new PDFCosObject();
                ocgObject.Dictionary.SetText("/Name", "Background");
                ocgObject.Dictionary.SetName("/Type", "/OCG");
                oCGsArray = new PDFArray();
                oCGsArray.Add(ocgObject);
                optionalContentGroupDictionary.SetArray("/OCGs", oCGsArray);
            }
            
            // Only the first group in /OCGs is used, both here and in GetSavedUsageDictionary.
            PDFDictionary optionalContentGroup = oCGsArray.GetDictionary(0);
            usageDictionary = optionalContentGroup.GetDictionary("/Usage", null);
            if (usageDictionary == null)
            {
                usageDictionary = new PDFDictionary();
                optionalContentGroup.SetDictionary("/Usage", usageDictionary);
            }
            return usageDictionary;
        }

        public double Orientation
        {
            get
            {
                return m_orientation;
            }
            set
            {
                // Redraws only when the angle actually changes.
                if (m_orientation != value)
                {
                    m_orientation = value;
                    for (int i = 0; i < m_pages.Count; i++)
                    {
                        m_pages[i].DrawBackground();
                    }
                }
            }
        }

        public bool Display
        {
            get
            {
                // Defaults to true when the usage dictionary, the /View dictionary or the
                // /ViewState entry is missing; only a value other than /ON reads as false.
                bool display = true;
                PDFDictionary usageDictionary = GetSavedUsageDictionary();
                if (usageDictionary != null)
                {
                    PDFDictionary viewStateDictionary = usageDictionary.GetDictionary("/View", null);
                    if (viewStateDictionary != null)
                        display = viewStateDictionary.GetText("/ViewState", "/ON") == "/ON";
                }
                return display;
            }
            set
            {
                // Writing goes through GetUsageDictionary, so it creates any missing /OC, /OCGs or
                // /Usage parts and also replaces /Group.
                PDFDictionary usageDictionary = GetUsageDictionary();
                PDFDictionary displayStateDictionary = usageDictionary.GetDictionary("/View", null);
                if (displayStateDictionary == null)
                {
                    displayStateDictionary = new PDFDictionary();
                    usageDictionary.SetDictionary("/View", displayStateDictionary);
                }
                displayStateDictionary.SetName("/ViewState", value ? "/ON" : "/OFF");
            }
        }

        public bool Print
        {
            get
            {
                bool print = true;
                PDFDictionary usageDictionary = GetSavedUsageDictionary();
                if (usageDictionary != null)
                {
                    PDFDictionary printStateDictionary = usageDictionary.GetDictionary("/Print", null);
                    if (printStateDictionary != null)
                        print = printStateDictionary.GetText("/PrintState", "/ON") == "/ON";
                }
                return print;
            }
            set
            {
                PDFDictionary usageDictionary = GetUsageDictionary();
                PDFDictionary printStateDictionary = usageDictionary.GetDictionary("/Print", null);
                if (printStateDictionary == null)
                {
                    printStateDictionary = new PDFDictionary();
                    usageDictionary.SetDictionary("/Print", printStateDictionary);
                }
                // Print also drives the export state, so Print = false sets both /PrintState and
                // /ExportState to /OFF.
                printStateDictionary.SetName("/PrintState", value ? "/ON" : "/OFF");

                PDFDictionary exportStateDictionary = usageDictionary.GetDictionary("/Export", null);
                if (exportStateDictionary == null)
                {
                    exportStateDictionary = new PDFDictionary();
                    usageDictionary.SetDictionary("/Export", exportStateDictionary);
                }
                exportStateDictionary.SetName("/ExportState", value ? "/ON" : "/OFF");
            }
        }

        public double Opacity
        {
            get
            {
                return m_opacity;
            }
            set
            {
                // Values outside 0 to 100 are clamped: 150 becomes 100 and -5 becomes 0.
                m_opacity = value;
                if (m_opacity < 0)
                    m_opacity = 0;
                if (m_opacity > 100)
                    m_opacity = 100;
            }
        }
        /// <summary>
        /// Read-only path for the getters: it returns null instead of creating anything when /OC,
        /// /OCGs, the first group or /Usage is missing.
        /// </summary>
        private PDFDictionary GetSavedUsageDictionary()
        {
            PDFDictionary usageDictionary = null;
            PDFDictionary optionalContentGroupDictionary = GraphicsContainerObject.Dictionary.GetDictionary("/OC", null);
            if (optionalContentGroupDictionary != null)
            {
                PDFArray ocgsArray = optionalContentGroupDictionary.GetArray("/OCGs", null);
                if (ocgsArray != null)
                {
                    PDFDictionary ocgDictionary = ocgsArray.GetDictionary(0);
                    if(ocgDictionary !=null)
                        usageDictionary = ocgDictionary.GetDictionary("/Usage", null);
                }
            }
            return usageDictionary;
        }
   }
}
