namespace BitSequences 
{
	/// <summary>
	/// Holds a name, type, size, PDF object and font; the constructor assigns none of
	/// them.
	/// </summary>
	internal class ObjectRecord 
	{
		private string name;
		private string type;
		private double size;
		private GARSALIX.Components.PDFEngine.PDFObjects.PDFCosObject cosObject;
		private App.Digest.FontResource state;
		
		public ObjectRecord() 
		{
		}
	}
}
