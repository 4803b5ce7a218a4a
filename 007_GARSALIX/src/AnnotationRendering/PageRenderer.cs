/*
 * Keeps one PDF page's screen image and its overlays up to date. UpdateLayout converts the page's
 * pixel bounds to PDF points, then either reuses the page bitmap or reallocates it. When
 * needsRedraw is false and a bitmap exists, it starts three jobs in order: the content interpreter
 * fills the shared operators list, the rasterizer draws those operators into the bitmap, and a
 * worker thread rebuilds annotation appearances. Completions set needsRedraw and raise
 * renderFinished, marshalled to UI targets through ISynchronizeInvoke. PaintPage layers the
 * bitmap, annotations, text selection and search highlights, while Cancel methods, Reset and
 * Dispose stop workers by flag and wait.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDFView4NET;
using System.Drawing;
using System.Collections;
using System.Reflection;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Text;
using GARSALIX.Components.PDFView4NET.Forms;

namespace AnnotationRendering
{
    internal class PageRenderer : IDisposable
    {
        /// <summary>
        /// Chooses what UpdateLayout does. Update may reuse or reallocate the bitmap, and
        /// Reposition only moves the existing image. Clear has no case in its switch, so it only
        /// stores the new bounds and runs the steps after the switch.
        /// </summary>
        internal enum ViewUpdateKind
        {
            Update,
            Reposition,
            Clear
        }
        /// <summary>
        /// The owning view. Its DownscaleLargeImages, RenderPageOnZoomOut and CacheRenderedPages
        /// settings steer rendering, and it receives rendering errors.
        /// </summary>
        private PDFPageView pageView;
        /// <summary>
        /// Dots per inch from the last UpdateLayout, kept as float and reused when annotations are
        /// rendered or refreshed between layouts.
        /// </summary>
        private float resolutionX;
        private float resolutionY;
        /// <summary>
        /// Zoom in percent from the last UpdateLayout. It is zero before the first layout, so any
        /// positive first zoom counts as zooming in.
        /// </summary>
        private double currentZoom;
        /// <summary>
        /// Parses the page content stream into operators on its own thread. It is null until the
        /// first content load, and again after Reset or a hide with page caching off.
        /// </summary>
        private PdfRendering.ContentStreamInterpreter contentInterpreter;
        /// <summary>
        /// Built once by the first StartDownscale and reused afterwards; it is handed the operators
        /// list that is current when it is built.
        /// </summary>
        private PdfRendering.PageRenderer pageRasterizer;
        /// <summary>
        /// Resources decoded for this page, passed to the content interpreter and to annotation
        /// rendering. Reset removes each of its keys from the document object cache before clearing
        /// it.
        /// </summary>
        private Hashtable resourceCache;
        /// <summary>
        /// Parsed drawing operators. An empty list tells StartContentLoad that the content still
        /// has to be loaded.
        /// </summary>
        private List<PdfRendering.OperatorContext> operators;
        private PDFPage page;
        /// <summary>
        /// Polled by the annotation worker between steps. CancelAnnotationRender sets it to end the
        /// loop early.
        /// </summary>
        private volatile bool stopAnnotationRendering;
        /// <summary>
        /// Starts true so CancelAnnotationRender returns at once when no worker has run.
        /// StartAnnotationRender clears it before the worker starts, and the worker sets it again
        /// when done, even after a stop.
        /// </summary>
        private volatile bool annotationRenderingDone;
        /// <summary>
        /// False means the bitmap still needs content: UpdateLayout starts a render when it is
        /// false and a bitmap exists. Render completion, image reuse and Reposition set it true,
        /// and content-load completion sets it false again.
        /// </summary>
        internal volatile bool needsRedraw;
        /// <summary>
        /// PDF-space rectangle the rasterizer draws. It is the whole crop box when previewed,
        /// otherwise the visible part, and all zeros while the page is hidden.
        /// </summary>
        private PDFRectangle renderArea;
        /// <summary>
        /// True when the bitmap holds the whole page at view-bounds size. Such a bitmap can then be
        /// stretched for small zoom-outs and repositions without rerendering.
        /// </summary>
        private bool previewed;
        /// <summary>
        /// Screen rectangle of the whole page (the view bounds), used for the border, for
        /// annotation drawing and for point conversions.
        /// </summary>
        private Point displayLocation;
        private Size displaySize;
        /// <summary>
        /// Where the bitmap is drawn and at what size: the page bounds, or the view bounds when
        /// previewed.
        /// </summary>
        private Point imageLocation;
        private Size imageSize;
        /// <summary>
        /// Bitmap position relative to displayLocation. It is zero when the bitmap covers the whole
        /// page.
        /// </summary>
        private Point imageOffset;
        /// <summary>
        /// Page pixels in memory, null while the page is hidden. A layout that needs a different
        /// bitmap replaces it rather than resizing it.
        /// </summary>
        private PixelBuffer pageBitmap;
        /// <summary>
        /// One renderer per annotation, in the order of page.Annotations. RefreshAnnotation relies
        /// on this index match.
        /// </summary>
        private List<AnnotationRenderer> annotationViews;
        /// <summary>
        /// Subscriber lists, changed only through the lock-free Add and Remove methods below.
        /// </summary>
        private EventHandler<EventArgs> pageChanged;
        private EventHandler<EventArgs> renderStarted;
        private EventHandler<EventArgs> renderFinished;
        private EventHandler<EventArgs> imageRendered;
        /// <summary>
        /// Initializes a new instance of the <see cref="PageRenderer"/> class.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="pageView">The page view.</param>
        internal PageRenderer(PDFPage page, PDFPageView pageView)
        {
            this.page = page;
            this.pageView = pageView;
            this.operators = new List<PdfRendering.OperatorContext>();
            this.resourceCache = new Hashtable();
            // Renderers are built once here, so annotationViews[i] pairs with page.Annotations[i]
            // only while the page's list keeps its order and length.
            this.annotationViews = new List<AnnotationRenderer>();
            for (int index = 0; index < page.Annotations.Count; index += 1)
            {
                this.annotationViews.Add(new AnnotationRenderer(page.Annotations[index], this));
            }
            this.stopAnnotationRendering = false;
            this.annotationRenderingDone = true;
        }


        /// <summary>
        /// Gets the page.
        /// </summary>
        /// <value>The page.</value>
        internal PDFPage Page
        {
            get
            {
                return this.page;
            }
        }

        /// <summary>
        /// Sets whether the whole visible page is held in the page image.
        /// </summary>
        /// <param name="displayRectangle">The flag value.</param>
        internal void SetPreviewed(bool displayRectangle)
        {
            // Setting true obliges a bitmap to exist, because UpdateLayout then reads the bitmap's
            // width and height to decide on reuse.
            this.previewed = displayRectangle;
        }

        /// <summary>
        /// Returns the location.
        /// </summary>
        /// <returns>Returns the location.</returns>
        internal Point GetDisplayLocation()
        {
            return this.displayLocation;
        }

        /// <summary>
        /// Returns the size.
        /// </summary>
        /// <returns>Returns the size.</returns>
        internal Size GetDisplaySize()
        {
            return this.displaySize;
        }

        /// <summary>
        /// Returns the display image.
        /// </summary>
        /// <returns>Return the display image.</returns>
        internal PixelBuffer GetPageBitmap()
        {
            return this.pageBitmap;
        }

        /// <summary>
        /// Returns the annotation display images.
        /// </summary>
        /// <returns>Return the annotation display images.</returns>
        internal List<AnnotationRenderer> GetAnnotationViews()
        {
            // Returns the live list, not a copy.
            return this.annotationViews;
        }
        #region event areas
        // Add-remove areas
        internal void AddPageChanged(EventHandler<EventArgs> value)
        {
            // Lock-free subscribe: combine the handler with the delegate last read, and store the
            // result only if the field still holds that delegate. If another thread changed the
            // field meanwhile, CompareExchange returns the newer value and the loop retries with
            // it, so no concurrent subscription is lost.
            EventHandler<EventArgs> original;
            EventHandler<EventArgs> current = this.pageChanged;
            do
            {
                original = current;
                EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Combine(original, value);
                current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.pageChanged, updated, original);
            }
            while (current != original);
        }

        internal void RemovePageChanged(EventHandler<EventArgs> value)
        {
            // Same retry loop with Delegate.Remove, which drops the last matching occurrence. It
            // returns the list unchanged when the handler is absent, and removing the only handler
            // leaves null.
            EventHandler<EventArgs> original;
            EventHandler<EventArgs> current = this.pageChanged;
            do
            {
                original = current;
                EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Remove(original, value);
                current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.pageChanged, updated, original);
            }
            while (current != original);
        }

        // Add-remove areas
        internal void AddRenderStarted(EventHandler<EventArgs> value)
        {
            // Same lock-free combine loop, for renderStarted, which UpdateLayout raises directly
            // on its own thread.
            EventHandler<EventArgs> original;
            EventHandler<EventArgs> current = this.renderStarted;
            do
            {
                original = current;
                EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Combine(original, value);
                current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.renderStarted, updated, original);
            }
            while (current != original);
        }

        internal void RemoveRenderStarted(EventHandler<EventArgs> value)
        {
            // Same lock-free remove loop as RemovePageChanged, for renderStarted.
            EventHandler<EventArgs> original;
            EventHandler<EventArgs> current = this.renderStarted;
            do
            {
                original = current;
                EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Remove(original, value);
                current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.renderStarted, updated, original);
            }
            while (current != original);
        }

        // Add-remove areas
        internal void AddRenderFinished(EventHandler<EventArgs> value)
        {
            // Same combine loop, for renderFinished. It is raised after each raster completion,
            // each annotation refresh and each annotation worker pass.
            EventHandler<EventArgs> original;
            EventHandler<EventArgs> current = this.renderFinished;
            do
            {
                original = current;
                EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Combine(original, value);
                current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.renderFinished, updated, original);
            }
            while (current != original);
        }

        internal void RemoveRenderFinished(EventHandler<EventArgs> value)
        {
            // Same lock-free remove loop, for renderFinished.
            EventHandler<EventArgs> original;
            EventHandler<EventArgs> current = this.renderFinished;
            do
            {
                original = current;
                EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Remove(original, value);
                current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.renderFinished, updated, original);
            }
            while (current != original);
        }

        // Add-remove areas
        internal void AddImageRendered(EventHandler<EventArgs> value)
        {
            // Same combine loop, for imageRendered, which is raised on each rasterizer progress
            // report.
            EventHandler<EventArgs> original;
            EventHandler<EventArgs> current = this.imageRendered;
            do
            {
                original = current;
                EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Combine(original, value);
                current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.imageRendered, updated, original);
            }
            while (current != original);
        }

        internal void RemoveImageRendered(EventHandler<EventArgs> value)
        {
            // Same lock-free remove loop, for imageRendered.
            EventHandler<EventArgs> original;
            EventHandler<EventArgs> current = this.imageRendered;
            do
            {
                original = current;
                EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Remove(original, value);
                current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.imageRendered, updated, original);
            }
            while (current != original);
        }

        #endregion
        /// <summary>
        /// Starts loading the page content in the background.
        /// </summary>
        /// <param name="supplierData">The supplier data.</param>
        internal void StartContentLoad(Hashtable supplierData)
        {
            // Loads only when nothing is parsed yet and no interpreter is running, so repeated
            // layouts reuse the operators. CancelContentLoad, Reset or a hide with page caching
            // off empties the list and forces a reload.
            bool isLoading = (this.contentInterpreter == null) ? false : this.contentInterpreter.isRunning;
            if ((this.operators.Count == 0) && !isLoading)
            {
                PdfArray hiddenGroups = new PdfArray();
                PdfDictionary ocProperties = this.page.Document.GetCatalog().Root.GetDictionary().GetSubDictionary("/OCProperties", null);
                if (ocProperties != null)
                {
                    PdfDictionary defaultConfig = ocProperties.GetSubDictionary("/D", null);
                    if (defaultConfig != null)
                    {
                        hiddenGroups = defaultConfig.GetArray("/OFF", hiddenGroups);
                    }
                }
                // Makes the engine load the page by its index before the page dictionary is read
                // for content and merged resources.
                this.page.Document.GetEngineDocument().GetOrLoadPage(this.page.Document.Pages.IndexOf(this.page));
                byte[] content = ViewerRendering.PageGeometry.GetPageContentBytes(this.page.GetPageDictionary());
                PdfDictionary resources = ViewerRendering.PageGeometry.GetMergedResources(this.page.GetPageDictionary());
                // A new list is created for this load. The rasterizer built afterwards in
                // StartDownscale is handed this same list, which is why UpdateLayout starts the
                // content load first.
                this.operators = new List<PdfRendering.OperatorContext>();
                this.contentInterpreter = new PdfRendering.ContentStreamInterpreter(content, true, resources, supplierData, this.resourceCache, new PdfRendering.PdfGraphicsState(), this.operators, true);
                // Completion and message handlers are attached before StartAsync, so events from a
                // short run are not missed. StartAsync does not wait for the parse to finish.
                this.contentInterpreter.AddCompletedHandler(new EventHandler<EventArgs>(this.OnContentLoadCompleted));
                this.contentInterpreter.AddMessageHandler(new EventHandler<ViewerRendering.PageRenderingEventArgs>(this.OnRenderingError));
                this.contentInterpreter.StartAsync();
            }
        }

        /// <summary>
        /// Passes a rendering error to the page view.
        /// </summary>
        private void OnRenderingError(object sender, ViewerRendering.PageRenderingEventArgs e)
        {
            // Forwards interpreter and rasterizer errors unchanged to the page view.
            this.pageView.OnPageRenderingError(e);
        }

        /// <summary>
        /// Handles the end of the content load.
        /// </summary>
        private void OnContentLoadCompleted(object sender, EventArgs e)
        {
            // Clears needsRedraw so the next UpdateLayout with a bitmap starts a render. The
            // message handler is detached through an equal delegate; delegates compare equal by
            // target and method.
            this.needsRedraw = false;
            if (this.contentInterpreter != null)
                this.contentInterpreter.RemoveMessageHandler(new EventHandler<ViewerRendering.PageRenderingEventArgs>(this.OnRenderingError));
        }

        /// <summary>
        /// Stops the content load and clears the loaded content.
        /// </summary>
        internal void CancelContentLoad()
        {
            if (this.contentInterpreter != null)
            {
                // Asks the interpreter to stop, then blocks this thread until it reports it is no
                // longer running.
                this.contentInterpreter.stopRequested = true;
                do
                {
                    continue;
                }
                while (this.contentInterpreter.isRunning);
            }
            // Emptying the list makes the next StartContentLoad parse the page again.
            this.operators.Clear();
        }

        /// <summary>
        /// Lets the rasterize page.
        /// </summary>
        internal void StartDownscale()
        {
            // The rasterizer is built once with its handlers attached once, so repeated renders do
            // not stack duplicate handlers.
            if (this.pageRasterizer == null)
            {
                this.pageRasterizer = new PdfRendering.PageRenderer(this.operators, 1d, 0d, false, false);
                this.pageRasterizer.Completed += new EventHandler<EventArgs>(this.OnRenderCompleted);
                this.pageRasterizer.Progress += new EventHandler<EventArgs>(this.OnImageRendered);
                this.pageRasterizer.ErrorOccurred += new EventHandler<ViewerRendering.PageRenderingEventArgs>(this.OnRenderingError);
            }
            // Read from the view on every render, so a changed setting applies to the next render.
            this.pageRasterizer.DownscaleLargeImages = this.pageView.DownscaleLargeImages;
            // Precondition: pageBitmap is set, as UpdateLayout only calls this method with a
            // bitmap present. The render target takes the bitmap's resolution scaled by zoom: a 96
            // dpi bitmap at zoom 150 gives 96 * 150 / 100 = 144 dpi.
            Bitmap bitmap = this.pageBitmap.CreateBitmapWithResolution(((this.pageBitmap.GetBitmap().HorizontalResolution * this.currentZoom) / 100d), ((this.pageBitmap.GetBitmap().VerticalResolution * this.currentZoom) / 100d));
            // Draws renderArea in PDF units with the page rotation. The end of the render arrives
            // through OnRenderCompleted.
            this.pageRasterizer.BeginRender(this.renderArea.LLX, this.renderArea.LLY, this.renderArea.URX, this.renderArea.URY, (int)this.page.Rotation, bitmap);
        }

        /// <summary>
        /// Raises the image rendered event for all subscribers.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnImageRendered(object sender, EventArgs e)
        {
            // A subscriber whose target is an ISynchronizeInvoke needing a thread switch, such as
            // a control created on another thread, gets the call posted with BeginInvoke and not
            // awaited. Every other subscriber runs at once on the raising thread.
            if (imageRendered != null)
            {
                
                foreach (EventHandler<EventArgs> invoker in imageRendered.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke invokeTarget = invoker.Target as System.ComponentModel.ISynchronizeInvoke;
                    if ((invokeTarget != null) && invokeTarget.InvokeRequired)
                    {
                        invokeTarget.BeginInvoke(invoker, new object[] { sender, e });
                    }
                    else
                    {
                        invoker.Invoke(sender, e);
                    }

                }
            }
        }

        /// <summary>
        /// Lets the rasterizationcompleted.
        /// </summary>
        private void OnRenderCompleted(object sender, EventArgs data)
        {
            // Also called from the annotation paths with a string sender, "annotation" or
            // "annotations", so subscribers must not assume the sender is the rasterizer.
            if (this.pageRasterizer != null)
            {
                this.pageRasterizer.ErrorOccurred -= new EventHandler<ViewerRendering.PageRenderingEventArgs>(this.OnRenderingError);
            }

            // Marks the bitmap current, so the next UpdateLayout does not start another render.
            this.needsRedraw = true;
            
            // Fire the event for all subscribers
            if ((this.renderFinished != null))
            {
                // Same per-subscriber marshalling as OnImageRendered.
                foreach (EventHandler<EventArgs> invoker in this.renderFinished.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke invokeTarget = invoker.Target as System.ComponentModel.ISynchronizeInvoke;        
                    if ((invokeTarget != null) && invokeTarget.InvokeRequired)
                    {
                        invokeTarget.BeginInvoke(invoker, new object[] { sender, data });
                    }
                    else
                    {
                        invoker.Invoke(sender, data);
                    }
                    
                }                
            }
        }

        /// <summary>
        /// Lets the stop raster painting.
        /// </summary>
        internal void CancelDownscale()
        {
            if (this.pageRasterizer != null)
            {
                // Stops an active render and waits until the rasterizer stops rendering. Does
                // nothing when no rasterizer was ever created.
                this.pageRasterizer.cancelRequested = true;
                do
                {
                    continue;
                }
                while (this.pageRasterizer.isRendering);
            }
        }

        /// <summary>
        /// Regenerates the annotation.
        /// </summary>
        /// <param name="annotation">The annotation.</param>
        internal void RefreshAnnotation(PDFAnnotation annotation)
        {
            // Finds the renderer by the annotation's position in the page list. An annotation not
            // on this page (index -1), or one past the end of the renderer list, is ignored.
            int annotationIndex = this.page.Annotations.IndexOf(annotation);
            if ((annotationIndex >= 0) && (annotationIndex < this.annotationViews.Count))
            {
                AnnotationRenderer m_annotationImage = this.annotationViews[annotationIndex];
                // Runs synchronously on the caller's thread: rebuild the appearance, render it at
                // the stored zoom and resolution, then recompute its bounds. The last flag is true
                // here, where the annotation worker passes false to the rebuild.
                m_annotationImage.RebuildAppearance(this.page.Document.GetObjectCache(), this.resourceCache, true);
                m_annotationImage.RenderImage(this.currentZoom, (double)this.resolutionX, (double)this.resolutionY, true);
                m_annotationImage.UpdateBounds(this.currentZoom, (double)this.resolutionX, (double)this.resolutionY);
                // Raises renderFinished with the sender "annotation".
                OnRenderCompleted("annotation", new EventArgs());
            }
        }

        /// <summary>
        /// Regenerates the annotations.
        /// </summary>
        /// <param name="annotations">The annotations.</param>
        /// <param name="customProperties">The custom properties.</param>
        /// <param name="zoom">The zoom.</param>
        /// <param name="completedEventRequired">if set to <c>true</c> [completed event required].</param>
        internal void StartAnnotationRender(Hashtable annotations, Hashtable customProperties, double zoom, bool completedEventRequired)
        {
            // Waits for any earlier worker to end first, so calls made from one thread never
            // overlap two annotation passes for this page.
            CancelAnnotationRender();
            this.stopAnnotationRendering = false; // if true, stop regenerating annotations
            // Both flags are reset before the thread starts, so a cancel issued right after this
            // method returns waits for the new worker.
            this.annotationRenderingDone = false;
            // ParameterizedThreadStart takes a single object, so the four arguments travel in an
            // array that RenderAnnotations unpacks by position.
            object[] stateInfo = new object[] { annotations, customProperties, zoom, completedEventRequired };

            // Each call creates a new thread; a Thread is a foreground thread by default.
            System.Threading.Thread thread = new System.Threading.Thread(
                new System.Threading.ParameterizedThreadStart(this.RenderAnnotations));
            thread.Start(stateInfo);
        }

        /// <summary>
        /// Lets the regenerate annotations now.
        /// </summary>
        private void RenderAnnotations(object stateInfo)
        {
            
            // These casts rely on the exact order and types packed in StartAnnotationRender: zoom
            // must be a boxed double and the flag a boxed bool.
            object[] arguments = (object[])stateInfo;
            Hashtable annotations = (Hashtable)arguments[0];
            Hashtable customProperties = (Hashtable)arguments[1];
            double zoom = (double)arguments[2];
            bool completedEventRequired = (bool)arguments[3];

            this.annotationRenderingDone = false;
            // The stop flag is checked before each rebuild and before each render, so a cancel
            // takes effect within one step of the current annotation.
            for (int index = 0; index < this.annotationViews.Count; index += 1)
            {
                if (this.stopAnnotationRendering)
                {
                    break;
                }
                // Rebuilds with the tables passed in, which UpdateLayout supplies as the document
                // object cache and resourceCache, and with the last flag false.
                this.annotationViews[index].RebuildAppearance(annotations, customProperties, false);
                if (this.stopAnnotationRendering)
                {
                    break;
                }
                // Renders at the zoom passed in, but uses the resolution fields as they stand when
                // this step runs.
                this.annotationViews[index].RenderImage(zoom, (double)this.resolutionX, (double)this.resolutionY, completedEventRequired);
            }
            this.annotationRenderingDone = true;
            // renderFinished is raised even after a stop, with the sender "annotations".
            OnRenderCompleted("annotations", new EventArgs());
        }

        /// <summary>
        /// Lets the destroy increment annotations.
        /// </summary>
        internal void CancelAnnotationRender()
        {
            // Blocks the caller until the worker's loop has ended. StartAnnotationRender calls
            // this before every new pass.
            this.stopAnnotationRendering = true;
            do
            {
                continue;
            }
            while (!this.annotationRenderingDone);
            this.stopAnnotationRendering = true;
        }

        /// <summary>
        /// Lets the refresh.
        /// </summary>
        /// <param name="viewBounds">The view bounds.</param>
        /// <param name="pageBounds">The page bounds.</param>
        /// <param name="horizontalResolution">The horizontal resolution.</param>
        /// <param name="verticalResolution">The vertical resolution.</param>
        /// <param name="zoom">The zoom.</param>
        /// <param name="updateKind">The kind of view update.</param>
        internal void UpdateLayout(System.Drawing.Rectangle viewBounds, System.Drawing.Rectangle pageBounds, double horizontalResolution, double verticalResolution, double zoom, ViewUpdateKind updateKind)
        {
            // The resolutions are stored for annotation work that happens between layouts.
            this.resolutionX = (float)horizontalResolution;
            this.resolutionY = (float)verticalResolution;
            // zoomedIn is true only when zoom grows (100 to 150) and false for 150 to 100.
            // Allocating a new bitmap below forces it true, and it becomes the completed-event
            // flag of the annotation pass.
            bool zoomedIn = this.currentZoom < zoom;
            this.currentZoom = zoom;
            // Pixels become PDF points as pixels * 72 / (dpi * zoom / 100). A 144 px offset at 96
            // dpi and zoom 200 gives 144 * 72 / 192 = 54 points, and a 1632 px width gives 612
            // points.
            double left = (((pageBounds.Left - viewBounds.Left) * 72d) / (horizontalResolution * (zoom / 100d)));
            double top = (((pageBounds.Top - viewBounds.Top) * 72d) / (verticalResolution * (zoom / 100d)));
            double width = ((pageBounds.Width * 72d) / (horizontalResolution * (zoom / 100d)));
            double height = ((pageBounds.Height * 72d) / (verticalResolution * (zoom / 100d)));
            // The rectangle is turned by the page rotation and placed in crop-box coordinates,
            // giving the visible part of the page in PDF space.
            double[] visibleValues = ViewerRendering.PageGeometry.TransformRectangleForRotation(left, top, width, height, this.page.GetCropBoxValues(), ((int)this.page.Rotation));
            PDFRectangle visibleArea = new PDFRectangle(visibleValues);
            // Defaults for every update kind: the bitmap is drawn at the page bounds and the page
            // frame at the view bounds. The previewed branches below override where the bitmap
            // goes.
            this.imageLocation = pageBounds.Location;
            this.imageSize = pageBounds.Size;
            this.displayLocation = viewBounds.Location;
            this.displaySize = viewBounds.Size;
            switch (updateKind)
            {
                case ViewUpdateKind.Update:
                    // Offset of the visible part inside the page frame: page bounds at (150, 40)
                    // in view bounds at (100, 20) give (50, 20).
                    this.imageOffset = new System.Drawing.Point(pageBounds.X - viewBounds.X, pageBounds.Y - viewBounds.Y);
                    // Zero-size page bounds mean nothing of the page is visible. Any running
                    // render is stopped before the bitmap it writes to is freed, and the preview
                    // state is dropped.
                    if ((pageBounds.Width == 0) || (pageBounds.Height == 0))//page hide
                    {
                        if (this.pageBitmap != null)
                        {
                            if ((this.pageRasterizer != null) && this.pageRasterizer.isRendering)
                            {
                                this.pageRasterizer.cancelRequested = true;
                                do
                                {
                                    continue;
                                }
                                while (this.pageRasterizer.isRendering);
                            }
                            this.pageBitmap.Dispose();
                            this.pageBitmap = null;
                        }
                        this.renderArea = new PDFRectangle(0d, 0d, 0d, 0d);
                        this.previewed = false;

                    }
                    else
                    {
                        bool renderNeeded = true;
                        // A whole-page bitmap is reused when the view does not ask for rerendering
                        // on zoom-out and the new view fits inside the bitmap. For example, an
                        // 800x1000 bitmap made at zoom 100 serves a 640x800 view at zoom 80,
                        // stretched down to the view bounds. Setting needsRedraw true keeps a
                        // render from starting.
                        if (this.previewed && !this.pageView.RenderPageOnZoomOut && (viewBounds.Width <= this.pageBitmap.Width) && (viewBounds.Height <= this.pageBitmap.Height))
                        {
                            renderNeeded = false;
                            this.needsRedraw = true;
                            this.imageLocation = viewBounds.Location;
                            this.imageSize = viewBounds.Size;
                            this.imageOffset = new System.Drawing.Point(0, 0);
                        }
                        if (renderNeeded)
                        {
                            this.previewed = false;
                            // A new bitmap is coming, so the annotation pass that follows is told
                            // to send completed events.
                            zoomedIn = true;
                            this.renderArea = visibleArea;
                            int bitmapWidth = pageBounds.Width;
                            int bitmapHeight = pageBounds.Height;
                            // Below 3400 px in both dimensions, the whole page is rendered into a
                            // view-sized bitmap covering the crop box. A larger page, such as
                            // 4000x5200 at high zoom, renders only the visible part into a bitmap
                            // the size of the page bounds.
                            if ((viewBounds.Width < 3400) && (viewBounds.Height < 3400))
                            {
                                bitmapWidth = viewBounds.Width;
                                bitmapHeight = viewBounds.Height;
                                this.previewed = true;
                                this.renderArea = new PDFRectangle(this.page.GetCropBoxValues());
                                this.imageLocation = viewBounds.Location;
                                this.imageSize = viewBounds.Size;
                                this.imageOffset = new System.Drawing.Point(0, 0);
                            }
                            // A render still writing into the old bitmap is stopped and awaited
                            // before that bitmap is disposed.
                            if (this.pageBitmap != null)
                            {
                                if ((this.pageRasterizer != null) && this.pageRasterizer.isRendering)
                                {
                                    this.pageRasterizer.cancelRequested = true;
                                    do
                                    {
                                        continue;
                                    }
                                    while (this.pageRasterizer.isRendering);
                                }
                                this.pageBitmap.Dispose();
                            }
                            // The new bitmap has every pixel set to -1 before content arrives.
                            // needsRedraw false then makes the code after the switch start the
                            // render.
                            this.pageBitmap = new PixelBuffer(bitmapWidth, bitmapHeight);
                            this.pageBitmap.FillPixels(-1);
                            this.needsRedraw = false;
                        }
                    }
                    break;
                case ViewUpdateKind.Reposition:
                    // Same hide handling as in the Update case.
                    if ((pageBounds.Width == 0) || (pageBounds.Height == 0))
                    {
                        if (this.pageBitmap != null)
                        {
                            if ((this.pageRasterizer != null) && this.pageRasterizer.isRendering)
                            {
                                this.pageRasterizer.cancelRequested = true;
                                do
                                {
                                    continue;
                                }
                                while (this.pageRasterizer.isRendering);
                            }
                            this.pageBitmap.Dispose();
                            this.pageBitmap = null;
                        }
                        this.renderArea = new PDFRectangle(0d, 0d, 0d, 0d);
                        this.previewed = false;

                    }
                    else
                    {
                        // Reposition keeps the current bitmap. A preview stays matched to the full
                        // view; otherwise the defaults above place the bitmap at the new page
                        // bounds. needsRedraw true means nothing is rerendered.
                        if (this.previewed)
                        {
                            this.imageLocation = viewBounds.Location;
                            this.imageSize = viewBounds.Size;
                            this.imageOffset = new System.Drawing.Point(0, 0);
                        }
                        this.needsRedraw = true;
                    }
                    break;
            }
            // Annotation bounds follow every layout change, including repositions and hides.
            this.UpdateAnnotationBounds((double)zoom, (double)horizontalResolution, (double)verticalResolution);
            // A render starts only when a bitmap exists and still needs content. renderStarted
            // runs on this thread without marshalling. The content load goes first because it
            // creates the operators list the rasterizer picks up when it is first built, and
            // annotations come last.
            if (!this.needsRedraw && (this.pageBitmap != null))
            {
                if ((this.renderStarted != null))
                {
                    this.renderStarted(this, new EventArgs());
                }
                this.StartContentLoad(this.page.Document.GetObjectCache());
                this.StartDownscale();
                this.StartAnnotationRender(this.page.Document.GetObjectCache(), this.resourceCache, (double)zoom, zoomedIn);
            }
            // With no bitmap and page caching off, parsed content is released too: the interpreter
            // and rasterizer are stopped and dropped, and each operator is disposed, so a page
            // shown again is parsed anew. Unlike Reset, this keeps resourceCache.
            if ((this.pageBitmap == null) && !this.pageView.CacheRenderedPages)
            {
                if ((this.contentInterpreter != null) && this.contentInterpreter.isRunning)
                {
                    this.contentInterpreter.stopRequested = true;
                    do
                    {
                        continue;
                    }
                    while (this.contentInterpreter.isRunning);
                }
                this.contentInterpreter = null;
                if ((this.pageRasterizer != null) && this.pageRasterizer.isRendering)
                {
                    this.pageRasterizer.cancelRequested = true;
                    do
                    {
                        continue;
                    }
                    while (this.pageRasterizer.isRendering);
                }
                this.pageRasterizer = null;
                for (int index = 0; index < this.operators.Count; index += 1)
                {
                    this.operators[index].Dispose();
                }
                this.operators.Clear();
                this.needsRedraw = false;

            }
        }

        /// <summary>
        /// Lets the refresh annotation.
        /// </summary>
        /// <param name="zoom">The zoom.</param>
        /// <param name="horizontalResolution">The horizontal resolution.</param>
        /// <param name="verticalResolution">The vertical resolution.</param>
        private void UpdateAnnotationBounds(double zoom, double horizontalResolution, double verticalResolution)
        {
            // Recomputes the screen bounds of every annotation renderer from the zoom and
            // resolution.
            for (int index = 0; index < this.annotationViews.Count; index += 1)
            {
                this.annotationViews[index].UpdateBounds((double)zoom, (double)horizontalResolution, (double)verticalResolution);
            }
        }

        /// <summary>
        /// Lets the get display size.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="zoom">The zoom.</param>
        /// <returns>Returns the size.</returns>
        internal System.Drawing.Size ComputePixelSize(double width, double height, double zoom)
        {
            // width and height act as dots per inch: pixels = zoom / 100 * visible size in points
            // * dpi / 72, rounded by adding 0.5 and truncating. A 612-point-wide page at 96 dpi
            // and zoom 100 gives 612 * 96 / 72 = 816 px.
            int pixelWidth = (int)((((zoom / 100d) * this.Page.VisibleWidth) * width) / 72d + 0.5);
            int pixelHeight = (int)(((zoom / 100d) * this.Page.VisibleHeight) * height / 72d + 0.5);
            return new System.Drawing.Size(pixelWidth, pixelHeight);
        }

        /// <summary>
        /// Lets the render pages.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="size">The size.</param>
        /// <param name="screenCaptureWidth">Width of the screen capture.</param>
        /// <param name="screenCaptureHeight">Height of the screen capture.</param>
        /// <param name="borderColor">The page border color.</param>
        /// <param name="showAnnotations">if set to <c>true</c> the annotations are drawn.</param>
        /// <param name="annotationManager">The selected annotation.</param>
        /// <param name="annotationColor">Color of the annotation.</param>
        /// <param name="fieldSettingColors">The field setting colors.</param>
        /// <param name="requiredFieldColor">Color of the required field.</param>
        /// <param name="textSelection">The text selection.</param>
        /// <param name="textSelectionColor">Color of the text selection.</param>
        /// <param name="searchHighlightTextColor">Color of the search highlight text.</param>
        /// <param name="searchTextResults">The search text results.</param>
        /// <param name="selectedSearchTextAreaColors">The selected search text area colors.</param>
        /// <param name="selectedPageIndex">Index of the selected page.</param>
        /// <param name="selectedResultIndex">Index of the selected result.</param>
        /// <param name="userInteractiveWorkMode">The user interactive work mode.</param>
        internal void PaintPage(Graphics graphics, Size size, int screenCaptureWidth, int screenCaptureHeight, Color borderColor, bool showAnnotations, AnnotationRenderer annotationManager, Color annotationColor, Dictionary<string, Color> fieldSettingColors, Color requiredFieldColor, GARSALIX.Components.PDFView4NET.Text.PDFTextSelection textSelection, Color textSelectionColor, Color searchHighlightTextColor, GARSALIX.Components.PDFView4NET.Text.PDFSearchTextResultCollection searchTextResults, Dictionary<GARSALIX.Components.PDFView4NET.Text.PDFSearchTextResult, Color> selectedSearchTextAreaColors, int selectedPageIndex, int selectedResultIndex, GARSALIX.Components.PDFView4NET.UserInteractiveWorkMode userInteractiveWorkMode)
        {
            // A zero image size, as for a hidden page or before any layout, draws nothing. Layers
            // are drawn back to front: bitmap, annotations, selection, search highlights, then the
            // notice.
            if ((this.imageSize.Width != 0) && (this.imageSize.Height != 0))
            {
                this.PaintPageImage(graphics, size, screenCaptureWidth, screenCaptureHeight, borderColor);
                if (showAnnotations)
                {
                    this.PaintAnnotations(graphics, annotationManager, annotationColor, fieldSettingColors, requiredFieldColor, userInteractiveWorkMode);
                }
                this.PaintTextSelection(graphics, textSelection, textSelectionColor);
                this.PaintSearchResults(graphics, searchHighlightTextColor, searchTextResults, selectedSearchTextAreaColors, selectedPageIndex, selectedResultIndex);
                // When the engine document is not licensed, an evaluation notice is drawn 15 px
                // inside the top-left corner of the page frame.
                if (!this.page.Document.GetEngineDocument().IsLicensed)
                {
                    this.PaintEvaluationNotice(graphics, (this.displayLocation.X + 15), (this.displayLocation.Y + 15));
                }
            }

            return;
        }

        /// <summary>
        /// Lets the render page.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="size">The size.</param>
        /// <param name="screenCaptureWidth">Width of the screen capture.</param>
        /// <param name="screenCaptureHeight">Height of the screen capture.</param>
        /// <param name="color">The color.</param>
        private void PaintPageImage(Graphics graphics, Size size, int screenCaptureWidth, int screenCaptureHeight, Color color)
        {
            // Without a bitmap, the image area is filled white as a placeholder.
            if ((this.pageBitmap != null) && (this.pageBitmap.GetBitmap() != null))
            {
                // int.MinValue marks an axis on which the image does not reach the drawing
                // surface.
                int imageX = int.MinValue;
                int imageY = int.MinValue;
                // A coordinate is accepted when the image starts above or left of the surface but
                // extends into it (start -300 with height 1000), or when it starts inside the
                // surface. A start past the surface size keeps the sentinel, and the area is
                // painted white instead.
                if (((this.displayLocation.Y + this.imageOffset.Y) < 0) && (((this.displayLocation.Y + this.imageOffset.Y) + this.imageSize.Height) > 0))
                {
                    imageY = this.displayLocation.Y + this.imageOffset.Y;
                }
                else if (((this.displayLocation.Y + this.imageOffset.Y) >= 0) && ((this.displayLocation.Y + this.imageOffset.Y) < size.Height))
                {
                    imageY = this.displayLocation.Y + this.imageOffset.Y;
                }
                if (((this.displayLocation.X + this.imageOffset.X) < 0) && (((this.displayLocation.X + this.imageOffset.X) + this.imageSize.Width) > 0))
                {
                    imageX = (this.displayLocation.X + this.imageOffset.X);
                }
                else if (((this.displayLocation.X + this.imageOffset.X) >= 0) && ((this.displayLocation.X + this.imageOffset.X) < size.Width))
                {
                    imageX = this.displayLocation.X + this.imageOffset.X;
                }
                if ((imageX != int.MinValue) && (imageY != int.MinValue))
                {
                    // A partial bitmap may not fill the image area, so white is painted first
                    // wherever the bitmap's own pixel size leaves the area uncovered. A previewed
                    // bitmap covers its area and needs no fill.
                    if (!this.previewed)
                    {
                        if (imageY > 0)
                        {
                            graphics.FillRectangle(System.Drawing.Brushes.White, this.imageLocation.X, this.imageLocation.Y, this.imageSize.Width, (imageY - this.imageLocation.Y));
                        }
                        if (imageX > 0)
                        {
                            graphics.FillRectangle(System.Drawing.Brushes.White, this.imageLocation.X, this.imageLocation.Y, (imageX - this.imageLocation.X), this.imageSize.Height);
                        }
                        if ((imageY + this.pageBitmap.Height) < this.imageSize.Height)
                        {
                            graphics.FillRectangle(System.Drawing.Brushes.White, this.imageLocation.X, (imageY + this.pageBitmap.Height), this.imageSize.Width, (this.imageSize.Height - (imageY + this.pageBitmap.Height)));
                        }
                        if ((imageX + this.pageBitmap.Width) < this.imageSize.Width)
                        {
                            graphics.FillRectangle(System.Drawing.Brushes.White, (imageX + this.pageBitmap.Width), this.imageLocation.Y, (this.imageSize.Width - (imageX + this.pageBitmap.Width)), this.imageSize.Height);
                        }
                    }
                    // Bicubic filtering is used because the bitmap is drawn stretched to the image
                    // size, as when a preview serves a zoom-out.
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(this.GetPageBitmap().GetBitmap(), imageX, imageY, this.imageSize.Width, this.imageSize.Height);
                }
                else
                {
                    graphics.FillRectangle(System.Drawing.Brushes.White, this.imageLocation.X, this.imageLocation.Y, this.imageSize.Width, this.imageSize.Height);
                }
            }
            else
            {
                graphics.FillRectangle(System.Drawing.Brushes.White, this.imageLocation.X, this.imageLocation.Y, this.imageSize.Width, this.imageSize.Height);
            }
            // One-pixel border around the page frame, with its height reduced by one pixel. The
            // pen is disposed right after drawing.
            Pen borderPen = new Pen(color, 1f);
            graphics.DrawRectangle(borderPen, this.displayLocation.X, this.displayLocation.Y, this.displaySize.Width, (this.displaySize.Height - 1));
            borderPen.Dispose();
            // Black bands of screenCaptureWidth and screenCaptureHeight pixels are drawn beside
            // and below the image. A positive width puts the band at the right edge, and a
            // negative one at the left with the width negated; heights work the same for bottom
            // and top. For example, width 5 draws a 5 px band right of the image, shifted down by
            // screenCaptureHeight.
            if (screenCaptureWidth != 0)
            {
                if (screenCaptureWidth > 0)
                {
                    graphics.FillRectangle(System.Drawing.Brushes.Black, (this.imageLocation.X + this.imageSize.Width), (this.imageLocation.Y + screenCaptureHeight), screenCaptureWidth, this.imageSize.Height);
                }
                else
                {
                    graphics.FillRectangle(System.Drawing.Brushes.Black, (this.imageLocation.X + screenCaptureWidth), (this.imageLocation.Y + screenCaptureHeight), -screenCaptureWidth, this.imageSize.Height);
                }
            }
            if (screenCaptureHeight != 0)
            {
                if (screenCaptureHeight > 0)
                {
                    graphics.FillRectangle(System.Drawing.Brushes.Black, (this.imageLocation.X + screenCaptureWidth), (this.imageLocation.Y + this.imageSize.Height), this.imageSize.Width, screenCaptureHeight);
                }
                else
                {
                    graphics.FillRectangle(System.Drawing.Brushes.Black, (this.imageLocation.X + screenCaptureWidth), (this.imageLocation.Y + screenCaptureHeight), this.imageSize.Width, -screenCaptureHeight);
                }
            }
        }

        /// <summary>
        /// Lets the refresh annotation rendering.
        /// </summary>
        private void PaintAnnotations(Graphics graphics, AnnotationRenderer annotationManager, Color annotationColor, Dictionary<string, Color> fieldSettingColors, Color requiredFieldColor, UserInteractiveWorkMode userInteractiveWorkMode)
        {
            // Only annotations whose IsInteractive returns true are drawn, each from its cached
            // image at the page frame's origin.
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            for (int index = 0; index < this.annotationViews.Count; index += 1)
            {
                if (this.annotationViews[index].Annotation.IsInteractive())
                {
                    this.annotationViews[index].DrawCachedImage(graphics, this.displayLocation.X, this.displayLocation.Y);
                    // Widgets get a tint: a color stored for the field's name wins over the
                    // general annotationColor, and a transparent annotationColor means no tint.
                    if (this.annotationViews[index].Annotation.Type == PDFAnnotationType.Widget)
                    {
                        PDFFieldWidget widget = (this.annotationViews[index].Annotation as PDFFieldWidget);
                        if (fieldSettingColors.ContainsKey(widget.Field.Name))
                        {
                            this.annotationViews[index].FillBounds(graphics, this.displayLocation.X, this.displayLocation.Y, fieldSettingColors[widget.Field.Name]);
                        }
                        else if (!annotationColor.Equals(Color.Transparent))
                        {
                            this.annotationViews[index].FillBounds(graphics, this.displayLocation.X, this.displayLocation.Y, annotationColor);
                        }
                        // Required fields are outlined unless requiredFieldColor is Color.Empty.
                        if (widget.Field.Required && !requiredFieldColor.Equals(Color.Empty))
                        {
                            this.annotationViews[index].OutlineBounds(graphics, this.displayLocation.X, this.displayLocation.Y, requiredFieldColor);
                        }
                    }
                    // The selected renderer, matched by reference, gets a dashed border. Handles
                    // are drawn only in annotation edit mode.
                    if (this.annotationViews[index] == annotationManager)
                    {
                        this.annotationViews[index].DrawDashedBorder(graphics, this.displayLocation.X, this.displayLocation.Y);
                        if (userInteractiveWorkMode == UserInteractiveWorkMode.EditAnnotations)
                        {
                            this.annotationViews[index].DrawHandles(graphics, this.displayLocation.X, this.displayLocation.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the refresh text selection rendering.
        /// </summary>
        private void PaintTextSelection(Graphics graphics, GARSALIX.Components.PDFView4NET.Text.PDFTextSelection textSelection, Color color)
        {
            // A null selection draws nothing. Each run's corners are mapped to the screen and
            // normalized with Min and Abs, since rotation or the downward screen y axis can swap
            // them. Lower-left (100, 500) and upper-right (300, 480) give the rectangle (100, 480,
            // 200, 20).
            if (textSelection != null)
            {
                SolidBrush selectionBrush = new SolidBrush(color);

                for (int runIndex = 0; runIndex < textSelection.SelectedTextRuns.Count; ++runIndex)
                {
                    PDFRectangle runBounds = textSelection.SelectedTextRuns[runIndex].Bounds;
                    System.Drawing.Point lowerLeft = this.ToDisplayPoint(new GARSALIX.Components.PDFView4NET.PDFPoint(runBounds.LLX, runBounds.LLY));
                    System.Drawing.Point upperRight = this.ToDisplayPoint(new GARSALIX.Components.PDFView4NET.PDFPoint(runBounds.URX, runBounds.URY));
                    Rectangle runArea = new Rectangle(Math.Min(lowerLeft.X, upperRight.X), Math.Min(lowerLeft.Y, upperRight.Y), Math.Abs((upperRight.X - lowerLeft.X)), Math.Abs((upperRight.Y - lowerLeft.Y)));
                    graphics.FillRectangle(selectionBrush, runArea);
                }
                // One brush serves all runs and is disposed after the loop.
                selectionBrush.Dispose();
            }
        }

        /// <summary>
        /// Lets the refresh search text rendering.
        /// </summary>
        private void PaintSearchResults(Graphics graphics, Color color, PDFSearchTextResultCollection searchTextResults, Dictionary<GARSALIX.Components.PDFView4NET.Text.PDFSearchTextResult, Color> selectedSearchTextAreaColors, int selectedPageIndex, int selectedResultIndex)
        {
            // The page index comes from this page's position in the document's page list and is
            // compared with selectedPageIndex.
            SolidBrush highlightBrush = new SolidBrush(color);
            int pageIndex = this.Page.Document.Pages.IndexOf(this.Page);
            if (searchTextResults != null)
            {
                for (int resultIndex = 0; resultIndex < searchTextResults.Count; resultIndex++)
                {
                    // selectedPageIndex -1 highlights every result. Otherwise only the result at
                    // selectedResultIndex is drawn, and only when this page's index equals
                    // selectedPageIndex: with page 2 and result 0 selected, page 2 shows just its
                    // first result.
                    if (((selectedPageIndex == -1) || ((selectedPageIndex == pageIndex) && (selectedResultIndex == resultIndex))))
                    {
                        PDFTextRunCollection textRuns = searchTextResults[resultIndex].TextRuns;
                        for (int runIndex = 0; runIndex < textRuns.Count; runIndex++)
                        {
                            PDFRectangle runBounds = textRuns[runIndex].Bounds;
                            System.Drawing.Point lowerLeft = this.ToDisplayPoint(new GARSALIX.Components.PDFView4NET.PDFPoint(runBounds.LLX, runBounds.LLY));
                            System.Drawing.Point upperRight = this.ToDisplayPoint(new GARSALIX.Components.PDFView4NET.PDFPoint(runBounds.URX, runBounds.URY));
                            Rectangle runArea = new Rectangle(Math.Min(lowerLeft.X, upperRight.X), Math.Min(lowerLeft.Y, upperRight.Y), Math.Abs((upperRight.X - lowerLeft.X)), Math.Abs((upperRight.Y - lowerLeft.Y)));
                            graphics.FillRectangle(highlightBrush, runArea);
                        }
                        continue;
                    }
                }
            }
            // Results with their own colors are drawn after the general highlight, so their color
            // covers it. Only results whose page is this page, compared by reference, are drawn.
            if (selectedSearchTextAreaColors != null)
            {
                foreach (KeyValuePair<GARSALIX.Components.PDFView4NET.Text.PDFSearchTextResult, Color> selectedResult in selectedSearchTextAreaColors)
                {
                    if (selectedResult.Key.Page == this.page)
                    {
                        PDFTextRunCollection selectedRuns = selectedResult.Key.TextRuns;
                        for (int runIndex = 0; runIndex < selectedRuns.Count; runIndex++)
                        {
                            PDFRectangle runBounds = selectedRuns[runIndex].Bounds;
                            System.Drawing.Point lowerLeft = this.ToDisplayPoint(new GARSALIX.Components.PDFView4NET.PDFPoint(runBounds.LLX, runBounds.LLY));
                            System.Drawing.Point upperRight = this.ToDisplayPoint(new GARSALIX.Components.PDFView4NET.PDFPoint(runBounds.URX, runBounds.URY));
                            Rectangle runArea = new Rectangle(Math.Min(lowerLeft.X, upperRight.X), Math.Min(lowerLeft.Y, upperRight.Y), Math.Abs((upperRight.X - lowerLeft.X)), Math.Abs((upperRight.Y - lowerLeft.Y)));
                            // A new brush is made for each run and disposed by the using block.
                            using (SolidBrush selectedBrush = new SolidBrush(selectedResult.Value))
                            {
                                graphics.FillRectangle(selectedBrush, runArea);
                            }
                        }
                    }
                }
            }
            highlightBrush.Dispose();
        }

        /// <summary>
        /// Draws the evaluation version notice.
        /// </summary>
        private void PaintEvaluationNotice(Graphics graphics, double x, double y)
        {
            // The version text comes from the executing assembly as major.minor.build.revision.
            // The font is disposed after drawing.
            Font noticeFont = new Font("Verdana", 16, FontStyle.Bold, GraphicsUnit.Point);

            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            String versionText = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);

            graphics.DrawString(("PDFView4NET " + versionText + " evaluation version "), noticeFont, System.Drawing.Brushes.Red, (float)x, (float)y);
            noticeFont.Dispose();
        }

        /// <summary>
        /// Lets the get screen point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>Returns the point.</returns>
        internal System.Drawing.Point ToDisplayPoint(PDFPoint point)
        {
            // The bitmap's horizontal resolution serves for both axes, with 96 dpi when no bitmap
            // exists. The mapping uses the page frame, zoom, rotation and crop box. Adding 0.5
            // before truncation rounds non-negative coordinates to the nearest pixel.
            float resolution = ((this.pageBitmap != null) && (this.pageBitmap.GetBitmap() != null)) ? this.pageBitmap.GetBitmap().HorizontalResolution : 96f;
            DisplayRectangle displayArea = new DisplayRectangle(this.displayLocation.X, this.displayLocation.Y, this.displaySize.Width, this.displaySize.Height);
            PDFPoint devicePoint = ViewerRendering.PageGeometry.PagePointToDevice(point, displayArea, resolution, (this.currentZoom / 100d), ((int)this.page.Rotation), this.page.GetCropBoxValues());
            return new System.Drawing.Point((int)(devicePoint.X + 0.5), (int)(devicePoint.Y + 0.5));
        }

        /// <summary>
        /// Lets the get location.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>Returns the point.</returns>
        internal PDFPoint ToPdfPoint(System.Drawing.Point point)
        {
            // Inverse of ToDisplayPoint with the same inputs; the result keeps its fraction.
            float resolution = (this.pageBitmap != null) ? this.pageBitmap.GetBitmap().HorizontalResolution : 96f;
            DisplayRectangle displayArea = new DisplayRectangle(this.displayLocation.X, this.displayLocation.Y, this.displaySize.Width, this.displaySize.Height);
            return ViewerRendering.PageGeometry.DeviceToPagePoint(new PDFPoint(point), displayArea, resolution, (this.currentZoom / 100d), ((int)this.page.Rotation), this.page.GetCropBoxValues());
        }

        /// <summary>
        /// Lets the get length.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <returns>Returns the size.</returns>
        internal PDFSize ToPdfSize(System.Drawing.Size size)
        {
            // Converts a pixel extent by mapping (0, 0) and (width, height) to page space and
            // subtracting. No Abs is applied, so the sign of each component follows the direction
            // of the mapping's axis.
            float resolution = (this.pageBitmap != null) ? this.pageBitmap.GetBitmap().HorizontalResolution : 96f;
            DisplayRectangle displayArea = new DisplayRectangle(this.displayLocation.X, this.displayLocation.Y, this.displaySize.Width, this.displaySize.Height);
            System.Drawing.Point origin = new System.Drawing.Point(0, 0);
            System.Drawing.Point corner = new System.Drawing.Point(size.Width, size.Height);
            PDFPoint pageOrigin = ViewerRendering.PageGeometry.DeviceToPagePoint(new PDFPoint(origin), displayArea, resolution, (this.currentZoom / 100d), ((int)this.page.Rotation), this.page.GetCropBoxValues());
            PDFPoint pageCorner = ViewerRendering.PageGeometry.DeviceToPagePoint(new PDFPoint(corner), displayArea, resolution, (this.currentZoom / 100d), ((int)this.page.Rotation), this.page.GetCropBoxValues());
            return new PDFSize((pageCorner.X - pageOrigin.X), (pageCorner.Y - pageOrigin.Y));
        }

        /// <summary>
        /// Lets the page hided.
        /// </summary>
        internal void Reset()
        {
            // The interpreter and rasterizer are stopped and awaited before the operators they
            // work with are disposed.
            if ((this.contentInterpreter != null) && this.contentInterpreter.isRunning)
            {
                this.contentInterpreter.stopRequested = true;
                do
                {
                    continue;
                }
                while (this.contentInterpreter.isRunning);
            }
            this.contentInterpreter = null;
            if ((this.pageRasterizer != null) && this.pageRasterizer.isRendering)
            {
                this.pageRasterizer.cancelRequested = true;
                do
                {
                    continue;
                }
                while (this.pageRasterizer.isRendering);
            }
            this.pageRasterizer = null;
            for (int index = 0; index < this.operators.Count; index += 1)
            {
                this.operators[index].Dispose();
            }
            this.operators.Clear();
            // needsRedraw false lets the next layout with a bitmap start a fresh render.
            this.needsRedraw = false;
            if (this.pageBitmap != null)
            {
                this.pageBitmap.Dispose();
                this.pageBitmap = null;
            }
            this.previewed = false;
            // Every resource this page decoded is also removed from the document object cache, and
            // then the local cache is emptied.
            foreach (Object key in this.resourceCache.Keys)
            {
                this.page.Document.GetObjectCache().Remove(key);
            }
            this.resourceCache.Clear();
        }
        #region IDisposable Implementation
        // dispose the PDF Page View
        public void Dispose()
        {

            //dispose annotation image pagemanager
            for (int index = 0; index < this.annotationViews.Count; index += 1)
            {
                // Annotation renderers are disposed and dropped first.
                this.annotationViews[index].Dispose();
            }
            this.annotationViews.Clear();

            //raster page exit
            if ((this.contentInterpreter != null) && this.contentInterpreter.isRunning)
            {
                // The interpreter is stopped and awaited before the operators are disposed below.
                this.contentInterpreter.stopRequested = true;
                do
                {
                    continue;
                }
                while (this.contentInterpreter.isRunning);
            }

            //raster page exit
            if (this.pageRasterizer != null)
            {
                // The completion and progress handlers are detached, so later rasterizer events no
                // longer reach this renderer.
                this.pageRasterizer.Completed -= new EventHandler<EventArgs>(this.OnRenderCompleted);
                this.pageRasterizer.Progress -= new EventHandler<EventArgs>(this.OnImageRendered);
                if (this.pageRasterizer.isRendering)
                {
                    this.pageRasterizer.cancelRequested = true;
                    do
                    {
                        continue;
                    }
                    while (this.pageRasterizer.isRendering);
                }
            }

            //dispose display image
            if (this.pageBitmap != null)
                this.pageBitmap.Dispose();

            //dispose rasterize content
            for (int index = 0; index < this.operators.Count; index += 1)
            {
                // Each operator is disposed last, after both workers have stopped.
                this.operators[index].Dispose();
            }

        }
        #endregion IDisposable Implementation
    }
}
