/*
 * Writes PDF drawing operators for a graphics container into an in-memory content stream. Each
 * draw call first passes its stroke and fill to the current graphics state, which emits only the
 * state operators that changed, then writes the path or text and the paint operator. Fonts and
 * form XObjects are registered in the container's /Resources dictionary, which is created when
 * needed. SetBoundingBox keeps a transform prefix at the start of the buffer and streamOffset
 * marks where drawing output begins after it; Reset discards the content and the state.
 */
using OptionalContentModel;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Barcodes;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using System;
using System.Collections.Generic;
using System.IO;
namespace PdfContent
{
internal class ContentWriter
{
protected PDFGraphicsContainer graphicsContainer;
/// <summary>
/// Byte position where drawing output starts, after the prefix written by SetBoundingBox; it is
/// zero after Reset.
/// </summary>
protected long streamOffset;
protected double[] boundingBox;
private PdfStreamObject content;
/// <summary>
/// Starts with one state, and CurrentState reads the top one.
/// </summary>
private Stack<ContentWriterGraphicsState>states;
internal ContentWriter(PDFGraphicsContainer container)
{
graphicsContainer=container;
states=new Stack<ContentWriterGraphicsState>();
states.Push(new ContentWriterGraphicsState());
content=new PdfStreamObject();
content.SetStreamBuffer(new MemoryStream());
}
/// <summary>
/// Replaces the prefix rather than stacking a new one. Bytes from streamOffset to the end are
/// saved, the buffer is rebuilt with a matrix from the first four box values, and the saved bytes
/// follow. With a 20-byte prefix and 100 drawing bytes, the 100 are kept after the new matrix,
/// streamOffset becomes the matrix length, and drawing resumes at the end.
/// </summary>
internal virtual void SetBoundingBox(double[]val)
{
boundingBox=val;
byte[]existing=null;
if(GetContent().GetStreamBuffer()!=null)
{
GetContent().GetStreamBuffer().Position=streamOffset;
existing=new byte[GetContent().GetStreamBuffer().Length-streamOffset];
GetContent().GetStreamBuffer().Read(existing,0,existing.Length);
GetContent().GetStreamBuffer().Dispose();
}
GetContent().SetStreamBuffer(new MemoryStream());
PdfWriter.WriteRotationMatrix(GetContent().GetStreamBuffer(),boundingBox[0],boundingBox[1],boundingBox[2],boundingBox[3],0);
streamOffset=GetContent().GetStreamBuffer().Position;
if(existing!=null)
{
GetContent().GetStreamBuffer().Write(existing,0,existing.Length);
}
existing=null;
}
internal PdfStreamObject GetContent()
{
return(content);
}
internal void SetContent(PdfStreamObject value)
{
content=value;
if(content!=null)
{
// Only an existing /BBox array updates boundingBox; otherwise the earlier value stays.
PdfArray bbox=content.GetDictionary()["/BBox"]as PdfArray;
if(bbox!=null)
{
boundingBox=bbox.ToDoubleArray();
}
}
}
internal ContentWriterGraphicsState CurrentState()
{
return(states.Peek());
}
internal void Reset()
{
// The fresh buffer holds raw operators, so any filter entry that describes the old encoding is
// dropped.
content.GetDictionary().Remove("/Filter");
if(content.GetStreamBuffer()!=null)
{
content.GetStreamBuffer().Dispose();
content.SetStreamBuffer(null);
}
content.SetStreamBuffer(new MemoryStream());
streamOffset=0;
// A new default state means later draws again emit every operator that differs from the defaults.
states.Clear();
states.Push(new ContentWriterGraphicsState());
}
internal void DrawLine(StrokeStyle stroke,double x1,double y1,double x2,double y2)
{
if(stroke!=null&&stroke.Color!=null)
{
CurrentState().Update(content.GetStreamBuffer(),stroke,graphicsContainer);
PdfWriter.WriteLine(content.GetStreamBuffer(),x1,y1,x2,y2);
PdfWriter.WriteStrokePath(content.GetStreamBuffer());
}
}

internal void DrawRectangle(StrokeStyle stroke,double x,double y,double width,double height)
{
// The seven-argument DrawLine writes a rotated rectangle; here it is only stroked and not rotated.
DrawLine(stroke,null,x,y,width,height,0);
}

internal void DrawLine(PaintSource fill,double x,double y,double width,double height)
{
DrawLine(null,fill,x,y,width,height,0);
}

internal void DrawLine(StrokeStyle stroke,PaintSource fill,double x,double y,double width,double height,double rotation)
{
// Nothing is written unless the stroke or the fill has a color. The paint operator depends on
// which is colored: both give fill and stroke, stroke alone gives stroke, and otherwise the path
// is filled.
if((stroke!=null&&stroke.Color!=null)||(fill!=null&&fill.Color!=null))
{
// The stroke state is updated before the fill state, and Update ignores a null or colorless
// source, so a null argument writes nothing.
CurrentState().Update(content.GetStreamBuffer(),stroke,graphicsContainer);
CurrentState().Update(content.GetStreamBuffer(),fill,graphicsContainer);
PdfWriter.WriteRotatedRectangle(content.GetStreamBuffer(),x,y,width,height,rotation);
if(stroke!=null&&stroke.Color!=null&&fill!=null&&fill.Color!=null)
{
PdfWriter.WriteFillAndStrokePath(content.GetStreamBuffer());
}
else if(stroke!=null&&stroke.Color!=null)
{
PdfWriter.WriteStrokePath(content.GetStreamBuffer());
}
else
{
PdfWriter.WriteFillPath(content.GetStreamBuffer());
}
}
}
internal void DrawPolygon(StrokeStyle stroke,PaintSource fill,PDFPoint[]points,PaintMode mode)
{
if(points==null)
{
throw new ArgumentNullException("points","points array cannot be null");
}
if((stroke!=null&&stroke.Color!=null)||(fill!=null&&fill.Color!=null))
{
CurrentState().Update(content.GetStreamBuffer(),stroke,graphicsContainer);
CurrentState().Update(content.GetStreamBuffer(),fill,graphicsContainer);
double minX=9999999;
double minY=9999999;
double maxX=-9999999;
double maxY=-9999999;
// Points are flattened to x,y pairs, so (1,2),(3,4) become [1,2,3,4].
double[]coordinates=new double[points.Length*2];
int k=0;
for(k=0;k<points.Length;k++)
{
coordinates[2*k]=points[k].X;
coordinates[2*k+1]=points[k].Y;
if(points[k].X<minX)minX=points[k].X;
if(points[k].X>maxX)maxX=points[k].X;
if(points[k].Y<minY)minY=points[k].Y;
if(points[k].Y>maxY)maxY=points[k].Y;
}
PdfWriter.WritePolyline(content.GetStreamBuffer(),coordinates);
if(stroke!=null&&stroke.Color!=null&&fill!=null&&fill.Color!=null)
{
// Winding selects the nonzero fill rule; any other mode fills even-odd.
if(mode==PaintMode.Winding)
{
PdfWriter.WriteFillAndStrokePath(content.GetStreamBuffer());
}
else
{
PdfWriter.WriteFillEvenOddAndStrokePath(content.GetStreamBuffer());
}
}
else if(stroke!=null&&stroke.Color!=null)
{
PdfWriter.WriteStrokePath(content.GetStreamBuffer());
}
else
{
if(mode==PaintMode.Winding)
{
PdfWriter.WriteFillPath(content.GetStreamBuffer());
}
else
{
PdfWriter.WriteFillEvenOddPath(content.GetStreamBuffer());
}
}
}
}
internal void DrawEllipse(StrokeStyle stroke,PaintSource fill,double x,double y,double width,double height,double rotation)
{
if((stroke!=null&&stroke.Color!=null)||(fill!=null&&fill.Color!=null))
{
CurrentState().Update(content.GetStreamBuffer(),stroke,graphicsContainer);
CurrentState().Update(content.GetStreamBuffer(),fill,graphicsContainer);
PdfWriter.WriteEllipse(content.GetStreamBuffer(),x,y,width,height,rotation);
if(stroke!=null&&stroke.Color!=null&&fill!=null&&fill.Color!=null)
{
PdfWriter.WriteFillAndStrokePath(content.GetStreamBuffer());
}
else if(stroke!=null&&stroke.Color!=null)
{
PdfWriter.WriteStrokePath(content.GetStreamBuffer());
}
else
{
PdfWriter.WriteFillPath(content.GetStreamBuffer());
}
}
}
internal void DrawEllipse(StrokeStyle stroke,double x,double y,double width,double height)
{
DrawEllipse(stroke,null,x,y,width,height,0);
}

internal void DrawEllipse(PaintSource fill,double x,double y,double width,double height)
{
DrawEllipse(null,fill,x,y,width,height,0);
}

internal void DrawArc(StrokeStyle stroke,double x,double y,double width,double height,double startAngle,double sweepAngle)
{
// DrawArc takes no fill, so nothing is written without a colored stroke.
if(stroke!=null&&stroke.Color!=null)
{
CurrentState().Update(content.GetStreamBuffer(),stroke,graphicsContainer);
PdfWriter.WriteArc(content.GetStreamBuffer(),x,y,width,height,startAngle,sweepAngle,0);
PdfWriter.WriteStrokePath(content.GetStreamBuffer());
}
}
internal void DrawText(string text,PDFFontBase font,PaintSource fill,double x,double y)
{
DrawText(text,font,null,fill,x,y);
}

internal void DrawText(string text,PDFFontBase font,StrokeStyle stroke,PaintSource fill,double x,double y)
{
DrawText(text,font,stroke,fill,x,y,0);
}

internal void DrawText(string text,PDFFontBase font,StrokeStyle stroke,PaintSource fill,double x,double y,double width)
{
DrawText(text,font,stroke,fill,x,y,width,TextAlignment.TopLeft);
}

internal void DrawText(string text,PDFFontBase font,StrokeStyle stroke,PaintSource fill,double x,double y,double width,TextAlignment alignment)
{
// A null font, null text or empty text returns before any resource is created.
if(font==null||text==null||text=="")return;
// Resources are looked up on the container's own object and created when missing, so the font name
// used in the stream resolves.
PdfDictionary resources=graphicsContainer.GetPdfObject().GetDictionary().GetSubDictionary("/Resources",null);
if(resources==null)
{
resources=new PdfDictionary();
graphicsContainer.GetPdfObject().GetDictionary().SetDictionaryValue("/Resources",resources);
}
PdfDictionary fonts=resources.GetSubDictionary("/Font",null);
if(fonts==null)
{
fonts=new PdfDictionary();
resources.SetDictionaryValue("/Font",fonts);
}
if(stroke!=null&&stroke.Color!=null||fill!=null&&fill.Color!=null)
{
CurrentState().Update(content.GetStreamBuffer(),stroke,graphicsContainer);
CurrentState().Update(content.GetStreamBuffer(),fill,graphicsContainer);
}
font.AddGlyphWidths(text);
// The font object is replaced by whatever FindEquivalentFont returns for these resources, before
// the name is settled and registered.
font.SetFontObject(graphicsContainer.FindEquivalentFont(resources,font.GetFontObject()));
if(font.FontName=="")
{
// When there is no name yet, /ResName is set from the /BaseFont text, with a name made from a new
// GUID (32 upper-case hex digits after /Font_) passed as the alternative.
font.GetFontObject().GetDictionary().SetName("/ResName",font.GetFontObject().GetDictionary().GetObjectText("/BaseFont","/Font_"+System.Guid.NewGuid().ToString("N").ToUpper()));
}
fonts.SetStreamObject(font.FontName,font.GetFontObject());
int renderMode=TextLayoutHelper.GetPriority(stroke,fill);
byte[]encodedText=font.EncodeText(text);
// Alignment shifts x and y in place, so the written position already accounts for the width and
// the alignment.
TextLayoutHelper.AlignTextByString(text,font,alignment,ref x,ref y,width);
PdfWriter.WriteText(content.GetStreamBuffer(),encodedText,font.FontName,font.Size,renderMode,x,y,width);
}
internal void DrawFormXObject(PdfFormGraphics.FormXObject formXObject,double x,double y,double width,double height)
{
DrawFormXObject(formXObject,x,y,width,height,0,FlipOptions.None);
}

internal void DrawFormXObject(PdfFormGraphics.FormXObject formXObject,double x,double y,double width,double height,double rotation,FlipOptions flip)
{
if(formXObject==null)
{
throw new ArgumentNullException("formXObject","formXObject cannot be null");
}
// Checks the drawn size, because a zero would also make the scale factors below zero.
if(width==0)
{
throw new ArgumentOutOfRangeException("width","Form XObject width cannot be zero");
}
if(height==0)
{
throw new ArgumentOutOfRangeException("height","Form XObject height cannot be zero");
}
PdfDictionary resources=graphicsContainer.GetPdfObject().GetDictionary().GetSubDictionary("/Resources",null);
if(resources==null)
{
resources=new PdfDictionary();
graphicsContainer.GetPdfObject().GetDictionary().SetDictionaryValue("/Resources",resources);
}
PdfDictionary xObjects=resources.GetSubDictionary("/XObject",null);
if(xObjects==null)
{
xObjects=new PdfDictionary();
resources.SetDictionaryValue("/XObject",xObjects);
}
xObjects.SetStreamObject(formXObject.Name,formXObject.GetPdfObject());
// Each flip flag turns its axis factor to -1; otherwise the factor is 1.
int flipX=(flip&FlipOptions.FlipX)==FlipOptions.FlipX?-1:1;
int flipY=(flip&FlipOptions.FlipY)==FlipOptions.FlipY?-1:1;
// The scale maps the form's own size to the drawn size, so a 200-wide form drawn 50 wide gets
// 0.25.
PdfWriter.WriteImage(content.GetStreamBuffer(),formXObject.Name,x,y,width,height,rotation,width/formXObject.Width,height/formXObject.Height,flipX,flipY);
}
internal void DrawBarcode(PDFBarcode barcode,double x,double y)
{
barcode.Left=x;
barcode.Top=y;
// Position is set before AddElement and Render, so the barcode draws at x, y into this writer.
barcode.AddElement(this);
barcode.Render();
}
public override string ToString()
{
// Decodes the stream data and reads it as ASCII, which shows the written operators as text.
return(System.Text.Encoding.ASCII.GetString(content.GetDecodedData()));
}
}
}
