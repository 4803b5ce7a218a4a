using System.Drawing.Drawing2D;

namespace PdfRendering
{
  /// <summary>
  /// A path drawn or clipped with a graphics state.
  /// </summary>
  internal class PathOperation : OperatorContext
  {
    private GraphicsPath m_path;
    private PdfGraphicsState m_state;
    
    internal PathOperation()
    {}

    internal PathOperation(Operator type, GraphicsPath path, PdfGraphicsState state)
    {
      Operator = type;
      this.m_path=path;
      this.m_state = state;
    }

  	// The path that we are drawing with the specified attributes
    internal GraphicsPath Path{get{return this.m_path;}}
    // the graphics state the path is drawn with
    internal PdfGraphicsState State{get{return this.m_state;}}

    #region IDisposable Members

    protected override void DisposeResources()
    {
      if(this.m_path!=null) 
        this.m_path.Dispose();
    }

    #endregion
  }
}
