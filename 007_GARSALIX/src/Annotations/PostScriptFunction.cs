/*
 * Declares a function type that keeps a raw byte stream, and the shared ColorSpace base part that
 * every colour space uses to store its name and source definition object.
 */
namespace Annotations
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class PostScriptFunction : FunctionBase
    {
        #region Object Fields
        private byte[] streamBytes;
        #endregion

        #region Object Constructors
        public PostScriptFunction(byte[] streamBytes)
        {
            // Stores the caller's array reference without copying it, so later changes to that
            // array also show here.
            this.streamBytes = streamBytes;
        }
        #endregion
    }

    internal abstract partial class ColorSpace
    {
        #region Object Fields
        protected GARSALIX.Components.PDFEngine.PDFObjects.PDFObject sourceObject;
        protected string name;
        #endregion

        #region Object Constructors
        /// <summary>
        /// Subclasses pass their name and definition here; DeviceGrayColorSpace rewrites name
        /// afterwards.
        /// </summary>
        public ColorSpace(string name, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject def)
        {
            this.name = name;
            this.sourceObject = def;
        }
        #endregion
    }
    #endregion
}
