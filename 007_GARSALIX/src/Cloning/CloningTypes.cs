namespace Cloning
{
	internal enum SequenceKind
	{
		Seq0 = 0,
		Seq1 = 1,
		Seq2 = 2,
		Seq3 = 3,
		Seq4 = 4,
		Seq5 = 5,
	}

	internal interface ISequenceWriter
	{
		int Initialize();
		short WriteInt16();
		int WriteInt32();
		int WriteLength();
		int WriteFlag();
		void WriteValue(int value);
		byte WriteByte();
		void WriteBlock(byte[] buffer, int offset, int count);
	}
}
