using System.IO;
using GARSALIX.Components.PDF4NET.Graphics;

namespace App.Digest
{
	/// <summary>
	/// Content operators that the PDF4NET appearances and page backgrounds write: device colours,
	/// line width, a clip rectangle in PDF space and an artifact section.
	/// </summary>
	internal static partial class ColorSpaceInfo
	{
		private static string DeviceColorSpaceName(PDFDeviceColor color)
		{
			switch (color.GetComponents().Length)
			{
				case 1: return "/DeviceGray";
				case 4: return "/DeviceCMYK";
				default: return "/DeviceRGB";
			}
		}

		internal static void SetNonStrokingColorSpace(Stream stream, PDFDeviceColor color)
		{
			Write(stream, DeviceColorSpaceName(color) + " cs\n");
		}

		internal static void SetNonStrokingColor(Stream stream, PDFDeviceColor color)
		{
			WriteOperator(stream, "sc", color.GetComponents());
		}

		internal static void SetStrokingColorSpace(Stream stream, PDFDeviceColor color)
		{
			Write(stream, DeviceColorSpaceName(color) + " CS\n");
		}

		internal static void SetStrokingColor(Stream stream, PDFDeviceColor color)
		{
			WriteOperator(stream, "SC", color.GetComponents());
		}

		internal static void SetLineWidth(Stream stream, double width)
		{
			WriteOperator(stream, "w", width);
		}

		/// <summary>
		/// Clips to the box given by its corners in the space in force (no canvas setup).
		/// </summary>
		internal static void WriteClipRectangle(Stream stream, double llx, double lly, double urx, double ury, double orientation)
		{
			WriteRectangle(stream, llx, lly, urx - llx, ury - lly, orientation);
			ClipNonZero(stream);
		}

		/// <summary>
		/// Opens a section that is not page content (an artifact) and saves the graphics state, so
		/// that the clip and transforms inside it end with EndMarkedContent.
		/// </summary>
		internal static void BeginMarkedContent(Stream stream)
		{
			Write(stream, "/Artifact BMC\nq\n");
		}

		internal static void EndMarkedContent(Stream stream)
		{
			Write(stream, "Q\nEMC\n");
		}
	}
}
