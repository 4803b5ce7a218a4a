/*
 * Marks a bare operator that carries no path, image or state.
 */
namespace PdfRendering
{
  internal class OpcodeOperation : OperatorContext
  {
    internal OpcodeOperation(Operator type)
    {
      Operator = type;
    }
  }
}
