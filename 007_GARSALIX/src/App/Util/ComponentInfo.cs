/*
 * Plain holder for one component's id, sampling factors and table indexes, with no logic.
 */
namespace App.Util
{
	class ComponentInfo
	{
		internal int componentId;

		internal int horizontalSampling;
		internal int verticalSampling;

		internal int quantizationIndex;

		internal int huffmanTableIndex;

		public ComponentInfo()
		{
		}
	}
}
