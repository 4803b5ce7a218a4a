using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Provides 3D projection data.
    /// </summary>
    public class PDF3DProjection : PDF3DEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DProjection" /> class.
        /// </summary>
        public PDF3DProjection()
        {
            Type = PDF3DProjectionType.Perspective;
            ClipStyle = PDF3DProjectionClipStyle.AutomaticNearFar;

            FieldOfView = 90;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DProjection"/> class.
        /// </summary>
        /// <param name="type">The <see cref="PDF3DProjectionType"/>.</param>
        public PDF3DProjection(PDF3DProjectionType type)
            : this()
        {
            Type = type;
        }

        internal PDF3DProjection(PDFCosObject entityObject)
            : base(entityObject) { }

        /// <summary>
        /// Gets or sets the projection type.
        /// </summary>
        /// <value>The projection type.</value>
        public PDF3DProjectionType Type
        {
            get
            {
                // A missing /Subtype reads as orthographic, whereas the default constructor writes
                // perspective.
                string s = EntityObject.Dictionary.GetText("/Subtype", "/O");
                // Any name other than /O reads as perspective.
                return s == "/O" ? PDF3DProjectionType.Orthographic : PDF3DProjectionType.Perspective;
            }
            set
            {
                string s = (value == PDF3DProjectionType.Orthographic) ? "/O" : "/P";
                EntityObject.Dictionary.SetName("/Subtype", s);
            }
        }

        /// <summary>
        /// Gets or sets the clip style.
        /// </summary>
        /// <value>The clip style.</value>
        public PDF3DProjectionClipStyle ClipStyle
        {
            get
            {
                string s = EntityObject.Dictionary.GetText("/CS", "/ANF");
                // Any value other than /ANF, including an unrecognised one, reads as explicit
                // near/far.
                return s == "/ANF" ? PDF3DProjectionClipStyle.AutomaticNearFar : PDF3DProjectionClipStyle.ExplicitNearFar;
            }
            set
            {
                string s = (value == PDF3DProjectionClipStyle.AutomaticNearFar) ? "/ANF" : "/XNF";
                EntityObject.Dictionary.SetName("/CS", s);
            }
        }

        /// <summary>
        /// Gets or sets the far clip distance.
        /// </summary>
        /// <value>The far clip distance.</value>
        public double FarClipDistance
        {
            get { return EntityObject.Dictionary.GetDouble("/F", 0.0); }
            set { EntityObject.Dictionary.SetNumber("/F", value); }
        }

        /// <summary>
        /// Gets or sets the near clip distance.
        /// </summary>
        /// <value>The near clip distance.</value>
        public double NearClipDistance
        {
            get { return EntityObject.Dictionary.GetDouble("/N", 0.0); }
            set { EntityObject.Dictionary.SetNumber("/N", value); }
        }

        /// <summary>
        /// Gets or sets the field of view.
        /// </summary>
        /// <value>The field of view.</value>
        public double FieldOfView
        {
            // A missing /FOV reads as 0, not as the constructor's default of 90.
            get { return EntityObject.Dictionary.GetDouble("/FOV", 0.0); }
            set
            {
                // Clamped to 0..180, e.g. 200 is stored as 180.
                if (value > 180)
                    value = 180;
                if (value < 0)
                    value = 0;

                EntityObject.Dictionary.SetNumber("/FOV", value);
            }
        }

        /// <summary>
        /// Gets or sets the scaling.
        /// </summary>
        /// <value>The scaling.</value>
        public double Scaling
        {
            // The scaling is kept under /OS or /PS depending on the current Type, so changing Type
            // afterwards hides the value stored earlier.
            get
            {
                if (Type == PDF3DProjectionType.Orthographic)
                    return EntityObject.Dictionary.GetDouble("/OS", 0.0);
                else
                    return EntityObject.Dictionary.GetDouble("/PS", 0.0);
            }
            set
            {
                // Negative scaling is stored as 0.
                if (value < 0)
                    value = 0;

                if (Type == PDF3DProjectionType.Orthographic)
                    EntityObject.Dictionary.SetNumber("/OS", value);
                else
                    EntityObject.Dictionary.SetNumber("/PS", value);
            }
        }

        /// <summary>
        /// Gets or sets the orthographic scale mode.
        /// </summary>
        /// <value>The orthographic scale mode.</value>
        public PDF3DProjectionOrthoScaleMode OrthoScaleMode
        {
            get
            {
                PDF3DProjectionOrthoScaleMode mode = PDF3DProjectionOrthoScaleMode.Absolute;

                // A missing or unrecognised /OB reads as Absolute.
                string s = EntityObject.Dictionary.GetText("/OB", "");
                switch (s)
                {
                    case ("/W"):
                        mode = PDF3DProjectionOrthoScaleMode.Width;
                        break;
                    case ("/H"):
                        mode = PDF3DProjectionOrthoScaleMode.Height;
                        break;
                    case ("/Min"):
                        mode = PDF3DProjectionOrthoScaleMode.Min;
                        break;
                    case ("/Max"):
                        mode = PDF3DProjectionOrthoScaleMode.Max;
                        break;
                }

                return mode;
            }
            set
            {
                // Absolute and any unlisted value are written explicitly as /Absolute rather than
                // being removed.
                string s = "/Absolute";

                switch (value)
                {
                    case PDF3DProjectionOrthoScaleMode.Width:
                        s = "/W";
                        break;
                    case PDF3DProjectionOrthoScaleMode.Height:
                        s = "/H";
                        break;
                    case PDF3DProjectionOrthoScaleMode.Min:
                        s = "/Min";
                        break;
                    case PDF3DProjectionOrthoScaleMode.Max:
                        s = "/Max";
                        break;
                }

                EntityObject.Dictionary.SetName("/OB", s);
            }
        }
    }
}
