using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Defines PDF viewer preferences that control the viewer environment
    /// when a PDF document is opened. 
    /// </summary>
    /// <remarks>
    /// <para>
    /// You can use the <see cref="PDFViewerPreferences"/> class to configure common viewer preferences.
    /// Some preferences cannot be set using this class and you should use the <see cref="P:PDFViewerPreferences.Dictionary"/> property
    /// instead to configure them.
    /// </para>
    /// </remarks>
    public class PDFViewerPreferences
    {
        /// <summary>
        /// All properties read and write this dictionary directly, so changes made through
        /// Dictionary are seen here too.
        /// </summary>
        PDFDictionary viewerPreferencesDictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFViewerPreferences"/> class.
        /// </summary>
        public PDFViewerPreferences()
            : this(new PDFDictionary())
        {
        }

        internal PDFViewerPreferences(PDFDictionary viewerPreferencesDictionary)
        {
            this.viewerPreferencesDictionary = viewerPreferencesDictionary;
        }

        /// <summary>
        /// Gets a reference to the underlying viewer preferences dictionary.
        /// </summary>
        /// <value>A reference to the underlying viewer preferences dictionary.</value>
        public PDFDictionary Dictionary
        {
            get { return viewerPreferencesDictionary; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to hide tool bar while the document is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if tool bar is hidden when document is activated; otherwise, <c>false</c>.
        /// </value>
        public bool HideToolbar
        {
            // An absent key reads as false, which matches the default for every flag in this
            // class.
            get { return viewerPreferencesDictionary.GetBoolean("/HideToolbar", false); }
            set { viewerPreferencesDictionary.SetBoolean("/HideToolbar", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to hide menu bar while the document is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if menu bar is hidden when document is activated; otherwise, <c>false</c>.
        /// </value>
        public bool HideMenubar
        {
            get { return viewerPreferencesDictionary.GetBoolean("/HideMenubar", false); }
            set { viewerPreferencesDictionary.SetBoolean("/HideMenubar", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to hide all navigation controls
        /// (scroll bars, window controls) while document is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> navigation controls are hidden while document is active; otherwise, <c>false</c>.
        /// </value>
        public bool HideWindowUI
        {
            get { return viewerPreferencesDictionary.GetBoolean("/HideWindowUI", false); }
            set { viewerPreferencesDictionary.SetBoolean("/HideWindowUI", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to resize window to fit document size when document is active.
        /// </summary>
        /// <value><c>true</c> if resize window to fit document size when document is active; otherwise, <c>false</c>.</value>
        public bool FitWindow
        {
            get { return viewerPreferencesDictionary.GetBoolean("/FitWindow", false); }
            set { viewerPreferencesDictionary.SetBoolean("/FitWindow", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to center document on screen when document is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if document is centered on screen when document is active; otherwise, <c>false</c>.
        /// </value>
        public bool CenterWindow
        {
            get { return viewerPreferencesDictionary.GetBoolean("/CenterWindow", false); }
            set { viewerPreferencesDictionary.SetBoolean("/CenterWindow", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to display the document's title in the window’s title bar.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the document's title is displayed in the window’s title bar; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayDocTitle
        {
            get { return viewerPreferencesDictionary.GetBoolean("/DisplayDocTitle", false); }
            set { viewerPreferencesDictionary.SetBoolean("/DisplayDocTitle", value); }
        }

        /// <summary>
        /// Gets or sets the display mode to use when exiting full screen mode.
        /// </summary>
        /// <value>The display mode to use when exiting full screen mode.</value>
        public PDFDisplayMode NonFullScreenPageMode
        {
            get
            {
                PDFDisplayMode mode = PDFDisplayMode.UseNone;

                try
                {
                    // Names are stored with a leading slash, which is stripped before the
                    // case-insensitive enum parse.
                    string s = viewerPreferencesDictionary.GetText("/NonFullScreenPageMode", "/UseNone").Substring(1);
                    mode = (PDFDisplayMode)Enum.Parse(typeof(PDFDisplayMode), s, true);
                }
                catch { }

                return mode;
            }
            set
            {
                // The name is written only when the value changes, so assigning the current value,
                // including the default for an absent key, adds no entry.
                if (NonFullScreenPageMode != value)
                    viewerPreferencesDictionary.SetName("/NonFullScreenPageMode", "/" + value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the print scaling mode to apply when printing file from print dialog.
        /// </summary>
        /// <value>The viewer PDF file print scaling mode.</value>
        public PDFPrintScaling PrintScaling
        {
            get
            {
                PDFPrintScaling mode = PDFPrintScaling.AppDefault;

                try
                {
                    // As with NonFullScreenPageMode, the leading slash is dropped, and an unknown
                    // name reads as AppDefault.
                    string s = viewerPreferencesDictionary.GetText("/PrintScaling", "/AppDefault").Substring(1);
                    mode = (PDFPrintScaling)Enum.Parse(typeof(PDFPrintScaling), s, true);
                }
                catch { }

                return mode;
            }
            set
            {
                if (PrintScaling != value)
                    viewerPreferencesDictionary.SetName("/PrintScaling", "/" + value.ToString());
            }
        }
    }
}
