/*
 * Models an optional content group: a COS dictionary typed /OCG that carries visibility, lock,
 * name and usage entries, plus two canvases that bracket the layer's drawing. The opening canvas
 * begins with q and a BDC operator that names the layer ID. The closing canvas holds EMC and Q.
 * PDFLayerCollection.GetRawStreams emits the opening stream, then the streams of nested layers,
 * then the closing stream, so everything drawn on Canvas ends up inside this marked-content block.
 * Properties read and write dictionary entries directly and fall back to defaults when an entry is
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represents a layer object that owns a canvas object to draw on 
	/// the PDF4Net Page,Xobject.
	/// </summary>
	public class PDFLayer
	{
		PDFCosObject layerObject;
		PDFCanvas _closeLayerCanvas;

        PDFCanvas canvas;

		internal PDFLayer(PDFPage page)
		{
			this.layerObject = new PDFCosObject();
			this.layerObject.Dictionary.SetName("/Type", "/OCG");
			this.layerObject.Dictionary.SetBoolean("/Visible", true);
			// The GUID in "N" format is 32 hex digits without hyphens. Uppercased and prefixed
			// with /OCG_, it gives each layer its own name.
			Guid guid = Guid.NewGuid();
			string guidStr = guid.ToString("N").ToUpper();
			this.layerObject.Dictionary.SetName("/LayerID", "/OCG_" + guidStr);

            this.canvas = new PDFCanvas(page);

			// ID reads /LayerID, so that entry must be set first. The q saves the graphics state,
			// and the Q on the closing canvas restores it, so state changes made inside the layer
			// do not leak past it.
			string content = "q\n/OC " + this.ID + " BDC\n";
            byte[] bytes = ByteGrids.CharacterMap.TextEncoding.GetBytes(content);
            canvas.RawStream.InternalStream.Write(bytes, 0, bytes.Length);
            this.canvas.RawStream.Dictionary.SetName("/PDF4NET:Type", "/StartCanvasLayer");

			// The closing operators sit in a separate canvas so that nested layers' streams can be
			// placed between the opening and closing streams.
			this._closeLayerCanvas = new PDFCanvas(page);

			content = "EMC\nQ\n";
            bytes = ByteGrids.CharacterMap.TextEncoding.GetBytes(content);
			_closeLayerCanvas.RawStream.InternalStream.Write(bytes, 0, bytes.Length);
            this._closeLayerCanvas.RawStream.Dictionary.SetName("/PDF4NET:Type", "/EndCanvasLayer");
		}

		internal PDFCosObject LayerObject
		{
			get { return layerObject; }
			set { layerObject = value; }
		}

		/// <summary>
		/// Gets the unique ID of the layer.
		/// </summary>
		public string ID
		{
			get
			{
				return this.layerObject.Dictionary.GetText("/LayerID", "");
			}
		}

		internal PDFCanvas CloseLayerCanvas
		{
			get { return _closeLayerCanvas; }
		}

        /// <summary>
        /// Gets the canvas owned by this layer.
        /// </summary>
        public PDFCanvas Canvas
        {
            get
            {
                return this.canvas;
            }
        }

		/// <summary>
		/// Determines wheter the layer visiable in the PDF.
		/// </summary>
		public bool Visible
		{
			get
			{
				// An absent /Visible reads as true here. The constructor always sets it.
				return this.layerObject.Dictionary.GetBoolean("/Visible", true);
			}

			set
			{
				this.layerObject.Dictionary.SetBoolean("/Visible", value);
			}
		}

		/// <summary>
		/// Determines wheter the layer is lock in the PDF.
		/// </summary>
        public bool Locked
        {
            get
            {
                return this.layerObject.Dictionary.GetBoolean("/Locked", false);
            }
            set
            {
                this.layerObject.Dictionary.SetBoolean("/Locked", value);
            }
        }

		/// <summary>
		/// Gets or sets Name property.
		/// </summary>
		public string Name
		{
			get
			{
				return this.layerObject.Dictionary.GetText("/Name", "");
			}

			set
			{
				this.layerObject.Dictionary.SetText("/Name", value);
			}
		}

		/// <summary>
		/// Determines whether the layer is displayed in the PDF file viewing applications.
		/// </summary>
		public bool Display
		{
			get
			{
				bool display = true;

				// Display follows /Usage /View /ViewState. A missing dictionary or entry means the
				// layer is displayed.
				PDFDictionary usage = this.layerObject.Dictionary.GetDictionary("/Usage", null);
				if (usage != null)
				{
					PDFDictionary view = usage.GetDictionary("/View", null);
					if (view != null) display = (view.GetText("/ViewState", "/ON") == "/ON");
				}

				return display;
			}

			set
			{
				PDFDictionary usage = this.layerObject.Dictionary.GetDictionary("/Usage", null);
				if (usage == null)
				{
					usage = new PDFDictionary();
					this.layerObject.Dictionary.SetDictionary("/Usage", usage);
				}

				// Setting true removes /View entirely, so the getter falls back to true. Setting
				// false creates /View with /ViewState /OFF.
				if (value == true)
				{
					usage.RemoveItem("/View");
					return;
				}

				PDFDictionary view = usage.GetDictionary("/View", null);
				if (view == null)
				{
					view = new PDFDictionary();
					usage.SetDictionary("/View", view);
				}

				view.SetName("/ViewState", value ? "/ON" : "/OFF");
			}
		}

		/// <summary>
		/// Determines whether the layer is printed by a viewer application.
		/// </summary>
		public bool Print
		{
			get
			{
				bool print = true;

				PDFDictionary usage = this.layerObject.Dictionary.GetDictionary("/Usage", null);
				if (usage != null)
				{
					PDFDictionary view = usage.GetDictionary("/Print", null);
					if (view != null) print = (view.GetText("/PrintState", "/ON") == "/ON");
				}

				return print;
			}

			set
			{
				PDFDictionary usage = this.layerObject.Dictionary.GetDictionary("/Usage", null);
				if (usage == null)
				{
					usage = new PDFDictionary();
					this.layerObject.Dictionary.SetDictionary("/Usage", usage);
				}

				// Unlike Display, setting true still keeps a /Print dictionary, which then holds
				// /ON.
				PDFDictionary view = usage.GetDictionary("/Print", null);
				if (view == null)
				{
					view = new PDFDictionary();
					usage.SetDictionary("/Print", view);
				}

				view.SetName("/PrintState", value ? "/ON" : "/OFF");
				// /ExportState is written with the same value as /PrintState.
				view.SetName("/ExportState", value ? "/ON" : "/OFF");
			}
		}
	}
}
