/*
 * Once the base filter is built, scans every component's Scale and Offset and throws unless the
 * largest Scale and the largest Offset are each 1 or 2.
 */
namespace App.Internals
{
	using System;
	using ColorSpaceModels;
	
	internal class ValidatingFilter : FilterBase
	{
		protected internal ValidatingFilter(App.Buffering.IPointCalculator param0, Encoding.Tables.Context param1) : base(param0, param1)
		{
			int a = param0.Scale(0);
			int b = param0.Offset(0);
			int c = a;
			int d = b;
			// Component 0 seeds the extremes, so the loop starts at 1; it is bounded by Size as
			// the base constructor leaves it.
			for (int e = 1; e < this.Size; e++)
			{
				a = Math.Min(a, param0.Scale(e));
				b = Math.Min(b, param0.Offset(e));
				c = Math.Max(c, param0.Scale(e));
				d = Math.Max(d, param0.Offset(e));
			}
			// For example, a largest Scale of 2 and a largest Offset of 1 return; a largest Scale
			// of 4 falls through to the throw.
			if (c == 1 || c == 2)
			{
				switch (d)
				{
					case 1:
					case 2:
						return;

					default:
						break;
				}
			}
			throw new Exception();
		}
	}
}
