using System;
using BitGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Represents the EAN-128 (UCC-128) bar codes. You can control its behavior 
	/// using various properties.
	/// </summary>
	/// <remarks>
	/// The EAN-128 character set is comprised of the numbers 0-9 and uppercase and 
	/// lowercase ASCII characters. EAN-128 is able to encode all 128 ASCII characters as well 
	/// as 4 special control characters. The EAN-128's major advantage is its power to code special ASCII
	/// control characters and its self-hosting capability, and auto-detection of number-only data.
	/// To accomplish these features each symbol must be interpreted in three different ways 
	/// for each of the three code sets: A, B, and C. Therefore there are 103 start characters, 
	/// one for each code set, and three different stop characters.
	/// </remarks>
	public class PDFEAN128Barcode : PDFCode128Barcode
	{
		#region Declarations

		private string applicationIdentifier;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEAN128Barcode"/> class.
		/// </summary>
		/// <remarks>
		/// Use this form of the constructor to create a bar code and set its properties
		/// as needed later. You can later set the <see cref="PDFUnidimensionalBarcode.DisplayText"/> 
		/// property to define the data of the bar code. To display the bar code on a Web page 
		/// or in a PDF file, call one of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument.DrawBarcode(PDFUnidimensionalBarcode)">Draw</see> 
		/// methods of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument">PDFDocument</see> object.
		/// </remarks>
		public PDFEAN128Barcode()
		{
			// isMixedBarcode is set to false in every constructor, so the EAN-128 symbol keeps a
			// single code set however the base class would otherwise handle mixed data.
			isMixedBarcode = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEAN128Barcode"/> class.
		/// </summary>
		/// <param name="data">The data to be encoded in the bar code.</param>
		/// <param name="left">The position of the left edge of the bar code.</param>
		/// <param name="top">The position of the top edge of the bar code.</param>
		/// <remarks>
		/// Use this form of the constructor to directly set the data and coordinates of the 
		/// bar code in a single statement. You can then change other properties of the 
		/// bar code as needed later. To display the bar code on a Web page or in a 
		/// PDF file, call one of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument.DrawBarcode(PDFUnidimensionalBarcode)">Draw</see> 
		/// methods of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument">PDFDocument</see> object.
		/// </remarks>
		public PDFEAN128Barcode(string data, double left, double top)
			: base(data, left, top)
		{
			isMixedBarcode = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEAN128Barcode"/> class.
		/// </summary>
		/// <param name="data">The data to be encoded in the bar code.</param>
		/// <remarks>
		/// Use this form of the constructor to specify the data of the 
		/// bar code in a single statement. You can then change other properties of the 
		/// bar code as needed later. To display the bar code on a Web page or in a 
		/// PDF file, call one of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument.DrawBarcode(PDFUnidimensionalBarcode)">Draw</see> 
		/// methods of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument">PDFDocument</see> object.
		/// </remarks>
		public PDFEAN128Barcode(string data)
			: this(data, 0, 0)
		{
			isMixedBarcode = false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the Application Identifier to be encoded with the bar code.
		/// </summary>
		/// <value>The Application Identifier to be encoded with the bar code.</value>
		/// <remarks>
		/// The Application Identifier (AI) is an extension of the EAN-128 specifications. 
		/// It provides a method of specifying the content of a bar code. The AI can also specify
		/// how the content is formatted, animal, vegetable, mineral, weight in kilograms, etc.
		/// EAN International maintains a continually expanding central list of AIs. Common AIs 
		/// are Global Trade Item Numbers (GTIN) and Shipping Container Serial Numbers (SSCC).
		/// </remarks>
		public string ApplicationIdentifier
		{
			get
			{
				return applicationIdentifier;
			}
			set
			{
				applicationIdentifier = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Initializes the various lists based on EAN-128 specs.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize ();
			// The start symbol is character 253, which the table below maps to symbol value 104;
			// that is the Code 128 Start B character, so data is read in code set B from the first
			// symbol.
			startSymbol = (char)253;
			// Only the characters in this string are accepted as data. Characters 245, 246, 253
			// and 255 have patterns in the table but are left out here, so they can appear only as
			// characters the encoder inserts itself.
			allowedSymbols = " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
				@"[\]^_`abcdefghijklmnopqrstuvwxyz{|}~" + (char)127 + (char)240 + (char)241 + (char)242 + (char)243 +
				(char)244;
			// Each entry holds the character, its Code 128 symbol value (used in the check sum)
			// and its bar and space widths in modules, starting with a bar. Each pattern adds up
			// to 11 modules; for example, space is 2+1+2+2+2+2 = 11.
			barcodeSymbols[' '] = new BarcodeSymbol(' ', 0, new byte[] {2, 1, 2, 2, 2, 2});
			barcodeSymbols['!'] = new BarcodeSymbol('!', 1, new byte[] {2, 2, 2, 1, 2, 2});
			barcodeSymbols['"'] = new BarcodeSymbol('"', 2, new byte[] {2, 2, 2, 2, 2, 1});
			barcodeSymbols['#'] = new BarcodeSymbol('#', 3, new byte[] {1, 2, 1, 2, 2, 3});
			barcodeSymbols['$'] = new BarcodeSymbol('$', 4, new byte[] {1, 2, 1, 3, 2, 2});
			barcodeSymbols['%'] = new BarcodeSymbol('%', 5, new byte[] {1, 3, 1, 2, 2, 2});
			barcodeSymbols['&'] = new BarcodeSymbol('&', 6, new byte[] {1, 2, 2, 2, 1, 3});
			barcodeSymbols['\''] = new BarcodeSymbol('\'', 7, new byte[] {1, 2, 2, 3, 1, 2});
			barcodeSymbols['('] = new BarcodeSymbol('(', 8, new byte[] {1, 3, 2, 2, 1, 2});
			barcodeSymbols[')'] = new BarcodeSymbol(')', 9, new byte[] {2, 2, 1, 2, 1, 3});
			barcodeSymbols['*'] = new BarcodeSymbol('*', 10, new byte[] {2, 2, 1, 3, 1, 2});
			barcodeSymbols['+'] = new BarcodeSymbol('+', 11, new byte[] {2, 3, 1, 2, 1, 2});
			barcodeSymbols[','] = new BarcodeSymbol(',', 12, new byte[] {1, 1, 2, 2, 3, 2});
			barcodeSymbols['-'] = new BarcodeSymbol('-', 13, new byte[] {1, 2, 2, 1, 3, 2});
			barcodeSymbols['.'] = new BarcodeSymbol('.', 14, new byte[] {1, 2, 2, 2, 3, 1});
			barcodeSymbols['/'] = new BarcodeSymbol('/', 15, new byte[] {1, 1, 3, 2, 2, 2});
			barcodeSymbols['0'] = new BarcodeSymbol('0', 16, new byte[] {1, 2, 3, 1, 2, 2});
			barcodeSymbols['1'] = new BarcodeSymbol('1', 17, new byte[] {1, 2, 3, 2, 2, 1});
			barcodeSymbols['2'] = new BarcodeSymbol('2', 18, new byte[] {2, 2, 3, 2, 1, 1});
			barcodeSymbols['3'] = new BarcodeSymbol('3', 19, new byte[] {2, 2, 1, 1, 3, 2});
			barcodeSymbols['4'] = new BarcodeSymbol('4', 20, new byte[] {2, 2, 1, 2, 3, 1});
			barcodeSymbols['5'] = new BarcodeSymbol('5', 21, new byte[] {2, 1, 3, 2, 1, 2});
			barcodeSymbols['6'] = new BarcodeSymbol('6', 22, new byte[] {2, 2, 3, 1, 1, 2});
			barcodeSymbols['7'] = new BarcodeSymbol('7', 23, new byte[] {3, 1, 2, 1, 3, 1});
			barcodeSymbols['8'] = new BarcodeSymbol('8', 24, new byte[] {3, 1, 1, 2, 2, 2});
			barcodeSymbols['9'] = new BarcodeSymbol('9', 25, new byte[] {3, 2, 1, 1, 2, 2});
			barcodeSymbols[':'] = new BarcodeSymbol(':', 26, new byte[] {3, 2, 1, 2, 2, 1});
			barcodeSymbols[';'] = new BarcodeSymbol(';', 27, new byte[] {3, 1, 2, 2, 1, 2});
			barcodeSymbols['<'] = new BarcodeSymbol('<', 28, new byte[] {3, 2, 2, 1, 1, 2});
			barcodeSymbols['='] = new BarcodeSymbol('=', 29, new byte[] {3, 2, 2, 2, 1, 1});
			barcodeSymbols['>'] = new BarcodeSymbol('>', 30, new byte[] {2, 1, 2, 1, 2, 3});
			barcodeSymbols['?'] = new BarcodeSymbol('?', 31, new byte[] {2, 1, 2, 3, 2, 1});
			barcodeSymbols['@'] = new BarcodeSymbol('@', 32, new byte[] {2, 3, 2, 1, 2, 1});
			barcodeSymbols['A'] = new BarcodeSymbol('A', 33, new byte[] {1, 1, 1, 3, 2, 3});
			barcodeSymbols['B'] = new BarcodeSymbol('B', 34, new byte[] {1, 3, 1, 1, 2, 3});
			barcodeSymbols['C'] = new BarcodeSymbol('C', 35, new byte[] {1, 3, 1, 3, 2, 1});
			barcodeSymbols['D'] = new BarcodeSymbol('D',  36, new byte[] {1, 1, 2, 3, 1, 3});
			barcodeSymbols['E'] = new BarcodeSymbol('E', 37, new byte[] {1, 3, 2, 1, 1, 3});
			barcodeSymbols['F'] = new BarcodeSymbol('F', 38, new byte[] {1, 3, 2, 3, 1, 1});
			barcodeSymbols['G'] = new BarcodeSymbol('G', 39, new byte[] {2, 1, 1, 3, 1, 3});
			barcodeSymbols['H'] = new BarcodeSymbol('H', 40, new byte[] {2, 3, 1, 1, 1, 3});
			barcodeSymbols['I'] = new BarcodeSymbol('I', 41, new byte[] {2, 3, 1, 3, 1, 1});
			barcodeSymbols['J'] = new BarcodeSymbol('J', 42, new byte[] {1, 1, 2, 1, 3, 3});
			barcodeSymbols['K'] = new BarcodeSymbol('K', 43, new byte[] {1, 1, 2, 3, 3, 1});
			barcodeSymbols['L'] = new BarcodeSymbol('L', 44, new byte[] {1, 3, 2, 1, 3, 1});
			barcodeSymbols['M'] = new BarcodeSymbol('M', 45, new byte[] {1, 1, 3, 1, 2, 3});
			barcodeSymbols['N'] = new BarcodeSymbol('N', 46, new byte[] {1, 1, 3, 3, 2, 1});
			barcodeSymbols['O'] = new BarcodeSymbol('O', 47, new byte[] {1, 3, 3, 1, 2, 1});
			barcodeSymbols['P'] = new BarcodeSymbol('P', 48, new byte[] {3, 1, 3, 1, 2, 1});
			barcodeSymbols['Q'] = new BarcodeSymbol('Q', 49, new byte[] {2, 1, 1, 3, 3, 1});
			barcodeSymbols['R'] = new BarcodeSymbol('R', 50, new byte[] {2, 3, 1, 1, 3, 1});
			barcodeSymbols['S'] = new BarcodeSymbol('S', 51, new byte[] {2, 1, 3, 1, 1, 3});
			barcodeSymbols['T'] = new BarcodeSymbol('T', 52, new byte[] {2, 1, 3, 3, 1, 1});
			barcodeSymbols['U'] = new BarcodeSymbol('U', 53, new byte[] {2, 1, 3, 1, 3, 1});
			barcodeSymbols['V'] = new BarcodeSymbol('V', 54, new byte[] {3, 1, 1, 1, 2, 3});
			barcodeSymbols['W'] = new BarcodeSymbol('W', 55, new byte[] {3, 1, 1, 3, 2, 1});
			barcodeSymbols['X'] = new BarcodeSymbol('X', 56, new byte[] {3, 3, 1, 1, 2, 1});
			barcodeSymbols['Y'] = new BarcodeSymbol('Y', 57, new byte[] {3, 1, 2, 1, 1, 3});
			barcodeSymbols['Z'] = new BarcodeSymbol('Z', 58, new byte[] {3, 1, 2, 3, 1, 1});
			barcodeSymbols['['] = new BarcodeSymbol('[', 59, new byte[] {3, 3, 2, 1, 1, 1});
			barcodeSymbols['\\'] = new BarcodeSymbol('\\', 60, new byte[] {3, 1, 4, 1, 1, 1});
			barcodeSymbols[']'] = new BarcodeSymbol(']', 61, new byte[] {2, 2, 1, 4, 1, 1});
			barcodeSymbols['^'] = new BarcodeSymbol('^', 62, new byte[] {4, 3, 1, 1, 1, 1});
			barcodeSymbols['_'] = new BarcodeSymbol('_', 63, new byte[] {1, 1, 1, 2, 2, 4});
			barcodeSymbols['`'] = new BarcodeSymbol('`', 64, new byte[] {1, 1, 1, 4, 2, 2});
			barcodeSymbols['a'] = new BarcodeSymbol('a', 65, new byte[] {1, 2, 1, 1, 2, 4});
			barcodeSymbols['b'] = new BarcodeSymbol('b', 66, new byte[] {1, 2, 1, 4, 2, 1});
			barcodeSymbols['c'] = new BarcodeSymbol('c', 67, new byte[] {1, 4, 1, 1, 2, 2});
			barcodeSymbols['d'] = new BarcodeSymbol('d', 68, new byte[] {1, 4, 1, 2, 2, 1});
			barcodeSymbols['e'] = new BarcodeSymbol('e', 69, new byte[] {1, 1, 2, 2, 1, 4});
			barcodeSymbols['f'] = new BarcodeSymbol('f', 70, new byte[] {1, 1, 2, 4, 1, 2});
			barcodeSymbols['g'] = new BarcodeSymbol('g', 71, new byte[] {1, 2, 2, 1, 1, 4});
			barcodeSymbols['h'] = new BarcodeSymbol('h', 72, new byte[] {1, 2, 2, 4, 1, 1});
			barcodeSymbols['i'] = new BarcodeSymbol('i', 73, new byte[] {1, 4, 2, 1, 1, 2});
			barcodeSymbols['j'] = new BarcodeSymbol('j', 74, new byte[] {1, 4, 2, 2, 1, 1});
			barcodeSymbols['k'] = new BarcodeSymbol('k', 75, new byte[] {2, 4, 1, 2, 1, 1});
			barcodeSymbols['l'] = new BarcodeSymbol('l', 76, new byte[] {2, 2, 1, 1, 1, 4});
			barcodeSymbols['m'] = new BarcodeSymbol('m', 77, new byte[] {4, 1, 3, 1, 1, 1});
			barcodeSymbols['n'] = new BarcodeSymbol('n', 78, new byte[] {2, 4, 1, 1, 1, 2});
			barcodeSymbols['o'] = new BarcodeSymbol('o', 79, new byte[] {1, 3, 4, 1, 1, 1});
			barcodeSymbols['p'] = new BarcodeSymbol('p', 80, new byte[] {1, 1, 1, 2, 4, 2});
			barcodeSymbols['q'] = new BarcodeSymbol('q', 81, new byte[] {1, 2, 1, 1, 4, 2});
			barcodeSymbols['r'] = new BarcodeSymbol('r', 82, new byte[] {1, 2, 1, 2, 4, 1});
			barcodeSymbols['s'] = new BarcodeSymbol('s', 83, new byte[] {1, 1, 4, 2, 1, 2});
			barcodeSymbols['t'] = new BarcodeSymbol('t', 84, new byte[] {1, 2, 4, 1, 1, 2});
			barcodeSymbols['u'] = new BarcodeSymbol('u', 85, new byte[] {1, 2, 4, 2, 1, 1});
			barcodeSymbols['v'] = new BarcodeSymbol('v', 86, new byte[] {4, 1, 1, 2, 1, 2});
			barcodeSymbols['w'] = new BarcodeSymbol('w', 87, new byte[] {4, 2, 1, 1, 1, 2});
			barcodeSymbols['x'] = new BarcodeSymbol('x', 88, new byte[] {4, 2, 1, 2, 1, 1});
			barcodeSymbols['y'] = new BarcodeSymbol('y', 89, new byte[] {2, 1, 2, 1, 4, 1});
			barcodeSymbols['z'] = new BarcodeSymbol('z', 90, new byte[] {2, 1, 4, 1, 2, 1});
			barcodeSymbols['{'] = new BarcodeSymbol('{', 91, new byte[] {4, 1, 2, 1, 2, 1});
			barcodeSymbols['|'] = new BarcodeSymbol('|', 92, new byte[] {1, 1, 1, 1, 4, 3});
			barcodeSymbols['}'] = new BarcodeSymbol('}', 93, new byte[] {1, 1, 1, 3, 4, 1});
			barcodeSymbols['~'] = new BarcodeSymbol('~', 94, new byte[] {1, 3, 1, 1, 4, 1});
			// The control characters 240 to 246 are not in symbol-value order. Each one's value is
			// given explicitly, so the order of these lines does not matter, but every value has
			// to match the value the check sum expects.
			barcodeSymbols[(char)127] = new BarcodeSymbol((char)127, 95, new byte[] {1, 1, 4, 1, 1, 3});
			barcodeSymbols[(char)240] = new BarcodeSymbol((char)240, 102, new byte[] {4, 1, 1, 1, 3, 1});
			barcodeSymbols[(char)241] = new BarcodeSymbol((char)241, 97, new byte[] {4, 1, 1, 1, 1, 3});
			barcodeSymbols[(char)242] = new BarcodeSymbol((char)242, 96, new byte[] {1, 1, 4, 3, 1, 1});
			barcodeSymbols[(char)243] = new BarcodeSymbol((char)243, 100, new byte[] {1, 1, 4, 1, 3, 1});
			barcodeSymbols[(char)244] = new BarcodeSymbol((char)244, 98, new byte[] {4, 1, 1, 3, 1, 1});
			barcodeSymbols[(char)245] = new BarcodeSymbol((char)245, 99, new byte[] {1, 1, 3, 1, 4, 1});
			barcodeSymbols[(char)246] = new BarcodeSymbol((char)246, 101, new byte[] {3, 1, 1, 1, 4, 1});
			barcodeSymbols[(char)253] = new BarcodeSymbol((char)253, 104, new byte[] {2, 1, 1, 2, 1, 4});
			// The stop pattern has seven elements, 13 modules in all, including the final bar. Its
			// value of -1 keeps it out of the check sum.
			barcodeSymbols[(char)255] = new BarcodeSymbol((char)255, -1, new byte[] {2, 3, 3, 1, 1, 1, 2});
		}

		/// <summary>
		/// Determines the data to be encoded by prepending the application identifier to
		/// the unencoded, original data.
		/// </summary>
		/// <param name="originalData">A <see cref="System.String">String</see> value containing 
		/// the data to be encoded.</param>
		/// <returns>The data to encode in the barcode (the application identifier concatenated with the
		/// original data).</returns>
		protected override string GetDataToEncode(string originalData)
		{
			// Character 240 is placed in front of the application identifier and the data; in the
			// table it carries symbol value 102, which is FNC1 in Code 128, and it is what marks
			// the symbol as EAN-128 rather than plain Code 128.
			return (char)240 + applicationIdentifier + originalData;
		}

		/// <summary>
		/// Returns a string representing the human-readable portion of the barcode.
		/// </summary>
		/// <returns>A <see cref="System.String">String</see> value containing 
		/// human-readable portion of the barcode.</returns>
		protected override string GetBarcodeText()
		{
			string cs = "";
			if (displayCheckSum)
			{
				char[] chk = GetCheckSumSymbols();
				if (chk != null)
					cs = new string (chk[0], 1);
			}

			// The human-readable text puts the application identifier in parentheses and leaves
			// out the FNC1 character. Only the first check sum symbol is shown, and only when
			// displayCheckSum is set and a check sum exists.
			string bcText = "(" + applicationIdentifier + ")" + data + cs;
			return bcText;
		}

		/// <summary>
		/// Returns a string corresponding to all the symbols to be encoded (start symbol, stop symbol,
		/// human readable text, check sum digits, code set characters, double-use characters...)
		/// </summary>
		/// <returns>The list of symbols that comprise the barcode.</returns>
		protected override string GetBarcodeSymbols()
		{
			string ss =  (startSymbol != '\x0' && displayStartStopSymbols) ? 
				new string (startSymbol, 1) : "";
			string stopSymbol =  (this.stopSymbol != '\x0' && displayStartStopSymbols) ? 
				new string (this.stopSymbol, 1) : "";
			char[] cs = GetCheckSumSymbols();
			// This assumes GetCheckSumSymbols never returns null or an empty array here, although
			// GetBarcodeText guards against null.
			string checksum = new string (cs[0], 1);
			// The check sum is added to the data before GetDataToEncode runs, so the final order
			// is start, FNC1, application identifier, data, check sum, stop.
			return ss + GetDataToEncode(data + checksum) + stopSymbol;
		}
		#endregion
	}
}
