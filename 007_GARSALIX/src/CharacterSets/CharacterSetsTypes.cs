namespace CharacterSets
{
	/// <summary>
	/// There is no Kind9. A cast from 9 gives an unnamed value, and Enum.IsDefined returns false
	/// for it.
	/// </summary>
	internal enum VectorKind
	{
		Kind0 = 0,
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
		Kind5 = 5,
		Kind6 = 6,
		Kind7 = 7,
		Kind8 = 8,
		Kind10 = 10,
		Kind11 = 11,
		Kind12 = 12,
		Kind13 = 13,
		Kind14 = 14,
		Kind15 = 15,
		Kind16 = 16,
		Kind17 = 17,
		Kind18 = 18,
		Kind19 = 19,
	}

	internal enum VectorFlags
	{
		None = 0,
		Flag4096 = 4096,
		Flag8192 = 8192,
	}

	/// <summary>
	/// Code07, Code11 and Code17 are all 0, and Code10 and Code18 are both 1. A switch on these
	/// constants can therefore use only one name for each value.
	/// </summary>
	internal struct CharacterCodes
	{
		internal const int Code01 = 1651532643;
		internal const int Code02 = 1919251299;
		internal const int Code03 = 1667523942;
		internal const int Code04 = 1668246642;
		internal const int Code05 = 1668112752;
		internal const int Code06 = 1785737827;
		internal const int Code07 = 0;
		internal const int Code08 = 17;
		internal const int Code09 = 16;
		internal const int Code10 = 1;
		internal const int Code11 = 0;
		internal const int Code12 = 1919251300;
		internal const int Code13 = 1718909296;
		internal const int Code14 = 1785737760;
		internal const int Code15 = 1768449138;
		internal const int Code16 = 7;
		internal const int Code17 = 0;
		internal const int Code18 = 1;
		internal const int Code19 = 256;
		internal const int Code20 = 1685074537;
		internal const int Code21 = 1785737832;
		internal const int Code22 = 1783636000;
		internal const int Code23 = 1885564018;
		internal const int Code24 = 1920099697;
		internal const int Code25 = 1919251232;
		internal const int Code26 = 1970433056;
		internal const int Code27 = 1970628964;
		internal const int Code28 = 1969843814;
		internal const int Code29 = 1969451892;
		internal const int Code30 = 2020437024;
	}
}
