/*
 * Draws one page's content, annotations and form-field appearances onto a GDI+ Graphics, and can
 * pre-render annotation appearances into metafiles. Each page entry point first applies the page's
 * crop box and rotation through PageGeometry, then interprets the decoded content stream with the
 * page's inherited resources. Annotation passes pick, resolve or build an appearance stream and
 * draw it through DrawAppearance, clipped to the annotation's /Rect. The resourceCache Hashtable
 * is shared with every interpreter and with AppearanceBuilder, and is emptied only at the end of
 * the downscaled print path. Interpreter notifications are forwarded to PageRenderingError
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFEngine;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Printing;
using System.Drawing;
using System.Drawing.Imaging;
using PdfCore;
using PdfRendering;
using PdfDictionary = GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;

namespace ViewerRendering
{
    class PageRenderer
    {
        PdfPage page;
        PdfCore.PdfDocument document;
        /// <summary>
        /// Supplied by the caller and passed to every interpreter created here, so cached resources
        /// outlive a single render; RenderPrintContentDownscaled clears it.
        /// </summary>
        Hashtable resourceCache;
        /// <summary>
        /// Interactive form dictionary, or null; its /NeedAppearances flag makes ProcessAnnots
        /// rebuild widget appearances.
        /// </summary>
        PdfDictionary acroForm;
        /// <summary>
        /// Backing delegate for PageRenderingError, updated atomically by the accessors.
        /// </summary>
        private System.EventHandler<PageRenderingEventArgs> pageRenderingError;
        private System.Collections.Generic.Dictionary<string, string> substituteFonts;

        internal PageRenderer(PdfPage page, PdfCore.PdfDocument document, PdfDictionary acroForm, Hashtable resourceCache)
        {
            this.page = page;
            this.document = document;
            this.resourceCache = resourceCache;
            this.acroForm = acroForm;
        }

        internal event System.EventHandler<PageRenderingEventArgs> PageRenderingError
        {
            // Lock-free add: combine with the current delegate and publish it with
            // CompareExchange. If another thread changed the field in between, the exchange
            // returns a different value and the loop retries from that value.
            add
            {   
                System.EventHandler<PageRenderingEventArgs> handler = this.pageRenderingError;
                System.EventHandler<PageRenderingEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = handler;
                    System.EventHandler<PageRenderingEventArgs> eventHandler3 = (System.EventHandler<PageRenderingEventArgs>) Delegate.Combine(eventHandler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler<PageRenderingEventArgs>>(ref this.pageRenderingError, eventHandler3, eventHandler2);
                }
                while (handler != eventHandler2);
            }
            // Same retry loop as add, using Delegate.Remove.
            remove
            {
                System.EventHandler<PageRenderingEventArgs> handler = this.pageRenderingError;
                System.EventHandler<PageRenderingEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = handler;
                    System.EventHandler<PageRenderingEventArgs> eventHandler3 = (System.EventHandler<PageRenderingEventArgs>) Delegate.Remove(eventHandler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler<PageRenderingEventArgs>>(ref this.pageRenderingError, eventHandler3, eventHandler2);
                }
                while (handler != eventHandler2);
            }
        }

        /// <summary>
        /// Set-only. The map is handed to the ContentStreamRenderer and ContentInterpreter used for
        /// page content, but not to the downscaled path or to annotation drawing.
        /// </summary>
        internal Dictionary<string, string> SubstituteFonts
        {
            set
            {
                this.substituteFonts = value;
            }
        }

        /// <summary>
        /// Relays notifications from the interpreters to PageRenderingError subscribers, with this
        /// renderer as sender.
        /// </summary>
        void OnFDFAnnotationError(object Obj, PageRenderingEventArgs e)
        {
            if (pageRenderingError != null)
                this.pageRenderingError(this, e);
        }

        /// <summary>
        /// The rotation is applied before G.Save, so it stays on G after the call; Restore rolls
        /// back only what changed while the content was interpreted.
        /// </summary>
        internal void RenderPage(System.Drawing.Graphics G)
        {
            double[] cropBox = this.page.CropBox;
            PageGeometry.ApplyPageRotation(this.page.GetPageObject(), G);
            System.Drawing.Drawing2D.GraphicsState gstate = G.Save();
            ContentStreamRenderer handler5 = new ContentStreamRenderer(PageGeometry.GetPageContentBytes(this.page.GetPageObject()), PageGeometry.GetMergedResources(this.page.GetPageObject()), this.resourceCache, G, 1.0, 0.0, false, true);
            handler5.SubstituteFonts = this.substituteFonts;
            handler5.Execute();
            handler5.Dispose();
            G.Restore(gstate);
        }

        /// <summary>
        /// Drawing follows the PDFPrintContent flags. Page content is drawn first, then
        /// annotations, then form fields in a separate pass, so widgets paint over other
        /// annotations.
        /// </summary>
        internal void RenderPrintContent(System.Drawing.Graphics G, PDFPrintContent content, bool IgnoreFormFieldVisibility, double ImageInterpolation)
        {
            double[] cropBox = this.page.CropBox;
            PageGeometry.ApplyPageRotation(this.page.GetPageObject(), G);
            if ((content & PDFPrintContent.Page) == PDFPrintContent.Page)
            {
                System.Drawing.Drawing2D.GraphicsState gstate = G.Save();
                ContentInterpreter handler5 = new ContentInterpreter(PageGeometry.GetPageContentBytes(this.page.GetPageObject()), PageGeometry.GetMergedResources(this.page.GetPageObject()), resourceCache, G, 1.0, ImageInterpolation, true, IgnoreFormFieldVisibility);
                // Subscribed only for this Execute; removing a new delegate works because
                // delegates compare equal by target and method.
                handler5.Notified += new System.EventHandler<PageRenderingEventArgs>(OnFDFAnnotationError);
                handler5.SubstituteFonts = this.substituteFonts;
                handler5.Execute();
                handler5.Dispose();
                handler5.Notified -= new System.EventHandler<PageRenderingEventArgs>(OnFDFAnnotationError);
                G.Restore(gstate);
            }

            bool flag = (content & PDFPrintContent.Annotations) == PDFPrintContent.Annotations;
            bool flag2 = (content & PDFPrintContent.FormFields) == PDFPrintContent.FormFields;
            if (flag || flag2)
            {
                // ProcessAnnots is called once per kind, so its ann and fields arguments are never
                // both true in one call.
                if (flag)
                    this.ProcessAnnots(G, flag, false, IgnoreFormFieldVisibility);
                if (flag2)
                    this.ProcessAnnots(G, false, flag2, IgnoreFormFieldVisibility);
            }
        }

        /// <summary>
        /// Draws the page in two stages. A ContentStreamInterpreter first runs the content stream
        /// into a list of OperatorContext objects, then PdfRendering.PageRenderer draws that list
        /// within the crop box, with DownscaleLargeImages passed through. Annotations and form
        /// fields follow as in RenderPrintContent. The shared resource cache is cleared at the end,
        /// so later renders load resources again.
        /// </summary>
        internal void RenderPrintContentDownscaled(System.Drawing.Graphics G, PDFPrintContent content, bool IgnoreFormFieldVisibility, bool DownscaleLargeImages, double ImageInterpolation)
        {
            double[] cropBox = this.page.CropBox;
            PageGeometry.ApplyPageRotation(this.page.GetPageObject(), G);
            if ((content & PDFPrintContent.Page) == PDFPrintContent.Page)
            {
                System.Drawing.Drawing2D.GraphicsState gstate = G.Save();
                byte[] pageContentStreamData = PageGeometry.GetPageContentBytes(this.page.GetPageObject());
                PdfDictionary xObjectResources = PageGeometry.GetMergedResources(this.page.GetPageObject());
                
                // This method owns the collected contexts: they are disposed after the render and
                // G.Restore, and the list is then cleared.
                List<OperatorContext> foundUnsupportedContents = new List<OperatorContext>();
                ContentStreamInterpreter preprocessor = new ContentStreamInterpreter(pageContentStreamData, true, xObjectResources, resourceCache, null, new PdfRendering.PdfGraphicsState(), foundUnsupportedContents, true);  
                preprocessor.AddMessageHandler(new System.EventHandler<PageRenderingEventArgs>(this.OnFDFAnnotationError));
                
                preprocessor.RunContentStream();
                preprocessor.Dispose();
                preprocessor.RemoveMessageHandler(new System.EventHandler<PageRenderingEventArgs>(this.OnFDFAnnotationError));

                PdfRendering.PageRenderer ucpushandler = new PdfRendering.PageRenderer(foundUnsupportedContents, 1.0, 0.0, false, false);
                ucpushandler.DownscaleLargeImages = DownscaleLargeImages;  
                // Crop box values are passed as left, bottom, right, top.
                ucpushandler.Render(G, cropBox[0], cropBox[1], cropBox[2], cropBox[3]);
                ucpushandler.Dispose();

                G.Restore(gstate);
                for (int i = 0; i < foundUnsupportedContents.Count; i++)
                    foundUnsupportedContents[i].Dispose();

                foundUnsupportedContents.Clear();
            }
            bool ann = (content & PDFPrintContent.Annotations) == PDFPrintContent.Annotations;
            bool fields = (content & PDFPrintContent.FormFields) == PDFPrintContent.FormFields;
            if (ann || fields)
            {
                if (ann)
                    this.ProcessAnnots(G, ann, false, IgnoreFormFieldVisibility);
                if (fields)
                    this.ProcessAnnots(G, false, fields, IgnoreFormFieldVisibility);
            }
            this.resourceCache.Clear();
        }

        /// <summary>
        /// Walks /Annots and draws each selected, printable annotation's normal appearance: widgets
        /// only when fields is true, other subtypes only when ann is true. Missing or discarded
        /// appearances are built with AppearanceBuilder and stored in the annotation's /AP.
        /// Resolved indirect /N and /Rect objects are written back, so this call changes the page's
        /// annotation dictionaries.
        /// </summary>
        private void ProcessAnnots(System.Drawing.Graphics G, bool ann, bool fields, bool CheckAnnotFlags)
        {
            bool fNeedAppearances = false;
            if (acroForm != null)
                fNeedAppearances = acroForm.GetBool( "/NeedAppearances", false);

            PdfDictionary pageDictionary = this.page.GetPageObject();
            PdfArray annotations = pageDictionary["/Annots"] as PdfArray;
            if (annotations != null)
            {
                for (int i = 0; i < annotations.Length; i++)
                {
                    PdfDictionary annotation = annotations[i] as PdfDictionary;
                    if (annotation == null)
                    {
                        PdfStreamObject indirectObject = annotations[i] as PdfStreamObject;
                        if (indirectObject != null)
                            annotation = indirectObject.GetDictionary();
                    }
                    
                    if (annotation != null)
                    {
                        string subtype = annotation.GetObjectText( "/Subtype", "");
                        int annotFlags = annotation.GetInt( "/F", 0);
                        // Flag bits are the PDF annotation flags: 2 Hidden, 4 Print, 32 NoView. By
                        // default an annotation prints unless it is Hidden or NoView. With
                        // CheckAnnotFlags the Print bit decides: flags 36 and 4 print, while flags
                        // 0 and 6 do not.
                        bool printable = ((annotFlags & 2) != 2 && (annotFlags & 32) != 32);
                        if (CheckAnnotFlags == true)
                        {
                            if ((annotFlags & 32) == 32 && (annotFlags & 4) == 4)
                                printable = true;

                            if ( (annotFlags & 4) != 4 )
                                printable = false;
                        }
                        // Trace: a /Widget with fields false fails the first test, and a /Text
                        // with ann false fails the second.
                        if ( (subtype != "/Widget" || fields) )
                            if (subtype == "/Widget" || ann)
                                if (printable)
                                {
                                    PdfDictionary normalApppearance = annotation.GetSubDictionary("/AP", null);
                                    if (normalApppearance != null)
                                    {
                                        // /N may be a direct stream or an indirect reference; the
                                        // resolved stream is stored back into /AP so later calls
                                        // skip ReadObject.
                                        PdfStreamObject indirect = normalApppearance["/N"] as PdfStreamObject;
                                        if (indirect == null)
                                        {
                                            PdfIndirectReference reference = normalApppearance["/N"] as PdfIndirectReference;
                                            if (reference != null)
                                                indirect = this.document.ReadObject(reference, true) as PdfStreamObject;
                                        }
                                        if (indirect != null)
                                        {
                                            normalApppearance["/N"] = indirect;
                                            // When /NeedAppearances is set, a widget's existing
                                            // appearance that has a /BBox is dropped, so
                                            // AppearanceBuilder rebuilds it below.
                                            if (indirect.GetDictionary()["/BBox"] != null && subtype == "/Widget")
                                                if (fNeedAppearances) 
                                                    normalApppearance = null;
                                        }
                                    }
                                    if (normalApppearance == null)
                                    {
                                        // A built appearance is attached as a new /AP, replacing
                                        // any previous /AP on the annotation.
                                        PdfStreamObject stream3 = AppearanceBuilder.BuildAppearance( annotation, acroForm, resourceCache);
                                        if (stream3 != null)
                                        {
                                            normalApppearance = new PdfDictionary();
                                            normalApppearance["/N"] = stream3;
                                            annotation["/AP"] = normalApppearance;
                                        }
                                    }
                                    if (normalApppearance != null)
                                    {
                                        PdfDictionary nDict = null;
                                        // /N is either a single appearance stream or a dictionary
                                        // of appearance states.
                                        PdfStreamObject normalStream = normalApppearance["/N"] as PdfStreamObject;
                                        if (normalStream == null)
                                            nDict = normalApppearance["/N"] as PdfDictionary;
                                        else
                                            nDict = normalStream.GetDictionary();
                                        if (nDict != null)
                                        {
                                            // Without a /BBox, /N is treated as a state
                                            // dictionary. The state named by /AS (default /Off) is
                                            // looked up after DecodeName, and an indirect entry is
                                            // resolved if needed.
                                            if (nDict["/BBox"] == null)
                                            {
                                                string name = annotation.GetObjectText("/AS", "/Off");
                                                name = StreamFilters.StreamDecoder.DecodeName(name);
                                                normalStream = nDict[name] as PdfStreamObject;
                                                if (normalStream == null)
                                                {
                                                    PdfIndirectReference reference2 = nDict[name] as PdfIndirectReference;
                                                    if (reference2 != null)
                                                        normalStream = this.document.ReadObject(reference2, true) as PdfStreamObject;
                                                }
                                            }

                                            if (normalStream != null)
                                            {
                                                System.Drawing.Drawing2D.GraphicsState state2 = G.Save();
                                                // /Rect may be indirect; a resolved array is cached
                                                // back into the annotation.
                                                PdfArray array3 = annotation["/Rect"] as PdfArray;
                                                if (array3 == null)
                                                {
                                                    PdfIndirectReference obj5 = annotation["/Rect"] as PdfIndirectReference;
                                                    if (obj5 != null)
                                                    {
                                                        array3 = this.document.ReadObject(obj5, true) as PdfArray;
                                                        if (array3 != null)
                                                            annotation["/Rect"] = array3;
                                                    }
                                                }
                                                if (array3 != null)
                                                {
                                                    PdfRectangle rectangle = array3.ToRectangle();
                                                    PDFPoint location = AppearanceBuilder.GetAnnotationLocation(annotation);
                                                    // The origin moves to the annotation's location, and
                                                    // the clip spans the /Rect size from there;
                                                    // DrawAppearance scales the appearance to that size.
                                                    G.TranslateTransform((float)location.X, (float)location.Y, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                                                    // A path, not a RectangleF: under Mono's libgdiplus a rectangle
                                                    // clip under the flipped page comes out empty once intersected.
                                                    System.Drawing.Drawing2D.GraphicsPath clip = new System.Drawing.Drawing2D.GraphicsPath();
                                                    clip.AddRectangle(new RectangleF(0f, 0f, (float)rectangle.Width, (float)rectangle.Height));
                                                    G.SetClip(clip);
                                                    this.DrawAppearance(annotation, normalStream, G, false);
                                                    G.Restore(state2);
                                                }
                                            }
                                        }
                                    }
                                }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a metafile for every /Annots entry, whether it is stored as a stream's dictionary
        /// or as a plain dictionary, with dc as the reference device. Entries are not filtered by
        /// flags or subtype here.
        /// </summary>
        internal void RenderAnnotationMetafiles(IntPtr dc, double DpiX)
        {
            PdfArray array = this.page.GetPageObject()["/Annots"] as PdfArray;
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    PdfDictionary pDFDictionaryOfPDFObject = null;
                    PdfStreamObject obj2 = array[i] as PdfStreamObject;
                    if (obj2 != null)
                        pDFDictionaryOfPDFObject = obj2.GetDictionary();
                    else
                        pDFDictionaryOfPDFObject = array[i] as PdfDictionary;
                    this.CreateAnnotationMetafile(dc, DpiX, pDFDictionaryOfPDFObject);
                }
            }
        }

        /// <summary>
        /// Records the annotation's normal appearance into an EMF+ dual metafile and stores it on
        /// the appearance stream, so it is built at most once per stream; later calls find
        /// GetMetafile non-null and do nothing. Here the /AS name is used as stored, and an
        /// indirect state entry is not resolved.
        /// </summary>
        internal void CreateAnnotationMetafile(IntPtr hdc, double DpiX, PdfDictionary pAnnot)
        {
            PdfDictionary AP = pAnnot.GetSubDictionary("/AP", null);
            if (AP != null) {
                PdfDictionary normalAppearanceDict;

                PdfStreamObject normalAppearance = AP["/N"] as PdfStreamObject;
                if (normalAppearance == null)
                    normalAppearanceDict = AP["/N"] as PdfDictionary;
                else
                    normalAppearanceDict = normalAppearance.GetDictionary();

                if (normalAppearanceDict != null)
                {
                    if (normalAppearanceDict["/BBox"] == null)
                    {
                        string str = pAnnot.GetObjectText("/AS", "/Off");
                        normalAppearance = normalAppearanceDict[str] as PdfStreamObject;
                    }
                    if (normalAppearance != null && normalAppearance.GetMetafile() == null)
                    {
                        int rotateValue = 0;
                        PdfDictionary mKDictionary = pAnnot.GetSubDictionary("/MK", null);
                        if (mKDictionary != null)
                        {
                            rotateValue = mKDictionary.GetInt("/R", 0);
                            // Example: /R 90 becomes 270, /R 270 becomes 90, and /R -90 becomes
                            // 270 and then 90.
                            if (rotateValue == -90)
                                rotateValue = 270;
                            if (rotateValue > 0) 
                                rotateValue = 360 - rotateValue;    //Adobe reader rotates clockwise whereas G.RotateTransform goes counter clockwise
                        }
                        PdfRectangle annotRectangle = (pAnnot["/Rect"] as PdfArray).ToRectangle();
                        // An annotation under one point wide or high gets no metafile.
                        if (annotRectangle.Width >= 1.0 && annotRectangle.Height >= 1.0)
                        {
                            // Both frame sides are converted from points to pixels with DpiX; a
                            // 144 × 72 point rectangle at DpiX 96 gives 192 × 96 pixels.
                            RectangleF clipRectangle = new RectangleF(0, 0,
                                (float)(annotRectangle.Width * DpiX / 72),
                                (float)(annotRectangle.Height * DpiX / 72));

                            Metafile metaFile = new Metafile(hdc, clipRectangle, MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
                            Graphics g = Graphics.FromImage(metaFile);
                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            g.PageUnit = GraphicsUnit.Point;
                            this.DrawAppearance(pAnnot, normalAppearance, g, true);

                            // The stream keeps the metafile; only the drawing Graphics is disposed
                            // here.
                            normalAppearance.SetMetafile(metaFile);

                            g.Dispose(); g = null;
                        }
                    }
                }
            }
        }

	/// <summary>
	/// Fits an appearance stream into the annotation's /Rect on G and interprets it. First comes an
	/// optional y flip for metafile drawing, then a scale from the transformed /BBox to the /Rect
	/// size, then the appearance /Matrix, each prepended. Finally the decoded stream runs with its
	/// resources merged over the page's own /Resources. /Highlight annotations are drawn with alpha
	/// 0.5, and all others with 1.
	/// </summary>
	private void DrawAppearance(PdfDictionary pAnnot, PdfStreamObject normalAppearance, System.Drawing.Graphics G, bool fBounding)
	{
	    string text1 = pAnnot.GetObjectText("/Subtype", "");
		bool flag = text1 == "/Highlight";
		PdfRectangle rectangle = (pAnnot["/Rect"] as PdfArray).ToRectangle();
		int num = 0;
		PdfDictionary dictionary = pAnnot.GetSubDictionary( "/MK", null);
		if (dictionary != null)
		{
			num = dictionary.GetInt( "/R", 0);
		}
		if (fBounding)
		{
            // A metafile frame is top-down with no page transform yet, so rotation 0 on a
            // (0,0,width,height) box flips y: (px,py) goes to (px, height-py).
            PageGeometry.ApplyPageRotation(0.0, 0.0, rectangle.Width, rectangle.Height, 0, G);
		}
		PDFMatrix matrix = new PDFMatrix();
		PdfArray array = normalAppearance.GetDictionary()["/Matrix"] as PdfArray;
		if (array != null)
		{
			double[] numArray = array.ToDoubleArray();
			// With no /MK rotation, a /Matrix translation equal to the /Rect lower-left corner is
			// zeroed, so that offset is not added to the placement the callers already set.
			if ((num == 0) && (numArray[4] == rectangle.LLX))
			{
				numArray[4] = 0.0;
			}
			if ((num == 0) && (numArray[5] == rectangle.LLY))
			{
				numArray[5] = 0.0;
			}
			matrix = new PDFMatrix(numArray);
		}
		double num2 = matrix.GetRotationAngle();
		PdfRectangle r = (normalAppearance.GetDictionary()["/BBox"] as PdfArray).ToRectangle();
		// A /BBox with zero width or height draws nothing.
		if ((r.Width == 0) || (r.Height == 0))
		{
			return;
		}
		PDFPoint[] argv = r.CornerPoints();
		matrix.TransformPoints(argv);
		// Each scale factor is the /Rect size divided by the extent between the first two
		// transformed corners; a /Rect 200 wide over an extent of 100 gives 2. A zero factor, from
		// a zero-size /Rect, skips the scaling.
		double num3 = rectangle.Width / Math.Abs((double) (argv[1].X - argv[0].X));
		double num4 = rectangle.Height / Math.Abs((double) (argv[1].Y - argv[0].Y));
        if (num3 > 0.0 && num4 > 0.0)
            G.ScaleTransform((float)num3, (float)num4, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        System.Drawing.Drawing2D.Matrix matrix2 = matrix.ToGdiMatrix();
		PdfRendering.PageRenderer.PrependTransform(G, matrix2);
		matrix2.Dispose();
		// For an unrotated identity matrix, the first transformed corner is moved to the origin,
		// so a /BBox that does not start at (0,0) still lines up with the clip.
		if ((num2 == 0) && matrix.IsIdentity())
		{
			G.TranslateTransform((float) -argv[0].X, (float) -argv[0].Y);
		}

        // Workaround: draw highlight annotations with a 50% transparency
        double alpha = flag ? 0.5f : 1.0f;

		string text2 = normalAppearance.GetDictionary().GetObjectText("/Filter", "");
		
		byte[] buffer = StreamFilters.StreamDecoder.Decode(normalAppearance.GetRawStream(), text2);
		// The appearance's own resources win over the page's. Only the page's direct /Resources
		// are merged here, not inherited ones; when the page has none, the appearance's resources
		// are used as they are.
		PdfDictionary dictionary2 = normalAppearance.GetDictionary().GetSubDictionary("/Resources", null);
		PdfDictionary dictionary3 = this.page.GetPageObject().GetSubDictionary("/Resources", null);
		if (dictionary3 != null)
		{
			dictionary2 = ResourceMerger.MergeResources(dictionary2, dictionary3);
		}

        ContentInterpreter handler11 = new ContentInterpreter(buffer, dictionary2, this.resourceCache, G, alpha, 0.0, true, false);
        handler11.Execute();
        handler11.Dispose();
	}
    }
}
