using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
    /// <summary>
    /// Represents a remote GoTo Action.
    /// </summary>
    public class PDFRemoteGoToAction : PDFAction
    {
        #region Private Variables

        /// <summary>
        /// Gets the stored destination removed. This variable stores destination name if PDFRemotePageDestination removed from action.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Stores destination
        /// </summary>
        private PDFRemotePageDestination destination;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new remote Go To Action.
        /// </summary>
        public PDFRemoteGoToAction()
        {
            Dictionary.SetName("/S", "/GoToR");
        }

        /// <summary>
		/// Internal constructor for creating a PDFRemoteGoToAction from a PDFDictionary
        /// </summary>
        /// <param name="rawAction">raw PDF4NET remote GoTo action</param>
		internal PDFRemoteGoToAction(PDFDictionary rawAction) : base(rawAction)
        {
			// An array /D is parsed as a remote page destination.
			PDFArray destinationArray = rawAction.GetArray("/D", (PDFArray)null);
            if (destinationArray != null)
            {
                destination = new PDFRemotePageDestination(destinationArray);
                return;
            }

			// A string /D is a named destination; it is stored in fileName, which DestinationName
			// returns. It is not the file name.
			PDFString destinationString = rawAction.GetItem("/D") as PDFString;
            if (destinationString != null)
                fileName = destinationString.Value;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets the stored destination removed. This variable stores destination name if PDFRemotePageDestination removed from action.
        /// </summary>
		internal string DestinationName
        {
            get { return fileName; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the destination which is the name of a destination that should be viewed as a result of the action.
        /// </summary>
        public PDFRemotePageDestination Destination
        {
            get { return destination; }
            set
            {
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

        /// <summary>
        /// Gets or sets the name of the referenced file.
        /// </summary>
        public string FileName
        {
            get
            {
                string fileName = "";
				// /F is either a file specification dictionary or a plain string. In the
				// dictionary, /F is read first and /UF is used only when /F is empty.
				PDFDictionary fileSpecification = Dictionary.GetDictionary("/F", (PDFDictionary)null);
                if (fileSpecification != null)
                {
					fileName = fileSpecification.GetText("/F", "");
					if (fileName == "")
						fileName = fileSpecification.GetText("/UF", "");
                }
                else
					fileName = Dictionary.GetText("/F", "");
                return fileName;
            }
            set
            {
				// The setter always writes a file specification dictionary. If /F was a plain
				// string, it is replaced because GetDictionary does not return it.
				PDFDictionary fileSpecification = Dictionary.GetDictionary("/F", (PDFDictionary)null);
                if (fileSpecification == null)
                {
                    fileSpecification = new PDFDictionary();
					fileSpecification.SetName("/Type", "/Filespec");
					Dictionary.SetDictionary("/F", fileSpecification);
                }
				fileSpecification.SetText("/F", value);
            }
        }

        /// <summary>
        /// Gets or sets a flag specifying wether to open the destination document in a new window.
        /// </summary>
        public bool NewWindow
        {
            // When /NewWindow is absent, false is returned.
            get { return Dictionary.GetBoolean("/NewWindow", false); }
            set { Dictionary.SetBoolean("/NewWindow", value); }
        }
        #endregion
    }
}
