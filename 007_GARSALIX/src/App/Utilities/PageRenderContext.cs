/*
 * Holds what a rendering pass works with: a MetafileResource, a PdfDocument, a resources
 * dictionary and a Hashtable cache. The constructor stores all four by reference as given. The
 * rendering-error handler and the font substitution map are not set by the constructor, so they
 * start as null.
 */
using GARSALIX.Components.PDFRender4NET;
using System;
using System.Collections;
using System.Collections.Generic;
using PageRenderingErrorEventArgs = GARSALIX.Components.PDFView4NET.PageRenderingErrorEventArgs;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.Text;

namespace App.Utilities
{
    class PageRenderContext
    {
        Encoding.Tables.MetafileResource metafile;
        ErrorCorrection.PdfDocument document;
        System.Collections.Hashtable resourceCache;
        private PDFDictionary resources;
        private EventHandler<PageRenderingErrorEventArgs> renderingError;
        private Dictionary<string, string> fontSubstitutions;

        internal PageRenderContext(Encoding.Tables.MetafileResource metafile, ErrorCorrection.PdfDocument document, PDFDictionary resources, System.Collections.Hashtable resourceCache)
        {
            this.metafile = metafile;
            this.document = document;
            this.resourceCache = resourceCache;
            this.resources = resources;
        }
    }
}
