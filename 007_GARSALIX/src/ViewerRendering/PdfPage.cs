/*
 * Wraps one PDF page dictionary and answers questions about it through PageGeometry: the crop box,
 * the rotation, and the content bytes and merged resources used for text-run extraction.
 * Annotations with no /AP entry can be given a built normal appearance, which is written into the
 * page's own dictionaries. A rendered Metafile can be cached on the page, and Dispose clears the
 * dictionary and disposes that metafile, only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using TextLayout;

namespace ViewerRendering
{
    internal class PdfPage : IDisposable
    {
        internal PdfPage(PdfDictionary pageDictionary)
        {
            this.pageDictionary = pageDictionary;
        }

        [SpecialName]
        internal PdfDictionary GetPageObject()
        {
            return this.pageDictionary;
        }

        public double[] CropBox
        {
        	get
        	{
	            double[] result;
	            // A page with no crop box gets 0 0 612 792, which at 72 units per inch is an 8.5
	            // by 11 inch box; a new array is made on each call.
	            if ((result = PageGeometry.GetCropBox(this.pageDictionary)) == null)
	            {
	                result = new double[]
	                {
	                    0.0,
	                    0.0,
	                    612.0,
	                    792.0
	                };
	            }
	
	            return result;
	        }
        }

        [SpecialName]
        public int GetRotation()
        {
            int rotation = PageGeometry.GetRotation(this.pageDictionary);
            // Only negative angles are raised, in steps of 360: -90 gives 270, while 450 comes
            // back unchanged.
            while (rotation < 0)
            {
                rotation += 360;
            }

            return rotation;
        }

        [SpecialName]
        public Metafile GetMetafile()
        {
            return this.metafile;
        }

        [SpecialName]
        public void SetMetafile(Metafile metafile)
        {
            this.metafile = metafile;
        }

        internal List<TextRun> ExtractTextRuns(Hashtable resources)
        {
            byte[] content = PageGeometry.GetPageContentBytes(this.GetPageObject());
            // The extractor reads the page's content bytes against the resources PageGeometry
            // merges for this page, and it is disposed once the runs are collected.
            TextRunExtractor extractor = new TextRunExtractor(content, PageGeometry.GetMergedResources(this.pageDictionary), new Hashtable());
            List<TextRun> result = extractor.ExtractTextRuns();
            extractor.Dispose();
            return result;
        }

        internal void EnsureAnnotationAppearances(Hashtable resources)
        {
            PdfArray annotations = this.pageDictionary["/Annots"] as PdfArray;
            if (annotations != null)
            {
                for (int i = 0; i < annotations.Length; i++)
                {
                    PdfDictionary annotation = null;
                    // An /Annots entry may be a stream object, whose dictionary is used, or a
                    // plain dictionary.
                    PdfStreamObject stream = annotations[i] as PdfStreamObject;
                    if (stream != null)
                    {
                        annotation = stream.GetDictionary();
                    }
                    else
                    {
                        annotation = (annotations[i] as PdfDictionary);
                    }

                    this.EnsureAnnotationAppearance(annotation, resources);
                }
            }
        }

        internal void EnsureAnnotationAppearance(PdfDictionary annotation, Hashtable resources)
        {
            PdfDictionary appearance = annotation.GetSubDictionary("/AP", null);
            // Only an annotation with no /AP at all gets one; an existing /AP is kept as it is,
            // and when the builder returns null the annotation is left unchanged.
            if (appearance == null)
            {
                PdfStreamObject normalAppearance = AppearanceBuilder.BuildAppearance(annotation, null, resources);
                if (normalAppearance != null)
                {
                    appearance = new PdfDictionary(new Hashtable
                    {
                        {
                            "/N",
                            normalAppearance
                        }
                    });
                    // Stored in the annotation dictionary itself, so a later call finds /AP and
                    // does not build it again.
                    annotation["/AP"] = appearance;
                }
            }
        }

        public void Dispose()
        {
            if (!disposed)
            {
                // The flag makes repeat calls do nothing; the dictionary is emptied in place, so
                // one obtained earlier through GetPageObject is empty afterwards too.
                this.pageDictionary.Clear();
                if (this.metafile != null)
                {
                    this.metafile.Dispose();
                    this.metafile = null;
                }
                disposed = true;
            }
        }

        private bool disposed;

        private PdfDictionary pageDictionary;

        private Metafile metafile;
    }
}
