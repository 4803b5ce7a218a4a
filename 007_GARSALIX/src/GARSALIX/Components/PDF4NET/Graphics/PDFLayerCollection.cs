using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
    /// The collection of PDFLayer.
	/// </summary>
	public class PDFLayerCollection
        : PDFCollection<PDFLayer, PDFPage>
	{
		internal PDFLayerCollection(PDFPage page)
            : base(page)
		{
		}

		/// <summary>
		/// Add a layer to the end of the collection.
		/// </summary>
		/// <param name="name">The name of the new layer.</param>
		/// <returns>The added layer.</returns>
		public PDFLayer Add(string name)
		{
			// Inserting at Count appends the layer.
			return Insert(Count,name);
		}

		/// <summary>
		/// Insert a layer into the collection at a specific index.
		/// </summary>
		/// <param name="index">The index(zero-based) at which layer is added.</param>
		/// <param name="name">The name of the new layer.</param>
		/// <returns>The added layer.</returns>
		public PDFLayer Insert(int index, string name)
		{
            // The layer's canvases are tied to the collection's parent page at creation; a later
            // Parent change does not move existing layers.
            PDFLayer layer = new PDFLayer(this.parent);
			layer.Name = name;
			base.Insert(index,layer);
			return layer;
		}


		/// <summary>
		/// See <see cref="System.Collections.Generic.Collection&lt;T&gt;"/>
		/// </summary>
		protected override void InsertItem(int index, PDFLayer newItem)
		{
			// A layer already in the collection is silently ignored.
			if (this.IndexOf(newItem) == -1)
				base.InsertItem(index, newItem);
		}

		/// <summary>
        /// See <see cref="System.Collections.Generic.Collection&lt;T&gt;"/>
		/// </summary>
		protected override void SetItem(int index, PDFLayer newItem)
		{
			// Setting a layer already present anywhere, including in this same slot, does nothing.
			int idx = this.IndexOf(newItem);
			if (idx == -1)
				base.SetItem(index,newItem);
		}

		/// <summary>
		/// See <see cref="System.Collections.Generic.Collection&lt;T&gt;"/>
		/// </summary>
		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
		}

		/// <summary>
		/// See <see cref="System.Collections.Generic.Collection&lt;T&gt;"/>
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems ();
		}


        /// <summary>
        /// Depth first: each layer comes before all of its nested layers.
        /// </summary>
        internal List<PDFLayer> GetAllLayers()
        {
            List<PDFLayer> lst = new List<PDFLayer>();

            for (int i = 0; i < this.Count; i++)
            {
                lst.Add(this[i]);
                List<PDFLayer> childLst = this[i].Canvas.Layers.GetAllLayers();
                for (int j = 0; j < childLst.Count; j++) lst.Add(childLst[j]);
            }

            return lst;
        }

        /// <summary>
        /// Order per layer is start stream, nested streams, then close stream, so BDC and EMC pairs
        /// nest correctly in the content.
        /// </summary>
        internal PDFArray GetRawStreams()
        {
            PDFArray arr = new PDFArray();

            for (int i = 0; i < this.Count; i++)
            {
                arr.Add(this[i].Canvas.RawStream);
                PDFArray childArr = this[i].Canvas.Layers.GetRawStreams();
                for (int j = 0; j < childArr.Length; j++) arr.Add(childArr.GetItem(j));
                arr.Add(this[i].CloseLayerCanvas.RawStream);
            }

            return arr;
        }

		/// <summary>
		/// Flat depth-first list of OCG dictionaries, including nested ones.
		/// </summary>
		internal PDFArray GetLayerObjects()
		{
			PDFArray arr = new PDFArray();

			for (int i = 0; i < this.Count; i++)
			{
				arr.Add(this[i].LayerObject);
				PDFArray childArr = this[i].Canvas.Layers.GetLayerObjects();
                for (int j = 0; j < childArr.Length; j++) arr.Add(childArr.GetItem(j));
			}

			return arr;
		}

		/// <summary>
		/// Nested layers come as one sub-array placed right after their parent. Layers without
		/// children add no sub-array.
		/// </summary>
		internal PDFArray GetNestedLayerObjects()
		{
			PDFArray arr = new PDFArray();

			for (int i = 0; i < this.Count; i++)
			{
				arr.Add(this[i].LayerObject);
				PDFArray childArr = this[i].Canvas.Layers.GetNestedLayerObjects();
                if (childArr.Length > 0) arr.Add(childArr);
			}

			return arr;
		}

        internal PDFArray GetVisibleLayerObjects()
        {
            PDFArray arr = new PDFArray();

            for (int i = 0; i < this.Count; i++)
            {
                // A missing /Visible counts as hidden here. Children are visited whatever the
                // parent's state, so each layer is listed by its own /Visible.
                if (this[i].LayerObject.Dictionary.GetBoolean("/Visible", false))
                    arr.Add(this[i].LayerObject);
                PDFArray childArr = this[i].Canvas.Layers.GetVisibleLayerObjects();
                for (int j = 0; j < childArr.Length; j++) arr.Add(childArr.GetItem(j));
            }

            return arr;
        }

        internal PDFArray GetHiddenLayerObjects()
        {
            PDFArray arr = new PDFArray();

            for (int i = 0; i < this.Count; i++)
            {
                // Children are visited whatever the parent's state, so each layer is listed by
                // its own /Visible.
                if (!this[i].LayerObject.Dictionary.GetBoolean("/Visible", false))
                    arr.Add(this[i].LayerObject);
                PDFArray childArr = this[i].Canvas.Layers.GetHiddenLayerObjects();
                for (int j = 0; j < childArr.Length; j++) arr.Add(childArr.GetItem(j));
            }

            return arr;
        }
	}
}
