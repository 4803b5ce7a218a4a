using System;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
    /// <summary>
    /// Represents an external object entry referencing a graphics object 
    /// defined by the paths, images, text, sub-forms.
    /// </summary>
    public class PDFFormXObject : PDFGraphicsContainer
    {
        /// <summary>
        /// Canvas that writes into this form's own stream.
        /// </summary>
        PDFBasicCanvas pdfCanvas;

        /// <summary>
        /// Initializes a new instance of the PDFFormXObject class.
        /// </summary>
        public PDFFormXObject()
            : base(new PDFCosObject())
        {
            // A fresh GUID in hex gives each form a unique /Name, and the cache key derives from
            // it.
            Guid xobjectGuid = Guid.NewGuid();
            string formXObjectGuid = xobjectGuid.ToString("N").ToUpper();
            this.GraphicsContainerObject.Dictionary.SetName("/Type", "/XObject");
            this.GraphicsContainerObject.Dictionary.SetName("/Subtype", "/Form");
            this.GraphicsContainerObject.Dictionary.SetName("/Name", "/Form_" + formXObjectGuid);

            // Starts with a 1x1 box at the origin, [0 0 1 1]; Width and Height move only its right
            // and top edges.
            double[] bbox = new double[4];
            bbox[2] = 1;
            bbox[3] = 1;
            PDFArray bBox = new PDFArray(bbox);
            this.GraphicsContainerObject.Dictionary.SetArray("/BBox", bBox);

            // A default resource set is given only to new forms; imported or wrapped forms keep
            // their own /Resources.
            PDFArray procSets = new PDFArray();
            procSets.Add(new PDFName("/PDF"));
            procSets.Add(new PDFName("/Text"));
            procSets.Add(new PDFName("/ImageB"));
            procSets.Add(new PDFName("/ImageC"));

            PDFDictionary resourceDictionary = new PDFDictionary();
            resourceDictionary["/ProcSet"] = procSets;

            this.GraphicsContainerObject.Dictionary["/Resources"] = resourceDictionary;

            // Must follow setting /Name, since the key is built from it, for example "XO:/Form_…".
            CacheKey = "XO:" + Name;
            pdfCanvas = new PDFBasicCanvas(this);
            pdfCanvas.RawStream = this.GraphicsContainerObject;
            // An empty memory stream becomes the content of the new form.
            pdfCanvas.RawStream.InternalStream = new System.IO.MemoryStream();
        }

        /// <summary>
        /// Initializes a new instance of the PDFFormXObject class.
        /// </summary>
        public PDFFormXObject(PDFImportedContent importedContent)
            : base(importedContent.GraphicsContainerObject)
        {
            Guid xobjectGuid = Guid.NewGuid();
            string formXObjectGuid = xobjectGuid.ToString("N").ToUpper();
            this.GraphicsContainerObject.Dictionary.SetName("/Subtype", "/Form");
            // Existing forms are renamed too, so every wrapper gets a new name and cache key.
            this.GraphicsContainerObject.Dictionary.SetName("/Name", "/Form_" + formXObjectGuid);
            CacheKey = "XO:" + Name;
            pdfCanvas = new PDFBasicCanvas(this);
            pdfCanvas.RawStream = this.GraphicsContainerObject;
        }

        /// <summary>
        /// Initializes a new instance of the PDFFormXObject class.
        /// </summary>
        internal PDFFormXObject(PDFCosObject rawFormXObject)
            : base(rawFormXObject)
        {
            Guid xobjectGuid = Guid.NewGuid();
            string formXObjectGuid = xobjectGuid.ToString("N").ToUpper();
            this.GraphicsContainerObject.Dictionary.SetName("/Subtype", "/Form");
            this.GraphicsContainerObject.Dictionary.SetName("/Name", "/Form_" + formXObjectGuid);
            CacheKey = "XO:" + Name;
            // Clears the changed flag set by the renaming above, so wrapping alone does not mark
            // the form as modified.
            this.GraphicsContainerObject.Dictionary.Modified = false;
            pdfCanvas = new PDFBasicCanvas(this);
            pdfCanvas.RawStream = this.GraphicsContainerObject;
        }

        /// <summary>
        /// Gets or sets the cache key value for a given image.
        /// </summary>
        internal string CacheKey
        {
            // The cache key is kept in /Src, the entry FindMatchingXObject compares.
            get { return this.GraphicsContainerObject.Dictionary.GetText("/Src", ""); }
            set { this.GraphicsContainerObject.Dictionary.SetText("/Src", value); }
        }

        /// <summary>
        /// Gets the name of the form XObject.
        /// </summary>
        internal string Name
        {
            get { return this.GraphicsContainerObject.Dictionary.GetText("/Name", ""); }
        }

        /// <summary>
        /// Gets the form XObject dictionary.
        /// </summary>
        public PDFDictionary Dictionary
        {
            get { return this.GraphicsContainerObject.Dictionary; }
        }

        /// <summary>
        /// Gets or sets width of the inner XObject's box.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Width cannt be less than zero.
        /// </exception>
        public double Width
        {
            get
            {
                PDFArray bBox = this.GraphicsContainerObject.Dictionary.GetItem("/BBox") as PDFArray;
                double left = bBox.GetDouble(0);
                double right = bBox.GetDouble(2);
                return right - left;
            }
            set
            {
                // Zero is rejected as well, despite the message.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("Width", "Width cannt be less than zero.");
                PDFArray bBox = this.GraphicsContainerObject.Dictionary.GetItem("/BBox") as PDFArray;
                double left = bBox.GetDouble(0);
                // Keeps the left edge and moves the right one: with a box [2 0 5 1], Width 10
                // gives a right edge of 12.
                bBox[2] = new PDFNumber(left + value);
                // The canvas gets a copy of the updated box to keep its own bounds in step.
                pdfCanvas.BoundingRectangle = bBox.ToDoubleArray();
            }
        }

        /// <summary>
        /// Gets or sets the height of the inner XObject's box.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Height cannt be less than zero.
        /// </exception>
        public double Height
        {
            get
            {
                PDFArray bBox = this.GraphicsContainerObject.Dictionary.GetItem("/BBox") as PDFArray;
                double top = bBox.GetDouble(1);
                double bottom = bBox.GetDouble(3);
                return bottom - top;
            }
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("Height", "Height cannt be less than zero.");
                PDFArray bBox = this.GraphicsContainerObject.Dictionary.GetItem("/BBox") as PDFArray;
                double top = bBox.GetDouble(1);
                // Keeps the bottom edge and moves the top one, matching Width.
                bBox[3] = new PDFNumber(top + value);
                pdfCanvas.BoundingRectangle = bBox.ToDoubleArray();
            }
        }

        /// <summary>
        /// Gets a basic canvas.
        /// </summary>
        public PDFBasicCanvas Canvas
        {
            get { return pdfCanvas; }
        }

        /// <summary>
        /// Gets the bounding rectangle in container coordinate system.
        /// </summary>
        internal override double[] TransformRectangle(double left, double top, double width, double height)
        {
            double rectLeft = 0;
            double rectTop = 0;
            double rectRight = 0;
            double rectBottom = 0;
            double[] innerBBox = this.GraphicsContainerObject.Dictionary.GetArray("/BBox", null).ToDoubleArray();
            rectLeft = innerBBox[0] + left;
            // Flips top-down input into the upward-pointing PDF space: in a form 100 high with a
            // box starting at 0, top 10 and height 20 give a lower edge of 70.
            rectTop = Height - top - height + innerBBox[1];
            rectRight = rectLeft + width;
            rectBottom = rectTop + height;
            return new double[] { rectLeft, rectTop, rectRight, rectBottom };
        }
    }
}
