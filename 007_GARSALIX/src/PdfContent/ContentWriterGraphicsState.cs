/*
 * Remembers the graphics state last written to a content stream, so that Update emits only the
 * operators whose value changed. The stroke Update compares and stores its color through the
 * fill-color accessors, and the fill Update through the stroke-color accessors, so each kind of
 * paint is checked against its own previous value. Both register the color's space with the
 * container first, so the stream refers to the resource name the container assigned.
 */
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Graphics;
using System;
using System.IO;
namespace PdfContent
{
internal class ContentWriterGraphicsState
{
private PDFXAxisDirection xAxisDirection;
private PDFYAxisDirection yAxisDirection;
private double xScale;
private double yScale;
private PDFColor fillColor;
private PDFColor strokeColor;
private double lineWidth;
private LineCapStyle lineCap;
private LineJoinStyle lineJoin;
private StrokeDashStyle dashPattern;
private double dashPhase;
private double[]dashArray;
internal ContentWriterGraphicsState()
{
fillColor=new PDFGrayColor();
strokeColor=new PDFGrayColor();
// Line width 1, butt caps and miter joins match the PDF initial graphics state, so a fresh stream
// needs no operator for them.
lineWidth=1;
lineCap=LineCapStyle.Butt;
lineJoin=LineJoinStyle.Miter;
dashPhase=0;
dashArray=null;
xScale=yScale=1;
xAxisDirection=PDFXAxisDirection.LeftToRight;
yAxisDirection=PDFYAxisDirection.TopToBottom;
}

internal PDFColor GetFillColor()
{
return fillColor;
}

internal void SetFillColor(PDFColor value)
{
fillColor=value;
}

internal PDFColor GetStrokeColor()
{
return strokeColor;
}

internal void SetStrokeColor(PDFColor value)
{
strokeColor=value;
}

internal double LineWidth{get{return lineWidth;}set{lineWidth=value;}}
internal LineCapStyle GetLineCap()
{
return lineCap;
}

internal void SetLineCap(LineCapStyle value)
{
lineCap=value;
}

internal LineJoinStyle GetLineJoin()
{
return lineJoin;
}

internal void SetLineJoin(LineJoinStyle value)
{
lineJoin=value;
}

internal StrokeDashStyle GetDashPattern()
{
return dashPattern;
}

internal void SetDashPattern(StrokeDashStyle value)
{
dashPattern=value;
}

internal double GetDashPhase()
{
return dashPhase;
}

internal void SetDashPhase(double value)
{
dashPhase=value;
}

internal double[]GetDashArray()
{
return dashArray;
}

internal void SetDashArray(double[]value)
{
dashArray=value;
}

internal void Update(MemoryStream stream,StrokeStyle stroke,PDFGraphicsContainer container)
{
// A null or colorless stroke writes nothing and leaves the state unchanged.
if(stroke==null||stroke.Color==null)return;
string resourceName=null;
stroke.Color.GetColorSpaceResource().SetColorSpaceObject(container.RegisterColorSpace(stroke.Color.GetColorSpaceResource(),out resourceName));
if(resourceName!=null)stroke.Color.GetColorSpaceResource().Name=resourceName;
if(!stroke.Color.Equals(GetFillColor()))
{
// The color space operator is written only when the space changes, while the color value is
// rewritten whenever the color differs.
if(!stroke.Color.GetColorSpaceResource().Equals(GetFillColor().GetColorSpaceResource()))
{
PdfWriter.WriteStrokeColorSpace(stream,stroke.Color);
}
// A clone is cached, so later changes to the caller's color do not alter the remembered one.
SetFillColor((PDFColor)stroke.Color.Clone ());
PdfWriter.WriteStrokeColorValue(stream,GetFillColor());
}
if(stroke.Width!=LineWidth)
{
LineWidth=stroke.Width;
PdfWriter.WriteLineWidth(stream,LineWidth);
}
if(stroke.GetLineCap()!=GetLineCap())
{
SetLineCap(stroke.GetLineCap());
PdfWriter.WriteLineCap(stream,GetLineCap());
}
if(stroke.GetLineJoin()!=GetLineJoin())
{
SetLineJoin(stroke.GetLineJoin());
PdfWriter.WriteLineJoin(stream,GetLineJoin());
}
if(stroke.GetDashStyle()!=GetDashPattern())
{
SetDashPattern(stroke.GetDashStyle());
double[]pattern=null;
// Named styles map to fixed dash arrays with phase 0. Dash gives [3], meaning 3 on and 3 off, and
// Solid gives an empty array, which draws a solid line.
switch(GetDashPattern())
{
case StrokeDashStyle.Dash:{pattern=new double[]{3};break;}
case StrokeDashStyle.DashDot:{pattern=new double[]{3,3,1,3};break;}
case StrokeDashStyle.DashDotDot:{pattern=new double[]{3,3,1,3,1,3};break;}
case StrokeDashStyle.Dot:{pattern=new double[]{1};break;}
case StrokeDashStyle.Solid:{pattern=new double[0];break;}
}
PdfWriter.WriteDashPattern(stream,pattern,0);
}
// The array is compared by reference, and a copy is cached so later edits to the caller's array
// stay out of the state.
if(stroke.GetDashPhase()!=GetDashPhase()||stroke.GetDashArray()!=GetDashArray())
{
SetDashPhase(stroke.GetDashPhase());
SetDashArray(stroke.GetDashArray()!=null?(double[])stroke.GetDashArray().Clone():null);
PdfWriter.WriteDashPattern(stream,GetDashArray(),GetDashPhase());
}
}
internal void Update(MemoryStream stream,PaintSource fill,PDFGraphicsContainer container)
{
// A null or colorless fill writes nothing.
if(fill==null||fill.Color==null)return;
string resourceName=null;
fill.Color.GetColorSpaceResource().SetColorSpaceObject(container.RegisterColorSpace(fill.Color.GetColorSpaceResource(),out resourceName));
if(resourceName!=null)fill.Color.GetColorSpaceResource().Name=resourceName;
if(!fill.Color.Equals(GetStrokeColor()))
{
if(!fill.Color.GetColorSpaceResource().Equals(GetStrokeColor().GetColorSpaceResource().Type))
{
PdfWriter.WriteFillColorSpace(stream,fill.Color);
}
SetStrokeColor((PDFColor)fill.Color.Clone ());
PdfWriter.WriteFillColorValue(stream,GetStrokeColor());
}
}
}
}
