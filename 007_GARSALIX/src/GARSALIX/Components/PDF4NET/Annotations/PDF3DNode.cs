using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Provides 3D node data.
    /// </summary>
    public class PDF3DNode : PDF3DEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DNode" /> class.
        /// </summary>
        public PDF3DNode()
        {
            Opacity = 100;
        }

        /// <summary>
        /// Wraps an existing object as read; the opacity default is not written.
        /// </summary>
        internal PDF3DNode(PDFCosObject entityObject) : base(entityObject) { }

        /// <summary>
        /// Gets or sets the node name.
        /// </summary>
        /// <value>The node name.</value>
        public string Name
        {
            get
            {
                return EntityObject.Dictionary.GetText("/N", (string)null);
            }
            set
            {
                // An empty name is rejected as well as null, so /N can only be set to a non-empty
                // string.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("Name", "Name cannot be null or empty.");

                EntityObject.Dictionary.SetText("/N", value);
            }
        }

        /// <summary>
        /// Gets or sets the node opacity.
        /// </summary>
        /// <value>The node opacity.</value>
        public double Opacity
        {
            get
            {
                // /O holds a fraction, so a missing entry reads as 100 percent.
                return EntityObject.Dictionary.GetDouble("/O", 1.0) * 100;
            }
            set
            {
                // Clamped to 0..100 percent and stored as a fraction, e.g. 75 is stored as 0.75.
                if (value < 0)
                    value = 0;
                if (value > 100)
                    value = 100;

                EntityObject.Dictionary.SetNumber("/O", value / 100.0);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the node is visible or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if node visible; otherwise, <c>false</c>.
        /// </value>
        public bool Visible
        {
            // A missing /V reads as visible.
            get { return EntityObject.Dictionary.GetBoolean("/V", true); }
            set { EntityObject.Dictionary.SetBoolean("/V", value); }
        }

        /// <summary>
        /// Gets or sets the matrix that applies to the node.
        /// </summary>
        /// <value>Transformation matrix that applies to the node.</value>
        public double[] Matrix
        {
            get
            {
                double[] matrix = null;

                PDFArray m = EntityObject.Dictionary.GetArray("/M", (PDFArray)null);
                if (m != null)
                    matrix = m.ToDoubleArray();

                return matrix;
            }
            set
            {
                if (value != null)
                {
                    // Exactly 12 numbers are required; null instead removes /M.
                    if (value.Length != 12)
                        throw new ArgumentOutOfRangeException("Matrix.Length", "Matrix array must have 12 elements.");

                    PDFArray matrixArray = new PDFArray(value);
                    EntityObject.Dictionary.SetArray("/M", matrixArray);
                }
                else
                {
                    EntityObject.Dictionary.RemoveItem("/M");
                }
            }
        }
    }
}
