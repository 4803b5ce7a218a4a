namespace Jpeg2000Specs
{
	/// <summary>
	/// The decoding specifications the component transform reads: the transform of each tile
	/// (jif) and the reversibility of each filter (jiv).
	/// </summary>
	internal class aaf
	{
		internal aae jif = new aae();
		internal aam jiv = new aam();
	}
}
