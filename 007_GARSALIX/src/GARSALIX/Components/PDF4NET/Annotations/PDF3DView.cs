using System;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Annotations;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// 3-D view dictionary, representing a 3-D interactive view.
    /// </summary>
    public class PDF3DView : PDF3DEntity
    {
        private PDF3DProjection projection = null;
		private PDF3DBackground background = null;
		private PDF3DRenderMode renderMode = null;
		private PDF3DLightingScheme lightingScheme = null;
		private PDF3DCrossSectionCollection crossSections = null;
		private PDF3DNodeCollection reset3DNodes = null;

		/// <summary>
		/// Initializes a new instance of the PDF3DView class.
		/// </summary>
		public PDF3DView()
            : base()
        {
			// Marks the dictionary as a 3-D view; only this constructor sets it, because a wrapped
			// existing dictionary already carries its own type.
			EntityObject.Dictionary.SetName("/Type", "/3DView");
            // Both collections are built over the view dictionary itself, so changes to them go
            // straight into the view's entries.
            crossSections = new PDF3DCrossSectionCollection(EntityObject.Dictionary);
            reset3DNodes = new PDF3DNodeCollection(EntityObject.Dictionary);
		}

        /// <summary>
        /// Initializes a new instance of the PDF3DView class.
        /// </summary>
        internal PDF3DView(PDFCosObject entityObject)
            : base(entityObject)
        {
            crossSections = new PDF3DCrossSectionCollection(EntityObject.Dictionary);
            reset3DNodes = new PDF3DNodeCollection(EntityObject.Dictionary);

            // /P may hold an object wrapper or a plain dictionary; a plain one is wrapped and
            // written back so the wrapper and the dictionary share one object.
            PDFCosObject rawProjection = EntityObject.Dictionary.GetCosObject("/P", null);
            if (rawProjection == null)
            {
                PDFDictionary rawProjectionDictionary = EntityObject.Dictionary.GetDictionary("/P", null);
                if (rawProjectionDictionary != null)
                {
                    rawProjection = new PDFCosObject(rawProjectionDictionary);
                    EntityObject.Dictionary.SetCosObject("/P", rawProjection);
                }
            }
            // A view with no /P keeps Projection null rather than getting a default projection.
            if (rawProjection != null)
                projection = new PDF3DProjection(rawProjection);

            // Same handling as /P: a direct dictionary is wrapped and stored back before the
            // background is built.
            PDFCosObject rawBackground = EntityObject.Dictionary.GetCosObject("/BG", null);
            if (rawBackground == null)
            {
                PDFDictionary rawBackgroundDictionary = EntityObject.Dictionary.GetDictionary("/BG", null);
                if (rawBackgroundDictionary != null)
                {
                    rawBackground = new PDFCosObject(rawBackgroundDictionary);
                    EntityObject.Dictionary.SetCosObject("/BG", rawBackground);
                }
            }
            if (rawBackground != null)
                background = new PDF3DBackground(rawBackground);

            // Same handling as /P and /BG, for the render mode.
            PDFCosObject rawRenderMode = EntityObject.Dictionary.GetCosObject("/RM", null);
            if (rawRenderMode == null)
            {
                PDFDictionary rawRenderModeDictionary = EntityObject.Dictionary.GetDictionary("/RM", null);
                if (rawRenderModeDictionary != null)
                {
                    rawRenderMode = new PDFCosObject(rawRenderModeDictionary);
                    EntityObject.Dictionary.SetCosObject("/RM", rawRenderMode);
                }
            }
            if (rawRenderMode != null)
                renderMode = new PDF3DRenderMode(rawRenderMode);

            // The lighting scheme is read as a plain dictionary, unlike the other three, and is
            // written back the same way in LightingScheme.
            PDFDictionary rawLighting = EntityObject.Dictionary.GetDictionary("/LS", null);
            if (rawLighting != null)
                lightingScheme = new PDF3DLightingScheme(rawLighting);
        }

		/// <summary>
		/// Gets or sets the external name of a 3-D view.
		/// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// ExternalName cannot be null or empty.
		/// </exception>
		public string ExternalName
		{
			get { return EntityObject.Dictionary.GetText("/XN", null); }
			set
			{
                // An empty name counts as missing, so the setter cannot clear /XN; the exception
                // is ArgumentNullException for both cases.
                if ((value == null) || (value == ""))
                    throw new ArgumentNullException("ExternalName", "ExternalName cannot be null or empty.");
				EntityObject.Dictionary.SetText("/XN", (string)value);
			}
		}

        /// <summary>
        /// Gets or sets the internal or system name of the view.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// InternalName cannot be null or empty.
        /// </exception>
        public string InternalName
        {
            get { return EntityObject.Dictionary.GetText("/IN", null); }
            set
            {
                // Same rule as ExternalName: null or empty throws, so /IN cannot be removed
                // through this property.
                if ((value == null) || (value == ""))
                    throw new ArgumentNullException("InternalName", "InternalName cannot be null or empty.");
                EntityObject.Dictionary.SetText("/IN", (string)value);
            }
        }

        /// <summary>
        /// Gets or sets the scaling and rigid transformation that define the 
        /// position and orientation of the camera in world space.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// CameraToWorldMatrix.Length must equal 12.
        /// </exception>
        public double[] CameraToWorldMatrix
        {
            get
            {
                double[] val = null;
                PDFArray array = EntityObject.Dictionary.GetArray("/C2W", null);
                if (array != null)
                    val = array.ToDoubleArray();
                return val;
            }
            set
            {
                if (value != null)
                {
                    // Twelve values are needed, for example a 3x3 rotation and scale followed by a
                    // 3-value translation; any other length throws before the dictionary is
                    // touched.
                    if (value.Length != 12)
                        throw new ArgumentOutOfRangeException("CameraToWorldMatrix.Length", "CameraToWorldMatrix array must have 12 elements.");

                    PDFArray matrix = new PDFArray(value);
                    EntityObject.Dictionary.SetArray("/C2W", matrix);
                    // Setting the matrix also sets /MS to /M, so this and ViewNodeName overwrite
                    // each other's /MS value; the last one set wins.
                    EntityObject.Dictionary.SetName("/MS", "/M");
                }
                else
                {
                    // Clearing the matrix removes /MS as well, even if /MS had been set by
                    // ViewNodeName.
                    EntityObject.Dictionary.RemoveItem("/C2W");
                    EntityObject.Dictionary.RemoveItem("/MS");
                }
            }
        }

        /// <summary>
        /// Gets or sets the view node name.
        /// </summary>
        public string ViewNodeName
        {
            get { return EntityObject.Dictionary.GetText("/U3DPath", null); }
            set
            {
                // Null or empty clears the node path and /MS, instead of throwing as the name
                // setters do.
                if ((value == null) || (value == ""))
                {
                    EntityObject.Dictionary.RemoveItem("/U3DPath");
                    EntityObject.Dictionary.RemoveItem("/MS");
                }
                else
                {
                    EntityObject.Dictionary.SetText("/U3DPath", (string)value);
                    // Marks the view as placed by the node path, replacing a /M set by
                    // CameraToWorldMatrix.
                    EntityObject.Dictionary.SetName("/MS", "/U3D");
                }
            }
        }

        /// <summary>
        /// Gets or sets the center of orbit.
        /// </summary>
        public double CenterOfOrbit
        {
            // Returns 0 when /CO is missing.
            get { return EntityObject.Dictionary.GetDouble("/CO", 0); }
            set { EntityObject.Dictionary.SetNumber("/CO", value); }
        }

        /// <summary>
        /// Gets or sets the projection.
        /// </summary>
        public PDF3DProjection Projection
        {
            get { return projection; }
            set
            {
                // The cached wrapper and the /P entry are kept in step; null removes the entry.
                projection = value;
                if (projection != null)
                    EntityObject.Dictionary.SetCosObject("/P", projection.EntityObject);
                else
                    EntityObject.Dictionary.RemoveItem("/P");
            }
        }

		/// <summary>
		/// Gets or sets the background.
		/// </summary>
		public PDF3DBackground Background
		{
			get { return background; }
			set 
			{
				background = value;
                if (background != null)
                    EntityObject.Dictionary.SetCosObject("/BG", background.EntityObject);
                else
                    EntityObject.Dictionary.RemoveItem("/BG");
            }
		}

		/// <summary>
		/// Gets or sets the render mode.
		/// </summary>
		public PDF3DRenderMode RenderMode
		{
			get { return renderMode; }
			set 
			{
				renderMode = value;
                if (renderMode != null)
                    EntityObject.Dictionary.SetCosObject("/RM", renderMode.EntityObject);
                else
                    EntityObject.Dictionary.RemoveItem("/RM");
            }
		}

		/// <summary>
		/// Gets or sets the lighting scheme.
		/// </summary>
		public PDF3DLightingScheme LightingScheme
		{
			get { return lightingScheme; }
			set 
			{
				lightingScheme = value;
                // Stores the scheme's own dictionary, to match how the constructor reads /LS.
                if (lightingScheme != null)
                    EntityObject.Dictionary.SetDictionary("/LS", lightingScheme.LightingSchemeDictionary);
                else
                    EntityObject.Dictionary.RemoveItem("/LS");
            }
		}

		/// <summary>
		/// Gets cross sections.
		/// </summary>
		public PDF3DCrossSectionCollection CrossSections
		{
			get { return crossSections; }
		}
	
		/// <summary>
		/// Gets reset 3D nodes.
		/// </summary>
		public PDF3DNodeCollection Nodes
		{
			get { return reset3DNodes; }
		}

		/// <summary>
		/// Gets or sets the boolean value that specifies whether they specified nodes and animation states 
        /// shall be reset to their initial values when the view is applied.
		/// </summary>
		public bool ResetNodesState
		{
			// A missing /NR reads as false.
			get { return EntityObject.Dictionary.GetBoolean("/NR", false); }
			set { EntityObject.Dictionary.SetBoolean("/NR", value); }
		}
    }
}
