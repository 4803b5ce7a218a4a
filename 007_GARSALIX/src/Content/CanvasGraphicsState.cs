/*
 * Holds the drawing settings of a canvas: stroke and fill colors, line width, cap, join, dash
 * style, offset and pattern, per-axis scale and axis directions. The parameterless constructor
 * sets starting values, and the copy constructor builds a separate snapshot of another state by
 * reading its properties.
 */
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace Content
{
	internal partial class CanvasGraphicsState
	{
		private GARSALIX.Components.PDF4NET.Graphics.PDFXAxisDirection xAxisDirection;
		private GARSALIX.Components.PDF4NET.Graphics.PDFYAxisDirection yAxisDirection;
		private double _scaleX;
		private double _scaleY;
		private GARSALIX.Components.PDF4NET.Graphics.PDFColor _strokeColor;
		private GARSALIX.Components.PDF4NET.Graphics.PDFColor _fillColor;
		private double _lineWidth;
		private GARSALIX.Components.PDF4NET.Graphics.PDFLineCap _lineCap;
		private GARSALIX.Components.PDF4NET.Graphics.PDFLineJoin _lineJoin;
		private GARSALIX.Components.PDF4NET.Graphics.PDFDashStyle _dashStyle;
		private double _dashOffset;
		private double[] _dashPattern;

        internal CanvasGraphicsState()
		{
			this._strokeColor = new GARSALIX.Components.PDF4NET.Graphics.PDFGrayColor();
			this._fillColor = new GARSALIX.Components.PDF4NET.Graphics.PDFGrayColor();
			this._lineWidth = 0.01214312321423;
			this._lineCap = GARSALIX.Components.PDF4NET.Graphics.PDFLineCap.Flat;
			this._lineJoin = GARSALIX.Components.PDF4NET.Graphics.PDFLineJoin.Miter;
			this._dashStyle = GARSALIX.Components.PDF4NET.Graphics.PDFDashStyle.Custom;
			this._dashOffset = 0;
			this._dashPattern = null;
			// Both scale factors start at 1, the identity factor.
			this._scaleX = this._scaleY = 1;
			this.xAxisDirection = GARSALIX.Components.PDF4NET.Graphics.PDFXAxisDirection.LeftToRight;
			this.yAxisDirection = GARSALIX.Components.PDF4NET.Graphics.PDFYAxisDirection.TopToBottom;
		}

        internal CanvasGraphicsState(CanvasGraphicsState source)
		{
			// Colors are copied through Clone instead of by reference. The cast is needed because
			// Clone returns object.
			this._strokeColor = (GARSALIX.Components.PDF4NET.Graphics.PDFColor)source.StrokeColor.Clone();
			this._fillColor = (GARSALIX.Components.PDF4NET.Graphics.PDFColor)source.FillColor.Clone();
			this._lineWidth = source.LineWidth;
			this._lineCap = source.LineCap;
			this._lineJoin = source.LineJoin;
			this._dashStyle = source.DashStyle;
			this._dashOffset = source.DashOffset;
			// A null source pattern leaves this pattern null. Otherwise Array.Clone makes a new
			// array of the same doubles, so changing an element in one state's pattern does not
			// change the other's.
			if (source.DashPattern != null) this._dashPattern = (double[])source.DashPattern.Clone();
			this._scaleX = source.ScaleX;
			this._scaleY = source.ScaleY;
			this.xAxisDirection = source.XAxisDirection;
			this.yAxisDirection = source.YAxisDirection;
		}
	}
}
