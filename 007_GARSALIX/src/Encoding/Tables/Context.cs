/*
 * Shared decoding context for the filter stages. The constructor stores the options, writer and
 * frame reader before calling zvg, so zvg can use all three. The box-coder fields and header start
 * null.
 */
namespace Encoding.Tables
{
	using ColorSpaces;
	using Cloning;
	using BitSequences;
	
	internal partial class Context
	{
		private readonly ISequenceWriter writer;
		
		private HashCoder hashes;
		
		private ListCoder lists;
		
		private App.Buffering.TableCoder tables;
		
		private HeaderInfo header;
		
		private CodeCache codes;
		
		internal FrameReader Source;
		
		internal nx Options;
		
		internal static readonly string LineSeparator = System.Environment.NewLine;
		internal Context(ISequenceWriter param0, FrameReader param1, nx param2)
		{
			Options = param2;
			writer = param0;
			Source = param1;
			zvg();
		}
	}
}
