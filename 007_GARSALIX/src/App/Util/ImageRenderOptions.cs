/*
 * Holds private image rendering settings, which only the constructor sets.
 */
namespace App.Util
{
	internal class ImageRenderOptions
	{
		private byte[] imageData;
		
		private int state;
		
		private int dataLength;
		
		private BitGrids.RuleDirection direction;
		
		private bool hasColorKeyMask;
		
		private bool invert;
		
		private bool interpolate;
		
		private bool isImageMask;
		
		private int resolutionX;
		
		private int resolutionY;
		
		public ImageRenderOptions()
		{
			// Direction starts as Forward and resolution as 96 on both axes; every other field
			// stays zero, false or null.
			this.direction = BitGrids.RuleDirection.Forward;
			this.resolutionX = 96;
			this.resolutionY = 96;
		}
	}
}
