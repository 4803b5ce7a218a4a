/*
 * Turns a raw content-stream token into its OperatorType by exact string comparison against the
 * content operator names, so callers can switch on an enum value rather than on byte text.
 */
namespace ViewerRendering
{
	internal static class OperatorResolver
	{
		/// <summary>
		/// The operator a token spells, case-sensitive; any other token gives UnknownOp.
		/// </summary>
		internal static OperatorType GetOperatorType(byte[] token)
		{
			// A null token is treated as unknown here, because the decoding step would throw on
			// null.
			if (token == null)
				return OperatorType.UnknownOp;
			// ASCII decoding turns any byte above 127 into '?', so such tokens never match a case
			// and fall to UnknownOp; an empty token gives an empty string, which is also unknown.
			switch (System.Text.Encoding.ASCII.GetString(token))
			{
				// Upper- and lower-case pairs such as b/B, cs/CS and k/K are distinct operators,
				// so each casing has its own case.
				case "b": return OperatorType.b;
				// Operator names containing '*' map to members with a Star suffix, since '*'
				// cannot appear in an identifier.
				case "b*": return OperatorType.bStar;
				case "B": return OperatorType.B;
				case "B*": return OperatorType.BStar;
				case "BDC": return OperatorType.BDC;
				case "BI": return OperatorType.BI;
				case "BMC": return OperatorType.BMC;
				case "BT": return OperatorType.BT;
				case "c": return OperatorType.c;
				case "cm": return OperatorType.cm;
				case "CS": return OperatorType.CS;
				case "cs": return OperatorType.cs;
				case "d": return OperatorType.d;
				case "Do": return OperatorType.Do;
				case "EI": return OperatorType.EI;
				case "EMC": return OperatorType.EMC;
				case "ET": return OperatorType.ET;
				case "f": return OperatorType.f;
				case "f*": return OperatorType.fStar;
				case "G": return OperatorType.G;
				case "g": return OperatorType.g;
				case "gs": return OperatorType.gs;
				case "h": return OperatorType.h;
				case "ID": return OperatorType.ID;
				case "j": return OperatorType.j;
				case "J": return OperatorType.J;
				case "K": return OperatorType.K;
				case "k": return OperatorType.k;
				case "l": return OperatorType.l;
				case "m": return OperatorType.m;
				case "M": return OperatorType.M;
				case "n": return OperatorType.n;
				case "q": return OperatorType.q;
				case "Q": return OperatorType.Q;
				case "re": return OperatorType.re;
				case "RG": return OperatorType.RG;
				case "rg": return OperatorType.rg;
				case "s": return OperatorType.s;
				case "S": return OperatorType.S;
				case "SC": return OperatorType.SC;
				case "sc": return OperatorType.sc;
				case "SCN": return OperatorType.SCN;
				case "scn": return OperatorType.scn;
				case "sh": return OperatorType.sh;
				case "T*": return OperatorType.TStar;
				case "Tc": return OperatorType.Tc;
				case "Td": return OperatorType.Td;
				case "TD": return OperatorType.TD;
				case "Tf": return OperatorType.Tf;
				case "Tj": return OperatorType.Tj;
				case "TJ": return OperatorType.TJ;
				case "TL": return OperatorType.TL;
				case "Tm": return OperatorType.Tm;
				case "Tr": return OperatorType.Tr;
				case "Ts": return OperatorType.Ts;
				case "Tw": return OperatorType.Tw;
				case "Tz": return OperatorType.Tz;
				// The quote and double-quote operators map to Tnl and Tnls, because punctuation
				// cannot be an enum member name.
				case "'": return OperatorType.Tnl;
				case "\"": return OperatorType.Tnls;
				case "v": return OperatorType.v;
				case "w": return OperatorType.w;
				case "W": return OperatorType.W;
				case "W*": return OperatorType.WStar;
				case "y": return OperatorType.y;
				default: return OperatorType.UnknownOp;
			}
		}
	}
}
