using System;

namespace ColorSpaces
{
	/// <summary> This class is used to define the dimensions of a subband and to provide
	/// abstraction to support different algorithms which operate on subbands (like
	/// entropy decoding and packet decomposition). Based on a given resolution
	/// level, this class can provide information like the corresponding
	///  members of equivalent subbands in the adjacent levels
	/// 
	/// 
	/// </summary>
	internal partial class WaveletDecomposition
	{
        /// <summary>
        /// Each node links to its parent and its four child subbands; the orientation constants
        /// number them LL 0, HL 1, LH 2, HH 3.
        /// </summary>
        internal int Level;
        internal int Height;
        internal bool IsLastLevel;
        internal int Stride;
        internal int Count;
        internal int Index;
        internal Annotations.SubbandData Band;
        internal int LowWidth;
        internal int Levels;
        internal int SubbandCount;
        internal int OriginX;
        internal int OriginY;
        internal int Step;
        internal int Precision;
        internal int Width;
        internal CosInternal.WaveletFilter HorizontalFilter;
        internal CosInternal.WaveletFilter VerticalFilter;
        internal int Quantization;
        private WaveletDecomposition parent;
        private WaveletDecomposition subbandLL;
        private WaveletDecomposition subbandHL;
        private WaveletDecomposition subbandLH;
        private WaveletDecomposition subbandHH;
		internal const int OrientationHH = 3;
        internal const int OrientationHL = 1;
        internal const int OrientationLH = 2;
        internal const int OrientationLL = 0;

		/// <summary>
		/// Leaves every field at zero, null or false; no subband tree is built.
		/// </summary>
		internal WaveletDecomposition()
		{
		}

		/// <param name="w">Canvas width </param>
		/// <param name="h">Canvas height </param>
		/// <param name="ulcx">ulcx (location of origin, x)</param>
		/// <param name="ulcy">ulcy (location of origin, y)</param>
		/// <param name="lvls">decomposition levels to build structure for </param>
		/// <param name="hfilters">The horizontal wavelet filters. If there 
		///			are fewer entries than the decomposition levels, the
		///			last entry is replicated for each decomposition level
		/// </param>
		/// <param name="vfilters">The vertical wavelet filters. If there 
		///			are fewer entries than the decomposition levels, the
		///			last entry is replicated for each decomposition level
		/// </param>
		internal WaveletDecomposition(int w, int h, int ulcx, int ulcy, int lvls, CosInternal.WaveletFilter[] hfilters, CosInternal.WaveletFilter[] vfilters)
		{
			this.Width = w;
			this.Height = h;
			this.OriginX = ulcx;
			this.OriginY = ulcy;
			this.Levels = lvls;
			
			// Each pass splits the current node and continues from the node Split returns, so lvls
			// passes give lvls splits; lvls 0 splits nothing.
			WaveletDecomposition node = this;
			int minLen = lvls;
			for (int i = 0; i < minLen; i++)
			{
				// Uses entry Levels - 1 while the array is long enough, otherwise the last entry.
				// With 3 filters, Levels 5 picks index 2 and Levels 2 picks index 1. An empty
				// filter array throws on the first pass.
				int nH = (node.Levels <= hfilters.Length)?node.Levels - 1:hfilters.Length - 1;
				int nV = (node.Levels <= vfilters.Length)?node.Levels - 1:vfilters.Length - 1;
				node = node.Split(hfilters[nH], vfilters[nV]);
			}
		}

		/// <summary>
		/// Splits this subband with the given filters into its four children, one decomposition
		/// level down, and returns the LL child. A low-pass child covers the samples at even
		/// canvas positions (ceil(x / 2)), a high-pass child those at odd ones (floor(x / 2)).
		/// </summary>
		internal WaveletDecomposition Split(CosInternal.WaveletFilter hfilter, CosInternal.WaveletFilter vfilter)
		{
			this.HorizontalFilter = hfilter;
			this.VerticalFilter = vfilter;
			this.subbandLL = CreateChild(true, true);
			this.subbandHL = CreateChild(false, true);
			this.subbandLH = CreateChild(true, false);
			this.subbandHH = CreateChild(false, false);
			return this.subbandLL;
		}

		private WaveletDecomposition CreateChild(bool lowX, bool lowY)
		{
			WaveletDecomposition child = new WaveletDecomposition();
			child.parent = this;
			child.Level = this.Level + 1;
			child.Levels = this.Levels - 1;
			child.OriginX = lowX ? (OriginX + 1) >> 1 : OriginX >> 1;
			child.OriginY = lowY ? (OriginY + 1) >> 1 : OriginY >> 1;
			child.Width = (lowX ? (OriginX + Width + 1) >> 1 : (OriginX + Width) >> 1) - child.OriginX;
			child.Height = (lowY ? (OriginY + Height + 1) >> 1 : (OriginY + Height) >> 1) - child.OriginY;
			return child;
		}
	}
}
