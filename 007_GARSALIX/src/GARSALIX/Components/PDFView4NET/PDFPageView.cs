/*
 * Hosts a scrollable WinForms control that shows the pages of a PDFDocument and lets the user
 * view, annotate and fill forms on them. It keeps one PageRenderer per page in pagesViews, in the
 * same order as document.Pages. Zoom, layout, rotation and page-list changes clear the cached
 * documentSize, call UpdateScrollSize and then UpdatePageLayout, which tells each renderer where
 * it sits; PaintView then draws everything through an off-screen bitmap. On mouse down the control
 * finds the page and annotation under the pointer and creates an AnnotationTool for the current
 * WorkMode. Mouse moves feed points to that tool, and mouse up turns them into an annotation, a
 * form field, a zoom or a text selection. Document collection events arrive through
 * HandleAnnotationCollectionChanged and HandlePagesChanged, which keep the renderer lists in step,
 * while a single in-place editor held in editBox is created for field editing and torn down in
 * PDFControl_OnControlExit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Actions;
using GARSALIX.Components.PDFView4NET.Forms;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Text;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.Runtime.InteropServices;
using AnnotationPopups;
using AnnotationRendering;
using AnnotationTools;
using PdfContent;
using PdfCore;
using PdfFormInternals;
using PdfFormsCompat;
using PdfNavigation;
using ViewerRendering;
using TextLayout;
using PageRenderer = AnnotationRendering.PageRenderer;
using ViewUpdateKind = AnnotationRendering.PageRenderer.ViewUpdateKind;
using PDFPageLayout = GARSALIX.Components.PDF4NET.PDFPageLayout;
using PdfDictionary = GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;

namespace GARSALIX.Components.PDFView4NET
{
    /// <summary>
    /// Represents a control for PDF viewing and authoring.
    /// </summary>
    [ToolboxBitmap(typeof(PDFPageView), "PDFPageView.bmp")]
    public class PDFPageView : UserControl
    {
        /// <summary>
        /// Popup windows that are open right now as child controls. ShowPopup adds entries, and
        /// HidePopup or PDFAnnotationPopup_OnCloseClick removes them.
        /// HandleAnnotationCollectionChanged and UpdatePopup search this list by annotation to find
        /// the window that belongs to an annotation.
        /// </summary>
        private List<AnnotationPopup> annotationPopupControls = new List<AnnotationPopup>();

        /// <summary>
        /// Backing field for SelectedAnnotation. Assign through the property so that a measure
        /// annotation hidden during an end-point drag becomes visible again when it loses the
        /// selection.
        /// </summary>
        private AnnotationRenderer selectedPDFAnnotationView;

        /// <summary>
        /// The one WinForms ToolTip used both for annotation hover text and for the live
        /// poly-measure distance readout. Its Tag holds the annotation it currently describes, and
        /// the Draw and Popup handlers read it from there.
        /// </summary>
        private ToolTip annotationToolTip;

        /// <summary>
        /// True between ShowAnnotationToolTip and HideAnnotationToolTip. Together with the tooltip
        /// Tag, it lets repeated mouse moves over the same annotation skip showing the tooltip
        /// again.
        /// </summary>
        private bool annotationToolTipShown;

        /// <summary>
        /// When false, FindAnnotationAt returns null, so no annotation can be clicked, hovered or
        /// selected. PaintPages also passes this flag to every renderer.
        /// </summary>
        private bool showAnnotations;

        /// <summary>
        /// When false, PaintPages passes null instead of SelectedAnnotation to the renderers, so
        /// the selection stays but is not highlighted.
        /// </summary>
        private bool highlightSelectedAnnotation;

        /// <summary>
        /// Settings that build tooltip titles and contents and give the colors and owner-draw mode.
        /// While it is null, OnMouseMove never shows hover tooltips.
        /// </summary>
        private PDFAnnotationToolTip annotationToolTips;

        /// <summary>
        /// Makes Dispose run its tooltip cleanup and base.Dispose only once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Timer that triggers a full page render after scrolling stops.
        /// </summary>
        private Timer scrollTimer;

        /// <summary>
        /// Timer that animates the rendering progress bar.
        /// </summary>
        private Timer renderProgressTimer;

        /// <summary>
        /// One renderer per page, with the same indices as document.Pages. Page indices pass freely
        /// between the two lists, so every add, insert, move and remove in HandlePagesChanged must
        /// keep them aligned.
        /// </summary>
        private List<PageRenderer> pagesViews;

        /// <summary>
        /// The drawing tool for the gesture in progress, or null when there is none. For polygon,
        /// polyline and poly-measure modes it lives across several clicks until the shape is
        /// finished or the work mode changes.
        /// </summary>
        private AnnotationTool annotationControl;

        /// <summary>
        /// The single in-place editor for a form field or free text annotation.
        /// PDFControl_OnControlExit writes its value back to the field, removes it from Controls
        /// and disposes it.
        /// </summary>
        private IPdfFieldControl editBox;

        /// <summary>
        /// Widget that owns keyboard focus for Tab and Space handling. IsInputKey claims the Tab
        /// key only while this is set.
        /// </summary>
        private PDFFieldWidget activeFieldWidget;

        /// <summary>
        /// Set while PDFControl_OnControlExit runs, so that a nested call made during editor
        /// teardown returns at once.
        /// </summary>
        private bool fieldExitFormHandling;

        /// <summary>
        /// Preset zoom percentages in ascending order. GetNextZoomLevel depends on that order when
        /// it steps through them.
        /// </summary>
        private double[] zoomLevels;

        /// <summary>
        /// The current text selection. TextSelectTool updates it live while dragging; a left mouse
        /// down or ClearTextSelection clears it.
        /// </summary>
        private PDFTextSelection textSelection;

        /// <summary>
        /// Results highlighted one by one through HighlightSearchResult that are not part of
        /// searchResults, each with its own color.
        /// </summary>
        private Dictionary<PDFSearchTextResult, Color> highlightedSearchResults;

        /// <summary>
        /// One slot per page; a null slot means the last search found nothing on that page.
        /// LoadPageViews creates the array, SearchText recreates it when it is null, and
        /// HandlePagesChanged drops it when pages are added.
        /// </summary>
        private PDFSearchTextResultCollection[] searchResults;

        /// <summary>
        /// Page of the current search hit, or -1 when there is no current hit. Both search indices
        /// are reset together.
        /// </summary>
        private int currentSearchPage;

        /// <summary>
        /// Index of the current hit inside searchResults[currentSearchPage].
        /// HighlightNextSearchResult and HighlightPrevSearchResult step it forward and back.
        /// </summary>
        private int currentSearchResult;

        /// <summary>
        /// Cursor chosen through the public Cursor property. Mouse handling writes temporary
        /// cursors to base.Cursor and passes this value to SelectionHandles.GetCursorForHandle as
        /// the fallback.
        /// </summary>
        private Cursor defaultCursor;

        private PDFDocument document;

        /// <summary>
        /// Decides what a mouse gesture does. The WorkMode setter finishes or drops any tool still
        /// in progress before it switches.
        /// </summary>
        private UserInteractiveWorkMode workMode;

        private Dictionary<string, string> substituteFonts;

        private Color defaultRectangleAnnotationBorderColor;

        /// <summary>
        /// Color.Transparent means new rectangle annotations get no InteriorColor at all, so they
        /// are not filled.
        /// </summary>
        private Color defaultRectangleAnnotationInteriorColor;

        /// <summary>
        /// Border width copied onto new rectangles. The public setter rejects zero and negative
        /// values.
        /// </summary>
        private double defaultRectangleAnnotationBorderWidth;

        private Color defaultEllipseAnnotationBorderColor;

        private Color defaultEllipseAnnotationInteriorColor;

        private double defaultEllipseAnnotationBorderWidth;

        /// <summary>
        /// The RGB part becomes the ink color. The alpha channel becomes the opacity percentage in
        /// AddInkAnnotation. DrawLastSegment also uses the color for its live preview pen.
        /// </summary>
        private Color defaultInkAnnotationColor;

        private double defaultInkAnnotationWidth;

        private Color defaultHighlightAnnotationColor;

        /// <summary>
        /// Scale-and-unit text copied onto new measure and poly-measure annotations. OnMouseMove
        /// also passes it to AppearanceBuilder.ConvertPointToUnit for the running distance tooltip.
        /// </summary>
        private string defaultMeasureAnnotationScaleAndUnit;

        /// <summary>
        /// Passed to the renderer only for the page that owns the current text selection. The
        /// default alpha of 96 keeps the text readable under it.
        /// </summary>
        private Color textSelectionColor;

        /// <summary>
        /// Color for hits stored in searchResults. Hits added through HighlightSearchResult keep
        /// their own color in highlightedSearchResults.
        /// </summary>
        private Color searchResultHighlightColor;

        /// <summary>
        /// OnKeyDown scrolls with arrow and paging keys only when this is true and the vertical
        /// scroll bar is showing.
        /// </summary>
        private bool enableKeyboardScroll;

        private bool enableRepeatedKeys;

        /// <summary>
        /// When false in single-page layout, EnsurePageVisible resets the renderer of the page it
        /// is leaving.
        /// </summary>
        private bool cacheRenderedPages;

        private bool downscaleLargeImages;

        private bool renderPageOnZoomOut;

        private Color pageBorderColor;

        private Color activePageBorderColor;

        /// <summary>
        /// Maps field names to highlight colors. HighlightFormField adds an entry, or removes one
        /// when it is given Color.Empty. The whole dictionary goes to every renderer on paint.
        /// </summary>
        private Dictionary<string, Color> highlightedFormFields;

        /// <summary>
        /// Picks between the two text box editors in FormFieldClick: PdfTextBoxEditor when false,
        /// PdfTextBoxControl when true.
        /// </summary>
        private bool useWinFormsControlsForFormFields;

        /// <summary>
        /// When false, FormFieldClick still raises FieldClick and FieldContextMenu but never opens
        /// an editor or toggles a check box or radio button.
        /// </summary>
        private bool allowFormFill;

        /// <summary>
        /// When true, PaintPages passes formFieldHighlightColor to the renderers; otherwise it
        /// passes Color.Transparent.
        /// </summary>
        private bool highlightFormFields;

        private Color formFieldHighlightColor;

        /// <summary>
        /// Passed to the renderers for required fields. The constructor leaves it at the default
        /// Color value.
        /// </summary>
        private Color requiredFormFieldHighlightColor;

        /// <summary>
        /// Set only by a left-button mouse down over a page and cleared on mouse up. It makes
        /// OnMouseMove choose drag handling over hover handling.
        /// </summary>
        private bool mouseIsDown;

        private Point mouseDownLocation;

        /// <summary>
        /// Starting point for the dx/dy deltas used for panning and for moving or resizing
        /// annotations. It is updated on every drag move, so each delta counts only the movement
        /// since the last event.
        /// </summary>
        private Point lastMouseLocation;

        /// <summary>
        /// Handle under the pointer, as found by SelectionHandles.HitTestHandle. It decides whether
        /// a drag or arrow key moves the selected annotation or resizes it from one side.
        /// </summary>
        private ResizeHandle activeResizeHandle;

        /// <summary>
        /// Zero-based index of the active page. Set it through SetCurrentPage when
        /// PageNumberChanged should fire; several layout paths also assign it directly.
        /// </summary>
        private int currentPage;

        /// <summary>
        /// -1 means no render is in progress. Values 0 to 19 give the cell where the five colored
        /// cells of the progress bar start; PaintRenderingProgress advances it on each paint.
        /// </summary>
        private int renderProgressStep = -1;

        /// <summary>
        /// Set between BeginContentUpdate and EndContentUpdate. PaintView returns at once, and
        /// several handlers skip Refresh, so batched changes repaint once at the end.
        /// </summary>
        private bool ignoreControlRefresh;

        /// <summary>
        /// The progress bar is drawn only when this value is RectangularProgressBar or higher.
        /// </summary>
        private PDFRenderingProgressDisplayMode renderingProgressDisplay;

        /// <summary>
        /// Color.Empty selects the built-in pale-to-strong red gradient; any other color fills all
        /// five cells.
        /// </summary>
        private Color renderingProgressColor;

        /// <summary>
        /// Scroll bar sizes, read once in the constructor. UpdateScrollSize uses them to decide
        /// when one scroll bar forces the other.
        /// </summary>
        private int horizontalScrollBarHeight;

        private int verticalScrollBarWidth;

        private double dpiX;

        private double dpiY;

        /// <summary>
        /// Cached pixel size of the whole document. An empty Size means the cache is stale, and the
        /// DocumentSize getter recomputes it. Code that changes zoom, layout, pages or rotation
        /// clears it before calling UpdateScrollSize.
        /// </summary>
        private Size documentSize;

        private int pageShadowWidth;

        private int pageShadowHeight;

        /// <summary>
        /// The requested layout. DocumentDefault defers to the document's own PageLayout through
        /// EffectivePageDisplayLayout.
        /// </summary>
        private PDFPageDisplayLayout pageDisplayLayout;

        /// <summary>
        /// Gap in pixels above, between and below pages. It is added both to the document height
        /// and to each page's top.
        /// </summary>
        private int verticalPageSpacing;

        private int horizontalPageSpacing;

        /// <summary>
        /// The setter turns negative values into 0.
        /// </summary>
        private int mouseWheelScrollDelta;

        /// <summary>
        /// Zoom in percent, where 100 is page points converted at the screen DPI. The Zoom setter
        /// clamps it to 1..5000; fit modes and marquee zoom assign it directly.
        /// </summary>
        private double zoom;

        /// <summary>
        /// For FitWidth, FitHeight and FitVisible, the zoom is recomputed from the client size on
        /// resize and after page rotation. Custom keeps the zoom that was set.
        /// </summary>
        private PDFZoomMode zoomMode;

        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
        private static extern int GetSystemMetrics(int index);

        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        public static extern short GetKeyState(short nVirtKey);

        #region Private Properties

        /// <summary>
        /// Gets or sets the selected PDF annotation.
        /// </summary>
        ///
        /// <value>
        /// The selected PDF annotation.
        /// </value>
        internal AnnotationRenderer SelectedAnnotation
        {
            // Setting the selection to the same view does nothing.
            set
            {
                if (this.selectedPDFAnnotationView != value)
                {
                    // A measure annotation is hidden while one of its ends is dragged (see
                    // OnMouseDown). Making the old selection visible here means deselecting it can
                    // never leave it hidden.
                    if (this.selectedPDFAnnotationView != null &&
                        this.selectedPDFAnnotationView.Annotation.Type == PDFAnnotationType.Measure)
                    {
                        this.selectedPDFAnnotationView.SetVisible(true);
                    }

                    this.selectedPDFAnnotationView = value;
                }
            }

            get { return this.selectedPDFAnnotationView; }
        }

        #endregion

        public event EventHandler<BeforeAnnotationAddEventArgs> BeforeAnnotationAdd;

        public event EventHandler<AfterAnnotationAddEventArgs> AfterAnnotationAdd;

        public event EventHandler<AfterAnnotationMoveEventArgs> AfterAnnotationMove;

        public event EventHandler<AfterAnnotationResizeEventArgs> AfterAnnotationResize;

        public event EventHandler<BeforeLinkExecuteEventArgs> BeforeLinkExecute;

        public event EventHandler<AfterLinkExecuteEventArgs> AfterLinkExecute;

        public event EventHandler<AnnotationClickEventArgs> AnnotationClick;

        public event EventHandler<AnnotationClickEventArgs> AnnotationDoubleClick;

        public event EventHandler<AnnotationContextMenuEventArgs> AnnotationContextMenu;

        public event EventHandler<AnnotationToolTipPopupEventArgs> AnnotationToolTipPopup;

        public event EventHandler<AnnotationToolTipDrawEventArgs> AnnotationToolTipDraw;

        [DefaultValue(true)]
        [Category("PDF Annotations")]
        [Description("Displays the annotations")]
        public bool ShowAnnotations
        {
            get { return this.showAnnotations; }
            set
            {
                if (this.showAnnotations != value)
                {
                    // Repaints only when the value really changes. Annotation views stay loaded
                    // either way; only hit-testing and painting read the flag.
                    this.showAnnotations = value;
                    this.Refresh();
                }
            }
        }

        [Category("PDF Annotations")]
        [DefaultValue(true)]
        [Description("Highlights the selected annotation")]
        public bool HighlightSelectedAnnotation
        {
            get { return this.highlightSelectedAnnotation; }
            set
            {
                if (this.highlightSelectedAnnotation != value)
                {
                    this.highlightSelectedAnnotation = value;
                    this.Refresh();
                }
            }
        }

        [Description("Controls the way the tooltips are displayed for annotations")]
        [Browsable(false)]
        [Category("PDF Annotations")]
        [DefaultValue(null)]
        public PDFAnnotationToolTip AnnotationToolTips
        {
            get { return this.annotationToolTips; }
            set
            {
                if (this.annotationToolTips != value)
                {
                    // Unhook the old settings object so its later property changes no longer
                    // restyle the shared tooltip.
                    if (this.annotationToolTips != null)
                    {
                        this.annotationToolTips.PropertyChanged -= new PropertyChangedEventHandler(this.AnnotationToolTips_PropertyChanged);
                    }

                    this.annotationToolTips = value;

                    // The current colors and owner-draw mode are copied once. From then on
                    // AnnotationToolTips_PropertyChanged keeps the ToolTip in sync.
                    if (this.annotationToolTips != null)
                    {
                        this.annotationToolTip.BackColor = this.annotationToolTips.BackColor;
                        this.annotationToolTip.ForeColor = this.annotationToolTips.ForeColor;
                        this.annotationToolTip.OwnerDraw = this.annotationToolTips.OwnerDraw;
                        this.annotationToolTips.PropertyChanged += new PropertyChangedEventHandler(this.AnnotationToolTips_PropertyChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Selects the specified annotation, or clears the selection when the
        /// annotation is null.
        /// </summary>
        ///
        /// <param name="annotation">The annotation.</param>
        ///
        /// <returns>
        /// True if the selection was changed, false otherwise.
        /// </returns>
        public bool SelectAnnotation(PDFAnnotation annotation)
        {
            // Returns false and changes nothing when no engine document is loaded or when the
            // annotation is not attached to a page.
            if (this.document == null ||
                this.document.GetEngineDocument() == null ||
                (annotation != null && annotation.Page == null))
            {
                return false;
            }

            if (annotation == null)
            {
                // Clearing walks every page, so no page keeps a stale SelectedAnnotation after the
                // view-level selection is gone.
                for (int i = 0; i < this.document.PageCount; i++)
                {
                    this.document.Pages[i].SelectedAnnotation = null;
                }

                this.SelectedAnnotation = null;
            }
            else
            {
                annotation.Page.SelectedAnnotation = annotation;
                // The view is found by position: the annotation's index in its page's collection
                // is also its index in that renderer's view list.
                // HandleAnnotationCollectionChanged keeps the two lists parallel. For example, the
                // third annotation of page 2 maps to pagesViews[2].GetAnnotationViews()[2].
                int pageIndex = this.document.Pages.IndexOf(annotation.Page);
                int annotationIndex = annotation.Page.Annotations.IndexOf(annotation);
                this.SelectedAnnotation = this.pagesViews[pageIndex].GetAnnotationViews()[annotationIndex];
            }

            // Repaints even when the same annotation was already selected. The return value only
            // tells whether the preconditions held.
            this.Refresh();

            return true;
        }

        #region Annotations

        /// <summary>
        /// Executes an annotation change operation.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">Collection changed event information.</param>
        internal void HandleAnnotationCollectionChanged(
            object sender,
            PDFCollectionChangedEventArgs<PDFAnnotation> e)
        {
            // Holds the annotation whose renderer must redraw its appearance. The change-type
            // checks below are separate ifs, not else-ifs, so an update to the Popup property that
            // also changed the appearance both toggles the popup and refreshes the drawing.
            PDFAnnotation updatedAnnotation = null;

            // show or hide the popup when its state changes
            if (e.ChangeType == ChangeType.ItemUpdate &&
                e.ChangedProperty == "Popup")
            {
                this.UpdatePopup(e.OldItem as PDFMarkupAnnotation);
            }

            // refresh the annotation when its appearance changed
            if (e.ChangeType == ChangeType.ItemUpdate &&
                e.OldItem.HasAppearanceChanged())
            {
                // Appearance changes reuse the existing view and only call RefreshAnnotation
                // further down.
                updatedAnnotation = e.OldItem;
            }

            // add the new annotation to the UI
            if (e.ChangeType == ChangeType.Insert ||
                e.ChangeType == ChangeType.Add)
            {
                // For Add and Insert, the new view goes in at the same index the annotation now
                // has in its page's collection, which keeps the view list parallel to
                // Page.Annotations.
                updatedAnnotation = e.NewItem;

                int pageIndex = this.Document.Pages.IndexOf(updatedAnnotation.Page);
                int annotationIndex = updatedAnnotation.Page.Annotations.IndexOf(updatedAnnotation);

                // The view is bound to both the annotation and its page renderer. The renderer
                // supplies the page placement used later for hit tests and offsets.
                AnnotationRenderer annotationView = new AnnotationRenderer(
                    updatedAnnotation,
                    this.pagesViews[pageIndex]);

                this.pagesViews[pageIndex].GetAnnotationViews().Insert(
                    annotationIndex,
                    annotationView);
            }

            // remove annotation from collection and remove the popup input
            if (e.ChangeType == ChangeType.Remove)
            {
                // Before the view goes away, any open popup window for the removed annotation is
                // closed by calling the close handler directly, with the popup as sender, just as
                // a click on its close button would.
                for (int i = 0; i < this.annotationPopupControls.Count; i++)
                {
                    if (this.annotationPopupControls[i].Annotation == e.OldItem)
                    {
                        this.PDFAnnotationPopup_OnCloseClick(
                            this.annotationPopupControls[i],
                            null);
                        break;
                    }
                }

                int pageIndex = this.Document.Pages.IndexOf(e.OldItem.Page);

                // e.Position is the index the annotation had before removal. Because the lists are
                // parallel, it is also the index of its view.
                this.pagesViews[pageIndex].GetAnnotationViews().RemoveAt(e.Position);

                // A markup annotation's /Popup entry points to a separate popup annotation on the
                // same page. Its view is matched by PDF object identity and removed as well, so no
                // orphaned popup view stays behind.
                PdfStreamObject popupObject = e.OldItem.GetDictionary().GetStreamObject("/Popup", null);

                if (popupObject != null)
                {
                    for (int i = 0; i < this.pagesViews[pageIndex].GetAnnotationViews().Count; i++)
                    {
                        if (this.pagesViews[pageIndex].GetAnnotationViews()[i].Annotation.GetPdfObject() == popupObject)
                        {
                            this.pagesViews[pageIndex].GetAnnotationViews().RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            // remove all annotations
            if (e.ChangeType == ChangeType.Clear)
            {
                // For Clear, e.Position carries the page index, and all views of that page are
                // dropped at once.
                this.pagesViews[e.Position].GetAnnotationViews().Clear();
            }

            // Only changes that affect drawing lead to a repaint. During BeginContentUpdate the
            // repaint is skipped and EndContentUpdate does it once.
            if ((updatedAnnotation != null) ||
                e.ChangeType == ChangeType.Remove ||
                e.ChangeType == ChangeType.Clear)
            {
                // refresh the updated annotation
                if (updatedAnnotation != null)
                {
                    // The page index is looked up again because an updated annotation may sit on
                    // any page, not just the current one.
                    int pageIndex = this.Document.Pages.IndexOf(updatedAnnotation.Page);

                    this.pagesViews[pageIndex].RefreshAnnotation(updatedAnnotation);
                }

                if (!this.ignoreControlRefresh)
                {
                    this.Refresh();
                }
            }

            if (e.ChangeType == ChangeType.Move)
            {
                // For Move, the view is found by annotation identity, not by old position, then
                // reinserted at e.Position. If no view matches, nothing is inserted and the list
                // is left as it was.
                AnnotationRenderer oldAnnotationView = null;
                int pageIndex = this.Document.Pages.IndexOf(e.OldItem.Page);

                for (int i = 0; i < this.pagesViews[pageIndex].GetAnnotationViews().Count; i++)
                {
                    if (this.pagesViews[pageIndex].GetAnnotationViews()[i].Annotation == e.OldItem)
                    {
                        oldAnnotationView = this.pagesViews[pageIndex].GetAnnotationViews()[i];
                        this.pagesViews[pageIndex].GetAnnotationViews().RemoveAt(i);
                        break;
                    }
                }

                if (oldAnnotationView != null)
                {
                    this.pagesViews[pageIndex].GetAnnotationViews().Insert(e.Position, oldAnnotationView);
                }

                if (!this.ignoreControlRefresh)
                {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Executes the tool tip annotation control property changed action.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">Property changed event information.</param>
        private void AnnotationToolTips_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.annotationToolTip.BackColor = this.annotationToolTips.BackColor;
            this.annotationToolTip.ForeColor = this.annotationToolTips.ForeColor;
            this.annotationToolTip.OwnerDraw = this.annotationToolTips.OwnerDraw;
        }

        /// <summary>
        /// Executes the tool tip draw action.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">Draw tool tip event information.</param>
        private void AnnotationToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Runs only when someone handles AnnotationToolTipDraw. The ToolTip draws itself only
            // when OwnerDraw is copied in as true from the settings object.
            if (this.AnnotationToolTipDraw != null)
            {
                PDFAnnotation annotation = this.annotationToolTip.Tag as PDFAnnotation;

                // The expanded contents are passed along so a custom drawer can paint the same
                // text the default tooltip would show.
                string text = this.annotationToolTips.ExpandContents(annotation);

                AnnotationToolTipDrawEventArgs args = new AnnotationToolTipDrawEventArgs(
                    annotation,
                    e.Bounds,
                    e.Graphics,
                    e.Font,
                    text);

                this.AnnotationToolTipDraw(this, args);
            }
        }


        /// <summary>
        /// Executes the tool tip pupup action.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="e">Popup event information.</param>
        private void AnnotationToolTip_Popup(object sender, PopupEventArgs e)
        {
            if (this.AnnotationToolTipPopup != null)
            {
                PDFAnnotation annotation = this.annotationToolTip.Tag as PDFAnnotation;

                // The subscriber gets the tooltip's proposed size and may cancel it or resize it.
                // Both results are copied back into the WinForms PopupEventArgs.
                AnnotationToolTipPopupEventArgs args =
                    new AnnotationToolTipPopupEventArgs(
                        annotation,
                        false,
                        e.ToolTipSize);

                this.AnnotationToolTipPopup(this, args);

                e.Cancel = args.Cancel;
                e.ToolTipSize = args.ToolTipSize;
            }
        }

        /// <summary>
        /// Displays the tool tip for the specified annotation at the
        /// specified location.
        /// </summary>
        ///
        /// <param name="annotation">The annotation.</param>
        /// <param name="displayLocation">The screen location.</param>
        private void ShowAnnotationToolTip(PDFAnnotation annotation, Point displayLocation)
        {
            // Shows the tooltip again only when it is hidden or belongs to a different annotation,
            // so mouse moves inside one annotation leave the tooltip in place.
            if (annotationToolTipShown == false ||
                this.annotationToolTip.Tag != annotation)
            {
                this.annotationToolTip.Tag = annotation;

                // The title and contents come from the AnnotationToolTips templates expanded for
                // this annotation, so this method requires annotationToolTips to be non-null.
                this.annotationToolTip.ToolTipTitle = this.annotationToolTips.ExpandTitle(annotation);

                string text = this.annotationToolTips.ExpandContents(annotation);

                // An annotation with no contents falls back to showing its title as the body text.
                if (text == "")
                {
                    text = this.annotationToolTip.ToolTipTitle;
                }

                // Form field widgets show no title. Their body is the field's own Tooltip text,
                // replacing the expanded contents.
                PDFFieldWidget widget = annotation as PDFFieldWidget;

                // if widget annotation, then do not show the default tooltip title
                if (widget != null)
                {
                    this.annotationToolTip.ToolTipTitle = "";
                    text = widget.Field.Tooltip;
                }

                int pageIndex = this.Document.Pages.IndexOf(annotation.Page);

                PointF lowerLeft = new PointF(
                    (float)annotation.PDFRectangle.LLX,
                    (float)annotation.PDFRectangle.LLY);

                switch (annotation.Page.Rotation)
                {
                    case PDFPageRotation.Rotate0Degrees:
                        lowerLeft = new PointF(
                    (float)annotation.PDFRectangle.LLX,
                    (float)annotation.PDFRectangle.LLY);
                        break;
                    case PDFPageRotation.Rotate90Degrees:
                        lowerLeft = new PointF(
                    (float)annotation.PDFRectangle.URX,
                    (float)annotation.PDFRectangle.LLY);
                        break;
                    case PDFPageRotation.Rotate180Degrees:
                        lowerLeft = new PointF(
                    (float)annotation.PDFRectangle.URX,
                    (float)annotation.PDFRectangle.URY);
                        break;
                    case PDFPageRotation.Rotate270Degrees:
                        lowerLeft = new PointF(
                    (float)annotation.PDFRectangle.LLX,
                    (float)annotation.PDFRectangle.URY);
                        break;
                    default:
                        break;
                }

                PDFPoint pdfPoint = new PDFPoint(lowerLeft);

                this.ConvertPDFPointToScreenPoint(pageIndex, pdfPoint);

                // The tooltip appears at the client location passed in by the caller, which is the
                // current mouse position from OnMouseMove.
                this.annotationToolTip.Show(
                    text,
                    this,
                    displayLocation);

                annotationToolTipShown = true;
            }
        }

        /// <summary>
        /// Hides all annotation tool tip windows.
        /// </summary>
        private void HideAnnotationToolTip()
        {
            // Clearing the Tag makes the next ShowAnnotationToolTip show again, even for the same
            // annotation.
            this.annotationToolTip.Tag = null;
            this.annotationToolTip.Hide(this);
            annotationToolTipShown = false;
        }

        /// <summary>
        /// Shows or hides the popup of an annotation depending on its open state.
        /// </summary>
        ///
        /// <param name="annotation">The annotation.</param>
        private void UpdatePopup(PDFMarkupAnnotation annotation)
        {
            // The open state is read from the /Open key of the annotation's /Popup dictionary,
            // with false as the default.
            PdfDictionary popupDictionary = annotation.GetDictionary().GetSubDictionary("/Popup", null);

            if (popupDictionary.GetBool("/Open", false))
            {
                // In single-page layout, popups for pages other than the displayed one are not
                // opened, because their page is not on screen.
                int pageIndex = this.Document.Pages.IndexOf(annotation.Page);

                // when open popup for markup annotation need to check current view
                if (this.EffectivePageDisplayLayout == PDFPageDisplayLayout.SinglePage &&
                    this.PageNumber != pageIndex)
                {
                    return;
                }

                this.ShowPopup(annotation);
            }
            else
            {
                // Searches from the end and closes only the first window found for this
                // annotation, through HidePopup.
                for (int i = this.annotationPopupControls.Count - 1; i >= 0; i--)
                {
                    if (this.annotationPopupControls[i].Annotation == annotation)
                    {
                        this.HidePopup(this.annotationPopupControls[i]);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a new popup.
        /// </summary>
        ///
        /// <param name="annotation">The annotation.</param>
        private void ShowPopup(PDFMarkupAnnotation annotation)
        {
            // The popup's geometry comes from its own /Rect entry in PDF points, not from the
            // parent annotation's rectangle.
            int pageIndex = this.Document.Pages.IndexOf(annotation.Page);
            PdfDictionary popupResourceDictionary =
                annotation.GetDictionary().GetSubDictionary("/Popup", null);

            PdfArray array =
                popupResourceDictionary["/Rect"] as PdfArray;
            PdfRectangle pdfRect = array.ToRectangle();

            RectangleF rect = new RectangleF(
                (float)pdfRect.LLX,
                (float)pdfRect.LLY,
                (float)pdfRect.Width,
                (float)pdfRect.Height);

            // Converts points to pixels at a fixed 96 per inch with rounding. For example, a 180
            // by 120 point rectangle gives 180*96/72+0.5 = 240.5, truncated to 240, and 160
            // pixels.
            Size size = new Size(
                (int)((rect.Width * 96 / 72) + 0.5),
                (int)((rect.Height * 96 / 72) + 0.5));

            // For 90 and 270 degree pages, the rectangle's width and height are swapped and its
            // origin is shifted, so the popup keeps its on-screen shape after rotation. At 180
            // degrees only the origin moves.
            switch (annotation.Page.Rotation)
            {
                case PDFPageRotation.Rotate90Degrees:
                    rect = new RectangleF(
                        (float)pdfRect.LLX,
                        (float)pdfRect.URY,
                        (float)pdfRect.Height,
                        (float)pdfRect.Width);

                    size = new Size(
                        (int)((rect.Height * 96 / 72) + 0.5),
                        (int)((rect.Width * 96 / 72) + 0.5));
                    break;
                case PDFPageRotation.Rotate180Degrees:
                    rect = new RectangleF(
                        (float)(pdfRect.LLX - pdfRect.Width),
                        (float)pdfRect.URY,
                        (float)pdfRect.Width,
                        (float)pdfRect.Height);

                    size = new Size(
                        (int)((rect.Width * 96 / 72) + 0.5),
                        (int)((rect.Height * 96 / 72) + 0.5));
                    break;
                case PDFPageRotation.Rotate270Degrees:
                    rect = new RectangleF(
                        (float)(pdfRect.LLX - pdfRect.Height),
                        (float)(pdfRect.URY - pdfRect.Width),
                        (float)pdfRect.Height,
                        (float)pdfRect.Width);

                    size = new Size(
                        (int)((rect.Height * 96 / 72) + 0.5),
                        (int)((rect.Width * 96 / 72) + 0.5));
                    break;
                default:

                    break;
            }

            // The rotated rectangle is mapped to client coordinates on the annotation's own page.
            Rectangle popupRectangle =
                this.ConvertPDFRectangleToScreenRectangle(pageIndex, new PDFRectangle(rect));

            // Clamps the size so the popup is at most one pixel smaller than the client area in
            // each direction.
            if (size.Width >= this.ClientRectangle.Width - 1)
            {
                size.Width = this.ClientRectangle.Width - 1;
            }

            if (size.Height >= this.ClientRectangle.Height - 1)
            {
                size.Height = this.ClientRectangle.Height - 1;
            }

            // Then shifts it left or up so it stays inside. With a client width of 800, X at 700
            // and width 240, 940 >= 799, so X becomes 799 - 240 = 559.
            if (popupRectangle.X + size.Width >= this.ClientRectangle.Width - 1)
            {
                popupRectangle.X = this.ClientRectangle.Width - 1 - size.Width;
            }

            if (popupRectangle.Y + size.Height >= this.ClientRectangle.Height - 1)
            {
                popupRectangle.Y = this.ClientRectangle.Height - 1 - size.Height;
            }

            // The control takes the current zoom, then binds to the annotation. A null
            // PageAnnotation after binding means it found nothing to show, so it is disposed
            // unused.
            AnnotationPopup popupControl = new AnnotationPopup();
            popupControl.Zoom = this.Zoom;
            popupControl.Annotation = annotation;

            if (popupControl.PageAnnotation != null)
            {
                popupControl.Location = popupRectangle.Location;
                popupControl.Size = size;
                popupControl.Visible = true;
                // These handlers are removed again in HidePopup and
                // PDFAnnotationPopup_OnCloseClick before disposal, so a closed popup keeps no
                // reference to this control.
                popupControl.Closed += new EventHandler<EventArgs>(this.PDFAnnotationPopup_OnCloseClick);
                popupControl.Collapsed += new EventHandler<EventArgs>(this.PDFAnnotationPopup_OnContentChanged);
                popupControl.Expanded += new EventHandler<EventArgs>(this.PDFAnnotationPopup_OnContentChanged);

                this.Controls.Add(popupControl);
                // Child index 0 is the top of the WinForms z-order, so the popup is drawn above
                // other child controls such as an open field editor.
                this.Controls.SetChildIndex(popupControl, 0);

                // Focus goes to the popup's editor so the user can type a reply right away.
                popupControl.FocusLastEditor();

                // Tracked so UpdatePopup and annotation removal can find and close this window
                // later.
                this.annotationPopupControls.Add(popupControl);

                this.Refresh();
            }
            else
            {
                popupControl.Dispose();
            }
        }

        /// <summary>
        /// Hides the popup window for the specified annotation.
        /// </summary>
        ///
        /// <param name="popupControl">The popup control.</param>
        private void HidePopup(AnnotationPopup popupControl)
        {
            // Used when the annotation's open state turns false. Unlike the close-button path, it
            // calls Reset on the popup and does not repaint the view.
            popupControl.Closed -= new EventHandler<EventArgs>(this.PDFAnnotationPopup_OnCloseClick);
            popupControl.Collapsed -= new EventHandler<EventArgs>(this.PDFAnnotationPopup_OnContentChanged);
            popupControl.Expanded -= new EventHandler<EventArgs>(this.PDFAnnotationPopup_OnContentChanged);

            this.annotationPopupControls.Remove(popupControl);

            this.Controls.Remove(popupControl);

            // Reset runs after removal from Controls and before Dispose.
            popupControl.Reset();

            popupControl.Dispose();
        }

        /// <summary>
        /// Executes the close click action.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="args">Event information.</param>
        private void PDFAnnotationPopup_OnCloseClick(object sender, EventArgs args)
        {
            // Serves as the popup's Closed handler and is also called directly when an annotation
            // is removed. In both cases the sender must be the AnnotationPopup.
            AnnotationPopup popup = sender as AnnotationPopup;
            popup.Closed -= new EventHandler<EventArgs>(this.PDFAnnotationPopup_OnCloseClick);
            popup.Collapsed -= new EventHandler<EventArgs>(this.PDFAnnotationPopup_OnContentChanged);
            popup.Expanded -= new EventHandler<EventArgs>(this.PDFAnnotationPopup_OnContentChanged);

            // Unsubscribed, untracked and removed from Controls before disposal, so the closed
            // window is not painted or found again.
            this.annotationPopupControls.Remove(popup);

            this.Controls.Remove(popup);

            // Clearing Annotation detaches the control from the annotation before the control is
            // disposed.
            popup.Annotation = null;

            popup.Dispose();

            this.Refresh();
        }

        /// <summary>
        /// Executes the content changed action.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="args">Event information to send to registered event
        /// handlers.</param>
        private void PDFAnnotationPopup_OnContentChanged(object sender, EventArgs args)
        {
            // Collapsing or expanding a popup changes what it covers, so the whole view is
            // repainted.
            this.Refresh();
        }

        /// <summary>
        /// Adds the specified annotation to the document.
        /// </summary>
        ///
        /// <param name="annotation">The annotation.</param>
        private void AddAnnotation(PDFAnnotation annotation)
        {
            // BeforeAnnotationAdd can veto the add. Without subscribers the annotation is always
            // added.
            bool cancelEvent = false;

            if (this.BeforeAnnotationAdd != null)
            {
                BeforeAnnotationAddEventArgs eventArgs = new BeforeAnnotationAddEventArgs(annotation);

                this.BeforeAnnotationAdd(this, eventArgs);

                cancelEvent = eventArgs.Cancel;
            }

            if (cancelEvent == false)
            {
                // Annotations are always added to the current page, this.Page, which is also the
                // page each Add* helper passed to SetPage.
                this.Page.Annotations.Add(annotation);

                if (this.AfterAnnotationAdd != null)
                {
                    AfterAnnotationAddEventArgs eventArgs = new AfterAnnotationAddEventArgs(annotation);

                    this.AfterAnnotationAdd(this, eventArgs);
                }
            }
            else
            {
                // On cancel, the page link set by the Add* helper is cleared.
                // AddFreeTextAnnotation checks Page != null afterwards to tell whether the add
                // went through.
                annotation.Page = null;
            }
        }

        /// <summary>
        /// Adds a text annotation to the document.
        /// </summary>
        ///
        /// <param name="point">The point.</param>
        private void AddTextAnnotation(PDFPoint point)
        {
            // Display coordinates account for page rotation, and DisplayRectangle below is
            // expressed in that space, so the icon lands where the user clicked.
            point = this.Page.ToDisplayPoint(point);

            PDFTextAnnotation textAnnotation = new PDFTextAnnotation();
            textAnnotation.SetPage(this.Page);
            // Text annotation icons are created 20 by 20 units with their corner at the click
            // point.
            textAnnotation.DisplayRectangle = new DisplayRectangle(point.X, point.Y, 20, 20);
            // The icon's rotation follows the page rotation, cast between the two enums.
            textAnnotation.Rotation = (PDFRotationMode)this.Page.Rotation;

            this.AddAnnotation(textAnnotation);
        }

        /// <summary>
        /// Adds a file attachment annotation to the document.
        /// </summary>
        ///
        /// <param name="point">The point.</param>
        private void AddFileAttachmentAnnotation(PDFPoint point)
        {
            // Same placement as text annotations: display coordinates, a 20 by 20 box, and the
            // page's rotation.
            point = this.Page.ToDisplayPoint(point);

            PDFFileAttachmentAnnotation fileAttachmentAnnotation = new PDFFileAttachmentAnnotation();
            fileAttachmentAnnotation.SetPage(this.Page);
            fileAttachmentAnnotation.DisplayRectangle = new DisplayRectangle(point.X, point.Y, 20, 20);
            fileAttachmentAnnotation.Rotation = (PDFRotationMode)this.Page.Rotation;

            this.AddAnnotation(fileAttachmentAnnotation);
        }

        /// <summary>
        /// Adds a stamp annotation to the document.
        /// </summary>
        ///
        /// <param name="point">The point.</param>
        private void AddStampAnnotation(PDFPoint point)
        {
            point = this.Page.ToDisplayPoint(point);

            PDFStampAnnotation stampAnnotation = new PDFStampAnnotation();
            stampAnnotation.SetPage(this.Page);
            // Stamps start as a 90 by 30 box at the click point in display coordinates.
            stampAnnotation.DisplayRectangle = new DisplayRectangle(point.X, point.Y, 90, 30);
            stampAnnotation.Rotation = (PDFRotationMode)this.Page.Rotation;

            this.AddAnnotation(stampAnnotation);
        }

        /// <summary>
        /// Adds a barcode annotation to the document.
        /// </summary>
        ///
        /// <param name="point">The point.</param>
        private void AddBarcodeAnnotation(PDFPoint point)
        {
            point = this.Page.ToDisplayPoint(point);

            PDFBarcodeAnnotation barcodeAnnotation = new PDFBarcodeAnnotation();
            barcodeAnnotation.SetPage(this.Page);
            // Barcodes use the same 90 by 30 starting box as stamps.
            barcodeAnnotation.DisplayRectangle = new DisplayRectangle(point.X, point.Y, 90, 30);
            barcodeAnnotation.Rotation = (PDFRotationMode)this.Page.Rotation;
            this.AddAnnotation(barcodeAnnotation);
        }

        /// <summary>
        /// Adds a rectangle annotation to the document.
        /// </summary>
        ///
        /// <param name="point1">First point.</param>
        /// <param name="point2">Second point.</param>
        private void AddRectangleAnnotation(PDFPoint point1, PDFPoint point2)
        {
            // A drag with zero width or zero height, including a plain click, creates no
            // rectangle.
            if ((point1.X == point2.X) || (point1.Y == point2.Y))
            {
                return;
            }

            PDFRectangleAnnotation rectangleAnnotation = new PDFRectangleAnnotation();
            // The border color comes from the control defaults. Only the RGB channels are used;
            // alpha is dropped.
            rectangleAnnotation.Color = new PDFRgbColor(this.defaultRectangleAnnotationBorderColor.R, this.defaultRectangleAnnotationBorderColor.G, this.defaultRectangleAnnotationBorderColor.B);
            // A transparent default interior leaves InteriorColor unset, so the rectangle is
            // outline only.
            if (!this.defaultRectangleAnnotationInteriorColor.Equals(Color.Transparent))
            {
                rectangleAnnotation.InteriorColor = new PDFRgbColor(this.defaultRectangleAnnotationInteriorColor.R, this.defaultRectangleAnnotationInteriorColor.G, this.defaultRectangleAnnotationInteriorColor.B);
            }
            rectangleAnnotation.BorderWidth = this.defaultRectangleAnnotationBorderWidth;
            rectangleAnnotation.SetPage(this.Page);
            // The rectangle is built from the two drag corners in PDF page coordinates.
            rectangleAnnotation.PDFRectangle = new PDFRectangle(point1, point2);

            this.AddAnnotation(rectangleAnnotation);
        }

        /// <summary>
        /// Adds an ellipse annotation to the document.
        /// </summary>
        ///
        /// <param name="point1">First point.</param>
        /// <param name="point2">Second point.</param>
        private void AddEllipseAnnotation(PDFPoint point1, PDFPoint point2)
        {
            // Ellipses take their border color, optional interior color and width from the ellipse
            // defaults, in the same way as rectangles.
            PDFEllipseAnnotation ellipseAnnotation = new PDFEllipseAnnotation();
            ellipseAnnotation.Color = new PDFRgbColor(this.defaultEllipseAnnotationBorderColor.R, this.defaultEllipseAnnotationBorderColor.G, this.defaultEllipseAnnotationBorderColor.B);
            if (!this.defaultEllipseAnnotationInteriorColor.Equals(Color.Transparent))
            {
                ellipseAnnotation.InteriorColor = new PDFRgbColor(this.defaultEllipseAnnotationInteriorColor.R, this.defaultEllipseAnnotationInteriorColor.G, this.defaultEllipseAnnotationInteriorColor.B);
            }
            ellipseAnnotation.BorderWidth = this.defaultEllipseAnnotationBorderWidth;
            ellipseAnnotation.SetPage(this.Page);
            ellipseAnnotation.PDFRectangle = new PDFRectangle(point1, point2);

            this.AddAnnotation(ellipseAnnotation);
        }

        /// <summary>
        /// Adds a link annotation to the document.
        /// </summary>
        ///
        /// <param name="point1">First point.</param>
        /// <param name="point2">Second point.</param>
        private void AddLinkAnnotation(PDFPoint point1, PDFPoint point2)
        {
            PDFLinkAnnotation linkAnnotation = new PDFLinkAnnotation();
            linkAnnotation.SetPage(this.Page);
            // The link covers the dragged rectangle; its action is left unset.
            linkAnnotation.PDFRectangle = new PDFRectangle(point1, point2);

            this.AddAnnotation(linkAnnotation);
        }

        /// <summary>
        /// Adds a line annotation to the document.
        /// </summary>
        ///
        /// <param name="point1">First point.</param>
        /// <param name="point2">Second point.</param>
        private void AddLineAnnotation(PDFPoint point1, PDFPoint point2)
        {
            // A line is rejected only when both ends coincide. A purely horizontal or vertical
            // line is valid, unlike a zero-height rectangle.
            if ((point1.X == point2.X) && (point1.Y == point2.Y))
            {
                return;
            }

            PDFLineAnnotation lineAnnotation = new PDFLineAnnotation();
            lineAnnotation.SetPage(this.Page);
            // The two drag points become the line's end points directly.
            lineAnnotation.SetLinePoints(point1, point2);

            this.AddAnnotation(lineAnnotation);
        }

        /// <summary>
        /// Adds a measure annotation to the document.
        /// </summary>
        ///
        /// <param name="point1">First point.</param>
        /// <param name="point2">Second point.</param>
        private void AddMeasureAnnotation(PDFPoint point1, PDFPoint point2)
        {
            // Same zero-length rule as lines.
            if ((point1.X == point2.X) && (point1.Y == point2.Y))
            {
                return;
            }

            PDFMeasureAnnotation measureAnnotation = new PDFMeasureAnnotation();
            measureAnnotation.SetPage(this.Page);
            // Measure annotations also get a bounding rectangle from the two points, the page
            // rotation, and the default scale before their end points are set.
            measureAnnotation.Rotation = (PDFRotationMode)this.Page.Rotation;
            measureAnnotation.PDFRectangle = new PDFRectangle(point1, point2);
            measureAnnotation.ScaleAndUnit = this.defaultMeasureAnnotationScaleAndUnit;
            measureAnnotation.SetLinePoints(point1, point2);

            this.AddAnnotation(measureAnnotation);
        }

        /// <summary>
        /// Adds a text markup annotation to the document.
        /// </summary>
        ///
        /// <param name="point1">First point.</param>
        /// <param name="point2">Second point.</param>
        /// <param name="type">Type of the.</param>
        private void AddTextMarkupAnnotation(PDFPoint point1, PDFPoint point2, PDFTextMarkupType type)
        {
            // The markup type chooses the subclass. Only Highlight gets the default color;
            // underline, strike-out and squiggly keep their own defaults.
            PDFTextMarkupAnnotation textMarkupAnnotation = null;

            switch (type)
            {
                case PDFTextMarkupType.Highlight:
                    textMarkupAnnotation = new PDFHighlightAnnotation();
                    textMarkupAnnotation.Color = new PDFRgbColor(this.defaultHighlightAnnotationColor.R, this.defaultHighlightAnnotationColor.G, this.defaultHighlightAnnotationColor.B);
                    break;
                case PDFTextMarkupType.Underline:
                    textMarkupAnnotation = new PDFUnderlineAnnotation();
                    break;
                case PDFTextMarkupType.StrikeOut:
                    textMarkupAnnotation = new PDFStrikeOutAnnotation();
                    break;
                case PDFTextMarkupType.Squiggly:
                    textMarkupAnnotation = new PDFSquigglyAnnotation();
                    break;
            }

            // Normalizes the two drag corners into lower-left and upper-right, whatever direction
            // the user dragged.
            double lowerLeftX = (point1.X < point2.X) ? point1.X : point2.X;

            double lowerLeftY = (point1.Y < point2.Y) ? point1.Y : point2.Y;

            double upperRightX = (point1.X < point2.X) ? point2.X : point1.X;

            double upperRightY = (point1.Y < point2.Y) ? point2.Y : point1.Y;

            double[] quadPoints = null;

            // Quad points are four corners as eight numbers. The starting corner and the order
            // turn with the page rotation. For a 0 degree page, dragging from (10,20) to (110,40)
            // gives {10,20, 110,20, 110,40, 10,40}.
            switch (this.Page.Rotation)
            {
                case PDFPageRotation.Rotate0Degrees:
                    quadPoints = new double[8] { lowerLeftX, lowerLeftY, upperRightX, lowerLeftY, upperRightX, upperRightY, lowerLeftX, upperRightY };
                    break;
                case PDFPageRotation.Rotate90Degrees:
                    quadPoints = new double[8] { upperRightX, lowerLeftY, upperRightX, upperRightY, lowerLeftX, upperRightY, lowerLeftX, lowerLeftY };
                    break;
                case PDFPageRotation.Rotate180Degrees:
                    quadPoints = new double[8] { upperRightX, upperRightY, lowerLeftX, upperRightY, lowerLeftX, lowerLeftY, upperRightX, lowerLeftY };
                    break;
                case PDFPageRotation.Rotate270Degrees:
                    quadPoints = new double[8] { lowerLeftX, upperRightY, lowerLeftX, lowerLeftY, upperRightX, lowerLeftY, upperRightX, upperRightY };
                    break;
                default:
                    break;
            }

            // Page, rotation and quad points are set before AddAnnotation, so BeforeAnnotationAdd
            // subscribers see the finished geometry.
            textMarkupAnnotation.SetPage(this.Page);
            textMarkupAnnotation.Rotation = (PDFRotationMode)this.Page.Rotation;
            textMarkupAnnotation.QuadPoints = quadPoints;

            this.AddAnnotation(textMarkupAnnotation);
        }

        /// <summary>
        /// Adds an ink annotation to the document.
        /// </summary>
        ///
        /// <param name="list">The list of points.</param>
        private void AddInkAnnotation(List<PDFPoint> list)
        {
            // Ink color and width come from the defaults. The RGB channels become Color and the
            // alpha channel becomes Opacity.
            PDFInkAnnotation inkAnnotation = new PDFInkAnnotation();
            inkAnnotation.Color = new PDFRgbColor(this.defaultInkAnnotationColor.R, this.defaultInkAnnotationColor.G, this.defaultInkAnnotationColor.B);
            // Alpha 0..255 maps to a 0..100 opacity percentage; for example, A = 128 gives about
            // 50.2.
            inkAnnotation.Opacity = (this.defaultInkAnnotationColor.A / 255.0) * 100;
            inkAnnotation.InkWidth = this.defaultInkAnnotationWidth;
            inkAnnotation.SetPage(this.Page);

            // The tool's points are flattened into one x,y array, so three points become six
            // doubles. All of them form a single stroke.
            double[] inkPoints = new double[list.Count * 2];

            for (int i = 0; i < list.Count; i++)
            {
                inkPoints[2 * i] = list[i].X;
                inkPoints[(2 * i) + 1] = list[i].Y;
            }

            inkAnnotation.Points.Add(inkPoints);

            this.AddAnnotation(inkAnnotation);
        }

        /// <summary>
        /// Adds a polygon annotation to the document.
        /// </summary>
        ///
        /// <param name="list">The list of points.</param>
        ///
        /// <returns>
        /// True if it succeeds, false if it fails.
        /// </returns>
        private bool AddPolygonAnnotation(List<PDFPoint> list)
        {
            // Returns true only when the polygon was closed and handed to AddAnnotation. OnMouseUp
            // keeps the tool drawing while this is false.
            bool retVal = false;

            // More than three points are needed because the closing click repeats the first
            // vertex. For example, a triangle clicked as A, B, C, A gives a count of 4.
            if (list.Count > 3)
            {
                PDFPoint start = list[0];
                PDFPoint end = list[list.Count - 1];

                // The polygon counts as closed when the last point is within 4 units of the first
                // in both X and Y. Otherwise false is returned and drawing goes on.
                if (Math.Abs(start.X - end.X) <= 4 && Math.Abs(start.Y - end.Y) <= 4)
                {
                    // Closed, even if BeforeAnnotationAdd cancels the add afterwards, so the tool
                    // is dropped either way.
                    retVal = true;

                    // The closing point is dropped before copying, so the stored vertices do not
                    // repeat the start.
                    list.Remove(end);

                    PDFPolygonAnnotation polygonAnnotation = new PDFPolygonAnnotation();
                    // Polygons use a fixed red border of width 1, not the rectangle or ellipse
                    // defaults.
                    polygonAnnotation.Color = new PDFRgbColor(255, 0, 0);
                    polygonAnnotation.Border.Width = 1;
                    polygonAnnotation.SetPage(this.Page);
                    double[] refpoints = new double[(list.Count) * 2];

                    for (int i = 0; i < list.Count; i++)
                    {
                        refpoints[2 * i] = list[i].X;
                        refpoints[(2 * i) + 1] = list[i].Y;
                    }

                    polygonAnnotation.Points = refpoints;

                    this.AddAnnotation(polygonAnnotation);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds a polyline annotation to the document.
        /// </summary>
        ///
        /// <param name="list">The list of points.</param>
        ///
        /// <returns>
        /// True if it succeeds, false if it fails.
        /// </returns>
        private bool AddPolylineAnnotation(List<PDFPoint> list)
        {
            // Returns true when at least three points were handed to AddAnnotation, even if the
            // add was cancelled.
            bool retVal = false;

            // Fewer than three points create nothing, so a polyline started with a single segment
            // is dropped.
            if (list.Count > 2)
            {
                retVal = true;
                PDFPolyLineAnnotation polylineAnnotation = new PDFPolyLineAnnotation();
                polylineAnnotation.Color = new PDFRgbColor(255, 0, 0);
                polylineAnnotation.Border.Width = 1;
                polylineAnnotation.SetPage(this.Page);
                double[] refpoints = new double[(list.Count) * 2];

                for (int i = 0; i < list.Count; i++)
                {
                    refpoints[2 * i] = list[i].X;
                    refpoints[(2 * i) + 1] = list[i].Y;
                }

                polylineAnnotation.Points = refpoints;

                this.AddAnnotation(polylineAnnotation);
            }

            return retVal;
        }

        /// <summary>
        /// Adds a polyline measure annotation to the document.
        /// </summary>
        ///
        /// <param name="list">The list of points.</param>
        ///
        /// <returns>
        /// True if it succeeds, false if it fails.
        /// </returns>
        private bool AddPolyMeasureAnnotation(List<PDFPoint> list)
        {
            // Same point-count rule as polylines, plus the default scale and unit so the total
            // length can be labelled.
            bool retVal = false;

            if (list.Count > 2)
            {
                retVal = true;
                PDFPolyMeasureAnnotation polyMeasureAnnotation = new PDFPolyMeasureAnnotation();
                polyMeasureAnnotation.Color = new PDFRgbColor(255, 0, 0);
                polyMeasureAnnotation.Border.Width = 1;
                polyMeasureAnnotation.ScaleAndUnit = this.defaultMeasureAnnotationScaleAndUnit;
                polyMeasureAnnotation.SetPage(this.Page);

                double[] refpoints = new double[(list.Count) * 2];

                for (int i = 0; i < list.Count; i++)
                {
                    refpoints[2 * i] = list[i].X;
                    refpoints[(2 * i) + 1] = list[i].Y;
                }

                polyMeasureAnnotation.Points = refpoints;

                this.AddAnnotation(polyMeasureAnnotation);
            }

            return retVal;
        }

        /// <summary>
        /// Adds a free text annotation to the document.
        /// </summary>
        ///
        /// <param name="point1">First point.</param>
        /// <param name="point2">Second point.</param>
        private void AddFreeTextAnnotation(PDFPoint point1, PDFPoint point2)
        {
            PDFRectangle rect = new PDFRectangle(point1, point2);
            // Rejected only when both sides are under 1 unit, so a very thin but long strip is
            // still accepted.
            if (rect.Width < 1 && rect.Height < 1)
            {
                // Skip adding the annotation if the rectanlge is not valid.
                return;
            }

            // Page, rectangle and rotation are set before AddAnnotation, so subscribers see the
            // final placement.
            PDFFreeTextAnnotation freeTextAnnotation = new PDFFreeTextAnnotation();
            freeTextAnnotation.SetPage(this.Page);
            freeTextAnnotation.PDFRectangle = rect;
            freeTextAnnotation.Rotation = (PDFRotationMode)this.Page.Rotation;
            this.AddAnnotation(freeTextAnnotation);

            // A non-null Page means AddAnnotation did not cancel. A new free text annotation then
            // opens an editor at once so the user can type its text.
            if (freeTextAnnotation.Page != null)
            {
                // The annotation is wrapped in a FreeTextBoxField loaded from the same PDF object,
                // so the text editor can treat it like a multiline text field.
                FreeTextBoxField acroForm = new FreeTextBoxField("FreeTextAnnotation", freeTextAnnotation);
                acroForm.LoadPdfObject(freeTextAnnotation.GetPdfObject());

                acroForm.Multiline = true;

                PDFFieldWidget widget = new PDFFieldWidget(freeTextAnnotation.GetPdfObject());
                widget.Rotation = (PDFRotationMode)this.Page.Rotation;
                acroForm.Widgets.Add(widget);
                acroForm.Widgets[1].SetPage(this.Page);

                // The editor starts with the annotation's current contents, scaled by the zoom
                // ratio. For example, 150 percent gives a Scale of 1.5.
                PdfTextBoxEditor editBox = new PdfTextBoxEditor();
                editBox.PageView = this;
                editBox.FieldWidget = acroForm.Widgets[1];
                editBox.Text = freeTextAnnotation.Contents;
                editBox.Scale = this.Zoom / 100.0;
                editBox.Visible = true;
                editBox.Spacing = this.dpiX;

                // The one-argument overload converts on the current page, which is the page the
                // annotation was just added to.
                Rectangle rectangle = this.ConvertPDFRectangleToScreenRectangle(freeTextAnnotation.PDFRectangle);
                editBox.Location = rectangle.Location;
                editBox.Size = rectangle.Size;

                // Committing the edit routes to PDFControl_OnControlExit, which writes the text
                // back and disposes the editor.
                editBox.AddEditCommitted(new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit));
                this.Controls.Add(editBox);
                editBox.Focus();

                // Stored as the single active editor. OnMouseDown and OnResize close it before
                // anything else happens.
                this.editBox = editBox;
            }
        }

        /// <summary>
        /// Activates a PDF link that is processed when the user clicks on the
        /// link.
        /// </summary>
        ///
        /// <param name="linkAnnotation">The link annotation.</param>
        private void ActivateLinkAnnotation(PDFLinkAnnotation linkAnnotation)
        {
            // Links run only in PanAndScan, None and TextSelect modes, so clicking a link while
            // authoring annotations or fields does not navigate.
            if (this.workMode == UserInteractiveWorkMode.PanAndScan ||
                this.workMode == UserInteractiveWorkMode.None ||
                this.workMode == UserInteractiveWorkMode.TextSelect)
            {
                // Named destinations are resolved lazily. A GoTo action that has only a
                // destination name gets its page destination looked up through the document's name
                // tree and stored in Destination for later clicks.
                if (linkAnnotation.Action != null && linkAnnotation.Action.Type == PDFActionType.GoTo)
                {
                    if (linkAnnotation.Action.Type == PDFActionType.GoTo)
                    {
                        PDFGoToAction goToAction = linkAnnotation.Action as PDFGoToAction;

                        if (goToAction.Destination == null)
                        {
                            goToAction.Destination =
                                PdfNameTreeReader.FindNamedDestination(
                                this.Document,
                                goToAction.DestinationName) as PDFPageDestination;
                        }
                    }

                    if (linkAnnotation.Action.Type == PDFActionType.RemoteGoTo)
                    {
                        PDFRemoteGoToAction goToAction = linkAnnotation.Action as PDFRemoteGoToAction;

                        if (goToAction.Destination == null)
                        {
                            goToAction.Destination =
                                PdfNameTreeReader.FindNamedDestination(
                                this.Document,
                                goToAction.DestinationName) as PDFRemotePageDestination;
                        }
                    }
                }

                // BeforeLinkExecute can cancel. When cancelled, neither the action nor
                // AfterLinkExecute runs.
                bool cancelEvent = false;

                if (this.BeforeLinkExecute != null)
                {
                    BeforeLinkExecuteEventArgs eventArgs = new BeforeLinkExecuteEventArgs(linkAnnotation);
                    this.BeforeLinkExecute(this, eventArgs);

                    cancelEvent = eventArgs.Cancel;
                }

                if (cancelEvent == false)
                {
                    // A link without an action still raises AfterLinkExecute, so handlers can
                    // implement custom behavior.
                    if (linkAnnotation.Action != null)
                    {
                        linkAnnotation.Action.Execute(this.Document, this);
                    }

                    if (this.AfterLinkExecute != null)
                    {
                        AfterLinkExecuteEventArgs eventArgs = new AfterLinkExecuteEventArgs(linkAnnotation);
                        this.AfterLinkExecute(this, eventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Activates a PDF free text annotation for editing when the user
        /// clicks on the free text annotation field.
        /// </summary>
        ///
        /// <param name="freeTextAnnotation">The free text annotation.</param>
        private void ActivateFreeTextAnnotation(PDFFreeTextAnnotation freeTextAnnotation)
        {
            // Free text editing starts only in PanAndScan or None mode; other modes keep the click
            // for their own tools.
            if (this.workMode != UserInteractiveWorkMode.PanAndScan && this.workMode != UserInteractiveWorkMode.None)
            {
                return;
            }

            // LockedContents or ReadOnly flags block editing of the text.
            if (((freeTextAnnotation.Flags & PDFAnnotationFlags.LockedContents) == PDFAnnotationFlags.LockedContents) ||
                ((freeTextAnnotation.Flags & PDFAnnotationFlags.ReadOnly) == PDFAnnotationFlags.ReadOnly))
            {
                return;
            }

            // As in AddFreeTextAnnotation, the annotation is wrapped in a multiline
            // FreeTextBoxField loaded from its own PDF object.
            FreeTextBoxField acroForm = new FreeTextBoxField("FreeTextAnnotation", freeTextAnnotation);
            acroForm.LoadPdfObject(freeTextAnnotation.GetPdfObject());

            acroForm.Multiline = true;

            // This widget type is built from the same PDF object and attached to the current page.
            DirectRotationFieldWidget widget = new DirectRotationFieldWidget(freeTextAnnotation.GetPdfObject());
            acroForm.Widgets.Add(widget);
            widget.SetPage(this.Page);

            PdfTextBoxEditor editBox = new PdfTextBoxEditor();
            editBox.PageView = this;
            editBox.FieldWidget = acroForm.Widgets[1];
            editBox.Text = freeTextAnnotation.Contents;
            editBox.Scale = this.Zoom / 100.0;
            editBox.Visible = true;
            editBox.Spacing = this.dpiX;

            // The editor rectangle is converted on the annotation's own page, so the editor lands
            // over the annotation even in multi-page layouts.
            int pageIndex = this.Document.Pages.IndexOf(freeTextAnnotation.Page);

            Rectangle rectangle = this.ConvertPDFRectangleToScreenRectangle(pageIndex, freeTextAnnotation.PDFRectangle);
            editBox.Location = rectangle.Location;
            editBox.Size = rectangle.Size;

            // Commit goes through PDFControl_OnControlExit, the same teardown path used for form
            // fields.
            editBox.AddEditCommitted(new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit));
            this.Controls.Add(editBox);
            editBox.Focus();

            this.editBox = editBox;
        }

        #endregion

        #region Construction and Page Views

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFPageView"/> class.
        /// </summary>
        public PDFPageView()
        {
            // Scroll bar sizes are captured once for UpdateScrollSize.
            this.horizontalScrollBarHeight = SystemInformation.HorizontalScrollBarHeight;
            this.verticalScrollBarWidth = SystemInformation.VerticalScrollBarArrowHeight;

            // Opaque, together with the empty OnPaintBackground, stops WinForms from erasing the
            // background, because PaintView paints the whole client area from its own buffer.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();

            // Screen DPI is read once from a temporary Graphics. All later point-to-pixel
            // conversions and layouts use these values.
            System.Drawing.Graphics graphics = this.CreateGraphics();
            this.dpiX = graphics.DpiX;
            this.dpiY = graphics.DpiY;
            graphics.Dispose();

            // Starts at 100 percent with an empty renderer list and annotations shown.
            this.zoom = 100d;
            this.disposed = false;
            this.pagesViews = new List<PageRenderer>();
            this.showAnnotations = true;
            this.defaultCursor = Cursors.Arrow;

            // The scroll timer debounces layout. Scrolling only repositions pages; 220 ms after
            // the last restart, ScrollTimer_Tick runs the full Update pass once.
            this.scrollTimer = new Timer();
            this.scrollTimer.Tick += new EventHandler(this.ScrollTimer_Tick);
            this.scrollTimer.Interval = 220;

            // Drives the progress bar animation every 55 ms while a render is running.
            this.renderProgressTimer = new Timer();
            this.renderProgressTimer.Interval = 55;
            this.renderProgressTimer.Tick += new EventHandler(this.RenderProgressTimer_Tick);

            // Defaults for new shapes: red borders and ink of width 1, transparent interiors and
            // yellow highlights.
            this.defaultRectangleAnnotationBorderColor = Color.Red;
            this.defaultRectangleAnnotationInteriorColor = Color.Transparent;
            this.defaultRectangleAnnotationBorderWidth = 1d;
            this.defaultEllipseAnnotationBorderColor = Color.Red;
            this.defaultEllipseAnnotationInteriorColor = Color.Transparent;
            this.defaultEllipseAnnotationBorderWidth = 1d;
            this.defaultInkAnnotationColor = Color.Red;
            this.defaultInkAnnotationWidth = 1d;
            this.defaultHighlightAnnotationColor = Color.Yellow;
            // The default scale maps one PDF point to one point.
            this.defaultMeasureAnnotationScaleAndUnit = "1 pt = 1 pt";

            // Animation and fading are off, so the tooltip appears and disappears at once while
            // the mouse moves.
            this.annotationToolTip = new ToolTip();
            this.annotationToolTip.UseAnimation = false;
            this.annotationToolTip.UseFading = false;
            // Registers this control with the ToolTip. Actual texts are shown later through Show.
            this.annotationToolTip.SetToolTip(this, "");
            this.annotationToolTip.Popup += new PopupEventHandler(this.AnnotationToolTip_Popup);
            this.annotationToolTip.Draw += new DrawToolTipEventHandler(this.AnnotationToolTip_Draw);

            // Zoom presets in percent. They must stay ascending for GetNextZoomLevel.
            this.zoomLevels = new double[] { 8.33f, 12.5, 25, 50, 100, 125, 150, 200, 400, 800, 1600, 2400, 3200, 6400 };

            // Semi-transparent overlays (alpha 96 or 64) let text show through search, selection
            // and field highlights.
            this.searchResultHighlightColor = Color.FromArgb(96, 255, 255, 0);
            this.textSelectionColor = Color.FromArgb(96, 0, 0, 0);
            this.formFieldHighlightColor = Color.FromArgb(64, 173, 216, 230);
            this.pageBorderColor = Color.Black;
            this.activePageBorderColor = Color.Black;
            // Form filling, page caching, selection highlighting and keyboard scrolling start
            // enabled.
            this.allowFormFill = true;
            this.cacheRenderedPages = true;
            this.renderPageOnZoomOut = false;
            this.highlightSelectedAnnotation = true;
            this.enableKeyboardScroll = true;
            this.highlightedFormFields = new Dictionary<string, Color>();
            this.highlightedSearchResults = new Dictionary<PDFSearchTextResult, Color>();
            this.renderingProgressDisplay = PDFRenderingProgressDisplayMode.RectangularProgressBar;
            // Color.Empty selects the built-in red gradient in PaintRenderingProgress.
            this.renderingProgressColor = Color.Empty;
        }

        /// <summary>
        /// Gets the current page, or null when no document is loaded.
        /// </summary>
        internal PDFPage Page
        {
            get
            {
                // Returns null when no engine document is loaded or currentPage is past the last
                // page, so callers in the Add* helpers depend on a document being loaded.
                if (this.document != null &&
                    this.document.GetEngineDocument() != null &&
                    this.currentPage < this.document.PageCount)
                {
                    return this.document.Pages[this.currentPage];
                }

                return null;
            }
        }

        /// <summary>
        /// Creates the page views for the loaded document.
        /// </summary>
        internal void LoadPageViews()
        {
            // An empty document creates no renderers and leaves scroll and layout untouched.
            if (this.document != null && this.document.GetEngineDocument() != null && this.document.PageCount > 0)
            {
                for (int i = 0; i < this.document.Pages.Count; i++)
                {
                    // Each renderer raises page-changed, render-start, render-finish and
                    // image-rendered events. The same four handlers are unhooked in
                    // UnloadPageViews.
                    PageRenderer pageView = new PageRenderer(this.document.Pages[i], this);
                    pageView.AddPageChanged(new EventHandler<EventArgs>(this.PageRenderer_PageChanged));
                    pageView.AddRenderStarted(new EventHandler<EventArgs>(this.PageRenderer_RenderStarted));
                    pageView.AddRenderFinished(new EventHandler<EventArgs>(this.PageRenderer_RenderFinished));
                    pageView.AddImageRendered(new EventHandler<EventArgs>(this.PageRenderer_ImageRendered));
                    this.pagesViews.Add(pageView);
                }

                // Search slots are sized to the page count, so searchResults[i] lines up with
                // pagesViews[i].
                this.searchResults = new PDFSearchTextResultCollection[this.document.PageCount];
                this.currentPage = 0;
                // The ScrollPosition setter already lays out and repaints. UpdateScrollSize then
                // sizes the scroll area from the freshly computed DocumentSize before the final
                // layout pass.
                this.ScrollPosition = new Point(0, 0);
                this.UpdateScrollSize(this.DocumentSize);
                this.UpdatePageLayout(ViewUpdateKind.Update);
                this.Refresh();
            }
        }

        /// <summary>
        /// Releases the page views of the current document.
        /// </summary>
        internal void UnloadPageViews()
        {
            // Any tool in progress is dropped and the progress animation stopped before the
            // renderers go away.
            this.annotationControl = null;
            this.renderProgressStep = -1;
            this.renderProgressTimer.Stop();

            for (int i = 0; i < this.pagesViews.Count; i++)
            {
                // Background work is cancelled and the handlers removed before each renderer is
                // disposed, so late events from a disposed renderer do not reach this control.
                this.pagesViews[i].CancelAnnotationRender();
                this.pagesViews[i].CancelDownscale();
                this.pagesViews[i].CancelContentLoad();
                this.pagesViews[i].RemovePageChanged(new EventHandler<EventArgs>(this.PageRenderer_PageChanged));
                this.pagesViews[i].RemoveRenderStarted(new EventHandler<EventArgs>(this.PageRenderer_RenderStarted));
                this.pagesViews[i].RemoveRenderFinished(new EventHandler<EventArgs>(this.PageRenderer_RenderFinished));
                this.pagesViews[i].RemoveImageRendered(new EventHandler<EventArgs>(this.PageRenderer_ImageRendered));
                this.pagesViews[i].Dispose();
            }

            // An open editor is removed and disposed without writing its value back to the field.
            if (this.editBox != null)
            {
                Control editControl = this.editBox as Control;
                this.Controls.Remove(editControl);
                editControl.Dispose();
                this.editBox = null;
            }

            // After unloading, the view has no pages, no cached size and no scroll range, and it
            // repaints as empty.
            this.pagesViews.Clear();
            this.documentSize = new Size(0, 0);
            this.AutoScrollMinSize = new Size(0, 0);
            this.Refresh();
        }

        /// <summary>
        /// Gets the index of the page displayed at the specified location.
        /// </summary>
        ///
        /// <param name="location">The location in client coordinates.</param>
        /// <param name="includeAnnotations">true to also test annotations that
        /// extend beyond the page.</param>
        ///
        /// <returns>
        /// The page index or -1.
        /// </returns>
        private int GetPageAtPoint(Point location, bool includeAnnotations)
        {
            // In single-page layout only the current page can be hit.
            if (this.EffectivePageDisplayLayout == PDFPageDisplayLayout.SinglePage)
            {
                if (this.currentPage < this.pagesViews.Count)
                {
                    Point pageLocation = this.pagesViews[this.currentPage].GetDisplayLocation();
                    Size pageSize = this.pagesViews[this.currentPage].GetDisplaySize();

                    // The bounds are inclusive on all four sides, so a point on the border shared
                    // by two pages returns the earlier page.
                    if (pageLocation.X <= location.X && pageLocation.Y <= location.Y &&
                        location.X <= pageLocation.X + pageSize.Width &&
                        location.Y <= pageLocation.Y + pageSize.Height)
                    {
                        return this.currentPage;
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.pagesViews.Count; i++)
                {
                    // In multi-page layouts only pages whose renderer currently holds a bitmap are
                    // tested.
                    if (this.pagesViews[i].GetPageBitmap() != null)
                    {
                        Point pageLocation = this.pagesViews[i].GetDisplayLocation();
                        Size pageSize = this.pagesViews[i].GetDisplaySize();

                        if (pageLocation.X <= location.X && pageLocation.Y <= location.Y &&
                            location.X <= pageLocation.X + pageSize.Width &&
                            location.Y <= pageLocation.Y + pageSize.Height)
                        {
                            return i;
                        }

                        // Annotations that stick out past the page edge still count as a hit on
                        // their page. Their offset and size are relative to the page's display
                        // location.
                        if (includeAnnotations)
                        {
                            List<AnnotationRenderer> annotationViews = this.pagesViews[i].GetAnnotationViews();

                            for (int j = 0; j < annotationViews.Count; j++)
                            {
                                Point annotationLocation = new Point(
                                    pageLocation.X + annotationViews[j].GetOffset().X,
                                    pageLocation.Y + annotationViews[j].GetOffset().Y);

                                if (annotationLocation.X <= location.X && annotationLocation.Y <= location.Y &&
                                    location.X <= annotationLocation.X + annotationViews[j].GetSize().Width &&
                                    location.Y <= annotationLocation.Y + annotationViews[j].GetSize().Height)
                                {
                                    return i;
                                }
                            }
                        }
                    }
                }
            }

            // -1 means no page, and no annotation of a tested page, is under the point.
            return -1;
        }

        /// <summary>
        /// Finds the annotation view displayed at the specified location.
        /// </summary>
        private AnnotationRenderer FindAnnotationAt(int pageIndex, Point location, bool interactiveOnly)
        {
            // Shorthand that never accepts locked links.
            return this.FindAnnotationAt(pageIndex, location, interactiveOnly, false);
        }

        /// <summary>
        /// Finds the annotation view displayed at the specified location.
        /// </summary>
        ///
        /// <param name="pageIndex">Zero-based index of the page.</param>
        /// <param name="location">The location in client coordinates.</param>
        /// <param name="interactiveOnly">true to skip hidden, read-only and
        /// locked annotations.</param>
        /// <param name="includeLockedLinks">true to accept locked links.</param>
        ///
        /// <returns>
        /// The annotation view or null.
        /// </returns>
        private AnnotationRenderer FindAnnotationAt(int pageIndex, Point location, bool interactiveOnly, bool includeLockedLinks)
        {
            // With annotations hidden, nothing can be hit.
            if (!this.ShowAnnotations)
            {
                return null;
            }

            // In interactive mode, annotations with any of these flags are skipped, except that
            // locked links can be let back in.
            PDFAnnotationFlags blockingFlags =
                PDFAnnotationFlags.Hidden | PDFAnnotationFlags.NoView | PDFAnnotationFlags.ReadOnly | PDFAnnotationFlags.Locked;

            List<AnnotationRenderer> hits = new List<AnnotationRenderer>();
            List<AnnotationRenderer> annotationViews = this.pagesViews[pageIndex].GetAnnotationViews();
            Point pageLocation = this.pagesViews[pageIndex].GetDisplayLocation();

            // Walks the views backwards and inserts each hit at the front, so hits ends up in the
            // original list order. For views [A, B, C] with the pointer over A and C, hits is [A,
            // C].
            for (int i = annotationViews.Count - 1; i >= 0; i--)
            {
                Point annotationLocation = new Point(
                    pageLocation.X + annotationViews[i].GetOffset().X,
                    pageLocation.Y + annotationViews[i].GetOffset().Y);

                if (annotationLocation.X <= location.X && annotationLocation.Y <= location.Y &&
                    location.X <= annotationLocation.X + annotationViews[i].GetSize().Width &&
                    location.Y <= annotationLocation.Y + annotationViews[i].GetSize().Height)
                {
                    hits.Insert(0, annotationViews[i]);
                }
            }

            // free text annotations take precedence
            for (int i = hits.Count - 1; i >= 0; i--)
            {
                // Free text annotations are tested by bounding box only, from the topmost down.
                // The first one that is not blocked wins, even over other annotations drawn above
                // it.
                PDFFreeTextAnnotation freeTextAnnotation = hits[i].Annotation as PDFFreeTextAnnotation;

                if (freeTextAnnotation != null && interactiveOnly &&
                    (freeTextAnnotation.Flags & blockingFlags) != 0)
                {
                    freeTextAnnotation = null;
                }

                if (freeTextAnnotation != null)
                {
                    return hits[i];
                }
            }

            // All other candidates need an exact HitTest in PDF page coordinates, beyond the
            // bounding box.
            PDFPoint point = this.pagesViews[pageIndex].ToPdfPoint(location);

            for (int i = hits.Count - 1; i >= 0; i--)
            {
                PDFAnnotation annotation = hits[i].Annotation;
                PDFAnnotationFlags flags = annotation.Flags;

                // Without interactiveOnly every hit is accepted. With it, blocked flags and Popup
                // annotations are rejected, unless includeLockedLinks is set and the annotation is
                // a locked link. Hover uses that exception so locked links still show the hand
                // cursor.
                bool accepted = !interactiveOnly ||
                    ((flags & blockingFlags) == 0 && annotation.Type != PDFAnnotationType.Popup) ||
                    (includeLockedLinks &&
                     (flags & PDFAnnotationFlags.Locked) == PDFAnnotationFlags.Locked &&
                     annotation.Type == PDFAnnotationType.Link);

                // Tested from the last hit backwards, so the annotation drawn on top is found
                // first.
                if (accepted && annotation.HitTest(point.X, point.Y))
                {
                    return hits[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Resets the page views after the document has been refreshed.
        /// </summary>
        internal void ResetPageViewsAfterRefresh(object sender, string reason)
        {
            // After a document refresh every renderer stops its background work and clears its
            // previewed state, then one Update layout pass re-renders the visible pages.
            for (int i = 0; i < this.pagesViews.Count; i++)
            {
                this.pagesViews[i].CancelDownscale();
                this.pagesViews[i].CancelContentLoad();
                this.pagesViews[i].CancelAnnotationRender();
                this.pagesViews[i].SetPreviewed(false);
            }

            this.UpdatePageLayout(ViewUpdateKind.Update);
        }

        /// <summary>
        /// Updates the page views when the page collection changes.
        /// </summary>
        internal void HandlePagesChanged(object sender, PDFCollectionChangedEventArgs<PDFPage> e)
        {
            if (e.ChangeType == ChangeType.Add || e.ChangeType == ChangeType.Insert)
            {
                // A new renderer goes in at the page's position, keeping pagesViews aligned with
                // document.Pages.
                PageRenderer pageView = new PageRenderer(e.NewItem, this);
                this.pagesViews.Insert(e.Position, pageView);

                // Cached search results are indexed by page, so inserting a page would misalign
                // them and they are all dropped.
                if (this.searchResults != null)
                {
                    this.searchResults = null;
                }

                // Clearing the size cache makes DocumentSize recompute with the new page included
                // before the scroll range is updated.
                this.documentSize = default(Size);
                this.UpdateScrollSize(this.DocumentSize);
                this.pagesViews[e.Position].SetPreviewed(false);
            }

            // A rotation change arrives as an ItemUpdate whose property name starts with
            // "Rotation".
            if (e.ChangeType == ChangeType.ItemUpdate && e.ChangedProperty.StartsWith("Rotation"))
            {
                if (this.zoomMode != PDFZoomMode.Custom)
                {
                    // In a fit mode the zoom is recomputed for the rotated page at 96 pixels per
                    // inch. For example, a 612 by 792 point page becomes 816 by 1056 pixels; a
                    // 1000-pixel-wide client with no spacing gives FitWidth a zoom of
                    // 1000/816*100, about 122.5.
                    PDFSize pageSize = this.document.GetEngineDocument().GetPageSize(this.document.Pages.IndexOf(e.OldItem));
                    double pageWidth = (int)(pageSize.Width * 96d / 72d + 0.5);
                    double pageHeight = (int)(pageSize.Height * 96d / 72d + 0.5);
                    double fitWidth = (this.ClientRectangle.Width - 2 * this.horizontalPageSpacing) / pageWidth;
                    double fitHeight = (this.ClientRectangle.Height - 2 * this.verticalPageSpacing) / pageHeight;

                    if (this.zoomMode == PDFZoomMode.FitWidth)
                    {
                        this.zoom = fitWidth * 100d;
                    }

                    if (this.zoomMode == PDFZoomMode.FitHeight)
                    {
                        this.zoom = fitHeight * 100d;
                    }

                    if (this.zoomMode == PDFZoomMode.FitVisible)
                    {
                        this.zoom = Math.Min(fitWidth, fitHeight) * 100d;
                    }
                }

                // The rotated page changes the document size, so the cache is reset and that
                // page's renderer is marked for re-rendering.
                this.documentSize = default(Size);
                this.UpdateScrollSize(this.DocumentSize);
                this.pagesViews[e.Position].SetPreviewed(false);
                this.UpdatePageLayout(ViewUpdateKind.Update);
            }

            if (e.ChangeType == ChangeType.Move)
            {
                // e.Position is the page's old index and IndexOf gives its new one. The renderer
                // moves the same way, so its cached rendering is kept.
                int newIndex = this.document.Pages.IndexOf(e.OldItem);
                int oldIndex = e.Position;
                PageRenderer pageView = this.pagesViews[oldIndex];
                this.pagesViews.RemoveAt(oldIndex);
                this.pagesViews.Insert(newIndex, pageView);
                this.UpdatePageLayout(ViewUpdateKind.Update);
                this.Refresh();
            }

            if (e.ChangeType == ChangeType.Remove)
            {
                // The removed page's renderer is disposed and dropped at the same index.
                PageRenderer pageView = this.pagesViews[e.Position];
                pageView.Dispose();
                this.pagesViews.RemoveAt(e.Position);

                // The current index is kept when possible. If the removed page was current and was
                // the last page, or the index now points past the end, the view moves to the new
                // last page. For example, with 5 pages, current 4 and page 4 removed, it moves to
                // 3.
                int newPage = this.PageNumber;

                if (this.PageNumber == e.Position)
                {
                    if (this.PageNumber == this.Document.PageCount)
                    {
                        newPage = this.Document.PageCount - 1;
                    }
                }
                else if (this.PageNumber >= this.Document.PageCount)
                {
                    newPage = this.Document.PageCount - 1;
                }

                // The layout runs with the corrected index so single-page layout measures a page
                // that exists.
                this.currentPage = newPage;
                this.documentSize = default(Size);
                this.UpdateScrollSize(this.DocumentSize);
                this.UpdatePageLayout(ViewUpdateKind.Update);
                // currentPage is set to 0 just before SetCurrentPage, so PageNumberChanged fires
                // for any new index other than 0.
                this.currentPage = 0;
                this.SetCurrentPage(newPage);
            }
        }

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose may be called more than once; only the first call unhooks and disposes the
            // tooltip and reaches the base class.
            if (!this.disposed)
            {
                this.annotationToolTip.Popup -= new PopupEventHandler(this.AnnotationToolTip_Popup);
                this.annotationToolTip.Draw -= new DrawToolTipEventHandler(this.AnnotationToolTip_Draw);
                this.annotationToolTip.Dispose();
                this.disposed = true;
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Raises the PageRenderingError event on the subscribers' threads.
        /// </summary>
        internal void OnPageRenderingError(PageRenderingEventArgs e)
        {
            // The renderer's error data is repackaged into the public event argument type.
            PageRenderingErrorEventArgs args = new PageRenderingErrorEventArgs(
                e.PageNumber,
                (PDFPageRenderingError)e.PageRenderingError,
                e.ErrorMessage);

            if (this.PageRenderingError != null)
            {
                // Each subscriber is called separately. Targets that implement ISynchronizeInvoke
                // and report InvokeRequired get the call posted asynchronously to their own thread
                // with BeginInvoke; all others are called directly on the calling thread.
                foreach (EventHandler<PageRenderingErrorEventArgs> handler in this.PageRenderingError.GetInvocationList())
                {
                    ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;

                    if (target != null && target.InvokeRequired)
                    {
                        target.BeginInvoke(handler, new object[] { this, args });
                    }
                    else
                    {
                        handler(this, args);
                    }
                }
            }
        }

        #endregion

        #region Document Properties

        public event EventHandler<EventArgs> PageNumberChanged;

        public event EventHandler<EventArgs> WorkModeChanged;

        public event EventHandler<EventArgs> ZoomModeChanged;

        public event EventHandler<EventArgs> ZoomChanged;

        public event EventHandler<PageClickEventArgs> PageClick;

        public event EventHandler<PageClickEventArgs> PageDoubleClick;

        public event EventHandler<AfterTextSelectEventArgs> AfterTextSelect;

        public event EventHandler<EventArgs> TextSelectionCleared;

        public event EventHandler<PageRenderingErrorEventArgs> PageRenderingError;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Cursor Cursor
        {
            get { return base.Cursor; }
            set
            {
                // Setting the public cursor also records it as the default. Internal code writes
                // base.Cursor instead, so temporary cursors never overwrite this default.
                base.Cursor = value;
                this.defaultCursor = value;
            }
        }

        [Description("The document displayed in the control")]
        [Category("PDF")]
        [DefaultValue(null)]
        public PDFDocument Document
        {
            get { return this.document; }
            set
            {
                if (this.document != value)
                {
                    // The old document's renderers are released before the swap, even when the new
                    // value is null.
                    this.UnloadPageViews();

                    if (this.document != null)
                    {
                        // Each document keeps a list of the views showing it. This view leaves the
                        // old list and joins the new one before its page views are built.
                        this.document.PDFPageViews.Remove(this);
                    }

                    this.document = value;

                    if (this.document != null)
                    {
                        this.document.PDFPageViews.Add(this);
                        this.LoadPageViews();
                    }
                }
            }
        }

        [Browsable(false)]
        public UserInteractiveWorkMode WorkMode
        {
            get { return this.workMode; }
            set
            {
                if (value != this.workMode)
                {
                    // Changing mode finishes or drops the tool still in progress.
                    if (this.annotationControl != null)
                    {
                        // An open polygon is closed by appending its first point, so
                        // AddPolygonAnnotation sees start and end within 4 units. Three clicked
                        // vertices plus the closing point make 4 points and create a polygon; two
                        // vertices give 3 and create nothing.
                        if (this.workMode == UserInteractiveWorkMode.AddPolygonAnnotation && this.annotationControl.Points.Count > 1)
                        {
                            this.annotationControl.Points.Add(this.annotationControl.Points[0]);
                            this.AddPolygonAnnotation(this.annotationControl.Points);
                        }

                        // An unfinished polyline is kept only if it already has at least three
                        // points. Poly-measure and all other tools are dropped without creating
                        // anything.
                        if (this.workMode == UserInteractiveWorkMode.AddPolylineAnnotation && this.annotationControl.Points.Count > 1)
                        {
                            this.AddPolylineAnnotation(this.annotationControl.Points);
                        }

                        this.annotationControl = null;
                    }

                    // WorkModeChanged fires only when the mode really changes.
                    this.workMode = value;

                    if (this.WorkModeChanged != null)
                    {
                        this.WorkModeChanged(this, new EventArgs());
                    }
                }
            }
        }

        [Browsable(false)]
        public Dictionary<string, string> SubstituteFonts
        {
            get { return this.substituteFonts; }
            set { this.substituteFonts = value; }
        }

        [DefaultValue(typeof(Color), "Red")]
        [Browsable(true)]
        [Category("PDF Annotations")]
        [Description("Default color for drawing the border of rectangle annotations")]
        public Color DefaultRectangleAnnotationBorderColor
        {
            get { return this.defaultRectangleAnnotationBorderColor; }
            set { this.defaultRectangleAnnotationBorderColor = value; }
        }

        [Category("PDF Annotations")]
        [DefaultValue(typeof(Color), "Transparent")]
        [Browsable(true)]
        [Description("Default color for drawing the interior of rectangle annotations")]
        public Color DefaultRectangleAnnotationInteriorColor
        {
            get { return this.defaultRectangleAnnotationInteriorColor; }
            set { this.defaultRectangleAnnotationInteriorColor = value; }
        }

        [Category("PDF Annotations")]
        [Browsable(true)]
        [DefaultValue(1f)]
        [Description("Default pen width for drawing the border of rectangle annotations")]
        public double DefaultRectangleAnnotationBorderWidth
        {
            get { return this.defaultRectangleAnnotationBorderWidth; }
            set
            {
                // Zero and negative widths throw; only positive values are stored.
                if (value <= 0d)
                {
                    throw new ArgumentOutOfRangeException("DefaultRectangleAnnotationBorderWidth", value, "DefaultRectangleAnnotationBorderWidth cannot be less than zero.");
                }

                this.defaultRectangleAnnotationBorderWidth = value;
            }
        }

        [Description("Default color for drawing the border of ellipse annotations")]
        [DefaultValue(typeof(Color), "Red")]
        [Category("PDF Annotations")]
        [Browsable(true)]
        public Color DefaultEllipseAnnotationBorderColor
        {
            get { return this.defaultEllipseAnnotationBorderColor; }
            set { this.defaultEllipseAnnotationBorderColor = value; }
        }

        [Category("PDF Annotations")]
        [DefaultValue(typeof(Color), "Transparent")]
        [Browsable(true)]
        [Description("Default color for drawing the interior of ellipse annotations")]
        public Color DefaultEllipseAnnotationInteriorColor
        {
            get { return this.defaultEllipseAnnotationInteriorColor; }
            set { this.defaultEllipseAnnotationInteriorColor = value; }
        }

        [Browsable(true)]
        [Description("Default pen width for drawing the border of ellipse annotations")]
        [DefaultValue(1f)]
        [Category("PDF Annotations")]
        public double DefaultEllipseAnnotationBorderWidth
        {
            get { return this.defaultEllipseAnnotationBorderWidth; }
            set
            {
                // Same positive-only rule as the rectangle border width.
                if (value <= 0d)
                {
                    throw new ArgumentOutOfRangeException("DefaultEllipseAnnotationBorderWidth", value, "DefaultEllipseAnnotationBorderWidth cannot be less than zero.");
                }

                this.defaultEllipseAnnotationBorderWidth = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Red")]
        [Category("PDF Annotations")]
        [Description("Default color for drawing ink annotations")]
        public Color DefaultInkAnnotationColor
        {
            get { return this.defaultInkAnnotationColor; }
            set { this.defaultInkAnnotationColor = value; }
        }

        [Description("Default pen width for drawing ink annotations")]
        [Category("PDF Annotations")]
        [Browsable(true)]
        [DefaultValue(1f)]
        public double DefaultInkAnnotationWidth
        {
            get { return this.defaultInkAnnotationWidth; }
            set
            {
                // Ink width must be strictly positive; it also becomes the preview pen width in
                // DrawLastSegment.
                if (value <= 0d)
                {
                    throw new ArgumentOutOfRangeException("DefaultInkAnnotationWidth", value, "DefaultInkAnnotationWidth must be a positive value.");
                }

                this.defaultInkAnnotationWidth = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Yellow")]
        [Description("Default color for drawing highlight annotations")]
        [Category("PDF Annotations")]
        public Color DefaultHighlightAnnotationColor
        {
            get { return this.defaultHighlightAnnotationColor; }
            set { this.defaultHighlightAnnotationColor = value; }
        }

        [Browsable(true)]
        [Category("PDF Annotations")]
        [Description("Unit and scale for converting a PDF point")]
        [DefaultValue("1 pt = 1 pt")]
        public string DefaultMeasureAnnotationScaleAndUnit
        {
            get { return this.defaultMeasureAnnotationScaleAndUnit; }
            set { this.defaultMeasureAnnotationScaleAndUnit = value; }
        }

        [Description("Color for text selection")]
        [DefaultValue(typeof(Color), "96, 0, 0, 0")]
        [Category("PDF Text Selection")]
        public Color TextSelectionColor
        {
            get { return this.textSelectionColor; }
            set { this.textSelectionColor = value; }
        }

        [Description("Highlight color for search results")]
        [DefaultValue(typeof(Color), "96, 255, 255, 0")]
        [Category("PDF Search")]
        public Color SearchResultHighlightColor
        {
            get { return this.searchResultHighlightColor; }
            set { this.searchResultHighlightColor = value; }
        }

        [Category("PDF")]
        [DefaultValue(true)]
        [Description("Enables scrolling of pages using the keyboard.")]
        public bool EnableKeyboardScroll
        {
            get { return this.enableKeyboardScroll; }
            set { this.enableKeyboardScroll = value; }
        }

        [Description("Enables repeated characters in textboxes by keeping pressed a key.")]
        [DefaultValue(true)]
        [Category("PDF")]
        public bool EnableRepeatedKeys
        {
            get { return this.enableRepeatedKeys; }
            set { this.enableRepeatedKeys = value; }
        }

        [DefaultValue(true)]
        [Category("PDF")]
        [Description("Enables the cache of rendered pages.")]
        public bool CacheRenderedPages
        {
            get { return this.cacheRenderedPages; }
            set { this.cacheRenderedPages = value; }
        }

        [DefaultValue(true)]
        [Description("Enables the downscaling of large images in a PDF page.")]
        [Category("PDF")]
        public bool DownscaleLargeImages
        {
            get { return this.downscaleLargeImages; }
            set { this.downscaleLargeImages = value; }
        }

        [Description("Enables the cache of rendered pages.")]
        [DefaultValue(false)]
        [Category("PDF")]
        public bool RenderPageOnZoomOut
        {
            get { return this.renderPageOnZoomOut; }
            set { this.renderPageOnZoomOut = value; }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [Category("PDF")]
        [Description("Border color of displayed pages")]
        public Color PageBorderColor
        {
            get { return this.pageBorderColor; }
            set
            {
                // Border color changes repaint immediately. The text selection and search colors
                // take effect only on the next paint.
                this.pageBorderColor = value;
                this.Refresh();
            }
        }

        [DefaultValue(typeof(Color), "Black")]
        [Browsable(true)]
        [Category("PDF")]
        [Description("Border color of current page")]
        public Color ActivePageBorderColor
        {
            get { return this.activePageBorderColor; }
            set
            {
                this.activePageBorderColor = value;
                this.Refresh();
            }
        }

        #endregion

        #region Search and Text Selection

        public PDFPageSearchTextResultCollection SearchText(string text)
        {
            // The default search covers only the current page and makes the first hit current.
            return this.SearchText(text, PDFHighlightSearchResultsMode.AllResults);
        }

        public PDFPageSearchTextResultCollection SearchText(string text, PDFHighlightSearchResultsMode highlightMode)
        {
            return this.SearchText(text, PDFSearchTextRange.CurrentPage, highlightMode);
        }

        public PDFPageSearchTextResultCollection SearchText(string text, PDFSearchTextRange searchRange)
        {
            return this.SearchText(text, searchRange, PDFHighlightSearchResultsMode.AllResults);
        }

        /// <summary>
        /// Searches the specified text in the current or the visible pages.
        /// </summary>
        public PDFPageSearchTextResultCollection SearchText(string text, PDFSearchTextRange searchRange, PDFHighlightSearchResultsMode highlightMode)
        {
            // The returned collection wraps pageResults, which is filled as pages with hits are
            // found.
            List<PDFPageSearchTextResult> pageResults = new List<PDFPageSearchTextResult>();
            PDFPageSearchTextResultCollection results = new PDFPageSearchTextResultCollection(pageResults);

            // Without an engine document the result is an empty collection.
            if (this.document == null || this.document.GetEngineDocument() == null)
            {
                return results;
            }

            // Results of the previous search are cleared and their slots emptied. The array itself
            // is reused.
            if (this.searchResults != null)
            {
                for (int i = 0; i < this.searchResults.Length; i++)
                {
                    if (this.searchResults[i] != null)
                    {
                        this.searchResults[i].ClearResults();
                        this.searchResults[i] = null;
                    }
                }
            }

            if (this.searchResults == null)
            {
                this.searchResults = new PDFSearchTextResultCollection[this.document.PageCount];
            }

            // No hit is current until a page with hits is found in AllResults mode.
            this.currentSearchPage = this.currentSearchResult = -1;

            List<TextRunSet> textRuns = null;

            switch (searchRange)
            {
                // Searches only the current page's text through the engine. Each run set becomes
                // one PDFSearchTextResult tied to that page.
                case PDFSearchTextRange.CurrentPage:
                    textRuns = this.document.GetEngineDocument().SearchText(this.currentPage, text);

                    if (textRuns.Count > 0)
                    {
                        List<PDFSearchTextResult> list = new List<PDFSearchTextResult>();

                        for (int i = 0; i < textRuns.Count; i++)
                        {
                            list.Add(new PDFSearchTextResult(textRuns[i], this.document.Pages[this.currentPage]));
                        }

                        PDFSearchTextResultCollection collection = new PDFSearchTextResultCollection(list);
                        this.searchResults[this.currentPage] = collection;
                        pageResults.Add(new PDFPageSearchTextResult(this.currentPage, collection));

                        // Only AllResults mode makes the first hit current. In other modes the
                        // indices stay -1, so HighlightNext and HighlightPrev do nothing until
                        // HighlightSearchResult picks a hit.
                        if (highlightMode == PDFHighlightSearchResultsMode.AllResults)
                        {
                            this.currentSearchPage = this.currentPage;
                            this.currentSearchResult = 0;
                        }
                    }
                    break;
                // Visible pages means pages whose renderer holds a bitmap. The first such page
                // with hits supplies the current hit.
                case PDFSearchTextRange.VisiblePages:
                    for (int pageIndex = 0; pageIndex < this.pagesViews.Count; pageIndex++)
                    {
                        if (this.pagesViews[pageIndex].GetPageBitmap() != null)
                        {
                            textRuns = this.document.GetEngineDocument().SearchText(pageIndex, text);

                            if (textRuns.Count > 0)
                            {
                                List<PDFSearchTextResult> list = new List<PDFSearchTextResult>();

                                for (int i = 0; i < textRuns.Count; i++)
                                {
                                    list.Add(new PDFSearchTextResult(textRuns[i], this.document.Pages[pageIndex]));
                                }

                                PDFSearchTextResultCollection collection = new PDFSearchTextResultCollection(list);
                                this.searchResults[pageIndex] = collection;
                                pageResults.Add(new PDFPageSearchTextResult(pageIndex, collection));

                                if (highlightMode == PDFHighlightSearchResultsMode.AllResults && this.currentSearchPage == -1)
                                {
                                    this.currentSearchPage = pageIndex;
                                    this.currentSearchResult = 0;
                                }
                            }
                        }
                    }
                    break;
            }

            // Repaints so the renderers draw the new highlights from searchResults and the current
            // hit indices.
            this.Refresh();

            return results;
        }

        /// <summary>
        /// Highlights the previous search result.
        /// </summary>
        public PDFSearchTextResult HighlightPrevSearchResult()
        {
            PDFSearchTextResult result = null;

            // Needs results and a current hit; otherwise it returns null.
            if (this.searchResults != null && this.searchResults.Length > 0 && this.currentSearchPage != -1)
            {
                if (this.currentSearchResult > 0)
                {
                    this.currentSearchResult--;
                }
                else
                {
                    // At the first hit of a page, moves to the previous page that has results,
                    // wrapping to the last such page. For example, with slots [null, X(3 hits),
                    // null, Y(2 hits)] and the current hit at X[0], the search goes 0, then -1,
                    // wraps to 3 and lands on Y[1].
                    this.currentSearchPage--;

                    while (this.currentSearchPage >= 0 && this.searchResults[this.currentSearchPage] == null)
                    {
                        this.currentSearchPage--;
                    }

                    if (this.currentSearchPage < 0)
                    {
                        this.currentSearchPage = this.searchResults.Length - 1;

                        while (this.currentSearchPage >= 0 && this.searchResults[this.currentSearchPage] == null)
                        {
                            this.currentSearchPage--;
                        }
                    }

                    // On the page it lands on, the last hit becomes current.
                    this.currentSearchResult = this.searchResults[this.currentSearchPage].Count - 1;
                }

                // The result returned is the hit that is now current, after the repaint request.
                result = this.searchResults[this.currentSearchPage][this.currentSearchResult];
                this.Refresh();
            }

            return result;
        }

        /// <summary>
        /// Highlights the next search result.
        /// </summary>
        public PDFSearchTextResult HighlightNextSearchResult()
        {
            PDFSearchTextResult result = null;

            // Mirrors the previous-hit search: step within the page, otherwise skip forward over
            // empty slots and wrap to the first page with results, starting at hit 0.
            if (this.searchResults != null && this.searchResults.Length > 0 && this.currentSearchPage != -1)
            {
                PDFSearchTextResultCollection pageResults = this.searchResults[this.currentSearchPage];

                if (this.currentSearchResult < pageResults.Count - 1)
                {
                    this.currentSearchResult++;
                }
                else
                {
                    // With slots [X(2), null, Y(1)] and the current hit at X[1], this moves to
                    // page 1, skips it, and lands on Y[0]. From Y[0] it wraps back to X[0].
                    this.currentSearchResult = 0;
                    this.currentSearchPage++;

                    while (this.currentSearchPage < this.searchResults.Length && this.searchResults[this.currentSearchPage] == null)
                    {
                        this.currentSearchPage++;
                    }

                    if (this.currentSearchPage == this.searchResults.Length)
                    {
                        this.currentSearchPage = 0;

                        while (this.currentSearchPage < this.searchResults.Length && this.searchResults[this.currentSearchPage] == null)
                        {
                            this.currentSearchPage++;
                        }
                    }
                }

                this.Refresh();
                result = this.searchResults[this.currentSearchPage][this.currentSearchResult];
            }

            return result;
        }

        public void HighlightSearchResult(PDFSearchTextResult searchTextResult)
        {
            // Uses the control's search highlight color.
            this.HighlightSearchResult(searchTextResult, this.searchResultHighlightColor);
        }

        /// <summary>
        /// Highlights the specified search result with the specified color.
        /// </summary>
        public void HighlightSearchResult(PDFSearchTextResult searchTextResult, Color searchResultHighlightColor)
        {
            if (this.searchResults != null && this.searchResults.Length > 0)
            {
                bool found = false;

                // A result that belongs to searchResults simply becomes the current hit, and the
                // color argument is ignored.
                for (int i = 0; i < this.searchResults.Length; i++)
                {
                    if (this.searchResults[i] != null)
                    {
                        int index = this.searchResults[i].IndexOf(searchTextResult);

                        if (index != -1)
                        {
                            this.currentSearchResult = index;
                            this.currentSearchPage = i;
                            found = true;
                            break;
                        }
                    }
                }

                // Any other result is stored with its own color. A result already stored keeps its
                // first color.
                if (!found && !this.highlightedSearchResults.ContainsKey(searchTextResult))
                {
                    this.highlightedSearchResults[searchTextResult] = searchResultHighlightColor;
                    found = true;
                }

                // Repaints only when something changed. Before the first search searchResults is
                // null and the whole call does nothing.
                if (found)
                {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Scrolls the view so that the specified search result is visible.
        /// </summary>
        public void EnsureSearchResultVisible(PDFSearchTextResult searchTextResult)
        {
            bool found = false;

            if (this.searchResults != null && this.searchResults.Length > 0)
            {
                for (int i = 0; i < this.searchResults.Length; i++)
                {
                    if (this.searchResults[i] != null)
                    {
                        int index = this.searchResults[i].IndexOf(searchTextResult);

                        if (index != -1)
                        {
                            // The target is the top-left of the first text run. In PDF coordinates
                            // y grows upward, so LLY plus Height is the top edge.
                            PDFPoint point = new PDFPoint(
                                searchTextResult.TextRuns[0].Bounds.LLX,
                                searchTextResult.TextRuns[0].Bounds.LLY + searchTextResult.TextRuns[0].Bounds.Height);
                            this.EnsurePageVisible(i, point);
                            found = true;
                            break;
                        }
                    }
                }
            }

            // Results that are not in searchResults are located through their page, if that page
            // is still in the document.
            if (!found)
            {
                int pageIndex = this.document.Pages.IndexOf(searchTextResult.Page);

                if (pageIndex >= 0)
                {
                    PDFPoint point = new PDFPoint(
                        searchTextResult.TextRuns[0].Bounds.LLX,
                        searchTextResult.TextRuns[0].Bounds.LLY + searchTextResult.TextRuns[0].Bounds.Height);
                    this.EnsurePageVisible(pageIndex, point);
                }
            }
        }

        public void ClearSearch()
        {
            // Slots are cleared but kept, and all individually highlighted results are forgotten,
            // before the view repaints.
            if (this.searchResults != null)
            {
                for (int i = 0; i < this.searchResults.Length; i++)
                {
                    if (this.searchResults[i] != null)
                    {
                        this.searchResults[i].ClearResults();
                    }
                }
            }

            this.currentSearchPage = this.currentSearchResult = -1;
            this.highlightedSearchResults.Clear();
            this.Refresh();
        }

        public void ClearTextSelection()
        {
            // TextSelectionCleared fires even when there was no selection.
            this.textSelection = null;
            this.Refresh();

            if (this.TextSelectionCleared != null)
            {
                this.TextSelectionCleared(this, new EventArgs());
            }
        }

        #endregion

        #region Coordinate Conversion

        public PDFPoint ConvertScreenPointToDisplayPoint(Point screenPoint)
        {
            // The screen point is converted on the current page, then wrapped in a zero-size
            // rectangle so PDFPage.ToDisplayRectangle applies the page's rotation. Its Left and
            // Top are the display point.
            PDFPoint point = this.ConvertScreenPointToPDFPoint(this.currentPage, screenPoint);
            PDFPage page = this.document.Pages[this.PageNumber];
            PDFRectangle rectangle = new PDFRectangle(point.X, point.Y, point.X, point.Y);
            DisplayRectangle displayRectangle = PDFPage.ToDisplayRectangle(rectangle, page);
            return new PDFPoint(displayRectangle.Left, displayRectangle.Top);
        }

        public PDFPoint ConvertScreenPointToPDFPoint(Point screenPoint)
        {
            return this.ConvertScreenPointToPDFPoint(this.currentPage, screenPoint);
        }

        public PDFPoint ConvertScreenPointToPDFPoint(int pageNumber, Point screenPoint)
        {
            // Screen points here are client coordinates of this control; the page renderer does
            // the actual mapping from its layout.
            return this.pagesViews[pageNumber].ToPdfPoint(screenPoint);
        }

        public PDFRectangle ConvertScreenRectangleToPDFRectangle(Rectangle screenRectangle)
        {
            return this.ConvertScreenRectangleToPDFRectangle(this.currentPage, screenRectangle);
        }

        public PDFRectangle ConvertScreenRectangleToPDFRectangle(int pageNumber, Rectangle screenRect)
        {
            // The two opposite corners are converted on their own and combined into a
            // PDFRectangle.
            PDFPoint topLeft = this.ConvertScreenPointToPDFPoint(pageNumber, screenRect.Location);
            PDFPoint bottomRight = this.ConvertScreenPointToPDFPoint(pageNumber, new Point(screenRect.Right, screenRect.Bottom));
            return new PDFRectangle(topLeft, bottomRight);
        }

        public Point ConvertPDFPointToScreenPoint(PDFPoint pdfPoint)
        {
            return this.ConvertPDFPointToScreenPoint(this.currentPage, pdfPoint);
        }

        public Point ConvertPDFPointToScreenPoint(int pageNumber, PDFPoint pdfPoint)
        {
            // The reverse mapping also comes from the renderer, so it reflects the current zoom,
            // scroll and rotation.
            return this.pagesViews[pageNumber].ToDisplayPoint(pdfPoint);
        }

        public Rectangle ConvertDisplayRectangleToScreenRectangle(DisplayRectangle displayRectangle)
        {
            // The display rectangle is first mapped back to page coordinates for the current page,
            // then to the screen.
            PDFRectangle rectangle = PDFPage.ToPageRectangle(displayRectangle, this.document.Pages[this.currentPage]);
            return this.ConvertPDFRectangleToScreenRectangle(this.currentPage, rectangle);
        }

        public Rectangle ConvertPDFRectangleToScreenRectangle(PDFRectangle pdfRectangle)
        {
            return this.ConvertPDFRectangleToScreenRectangle(this.currentPage, pdfRectangle);
        }

        public Rectangle ConvertPDFRectangleToScreenRectangle(int pageNumber, PDFRectangle pdfRectangle)
        {
            // Corners are converted separately and then normalized with Min and Abs, because
            // rotation can flip either axis. For example, lower-left at (100,500) and upper-right
            // at (300,200) give Rectangle(100, 200, 200, 300).
            Point lowerLeft = this.ConvertPDFPointToScreenPoint(pageNumber, new PDFPoint(pdfRectangle.LLX, pdfRectangle.LLY));
            Point upperRight = this.ConvertPDFPointToScreenPoint(pageNumber, new PDFPoint(pdfRectangle.URX, pdfRectangle.URY));
            int x = Math.Min(lowerLeft.X, upperRight.X);
            int y = Math.Min(lowerLeft.Y, upperRight.Y);
            int width = Math.Abs(upperRight.X - lowerLeft.X);
            int height = Math.Abs(upperRight.Y - lowerLeft.Y);
            return new Rectangle(x, y, width, height);
        }

        #endregion

        #region Form Fields

        [Category("PDF Forms")]
        [Description("Enables windows controls editors")]
        [DefaultValue(false)]
        public bool UseWinFormsControlsForFormFields
        {
            get { return this.useWinFormsControlsForFormFields; }
            set { this.useWinFormsControlsForFormFields = value; }
        }

        [Category("PDF Forms")]
        [Description("Enables interactive form fill in the control")]
        [DefaultValue(true)]
        public bool AllowFormFill
        {
            get { return this.allowFormFill; }
            set { this.allowFormFill = value; }
        }

        [Category("PDF Forms")]
        [Description("Highlights the form fields on the page")]
        [DefaultValue(false)]
        public bool HighlightFormFields
        {
            get { return this.highlightFormFields; }
            set
            {
                // Repaints only on an actual change.
                if (this.highlightFormFields != value)
                {
                    this.highlightFormFields = value;
                    this.Refresh();
                }
            }
        }

        [Category("PDF Forms")]
        [Description("Highlight color for form fields")]
        [DefaultValue(typeof(Color), "64, 173, 216, 230")]
        public Color FormFieldHighlightColor
        {
            get { return this.formFieldHighlightColor; }
            set { this.formFieldHighlightColor = value; }
        }

        [DefaultValue(typeof(Color), "0, 0, 0, 0")]
        [Category("PDF Forms")]
        [Description("Highlight color for required form fields")]
        public Color RequiredFormFieldHighlightColor
        {
            get { return this.requiredFormFieldHighlightColor; }
            set { this.requiredFormFieldHighlightColor = value; }
        }

        public event EventHandler<BeforeFieldAddEventArgs> BeforeFieldAdd;

        public event EventHandler<AfterFieldAddEventArgs> AfterFieldAdd;

        public event EventHandler<FieldClickEventArgs> FieldClick;

        public event EventHandler<FieldContextMenuEventArgs> FieldContextMenu;

        public event EventHandler<FieldEditEventArgs> FieldBeginEdit;

        public event EventHandler<FieldEditEventArgs> FieldEndEdit;

        public event EventHandler<FieldValidateEventArgs> FieldValidate;

        /// <summary>
        /// Highlights the specified form field, or removes its highlight when
        /// the color is empty.
        /// </summary>
        public void HighlightFormField(string fieldName, Color highlightColor)
        {
            // Color.Empty removes an existing highlight; any other color adds or replaces the
            // entry. The view always repaints.
            if (this.highlightedFormFields.ContainsKey(fieldName) && highlightColor.Equals(Color.Empty))
            {
                this.highlightedFormFields.Remove(fieldName);
            }
            else
            {
                this.highlightedFormFields[fieldName] = highlightColor;
            }

            this.Refresh();
        }

        /// <summary>
        /// Activates the specified field widget when it is on the current page.
        /// </summary>
        public void ActivateFieldWidget(PDFFieldWidget fieldWidget)
        {
            // Only widgets on the current page are activated. They are treated like a left click
            // at (0,0), which raises FieldClick and may open an editor.
            int pageIndex = this.document.Pages.IndexOf(fieldWidget.Page);

            if (pageIndex == this.currentPage)
            {
                this.FormFieldClick(pageIndex, fieldWidget, false, MouseButtons.Left, new Point(0, 0));
            }
        }

        private void AddTextBoxField(PDFPoint point1, PDFPoint point2)
        {
            PDFRectangle rect = new PDFRectangle(point1, point2);
            // As with free text, a field is rejected only when both sides are under 1 unit.
            if (rect.Width < 1 && rect.Height < 1)
            {
                return;
            }

            // Every new field of a type gets the same fixed base name.
            PDFTextBoxField field = new PDFTextBoxField("TextBox1");
            this.AddField(field, rect);
        }

        private void AddCheckBoxField(PDFPoint point1, PDFPoint point2)
        {
            PDFRectangle rect = new PDFRectangle(point1, point2);
            if (rect.Width < 1 && rect.Height < 1)
            {
                return;
            }

            PDFCheckBoxField field = new PDFCheckBoxField("CheckBox1");
            this.AddField(field, rect);
        }

        private void AddRadioButtonField(PDFPoint point1, PDFPoint point2)
        {
            PDFRectangle rect = new PDFRectangle(point1, point2);
            if (rect.Width < 1 && rect.Height < 1)
            {
                return;
            }

            PDFRadioButtonListField field = new PDFRadioButtonListField("RadioButton1");
            // A radio button group needs at least one item, so one with export value Yes is added
            // before the group reaches AddField, which uses Widgets[0].
            PDFRadioButtonItem item = new PDFRadioButtonItem();
            item.ExportValue = "Yes";
            field.Widgets.Add(item);
            this.AddField(field, rect);
        }

        private void AddListBoxField(PDFPoint point1, PDFPoint point2)
        {
            PDFRectangle rect = new PDFRectangle(point1, point2);
            if (rect.Width < 1 && rect.Height < 1)
            {
                return;
            }

            PDFListBoxField field = new PDFListBoxField("ListBox1");
            this.AddField(field, rect);
        }

        private void AddDropDownListField(PDFPoint point1, PDFPoint point2)
        {
            PDFRectangle rect = new PDFRectangle(point1, point2);
            if (rect.Width < 1 && rect.Height < 1)
            {
                return;
            }

            PDFDropDownListField field = new PDFDropDownListField("DropDownList1");
            this.AddField(field, rect);
        }

        private void AddPushButtonField(PDFPoint point1, PDFPoint point2)
        {
            PDFRectangle rect = new PDFRectangle(point1, point2);
            if (rect.Width < 1 && rect.Height < 1)
            {
                return;
            }

            PDFPushButtonField field = new PDFPushButtonField("Button1");
            this.AddField(field, rect);
        }

        private void AddSignatureField(PDFPoint point1, PDFPoint point2)
        {
            PDFRectangle rect = new PDFRectangle(point1, point2);
            if (rect.Width < 1 && rect.Height < 1)
            {
                return;
            }

            PDFSignatureField field = new PDFSignatureField("Signature1");
            this.AddField(field, rect);
        }

        /// <summary>
        /// Adds the specified field to the current page.
        /// </summary>
        ///
        /// <param name="field">The field.</param>
        /// <param name="rectangle">The rectangle of the field widget.</param>
        private void AddField(PDFField field, PDFRectangle rectangle)
        {
            // The first widget is placed on the current page with a copy of the rectangle and the
            // page rotation before BeforeFieldAdd, so subscribers see the final geometry.
            field.Widgets[0].SetPage(this.Page);
            field.Widgets[0].PDFRectangle = new PDFRectangle(rectangle);
            field.Widgets[0].Rotation = (PDFRotationMode)this.Page.Rotation;

            bool cancelEvent = false;

            if (this.BeforeFieldAdd != null)
            {
                BeforeFieldAddEventArgs eventArgs = new BeforeFieldAddEventArgs(field);
                this.BeforeFieldAdd(this, eventArgs);
                cancelEvent = eventArgs.Cancel;
            }

            // On success the field joins the current page's Fields and AfterFieldAdd fires. On
            // cancel the widget's page link is cleared.
            if (cancelEvent == false)
            {
                this.Page.Fields.Add(field);

                if (this.AfterFieldAdd != null)
                {
                    AfterFieldAddEventArgs eventArgs = new AfterFieldAddEventArgs(field);
                    this.AfterFieldAdd(this, eventArgs);
                }
            }
            else
            {
                field.Widgets[0].Page = null;
            }
        }

        /// <summary>
        /// Executes the control exit action. This method releases the current
        /// editing PDF field.
        /// </summary>
        ///
        /// <param name="sender">The sender.</param>
        /// <param name="args">Event information to send to registered event
        /// handlers.</param>
        private void PDFControl_OnControlExit(object sender, PointerStateEventArgs args)
        {
            // The trace lines record each step of the teardown.
            StreamFilters.Trace.WriteLine("Entering method OnPDFControlExit");

            // Set only while this method runs, so a nested call returns immediately.
            if (this.fieldExitFormHandling)
            {
                StreamFilters.Trace.WriteLine("Exiting method OnPDFControlExit");
                return;
            }

            this.fieldExitFormHandling = true;
            // Cleared first, then set again from the editor if there is one. Without an editor,
            // the widget for Tab navigation stays null.
            this.activeFieldWidget = null;

            bool formValuesChanged = false;

            // get the value of the form field
            if (this.editBox != null)
            {
                StreamFilters.Trace.WriteLine("Set current field widget; active control is " + (editBox != null ? "OK" : "null"));

                this.activeFieldWidget = this.editBox.FieldWidget;

                StreamFilters.Trace.WriteLine("Current field widget is " + (this.activeFieldWidget != null ? "not null" : "null"));

                StreamFilters.Trace.WriteLine("Set field value; field is " + (this.activeFieldWidget != null && this.activeFieldWidget.Field != null ? "not null" : "null"));

                // The editor's value is written to the field before any teardown, so the field
                // holds the user's input even if later steps return early.
                this.activeFieldWidget.Field.Value = this.editBox.GetValue();

                StreamFilters.Trace.WriteLine("Test control type - Textbox");

                // remove event handler
                if (this.activeFieldWidget.Field.Type == PDFFieldType.TextBox)
                {
                    // The commit handler is removed from whichever text editor type is active, so
                    // disposing it cannot call back into this method.
                    PdfTextBoxEditor textboxControl = this.editBox as PdfTextBoxEditor;

                    if (textboxControl != null)
                    {
                        StreamFilters.Trace.WriteLine("Remove event handler");

                        textboxControl.RemoveEditCommitted(new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit));
                    }
                    else
                    {
                        PdfTextBoxControl textboxControlMultiline = this.editBox as PdfTextBoxControl;

                        if (textboxControlMultiline != null)
                        {
                            StreamFilters.Trace.WriteLine("Remove event handler from standard text box");

                            textboxControlMultiline.RemoveCommitted(new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit));
                        }
                    }

                    // Text, list and drop-down edits count as value changes, and only these raise
                    // FieldEndEdit below.
                    formValuesChanged = true;
                }

                StreamFilters.Trace.WriteLine("Test control type - ListBox");

                // remove event handler
                if (this.activeFieldWidget.Field.Type == PDFFieldType.ListBox)
                {
                    StreamFilters.Trace.WriteLine("Remove event handler");

                    ((PdfListBoxControl)this.editBox).RemoveCommitted(new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit));

                    formValuesChanged = true;
                }

                StreamFilters.Trace.WriteLine("Test control type - DropDownList");

                // remove event handler
                if (this.activeFieldWidget.Field.Type == PDFFieldType.DropDownList)
                {
                    StreamFilters.Trace.WriteLine("Remove event handler");

                    ((PdfDropDownListControl)this.editBox).SelectionCommitted -= new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit);

                    formValuesChanged = true;
                }

                StreamFilters.Trace.WriteLine("Get active control: " + (editBox != null ? "OK" : "is null"));

                // The editor is removed from Controls, disposed and forgotten, so the next field
                // click or free text activation starts fresh.
                Control editControl = this.editBox as Control;

                StreamFilters.Trace.WriteLine("Remove active control from form");

                this.Controls.Remove(editControl);

                StreamFilters.Trace.WriteLine("Dispose active control");

                editControl.Dispose();

                this.editBox = null;
            }

            // validate the form
            if (formValuesChanged && this.FieldEndEdit != null)
            {
                // FieldEndEdit receives the widget whose value was just written.
                FieldEditEventArgs eventArgs = new FieldEditEventArgs(this.activeFieldWidget);

                StreamFilters.Trace.WriteLine("Fire FieldEndEdit");

                this.FieldEndEdit(this, eventArgs);
            }

            StreamFilters.Trace.WriteLine("Test if Tab pressed");

            // go to the next field widget
            if (args.IsVisible)
            {
                // When args.IsVisible is true, focus moves on through GoToFormField, with
                // args.IsEnabled passed as its previous flag. OnMouseDown and OnResize pass false
                // for both, so they just drop focus.
                StreamFilters.Trace.WriteLine("Go to next field");

                this.GoToFormField(this.activeFieldWidget, args.IsEnabled);
            }
            else
            {
                StreamFilters.Trace.WriteLine("No active field widget");

                this.activeFieldWidget = null;
            }

            // The guard is released before the repaint.
            this.fieldExitFormHandling = false;

            StreamFilters.Trace.WriteLine("Refresh the viewer");

            this.Refresh();

            StreamFilters.Trace.WriteLine("Exiting method OnPDFControlExit");
        }

        /// <summary>
        /// Gets the go to form field.
        /// </summary>
        ///
        /// <param name="actualFieldWidget">The actual field widget.</param>
        /// <param name="previous">true to previous.</param>
        private void GoToFormField(PDFFieldWidget actualFieldWidget, bool previous)
        {
            // Tab order is the order of annotations on the current page. Non-widget annotations
            // and read-only fields are skipped.
            if (!previous)
            {
                bool pageChanged = true;
                // Searches forward from the annotation after the current widget. If the widget is
                // not on this page, IndexOf gives -1 and the search starts at 0.
                int i = this.Page.Annotations.IndexOf(actualFieldWidget) + 1;
                PDFFieldWidget nextWidget = null;

                while (i < this.Page.Annotations.Count)
                {
                    nextWidget = this.Page.Annotations[i] as PDFFieldWidget;

                    if (nextWidget != null && nextWidget.Field.ReadOnly == true)
                    {
                        nextWidget = null;
                    }

                    if (nextWidget != null)
                    {
                        break;
                    }

                    i++;
                }

                // With nothing after the current widget, the search wraps to the first eligible
                // widget on the page. pageChanged becomes false, which changes the corner used for
                // scrolling below.
                if (nextWidget == null)
                {
                    pageChanged = false;

                    for (int j = 0; j < this.Page.Annotations.Count; j++)
                    {
                        nextWidget = this.Page.Annotations[j] as PDFFieldWidget;

                        if (nextWidget != null && nextWidget.Field.ReadOnly == true)
                        {
                            nextWidget = null;
                        }

                        if (nextWidget != null)
                        {
                            break;
                        }
                    }
                }

                this.activeFieldWidget = nextWidget;

                if (this.activeFieldWidget != null)
                {
                    // The scroll target is the widget's left edge, with LLY when the search did
                    // not wrap and URY when it did.
                    PDFPoint point = new PDFPoint(
                        this.activeFieldWidget.PDFRectangle.LLX,
                        pageChanged ? this.activeFieldWidget.PDFRectangle.LLY : this.activeFieldWidget.PDFRectangle.URY);

                    int pageIndex = this.Document.Pages.IndexOf(this.activeFieldWidget.Page);

                    // The widget is selected and scrolled into view before an editor is opened on
                    // it.
                    this.SelectAnnotation(this.activeFieldWidget);
                    this.EnsurePageVisible(pageIndex, point);

                    // Only text boxes, drop-downs and list boxes open an editor automatically.
                    // Other field types are just selected, and Space can toggle them in OnKeyDown.
                    if (this.activeFieldWidget.Field.Type == PDFFieldType.TextBox ||
                        this.activeFieldWidget.Field.Type == PDFFieldType.DropDownList ||
                        this.activeFieldWidget.Field.Type == PDFFieldType.ListBox)
                    {
                        this.FormFieldClick(pageIndex, this.activeFieldWidget, true, MouseButtons.None, Point.Empty);
                    }
                }
            }
            else
            {
                bool pageChanged = true;
                // Shift+Tab walks backwards and wraps to the last eligible widget on the page.
                int i = this.Page.Annotations.IndexOf(actualFieldWidget) - 1;
                PDFFieldWidget nextWidget = null;

                while (i >= 0)
                {
                    nextWidget = this.Page.Annotations[i] as PDFFieldWidget;

                    if (nextWidget != null && nextWidget.Field.ReadOnly == true)
                    {
                        nextWidget = null;
                    }

                    if (nextWidget != null)
                    {
                        break;
                    }

                    i--;
                }

                if (nextWidget == null)
                {
                    pageChanged = false;

                    for (int j = this.Page.Annotations.Count - 1; j >= 0; j--)
                    {
                        nextWidget = this.Page.Annotations[j] as PDFFieldWidget;

                        if (nextWidget != null && nextWidget.Field.ReadOnly == true)
                        {
                            nextWidget = null;
                        }

                        if (nextWidget != null)
                        {
                            break;
                        }
                    }
                }

                this.activeFieldWidget = nextWidget;

                if (this.activeFieldWidget != null)
                {
                    // Going backwards, only text-like fields are selected and scrolled to. Any
                    // other widget becomes active for the keyboard without being scrolled into
                    // view.
                    if (this.activeFieldWidget.Field.Type == PDFFieldType.TextBox ||
                        this.activeFieldWidget.Field.Type == PDFFieldType.DropDownList ||
                        this.activeFieldWidget.Field.Type == PDFFieldType.ListBox)
                    {
                        PDFPoint point = new PDFPoint(
                            this.activeFieldWidget.PDFRectangle.LLX,
                            pageChanged ? this.activeFieldWidget.PDFRectangle.URY : this.activeFieldWidget.PDFRectangle.LLY);

                        int pageIndex = this.Document.Pages.IndexOf(this.activeFieldWidget.Page);

                        this.SelectAnnotation(this.activeFieldWidget);
                        this.EnsurePageVisible(pageIndex, point);

                        this.FormFieldClick(pageIndex, this.activeFieldWidget, true, MouseButtons.None, Point.Empty);
                    }
                }
            }

            // The page's own selection follows the new active widget and is cleared when none was
            // found.
            this.Page.SelectedAnnotation = this.activeFieldWidget;
        }

        /// <summary>
        /// Executes the field click action.
        /// </summary>
        ///
        /// <param name="pageIndex">Zero-based index of the page.</param>
        /// <param name="fieldWidget">The field widget.</param>
        /// <param name="doFieldEditing">true to do field editing.</param>
        /// <param name="button">The button.</param>
        /// <param name="location">The location.</param>
        private void FormFieldClick(int pageIndex, PDFFieldWidget fieldWidget, bool doFieldEditing, MouseButtons button, Point location)
        {
            // The clicked widget becomes the focus target for Tab and Space handling.
            this.activeFieldWidget = fieldWidget;

            // FieldClick and FieldContextMenu come only from real clicks. Keyboard navigation
            // calls with doFieldEditing true and skips them.
            if (this.FieldClick != null && !doFieldEditing)
            {
                FieldClickEventArgs eventArgs = new FieldClickEventArgs(fieldWidget, button, location);

                this.FieldClick(this, eventArgs);
            }

            if (this.FieldContextMenu != null && !doFieldEditing && button == MouseButtons.Right)
            {
                FieldContextMenuEventArgs eventArgs = new FieldContextMenuEventArgs(fieldWidget, location);

                this.FieldContextMenu(this, eventArgs);
            }

            // if AllowFormFill is set to false then form fill for the opened
            // document is disabled.
            if (this.allowFormFill == false || fieldWidget.Field.ReadOnly)
            {
                // Read-only fields also stop here, after the click events but before any editing.
                return;
            }

            // EditAnnotations mode never edits field values. FieldBeginEdit is not raised in that
            // mode.
            bool allowEdit = (this.workMode != UserInteractiveWorkMode.EditAnnotations);

            // A FieldBeginEdit subscriber can veto editing by clearing AllowEdit.
            if (this.FieldBeginEdit != null)
            {
                if (allowEdit)
                {
                    FieldEditEventArgs eventArgs = new FieldEditEventArgs(fieldWidget);
                    this.FieldBeginEdit(this, eventArgs);
                    allowEdit = eventArgs.AllowEdit;
                }
            }

            if (allowEdit)
            {
                if (fieldWidget.Field.Type == PDFFieldType.TextBox)
                {
                    // UseWinFormsControlsForFormFields picks the editor: PdfTextBoxEditor when
                    // false, PdfTextBoxControl when true.
                    if (this.useWinFormsControlsForFormFields == false)
                    {
                        PdfTextBoxEditor textboxControl = new PdfTextBoxEditor();
                        textboxControl.PageView = this;
                        textboxControl.FieldWidget = fieldWidget;
                        textboxControl.Scale = this.Zoom / 100.0;
                        textboxControl.Visible = true;

                        // The editor covers the widget's rectangle converted to client coordinates
                        // on the widget's page.
                        Rectangle rectangle = this.ConvertPDFRectangleToScreenRectangle(pageIndex, fieldWidget.PDFRectangle);

                        textboxControl.Location = rectangle.Location;
                        textboxControl.Size = rectangle.Size;
                        textboxControl.AddEditCommitted(new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit));
                        textboxControl.Spacing = this.dpiX;

                        // Keyboard navigation selects all the text so typing replaces the old
                        // value. A mouse click keeps the caret behavior of the editor.
                        if (doFieldEditing)
                        {
                            textboxControl.SelectAll();
                        }

                        this.Controls.Add(textboxControl);
                        textboxControl.Focus();

                        this.editBox = textboxControl;
                    }
                    else
                    {
                        PdfTextBoxControl textboxControl = new PdfTextBoxControl();
                        textboxControl.PageView = this;
                        textboxControl.Scale = this.Zoom / 100.0;
                        textboxControl.FieldWidget = fieldWidget;
                        textboxControl.Visible = true;

                        // The field's MaxLength is applied only when positive.
                        int maxLength = ((PDFTextBoxField)fieldWidget.Field).MaxLength;

                        if (maxLength > 0)
                        {
                            textboxControl.MaxLength = maxLength;
                        }

                        Rectangle rectangle = this.ConvertPDFRectangleToScreenRectangle(pageIndex, fieldWidget.PDFRectangle);

                        textboxControl.ApplyBounds(rectangle.Location, rectangle.Size);
                        textboxControl.AddCommitted(new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit));
                        textboxControl.Spacing = this.dpiX;

                        if (doFieldEditing)
                        {
                            textboxControl.SelectAllText();
                        }

                        this.Controls.Add(textboxControl);
                        textboxControl.Focus();

                        this.editBox = textboxControl;
                    }
                }

                // List boxes and drop-downs get their own editor controls, sized and committed the
                // same way as text boxes.
                if (fieldWidget.Field.Type == PDFFieldType.ListBox)
                {
                    PdfListBoxControl listboxControl = new PdfListBoxControl();
                    listboxControl.PageView = this;
                    listboxControl.FieldWidget = fieldWidget;
                    listboxControl.Scale = this.Zoom / 100.0;
                    listboxControl.Visible = true;

                    Rectangle rectangle = this.ConvertPDFRectangleToScreenRectangle(pageIndex, fieldWidget.PDFRectangle);

                    listboxControl.Location = rectangle.Location;
                    listboxControl.Size = rectangle.Size;
                    listboxControl.AddCommitted(new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit));
                    listboxControl.Spacing = this.dpiX;
                    this.Controls.Add(listboxControl);
                    listboxControl.Focus();

                    this.editBox = listboxControl;
                }

                if (fieldWidget.Field.Type == PDFFieldType.DropDownList)
                {
                    PdfDropDownListControl comboboxControl = new PdfDropDownListControl();
                    comboboxControl.PageView = this;
                    comboboxControl.FieldWidget = fieldWidget;
                    comboboxControl.Scale = this.Zoom / 100.0;
                    comboboxControl.Visible = true;

                    Rectangle rectangle = this.ConvertPDFRectangleToScreenRectangle(pageIndex, fieldWidget.PDFRectangle);

                    comboboxControl.Location = rectangle.Location;
                    comboboxControl.Size = rectangle.Size;
                    comboboxControl.SelectionCommitted += new EventHandler<PointerStateEventArgs>(this.PDFControl_OnControlExit);
                    comboboxControl.Spacing = this.dpiX;
                    this.Controls.Add(comboboxControl);
                    comboboxControl.Focus();

                    this.editBox = comboboxControl;
                }

                // Check boxes toggle in place with no editor.
                if (fieldWidget.Field.Type == PDFFieldType.CheckBox)
                {
                    PDFCheckBoxWidget checkBox = (PDFCheckBoxWidget)fieldWidget;

                    checkBox.Checked = !checkBox.Checked;
                }

                if (fieldWidget.Field.Type == PDFFieldType.RadioButton)
                {
                    PDFRadioButtonItem radioButton = (PDFRadioButtonItem)fieldWidget;

                    // Clicking a radio item only turns it on; clicking one that is already on
                    // changes nothing.
                    if (!radioButton.Checked)
                    {
                        radioButton.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Executes the validate field action.
        /// </summary>
        ///
        /// <param name="fieldWidget">The field widget.</param>
        ///
        /// <returns>
        /// True if it succeeds, false if it fails.
        /// </returns>
        internal bool ValidateFieldWidget(PDFFieldWidget fieldWidget)
        {
            // With no FieldValidate subscriber every value is valid. Otherwise the subscriber's
            // IsValid decides.
            if (this.FieldValidate != null)
            {
                FieldValidateEventArgs args = new FieldValidateEventArgs(fieldWidget);

                this.FieldValidate(this, args);

                return args.IsValid;
            }

            return true;
        }

        #endregion

        #region Mouse Handling

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The base handler runs first, so MouseClick subscribers run before annotation and
            // page handling.
            base.OnMouseClick(e);

            if (this.document != null && this.document.GetEngineDocument() != null)
            {
                // The page is looked up including annotations that stick out past the page edge.
                int pageIndex = this.GetPageAtPoint(e.Location, this.showAnnotations);
                PDFAnnotation annotation = null;

                // The annotation search covers every page, or only the current page in single-page
                // layout. It is not interactive-only, so read-only and locked annotations still
                // raise click events.
                if (this.showAnnotations)
                {
                    int firstPage = 0;
                    int lastPage = this.document.Pages.Count;

                    if (this.EffectivePageDisplayLayout == PDFPageDisplayLayout.SinglePage)
                    {
                        firstPage = this.currentPage;
                        lastPage = firstPage + 1;
                    }

                    for (int i = firstPage; i < lastPage; i++)
                    {
                        AnnotationRenderer annotationView = this.FindAnnotationAt(i, e.Location, false);

                        if (annotationView != null)
                        {
                            annotation = annotationView.Annotation;
                            break;
                        }
                    }
                }

                // The page index is saved so that, if a handler such as a link action navigated
                // away, the view does not jump back to the clicked page afterwards.
                int previousPage = this.currentPage;
                this.activeFieldWidget = null;

                if (annotation != null)
                {
                    // The clicked annotation decides the page, which may differ from the page
                    // found by geometry when an annotation sticks out.
                    pageIndex = this.document.Pages.IndexOf(annotation.Page);
                    PDFPoint point = this.ConvertScreenPointToPDFPoint(pageIndex, e.Location);
                    // Looks up a link at the exact point as well, so a link lying under another
                    // annotation still runs.
                    PDFLinkAnnotation linkAnnotation = this.document.Pages[pageIndex].FindLinkAnnotationAt(point.X, point.Y);

                    // Widgets go to form handling; all other subtypes raise the annotation events.
                    if (annotation.GetSubtype() != "/Widget")
                    {
                        if (this.AnnotationClick != null)
                        {
                            this.AnnotationClick(this, new AnnotationClickEventArgs(annotation, e.Button));
                        }

                        if (this.AnnotationContextMenu != null && e.Button == MouseButtons.Right)
                        {
                            this.AnnotationContextMenu(this, new AnnotationContextMenuEventArgs(annotation, e.Location));
                        }

                        // A link runs either when the clicked annotation is a link or when a link
                        // lies under the point.
                        if (annotation.GetSubtype() == "/Link" || linkAnnotation != null)
                        {
                            this.ActivateLinkAnnotation(linkAnnotation != null ? linkAnnotation : annotation as PDFLinkAnnotation);
                        }

                        // A left click on a free text annotation opens its text editor, subject to
                        // the mode and flags checked in ActivateFreeTextAnnotation.
                        if (annotation.GetSubtype() == "/FreeText" && e.Button == MouseButtons.Left)
                        {
                            this.ActivateFreeTextAnnotation(annotation as PDFFreeTextAnnotation);
                        }
                    }
                    else
                    {
                        PDFFieldWidget fieldWidget = annotation as PDFFieldWidget;

                        if (fieldWidget != null)
                        {
                            this.FormFieldClick(pageIndex, fieldWidget, false, e.Button, e.Location);
                        }
                    }
                }
                else if (pageIndex != -1 && this.PageClick != null)
                {
                    // PageClick fires only when no annotation was hit, with the point in both PDF
                    // and client coordinates.
                    PDFPoint point = this.ConvertScreenPointToPDFPoint(pageIndex, e.Location);
                    this.PageClick(this, new PageClickEventArgs(pageIndex, e.Button, point, e.Location));
                }

                if (pageIndex != -1 && pageIndex != this.currentPage && previousPage == this.currentPage)
                {
                    this.SetCurrentPage(pageIndex);
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Base first, so DoubleClick subscribers run before finishing tools.
            base.OnMouseDoubleClick(e);

            if (this.document != null && this.document.GetEngineDocument() != null)
            {
                // A double click finishes a polyline or poly-measure. The tool is cleared before
                // the annotation is created.
                if (this.workMode == UserInteractiveWorkMode.AddPolylineAnnotation)
                {
                    List<PDFPoint> points = this.annotationControl.Points;
                    this.annotationControl = null;
                    this.AddPolylineAnnotation(points);
                }

                if (this.workMode == UserInteractiveWorkMode.AddPolyMeasureAnnotation)
                {
                    // The running distance tooltip is hidden once the poly-measure is done.
                    this.annotationToolTip.Hide(this);
                    List<PDFPoint> points = this.annotationControl.Points;
                    this.annotationControl = null;
                    this.AddPolyMeasureAnnotation(points);
                }

                int pageIndex = this.GetPageAtPoint(e.Location, this.showAnnotations);

                if (pageIndex != -1)
                {
                    PDFAnnotation annotation = null;
                    PDFPoint point = this.ConvertScreenPointToPDFPoint(pageIndex, e.Location);

                    if (this.showAnnotations)
                    {
                        // Only the page under the pointer is searched for an annotation, not every
                        // displayed page.
                        AnnotationRenderer annotationView = this.FindAnnotationAt(pageIndex, e.Location, false);

                        if (annotationView != null)
                        {
                            annotation = annotationView.Annotation;
                        }
                    }

                    // Like single clicks, the page saved here stops the view from switching back
                    // after a handler has navigated.
                    int previousPage = this.currentPage;

                    if (annotation != null)
                    {
                        if (this.AnnotationDoubleClick != null)
                        {
                            this.AnnotationDoubleClick(this, new AnnotationClickEventArgs(annotation, e.Button));
                        }
                    }
                    else if (this.PageDoubleClick != null)
                    {
                        this.PageDoubleClick(this, new PageClickEventArgs(pageIndex, e.Button, point, e.Location));
                    }

                    if (pageIndex != this.currentPage && previousPage == this.currentPage)
                    {
                        this.SetCurrentPage(pageIndex);
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Without pages nothing is handled, and base.OnMouseDown is not called either.
            if (this.document == null || this.document.Pages == null || this.document.Pages.Count == 0)
            {
                return;
            }

            bool refresh = false;

            // An open editor is validated before the click leaves it. It is highlighted during
            // validation; an invalid value keeps the editor open and the click is ignored.
            if (this.editBox != null)
            {
                ((FormFieldControl)this.editBox).IsHighlighted = true;
                bool isValid = this.ValidateFieldWidget(this.editBox.FieldWidget);
                ((FormFieldControl)this.editBox).IsHighlighted = false;

                if (!isValid)
                {
                    return;
                }

                // A valid value is committed and the editor closed. Passing false for both flags
                // means focus does not move to another field.
                this.PDFControl_OnControlExit(this.editBox, new PointerStateEventArgs(false, false, new Point(0, 0)));
            }

            int pageIndex = -1;
            AnnotationRenderer annotationView = null;
            int firstPage = 0;
            int lastPage = this.document.Pages.Count;

            // Only selectable annotations count here, since the search is interactive-only. In
            // single-page layout only the current page is searched.
            if (this.EffectivePageDisplayLayout == PDFPageDisplayLayout.SinglePage)
            {
                firstPage = this.currentPage;
                lastPage = firstPage + 1;
            }

            for (int i = firstPage; i < lastPage; i++)
            {
                annotationView = this.FindAnnotationAt(i, e.Location, true);

                if (annotationView != null)
                {
                    pageIndex = this.document.Pages.IndexOf(annotationView.Annotation.Page);
                    break;
                }
            }

            // With no annotation under the pointer, the page is found by geometry.
            if (pageIndex == -1)
            {
                pageIndex = this.GetPageAtPoint(e.Location, this.showAnnotations);
            }

            if (pageIndex != -1)
            {
                if (this.showAnnotations)
                {
                    // The view repaints only when the selection actually changes.
                    if (annotationView != this.SelectedAnnotation)
                    {
                        refresh = true;
                    }

                    this.SelectedAnnotation = annotationView;

                    if (this.SelectedAnnotation != null)
                    {
                        PDFPoint point = this.pagesViews[pageIndex].ToPdfPoint(e.Location);
                        // Handle hit-testing uses PDF coordinates and the page rotation, so it
                        // finds the same handle whichever way the page is turned.
                        this.activeResizeHandle = SelectionHandles.HitTestHandle(point, this.SelectedAnnotation.Annotation, this.document.Pages[pageIndex].Rotation);

                        // In edit mode the cursor shows the handle under the pointer at once.
                        if (this.workMode == UserInteractiveWorkMode.EditAnnotations)
                        {
                            base.Cursor = SelectionHandles.GetCursorForHandle(this.activeResizeHandle, this.defaultCursor);
                        }

                        // dragging an end point of a measure annotation redraws it
                        if (this.SelectedAnnotation.Annotation.Type == PDFAnnotationType.Measure &&
                            (this.activeResizeHandle == ResizeHandle.TopCenter || this.activeResizeHandle == ResizeHandle.BottomCenter))
                        {
                            // Dragging the top or bottom handle of a measure annotation starts a
                            // measure tool from the fixed end. TopCenter keeps the end point fixed
                            // and moves the start; BottomCenter keeps the start fixed and moves
                            // the end. The original is hidden while the tool draws the preview.
                            PDFMeasureAnnotation measureAnnotation = this.SelectedAnnotation.Annotation as PDFMeasureAnnotation;
                            this.annotationControl = AnnotationTool.Create(this, UserInteractiveWorkMode.AddMeasureAnnotation, this.pagesViews[pageIndex]);
                            (this.annotationControl as MeasureArrow).set_ScaleAndUnit(measureAnnotation.ScaleAndUnit);

                            if (this.activeResizeHandle == ResizeHandle.TopCenter)
                            {
                                this.annotationControl.SetStartPoint(measureAnnotation.EndPoint);
                                this.annotationControl.SetLastPoint(measureAnnotation.StartPoint);
                            }

                            if (this.activeResizeHandle == ResizeHandle.BottomCenter)
                            {
                                this.annotationControl.SetStartPoint(measureAnnotation.StartPoint);
                                this.annotationControl.SetLastPoint(measureAnnotation.EndPoint);
                            }

                            this.SelectedAnnotation.SetVisible(false);
                        }
                    }
                }

                if (e.Button == MouseButtons.Left)
                {
                    // A left click always clears an existing text selection and raises
                    // TextSelectionCleared.
                    if (this.textSelection != null)
                    {
                        this.textSelection = null;

                        if (this.TextSelectionCleared != null)
                        {
                            this.TextSelectionCleared(this, new EventArgs());
                        }
                    }

                    // Drag state starts here. OnMouseMove uses it to choose drag handling over
                    // hover handling.
                    this.mouseIsDown = true;
                    this.mouseDownLocation = e.Location;
                    this.lastMouseLocation = e.Location;

                    bool toolCreated = false;

                    // A tool that already exists is kept. This lets polygon, polyline and
                    // poly-measure add a point with each click.
                    if (this.annotationControl == null)
                    {
                        this.annotationControl = AnnotationTool.Create(this, this.workMode, this.pagesViews[pageIndex]);
                        toolCreated = true;

                        // A new measure tool starts with the default scale so its preview shows
                        // converted distances.
                        if (this.workMode == UserInteractiveWorkMode.AddMeasureAnnotation)
                        {
                            (this.annotationControl as MeasureArrow).set_ScaleAndUnit(this.defaultMeasureAnnotationScaleAndUnit);
                        }
                    }

                    // The start point is set only on a freshly created tool. The null check skips
                    // modes for which no tool is returned.
                    if (this.annotationControl != null && toolCreated)
                    {
                        this.annotationControl.SetStartPoint(this.pagesViews[pageIndex].ToPdfPoint(e.Location));

                        // Single-gesture tools start with last = start, so a click without a drag
                        // yields two equal points, which the Add* helpers reject where it matters.
                        // Poly tools collect points click by click instead.
                        if (this.workMode != UserInteractiveWorkMode.AddPolygonAnnotation &&
                            this.workMode != UserInteractiveWorkMode.AddPolylineAnnotation &&
                            this.workMode != UserInteractiveWorkMode.AddPolyMeasureAnnotation)
                        {
                            this.annotationControl.SetLastPoint(this.annotationControl.StartPoint);
                        }
                    }

                    // Zoom tools act on mouse down, stepping one preset and centering on the
                    // clicked point of the current page.
                    if (this.workMode == UserInteractiveWorkMode.ZoomIn || this.workMode == UserInteractiveWorkMode.ZoomOut)
                    {
                        this.ZoomAtPoint(this.currentPage, e.Location, this.WorkMode == UserInteractiveWorkMode.ZoomIn);
                    }
                }

                // Clicking on another page makes it current.
                if (pageIndex != this.currentPage)
                {
                    this.SetCurrentPage(pageIndex);
                }
            }
            else if (this.SelectedAnnotation != null)
            {
                // Clicking outside every page clears the selection.
                this.SelectedAnnotation = null;
                refresh = true;
            }

            if (refresh)
            {
                this.Refresh();
            }

            // The base handler runs last, after selection and tool setup.
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.mouseIsDown)
            {
                // While dragging with a tool, the pointer is always mapped on the current page,
                // which mouse down has already set to the page where the drag began.
                if (this.annotationControl != null)
                {
                    PDFPoint point = this.pagesViews[this.PageNumber].ToPdfPoint(e.Location);

                    // holding Shift constrains lines to horizontal or vertical
                    if (this.annotationControl is MeasureArrow || this.annotationControl is LineAnnotationTool)
                    {
                        // Builds a GetKeyState-style value from ModifierKeys, with the high bit
                        // set while Shift is held.
                        int keyState = (Control.ModifierKeys & Keys.Shift) != 0 ? 0x8000 : 0;

                        if ((keyState & 0x8000) == 0x8000)
                        {
                            double deltaX = Math.Abs(point.X - this.annotationControl.StartPoint.X);
                            double deltaY = Math.Abs(point.Y - this.annotationControl.StartPoint.Y);

                            // The larger movement wins. For example, from start (100,100) to
                            // (160,110), dx 60 is greater than dy 10, so y snaps to 100 and the
                            // line stays horizontal.
                            if (deltaX > deltaY)
                            {
                                point.Y = this.annotationControl.StartPoint.Y;
                            }
                            else
                            {
                                point.X = this.annotationControl.StartPoint.X;
                            }
                        }
                    }

                    this.annotationControl.SetLastPoint(point);

                    // A text selection tool updates the selection live, so it is drawn during the
                    // drag.
                    TextSelectTool textSelectTool = this.annotationControl as TextSelectTool;

                    if (textSelectTool != null)
                    {
                        this.textSelection = textSelectTool.get_TextSelection();
                    }

                    // Ink draws only the newest segment directly on the control and avoids a full
                    // repaint on every move.
                    if (this.workMode == UserInteractiveWorkMode.AddInkAnnotation)
                    {
                        this.DrawLastSegment();
                    }
                    else
                    {
                        this.Refresh();
                    }
                }
                else
                {
                    // Without a tool, the drag pans or moves the selection. Deltas count only
                    // since the previous event.
                    int dx = e.Location.X - this.lastMouseLocation.X;
                    int dy = e.Location.Y - this.lastMouseLocation.Y;
                    this.lastMouseLocation = e.Location;

                    if (this.workMode == UserInteractiveWorkMode.PanAndScan ||
                        (this.workMode == UserInteractiveWorkMode.EditAnnotations && this.SelectedAnnotation == null))
                    {
                        // AutoScrollPosition reads as negative offsets but is set with positive
                        // ones. Adding the delta and negating turns the old offset into the new
                        // one. For example, an offset of -300 plus a 20-pixel drag down gives
                        // -280, which is set as 280, so the content follows the pointer. Results
                        // of 0 or more become 0.
                        Point scrollPosition = this.ScrollPosition;
                        scrollPosition.X = scrollPosition.X + dx;
                        scrollPosition.X = scrollPosition.X < 0 ? -scrollPosition.X : 0;
                        scrollPosition.Y = scrollPosition.Y + dy;
                        scrollPosition.Y = scrollPosition.Y < 0 ? -scrollPosition.Y : 0;
                        this.ScrollPosition = scrollPosition;

                        // Panning only repositions the renderers; restarting the timer runs the
                        // full Update once dragging pauses.
                        this.scrollTimer.Stop();
                        this.scrollTimer.Start();
                        this.UpdatePageLayout(ViewUpdateKind.Reposition);
                        this.Refresh();
                    }

                    // In edit mode a selected annotation is moved or resized by the delta of the
                    // handle picked on mouse down.
                    if (this.SelectedAnnotation != null && this.workMode == UserInteractiveWorkMode.EditAnnotations)
                    {
                        this.SelectedAnnotation.MoveOrResize(
                            this.activeResizeHandle,
                            dx,
                            dy,
                            this.SelectedAnnotation.Annotation.Type == PDFAnnotationType.Measure);
                        this.Refresh();
                    }
                }
            }
            else
            {
                // Between clicks of a poly tool, hover handling does nothing else; the next click
                // comes from OnMouseDown.
                if (this.workMode == UserInteractiveWorkMode.AddPolygonAnnotation ||
                    this.workMode == UserInteractiveWorkMode.AddPolylineAnnotation ||
                    this.workMode == UserInteractiveWorkMode.AddPolyMeasureAnnotation)
                {
                    if (this.annotationControl != null && this.annotationControl.Points.Count > 0)
                    {
                        this.lastMouseLocation = e.Location;

                        if (this.workMode == UserInteractiveWorkMode.AddPolyMeasureAnnotation)
                        {
                            // The running length is the sum of all placed segments plus a
                            // rubber-band segment to the pointer. For example, points (0,0) and
                            // (30,40) with the pointer at (30,100) give 50 + 60 = 110 points
                            // before unit conversion.
                            List<PDFPoint> points = this.annotationControl.Points;
                            int count = points.Count;
                            double distance = 0d;

                            for (int i = 0; i < count - 1; i++)
                            {
                                double deltaX = points[i].X - points[i + 1].X;
                                double deltaY = points[i].Y - points[i + 1].Y;
                                distance += Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
                            }

                            PDFPoint current = this.pagesViews[this.PageNumber].ToPdfPoint(e.Location);
                            double lastX = points[count - 1].X - current.X;
                            double lastY = points[count - 1].Y - current.Y;
                            distance += Math.Sqrt(lastX * lastX + lastY * lastY);

                            string unit;
                            // The distance is converted with the default scale and unit, which
                            // also supplies the unit text.
                            distance = AppearanceBuilder.ConvertPointToUnit(this.defaultMeasureAnnotationScaleAndUnit, distance, out unit);

                            // The invariant culture keeps the decimal point the same on every
                            // system. Up to three decimals are shown, and the tooltip sits 32
                            // pixels below the pointer.
                            string text = string.Format(CultureInfo.InvariantCulture, "{0:0.###} {1}", distance, unit);
                            Point toolTipLocation = new Point(e.Location.X, e.Location.Y + 32);
                            this.annotationToolTip.Show(text, this, toolTipLocation);
                        }

                        return;
                    }
                }

                // Plain hover: handles, cursors and tooltips for the page under the pointer.
                int pageIndex = this.GetPageAtPoint(e.Location, this.showAnnotations);

                if (pageIndex != -1)
                {
                    PDFPoint point = this.pagesViews[pageIndex].ToPdfPoint(e.Location);

                    // Handles are hit-tested only when the selected annotation is on the hovered
                    // page.
                    if (this.SelectedAnnotation != null && this.SelectedAnnotation.Annotation.Page == this.document.Pages[pageIndex])
                    {
                        this.activeResizeHandle = SelectionHandles.HitTestHandle(point, this.SelectedAnnotation.Annotation, this.document.Pages[pageIndex].Rotation);
                    }

                    // Edit mode shows the resize or move cursor for the current handle.
                    if (this.workMode == UserInteractiveWorkMode.EditAnnotations)
                    {
                        base.Cursor = SelectionHandles.GetCursorForHandle(this.activeResizeHandle, this.defaultCursor);
                    }
                    else if (this.workMode == UserInteractiveWorkMode.AddRectangleAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddEllipseAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddLineAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddMeasureAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddLinkAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddHighlightAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddUnderlineAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddStrikeOutAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddSquigglyAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddFreeTextAnnotation ||
                        this.workMode == UserInteractiveWorkMode.AddTextBoxField ||
                        this.workMode == UserInteractiveWorkMode.AddCheckBoxField ||
                        this.workMode == UserInteractiveWorkMode.AddRadioButtonField ||
                        this.workMode == UserInteractiveWorkMode.AddListBoxField ||
                        this.workMode == UserInteractiveWorkMode.AddDropDownListField ||
                        this.workMode == UserInteractiveWorkMode.AddPushButtonField ||
                        this.workMode == UserInteractiveWorkMode.AddSignatureField)
                    {
                        // Creation modes show a crosshair over any page.
                        base.Cursor = SelectionHandles.GetCursorForHandle(ResizeHandle.Crosshair, this.defaultCursor);
                    }
                    else
                    {
                        // Other modes look for an annotation under the pointer. Locked links are
                        // included so they still get a tooltip and the hand cursor.
                        AnnotationRenderer annotationView = this.FindAnnotationAt(pageIndex, e.Location, true, true);

                        if (annotationView != null && this.annotationToolTips != null)
                        {
                            this.ShowAnnotationToolTip(annotationView.Annotation, e.Location);
                        }
                        else
                        {
                            this.HideAnnotationToolTip();
                        }

                        // Links show a hand cursor, other annotations an arrow, and empty page
                        // areas the default cursor returned for ResizeHandle.None.
                        if (annotationView != null)
                        {
                            if (annotationView.Annotation.Type == PDFAnnotationType.Link)
                            {
                                base.Cursor = SelectionHandles.GetCursorForHandle(ResizeHandle.Hand, this.defaultCursor);
                            }
                            else
                            {
                                base.Cursor = Cursors.Arrow;
                            }
                        }
                        else
                        {
                            base.Cursor = SelectionHandles.GetCursorForHandle(ResizeHandle.None, this.defaultCursor);
                        }
                    }
                }
            }

            // The base handler runs last, whether the move was a drag or a hover.
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.mouseIsDown)
            {
                this.mouseIsDown = false;

                // Mouse up turns the tool's points into the result for the current mode.
                if (this.annotationControl != null)
                {
                    List<PDFPoint> points = this.annotationControl.Points;
                    // Stops the tool's preview. Poly tools turn drawing back on below if they
                    // continue.
                    this.annotationControl.SetDrawEnabled(false);

                    switch (this.workMode)
                    {
                        // Annotations placed by a click use only the first point; rectangle-based
                        // ones use the first two points as opposite corners.
                        case UserInteractiveWorkMode.AddTextAnnotation:
                            this.AddTextAnnotation(points[0]);
                            break;
                        case UserInteractiveWorkMode.AddFileAttachmentAnnotation:
                            this.AddFileAttachmentAnnotation(points[0]);
                            break;
                        case UserInteractiveWorkMode.AddStampAnnotation:
                            this.AddStampAnnotation(points[0]);
                            break;
                        case UserInteractiveWorkMode.AddBarcodeAnnotation:
                            this.AddBarcodeAnnotation(points[0]);
                            break;
                        case UserInteractiveWorkMode.AddRectangleAnnotation:
                            this.AddRectangleAnnotation(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddEllipseAnnotation:
                            this.AddEllipseAnnotation(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddLinkAnnotation:
                            this.AddLinkAnnotation(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddLineAnnotation:
                            this.AddLineAnnotation(points[0], points[1]);
                            break;
                        // Edit mode ends an end-point drag by writing the tool's two points back
                        // to the line or measure annotation, and makes a hidden measure annotation
                        // visible again.
                        case UserInteractiveWorkMode.EditAnnotations:
                            if (this.SelectedAnnotation != null)
                            {
                                if (this.SelectedAnnotation.Annotation.Type == PDFAnnotationType.Measure)
                                {
                                    this.SelectedAnnotation.SetVisible(true);
                                    PDFMeasureAnnotation measureAnnotation = this.SelectedAnnotation.Annotation as PDFMeasureAnnotation;
                                    measureAnnotation.SetLinePoints(points[0], points[1]);
                                }

                                if (this.SelectedAnnotation.Annotation.Type == PDFAnnotationType.Line)
                                {
                                    PDFLineAnnotation lineAnnotation = this.SelectedAnnotation.Annotation as PDFLineAnnotation;
                                    lineAnnotation.SetLinePoints(points[0], points[1]);
                                }
                            }
                            break;
                        case UserInteractiveWorkMode.AddMeasureAnnotation:
                            this.AddMeasureAnnotation(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddFreeTextAnnotation:
                            this.AddFreeTextAnnotation(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddHighlightAnnotation:
                            this.AddTextMarkupAnnotation(points[0], points[1], PDFTextMarkupType.Highlight);
                            break;
                        case UserInteractiveWorkMode.AddSquigglyAnnotation:
                            this.AddTextMarkupAnnotation(points[0], points[1], PDFTextMarkupType.Squiggly);
                            break;
                        case UserInteractiveWorkMode.AddStrikeOutAnnotation:
                            this.AddTextMarkupAnnotation(points[0], points[1], PDFTextMarkupType.StrikeOut);
                            break;
                        case UserInteractiveWorkMode.AddUnderlineAnnotation:
                            this.AddTextMarkupAnnotation(points[0], points[1], PDFTextMarkupType.Underline);
                            break;
                        case UserInteractiveWorkMode.AddInkAnnotation:
                            this.AddInkAnnotation(points);
                            break;
                        case UserInteractiveWorkMode.AddPolygonAnnotation:
                            {
                                // Polygon: the release point is added, and the tool is dropped
                                // only if the polygon closes. Otherwise it is restored, re-enabled
                                // and its newest segment drawn so the next click continues the
                                // outline.
                                this.annotationControl.SetLastPoint(this.pagesViews[this.PageNumber].ToPdfPoint(e.Location));
                                AnnotationTool polygonTool = this.annotationControl;
                                this.annotationControl = null;

                                // keep drawing until the polygon is closed
                                if (!this.AddPolygonAnnotation(polygonTool.Points))
                                {
                                    this.annotationControl = polygonTool;
                                    this.annotationControl.SetDrawEnabled(true);
                                    this.DrawLastSegment();
                                }
                            }
                            break;
                        case UserInteractiveWorkMode.AddPolylineAnnotation:
                        case UserInteractiveWorkMode.AddPolyMeasureAnnotation:
                            // Polylines and poly-measures keep drawing; they are finished by a
                            // double click or a mode change.
                            this.annotationControl.SetLastPoint(this.pagesViews[this.PageNumber].ToPdfPoint(e.Location));
                            this.annotationControl.SetDrawEnabled(true);
                            this.DrawLastSegment();
                            break;
                        case UserInteractiveWorkMode.AddTextBoxField:
                            this.AddTextBoxField(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddCheckBoxField:
                            this.AddCheckBoxField(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddRadioButtonField:
                            this.AddRadioButtonField(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddPushButtonField:
                            this.AddPushButtonField(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddDropDownListField:
                            this.AddDropDownListField(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddListBoxField:
                            this.AddListBoxField(points[0], points[1]);
                            break;
                        case UserInteractiveWorkMode.AddSignatureField:
                            this.AddSignatureField(points[0], points[1]);
                            break;
                        // Marquee zoom uses the dragged rectangle, ignored if under 2 units on a
                        // side.
                        case UserInteractiveWorkMode.ZoomMarquee:
                            this.ZoomToMarquee(points[0], points[1]);
                            break;
                        // The finished text selection is stored, and AfterTextSelect fires only
                        // when it is non-null.
                        case UserInteractiveWorkMode.TextSelect:
                            this.textSelection = (this.annotationControl as TextSelectTool).get_TextSelection();

                            if (this.AfterTextSelect != null && this.textSelection != null)
                            {
                                this.AfterTextSelect(this, new AfterTextSelectEventArgs(this.textSelection));
                            }
                            break;
                    }

                    // Tools that are still drawing, such as unfinished polys, survive for the next
                    // click; all others are discarded.
                    if (this.annotationControl != null && !this.annotationControl.GetDrawEnabled())
                    {
                        this.annotationControl = null;
                    }
                }
                else
                {
                    // Without a tool, the release finishes a move or resize with the delta left
                    // since the last move.
                    int dx = e.Location.X - this.lastMouseLocation.X;
                    int dy = e.Location.Y - this.lastMouseLocation.Y;
                    this.lastMouseLocation = e.Location;

                    if (this.SelectedAnnotation != null && this.workMode == UserInteractiveWorkMode.EditAnnotations)
                    {
                        this.SelectedAnnotation.MoveOrResize(this.activeResizeHandle, dx, dy, true);
                        this.Refresh();

                        // The move handle raises AfterAnnotationMove; any of the eight edge or
                        // corner handles raises AfterAnnotationResize.
                        switch (this.activeResizeHandle)
                        {
                            case ResizeHandle.Move:
                                if (this.AfterAnnotationMove != null)
                                {
                                    this.AfterAnnotationMove(this, new AfterAnnotationMoveEventArgs(this.SelectedAnnotation.Annotation));
                                }
                                break;
                            case ResizeHandle.TopLeft:
                            case ResizeHandle.TopCenter:
                            case ResizeHandle.TopRight:
                            case ResizeHandle.MiddleRight:
                            case ResizeHandle.BottomRight:
                            case ResizeHandle.BottomCenter:
                            case ResizeHandle.BottomLeft:
                            case ResizeHandle.MiddleLeft:
                                if (this.AfterAnnotationResize != null)
                                {
                                    this.AfterAnnotationResize(this, new AfterAnnotationResizeEventArgs(this.SelectedAnnotation.Annotation));
                                }
                                break;
                        }
                    }
                }
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Draws the last segment of the current drawing tool directly on the
        /// control.
        /// </summary>
        private void DrawLastSegment()
        {
            // Draws directly on the control surface, outside the buffered paint. The next full
            // paint draws over it from the buffer.
            List<PDFPoint> points = this.annotationControl.Points;

            // At least two points are needed to form a segment.
            if (points.Count > 1)
            {
                // The last two points are mapped on the current page's renderer into client
                // coordinates.
                Point start = this.pagesViews[this.PageNumber].ToDisplayPoint(points[points.Count - 2]);
                Point end = this.pagesViews[this.PageNumber].ToDisplayPoint(points[points.Count - 1]);

                using (System.Drawing.Graphics graphics = this.CreateGraphics())
                {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;

                    // The preview uses the default ink color and width, antialiased.
                    using (Pen pen = new Pen(this.DefaultInkAnnotationColor, (float)this.DefaultInkAnnotationWidth))
                    {
                        graphics.DrawLine(pen, start, end);
                    }
                }
            }
        }

        #endregion

        #region Navigation and Zoom

        [DefaultValue(null)]
        [Description("Current page being displayed in the control")]
        [Category("PDF")]
        public int PageNumber
        {
            get { return this.currentPage; }
            set
            {
                // The range is checked only when a document is loaded and the value differs.
                // Without a document, the call reaches EnsurePageVisible, which returns at once.
                if (this.document != null && this.document.GetEngineDocument() != null && this.currentPage != value)
                {
                    if (value < 0 || value >= this.document.PageCount)
                    {
                        throw new ArgumentOutOfRangeException("PageNumber", value, "Invalid page number.");
                    }
                }

                // Navigation goes through EnsurePageVisible, which scrolls, lays out and raises
                // PageNumberChanged.
                this.EnsurePageVisible(value);
            }
        }

        /// <summary>
        /// Sets the current page and raises the PageNumberChanged event.
        /// </summary>
        private void SetCurrentPage(int pageIndex)
        {
            // Only updates the index and raises the event; it does not scroll. Scroll, click and
            // wheel handlers call it because the page has already moved on screen.
            if (this.currentPage != pageIndex)
            {
                this.currentPage = pageIndex;

                if (this.PageNumberChanged != null)
                {
                    this.PageNumberChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets the next zoom level in the specified direction.
        /// </summary>
        private double GetNextZoomLevel(double zoom, bool zoomIn)
        {
            // Steps through the zoom presets in order; a value between two presets moves to the
            // neighbor in the chosen direction.
            if (zoomIn)
            {
                // Below the smallest preset, zoom-in jumps to the second preset, so 5 becomes
                // 12.5.
                if (zoom < this.zoomLevels[0])
                {
                    zoom = this.zoomLevels[1];
                }
                else
                {
                    // An exact preset moves one step; a value in between moves to the next preset
                    // up. For example, 100 becomes 125 and 110 becomes 125. Above the largest
                    // preset nothing matches and the value is returned unchanged.
                    for (int i = 0; i < this.zoomLevels.Length - 1; i++)
                    {
                        if (zoom == this.zoomLevels[i])
                        {
                            zoom = this.zoomLevels[i + 1];
                            break;
                        }

                        if (zoom > this.zoomLevels[i] && zoom < this.zoomLevels[i + 1])
                        {
                            zoom = this.zoomLevels[i + 1];
                            break;
                        }
                    }
                }
            }
            else if (zoom > this.zoomLevels[this.zoomLevels.Length - 1])
            {
                // Above the largest preset, zoom-out goes to the second-largest, so 7000 becomes
                // 3200.
                zoom = this.zoomLevels[this.zoomLevels.Length - 2];
            }
            else
            {
                // Zoom-out mirrors this: 100 becomes 50 and 110 becomes 100. Below the smallest
                // preset the value is returned unchanged.
                for (int i = this.zoomLevels.Length - 1; i > 0; i--)
                {
                    if (zoom == this.zoomLevels[i])
                    {
                        zoom = this.zoomLevels[i - 1];
                        break;
                    }

                    if (zoom < this.zoomLevels[i] && zoom > this.zoomLevels[i - 1])
                    {
                        zoom = this.zoomLevels[i - 1];
                        break;
                    }
                }
            }

            return zoom;
        }

        /// <summary>
        /// Zooms to the rectangle drawn with the mouse.
        /// </summary>
        private void ZoomToMarquee(PDFPoint point1, PDFPoint point2)
        {
            PDFRectangle rectangle = new PDFRectangle(point1, point2);

            // Rectangles under 2 units on either side are ignored, so a stray click does not zoom.
            if (rectangle.Width < 2 || rectangle.Height < 2)
            {
                return;
            }

            this.ZoomToPDFRectangle(this.PageNumber, rectangle);
        }

        /// <summary>
        /// Zooms in or out keeping the specified location centered.
        /// </summary>
        private void ZoomAtPoint(int pageIndex, Point location, bool zoomIn)
        {
            // The PDF point under the pointer is captured before the zoom changes, so it can be
            // centered afterwards.
            PDFPoint point = this.ConvertScreenPointToPDFPoint(pageIndex, location);
            double newZoom = this.GetNextZoomLevel(this.Zoom, zoomIn);

            // At the end of the presets the zoom does not change, and nothing is recomputed or
            // raised.
            if (newZoom != this.zoom)
            {
                this.zoom = newZoom;
                // The size cache is cleared and pages are repositioned at the new zoom, so the
                // target page's display size and location are current.
                this.documentSize = new Size(0, 0);
                this.UpdateScrollSize(this.DocumentSize);
                this.UpdatePageLayout(ViewUpdateKind.Reposition);

                PDFSize pageSize = this.document.GetEngineDocument().GetPageSize(pageIndex);
                // The point's fraction across the page is applied to the new display size, with y
                // flipped because PDF y grows upward. For example, with a 612 by 792 page, the
                // point (306, 594) and a display size of 1632 by 2112, x = 816 and y = (1 - 0.75)
                // * 2112 = 528.
                int x = (int)(point.X / pageSize.Width * this.pagesViews[pageIndex].GetDisplaySize().Width + 0.5);
                int left = x - this.ClientSize.Width / 2;
                int y = (int)((1d - point.Y / pageSize.Height) * this.pagesViews[pageIndex].GetDisplaySize().Height + 0.5);
                int top = y - this.ClientSize.Height / 2;

                Point scrollPosition = new Point();
                // Adding the page's display location turns the page offset into a document offset.
                // It is clamped so the view does not scroll past the right or bottom edge.
                scrollPosition.X = left + this.pagesViews[pageIndex].GetDisplayLocation().X;
                Size size = this.DocumentSize;

                if (scrollPosition.X > size.Width - this.ClientRectangle.Width)
                {
                    scrollPosition.X = size.Width - this.ClientRectangle.Width;
                }

                scrollPosition.Y = top + this.pagesViews[pageIndex].GetDisplayLocation().Y;

                if (scrollPosition.Y > size.Height - this.ClientRectangle.Height)
                {
                    scrollPosition.Y = size.Height - this.ClientRectangle.Height;
                }

                // The ScrollPosition setter repositions; the Update pass then renders the pages
                // now visible.
                this.ScrollPosition = scrollPosition;
                this.UpdatePageLayout(ViewUpdateKind.Update);
                this.Refresh();

                if (this.ZoomChanged != null)
                {
                    this.ZoomChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets the index of the page at the specified location.
        /// </summary>
        public int GetPageAtPoint(Point pt)
        {
            // Public hit test that needs a loaded document. Unlike the private overload, it skips
            // annotations and the bitmap check.
            int pageIndex = -1;
            int firstPage = 0;
            int lastPage = this.document.PageCount;

            if (this.EffectivePageDisplayLayout == PDFPageDisplayLayout.SinglePage)
            {
                firstPage = this.PageNumber;
                lastPage = this.PageNumber + 1;
            }

            for (int i = firstPage; i < lastPage; i++)
            {
                // Rectangle.Contains excludes the right and bottom edges, so a point on a shared
                // border belongs to the lower page here.
                Rectangle pageRectangle = new Rectangle(this.pagesViews[i].GetDisplayLocation(), this.pagesViews[i].GetDisplaySize());

                if (pageRectangle.Contains(pt))
                {
                    pageIndex = i;
                    break;
                }

                // Pages are laid out top to bottom, so once a page starts below the client area no
                // later page can contain a visible point.
                if (pageRectangle.Y > this.ClientRectangle.Height)
                {
                    break;
                }
            }

            return pageIndex;
        }

        /// <summary>
        /// Jumps to the specified named destination.
        /// </summary>
        public void JumpToDestination(string destinationName)
        {
            if (this.document != null && this.document.GetEngineDocument() != null)
            {
                PDFAction action = null;
                // A name that resolves to a local page becomes a GoTo action and a remote one
                // becomes a RemoteGoTo. Unknown names do nothing.
                PDFDestination destination = PdfNameTreeReader.FindNamedDestination(this.document, destinationName);
                PDFPageDestination pageDestination = destination as PDFPageDestination;

                if (pageDestination != null)
                {
                    PDFGoToAction goToAction = new PDFGoToAction();
                    goToAction.Destination = pageDestination;
                    action = goToAction;
                }
                else
                {
                    PDFRemotePageDestination remoteDestination = destination as PDFRemotePageDestination;

                    if (remoteDestination != null)
                    {
                        PDFRemoteGoToAction remoteGoToAction = new PDFRemoteGoToAction();
                        remoteGoToAction.Destination = remoteDestination;
                        action = remoteGoToAction;
                    }
                }

                if (action != null)
                {
                    action.Execute(this.document, this);
                }
            }
        }

        public void EnsurePageVisible(int pageNumber)
        {
            if (this.document == null || this.document.GetEngineDocument() == null)
            {
                return;
            }

            if (pageNumber < 0 || pageNumber >= this.document.PageCount)
            {
                return;
            }

            // Display coordinates (0,0) are the top-left corner of the displayed page, whatever
            // its rotation.
            this.EnsurePageVisible(pageNumber, new PDFPoint(0, 0), true);
        }

        public void EnsurePageVisible(int pageNumber, PDFPoint visiblePDFPoint)
        {
            // Here the point is in PDF page coordinates, as for search results and field widgets.
            this.EnsurePageVisible(pageNumber, visiblePDFPoint, false);
        }

        /// <summary>
        /// Scrolls the view so that the specified point of the page is visible.
        /// </summary>
        ///
        /// <param name="pageNumber">Zero-based index of the page.</param>
        /// <param name="visiblePoint">The point to make visible.</param>
        /// <param name="displayCoordinates">true when the point is given in
        /// display coordinates.</param>
        internal void EnsurePageVisible(int pageNumber, PDFPoint visiblePoint, bool displayCoordinates)
        {
            if (this.document == null || this.document.GetEngineDocument() == null)
            {
                return;
            }

            if (pageNumber < 0 || pageNumber >= this.document.PageCount)
            {
                return;
            }

            // Makes the point visible, switching page if needed, and reports a page change
            // afterwards.
            bool pageChanged = false;

            if (pageNumber != this.currentPage)
            {
                // In single-page layout without caching, the page being left gives up its
                // rendering.
                if (this.EffectivePageDisplayLayout == PDFPageDisplayLayout.SinglePage && !this.CacheRenderedPages)
                {
                    this.pagesViews[this.currentPage].Reset();
                }

                this.currentPage = pageNumber;
                pageChanged = true;

                // A page switch clears a pending poly tool's points, so a shape never spans two
                // pages.
                if (this.annotationControl != null)
                {
                    this.annotationControl.Points.Clear();
                }
            }
            else
            {
                // On the same page, nothing happens when the point is already inside the client
                // area.
                Point screenPoint = this.ConvertPDFPointToScreenPoint(visiblePoint);

                if (screenPoint.X >= 0 && screenPoint.X < this.ClientSize.Width &&
                    screenPoint.Y >= 0 && screenPoint.Y < this.ClientSize.Height)
                {
                    return;
                }
            }

            // Offsets below are measured from the page's displayed top-left corner, in PDF units.
            PDFSize pageSize = this.document.GetEngineDocument().GetPageSize(pageNumber);
            double top = 0d;
            double left = 0d;

            if (displayCoordinates)
            {
                top = visiblePoint.Y < 0d ? 0d : visiblePoint.Y;
                left = visiblePoint.X < 0d ? 0d : visiblePoint.X;
            }
            else
            {
                // For PDF coordinates, the distance from the top is the page height minus y. For
                // example, y 700 on a 792-point page gives a top of 92. Rotated pages take their
                // offsets from the other axis or the opposite edges.
                top = pageSize.Height - visiblePoint.Y < 0d ? 0d : pageSize.Height - visiblePoint.Y;
                left = visiblePoint.X < 0d ? 0d : visiblePoint.X;

                if (this.document.Pages[pageNumber].Rotation == PDFPageRotation.Rotate90Degrees)
                {
                    top = visiblePoint.X;
                    left = visiblePoint.Y;
                }
                else if (this.document.Pages[pageNumber].Rotation == PDFPageRotation.Rotate180Degrees)
                {
                    top = visiblePoint.Y;
                    left = pageSize.Width - visiblePoint.X;
                }
                else if (this.document.Pages[pageNumber].Rotation == PDFPageRotation.Rotate270Degrees)
                {
                    top = pageSize.Height - visiblePoint.X;
                    left = pageSize.Width - visiblePoint.Y;
                }
            }

            // In single-page layout the document is only the current page, so a page switch resets
            // the size cache, the scroll range and the scroll offset.
            if (pageChanged && this.EffectivePageDisplayLayout == PDFPageDisplayLayout.SinglePage)
            {
                this.documentSize = new Size(0, 0);
                this.UpdateScrollSize(this.DocumentSize);
                this.ScrollPosition = new Point(0, 0);
            }

            // The page location is relative to the client area. Adding the current offset (made
            // positive) gives the page's place in the document, and the scaled in-page offset is
            // added on top. For example, a page at y 1200 displayed 1056 high with a top of 92 on
            // 792 points scrolls to 1200 + 123 = 1323 from offset 0.
            Point scrollPosition = this.ScrollPosition;
            scrollPosition.X = -scrollPosition.X;
            scrollPosition.Y = -scrollPosition.Y;
            Point pageLocation = this.pagesViews[pageNumber].GetDisplayLocation();
            Size displaySize = this.pagesViews[pageNumber].GetDisplaySize();
            scrollPosition.X = scrollPosition.X + pageLocation.X + (int)(displaySize.Width * left / pageSize.Width + 0.5);
            scrollPosition.Y = scrollPosition.Y + pageLocation.Y + (int)(displaySize.Height * top / pageSize.Height + 0.5);
            this.ScrollPosition = scrollPosition;

            // Reposition first so the renderers sit at the new scroll offset, then Update to
            // render them.
            this.UpdatePageLayout(ViewUpdateKind.Reposition);
            this.UpdatePageLayout(ViewUpdateKind.Update);

            if (!this.ignoreControlRefresh)
            {
                this.Refresh();
            }

            // PageNumberChanged fires after scrolling and layout, so handlers see the final view.
            if (pageChanged && this.PageNumberChanged != null)
            {
                this.PageNumberChanged(this, new EventArgs());
            }
        }

        public void GoToFirstPage()
        {
            // All these helpers go through PageNumber, which validates the index and scrolls.
            this.PageNumber = 0;
        }

        public void GoToLastPage()
        {
            if (this.document != null)
            {
                this.PageNumber = this.document.PageCount - 1;
            }
        }

        public void GoToNextPage()
        {
            if (this.document != null && this.PageNumber < this.document.PageCount - 1)
            {
                this.PageNumber += 1;
            }
        }

        public void GoToPrevPage()
        {
            if (this.document != null && this.PageNumber > 0)
            {
                this.PageNumber -= 1;
            }
        }

        /// <summary>
        /// Zooms the view so that the specified rectangle fills the client area.
        /// </summary>
        public void ZoomToPDFRectangle(int pageNumber, PDFRectangle rectangle)
        {
            // Zooming to a rectangle always leaves the fit modes.
            this.ZoomMode = PDFZoomMode.Custom;

            int width = (int)((rectangle.Width * this.dpiX / 72d + 0.5) * this.zoom / 100d);
            int height = (int)((rectangle.Height * this.dpiY / 72d + 0.5) * this.zoom / 100d);

            // On 90 and 270 degree pages the rectangle's pixel width and height are swapped to
            // match the displayed orientation.
            if (this.document.Pages[pageNumber].Rotation == PDFPageRotation.Rotate90Degrees ||
                this.document.Pages[pageNumber].Rotation == PDFPageRotation.Rotate270Degrees)
            {
                int temp = width;
                width = height;
                height = temp;
            }

            double horizontalRatio = this.ClientRectangle.Width * 1f / width;
            double verticalRatio = this.ClientRectangle.Height * 1f / height;
            double ratio = Math.Min(horizontalRatio, verticalRatio);

            this.zoom = 100d * ratio;

            if (this.zoom < 1d)
            {
                this.zoom = 1d;
            }

            if (this.zoom > 10000d)
            {
                this.zoom = 1000d;
            }

            if (this.ZoomChanged != null)
            {
                this.ZoomChanged(this, new EventArgs());
            }

            // The rectangle's top-left in display coordinates is the target scroll point on the
            // page.
            DisplayRectangle displayRectangle = this.document.Pages[pageNumber].ToDisplayRectangle(rectangle);
            double top = displayRectangle.Top;
            double left = displayRectangle.Left;
            PDFSize pageSize = this.document.GetEngineDocument().GetPageSize(pageNumber);
            // The page becomes current directly, and the event is raised at the end only if it
            // changed.
            bool pageChanged = this.currentPage != pageNumber;

            this.currentPage = pageNumber;
            this.documentSize = new Size(0, 0);
            this.UpdateScrollSize(this.DocumentSize);
            this.UpdatePageLayout(ViewUpdateKind.Reposition);

            Point scrollPosition = this.ScrollPosition;
            scrollPosition.X = -scrollPosition.X;
            scrollPosition.Y = -scrollPosition.Y;
            this.ScrollPosition = new Point(0, 0);

            Point pageLocation = this.pagesViews[pageNumber].GetDisplayLocation();
            Size displaySize = this.pagesViews[pageNumber].GetDisplaySize();
            scrollPosition.X = scrollPosition.X + pageLocation.X + (int)(displaySize.Width * left / pageSize.Width + 0.5);
            scrollPosition.Y = scrollPosition.Y + pageLocation.Y + (int)(displaySize.Height * top / pageSize.Height + 0.5);
            this.ScrollPosition = scrollPosition;

            // The final Update pass renders the pages at the new zoom and position.
            this.UpdatePageLayout(ViewUpdateKind.Update);

            if (pageChanged && this.PageNumberChanged != null)
            {
                this.PageNumberChanged(this, new EventArgs());
            }
        }

        #endregion

        #region Rendering

        [Description("The page rendering progress mode.")]
        [DefaultValue(PDFRenderingProgressDisplayMode.RectangularProgressBar)]
        [Category("Display")]
        public PDFRenderingProgressDisplayMode RenderingProgressDisplay
        {
            get { return this.renderingProgressDisplay; }
            set { this.renderingProgressDisplay = value; }
        }

        [Description("The page rendering progress bar color.")]
        [DefaultValue(typeof(Color), "Empty")]
        [Category("Display")]
        public Color RenderingProgressColor
        {
            get { return this.renderingProgressColor; }
            set { this.renderingProgressColor = value; }
        }

        public void BeginContentUpdate()
        {
            // Suppresses painting until EndContentUpdate. Calls are not counted, so one End ends
            // any number of Begins.
            this.ignoreControlRefresh = true;
        }

        public void EndContentUpdate()
        {
            // Clears the flag and repaints once for all batched changes.
            this.ignoreControlRefresh = false;
            this.Refresh();
        }

        private void ScrollTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer stops itself, then runs the full Update layout that scrolling
            // postponed.
            this.scrollTimer.Stop();
            this.UpdatePageLayout(ViewUpdateKind.Update);
            this.Refresh();
        }

        private void RenderProgressTimer_Tick(object sender, EventArgs e)
        {
            // Each tick draws the progress bar straight onto the control without a full repaint,
            // which also advances the animation by one cell.
            if (!this.IsDisposed && this.renderProgressStep >= 0 &&
                this.renderingProgressDisplay >= PDFRenderingProgressDisplayMode.RectangularProgressBar)
            {
                System.Drawing.Graphics graphics = this.CreateGraphics();
                this.PaintRenderingProgress(graphics);
                graphics.Dispose();
            }
        }

        private void PageRenderer_PageChanged(object sender, EventArgs e)
        {
            // Renderer notifications repaint through the buffered path without the full-paint
            // flag.
            if (!this.IsDisposed)
            {
                System.Drawing.Graphics graphics = this.CreateGraphics();
                this.PaintView(graphics, false);
                graphics.Dispose();
            }
        }

        private void PageRenderer_ImageRendered(object sender, EventArgs e)
        {
            if (!this.IsDisposed)
            {
                System.Drawing.Graphics graphics = this.CreateGraphics();
                this.PaintView(graphics, false);
                graphics.Dispose();
            }
        }

        private void PageRenderer_RenderStarted(object sender, EventArgs e)
        {
            // Starting a render resets the animation to cell 0 and starts the timer.
            this.renderProgressStep = 0;
            this.renderProgressTimer.Start();
        }

        private void PageRenderer_RenderFinished(object sender, EventArgs e)
        {
            // A finish raised with the string "annotations" as sender ends only the annotation
            // pass and keeps the animation running; any other sender stops it.
            string source = sender as string;

            if (source != "annotations")
            {
                this.renderProgressStep = -1;
                this.renderProgressTimer.Stop();
            }

            if (!this.IsDisposed)
            {
                System.Drawing.Graphics graphics = this.CreateGraphics();
                this.PaintView(graphics, false);
                graphics.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A normal WinForms paint is a full paint.
            this.PaintView(e.Graphics, true);
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty on purpose, together with the Opaque style, so the background is never erased
        /// before PaintView draws over the whole client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Paints the background, the pages and the drawing tool through an
        /// off-screen buffer.
        /// </summary>
        private void PaintView(System.Drawing.Graphics graphics, bool fullPaint)
        {
            // Painting is skipped entirely during BeginContentUpdate and EndContentUpdate.
            if (this.ignoreControlRefresh)
            {
                return;
            }

            // A minimized or zero-sized control has no area to paint, and a zero-sized Bitmap
            // cannot be created.
            if (this.ClientSize.Width == 0 || this.ClientSize.Height == 0)
            {
                return;
            }

            try
            {
                // A fresh off-screen buffer is drawn in full and copied in one call, which avoids
                // flicker.
                using (Bitmap buffer = new Bitmap(this.ClientSize.Width, this.ClientSize.Height))
                {
                    using (System.Drawing.Graphics bufferGraphics = System.Drawing.Graphics.FromImage(buffer))
                    {
                        // Layers are drawn bottom to top: back color, background image, pages,
                        // tool preview, progress bar.
                        bufferGraphics.Clear(this.BackColor);

                        if (this.BackgroundImage != null)
                        {
                            int imageWidth = this.BackgroundImage.Width;
                            int imageHeight = this.BackgroundImage.Height;

                            switch (this.BackgroundImageLayout)
                            {
                                case ImageLayout.Center:
                                    bufferGraphics.DrawImage(this.BackgroundImage, (this.ClientSize.Width - imageWidth) / 2, (this.ClientSize.Height - imageHeight) / 2);
                                    break;
                                case ImageLayout.Tile:
                                    // Tiling uses one extra column and row to cover partial tiles
                                    // at the right and bottom edges.
                                    int columns = this.ClientSize.Width / imageWidth + 1;
                                    int rows = this.ClientSize.Height / imageHeight + 1;

                                    for (int i = 0; i < columns; i++)
                                    {
                                        for (int j = 0; j < rows; j++)
                                        {
                                            bufferGraphics.DrawImage(this.BackgroundImage, i * imageWidth, j * imageHeight, imageWidth, imageHeight);
                                        }
                                    }
                                    break;
                                case ImageLayout.Stretch:
                                // Zoom is treated the same as Stretch and fills the client area
                                // without keeping proportions.
                                case ImageLayout.Zoom:
                                    bufferGraphics.DrawImage(this.BackgroundImage, 0, 0, this.ClientSize.Width, this.ClientSize.Height);
                                    break;
                                default:
                                    // Any other layout places the image at the scroll offset, so
                                    // it scrolls with the content.
                                    bufferGraphics.DrawImage(this.BackgroundImage, this.AutoScrollPosition.X, this.AutoScrollPosition.Y, imageWidth, imageHeight);
                                    break;
                            }
                        }

                        this.PaintPages(bufferGraphics, fullPaint);

                        // The tool preview, such as a rubber-band rectangle or text selection, is
                        // drawn over the pages.
                        if (this.annotationControl != null)
                        {
                            this.annotationControl.DrawIfEnabled(bufferGraphics);
                        }

                        if (this.renderProgressStep >= 0 &&
                            this.renderingProgressDisplay >= PDFRenderingProgressDisplayMode.RectangularProgressBar)
                        {
                            this.PaintRenderingProgress(bufferGraphics);
                        }
                    }

                    // The finished buffer is copied to the target surface at the origin.
                    graphics.DrawImage(buffer, 0, 0);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Paints the visible pages.
        /// </summary>
        private void PaintPages(System.Drawing.Graphics graphics, bool fullPaint)
        {
            if (this.document != null && this.pagesViews.Count > 0)
            {
                int firstPage = 0;
                int lastPage = this.document.PageCount;

                // Single-page layout paints only the current page; other layouts paint every page
                // and let the renderer decide what is visible.
                if (this.EffectivePageDisplayLayout == PDFPageDisplayLayout.SinglePage)
                {
                    firstPage = this.PageNumber;

                    if (lastPage > 0)
                    {
                        lastPage = this.PageNumber + 1;
                    }
                }

                for (int i = firstPage; i < lastPage; i++)
                {
                    // The text selection is passed only to the page it belongs to.
                    PDFTextSelection selection =
                        (this.textSelection != null && this.textSelection.Page == this.pagesViews[i].Page) ? this.textSelection : null;
                    PDFSearchTextResultCollection pageResults = this.searchResults != null ? this.searchResults[i] : null;

                    // Each renderer gets the full set of view settings. The active-page border
                    // color goes only to the current page, and the selected annotation is passed
                    // only when highlighting is on.
                    this.pagesViews[i].PaintPage(
                        graphics,
                        this.ClientSize,
                        this.pageShadowWidth,
                        this.pageShadowHeight,
                        i == this.currentPage ? this.activePageBorderColor : this.pageBorderColor,
                        this.showAnnotations,
                        this.highlightSelectedAnnotation ? this.SelectedAnnotation : null,
                        this.highlightFormFields ? this.formFieldHighlightColor : Color.Transparent,
                        this.highlightedFormFields,
                        this.requiredFormFieldHighlightColor,
                        selection,
                        this.textSelectionColor,
                        this.searchResultHighlightColor,
                        pageResults,
                        this.highlightedSearchResults,
                        this.currentSearchPage,
                        this.currentSearchResult,
                        this.workMode);
                }
            }
        }

        /// <summary>
        /// Paints the animated rendering progress bar.
        /// </summary>
        private void PaintRenderingProgress(System.Drawing.Graphics graphics)
        {
            // A 264 by 24 bar centered in the client area: 20 cells of 8 pixels with a 5-pixel
            // pitch gap, 4 + 20 * 13 = 264.
            int barWidth = 264;
            int barHeight = 24;
            int left = (this.ClientSize.Width - barWidth) / 2;
            int top = (this.ClientSize.Height - barHeight) / 2;

            graphics.FillRectangle(System.Drawing.Brushes.White, left, top, barWidth, barHeight + 1);

            int cellWidth = 8;
            int cellHeight = 16;

            for (int i = 0; i < 20; i++)
            {
                graphics.DrawRectangle(Pens.Black, left + 4 + i * (cellWidth + 5), top + 4, cellWidth, cellHeight);
            }

            Color[] colors = null;

            // Without a custom color, the five lit cells run from pale to full red, so the
            // strongest one leads.
            if (this.renderingProgressColor.IsEmpty)
            {
                colors = new Color[]
                {
                    Color.FromArgb(255, 218, 218),
                    Color.FromArgb(255, 166, 166),
                    Color.FromArgb(255, 115, 115),
                    Color.FromArgb(255, 77, 77),
                    Color.FromArgb(255, 0, 0)
                };
            }
            else
            {
                colors = new Color[]
                {
                    this.renderingProgressColor,
                    this.renderingProgressColor,
                    this.renderingProgressColor,
                    this.renderingProgressColor,
                    this.renderingProgressColor
                };
            }

            for (int i = 0; i < colors.Length; i++)
            {
                // The lit cells start at renderProgressStep and wrap past cell 19. For example,
                // step 18 lights cells 18, 19, 0, 1 and 2.
                int cell = i + this.renderProgressStep;

                if (cell >= 20)
                {
                    cell -= 20;
                }

                using (SolidBrush brush = new SolidBrush(colors[i]))
                {
                    graphics.FillRectangle(brush, left + 4 + cell * (cellWidth + 5) + 1, top + 4 + 1, cellWidth - 1, cellHeight - 1);
                }
            }

            // Every call advances the animation, whether it came from the timer or from a full
            // paint.
            this.renderProgressStep++;

            if (this.renderProgressStep >= 20)
            {
                this.renderProgressStep = 0;
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Gets the size of the whole document at the current zoom.
        /// </summary>
        private Size DocumentSize
        {
            get
            {
                // Recomputed lazily after something clears the cache to an empty Size.
                if (this.documentSize.IsEmpty)
                {
                    this.documentSize = this.ComputeDocumentSize();
                }

                return this.documentSize;
            }
        }

        /// <summary>
        /// Gets the origin of the document, centered when it is smaller than
        /// the client area.
        /// </summary>
        private Point DocumentOrigin
        {
            get
            {
                // When the document is smaller than the client area on an axis, it is centered on
                // that axis. For example, a client 1000 wide with an 816-wide document gives
                // origin.X = 92 plus the scroll offset.
                Point origin = this.ScrollPosition;
                Size size = this.DocumentSize;

                if (this.ClientRectangle.Width >= size.Width)
                {
                    origin.X = (this.ClientRectangle.Width - size.Width) / 2 + origin.X;
                }

                if (this.ClientRectangle.Height >= size.Height)
                {
                    origin.Y = (this.ClientRectangle.Height - size.Height) / 2 + origin.Y;
                }

                return origin;
            }
        }

        /// <summary>
        /// Gets the page layout in use, resolving the document default.
        /// </summary>
        private PDFPageDisplayLayout EffectivePageDisplayLayout
        {
            get
            {
                // Falls back to SinglePage when the layout is DocumentDefault and no document is
                // loaded, or when the document's layout has no match here.
                PDFPageDisplayLayout layout = PDFPageDisplayLayout.SinglePage;

                if (this.PageDisplayLayout != PDFPageDisplayLayout.DocumentDefault)
                {
                    layout = this.PageDisplayLayout;
                }
                else if (this.document != null && this.document.GetEngineDocument() != null)
                {
                    // Each document layout value maps to the display layout of the same name.
                    switch (this.document.PageLayout)
                    {
                        case PDFPageLayout.SinglePage:
                            layout = PDFPageDisplayLayout.SinglePage;
                            break;
                        case PDFPageLayout.OneColumn:
                            layout = PDFPageDisplayLayout.OneColumn;
                            break;
                        case PDFPageLayout.TwoColumnLeft:
                            layout = PDFPageDisplayLayout.TwoColumnLeft;
                            break;
                        case PDFPageLayout.TwoColumnRight:
                            layout = PDFPageDisplayLayout.TwoColumnRight;
                            break;
                        case PDFPageLayout.TwoPageLeft:
                            layout = PDFPageDisplayLayout.TwoPageLeft;
                            break;
                        case PDFPageLayout.TwoPageRight:
                            layout = PDFPageDisplayLayout.TwoPageRight;
                            break;
                    }
                }

                return layout;
            }
        }

        /// <summary>
        /// Raised when the ZoomMode setter forces a two-page layout to OneColumn.
        /// </summary>
        public event EventHandler<EventArgs> PageDisplayLayoutChanged;

        [Category("PDF")]
        [DefaultValue(0)]
        [Description("Shadow width for displayed pages.")]
        public int PageShadowWidth
        {
            get { return this.pageShadowWidth; }
            set { this.pageShadowWidth = value; }
        }

        [Description("Shadow height for displayed pages.")]
        [DefaultValue(0)]
        [Category("PDF")]
        public int PageShadowHeight
        {
            get { return this.pageShadowHeight; }
            set { this.pageShadowHeight = value; }
        }

        [DefaultValue(PDFPageDisplayLayout.DocumentDefault)]
        [Category("PDF")]
        [Description("The display layout for PDF pages.")]
        public PDFPageDisplayLayout PageDisplayLayout
        {
            get { return this.pageDisplayLayout; }
            set
            {
                if (this.pageDisplayLayout != value)
                {
                    this.pageDisplayLayout = value;

                    // The size cache, scroll range and layout are rebuilt only when pages are
                    // loaded. Otherwise the value is just stored.
                    if (this.document != null && this.document.Pages.Count > 0)
                    {
                        this.documentSize = new Size(0, 0);
                        this.UpdateScrollSize(this.DocumentSize);
                        this.UpdatePageLayout(ViewUpdateKind.Update);
                        this.Refresh();
                    }
                }
            }
        }

        [Browsable(false)]
        public Point ScrollPosition
        {
            // WinForms reports AutoScrollPosition as negative offsets while the setter takes
            // positive ones; callers negate accordingly.
            get { return this.AutoScrollPosition; }
            set
            {
                this.AutoScrollPosition = value;
                // Every assignment relayouts and repaints, so code that sets it several times pays
                // for each one.
                this.UpdatePageLayout(ViewUpdateKind.Update);
                this.Refresh();
            }
        }

        [Category("PDF")]
        [DefaultValue(0)]
        [Description("Vertical space between pages")]
        public int VerticalPageSpacing
        {
            get { return this.verticalPageSpacing; }
            set
            {
                // Negative spacing throws. New values take effect at the next size computation and
                // layout, not at once.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("VerticalPageSpacing", value, "VerticalPageSpacing cannot be less than zero");
                }

                this.verticalPageSpacing = value;
            }
        }

        [DefaultValue(0)]
        [Category("PDF")]
        [Description("Horizontal space between pages")]
        public int HorizontalPageSpacing
        {
            get { return this.horizontalPageSpacing; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("HorizontalPageSpacing", value, "HorizontalPageSpacing cannot be less than zero");
                }

                this.horizontalPageSpacing = value;
            }
        }

        [DefaultValue(0)]
        [Description("Scroll distance for the mouse wheel.")]
        [Category("PDF")]
        public int MouseWheelScrollDelta
        {
            get { return this.mouseWheelScrollDelta; }
            set
            {
                // Negative deltas become 0 instead of throwing.
                if (value < 0)
                {
                    value = 0;
                }

                this.mouseWheelScrollDelta = value;
            }
        }

        [Description("The zoom factor for the displayed pages")]
        [DefaultValue(100d)]
        [Category("PDF")]
        public double Zoom
        {
            get { return this.zoom; }
            set
            {
                // Clamped to 1..5000 percent. Setting Zoom always switches to Custom mode.
                this.zoom = value < 1d ? 1d : value;
                this.zoom = this.zoom > 5000d ? 5000d : this.zoom;
                this.ZoomMode = PDFZoomMode.Custom;

                if (this.document != null && this.document.GetEngineDocument() != null)
                {
                    Size size = this.DocumentSize;
                    // The vertical position is kept proportional. For example, scroll 500 of a
                    // 2000-pixel document gives a ratio of 0.25, which becomes 1000 in a
                    // 4000-pixel document after zooming. The horizontal offset is kept as it was.
                    int scrollValue = this.VerticalScroll.Value;
                    double ratio = scrollValue * 1d / size.Height;

                    this.documentSize = new Size(0, 0);
                    size = this.DocumentSize;
                    this.UpdateScrollSize(size);
                    this.ScrollPosition = new Point(this.HorizontalScroll.Value, (int)(ratio * size.Height));
                    this.UpdatePageLayout(ViewUpdateKind.Update);
                }

                // The repaint is skipped during BeginContentUpdate, but ZoomChanged still fires.
                if (!this.ignoreControlRefresh)
                {
                    this.Refresh();
                }

                if (this.ZoomChanged != null)
                {
                    this.ZoomChanged(this, new EventArgs());
                }
            }
        }

        [DefaultValue(PDFZoomMode.Custom)]
        [Description("The zoom mode for the displayed pages")]
        [Category("PDF")]
        public PDFZoomMode ZoomMode
        {
            get { return this.zoomMode; }
            set
            {
                if (this.document != null && this.document.GetEngineDocument() != null && this.zoomMode != value)
                {
                    // Fit modes are handled only for single-page and one-column layouts.
                    PDFPageDisplayLayout layout = this.EffectivePageDisplayLayout;

                    // fit modes are not available for two page layouts
                    if (layout != PDFPageDisplayLayout.SinglePage &&
                        layout != PDFPageDisplayLayout.OneColumn &&
                        value != PDFZoomMode.Custom)
                    {
                        // Choosing a fit mode in a two-page or two-column layout switches the
                        // layout to OneColumn and raises PageDisplayLayoutChanged.
                        this.pageDisplayLayout = PDFPageDisplayLayout.OneColumn;

                        if (this.PageDisplayLayoutChanged != null)
                        {
                            this.PageDisplayLayoutChanged(this, new EventArgs());
                        }
                    }

                    this.zoomMode = value;

                    if (this.ZoomModeChanged != null)
                    {
                        this.ZoomModeChanged(this, new EventArgs());
                    }

                    // Fit ratios use the current page at 100 percent. For example, 612 by 792
                    // points at 96 DPI is 816 by 1056 pixels; a 900 by 700 client with spacing 10
                    // gives FitWidth 880/816, about 1.078, and FitHeight 680/1056, about 0.644.
                    PDFSize pageSize = this.document.GetEngineDocument().GetPageSize(this.PageNumber);
                    double pageWidth = (int)(pageSize.Width * this.dpiX / 72d);
                    double pageHeight = (int)(pageSize.Height * this.dpiY / 72d);
                    double fitWidth = (this.ClientRectangle.Width - 2 * this.horizontalPageSpacing) / pageWidth;
                    double fitHeight = (this.ClientRectangle.Height - 2 * this.verticalPageSpacing) / pageHeight;

                    if (this.zoomMode == PDFZoomMode.FitWidth)
                    {
                        this.zoom = fitWidth * 100d;
                    }

                    if (this.zoomMode == PDFZoomMode.FitHeight)
                    {
                        this.zoom = fitHeight * 100d;
                    }

                    if (this.zoomMode == PDFZoomMode.FitVisible)
                    {
                        // FitVisible takes the smaller ratio and truncates to a whole percent, so
                        // the example above gives 64.
                        this.zoom = (int)(Math.Min(fitWidth, fitHeight) * 100d);
                    }

                    if (this.zoomMode != PDFZoomMode.Custom)
                    {
                        // The vertical position is kept as a fraction of the document height
                        // across the size change.
                        int top = -this.ScrollPosition.Y;
                        int height = this.DocumentSize.Height;
                        double ratio = (double)top / (double)height;

                        this.documentSize = default(Size);
                        this.UpdateScrollSize(this.DocumentSize);
                        this.ScrollPosition = new Point(0, (int)(ratio * this.DocumentSize.Height));
                        this.UpdatePageLayout(ViewUpdateKind.Update);

                        if (!this.ignoreControlRefresh)
                        {
                            this.Refresh();
                        }
                    }
                }
                else
                {
                    // Without a document, or when the mode is unchanged, the value is stored and
                    // ZoomModeChanged still fires.
                    this.zoomMode = value;

                    if (this.ZoomModeChanged != null)
                    {
                        this.ZoomModeChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Updates the scroll area for the specified document size.
        /// </summary>
        private void UpdateScrollSize(Size size)
        {
            // When the client area is smaller than a scroll bar, for example while minimized, the
            // scroll range is left alone.
            if (this.horizontalScrollBarHeight >= this.ClientSize.Height || this.verticalScrollBarWidth >= this.ClientSize.Width)
            {
                return;
            }

            bool horizontal = false;
            bool vertical = false;

            // Each scroll bar takes space that can force the other. For example, with a client of
            // 800 by 600 and a document of 790 by 1000 with a 17-pixel vertical bar, the vertical
            // bar is needed, and 790 > 783 then needs the horizontal one too.
            if (size.Height > this.ClientSize.Height)
            {
                vertical = true;

                if (size.Width > this.ClientSize.Width - this.verticalScrollBarWidth)
                {
                    horizontal = true;
                }
            }

            if (size.Width > this.ClientSize.Width)
            {
                horizontal = true;

                if (size.Height > this.ClientSize.Height - this.horizontalScrollBarHeight)
                {
                    vertical = true;
                }
            }

            // A zero on an axis removes that scroll bar. Otherwise the whole document size becomes
            // the scroll range.
            this.AutoScrollMinSize = new Size(horizontal ? size.Width : 0, vertical ? size.Height : 0);
        }

        /// <summary>
        /// Computes the size of the whole document for the current layout and
        /// zoom.
        /// </summary>
        private Size ComputeDocumentSize()
        {
            Size size = new Size(0, 0);
            // The height starts with the top spacing; each row or page then adds its height plus
            // one more spacing.
            size.Height = this.verticalPageSpacing;

            if (this.document != null && this.document.GetEngineDocument() != null)
            {
                int pageCount = this.document.PageCount;
                // Page sizes are requested at the screen DPI scaled by the zoom. For example, 96
                // DPI at 150 percent asks for 144 pixels per inch.
                double resolution = this.dpiX * this.zoom / 100d;

                switch (this.EffectivePageDisplayLayout)
                {
                    case PDFPageDisplayLayout.OneColumn:
                        {
                            // One column: the widest page plus spacing on both sides, and all page
                            // heights summed.
                            for (int i = 0; i < pageCount; i++)
                            {
                                PDFSize pageSize = this.document.GetEngineDocument().GetPageSizeAtDpi(i, resolution);

                                if (pageSize.Width > size.Width)
                                {
                                    size.Width = (int)pageSize.Width;
                                }

                                size.Height = size.Height + (int)pageSize.Height + this.verticalPageSpacing;
                            }

                            size.Width = this.horizontalPageSpacing + size.Width + this.horizontalPageSpacing;
                        }
                        break;
                    case PDFPageDisplayLayout.TwoColumnLeft:
                    case PDFPageDisplayLayout.TwoPageLeft:
                        {
                            // Two columns with page 0 on the left: ceil(count / 2) rows. Each row
                            // is as tall as its taller page and as wide as its pages plus spacing
                            // before, between and after them.
                            int rows = pageCount / 2 + pageCount % 2;
                            int columns = 2;

                            for (int row = 0; row < rows; row++)
                            {
                                int rowWidth = this.horizontalPageSpacing;
                                int rowHeight = 0;

                                for (int column = 0; column < columns; column++)
                                {
                                    int pageIndex = row * columns + column;

                                    if (pageIndex < pageCount)
                                    {
                                        PDFSize pageSize = this.document.GetEngineDocument().GetPageSizeAtDpi(pageIndex, resolution);

                                        if (rowHeight < pageSize.Height)
                                        {
                                            rowHeight = (int)pageSize.Height;
                                        }

                                        rowWidth = rowWidth + (int)pageSize.Width + this.horizontalPageSpacing;
                                    }
                                }

                                size.Height = size.Height + rowHeight + this.verticalPageSpacing;

                                if (size.Width < rowWidth)
                                {
                                    size.Width = rowWidth;
                                }
                            }
                        }
                        break;
                    case PDFPageDisplayLayout.TwoColumnRight:
                    case PDFPageDisplayLayout.TwoPageRight:
                        {
                            // First page on the right: the page index starts at -1, so the first
                            // cell is empty. An even count needs an extra row; for example, 4
                            // pages lay out as [-, 0], [1, 2], [3, -] in 3 rows.
                            int rows = pageCount / 2 + pageCount % 2;

                            if (pageCount % 2 == 0)
                            {
                                rows++;
                            }

                            int columns = 2;
                            int pageIndex = -1;

                            for (int row = 0; row < rows; row++)
                            {
                                int rowWidth = this.horizontalPageSpacing;
                                int rowHeight = 0;

                                for (int column = 0; column < columns; column++)
                                {
                                    if (pageIndex >= 0 && pageIndex < pageCount)
                                    {
                                        PDFSize pageSize = this.document.GetEngineDocument().GetPageSizeAtDpi(pageIndex, resolution);

                                        if (rowHeight < pageSize.Height)
                                        {
                                            rowHeight = (int)pageSize.Height;
                                        }

                                        rowWidth = rowWidth + (int)pageSize.Width + this.horizontalPageSpacing;
                                    }

                                    pageIndex++;
                                }

                                size.Height = size.Height + rowHeight + this.verticalPageSpacing;

                                if (size.Width < rowWidth)
                                {
                                    size.Width = rowWidth;
                                }
                            }
                        }
                        break;
                    default:
                        {
                            // Single page: only the current page's size plus spacing.
                            PDFSize pageSize = this.document.GetEngineDocument().GetPageSizeAtDpi(this.PageNumber, resolution);
                            size.Width = this.horizontalPageSpacing + (int)pageSize.Width + this.horizontalPageSpacing;
                            size.Height = size.Height + (int)pageSize.Height + this.verticalPageSpacing;
                        }
                        break;
                }
            }

            return size;
        }

        /// <summary>
        /// Positions the page views for the current layout.
        /// </summary>
        private void UpdatePageLayout(ViewUpdateKind updateKind)
        {
            // Nothing to lay out without a document or renderers.
            if (this.document == null || this.pagesViews.Count == 0)
            {
                return;
            }

            PDFPageDisplayLayout layout = this.EffectivePageDisplayLayout;

            // Single page and one column share a routine; each two-column variant shares one with
            // its two-page twin.
            switch (layout)
            {
                case PDFPageDisplayLayout.SinglePage:
                case PDFPageDisplayLayout.OneColumn:
                    this.LayoutSingleColumn(layout, updateKind);
                    break;
                case PDFPageDisplayLayout.TwoColumnLeft:
                case PDFPageDisplayLayout.TwoPageLeft:
                    this.LayoutTwoColumnsLeft(layout, updateKind);
                    break;
                case PDFPageDisplayLayout.TwoColumnRight:
                case PDFPageDisplayLayout.TwoPageRight:
                    this.LayoutTwoColumnsRight(layout, updateKind);
                    break;
            }
        }

        /// <summary>
        /// Gets the part of a page rectangle that lies in the client area.
        /// </summary>
        private Rectangle GetVisiblePageRectangle(Rectangle pageRectangle)
        {
            // Clips a page rectangle to the client area. The result keeps the page's X and Y with
            // zero size when the page is off screen vertically.
            Rectangle visible = new Rectangle(pageRectangle.X, pageRectangle.Y, 0, 0);
            int clientWidth = this.ClientRectangle.Width;
            int clientHeight = this.ClientRectangle.Height;

            if (visible.Y + pageRectangle.Height > 0 && visible.Y < clientHeight)
            {
                // A page taller than the view that covers it completely yields the whole client
                // height starting at 0. For example, Y -200 and height 1000 in a 600-high client
                // gives Y 0 and height 600.
                if (visible.Y < 0 && visible.Y + pageRectangle.Height > clientHeight)
                {
                    visible.Height = clientHeight;
                    visible.Y = 0;
                }
                else if (visible.Y < 0)
                {
                    // A page cut at the top keeps the part below 0. For example, Y -200 and height
                    // 500 gives Y 0 and height 300.
                    visible.Height = pageRectangle.Height + visible.Y;
                    visible.Y = 0;
                }
                else
                {
                    // A page starting inside the view is cut at the bottom edge when it does not
                    // fit.
                    visible.Height = clientHeight - visible.Y < pageRectangle.Height ? clientHeight - visible.Y : pageRectangle.Height;
                }

                // The horizontal clip follows the same cases. A page lying entirely left of the
                // view keeps zero width.
                if (visible.X < 0 && visible.X + pageRectangle.Width > clientWidth)
                {
                    visible.Width = clientWidth;
                    visible.X = 0;
                }
                else if (visible.X < 0)
                {
                    if (visible.X + pageRectangle.Width > 0)
                    {
                        visible.Width = pageRectangle.Width + visible.X;
                        visible.X = 0;
                    }
                }
                else if (visible.X < clientWidth)
                {
                    visible.Width = clientWidth - visible.X < pageRectangle.Width ? clientWidth - visible.X : pageRectangle.Width;
                }
            }

            return visible;
        }

        /// <summary>
        /// Lays out the pages in a single column or shows the current page only.
        /// </summary>
        private void LayoutSingleColumn(PDFPageDisplayLayout layout, ViewUpdateKind updateKind)
        {
            int pageCount = this.document.Pages.Count;
            Size size = this.DocumentSize;
            Point origin = this.DocumentOrigin;
            // One column walks every page; single page handles only the current one.
            int firstPage = layout == PDFPageDisplayLayout.OneColumn ? 0 : this.currentPage;
            int lastPage = layout == PDFPageDisplayLayout.OneColumn ? pageCount : this.currentPage + 1;
            int top = origin.Y + this.verticalPageSpacing;

            for (int i = firstPage; i < lastPage; i++)
            {
                // Each renderer computes its own pixel size from the DPI and zoom, taking its
                // rotation into account.
                Size pageSize = this.pagesViews[i].ComputePixelSize(this.dpiX, this.dpiY, this.zoom);
                int offset = 0;

                // Narrower pages are centered within the document width. For example, a document
                // 1000 wide with an 816-wide page and spacing 10 gives an offset of (1000 - 836) /
                // 2 = 82.
                if (this.horizontalPageSpacing + pageSize.Width + this.horizontalPageSpacing < size.Width)
                {
                    offset = (size.Width - (this.horizontalPageSpacing + pageSize.Width + this.horizontalPageSpacing)) / 2;
                }

                Rectangle pageRectangle = new Rectangle(
                    origin.X + this.horizontalPageSpacing + offset,
                    top,
                    pageSize.Width,
                    pageSize.Height);
                Rectangle visibleRectangle = this.GetVisiblePageRectangle(pageRectangle);

                // Each renderer receives its full rectangle and its visible part; updateKind
                // decides whether it only moves or also renders.
                this.pagesViews[i].UpdateLayout(pageRectangle, visibleRectangle, this.dpiX, this.dpiY, this.zoom, updateKind);
                top = top + pageSize.Height + this.verticalPageSpacing;
            }
        }

        /// <summary>
        /// Lays out the pages in two columns starting on the left.
        /// </summary>
        private void LayoutTwoColumnsLeft(PDFPageDisplayLayout layout, ViewUpdateKind updateKind)
        {
            int pageCount = this.document.Pages.Count;
            Point origin = this.DocumentOrigin;
            // Rows hold two pages each, and the last row may hold one.
            int rows = pageCount / 2 + pageCount % 2;
            int columns = 2;
            int[] columnWidths = new int[columns];

            // Column widths are the widest page in each column. Even indices go on the left, odd
            // ones on the right.
            for (int i = 0; i < pageCount; i++)
            {
                Size pageSize = this.pagesViews[i].ComputePixelSize(this.dpiX, this.dpiY, this.zoom);

                if (columnWidths[i % 2] < pageSize.Width)
                {
                    columnWidths[i % 2] = pageSize.Width;
                }
            }

            // With a single page both columns get its width, so the right offset is not zero.
            if (pageCount == 1)
            {
                columnWidths[1] = columnWidths[0];
            }

            int top = origin.Y + this.verticalPageSpacing;

            for (int row = 0; row < rows; row++)
            {
                int rowHeight = 0;

                for (int column = 0; column < columns; column++)
                {
                    int pageIndex = row * columns + column;

                    if (pageIndex < pageCount)
                    {
                        // The right column starts after the left column's width plus one spacing,
                        // and each page is centered within its column.
                        int columnOffset = column == 1 ? this.horizontalPageSpacing + columnWidths[0] : 0;
                        Size pageSize = this.pagesViews[pageIndex].ComputePixelSize(this.dpiX, this.dpiY, this.zoom);

                        if (rowHeight < pageSize.Height)
                        {
                            rowHeight = pageSize.Height;
                        }

                        int centerOffset = pageSize.Width < columnWidths[column] ? (columnWidths[column] - pageSize.Width) / 2 : 0;

                        Rectangle pageRectangle = new Rectangle(
                            origin.X + this.horizontalPageSpacing + columnOffset + centerOffset,
                            top,
                            pageSize.Width,
                            pageSize.Height);
                        Rectangle visibleRectangle = this.GetVisiblePageRectangle(pageRectangle);

                        this.pagesViews[pageIndex].UpdateLayout(pageRectangle, visibleRectangle, this.dpiX, this.dpiY, this.zoom, updateKind);
                    }
                }

                // Rows advance by their tallest page plus spacing.
                top = top + rowHeight + this.verticalPageSpacing;
            }
        }

        /// <summary>
        /// Lays out the pages in two columns with the first page on the right.
        /// </summary>
        private void LayoutTwoColumnsRight(PDFPageDisplayLayout layout, ViewUpdateKind updateKind)
        {
            int pageCount = this.document.Pages.Count;
            Point origin = this.DocumentOrigin;
            // Page 0 sits alone on the right, so an even count needs an extra row, as in
            // ComputeDocumentSize.
            int rows = pageCount / 2 + pageCount % 2;

            if (pageCount % 2 == 0)
            {
                rows++;
            }

            int columns = 2;
            int pageIndex = -1;
            int[] columnWidths = new int[columns];

            // Here page i goes to column (i + 1) % 2, so page 0 is measured in the right column.
            for (int i = 0; i < pageCount; i++)
            {
                Size pageSize = this.pagesViews[i].ComputePixelSize(this.dpiX, this.dpiY, this.zoom);

                if (columnWidths[(i + 1) % 2] < pageSize.Width)
                {
                    columnWidths[(i + 1) % 2] = pageSize.Width;
                }
            }

            // With a single page the empty left column takes the right column's width, which keeps
            // page 0 shifted right.
            if (pageCount == 1)
            {
                columnWidths[0] = columnWidths[1];
            }

            int top = origin.Y + this.verticalPageSpacing;

            for (int row = 0; row < rows; row++)
            {
                int rowHeight = 0;

                for (int column = 0; column < columns; column++)
                {
                    // The first cell, index -1, and cells past the last page are left empty, but
                    // pageIndex still advances.
                    if (pageIndex >= 0 && pageIndex < pageCount)
                    {
                        int columnOffset = column == 1 ? this.horizontalPageSpacing + columnWidths[0] : 0;
                        Size pageSize = this.pagesViews[pageIndex].ComputePixelSize(this.dpiX, this.dpiY, this.zoom);

                        if (rowHeight < pageSize.Height)
                        {
                            rowHeight = pageSize.Height;
                        }

                        int centerOffset = pageSize.Width < columnWidths[column] ? (columnWidths[column] - pageSize.Width) / 2 : 0;

                        Rectangle pageRectangle = new Rectangle(
                            origin.X + this.horizontalPageSpacing + columnOffset + centerOffset,
                            top,
                            pageSize.Width,
                            pageSize.Height);
                        Rectangle visibleRectangle = this.GetVisiblePageRectangle(pageRectangle);

                        this.pagesViews[pageIndex].UpdateLayout(pageRectangle, visibleRectangle, this.dpiX, this.dpiY, this.zoom, updateKind);
                    }

                    pageIndex++;
                }

                top = top + rowHeight + this.verticalPageSpacing;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // The base handler runs first so the new client size is in effect.
            base.OnResize(e);

            if (this.document != null && this.pagesViews.Count > 0)
            {
                // An open editor must validate. An invalid value cancels the rest of the resize
                // handling, including the repaint.
                if (this.editBox != null)
                {
                    if (!this.ValidateFieldWidget(this.editBox.FieldWidget))
                    {
                        return;
                    }

                    this.PDFControl_OnControlExit(this.editBox, new PointerStateEventArgs(false, false, new Point(0, 0)));
                }

                Point scrollPosition = this.ScrollPosition;
                // The relative vertical position is taken from the old cached size before anything
                // is recomputed.
                double ratio = -scrollPosition.Y * 1d / this.documentSize.Height;

                // Fit modes recompute the zoom for the new client size from the current page at
                // 100 percent, with rounding.
                if (this.zoomMode != PDFZoomMode.Custom)
                {
                    PDFSize pageSize = this.document.GetEngineDocument().GetPageSize(this.PageNumber);
                    double pageWidth = (int)(pageSize.Width * this.dpiX / 72d + 0.5);
                    double pageHeight = (int)(pageSize.Height * this.dpiY / 72d + 0.5);
                    double fitWidth = (this.ClientRectangle.Width - 2 * this.horizontalPageSpacing) / pageWidth;
                    double fitHeight = (this.ClientRectangle.Height - 2 * this.verticalPageSpacing) / pageHeight;

                    if (this.zoomMode == PDFZoomMode.FitWidth)
                    {
                        this.zoom = fitWidth * 100d;
                    }

                    if (this.zoomMode == PDFZoomMode.FitHeight)
                    {
                        this.zoom = fitHeight * 100d;
                    }

                    if (this.zoomMode == PDFZoomMode.FitVisible)
                    {
                        this.zoom = Math.Min(fitWidth, fitHeight) * 100d;
                    }

                    this.documentSize = new Size(0, 0);
                }

                // The scroll range is updated first, then the old fraction is restored against the
                // new height.
                this.UpdateScrollSize(this.DocumentSize);
                this.ScrollPosition = new Point(scrollPosition.X, (int)(ratio * this.documentSize.Height));
                // The scroll timer runs the full Update layout after resizing stops.
                this.scrollTimer.Stop();
                this.scrollTimer.Start();
            }

            // Repaints at once from the buffer even when no document is loaded.
            System.Drawing.Graphics graphics = this.CreateGraphics();
            this.PaintView(graphics, true);
            graphics.Dispose();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            // Dragging the scroll thumb only repositions and restarts the timer; other scroll
            // types run a full Update at once.
            if (se.Type == ScrollEventType.ThumbTrack)
            {
                if (se.NewValue - se.OldValue != 0)
                {
                    this.scrollTimer.Stop();
                    this.scrollTimer.Start();
                    this.UpdatePageLayout(ViewUpdateKind.Reposition);
                }
            }
            else if (se.NewValue - se.OldValue != 0)
            {
                this.UpdatePageLayout(ViewUpdateKind.Update);
            }

            Size size = this.DocumentSize;
            Point origin = this.DocumentOrigin;
            // The current page becomes the one under a point near the horizontal middle of the
            // document and the vertical middle of the client area.
            Point center = new Point(origin.X + size.Width / 2 - this.verticalPageSpacing, this.ClientSize.Height / 2);
            int pageIndex = this.GetPageAtPoint(center);

            if (pageIndex != -1)
            {
                this.SetCurrentPage(pageIndex);
            }

            // Repaints before the base handler raises Scroll to subscribers.
            System.Drawing.Graphics graphics = this.CreateGraphics();
            this.PaintView(graphics, true);
            graphics.Dispose();

            base.OnScroll(se);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Wheel scrolling is debounced like thumb dragging, with pages repositioned now and
            // fully updated when the timer fires.
            if (this.document != null && this.document.Pages.Count > 0)
            {
                this.scrollTimer.Stop();
                this.scrollTimer.Start();
                this.UpdatePageLayout(ViewUpdateKind.Reposition);

                Size size = this.DocumentSize;
                Point origin = this.DocumentOrigin;
                Point center = new Point(origin.X + size.Width / 2 - this.verticalPageSpacing, this.ClientSize.Height / 2);
                // The current page tracks the page at the center point, as in OnScroll.
                int pageIndex = this.GetPageAtPoint(center);

                if (pageIndex != -1)
                {
                    this.SetCurrentPage(pageIndex);
                }

                System.Drawing.Graphics graphics = this.CreateGraphics();
                this.PaintView(graphics, true);
                graphics.Dispose();
            }

            // base.OnMouseWheel runs even without a document.
            base.OnMouseWheel(e);
        }

        #endregion

        #region Keyboard Handling

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys are claimed as input so they reach OnKeyDown instead of moving focus to
            // another control. Tab is claimed only while a field widget has focus.
            if ((keyData & Keys.Left) == Keys.Left ||
                (keyData & Keys.Right) == Keys.Right ||
                (keyData & Keys.Up) == Keys.Up ||
                (keyData & Keys.Down) == Keys.Down ||
                ((keyData & Keys.Tab) == Keys.Tab && this.activeFieldWidget != null))
            {
                return true;
            }

            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Tab || e.KeyCode == Keys.Space) && this.activeFieldWidget != null)
            {
                // Tab moves to the next field and Shift+Tab to the previous one.
                if ((e.KeyCode & Keys.Tab) == Keys.Tab)
                {
                    this.GoToFormField(this.activeFieldWidget, e.Shift);
                }

                // Space activates check boxes, radio buttons and push buttons as a click would,
                // then the view repaints. Text-like fields get their keys through their own editor
                // control.
                if (this.activeFieldWidget != null &&
                    (this.activeFieldWidget.Field.Type == PDFFieldType.CheckBox ||
                     this.activeFieldWidget.Field.Type == PDFFieldType.RadioButton ||
                     this.activeFieldWidget.Field.Type == PDFFieldType.PushButton))
                {
                    if ((e.KeyCode & Keys.Space) == Keys.Space)
                    {
                        this.FormFieldClick(this.document.Pages.IndexOf(this.activeFieldWidget.Page), this.activeFieldWidget, false, MouseButtons.None, Point.Empty);
                    }

                    System.Drawing.Graphics graphics = this.CreateGraphics();
                    this.PaintView(graphics, true);
                    graphics.Dispose();
                }
            }
            else if ((e.Control || e.Shift) && this.SelectedAnnotation != null && this.workMode == UserInteractiveWorkMode.EditAnnotations)
            {
                // Ctrl moves the selected annotation, Shift resizes it
                ResizeHandle handle = ResizeHandle.None;
                // In edit mode, Ctrl plus an arrow moves the selected annotation by one unit.
                // Shift plus an arrow resizes it from the right or bottom edge, so Left and Up
                // shrink it and Right and Down grow it.
                int dx = 0;
                int dy = 0;

                if (e.KeyCode == Keys.Right)
                {
                    handle = e.Control ? ResizeHandle.Move : ResizeHandle.MiddleRight;
                    dx = 1;
                }

                if (e.KeyCode == Keys.Left)
                {
                    handle = e.Control ? ResizeHandle.Move : ResizeHandle.MiddleRight;
                    dx = -1;
                }

                if (e.KeyCode == Keys.Up)
                {
                    handle = e.Control ? ResizeHandle.Move : ResizeHandle.BottomCenter;
                    dy = -1;
                }

                if (e.KeyCode == Keys.Down)
                {
                    handle = e.Control ? ResizeHandle.Move : ResizeHandle.BottomCenter;
                    dy = 1;
                }

                // Keys other than arrows do nothing here. After a change the view repaints and the
                // matching move or resize event fires.
                if (dx != 0 || dy != 0)
                {
                    this.SelectedAnnotation.MoveOrResize(handle, dx, dy, true);

                    System.Drawing.Graphics graphics = this.CreateGraphics();
                    this.PaintView(graphics, true);
                    graphics.Dispose();

                    if (handle == ResizeHandle.Move)
                    {
                        if (this.AfterAnnotationMove != null)
                        {
                            this.AfterAnnotationMove(this, new AfterAnnotationMoveEventArgs(this.SelectedAnnotation.Annotation));
                        }
                    }
                    else if (handle == ResizeHandle.MiddleRight || handle == ResizeHandle.BottomCenter)
                    {
                        if (this.AfterAnnotationResize != null)
                        {
                            this.AfterAnnotationResize(this, new AfterAnnotationResizeEventArgs(this.SelectedAnnotation.Annotation));
                        }
                    }
                }
            }
            else if (this.enableKeyboardScroll && this.VScroll)
            {
                ScrollEventType scrollType = ScrollEventType.EndScroll;
                ScrollOrientation orientation = ScrollOrientation.VerticalScroll;
                // Keyboard scrolling works with positive offsets and clamps at both ends of the
                // document.
                int oldValue = this.AutoScrollPosition.Y;
                Size size = this.DocumentSize;
                Point scrollPosition = this.ScrollPosition;

                if (e.KeyCode == Keys.Left)
                {
                    scrollPosition.X = -scrollPosition.X;
                    scrollPosition.Y = -scrollPosition.Y;
                    scrollPosition.X = scrollPosition.X - this.VerticalScroll.SmallChange;

                    if (scrollPosition.X < 0)
                    {
                        scrollPosition.X = 0;
                    }

                    scrollType = ScrollEventType.SmallDecrement;
                    orientation = ScrollOrientation.HorizontalScroll;
                }

                if (e.KeyCode == Keys.Right)
                {
                    scrollPosition.X = -scrollPosition.X;
                    scrollPosition.Y = -scrollPosition.Y;
                    scrollPosition.X = scrollPosition.X + this.VerticalScroll.SmallChange;

                    if (scrollPosition.X > size.Width - this.ClientRectangle.Width)
                    {
                        scrollPosition.X = size.Width - this.ClientRectangle.Width;
                    }

                    scrollType = ScrollEventType.SmallIncrement;
                    orientation = ScrollOrientation.HorizontalScroll;
                }

                if (e.KeyCode == Keys.Up)
                {
                    scrollPosition.X = -scrollPosition.X;
                    scrollPosition.Y = -scrollPosition.Y;
                    scrollPosition.Y = scrollPosition.Y - this.VerticalScroll.SmallChange;

                    if (scrollPosition.Y < 0)
                    {
                        scrollPosition.Y = 0;
                    }

                    scrollType = ScrollEventType.SmallDecrement;
                }

                if (e.KeyCode == Keys.Down)
                {
                    scrollPosition.X = -scrollPosition.X;
                    scrollPosition.Y = -scrollPosition.Y;
                    scrollPosition.Y = scrollPosition.Y + this.VerticalScroll.SmallChange;

                    if (scrollPosition.Y > size.Height - this.ClientRectangle.Height)
                    {
                        scrollPosition.Y = size.Height - this.ClientRectangle.Height;
                    }

                    scrollType = ScrollEventType.SmallIncrement;
                }

                // Page Down and Page Up scroll by the vertical LargeChange. Home and End jump to
                // the top and bottom.
                if (e.KeyCode == Keys.Next)
                {
                    scrollPosition.X = -scrollPosition.X;
                    scrollPosition.Y = -scrollPosition.Y;
                    scrollPosition.Y = scrollPosition.Y + this.VerticalScroll.LargeChange;

                    if (scrollPosition.Y > size.Height - this.ClientRectangle.Height)
                    {
                        scrollPosition.Y = size.Height - this.ClientRectangle.Height;
                    }

                    scrollType = ScrollEventType.LargeIncrement;
                }

                if (e.KeyCode == Keys.Prior)
                {
                    scrollPosition.X = -scrollPosition.X;
                    scrollPosition.Y = -scrollPosition.Y;
                    scrollPosition.Y = scrollPosition.Y - this.VerticalScroll.LargeChange;

                    if (scrollPosition.Y < 0)
                    {
                        scrollPosition.Y = 0;
                    }

                    scrollType = ScrollEventType.LargeDecrement;
                }

                if (e.KeyCode == Keys.Home)
                {
                    scrollPosition.X = -scrollPosition.X;
                    scrollPosition.Y = 0;
                    scrollType = ScrollEventType.First;
                }

                if (e.KeyCode == Keys.End)
                {
                    scrollPosition.X = -scrollPosition.X;
                    scrollPosition.Y = size.Height - this.ClientRectangle.Height + 1;
                    scrollType = ScrollEventType.Last;
                }

                // Only handled keys change the scroll position. A synthetic ScrollEventArgs then
                // goes through OnScroll, so the current page tracking, layout and repaint match a
                // real scroll.
                if (scrollType != ScrollEventType.EndScroll)
                {
                    this.ScrollPosition = scrollPosition;

                    int newValue = 0;

                    if (orientation == ScrollOrientation.VerticalScroll)
                    {
                        newValue = this.VerticalScroll.Value;
                    }
                    else
                    {
                        newValue = this.HorizontalScroll.Value;
                    }

                    ScrollEventArgs scrollArgs = new ScrollEventArgs(scrollType, oldValue, newValue, orientation);
                    this.OnScroll(scrollArgs);
                }
            }

            // The base handler always runs, so KeyDown subscribers see every key.
            base.OnKeyDown(e);
        }

        #endregion
    }
}
