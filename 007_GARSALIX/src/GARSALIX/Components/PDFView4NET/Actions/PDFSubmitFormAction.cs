/*
 * Wraps a PDF submit-form action dictionary, keeping its target address, field names and options
 * in the /S, /F, /Fields and /Flags entries. Each option property reads /Flags (absent counts as
 * 0), changes its own bits and writes the whole integer back, so setters can run in any order
 * without losing each other's bits. Field names are also kept in a .NET list, filled from /Fields
 * on load and copied into /Fields whenever Fields is assigned.
 */
namespace GARSALIX.Components.PDFView4NET.Actions {
    public class PDFSubmitFormAction : GARSALIX.Components.PDFView4NET.Actions.PDFAction {
        protected System.Collections.Generic.List<string> fields;
        /// <summary>
        /// SubmitFields = false sets bit 1 and DataFormat = FDF clears the three format bits, so a
        /// new action starts with /Flags equal to 1.
        /// </summary>
        public PDFSubmitFormAction() {
            ActionDictionary.SetName("/S", "/SubmitForm");
            fields = new System.Collections.Generic.List<string>();
            this.SubmitFields = false;
            this.DataFormat = GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.FDF;
        }
        
        /// <summary>
        /// Loads an existing dictionary; /Fields items that are not PdfString are skipped, so the
        /// list can be shorter than the array, and a missing array leaves the list empty.
        /// </summary>
        internal PDFSubmitFormAction(GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary) : base(dictionary) {
            fields = new System.Collections.Generic.List<string>();
            GARSALIX.Components.PDFEngine.PDFObjects.PdfArray array = dictionary.GetArray("/Fields", null);
            if (array != null) {
                for (int i = 0; i < array.Length; i++) {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfString name = array.GetItem(i) as GARSALIX.Components.PDFEngine.PDFObjects.PdfString;
                    if (name != null) fields.Add(name.Value);
                }
            }
        }
        
        public string Url {
            get {
                string url = "";
                // /F may hold a file specification dictionary, whose own /F entry carries the
                // address, or the address directly as text; a missing entry yields an empty string
                // either way.
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary fileSpec = ActionDictionary.GetSubDictionary("/F", null);
                if (fileSpec != null) url = fileSpec.GetObjectText("/F", ""); else url = ActionDictionary.GetObjectText("/F", "");
                return url;
            }
            
            set {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary fileSpec = ActionDictionary.GetSubDictionary("/F", null);
                // When /F is not a dictionary, a new one marked /FS /URL is stored under /F, so
                // later reads go through the dictionary branch of the getter.
                if (fileSpec == null) {
                    fileSpec = new GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary();
                    fileSpec.SetName("/FS", "/URL");
                    ActionDictionary.SetDictionaryValue("/F", fileSpec);
                }
                fileSpec.SetString("/F", value);
            }
        }
        
        public GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat DataFormat {
            get {
                GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat format = GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.FDF;
                int flags = ActionDictionary.GetInt("/Flags", 0);
                // Bits are tested in the order 256, 32, 4, so mixed flags resolve to the first
                // match: /Flags 36 (32 + 4) reads as XFDF, and no format bit means FDF.
                if ((flags & 256) == 256) format = GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.PDF; else if ((flags & 32) == 32) format = GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.XFDF; else if ((flags & 4) == 4) format = GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.HTML; else format = GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.FDF;
                return format;
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                // -5, -33 and -257 are the complements of 4, 32 and 256, so each case sets its own
                // format bit, clears the other two and keeps all other bits; e.g. 37 set to PDF
                // gives 37 & ~4 & ~32 | 256 = 257.
                switch (value) {
                    case GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.FDF:
                        flags &= -5;
                        flags &= -33;
                        flags &= -257;
                        break;
                    case GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.HTML:
                        flags |= 4;
                        flags &= -33;
                        flags &= -257;
                        break;
                    case GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.PDF:
                        flags &= -5;
                        flags &= -33;
                        flags |= 256;
                        break;
                    case GARSALIX.Components.PDFView4NET.PDFSubmitDataFormat.XFDF:
                        flags &= -5;
                        flags |= 32;
                        flags &= -257;
                        break;
                }
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
        
        public System.Collections.Generic.List<string> Fields {
            get {
                return fields;
            }
            
            set {
                // Null removes the /Fields entry and returns without changing the list held in
                // fields.
                if (value == null)  {
                    ActionDictionary.Remove("/Fields");
                    return ;
                }
                // The caller's list is kept by reference; later changes to it reach /Fields only
                // when Fields is assigned again.
                fields = value;
                GARSALIX.Components.PDFEngine.PDFObjects.PdfArray array = ActionDictionary.GetArray("/Fields", null);
                // Names are written into the /Fields array, which is created when none exists.
                if (array == null) {
                    array = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray();
                    ActionDictionary.SetArray("/Fields", array);
                }
                if (array != null) {
                    // Clearing first makes the array mirror the list instead of appending to old
                    // names.
                    array.Clear();
                    for (int i = 0; i < fields.Count; i++) {
                        GARSALIX.Components.PDFEngine.PDFObjects.PdfString item = new GARSALIX.Components.PDFEngine.PDFObjects.PdfString(fields[i]);
                        array.Add(item);
                    }
                }
            }
        }
        
        public bool SubmitFields {
            get {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                // Bit 1 set means fields are left out, so the property is its inverse; a missing
                // /Flags reads as true.
                return !((flags & 1) == 1);
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                // 65534 is every low 16 bit except bit 1, so true clears that bit and false sets
                // it.
                if (value) flags &= 65534; else flags |= 1;
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
        
        public bool IncludeNoValueFields {
            get {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                // The remaining flag properties share one pattern: read /Flags, test one bit, and
                // on set OR it in or AND with its complement (-3 is ~2), writing the whole value
                // back; here the bit is 2.
                return (flags & 2) == 2;
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                if (value) flags |= 2; else flags &= -3;
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
        
        public bool UseHttpGet {
            get {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                return (flags & 8) == 8;
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                if (value) flags |= 8; else flags &= -9;
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
        
        public bool SubmitCoordinates {
            get {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                return (flags & 16) == 16;
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                if (value) flags |= 16; else flags &= -17;
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
        
        public bool IncludeAppendSaves {
            get {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                return (flags & 64) == 64;
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                if (value) flags |= 64; else flags &= -65;
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
        
        public bool IncludeAnnotations {
            get {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                return (flags & 128) == 128;
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                if (value) flags |= 128; else flags &= -129;
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
        
        public bool UseCanonicalDateTimeFormat {
            get {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                return (flags & 512) == 512;
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                if (value) flags |= 512; else flags &= -513;
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
        
        public bool ExcludeNonUserAnnotations {
            get {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                return (flags & 1024) == 1024;
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                if (value) flags |= 1024; else flags &= -1025;
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
        
        public bool EmbedForm {
            get {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                return (flags & 8192) == 8192;
            }
            
            set {
                int flags = ActionDictionary.GetInt("/Flags", 0);
                // Bit 8192 is the highest bit these properties touch; -8193 is its complement.
                if (value) flags |= 8192; else flags &= -8193;
                ActionDictionary.SetInt("/Flags", flags);
            }
        }
    }
}
