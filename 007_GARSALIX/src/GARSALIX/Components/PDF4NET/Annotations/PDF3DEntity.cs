using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// This class is parent of all 3D additional properties classes
    /// </summary>
    public abstract class PDF3DEntity
    {
        #region Constructors

        /// <summary>
        /// Initialize a new instance of this class. This class instantiate a PDFCosObject.
        /// </summary>
        public PDF3DEntity()
        {
            // The public constructor always creates its own object, so CosDictionary is usable
            // right away.
            entityObject = new PDFCosObject();
        }

        /// <summary>
        /// Initialize a new instance of this class using a given PDFCosObject
        /// </summary>
        /// <param name="entityObject">PDFCosObject to be mapped this class object.</param>
        internal PDF3DEntity(PDFCosObject entityObject)
        {
            
            // The given object is used as passed, with no null check; CosDictionary throws if it
            // is null.
            this.entityObject = entityObject;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the Cos Object that classes operates in. [Internal Property]
        /// </summary>
        internal PDFCosObject EntityObject
        {
            get { return entityObject; }
            set { entityObject = value; }
        }

        /// <summary>
        /// Gets PDFDictionary that contains all data of this object in PDF File.
        /// </summary>
        public PDFDictionary CosDictionary
        {
            // This returns the live dictionary, so edits made through it change the stored entity
            // directly.
            get { return entityObject.Dictionary; }
        }

        #endregion

        #region Fields
        
        private PDFCosObject entityObject;
        #endregion
    }
}
