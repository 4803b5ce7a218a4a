using GARSALIX.Components.PDF4NET.Actions;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Forms;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Shadings;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.Measures;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents a PDF type destination object. 
    /// <para>Use this kind of destination in PDFGoToAction objects to specify where the document after GoTo action is executed on the specified <see cref="PDFPage"/>. For more information about PDF destinations please refer to Section 8.2.1 of PDF32000_2008.</para>
    /// <para>The page must be one of those in the array returned by the pages Kids array.</para>
    /// <para>To specify a top value relative to the top of the page, pass the Top value as a negative number i.e. minus the required measurement. This is because destinations are always measured from the bottom of the page from the bottom upwards. The PdfDestination class automatically makes this calculation for you if you use the Top property, but if you use a coordinate based constructor you must factor this in yourself.</para>
    /// </summary>
    /// <seealso cref="PDFPageBaseDestination"/>
    ///  <seealso cref="PDFFitPageDestination"/>
    ///  <seealso cref="PDFFitPageHorizontallyDestination"/>
    ///  <seealso cref="PDFFitPageVerticallyDestination"/>
    ///  <seealso cref="PDFFitCurrentPageDestination"/>
    ///  <seealso cref="PDFFitSpecifiedBoundsDestination"/>
    ///  <seealso cref="PDFPageFitWidthBaseDestination"/>
    ///  <seealso cref="PDFPageFitHeightBaseDestination"/>
    ///  <seealso cref="PDFPageFitWidthBaseDestination"/>
    ///  <seealso cref="PDFPageFitHeightBaseDestination"/>
    ///  <seealso cref="PDFDirectDestination"/>
    ///  <seealso cref="PDFNamedDestination"/>
    public class PDFPageDestination : PDFDirectDestination
    {
        #region Private Members
        
        /// <summary>
        /// The page this destination targets; RawDestination[0] is kept in step with it.
        /// </summary>
        private PDFPage _page;   

        #endregion Private Members
        #region Constructors
       
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFPageDestination"/> class.
        /// </summary>
        public PDFPageDestination()
        {
        }

        internal PDFPageDestination(PDFArray rawDestination)
        {
            RawDestination = rawDestination;            
        }

        #endregion Constructors
        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="PDFPage"/> of the current
        /// <see cref="PDFPageDestination"/>.
        /// <para>
        /// Use this property to set the destination <see cref="PDFPage"/> of 
        /// a <see cref="PDFPageDestination"/>.
        /// </para>
        /// </summary>
        /// <value>The <see cref="PDFPage"/> of the current <see cref="PDFPageDestination"/>.</value>
        /// <example>
        /// This sample shows how to add a PageOpen action to the pages of a document.
        /// <code>
        /// 	/// Opens "Source.pdf", adds GoToActions and Saves the result as "Result.pdf"
        /// 	/// </summary>
        /// 	public static void AddGoToActionsOnPages()
        /// 	{
        /// 		PDFFile file = new PDFFile(@"Source.pdf");
        /// 		PDFDocument doc = file.Document;
        /// 		for (int i = 0; i &lt; doc.Pages.Count; i++)
        /// 		{
        /// 			PDFPage page = doc.Pages[i];
        /// 			PDFGoToAction gotoAction = new PDFGoToAction();
        /// 			PDFDestination dest = new PDFPageDestination();
        /// 			((PDFPageDestination)dest).Page = doc.Pages[(i + 1) % doc.Pages.Count];
        /// 			gotoAction.PDFDestination = dest;
        /// 			page.OpenAction = gotoAction;
        /// 		}
        /// 		doc.Save(@"Save.pdf");
        /// 	}
        /// </code>
        /// </example>
        public PDFPage Page
        {
            get { return _page; }
            set 
            {
                if (_page != value)
                {
                    _page = value;

                    if (_page == null)
                    {
                        // Slot 0 holds the page reference, and PDFNull stands for a destination
                        // with no page.
                        this.RawDestination[0] = new PDFNull();
                    }
                    else
                    {
                        // Pages without a raw page object are referenced through their graphics
                        // container.
                        if (_page.RawPage != null)
                            this.RawDestination[0] = this._page.RawPage;
                        else
                            this.RawDestination[0] = _page.RawGraphicsContainer;
                    }
                }
            }
        }

        /// <summary>
        /// Get the Y, Top coordinate of the destination.
        /// .
        /// <para> Note if it is displayed in the a viewier and is not changed after document load and then saved, the coordiante of the destination will be changed by 
        /// specific application (e.g. PDF-NET). This is because destinations are always measured from the bottom of the page from the bottom upwards. 
        /// The automatically calculation relative to the page are the top value is smaller in PDFLib.Net 4.
        /// However, the top in PDFLib.Net 5 is relative to the top of the page which is the PDF implementation way.</para>
        /// This sample shows the different values user may get and known before and after it is saved by PDFLib.NET 5:
        /// <para>define h as the page height and y as the destination Y value setting by the user.</para>
        /// <para>define t as the destiantion Top value the user gets in the programm before it is saved.</para>
        /// <para>define v as the value user will read from reading the saved file they created.</para>
        /// <para>t = h - y.</para>
        /// <para> t = v.</para>
        /// 
        /// </summary>
        /// 
        public override double Top
        {
            get 
            {
                // Stored values are measured from the page bottom; the getter gives the distance
                // from the top, e.g. height 792 and stored 700 give 92.
                double top = base.Top;
                if (Page != null)
                    top = Page.Height - top;
                return top;
            }
            set 
            {
                double t = 0, l = 0;
                // Only pages with a raw page object are adjusted for rotation; otherwise the value
                // is flipped to bottom-up when a page is set and Left is set to 0.
                if (Page != null && (this._page.RawPage != null))
                {
                    switch (Page.Rotation)
                    {

                        case PDFRotationMode.Rotate0Degrees:
                            // With no rotation the value is flipped to bottom-up, e.g. 100 on a
                            // 792-high page is stored as 692, and Left is reset to 0.
                            t = Page.Height - value;
                            l = 0;
                            break;
                        case PDFRotationMode.Rotate90Degrees:
                            // For rotated pages the value goes into Left or Top depending on the
                            // angle, and the other coordinate is set to a page edge or zero.
                            l = value;
                            t = 0;
                            break;
                        case PDFRotationMode.Rotate180Degrees:
                            l = Page.Width;
                            t = value;
                            break;
                        case PDFRotationMode.Rotate270Degrees:
                            t = Page.Width;
                            l = Page.Height - value;
                            break;
                    }
                }
                else
                {
                    t = Page != null ? Page.Height - value : value;
                }
                base.Top = t;
                // Left is always overwritten, so setting Top after Left loses the earlier Left
                // value.
                this.Left = l;
            }
        }
        #endregion Properties        
    }    
}
