namespace App.CharTables 
{
	using System.Runtime.CompilerServices;
	
	internal class CodeTableSet
	{
		private Encoding.Tables.HuffmanTable[] tables;
		
		protected CodeTableSet()
		{
			// Builds the only table: code length 2, start bytes are 00 00 and end bytes FF FF.
			Encoding.Tables.HuffmanTable table = new Encoding.Tables.HuffmanTable();
			table.SetCodeLength(2);
			byte[] lowBytes = new byte[2];
			table.SetStart(lowBytes);
			byte[] highBytes = new byte[] { 255, 255 };
			table.SetEnd(highBytes);
			table.ClearEntries();
			this.tables = new Encoding.Tables.HuffmanTable[] { table };
		}
	}
}
