using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents a page numbering range.
    /// </summary>    
    public sealed class PDFPageNumberingRange
    {
        /// <summary>
        /// Properties below are stored straight in the page label dictionary, apart from
        /// StartPageIndex, which is kept outside it.
        /// </summary>
        private PDFDictionary m_numberingRangeDictionary;
        private int m_pageIndex;
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFPageNumberingRange"/> class.
        /// </summary>
        public PDFPageNumberingRange()
        {
            m_numberingRangeDictionary = new PDFDictionary();
            // The default range starts at index 0 with arabic numbers from 1 and empty prefix and
            // suffix.
            StartPageIndex = 0;
            StartPageNumber = 1;
            PageNumberPrefix = "";
            PageNumberSuffix = "";
            NumberingStyle = PDFNumberingStyle.Arabic;            
        }

        /// <summary>
        /// Wraps an existing dictionary as it is; StartPageIndex stays 0 until set by the caller.
        /// </summary>
        internal PDFPageNumberingRange(PDFDictionary numberingRangeDictionary)
        {
            m_numberingRangeDictionary = numberingRangeDictionary;
        }

        internal PDFDictionary NumberingRangeDictionary
        {
            get { return m_numberingRangeDictionary; }
            set { m_numberingRangeDictionary = value; }
        }

        /// <summary>
        /// Gets or sets the start page index of the numbering range.
        /// </summary>
        /// <value>A zero-based integer value that contains the start page index of the numbering range.</value>
        public int StartPageIndex
        {
            get { return m_pageIndex; }
            set { m_pageIndex = value;}
        }

        /// <summary>
        /// Gets or sets the start page number of the numbering range.
        /// </summary>
        /// <value>An integer value that contains the start page number of the numbering range.</value>
        public int StartPageNumber
        {
            // A missing /St reads as 1.
            get { return m_numberingRangeDictionary.GetInt("/St", 1); }
            set { m_numberingRangeDictionary.SetInteger("/St", value); }
        }

        /// <summary>
        /// Gets or sets the page number prefix of the numbering range.
        /// </summary>
        /// <value>A string value that contains the page number prefix of the numbering range.</value>
        public string PageNumberPrefix
        {
            // A missing /P or /Suffix reads as an empty string.
            get { return m_numberingRangeDictionary.GetText("/P", ""); }
            set { m_numberingRangeDictionary.SetText("/P",value); }
        }

        /// <summary>
        /// Gets or sets the page number suffix of the numbering range.
        /// </summary>
        /// <value>A string value that contains the page number suffix of the numbering range.</value>
        public string PageNumberSuffix
        {
            get { return m_numberingRangeDictionary.GetText("/Suffix", ""); }
            set { m_numberingRangeDictionary.SetText("/Suffix", value); }
        }

        /// <summary>
        /// Gets or sets the page number numbering style of the numbering ranges.
        /// </summary>
        /// <value>A <see cref="PDFNumberingStyle"/> that specifies the numbering style of the numbering ranges.</value>
        public PDFNumberingStyle NumberingStyle
        {
            get
            {
                // A missing or unknown /S reads as None, meaning the labels have prefix only and
                // no number.
                PDFNumberingStyle numberingStyle = PDFNumberingStyle.None;
                switch (m_numberingRangeDictionary.GetText("/S",""))
                {
                    case "/D":
                        numberingStyle = PDFNumberingStyle.Arabic;
                        break;
                    case "/R":
                        numberingStyle = PDFNumberingStyle.UpperCaseRoman;
                        break;
                    case "/r":
                        numberingStyle = PDFNumberingStyle.LowerCaseRoman;
                        break;
                    case "/A":
                        numberingStyle = PDFNumberingStyle.UpperCaseLetter;
                        break;
                    case "/a":
                        numberingStyle = PDFNumberingStyle.LowerCaseLetter;
                        break;
                }

                return numberingStyle;
            }
            set
            {
                // None removes /S instead of writing a name, matching how the getter reads it.
                if (value == PDFNumberingStyle.None)
                {
                    m_numberingRangeDictionary.RemoveItem("/S");
                    return;
                }

                // A value outside the listed styles leaves this empty and an empty name is written
                // for /S, which the getter reads back as None.
                string numberingStyle = "";
                switch (value)
                {
                    case PDFNumberingStyle.Arabic:
                        numberingStyle ="/D";
                        break;
                    case PDFNumberingStyle.UpperCaseRoman:
                        numberingStyle = "/R";
                        break;
                    case PDFNumberingStyle.LowerCaseRoman:
                        numberingStyle = "/r";
                        break;
                    case PDFNumberingStyle.UpperCaseLetter:
                        numberingStyle = "/A";
                        break;
                    case PDFNumberingStyle.LowerCaseLetter:
                        numberingStyle = "/a";
                        break;                    
                }
                m_numberingRangeDictionary.SetName("/S", numberingStyle);
            }
        }
    }
}
