using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
    /// <summary>
    /// Represents a Launch Action.
    /// </summary>
    public class PDFLaunchAction : PDFAction
    {
        #region Constructors

        /// <summary>
        /// Constructs a new Launch Action.
        /// </summary>
        public PDFLaunchAction()
        {
			Dictionary.SetName("/S", "/Launch");
        }

        /// <summary>
        /// Internal constructor for creating a PDFLaunchAction from a PDFDictionary
        /// </summary>
        /// <param name="rawAction">Raw Launch Action</param>
		internal PDFLaunchAction(PDFDictionary rawAction) : base(rawAction)
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the name of the referenced file.
        /// </summary>
        public string FileName
        {
            get
            {
                string fileName = "";
				PDFDictionary fileSpecification = Dictionary.GetDictionary("/F", (PDFDictionary)null);
                if (fileSpecification != null)
                {
					// Here /UF is read before /F, which is the reverse of the remote GoTo action.
					// A file specification with neither entry returns null, not "".
					fileName = fileSpecification.GetText("/UF", (string)null);
					if (fileName == null)
						fileName = fileSpecification.GetText("/F", (string)null);
                }
                else
					fileName = Dictionary.GetText("/F", "");
                return fileName;
            }
            set
            {
				PDFDictionary fileSpecification = Dictionary.GetDictionary("/F", (PDFDictionary)null);
                if (fileSpecification == null)
                {
                    fileSpecification = new PDFDictionary();
					fileSpecification.SetName("/Type", "/Filespec");
					Dictionary.SetDictionary("/F", fileSpecification);
                }
				// The same value goes into /F, /UF and the /Win dictionary, so readers that use
				// any of the three see the same file.
				fileSpecification.SetText("/F", value);
				fileSpecification.SetText("/UF", value);
				PDFDictionary winSpecification = Dictionary.GetDictionary("/Win", (PDFDictionary)null);
                if (winSpecification == null)
                {
                    winSpecification = new PDFDictionary();
					Dictionary.SetDictionary("/Win", winSpecification);
                }
				winSpecification.SetText("/F", value);
            }
        }

        /// <summary>
        /// A parameter string to be passed to the launched application.
        /// </summary>
        public string Parameters
        {
            get
            {
                string param = "";
                PDFDictionary winSpecification = Dictionary.GetDictionary("/Win", (PDFDictionary)null);
                if (winSpecification != null)
					param = winSpecification.GetText("/P", "");
                return param;
            }
            set
            {
                PDFDictionary winSpecification = Dictionary.GetDictionary("/Win", (PDFDictionary)null);
                if (winSpecification == null)
                {
                    winSpecification = new PDFDictionary();
					Dictionary.SetDictionary("/Win", winSpecification);
                }
				winSpecification.SetText("/P", value);
            }
        }

        /// <summary>
        /// A flag specifying wether to open the destination document in a new window.
        /// </summary>
        public bool NewWindow
        {
            get { return Dictionary.GetBoolean("/NewWindow", false); }
            set { Dictionary.SetBoolean("/NewWindow", value); }
        }
        #endregion
    }
}
