using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET;
using System.Drawing;
using Cloning;

namespace Content
{
    /// <summary>
    /// This is the main PDF content stream parser.
    /// </summary>
    internal partial class ContentParserBase : IDisposable
    {
        /// <summary>
        /// Graphics states stack.
        /// </summary>
        protected Stack<App.Buffering.GraphicState> GraphicsStates;

        private bool disposed = false;
        private byte[] contentStream;


        /// <summary>
        /// Resource collection.
        /// </summary>
        protected PDFDictionary Resources;

        /// <summary>
        /// Local objects cache.
        /// </summary>
        protected ObjectDictionary LocalCache;

        /// <summary>
        /// Global resources cache.
        /// </summary>
        protected ObjectDictionary GlobalCache;

        /// <summary>
        /// Operands stack.
        /// </summary>
        protected Stack<object> Operands;

        /// <summary>
        /// The current graphics state: the top of the states stack.
        /// </summary>
        protected App.Buffering.GraphicState ActiveGraphicState
        {
            get { return this.GraphicsStates.Peek(); }
        }

        /// <summary>
        /// Creates a new content stream processor.
        /// </summary>
        /// <param name="contentStream">The stream that contains the content to be parsed.</param>
        /// <param name="resources">Resources dictionary that keeps information about the content. 
        /// Some objects can have a child object without a resource dictionary. In that case the child object uses the
        /// resources dictionary of the parent object. That is why the resources dictionary is sent as 
        /// constructor parameter and not as a page attribute.
        /// </param>
        /// <param name="globalCache">The page content global cache used to cache PDF objects.</param>
        public ContentParserBase(byte[] contentStream, PDFDictionary resources, ObjectDictionary globalCache)
        {
            this.Resources = resources;
            this.contentStream = contentStream;
            this.GlobalCache = globalCache;

            // The initial capacity of 8 is only a starting size. The stack grows as operands are
            // pushed.
            this.Operands = new Stack<object>(8);
            this.LocalCache = new ObjectDictionary();

            // The stack starts with one default state, so there is always a current state even
            // before the content saves any state.
            this.GraphicsStates = new Stack<App.Buffering.GraphicState>();
            App.Buffering.GraphicState state = new App.Buffering.GraphicState();
            this.GraphicsStates.Push(state);

        }

        #region IDisposable Members

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. GlobalCache is supplied by the caller
        /// as the page content cache, so it is left untouched and only the locally owned cache is
        /// cleared.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                this.LocalCache.Clear();
                this.LocalCache = null;
                this.contentStream = null;
                this.Resources = null;
                this.Operands.Clear();
                this.Operands = null;
                this.disposed = true;
            }
        }

        #endregion
    }
}
