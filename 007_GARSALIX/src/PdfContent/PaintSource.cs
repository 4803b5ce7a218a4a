/*
 * Holds one PDFColor for filling; the parameterless constructor starts with RGB 255, 255, 255.
 */
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
namespace PdfContent
{
internal class PaintSource
{
protected PDFColor color;
public PaintSource ():this(new PDFRgbColor (255,255,255))
{
}
public PaintSource (PDFColor initialColor){
color=initialColor;
}
public virtual PDFColor Color{get{return color;}}
}
}
