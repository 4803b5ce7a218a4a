using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
    /// <summary>
    /// Represents a GoTo Action.
    /// </summary>
    public class PDFGoToAction : PDFAction
    {
        #region Private Variables

        /// <summary>
        /// Gets the stored destination removed. This variable stores destination name if PDFPageDestination removed from action.
        /// </summary>
        private string destinationName;

        /// <summary>
        /// Stores destination
        /// </summary>
        private PDFPageDestination destination;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new Go To Action.
        /// </summary>
        public PDFGoToAction()
        {
            Dictionary.SetName("/S", "/GoTo");
        }

        /// <summary>
		/// Internal constructor for creating a PDFGoToAction from a PDFDictionary
        /// </summary>
        /// <param name="rawAction">raw PDF4NET GoTo action</param>
        internal PDFGoToAction(PDFDictionary rawAction) : base(rawAction)
        {
			// An array destination is an explicit page destination; the method returns early so
			// that the name branch is only tried when /D is not an array.
			PDFArray destinationArray = rawAction.GetArray("/D", (PDFArray)null);
            if (destinationArray != null)
            {
                destination = new PDFPageDestination(destinationArray);
                return;
            }

			// A string /D is a named destination and is kept only as text; Destination stays null
			// in that case.
			PDFString destinationString = rawAction.GetItem("/D") as PDFString;
            if (destinationString != null)
                destinationName = destinationString.Value;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets the stored destination removed. This variable stores destination name if PDFPageDestination removed from action.
        /// </summary>
		internal string DestinationName
        {
            get { return destinationName; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the destination which is the name of a destination that should be viewed as a result of the action.
        /// </summary>
        public PDFPageDestination Destination
        {
            get { return destination; }
            set 
            {
                // Setting null removes /D completely, which also drops a named destination read
                // from the file.
                if (destination != value)
                {
                    destination = value;
                    if (destination == null)
                    {
						Dictionary.RemoveItem("/D");
                        return;
                    }
					Dictionary.SetArray("/D", destination.RawDestination);
                }
            }
        }
        #endregion
    }
}
