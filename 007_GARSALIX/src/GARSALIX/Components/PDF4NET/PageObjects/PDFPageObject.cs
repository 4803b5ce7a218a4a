using System;
using System.Xml.Serialization;

using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.PageObjects
{
	/// <summary>
	///  Represents a page object.
	/// </summary>
	public class PDFPageObject
	{
		/// <summary>
		/// Object type.
		/// </summary>
		protected PDFPageObjectType objectType;



        /// <summary>
        /// Layer that was active when the object was emitted; may be empty for content outside any
        /// optional-content section.
        /// </summary>
        private string layerName;



        /// <summary>
        /// Initializes a new instance of the PDFPageObject. This is the base (abstract) class for 
        /// page objects.
        /// </summary>
        internal PDFPageObject()
		{
            
		}

        /// <summary>
        /// Gets the object type.
        /// </summary>
        public PDFPageObjectType ObjectType
        {
            // Set by each derived class's constructor.
            get { return objectType; }
        }

        /// <summary>
        /// Gets the destination layer name.
        /// </summary>
        public string LayerName
        {
            get { return layerName; }
            internal set { layerName = value; }
        }
    }
}
