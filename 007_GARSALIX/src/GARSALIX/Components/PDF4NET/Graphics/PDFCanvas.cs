using System;
using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
    /// Represents a Pdf Canvas.
	/// </summary>
	public sealed class PDFCanvas
		: PDFBasicCanvas
	{
        /// <summary>
        /// Created from the page in the constructor; its parent follows later GraphicsContainer
        /// changes.
        /// </summary>
        private PDFLayerCollection _layers;

		#region Internal Constructors

        /// <summary>
        /// Creates new PDFCanvas instance associated with the specific PDFPage.
        /// </summary>
        /// <param name="page"></param>
		internal PDFCanvas(PDFPage page)
			: base(page)
		{
            _layers = new PDFLayerCollection(page);
			// Tags the raw stream as canvas content.
			this.RawStream.Dictionary.SetName("/PDF4NET:Type", "/Canvas");
		}

		#endregion

		#region Internal Properties
		
        /// <summary>
        /// Gets or sets the container in which the canvas is drawn.
        /// Setting it also updates the parent page of the layers.
        /// </summary>
		internal PDFGraphicsContainer GraphicsContainer
		{
			get { return graphicsContainer; }
			set
			{
				this.graphicsContainer = value;
                // The as-cast gives the layers a null parent when the container is not a PDFPage.
                _layers.Parent = value as PDFPage;
			}
		}

		internal override double[] BoundingRectangle
		{
			get
			{
				return base.BoundingRectangle;
			}
			set
			{
				boundingRectangle = value;
				byte[] remainingStreamData = null;

                // A nonzero marker means setup code was already written. Everything after the
                // marker is drawing, so it is saved, and the stream is replaced to drop the old
                // setup.
                if (coordinateSystemAdjustMarker != 0)
				{
					this.RawStream.InternalStream.Position = coordinateSystemAdjustMarker;
                    remainingStreamData = new byte[this.RawStream.InternalStream.Length - coordinateSystemAdjustMarker];
					this.RawStream.InternalStream.Read(remainingStreamData, 0, remainingStreamData.Length);

					this.RawStream.InternalStream.Close();
					this.RawStream.InternalStream = new System.IO.MemoryStream();
				}

				// Save the initial graphics state.
				App.Digest.ColorSpaceInfo.SaveState(this.RawStream.InternalStream);

				// If there is a container (PDF or XObject) in which the canvas is drawn
				// then write the code to setup a 1:1 transformation with in this container
				// so that all drawing commands that follows the setup use the Adobe Pdf
				// User Space.
				// The setup is done with Cm. You can think that we translate and rotate
				// the page so that further drawing is done in the Adobe Pdf User Space.
				// PDF container may be aware of its configured rotation property
				// so we take it into account in the generated code.
				int rotation = (int)(this.graphicsContainer as PDFPage).Rotation;
                // The rotation above is read through an as-cast to PDFPage, so this path needs a
                // page container.
                App.Digest.ColorSpaceInfo.WriteCoordinateSystemSetup(this.RawStream.InternalStream, boundingRectangle[0],
				    boundingRectangle[1], boundingRectangle[2], boundingRectangle[3],
				    rotation);


                // Records where the setup ends, so the next change can again split setup from
                // drawing.
                coordinateSystemAdjustMarker = this.RawStream.InternalStream.Position;

				// The saved drawing is written back after the new setup, which keeps its order.
				if (remainingStreamData != null)
					this.RawStream.InternalStream.Write(remainingStreamData, 0, remainingStreamData.Length);

				remainingStreamData = null;
			}
		}

		#endregion
		/// <summary>
		/// Gets the layers inside this canvas.
		/// </summary>
        public PDFLayerCollection Layers
        {
            get { return _layers; }
        }

		/// <summary>
		/// Resets the canvas coordinate system to the underlying canvas or page coordinate system.
		/// </summary>
		/// <remarks>
		/// <para>
		/// By default any drawings you make are against a coordinate system that
		/// fits on the whole page. This setup is applied when the canvas is created.
		/// </para>
		/// <para>
		/// Usually in applications it is prefered to have the ability to isolate the drawing
		/// space in a definite area. For example the user may want to have a clean 1:1 user
		/// unit coordinate system in the left rectangle from (0,0) to (300,500) and another
		/// scaled down coordinate system in the right rectangle from (350,0) to (500,500).
		/// </para>
		/// </remarks>
        public override void ResetCoordinateSystem()
        {
            PDFPage page = this.graphicsContainer as PDFPage;
            // CropBox takes precedence and MediaBox is the fallback.
            PDFRectangle pageBox = page.CropBox;
            if (pageBox == null)
                pageBox = page.MediaBox;

            // Writes at the current stream position, after any drawing already made, not at the
            // setup marker.
            App.Digest.ColorSpaceInfo.WriteCoordinateSystemReset(this.RawStream.InternalStream, pageBox.LLX, pageBox.LLY, pageBox.URX, pageBox.URY, (int)page.Rotation);
        }

		/// <summary>
		/// Setup the canvas coordinate system to the underlying canvas or page coordinate system.
		/// </summary>
		/// <see cref="ResetCoordinateSystem"/>
        public override void SetupCoordinateSystem()
		{
            PDFPage page = this.graphicsContainer as PDFPage;
			PDFRectangle pageBox = page.CropBox;
			if (pageBox == null)
				pageBox = page.MediaBox;

			// Same box choice as ResetCoordinateSystem; the setup code is appended at the current
			// position.
			App.Digest.ColorSpaceInfo.WriteCoordinateSystemSetup(this.RawStream.InternalStream, pageBox.LLX, pageBox.LLY, pageBox.URX, pageBox.URY, (int)page.Rotation);
		}

	}

}
