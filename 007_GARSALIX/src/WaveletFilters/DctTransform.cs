/*
 * Converts one line of double samples between two half-length sequences and one interleaved
 * sequence of n = numX + numY values. It scales the samples and then runs four passes that
 * alternate between even and odd positions, each adding a weighted sum of a sample's two
 * neighbours. TransformLine and InverseTransformLine are the object-typed TransformBase overrides;
 * they cast their arrays and hand off to ForwardTransform and InverseTransform, which hold all the
 * arithmetic. Each pass reads values written by the previous pass, so the passes must run in the
 * order shown.
 */
namespace WaveletFilters
{
	internal class DctTransform : TransformBase
	{
		[System.Runtime.CompilerServices.SpecialName]
		internal override int GetDataType() { return 4; }

		[System.Runtime.CompilerServices.SpecialName]
		internal override bool IsReversible() { return false; }

		/// <summary>
		/// Only the sum numX + numY is used. src supplies ceil(n/2) values for the even outputs and
		/// dst supplies floor(n/2) values for the odd ones. Results go into low, with even
		/// positions at lowOffset + 2k times lowStep and odd positions one lowStep after them. When
		/// n is 1, the src value is copied unchanged and no other pass touches it.
		/// </summary>
		internal void ForwardTransform(double[] src, int xoffset, int numX, int srcinc, double[] dst, int yoffset, int numY, int dstinc, double[] low, int lowOffset, int lowStep)
		{
			int num2 = numX + numY;
			int num3 = 2 * lowStep;
			int num4 = xoffset;
			int num5 = yoffset;
			int num6 = lowOffset;
			if (num2 > 1)
			{
				// At the left end only dst[0] is next to the first even position, so its weight is
				// doubled (0.887 is twice 0.4435), as if the missing neighbour equalled the
				// present one.
				low[num6] = src[num4] / 0.8128930926322937 - 0.8870137333869934 * dst[num5] / 1.2301740646362305;
			}
			else
			{
				low[num6] = src[num4];
			}
			num4 += srcinc;
			num5 += dstinc;
			num6 += num3;
			// Interior even positions, from 2 up to n - 2 (or n - 3 when n is odd), use both
			// neighbouring dst values. num counts output positions in steps of two.
			int num = 2;
			while (num < num2 - 1)
			{
				low[num6] = src[num4] / 0.8128930926322937 - 0.4435068666934967 * (dst[num5 - dstinc] + dst[num5]) / 1.2301740646362305;
				num6 += num3;
				num4 += srcinc;
				num5 += dstinc;
				num += 2;
			}
			// When n is odd and above 2, the last output is even and has only a left neighbour, so
			// the doubled weight is used again.
			if (num2 % 2 == 1 && num2 > 2)
			{
				low[num6] = src[num4] / 0.8128930926322937 - 0.8870137333869934 * dst[num5 - dstinc] / 1.2301740646362305;
			}
			// The second pass scales the odd positions' dst values and subtracts the even results
			// from the first pass on both sides, so it must follow that pass.
			num4 = xoffset;
			num5 = yoffset;
			num6 = lowOffset + lowStep;
			num = 1;
			while (num < num2 - 1)
			{
				low[num6] = dst[num5] / 1.2301740646362305 - 0.8829110860824585 * (low[num6 - lowStep] + low[num6 + lowStep]);
				num6 += num3;
				num5 += dstinc;
				num += 2;
				num4 += srcinc;
			}
			// When n is even, the last position is odd and has no right neighbour, so 1.7658
			// (twice 0.8829) multiplies the left neighbour alone.
			if (num2 % 2 == 0)
			{
				low[num6] = dst[num5] / 1.2301740646362305 - 1.765822172164917 * low[num6 - lowStep];
			}
			// The third pass adjusts even positions using the odd results. Subtracting a negative
			// constant adds 0.05298 times the neighbour sum, doubled to 0.10596 at an end with one
			// neighbour.
			num6 = lowOffset;
			if (num2 > 1)
			{
				low[num6] -= -0.10596023499965668 * low[num6 + lowStep];
			}
			num6 += num3;
			num = 2;
			while (num < num2 - 1)
			{
				low[num6] -= -0.05298011749982834 * (low[num6 - lowStep] + low[num6 + lowStep]);
				num6 += num3;
				num += 2;
			}
			if (num2 % 2 == 1 && num2 > 2)
			{
				low[num6] -= -0.10596023499965668 * low[num6 - lowStep];
			}
			// The fourth pass does the same for odd positions with 1.5861, doubled at the right
			// end when n is even. Example with n = 2, src = {1}, dst = {0}: low[0] = 1.2302, then
			// low[1] = -1.7658 times 1.2302 = -2.1723, then low[0] = 1.2302 - 0.10596 times 2.1723
			// = 1.0000, then low[1] = -2.1723 + 3.1723 = 1.0000.
			num6 = lowOffset + lowStep;
			num = 1;
			while (num < num2 - 1)
			{
				low[num6] -= -1.5861343145370483 * (low[num6 - lowStep] + low[num6 + lowStep]);
				num6 += num3;
				num += 2;
			}
			if (num2 % 2 == 0)
			{
				low[num6] -= -3.1722686290740967 * low[num6 - lowStep];
			}
		}

		/// <summary>
		/// The roles mirror ForwardTransform: dst supplies ceil(n/2) values for the even outputs
		/// and low supplies floor(n/2) values for the odd ones. Results are interleaved into src
		/// from srcOffset with step srcinc. The scaling divides low and dst in place, so the
		/// caller's input arrays are changed.
		/// </summary>
		internal void InverseTransform(double[] low, int lowOffset, int numX, int lowStep, double[] dst, int dstOffset, int numY, int dstinc, double[] src, int srcOffset, int srcinc)
		{
			int num2 = numX + numY;
			int num3 = 2 * srcinc;
			int num4 = lowOffset;
			int num5 = dstOffset;
			int num, num6;
			// When n is 1 there is no low value: the single dst value is halved instead of scaled,
			// and the later passes copy it to src unchanged.
			if (num2 != 1)
			{
				num = num2 >> 1;
				num6 = 0;
				while (num6 < num)
				{
					low[num4] /= 0.8128930926322937;
					dst[num5] /= 1.2301740646362305;
					num4 += lowStep;
					num5 += dstinc;
					num6++;
				}
				// When n is odd, dst holds one more value than low, so its extra last value gets
				// the same scaling.
				if (num2 % 2 == 1)
				{
					dst[num5] /= 1.2301740646362305;
				}
			}
			else
			{
				dst[dstOffset] /= 2;
			}
			num4 = lowOffset;
			num5 = dstOffset;
			num6 = srcOffset + srcinc;
			// Odd positions come first: each takes its low value less 0.4435 times the two dst
			// values around it. When n is even, the last odd position has dst only on its left, so
			// the weight doubles to 0.887.
			num = 1;
			while (num < num2 - 1)
			{
				src[num6] = low[num4] - 0.4435068666934967 * (dst[num5] + dst[num5 + dstinc]);
				num6 += num3;
				num4 += lowStep;
				num5 += dstinc;
				num += 2;
			}
			if (num2 % 2 == 0 && num2 > 1)
			{
				src[num6] = low[num4] - 0.8870137333869934 * dst[num5];
			}
			// Even positions then subtract 0.8829 times the odd results just written on each side,
			// doubled to 1.7658 at an end with one neighbour.
			num5 = dstOffset;
			num6 = srcOffset;
			if (num2 > 1)
			{
				src[num6] = dst[num5] - 1.765822172164917 * src[num6 + srcinc];
			}
			else
			{
				src[num6] = dst[num5];
			}
			num6 += num3;
			num5 += dstinc;
			num = 2;
			while (num < num2 - 1)
			{
				src[num6] = dst[num5] - 0.8829110860824585 * (src[num6 - srcinc] + src[num6 + srcinc]);
				num6 += num3;
				num5 += dstinc;
				num += 2;
			}
			if (num2 % 2 == 1 && num2 > 1)
			{
				src[num6] = dst[num5] - 1.765822172164917 * src[num6 - srcinc];
			}
			// The last two passes add 0.05298 times the neighbour sum to odd positions and 1.5861
			// times it to even positions, each doubled at an end with one neighbour.
			num6 = srcOffset + srcinc;
			num = 1;
			while (num < num2 - 1)
			{
				src[num6] -= -0.05298011749982834 * (src[num6 - srcinc] + src[num6 + srcinc]);
				num6 += num3;
				num += 2;
			}
			if (num2 % 2 == 0 && num2 > 1)
			{
				src[num6] -= -0.10596023499965668 * src[num6 - srcinc];
			}
			num6 = srcOffset;
			if (num2 > 1)
			{
				src[num6] -= -3.1722686290740967 * src[num6 + srcinc];
			}
			num6 += num3;
			num = 2;
			while (num < num2 - 1)
			{
				src[num6] -= -1.5861343145370483 * (src[num6 - srcinc] + src[num6 + srcinc]);
				num6 += num3;
				num += 2;
			}
			if (num2 % 2 == 1 && num2 > 1)
			{
				src[num6] -= -3.1722686290740967 * src[num6 - srcinc];
			}
		}

		/// <summary>
		/// If low, dst or src is not a double[], the cast throws InvalidCastException before any
		/// sample is read or written.
		/// </summary>
		internal override void TransformLine(object src, int xoffset, int numX, int srcinc, object dst, int yoffset, int numY, int dstinc, object low, int lowOffset, int lowStep)
		{
			ForwardTransform((double[])src, xoffset, numX, srcinc, (double[])dst, yoffset, numY, dstinc, (double[])low, lowOffset, lowStep);
		}

		internal override void InverseTransformLine(object low, int lowOffset, int numX, int lowStep, object dst, int dstOffset, int numY, int dstinc, object src, int srcOffset, int srcinc)
		{
			InverseTransform((double[])low, lowOffset, numX, lowStep, (double[])dst, dstOffset, numY, dstinc, (double[])src, srcOffset, srcinc);
		}

		public DctTransform()
		{
		}
	}
}
