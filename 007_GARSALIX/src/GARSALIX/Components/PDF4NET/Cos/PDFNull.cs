using System;
using Cloning;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Cos
{
    using System.Collections.Generic;
    using GARSALIX.Components.PDF4NET.Security;

    /// <summary>
    /// PDF null object.
    /// </summary>
    public class PDFNull : PDFObject
    {
        /// <summary>
        /// Constructs null filled instance of PDF null object.
        /// </summary>
        public PDFNull()
        {
        }


        #region PDFObject overrides ======================================  

        /// <summary>
        /// This function returns the text "null" which is a logical representation of PDF null
        /// object type.
        /// </summary>
        /// <returns>The String representation of null object. </returns>
        public override string ToString()
        {
            return "null";
        }
        #endregion

        #region Internal functions =======================================
        /// <summary>
        /// The function returns the length of the buffer required to output the PDF null object.
        /// </summary>
        /// <param name="countedObjects">Collection of objects which were already counted.</param>
        /// <returns>The function returns 4</returns>
        internal override long CountObjects(
            Dictionary<PDFObject, bool> countedObjects)
        {
            // This is the length of the literal text "null".
            return 4;
        }

        internal override void SaveObject(PdfSaveSession saveSession, PDFSecurityManager sm, long objectId)
        {
            WriteValueToStream(saveSession.DestinationStream, this.ToString());
        }
        #endregion

        internal override PDFObject Clone(ObjectDictionary cloningCache)
        {
            return new PDFNull();
        }

        protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
        {
            PDFNull nullObj = objectToMatch as PDFNull;
            // Any two null objects match each other.
            return nullObj != null;
        }
    }
}
