/*
 * Wraps a signature field lock dictionary held in one PdfStreamObject. The public constructor
 * creates a new one typed /SigFieldLock with /Action /All, and the internal one adopts an existing
 * object. GetLockObject returns that same object, and the properties read and write /Action and
 * /Fields on it directly.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET.Forms
{
    /// <summary>
    /// Signature lock dictionary.
    /// </summary>
    public class PDFSignatureLockFieldAction
    {
        #region fields
        /// <summary>
        /// This is the only state. It is not cached, so every property access reads the dictionary.
        /// </summary>
        private PdfStreamObject lockDictionary;
        #endregion

        #region constructors
        #region public
        /// <summary>
        /// Initialize new instance of the <b>PDFSignatureLockFieldAction</b> class. Specify <see cref="PDFSignatureLockFieldMode">PDFSignatureLockFieldMode.All</see>
        /// action mode.
        /// </summary>
        public PDFSignatureLockFieldAction()
            : this(new PdfStreamObject())
        {
            lockDictionary.GetDictionary().SetName("/Type", "/SigFieldLock");
            lockDictionary.GetDictionary().SetName("/Action", "/All");
        }
        #endregion

        #region internal
        internal PDFSignatureLockFieldAction(PdfStreamObject lockDict)
        {
            lockDictionary = lockDict;
        }
        #endregion
        #endregion

        #region methods
        #region internal
        internal PdfStreamObject GetLockObject()
        {
            return lockDictionary;
        }
        #endregion
        #endregion

        #region properties
        #region public
        /// <summary>
        /// This action lock fields in the document after a signature field is sighed. 
        /// </summary>
        public PDFSignatureLockFieldMode SignatureLockFieldMode
        {
            get
            {
                // All is returned when the stored action cannot be parsed.
                PDFSignatureLockFieldMode mode = PDFSignatureLockFieldMode.All;
                try
                {
                    // A missing /Action reads as /All. The leading slash is stripped, so
                    // "/Include" becomes "Include".
                    string strAction = lockDictionary.GetDictionary().GetObjectText("/Action", "/All");  //required value
                    if (strAction.Length > 1)
                        strAction = strAction.Substring(1);

                    // Parsing ignores case, and an unknown name throws into the empty catch,
                    // leaving All.
                    mode = (PDFSignatureLockFieldMode)Enum.Parse(typeof(PDFSignatureLockFieldMode), strAction, true);
                }
                catch
                {
                }
                return mode;
            }
            set
            {
                // Writes the enum name with a slash, for example /Exclude, which the getter parses
                // back.
                lockDictionary.GetDictionary().SetName("/Action", "/" + value.ToString());
            }
        }

        /// <summary>
        /// This array specified fields to lock. This property is valid while
        /// <see cref="SignatureLockFieldMode"/> property value is equal to <see cref="PDFSignatureLockFieldMode.Include"/> or
        /// <see cref="PDFSignatureLockFieldMode.Exclude"/>
        /// </summary>
        public string[] Fields
        {
            get
            {
                // Each call builds a new array, so editing the result does not change the
                // dictionary; assign the property to store changes.
                System.Collections.Generic.List<string> arr = new System.Collections.Generic.List<string>();

                // A missing /Fields entry yields an empty array, not null.
                PdfArray array = lockDictionary.GetDictionary().GetArray("/Fields", null);
                if (array != null)
                {
                    for (int i = 0; i < array.Length; i++)
                        arr.Add( array.GetString(i));
                }

                return arr.ToArray();
            }
            set
            {
                // Null removes the key, while an empty array writes an empty /Fields array.
                if (value == null)
                {
                    lockDictionary.GetDictionary().Remove("/Fields");
                    return;
                }

                // Each set replaces the whole array.
                PdfArray arr = new PdfArray();

                for (int i = 0; i < value.Length; i++)
                    arr.Add(new PdfString(value[i]));

                lockDictionary.GetDictionary().SetArray("/Fields", arr);
            }
        }
        #endregion
        #endregion
    }
}
