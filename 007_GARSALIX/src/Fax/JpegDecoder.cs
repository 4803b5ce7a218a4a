using System.IO;
using BitMiracle.LibJpeg;

namespace Fax
{
	/// <summary>
	/// Decodes a DCT (JPEG) image to its raw component samples, as CMYK images need; the decoding
	/// is done by LibJpeg.NET. ReadSample gives the samples in order, pixel by pixel.
	/// </summary>
	internal class JpegDecoder
	{
		private byte[] data;
		private byte[] samples = new byte[0];
		private int position;
		private int componentCount;

		/// <summary>
		/// colorTransform is the /ColorTransform of the stream, -1 when it is not given; the
		/// library applies the transform the JPEG data itself declares.
		/// </summary>
		internal JpegDecoder(byte[] data, int colorTransform)
		{
			this.data = data;
		}

		internal int Width { get; private set; }

		internal int Height { get; private set; }

		internal void Decode()
		{
			using (JpegImage image = new JpegImage(new MemoryStream(data)))
			{
				Width = image.Width;
				Height = image.Height;
				int rowLength = image.Width * image.ComponentsPerSample;
				samples = new byte[rowLength * image.Height];
				for (int row = 0; row < image.Height; row++)
					System.Array.Copy(image.GetRow(row).ToBytes(), 0, samples, row * rowLength, rowLength);
				componentCount = image.ComponentsPerSample;
			}
			position = 0;
		}

		internal int GetComponentCount()
		{
			return componentCount;
		}

		internal double ReadSample()
		{
			return position < samples.Length ? samples[position++] : 0;
		}
	}
}
