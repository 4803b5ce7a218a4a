/*
 * Wraps a PDF dictionary together with an optional GDI+ Metafile. Clone returns a new wrapper over
 * the same dictionary, without the metafile. Dispose acts only once per instance: it calls Release
 * on the dictionary, then disposes and clears the metafile if there is one. Because clones share
 * the dictionary, disposing each clone calls Release on it again.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using System;
using System.Text;
using System.Drawing.Imaging;

namespace Encoding.Tables
{
    partial class MetafileResource : ICloneable, IDisposable
    {
        private bool disposed;
        private PDFDictionary dictionary;
        private System.Drawing.Imaging.Metafile metafile;

        internal MetafileResource(PDFDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        /// <summary>
        /// A new resource over the same page dictionary; its metafile is drawn again when needed.
        /// </summary>
        public object Clone()
        {
            return new MetafileResource(this.dictionary);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.dictionary.Release();
                if (this.metafile != null)
                {
                    this.metafile.Dispose();
                    this.metafile = null;
                }
                this.disposed = true;
            }
        }
    }
}
