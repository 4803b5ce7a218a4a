/*
 * Turns the barcode's data bytes into PDF417 codewords and draws them as bars. GetCompactedData
 * picks text, byte or numeric compaction from CompactionMode. Text compaction maps each byte to a
 * submode value through the four character tables and then packs pairs of values into codewords.
 * ValidateBarcode compares the compacted length, plus error correction and an optional length
 * codeword, against rows times columns taken from virtual methods whose base versions return fixed
 * defaults; IsValid and GetMaxDataLength are built on it. GetCodewordsStream lays out length,
 * data, padding and correction values computed modulo 929 in a grid-sized array, and
 * GetCodewordBars and RenderCodeword turn a 17-bit pattern into filled rectangles.
 */
using System;
using System.Text;
using GARSALIX.Components.PDF4NET.Graphics;
using System.Collections;
using System.IO;
using GARSALIX.Components.PDF4NET;
using Bits;
using PDF417DataCompactionMode = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.PDF417DataCompactionMode;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Base class for PDF417 barcodes types.
	/// </summary>
	public abstract class PDFBasePDF417Barcode : PDFBidimensionalBarcode
	{
		#region Fields

		/// <summary>
		/// Maximum number of data codewords supported by the PDF417 barcode.
		/// </summary>
		protected internal static short MaxDataCodewords = 929;

		/// <summary>
		/// Number used in the polynom division in the Reed-Salomon algorithm.
		/// </summary>
		[CLSCompliant(false)]
		protected internal static short PrimeModulusPolynomial = 929;

		/// <summary>
		/// PDF417 Byte Shift Mode.
		/// </summary>
		[CLSCompliant(false)]
		protected internal static short ByteShiftMode = 913;

		/// <summary>
		/// PDF417 Byte Shift.
		/// </summary>
		[CLSCompliant(false)]
		protected internal static byte ByteShift = unchecked((byte)913);

		/// <summary>
		/// Pad character.
		/// </summary>
		protected internal static byte PadValue = 29;

		/// <summary>
		/// Lower latch character.
		/// </summary>
		protected internal static byte LowerLatch = 27;

		/// <summary>
		/// Mixed latch character.
		/// </summary>
		protected internal static byte MixedLatch = 28;

		/// <summary>
		/// Punctuation shift character.
		/// </summary>
		protected internal static byte PunctuationShift = 29;

		/// <summary>
		/// Alpha shift character.
		/// </summary>
		protected internal static byte AlphaShift = 27;

		/// <summary>
		/// Mixed alpha latch character.
		/// </summary>
		protected internal static byte MixedAlphaLatch = 28;

		/// <summary>
		/// Puctuation alpha latch character.
		/// </summary>
		protected internal static byte PunctuationAlphaLatch = 29;

		/// <summary>
		/// All characters of the alpha submode.
		/// </summary>
		protected internal static byte[] alphaModeChars = new byte[27] {
			65,66,67,68,69,70,71,72,73,74,75,76,77,78,79,80,81,82,83,84,85,86,87,88,89,90,32
		};

		/// <summary>
		/// All characters of the lower submode.
		/// </summary>
		protected internal static byte[] lowerModeChars = new byte[27] {
			97,98,99,100,101,102,103,104,105,106,107,108,109,110,111,112,113,114,115,116,117,118,119,120,121,122,32
		};

		/// <summary>
		/// All characters of the mixed submode. Value 25 latches to punctuation: its slot repeats '^',
		/// so no character is given it.
		/// </summary>
		protected internal static byte[] mixedModeChars = new byte[27] {
			48,49,50,51,52,53,54,55,56,57,38,13,9,44,58,35,45,46,36,47,43,37,42,61,94,94,32
		};

		/// <summary>
		/// All characters of the punctuation submode.
		/// </summary>
		protected internal static byte[] punctuationModeChars = new byte[29] {
			59,60,62,64,91,92,93,95,96,126,33,13,9,44,58,10,45,46,36,47,34,124,42,40,41,63,123,125,39
		};

		/// <summary>
		/// All clusters used when rendering a PDF417 barcode.
		/// </summary>
		protected internal static int[][] clusters = new int[3][] {
			new int[] { 
				120256, 125680, 128380, 120032, 125560, 128318, 108736, 119920, 108640, 86080, 108592, 86048, 110016, 120560, 125820, 109792,
				120440, 125758, 88256, 109680, 88160, 89536, 110320, 120700, 89312, 110200, 120638, 89200, 110140, 89840, 110460, 89720,
				110398, 89980, 128506, 119520, 125304, 128190, 107712, 119408, 125244, 107616, 119352, 84032, 107568, 119324, 84000, 107544,
				83984, 108256, 119672, 125374, 85184, 108144, 119612, 85088, 108088, 119582, 85040, 108060, 85728, 108408, 119742, 85616,
				108348, 85560, 108318, 85880, 108478, 85820, 85790, 107200, 119152, 125116, 107104, 119096, 125086, 83008, 107056, 119068,
				82976, 107032, 82960, 82952, 83648, 107376, 119228, 83552, 107320, 119198, 83504, 107292, 83480, 83468, 83824, 107452,
				83768, 107422, 83740, 83900, 106848, 118968, 125022, 82496, 106800, 118940, 82464, 106776, 118926, 82448, 106764, 82440,
				106758, 82784, 106936, 119006, 82736, 106908, 82712, 106894, 82700, 82694, 106974, 82830, 82240, 106672, 118876, 82208,
				106648, 118862, 82192, 106636, 82184, 106630, 82180, 82352, 82328, 82316, 82080, 118830, 106572, 106566, 82050, 117472,
				124280, 127678, 103616, 117360, 124220, 103520, 117304, 124190, 75840, 103472, 75808, 104160, 117624, 124350, 76992, 104048,
				117564, 76896, 103992, 76848, 76824, 77536, 104312, 117694, 77424, 104252, 77368, 77340, 77688, 104382, 77628, 77758,
				121536, 126320, 128700, 121440, 126264, 128670, 111680, 121392, 126236, 111648, 121368, 126222, 111632, 121356, 103104, 117104,
				124092, 112320, 103008, 117048, 124062, 112224, 121656, 126366, 93248, 74784, 102936, 117006, 93216, 112152, 93200, 75456,
				103280, 117180, 93888, 75360, 103224, 117150, 93792, 112440, 121758, 93744, 75288, 93720, 75632, 103356, 94064, 75576,
				103326, 94008, 112542, 93980, 75708, 94140, 75678, 94110, 121184, 126136, 128606, 111168, 121136, 126108, 111136, 121112,
				126094, 111120, 121100, 111112, 111108, 102752, 116920, 123998, 111456, 102704, 116892, 91712, 74272, 121244, 116878, 91680,
				74256, 102668, 91664, 111372, 102662, 74244, 74592, 102840, 116958, 92000, 74544, 102812, 91952, 111516, 102798, 91928,
				74508, 74502, 74680, 102878, 92088, 74652, 92060, 74638, 92046, 92126, 110912, 121008, 126044, 110880, 120984, 126030,
				110864, 120972, 110856, 120966, 110852, 110850, 74048, 102576, 116828, 90944, 74016, 102552, 116814, 90912, 111000, 121038,
				90896, 73992, 102534, 90888, 110982, 90884, 74160, 102620, 91056, 74136, 102606, 91032, 111054, 91020, 74118, 91014,
				91100, 91086, 110752, 120920, 125998, 110736, 120908, 110728, 120902, 110724, 110722, 73888, 102488, 116782, 90528, 73872,
				102476, 90512, 110796, 102470, 90504, 73860, 90500, 73858, 73944, 90584, 90572, 90566, 120876, 120870, 110658, 102444,
				73800, 90312, 90308, 90306, 101056, 116080, 123580, 100960, 116024, 70720, 100912, 115996, 70688, 100888, 70672, 70664,
				71360, 101232, 116156, 71264, 101176, 116126, 71216, 101148, 71192, 71180, 71536, 101308, 71480, 101278, 71452, 71612,
				71582, 118112, 124600, 127838, 105024, 118064, 124572, 104992, 118040, 124558, 104976, 118028, 104968, 118022, 100704, 115896,
				123486, 105312, 100656, 115868, 79424, 70176, 118172, 115854, 79392, 105240, 100620, 79376, 70152, 79368, 70496, 100792,
				115934, 79712, 70448, 118238, 79664, 105372, 100750, 79640, 70412, 79628, 70584, 100830, 79800, 70556, 79772, 70542,
				70622, 79838, 122176, 126640, 128860, 122144, 126616, 128846, 122128, 126604, 122120, 126598, 122116, 104768, 117936, 124508,
				113472, 104736, 126684, 124494, 113440, 122264, 126670, 113424, 104712, 117894, 113416, 122246, 104706, 69952, 100528, 115804,
				78656, 69920, 100504, 115790, 96064, 78624, 104856, 117966, 96032, 113560, 122318, 100486, 96016, 78600, 104838, 96008,
				69890, 70064, 100572, 78768, 70040, 100558, 96176, 78744, 104910, 96152, 113614, 70022, 78726, 70108, 78812, 70094,
				96220, 78798, 122016, 126552, 128814, 122000, 126540, 121992, 126534, 121988, 121986, 104608, 117848, 124462, 113056, 104592,
				126574, 113040, 122060, 117830, 113032, 104580, 113028, 104578, 113026, 69792, 100440, 115758, 78240, 69776, 100428, 95136,
				78224, 104652, 100422, 95120, 113100, 69764, 95112, 78212, 69762, 78210, 69848, 100462, 78296, 69836, 95192, 78284,
				69830, 95180, 78278, 69870, 95214, 121936, 126508, 121928, 126502, 121924, 121922, 104528, 117804, 112848, 104520, 117798,
				112840, 121958, 112836, 104514, 112834, 69712, 100396, 78032, 69704, 100390, 94672, 78024, 104550, 94664, 112870, 69698,
				94660, 78018, 94658, 78060, 94700, 94694, 126486, 121890, 117782, 104484, 104482, 69672, 77928, 94440, 69666, 77922,
				99680, 68160, 99632, 68128, 99608, 115342, 68112, 99596, 68104, 99590, 68448, 99768, 115422, 68400, 99740, 68376,
				99726, 68364, 68358, 68536, 99806, 68508, 68494, 68574, 101696, 116400, 123740, 101664, 116376, 101648, 116364, 101640,
				116358, 101636, 67904, 99504, 115292, 72512, 67872, 116444, 115278, 72480, 101784, 116430, 72464, 67848, 99462, 72456,
				101766, 67842, 68016, 99548, 72624, 67992, 99534, 72600, 101838, 72588, 67974, 68060, 72668, 68046, 72654, 118432,
				124760, 127918, 118416, 124748, 118408, 124742, 118404, 118402, 101536, 116312, 105888, 101520, 116300, 105872, 118476, 116294,
				105864, 101508, 105860, 101506, 105858, 67744, 99416, 72096, 67728, 116334, 80800, 72080, 101580, 99398, 80784, 105932,
				67716, 80776, 72068, 67714, 72066, 67800, 99438, 72152, 67788, 80856, 72140, 67782, 80844, 72134, 67822, 72174,
				80878, 126800, 128940, 126792, 128934, 126788, 126786, 118352, 124716, 122576, 126828, 124710, 122568, 126822, 122564, 118338,
				122562, 101456, 116268, 105680, 101448, 116262, 114128, 105672, 118374, 114120, 122598, 101442, 114116, 105666, 114114, 67664,
				99372, 71888, 67656, 99366, 80336, 71880, 101478, 97232, 80328, 105702, 67650, 97224, 114150, 71874, 97220, 67692,
				71916, 67686, 80364, 71910, 97260, 80358, 97254, 126760, 128918, 126756, 126754, 118312, 124694, 122472, 126774, 122468,
				118306, 122466, 101416, 116246, 105576, 101412, 113896, 105572, 101410, 113892, 105570, 113890, 67624, 99350, 71784, 101430,
				80104, 71780, 67618, 96744, 80100, 71778, 96740, 80098, 96738, 71798, 96758, 126738, 122420, 122418, 105524, 113780,
				113778, 71732, 79988, 96500, 96498, 66880, 66848, 98968, 66832, 66824, 66820, 66992, 66968, 66956, 66950, 67036,
				67022, 100000, 99984, 115532, 99976, 115526, 99972, 99970, 66720, 98904, 69024, 100056, 98892, 69008, 100044, 69000,
				100038, 68996, 66690, 68994, 66776, 98926, 69080, 100078, 69068, 66758, 69062, 66798, 69102, 116560, 116552, 116548,
				116546, 99920, 102096, 116588, 115494, 102088, 116582, 102084, 99906, 102082, 66640, 68816, 66632, 98854, 73168, 68808,
				66628, 73160, 68804, 66626, 73156, 68802, 66668, 68844, 66662, 73196, 68838, 73190, 124840, 124836, 124834, 116520,
				118632, 124854, 118628, 116514, 118626, 99880, 115478, 101992, 116534, 106216, 101988, 99874, 106212, 101986, 106210, 66600,
				98838, 68712, 99894, 72936, 68708, 66594, 81384, 72932, 68706, 81380, 72930, 66614, 68726, 72950, 81398, 128980,
				128978, 124820, 126900, 124818, 126898, 116500, 118580, 116498, 122740, 118578, 122738, 99860, 101940, 99858, 106100, 101938,
				114420
			},  

			new int[] {
				128352, 129720, 125504, 128304, 129692, 125472, 128280, 129678, 125456, 128268, 125448, 128262, 125444, 125792, 128440, 129758,
				120384, 125744, 128412, 120352, 125720, 128398, 120336, 125708, 120328, 125702, 120324, 120672, 125880, 128478, 110144, 120624,
				125852, 110112, 120600, 125838, 110096, 120588, 110088, 120582, 110084, 110432, 120760, 125918, 89664, 110384, 120732, 89632,
				110360, 120718, 89616, 110348, 89608, 110342, 89952, 110520, 120798, 89904, 110492, 89880, 110478, 89868, 90040, 110558,
				90012, 89998, 125248, 128176, 129628, 125216, 128152, 129614, 125200, 128140, 125192, 128134, 125188, 125186, 119616, 125360,
				128220, 119584, 125336, 128206, 119568, 125324, 119560, 125318, 119556, 119554, 108352, 119728, 125404, 108320, 119704, 125390,
				108304, 119692, 108296, 119686, 108292, 108290, 85824, 108464, 119772, 85792, 108440, 119758, 85776, 108428, 85768, 108422,
				85764, 85936, 108508, 85912, 108494, 85900, 85894, 85980, 85966, 125088, 128088, 129582, 125072, 128076, 125064, 128070,
				125060, 125058, 119200, 125144, 128110, 119184, 125132, 119176, 125126, 119172, 119170, 107424, 119256, 125166, 107408, 119244,
				107400, 119238, 107396, 107394, 83872, 107480, 119278, 83856, 107468, 83848, 107462, 83844, 83842, 83928, 107502, 83916,
				83910, 83950, 125008, 128044, 125000, 128038, 124996, 124994, 118992, 125036, 118984, 125030, 118980, 118978, 106960, 119020,
				106952, 119014, 106948, 106946, 82896, 106988, 82888, 106982, 82884, 82882, 82924, 82918, 124968, 128022, 124964, 124962,
				118888, 124982, 118884, 118882, 106728, 118902, 106724, 106722, 82408, 106742, 82404, 82402, 124948, 124946, 118836, 118834,
				106612, 106610, 124224, 127664, 129372, 124192, 127640, 129358, 124176, 127628, 124168, 127622, 124164, 124162, 117568, 124336,
				127708, 117536, 124312, 127694, 117520, 124300, 117512, 124294, 117508, 117506, 104256, 117680, 124380, 104224, 117656, 124366,
				104208, 117644, 104200, 117638, 104196, 104194, 77632, 104368, 117724, 77600, 104344, 117710, 77584, 104332, 77576, 104326,
				77572, 77744, 104412, 77720, 104398, 77708, 77702, 77788, 77774, 128672, 129880, 93168, 128656, 129868, 92664, 128648,
				129862, 92412, 128644, 128642, 124064, 127576, 129326, 126368, 124048, 129902, 126352, 128716, 127558, 126344, 124036, 126340,
				124034, 126338, 117152, 124120, 127598, 121760, 117136, 124108, 121744, 126412, 124102, 121736, 117124, 121732, 117122, 121730,
				103328, 117208, 124142, 112544, 103312, 117196, 112528, 121804, 117190, 112520, 103300, 112516, 103298, 112514, 75680, 103384,
				117230, 94112, 75664, 103372, 94096, 112588, 103366, 94088, 75652, 94084, 75650, 75736, 103406, 94168, 75724, 94156,
				75718, 94150, 75758, 128592, 129836, 91640, 128584, 129830, 91388, 128580, 91262, 128578, 123984, 127532, 126160, 123976,
				127526, 126152, 128614, 126148, 123970, 126146, 116944, 124012, 121296, 116936, 124006, 121288, 126182, 121284, 116930, 121282,
				102864, 116972, 111568, 102856, 116966, 111560, 121318, 111556, 102850, 111554, 74704, 102892, 92112, 74696, 102886, 92104,
				111590, 92100, 74690, 92098, 74732, 92140, 74726, 92134, 128552, 129814, 90876, 128548, 90750, 128546, 123944, 127510,
				126056, 128566, 126052, 123938, 126050, 116840, 123958, 121064, 116836, 121060, 116834, 121058, 102632, 116854, 111080, 121078,
				111076, 102626, 111074, 74216, 102646, 91112, 74212, 91108, 74210, 91106, 74230, 91126, 128532, 90494, 128530, 123924,
				126004, 123922, 126002, 116788, 120948, 116786, 120946, 102516, 110836, 102514, 110834, 73972, 90612, 73970, 90610, 128522,
				123914, 125978, 116762, 120890, 102458, 110714, 123552, 127320, 129198, 123536, 127308, 123528, 127302, 123524, 123522, 116128,
				123608, 127342, 116112, 123596, 116104, 123590, 116100, 116098, 101280, 116184, 123630, 101264, 116172, 101256, 116166, 101252,
				101250, 71584, 101336, 116206, 71568, 101324, 71560, 101318, 71556, 71554, 71640, 101358, 71628, 71622, 71662, 127824,
				129452, 79352, 127816, 129446, 79100, 127812, 78974, 127810, 123472, 127276, 124624, 123464, 127270, 124616, 127846, 124612,
				123458, 124610, 115920, 123500, 118224, 115912, 123494, 118216, 124646, 118212, 115906, 118210, 100816, 115948, 105424, 100808,
				115942, 105416, 118246, 105412, 100802, 105410, 70608, 100844, 79824, 70600, 100838, 79816, 105446, 79812, 70594, 79810,
				70636, 79852, 70630, 79846, 129960, 95728, 113404, 129956, 95480, 113278, 129954, 95356, 95294, 127784, 129430, 78588,
				128872, 129974, 95996, 78462, 128868, 127778, 95870, 128866, 123432, 127254, 124520, 123428, 126696, 128886, 123426, 126692,
				124514, 126690, 115816, 123446, 117992, 115812, 122344, 117988, 115810, 122340, 117986, 122338, 100584, 115830, 104936, 100580,
				113640, 104932, 100578, 113636, 104930, 113634, 70120, 100598, 78824, 70116, 96232, 78820, 70114, 96228, 78818, 96226,
				70134, 78838, 129940, 94968, 113022, 129938, 94844, 94782, 127764, 78206, 128820, 127762, 95102, 128818, 123412, 124468,
				123410, 126580, 124466, 126578, 115764, 117876, 115762, 122100, 117874, 122098, 100468, 104692, 100466, 113140, 104690, 113138,
				69876, 78324, 69874, 95220, 78322, 95218, 129930, 94588, 94526, 127754, 128794, 123402, 124442, 126522, 115738, 117818,
				121978, 100410, 104570, 112890, 69754, 78074, 94714, 94398, 123216, 127148, 123208, 127142, 123204, 123202, 115408, 123244,
				115400, 123238, 115396, 115394, 99792, 115436, 99784, 115430, 99780, 99778, 68560, 99820, 68552, 99814, 68548, 68546,
				68588, 68582, 127400, 129238, 72444, 127396, 72318, 127394, 123176, 127126, 123752, 123172, 123748, 123170, 123746, 115304,
				123190, 116456, 115300, 116452, 115298, 116450, 99560, 115318, 101864, 99556, 101860, 99554, 101858, 68072, 99574, 72680,
				68068, 72676, 68066, 72674, 68086, 72694, 129492, 80632, 105854, 129490, 80508, 80446, 127380, 72062, 127924, 127378,
				80766, 127922, 123156, 123700, 123154, 124788, 123698, 124786, 115252, 116340, 115250, 118516, 116338, 118514, 99444, 101620,
				99442, 105972, 101618, 105970, 67828, 72180, 67826, 80884, 72178, 80882, 97008, 114044, 96888, 113982, 96828, 96798,
				129482, 80252, 130010, 97148, 80190, 97086, 127370, 127898, 128954, 123146, 123674, 124730, 126842, 115226, 116282, 118394,
				122618, 99386, 101498, 105722, 114170, 67706, 71930, 80378, 96632, 113854, 96572, 96542, 80062, 96702, 96444, 96414,
				96350, 123048, 123044, 123042, 115048, 123062, 115044, 115042, 99048, 115062, 99044, 99042, 67048, 99062, 67044, 67042,
				67062, 127188, 68990, 127186, 123028, 123316, 123026, 123314, 114996, 115572, 114994, 115570, 98932, 100084, 98930, 100082,
				66804, 69108, 66802, 69106, 129258, 73084, 73022, 127178, 127450, 123018, 123290, 123834, 114970, 115514, 116602, 98874,
				99962, 102138, 66682, 68858, 73210, 81272, 106174, 81212, 81182, 72894, 81342, 97648, 114364, 97592, 114334, 97564,
				97550, 81084, 97724, 81054, 97694, 97464, 114270, 97436, 97422, 80990, 97502, 97372, 97358, 97326, 114868, 114866,
				98676, 98674, 66292, 66290, 123098, 114842, 115130, 98618, 99194, 66170, 67322, 69310, 73404, 73374, 81592, 106334,
				81564, 81550, 73310, 81630, 97968, 114524, 97944, 114510, 97932, 97926, 81500, 98012, 81486, 97998, 97880, 114478,
				97868, 97862, 81454, 97902, 97836, 97830, 69470, 73564, 73550, 81752, 106414, 81740, 81734, 73518, 81774, 81708,
				81702
			},  

			new int[] {
				109536, 120312, 86976, 109040, 120060, 86496, 108792, 119934, 86256, 108668, 86136, 129744, 89056, 110072, 129736, 88560,
				109820, 129732, 88312, 109694, 129730, 88188, 128464, 129772, 89592, 128456, 129766, 89340, 128452, 89214, 128450, 125904,
				128492, 125896, 128486, 125892, 125890, 120784, 125932, 120776, 125926, 120772, 120770, 110544, 120812, 110536, 120806, 110532,
				84928, 108016, 119548, 84448, 107768, 119422, 84208, 107644, 84088, 107582, 84028, 129640, 85488, 108284, 129636, 85240,
				108158, 129634, 85116, 85054, 128232, 129654, 85756, 128228, 85630, 128226, 125416, 128246, 125412, 125410, 119784, 125430,
				119780, 119778, 108520, 119798, 108516, 108514, 83424, 107256, 119166, 83184, 107132, 83064, 107070, 83004, 82974, 129588,
				83704, 107390, 129586, 83580, 83518, 128116, 83838, 128114, 125172, 125170, 119284, 119282, 107508, 107506, 82672, 106876,
				82552, 106814, 82492, 82462, 129562, 82812, 82750, 128058, 125050, 119034, 82296, 106686, 82236, 82206, 82366, 82108,
				82078, 76736, 103920, 117500, 76256, 103672, 117374, 76016, 103548, 75896, 103486, 75836, 129384, 77296, 104188, 129380,
				77048, 104062, 129378, 76924, 76862, 127720, 129398, 77564, 127716, 77438, 127714, 124392, 127734, 124388, 124386, 117736,
				124406, 117732, 117730, 104424, 117750, 104420, 104418, 112096, 121592, 126334, 92608, 111856, 121468, 92384, 111736, 121406,
				92272, 111676, 92216, 111646, 92188, 75232, 103160, 117118, 93664, 74992, 103036, 93424, 112252, 102974, 93304, 74812,
				93244, 74782, 93214, 129332, 75512, 103294, 129908, 129330, 93944, 75388, 129906, 93820, 75326, 93758, 127604, 75646,
				128756, 127602, 94078, 128754, 124148, 126452, 124146, 126450, 117236, 121844, 117234, 121842, 103412, 103410, 91584, 111344,
				121212, 91360, 111224, 121150, 91248, 111164, 91192, 111134, 91164, 91150, 74480, 102780, 91888, 74360, 102718, 91768,
				111422, 91708, 74270, 91678, 129306, 74620, 129850, 92028, 74558, 91966, 127546, 128634, 124026, 126202, 116986, 121338,
				102906, 90848, 110968, 121022, 90736, 110908, 90680, 110878, 90652, 90638, 74104, 102590, 91000, 74044, 90940, 74014,
				90910, 74174, 91070, 90480, 110780, 90424, 110750, 90396, 90382, 73916, 90556, 73886, 90526, 90296, 110686, 90268,
				90254, 73822, 90334, 90204, 90190, 71136, 101112, 116094, 70896, 100988, 70776, 100926, 70716, 70686, 129204, 71416,
				101246, 129202, 71292, 71230, 127348, 71550, 127346, 123636, 123634, 116212, 116210, 101364, 101362, 79296, 105200, 118140,
				79072, 105080, 118078, 78960, 105020, 78904, 104990, 78876, 78862, 70384, 100732, 79600, 70264, 100670, 79480, 105278,
				79420, 70174, 79390, 129178, 70524, 129466, 79740, 70462, 79678, 127290, 127866, 123514, 124666, 115962, 118266, 100858,
				113376, 122232, 126654, 95424, 113264, 122172, 95328, 113208, 122142, 95280, 113180, 95256, 113166, 95244, 78560, 104824,
				117950, 95968, 78448, 104764, 95856, 113468, 104734, 95800, 78364, 95772, 78350, 95758, 70008, 100542, 78712, 69948,
				96120, 78652, 69918, 96060, 78622, 96030, 70078, 78782, 96190, 94912, 113008, 122044, 94816, 112952, 122014, 94768,
				112924, 94744, 112910, 94732, 94726, 78192, 104636, 95088, 78136, 104606, 95032, 113054, 95004, 78094, 94990, 69820,
				78268, 69790, 95164, 78238, 95134, 94560, 112824, 121950, 94512, 112796, 94488, 112782, 94476, 94470, 78008, 104542,
				94648, 77980, 94620, 77966, 94606, 69726, 78046, 94686, 94384, 112732, 94360, 112718, 94348, 94342, 77916, 94428,
				77902, 94414, 94296, 112686, 94284, 94278, 77870, 94318, 94252, 94246, 68336, 99708, 68216, 99646, 68156, 68126,
				68476, 68414, 127162, 123258, 115450, 99834, 72416, 101752, 116414, 72304, 101692, 72248, 101662, 72220, 72206, 67960,
				99518, 72568, 67900, 72508, 67870, 72478, 68030, 72638, 80576, 105840, 118460, 80480, 105784, 118430, 80432, 105756,
				80408, 105742, 80396, 80390, 72048, 101564, 80752, 71992, 101534, 80696, 71964, 80668, 71950, 80654, 67772, 72124,
				67742, 80828, 72094, 80798, 114016, 122552, 126814, 96832, 113968, 122524, 96800, 113944, 122510, 96784, 113932, 96776,
				113926, 96772, 80224, 105656, 118366, 97120, 80176, 105628, 97072, 114076, 105614, 97048, 80140, 97036, 80134, 97030,
				71864, 101470, 80312, 71836, 97208, 80284, 71822, 97180, 80270, 97166, 67678, 71902, 80350, 97246, 96576, 113840,
				122460, 96544, 113816, 122446, 96528, 113804, 96520, 113798, 96516, 96514, 80048, 105564, 96688, 80024, 105550, 96664,
				113870, 96652, 80006, 96646, 71772, 80092, 71758, 96732, 80078, 96718, 96416, 113752, 122414, 96400, 113740, 96392,
				113734, 96388, 96386, 79960, 105518, 96472, 79948, 96460, 79942, 96454, 71726, 79982, 96494, 96336, 113708, 96328,
				113702, 96324, 96322, 79916, 96364, 79910, 96358, 96296, 113686, 96292, 96290, 79894, 96310, 66936, 99006, 66876,
				66846, 67006, 68976, 100028, 68920, 99998, 68892, 68878, 66748, 69052, 66718, 69022, 73056, 102072, 116574, 73008,
				102044, 72984, 102030, 72972, 72966, 68792, 99934, 73144, 68764, 73116, 68750, 73102, 66654, 68830, 73182, 81216,
				106160, 118620, 81184, 106136, 118606, 81168, 106124, 81160, 106118, 81156, 81154, 72880, 101980, 81328, 72856, 101966,
				81304, 106190, 81292, 72838, 81286, 68700, 72924, 68686, 81372, 72910, 81358, 114336, 122712, 126894, 114320, 122700,
				114312, 122694, 114308, 114306, 81056, 106072, 118574, 97696, 81040, 106060, 97680, 114380, 106054, 97672, 81028, 97668,
				81026, 97666, 72792, 101934, 81112, 72780, 97752, 81100, 72774, 97740, 81094, 97734, 68654, 72814, 81134, 97774,
				114256, 122668, 114248, 122662, 114244, 114242, 80976, 106028, 97488, 80968, 106022, 97480, 114278, 97476, 80962, 97474,
				72748, 81004, 72742, 97516, 80998, 97510, 114216, 122646, 114212, 114210, 80936, 106006, 97384, 80932, 97380, 80930,
				97378, 72726, 80950, 97398, 114196, 114194, 80916, 97332, 80914, 97330, 66236, 66206, 67256, 99166, 67228, 67214,
				66142, 67294, 69296, 100188, 69272, 100174, 69260, 69254, 67164, 69340, 67150, 69326, 73376, 102232, 116654, 73360,
				102220, 73352, 102214, 73348, 73346, 69208, 100142, 73432, 102254, 73420, 69190, 73414, 67118, 69230, 73454, 106320,
				118700, 106312, 118694, 106308, 106306, 73296, 102188, 81616, 106348, 102182, 81608, 73284, 81604, 73282, 81602, 69164,
				73324, 69158, 81644, 73318, 81638, 122792, 126934, 122788, 122786, 106280, 118678, 114536, 106276, 114532, 106274, 114530,
				73256, 102166, 81512, 73252, 98024, 81508, 73250, 98020, 81506, 98018, 69142, 73270, 81526, 98038, 122772, 122770,
				106260, 114484, 106258, 114482, 73236, 81460, 73234, 97908, 81458, 97906, 122762, 106250, 114458, 73226, 81434, 97850,
				66396, 66382, 67416, 99246, 67404, 67398, 66350, 67438, 69456, 100268, 69448, 100262, 69444, 69442, 67372, 69484,
				67366, 69478, 102312, 116694, 102308, 102306, 69416, 100246, 73576, 102326, 73572, 69410, 73570, 67350, 69430, 73590,
				118740, 118738, 102292, 106420, 102290, 106418, 69396, 73524, 69394, 81780, 73522, 81778, 118730, 102282, 106394, 69386,
				73498, 81722, 66476, 66470, 67496, 99286, 67492, 67490, 66454, 67510, 100308, 100306, 67476, 69556, 67474, 69554,
				116714
			}   
		};

		#endregion

		#region Fields

		/// <summary>
		/// Indicates if the length indicator has to be computed and included in the data area of the barcode.
		/// </summary>
		protected internal bool includesLengthSymbol;

		/// <summary>
		/// The data compaction mode used to encode the barcode.
		/// </summary>
		protected internal PDF417DataCompactionMode compactionMode;

		#endregion

		#region Constructor and Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public PDFBasePDF417Barcode()
		{
			// Text compaction and a leading length codeword are the defaults. ValidateBarcode and
			// GetCodewordsStream both read includesLengthSymbol, so changing it alters both the
			// capacity check and the grid layout.
			compactionMode = PDF417DataCompactionMode.Text;
			xDimension = 1;
			yDimension = 4;
			includesLengthSymbol = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the data compaction mode used to encode the barcode.
		/// The default value is Text.
		/// </summary>
		public PDF417DataCompactionMode CompactionMode
		{
			get { return compactionMode; }
			// No check is made here. A value not handled by GetCompactedData makes it return null,
			// and ValidateBarcode then counts zero data codewords.
			set { compactionMode = value; }
		}

		/// <summary>
		/// Indicates whether the barcode current parameters can be used to encode its specified data.
		/// The actual rows and columns, the error correction level and the data to encode must be
		/// compatible.
		/// </summary>
		public bool IsValid
		{
			// Passing null makes ValidateBarcode compact the whole data again on every read, so
			// each access costs a full encoding pass; GetMaxDataLength reads it once per probe.
			get { return ValidateBarcode(null, includesLengthSymbol); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the maximum length of the data to encode as a PDF417 barcode.
		/// </summary>
		public int GetMaxDataLength()
		{
            // Binary search over prefix lengths. minLength is the longest prefix known to pass and
            // length is the upper bound of the search. Example: for 100 bytes that fail as a
            // whole, the range starts at 0 to 99 and the first probe tries 49 bytes. Each probe
            // halves the range until the bounds are adjacent.
            byte[] dataBackup = GetData();
            int minLength = 0;
            // The upper bound starts one byte below the data length and is never probed itself;
            // the loop stops once minLength + 1 reaches it.
            int length = dataBackup.Length - 1;
			// When the whole data already fits, its length is the answer and no probing happens.
			if (IsValid) 
				minLength = dataBackup.Length;
			else
			{
				// The current alternateData is saved here because each probe below overwrites it
				// with a prefix.
				byte[] alternateDataBackup = alternateData;
				while (minLength + 1 < length)
				{
                    // Midpoint of the open range; integer division rounds down, so bounds 0 and 99
                    // probe 49.
                    int i = (minLength + length) / 2;
					alternateData = new byte[i];
                    // Copies the first i bytes of the saved data, so every probe tests a prefix
                    // and never a slice from the middle.
                    Array.Copy(dataBackup, 0, alternateData, 0, alternateData.Length);
					// A passing prefix raises the lower bound and a failing one lowers the upper
					// bound, so the loop ends when the two differ by one.
					if (IsValid)
						minLength = i;
					else
						length = i;
				}
				// Puts back the saved value, so the barcode keeps its earlier alternateData and
				// not the last probed prefix.
				alternateData = alternateDataBackup;
			}
			// Zero when no probed prefix passes. This includes data of one or two bytes that fail
			// as a whole, where the loop never runs.
			return minLength;
		}

		/// <summary>
		/// Space counts as upper case here. ValidateSubMode checks the current submode's own table
		/// first, so a space reaches this test only when that table lacks it, and it then goes to
		/// Alpha.
		/// </summary>
		private bool IsUpperCase(byte character)
		{
			return character == ' ' || (character >= 'A' && character <= 'Z');
		}

		/// <summary>
		/// Space passes here as well, but ValidateSubMode tests IsUpperCase first, so this branch
		/// never receives a space.
		/// </summary>
		private bool IsLowerCase(byte character)
		{
			return character == ' ' || (character >= 'a' && character <= 'z');
		}

		/// <summary>
		/// Carriage return, tab, comma, colon, hyphen, period, dollar, slash and asterisk also pass
		/// IsPunctuationCase. ValidateSubMode tests this set first, so they go to Mixed unless the
		/// current submode's table already holds them.
		/// </summary>
		private bool IsMixedCase(byte character)
		{
			return character == ' ' || (character >= '0' && character <= '9') ||
				character == '&' || character == '\r' || character == '\t' || character == ',' || 
				character == ':' || character == '#' || character == '-' || character == '.' || 
				character == '$' || character == '/' || character == '+' || 
				character == '%' || character == '*' || character == '=' || character == '^';
		}

		/// <summary>
		/// Tested last among the text sets. A byte that fails all four predicates goes to Binary
		/// and is written through a byte shift. The two ranges cover three characters each: '&gt;'
		/// to '@' and '[' to ']'.
		/// </summary>
		private bool IsPunctuationCase(byte character)
		{
			return character ==	';' || character ==	'<' ||
				(character >= '>' && character <= '@') ||
				(character >= '[' && character <= ']') || character == '_' ||
				character == '`' || character == '~' || character == '!' ||
				character == '\r' || character == '\t' || character == ',' || 
				character == ':' || character == '\n' ||
				character == '-' || character == '.' ||
				character == '$' || character == '/' || character ==	'\"' ||
				character == '|' || character == '*' ||
				character == '(' || character == ')' || character == '?' ||
				character == '{' || character == '}' || character == '\'';
		}

		/// <summary>
		/// Picks the submode for one byte. It stays in the current submode when that submode's
		/// table holds the byte, which avoids writing a latch or shift. Otherwise it takes the
		/// first set, in the order upper, lower, mixed, punctuation, that accepts the byte. The
		/// first test compares the current submode to the enum's zero value and not to a named
		/// member.
		/// </summary>
		private TextSubmode ValidateSubMode(TextSubmode currentSubmode, byte character)
		{
			if (currentSubmode == 0 && Array.IndexOf(alphaModeChars, character) != -1)
				return TextSubmode.Alpha;
			// Each of these four tests uses Array.IndexOf on the matching table, so membership
			// means an exact byte match in that table.
			if (currentSubmode == TextSubmode.Lower && Array.IndexOf(lowerModeChars, character) != -1)
				return TextSubmode.Lower;
			if (currentSubmode == TextSubmode.Mixed && Array.IndexOf(mixedModeChars, character) != -1)
				return TextSubmode.Mixed;
			if (currentSubmode == TextSubmode.Punctuation && Array.IndexOf(punctuationModeChars, character) != -1)
				return TextSubmode.Punctuation;
			// The fallback order decides characters that belong to several sets: a space goes to
			// Alpha, and symbols shared by mixed and punctuation go to Mixed.
			if (IsUpperCase(character))
				return TextSubmode.Alpha;
			if (IsLowerCase(character))
				return TextSubmode.Lower;
			if (IsMixedCase(character))
				return TextSubmode.Mixed;
			if (IsPunctuationCase(character))
				return TextSubmode.Punctuation;

			// Binary covers every byte outside the four text sets, such as bytes above the ASCII
			// range; GetTextEncoding writes these through ProcessBinaryCharacter.
			return TextSubmode.Binary;
		}

		/// <summary>
		/// Builds an intermediate byte stream of submode values, two values per codeword, starting
		/// in Alpha. Each Process method writes any latch or shift values followed by the
		/// character's index in the target table. It returns true only when it wrote a latch, and
		/// only then does currentSubmode change, so a shift affects a single character.
		/// </summary>
		private short[] GetTextEncoding()
		{
            byte[] data = GetData();
            if (data == null)
                return null;

			// Starting in Alpha means leading upper-case letters need no latch.
			TextSubmode currentSubmode = TextSubmode.Alpha;
			MemoryStream textStream = new MemoryStream();
			// Counts binary characters. Each one fills one stream pair but becomes two codewords,
			// and BuildTextModeDataArray needs this count to size its array.
			int compactionDelta = 0;
			// Despite its name, this records whether the last Process call wrote a latch.
			bool possiblyRemovePad = false;
            for (int i = 0; i < data.Length; i++)
			{
				TextSubmode characterSubmode = ValidateSubMode(currentSubmode, data[i]);
                switch (characterSubmode)
				{
					case TextSubmode.Alpha:
						possiblyRemovePad = ProcessAlphaCharacter(currentSubmode, textStream, data[i]);
						// Only a latch moves currentSubmode; after a shift the encoder stays in
						// its earlier submode. Example: in Lower, an upper-case letter is written
						// as AlphaShift plus its index, and the next lower-case letter needs no
						// latch.
						if (possiblyRemovePad)
							currentSubmode = characterSubmode;
						break;
					case TextSubmode.Lower:
						possiblyRemovePad = ProcessLowerCharacter(currentSubmode, textStream, data[i]);
						if (possiblyRemovePad)
							currentSubmode = characterSubmode;
						break;
					case TextSubmode.Mixed:
						possiblyRemovePad = ProcessMixedCharacter(currentSubmode, textStream, data[i]);
						if (possiblyRemovePad)
							currentSubmode = characterSubmode;
						break;
					case TextSubmode.Punctuation:
						possiblyRemovePad = ProcessPunctuationCharacter(currentSubmode, textStream, data[i]);
						if (possiblyRemovePad)
							currentSubmode = characterSubmode;
						break;
					case TextSubmode.Binary:
                        // Binary bytes leave currentSubmode unchanged, so text after them
                        // continues in the same submode without a new latch.
                        ProcessBinaryCharacter(textStream, data[i]);
						compactionDelta++;
                        break;
				}
			}
			// An odd trailing value is completed with PadValue so that every codeword has a high
			// half and a low half. BuildTextModeDataArray reads bytes in pairs and would index
			// past the end without it.
			if (textStream.Position % 2 == 1)
				textStream.WriteByte(PadValue);
			// ToArray in BuildTextModeDataArray reads the whole buffer whatever the stream
			// position, so no rewind is needed before handing the stream on.
			return BuildTextModeDataArray((MemoryStream)textStream, compactionDelta);
		}

		/// <summary>
		/// Builds the Text compacted data from the specified output text stream.
		/// </summary>
		/// <param name="textStream">The stream containing text values to encode.</param>
		/// <param name="compactionDelta">The number of bytes compaction delta.</param>
		private static short[] BuildTextModeDataArray(MemoryStream textStream, int compactionDelta)
		{
            // Each even-indexed byte is the high half of a pair. Example: values 3 and 7 give 3 *
            // 30 + 7 = 97, and the largest pair, 29 and 29, gives 899.
            byte[] outByteArray = textStream.ToArray();
            // Each pair yields one codeword, except a byte-shift pair, which yields two;
            // compactionDelta supplies the extra slots. Example: 6 bytes holding two text pairs
            // and one shift pair give 3 + 1 = 4 codewords.
            short[] codewords = new short[outByteArray.Length / 2 + compactionDelta];
            int counter = 0;
            for (int i = 0; i < outByteArray.Length; i += 2)
			{
				// ByteShift holds 913 cut to its low eight bits, which is 145. That is above every
				// submode value from 0 to 29, and ProcessBinaryCharacter always writes it at an
				// even index, followed by the raw byte.
				if (outByteArray[i] != ByteShift)
				{
					codewords[counter] = (short)(outByteArray[i] * 30 + outByteArray[i + 1]);
				}
				else
				{
					// The full 913 value from ByteShiftMode is emitted here, followed by the raw
					// byte as its own codeword. This is why counter advances twice in this branch.
					codewords[counter] = ByteShiftMode;
					counter++;
					codewords[counter] = outByteArray[i + 1];
				}
				counter++;

			}

			return codewords;
		}

		/// <summary>
		/// Writes an upper-case letter or a space. From Lower it writes a single AlphaShift value
		/// and keeps the submode. From Mixed or Punctuation it writes a latch value and returns
		/// true, so the caller switches to Alpha. When the current submode is the enum's zero
		/// value, the index is written alone.
		/// </summary>
		private bool ProcessAlphaCharacter(TextSubmode currentSubmode, MemoryStream textStream, byte character)
		{
			bool possiblyRemovePad = false;
			if (currentSubmode == 0)
				textStream.WriteByte((byte)Array.IndexOf(alphaModeChars, character));
			else if (currentSubmode == TextSubmode.Lower)
			{
				// AlphaShift and LowerLatch share the value 27, and MixedAlphaLatch shares 28 with
				// MixedLatch; the submode in force when the value is written gives it its role.
				textStream.WriteByte(AlphaShift);
				textStream.WriteByte((byte)Array.IndexOf(alphaModeChars, character));
			}
			else if (currentSubmode == TextSubmode.Mixed)
			{
				textStream.WriteByte(MixedAlphaLatch);
				textStream.WriteByte((byte)Array.IndexOf(alphaModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Punctuation)
			{
				textStream.WriteByte(PunctuationAlphaLatch);
				textStream.WriteByte((byte)Array.IndexOf(alphaModeChars, character));
				possiblyRemovePad = true;
			}
			return possiblyRemovePad;
		}

		/// <summary>
		/// Writes a lower-case letter or a space. Every entry into Lower is a latch. From the
		/// zero-value submode or from Mixed it writes LowerLatch. From Punctuation it writes
		/// PunctuationAlphaLatch and then LowerLatch, so one character costs three values. It
		/// returns true whenever it latched.
		/// </summary>
		private bool ProcessLowerCharacter(TextSubmode currentSubmode, MemoryStream textStream, byte character)
		{
			bool possiblyRemovePad = false;
			if (currentSubmode == 0)
			{
				textStream.WriteByte(LowerLatch);
				textStream.WriteByte((byte)Array.IndexOf(lowerModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Lower)
				textStream.WriteByte((byte)Array.IndexOf(lowerModeChars, character));
			else if (currentSubmode == TextSubmode.Mixed)
			{
				textStream.WriteByte(LowerLatch);
				textStream.WriteByte((byte)Array.IndexOf(lowerModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Punctuation)
			{
				textStream.WriteByte(PunctuationAlphaLatch);
				textStream.WriteByte(LowerLatch);
				textStream.WriteByte((byte)Array.IndexOf(lowerModeChars, character));
				possiblyRemovePad = true;
			}
			return possiblyRemovePad;
		}

		/// <summary>
		/// Writes a character from the mixed table. Entry from the zero-value submode or from Lower
		/// is a single MixedLatch value; from Punctuation the alpha latch comes first and then
		/// MixedLatch. A '^' gets the earlier of its two table slots, because Array.IndexOf returns
		/// the first match.
		/// </summary>
		private bool ProcessMixedCharacter(TextSubmode currentSubmode, MemoryStream textStream, byte character)
		{
			bool possiblyRemovePad = false;
			if (currentSubmode == 0)
			{
				textStream.WriteByte(MixedLatch);
				textStream.WriteByte((byte)Array.IndexOf(mixedModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Lower)
			{
				textStream.WriteByte(MixedLatch);
				textStream.WriteByte((byte)Array.IndexOf(mixedModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Mixed)
				textStream.WriteByte((byte)Array.IndexOf(mixedModeChars, character));
			else if (currentSubmode == TextSubmode.Punctuation)
			{

				textStream.WriteByte(PunctuationAlphaLatch);
				textStream.WriteByte(MixedLatch);
				textStream.WriteByte((byte)Array.IndexOf(mixedModeChars, character));
				possiblyRemovePad = true;
			}
			return possiblyRemovePad;
		}

		/// <summary>
		/// Punctuation is never latched into. From Alpha, Lower or Mixed this method writes
		/// PunctuationShift and the index. It always returns false, so the caller keeps its current
		/// submode. Example: inside Lower, 'a;b' costs one shift value for the semicolon and no
		/// latch afterwards.
		/// </summary>
		private bool ProcessPunctuationCharacter(TextSubmode currentSubmode, MemoryStream textStream, byte character)
		{
			bool possiblyRemovePad = false;
			if (currentSubmode == TextSubmode.Alpha)
			{
				textStream.WriteByte(PunctuationShift);
				textStream.WriteByte((byte)Array.IndexOf(punctuationModeChars, character));
			}
			else if (currentSubmode == TextSubmode.Lower)
			{
				textStream.WriteByte(PunctuationShift);
				textStream.WriteByte((byte)Array.IndexOf(punctuationModeChars, character));
			}
			else if (currentSubmode == TextSubmode.Mixed)
			{
				textStream.WriteByte(PunctuationShift);
				textStream.WriteByte((byte)Array.IndexOf(punctuationModeChars, character));
			}
			else if (currentSubmode == TextSubmode.Punctuation)
				textStream.WriteByte((byte)Array.IndexOf(punctuationModeChars, character));

			return possiblyRemovePad;
		}

		/// <summary>
		/// Aligns to a pair boundary with PadValue, then writes ByteShift and the raw byte as one
		/// pair, so BuildTextModeDataArray finds the marker at an even index. Example: after three
		/// text values the stream is at position 3, so a pad is written first and the shift pair
		/// fills positions 4 and 5.
		/// </summary>
		private void ProcessBinaryCharacter(MemoryStream textStream, byte character)
		{
			if (textStream.Position % 2 == 1)
				textStream.WriteByte(PadValue);
			textStream.WriteByte(ByteShift);
			textStream.WriteByte(character);
		}

		/// <summary>
		/// Packs each full group of six bytes, read as a big-endian 48-bit number, into five
		/// base-900 codewords, most significant first. Leftover bytes are copied one per codeword.
		/// Example: 8 bytes give one group and two leftovers, so 1 + 5 + 2 = 8 codewords headed by
		/// 901; 12 bytes give 1 + 10 codewords headed by 924.
		/// </summary>
		private short[] GetByteEncoding()
		{
            byte[] data = GetData();
            if (data == null)
                return null;

            short latchCodeword = 924;
			short codewordsCount = 1;
			int numberOfGroups = data.Length / 6;
			// The first codeword depends only on whether the length is a multiple of six. Empty
			// data counts as a multiple and returns just the single codeword 924.
			if (data.Length % 6 == 0) latchCodeword = (short)924;
			else latchCodeword = (short)901;
			int numberOfRemainingBytes = data.Length - 6 * numberOfGroups;
			codewordsCount = (short)(codewordsCount + 5 * numberOfGroups + numberOfRemainingBytes);
			short[] codewords = new short[codewordsCount];
			codewords[0] = latchCodeword;
			// Group k fills indexes 1 + 5k through 5 + 5k, written from the right end leftward, so
			// the first group starts at index 5.
			int counter = 5;
		
			if (data.Length >= 6)
			{
				for (int i = 0; i < data.Length - numberOfRemainingBytes; i += 6)
				{
					// The largest six-byte value, 256^6 - 1, is below 900^5, so five base-900
					// digits always suffice and the value fits in an Int64 without overflow.
					System.Int64 number = 
						((Int64)data[i]) * 256 * 256 * 256 * 256 * 256
						+ ((Int64)data[i + 1]) * 256 * 256 * 256 * 256
						+ ((Int64)data[i + 2]) * 256 * 256 * 256
						+ ((Int64)data[i + 3]) * 256 * 256
						+ ((Int64)data[i + 4]) * 256
						+ ((Int64)data[i + 5]);
					// Digits come out least significant first, at decreasing indexes. When the
					// value has fewer than five digits, including an all-zero group, the leading
					// slots keep their default zero.
					while (number != 0)
					{
						codewords[counter] = (short)(number % 900);
						number /= 900;
						counter--;
					}
					// Moves to the last slot of the next group. Example: after the group at i = 6,
					// i / 6 * 5 + 10 gives 15, the right end of indexes 11 to 15.
					counter = i / 6 * 5 + 10;
				}
			}

			if (numberOfRemainingBytes > 0)
			{
				// Leftover bytes are not compressed; each takes one codeword, placed after the
				// last group.
				for (int i = 0; i < numberOfRemainingBytes; i++)
					codewords[codewordsCount-numberOfRemainingBytes + i] = 
						data[data.Length - numberOfRemainingBytes + i];
			}
			
			return codewords;
		}

		/// <summary>
		/// Splits the digit text into chunks of up to 44 characters. Each chunk gets a leading '1',
		/// is read as an integer, and has its base-900 digits appended most significant first,
		/// after an initial 902 codeword. Empty data returns only that codeword.
		/// </summary>
		private short[] GetNumericEncoding()
		{
            byte[] data = GetData();
            if (data == null)
                return null;

			ArrayList list = new ArrayList();
			list.Add((short)902);
			int position = list.Count;
            int i = 0;
            while (i < data.Length)
            {
				// Example: 100 digits split into chunks of 44, 44 and 12.
				int length = 44;
				if (i + length > data.Length) length = data.Length - i;
				byte[] newData = new byte[length + 1];
				// The leading '1' keeps leading zeros. Example: '007' becomes 1007, which gives
				// the codewords 1 and 107, whereas 7 alone would lose the zeros.
				newData[0] = 0x31;
				Array.Copy(data, i, newData, 1, newData.Length - 1);
				string num = System.Text.Encoding.ASCII.GetString(newData, 0, newData.Length);
                // The digits are read as decimal text. The data is expected to hold only ASCII
                // digits. The 45 digits need an exact integer, which a double is not.
                System.Numerics.BigInteger number = System.Numerics.BigInteger.Parse(num);
				// Each remainder is inserted at the chunk's start position, pushing earlier ones
				// to the right, so the final order is most significant first. Example: 11000 = 12
				// * 900 + 200 inserts 200, then 12 ahead of it.
				while (number != 0)
				{
					short tmp = (short)(number % 900);
					number /= 900;
					list.Insert(position, tmp);
				}
				// The next chunk's digits go after everything written so far.
				position = list.Count;
                i += length;
            }
            // The ArrayList holds boxed shorts, including the first element, which was cast
            // explicitly; ToArray with typeof(short) unboxes them into a short array.
            return (short[])list.ToArray(typeof(short));
		}

		/// <summary>
		/// Gets the compacted data from the Data property.
		/// </summary>
		protected internal virtual short[] GetCompactedData()
		{
			// The result stays null for any compaction mode other than these three, and when the
			// chosen encoder gets null from GetData.
			short[] result = null;
			switch (compactionMode)
			{
				case PDF417DataCompactionMode.Byte:
					result = GetByteEncoding();
					break;
				case PDF417DataCompactionMode.Numeric:
					result = GetNumericEncoding();
					break;
				case PDF417DataCompactionMode.Text:
					result = GetTextEncoding();
					break;
			}
			return result;
		}

		/// <summary>
		/// Computes the number of required rows when rendering a PDF417 barcode if the Rows property is zero.
		/// </summary>
		/// <param name="codewords">The compacted data to compute the required number of rows.</param>
		protected internal virtual int ComputeActualRows(short[] codewords) { return 0; }

		/// <summary>
		/// Computes the number of required columns when rendering a PDF417 barcode if the Columns property is zero.
		/// </summary>
		/// <param name="codewords">The compacted data to compute the required number of columns.</param>
		protected internal virtual int ComputeActualColumns(short[] codewords)  { return 0; }

		/// <summary>
		/// Gets the number of Error Correction Codewords to generate.
		/// </summary>
		/// <param name="dataCodewords">The compacted data to compute the number of ECC.</param>
		protected internal virtual int GetEccCount(short[] dataCodewords) { return 0; }

		/// <summary>
		/// Gets the Error Correction coefficient.
		/// </summary>
		/// <param name="dataCodewords">The compacted data to compute the coefficients.</param>
		protected internal virtual int[] GetErrorCorrectionCoefficients(short[] dataCodewords) { return null; }

		/// <summary>
		/// Gets the maximum number of data Codewords supported by the PDF417 barcode.
		/// </summary>
		/// <param name="dataCodewords">The compacted data to compute the length.</param>
		protected internal virtual int GetMaxDataCodewords(short[] dataCodewords) { return MaxDataCodewords; }

		/// <summary>
		/// Validates PDF417 barcode specified data and bar outline setting before 
		/// displaying data within user interface.
		/// </summary>
		/// <param name="codewords">Precomputed codewords.</param>
		/// <param name="includesLengthSymbol">Indicates whether to include length symbol.</param>
		protected internal bool ValidateBarcode(short[] codewords, bool includesLengthSymbol)
		{
			// Precomputed codewords skip recompaction; null triggers a fresh GetCompactedData,
			// which may itself return null.
			if (codewords == null)
				codewords = GetCompactedData();

			// GetMaxDataCodewords returns MaxDataCodewords, 929, unless it is overridden.
			if (codewords != null && codewords.Length > GetMaxDataCodewords(codewords))
				return false;

			int actualRows = ComputeActualRows(codewords);
			int actualColumns = ComputeActualColumns(codewords);
			// A result of -1 from either count is treated as failure. The base versions return 0,
			// so with them the capacity test below fails whenever at least one cell is needed.
			if (actualRows == -1 || actualColumns == -1)
				return false;

            int eccCount = GetEccCount(codewords);
			// Null compacted data counts as zero codewords, so the check then depends on
			// correction codewords and the length codeword alone.
			int codewordsCount = codewords != null ? codewords.Length : 0;

			// Grid cells needed: data, error correction and, optionally, the length codeword.
			// Example: 10 data and 8 correction codewords plus a length codeword need 19 cells, so
			// 4 rows by 5 columns (20) pass and 3 by 6 (18) fail.
			int minimumCapacity = codewordsCount + eccCount;
			if (includesLengthSymbol)
				minimumCapacity++;

			return actualRows * actualColumns >= minimumCapacity;
		}

		/// <summary>
		/// Computes the Error Correction Code Words.
		/// </summary>
		/// <param name="dataCodewords">The data codewords to process.</param>
		/// <param name="dataLength">The real length of the data codewords.</param>
		protected internal short[] GetErrorCorrectionCodewords(short[] dataCodewords, int dataLength)
		{
			// The size is looked up from the codewords before the error correction, as everywhere
			// else: the whole grid given to a size chosen by capacity would choose a larger one.
			short[] dataPart = new short[dataLength];
			// Copies only the first dataLength values. GetCodewordsStream passes the whole grid
			// with the correction area still zero.
			Array.Copy(dataCodewords, dataPart, dataLength);
			int[] coefficients = GetErrorCorrectionCoefficients(dataPart);
			int eccCount = GetEccCount(dataPart);
			// Registers of a polynomial division modulo 929, all starting at zero.
			short[] eccCodewords = new short[eccCount + 1];
			int coefficientsLastIndex = eccCount - 1;
			for (int i = 0; i < dataLength; i++)
			{
				// Feedback term: the next data codeword plus the register that is about to leave
				// at index 0.
				int data = dataCodewords[i] + eccCodewords[0];
				for (int j = 0; j <= coefficientsLastIndex; j++)
				{
					// Each pass shifts the registers one place toward index 0 and subtracts the
					// feedback times the matching coefficient, with coefficients taken in reverse
					// order, modulo 929.
					int tmp = data * coefficients[coefficientsLastIndex - j] % PrimeModulusPolynomial;
					// Subtraction modulo 929 is done by adding 929 - tmp. When tmp is 0 this adds
					// 929, which the following % removes.
					int tmp2 = PrimeModulusPolynomial - tmp;
					eccCodewords[j] = (short)(((j == coefficientsLastIndex ? 0 : eccCodewords[j + 1]) + tmp2) % PrimeModulusPolynomial);
				}
			}
			// Negates each register modulo 929 to get the stored values. Example with one
			// correction codeword, coefficient 3 and data codeword 5: the register becomes (929 -
			// 15) % 929 = 914, and negation gives 15.
			for (int i = 0; i < eccCount; i++)
				eccCodewords[i] = (short)((PrimeModulusPolynomial - eccCodewords[i]) % PrimeModulusPolynomial);	
			return eccCodewords;
		}

		/// <summary>
		/// Computes the bars set associated to the specified codeword.
		/// </summary>
		/// <param name="codeword">The codeword to render.</param>
		protected internal byte[] GetCodewordBars(int codeword)
		{
			// Turns the low 17 bits of a pattern into at most eight run lengths. Bits are read
			// from bit 0 upward and runs are stored from index 7 downward. With exactly eight
			// runs, index 0 holds the run that reaches bit 16. Fewer runs leave the leading slots
			// at zero, and more than eight would index below zero.
			byte[] bars = new byte[8];
			int position = 7;
			byte count = 0; 
			// Because previous starts at 0, a pattern with bit 0 set stores a zero-length run in
			// slot 7 first, which moves every later run one slot to the left.
			int previous = 0;
			for (int bitIndex = 0; bitIndex < 17; bitIndex++) 
			{ 
				// Bits above 16 are never read.
				int bit = codeword >> bitIndex & 1; 

				if (bit == previous) 
					count++; 
				else 
				{
					// A change of bit value closes the current run; the new run starts with a
					// length of 1 for the bit just read.
					bars[position] = count; 
					position--; 
					count = 1; 
				}

				previous = bit; 
			}
            // Stores the run still open after bit 16, which the loop never writes because no
            // change follows it. Example: 8 set bits above 9 clear bits (bit 16 down to bit 0)
            // give slot 7 = 9, slot 6 = 8 and zeros elsewhere.
            bars[position] = count; 

			return bars;
		}

		/// <summary>
		/// Retrieves the codewords stream.
		/// </summary>
		/// <param name="dataCodewords">The data codewords to encode.</param>
		/// <param name="actualRows">The actual number of rows.</param>
		/// <param name="actualColumns">The actual number of columns.</param>
		protected internal short[] GetCodewordsStream(short[] dataCodewords, int actualRows, int actualColumns)
		{
			// Builds the full grid: an optional length codeword, the data, padding of 900, then
			// correction codewords in the last eccCount slots. Example: 4 rows by 5 columns, 10
			// data codewords and 8 correction codewords give a length value of 12 at index 0, data
			// at 1 to 10, padding at 11 and correction at 12 to 19.
			int eccStart = actualRows * actualColumns;
            // Taken from the compacted data alone, as in ValidateBarcode, so both use the same
            // size for the correction area.
            int eccCount = GetEccCount(dataCodewords);
            short[] codewords = new short[eccStart];
            int dataValidCodewordsCount = dataCodewords != null ? dataCodewords.Length : 0;
            int dataCodewordsStart = 0;
			if (includesLengthSymbol)
			{
				// The length value counts itself, the data and the padding, which is every cell
				// ahead of the correction area.
				codewords[0] = (short)(codewords.Length - eccCount);
				dataCodewordsStart = 1;
			}
            // If the grid cannot hold the data after the length codeword, Array.Copy throws;
            // ValidateBarcode checks this capacity beforehand.
            if (dataCodewords != null)
                Array.Copy(dataCodewords, 0, codewords, dataCodewordsStart, dataValidCodewordsCount);
			// Padding fills every cell between the data and the correction area; when the data
			// fills it exactly, this loop does nothing.
			for (int i = dataValidCodewordsCount + dataCodewordsStart; i < eccStart - eccCount; i++)
				codewords[i] = 900;
			// The correction is computed over the length codeword, the data and the padding
			// together, so all three must be final before this call.
			short[] ecc = GetErrorCorrectionCodewords(codewords, codewords.Length - eccCount);
			Array.Copy(ecc, 0, codewords, codewords.Length - eccCount, eccCount);

			return codewords;
		}

		/// <summary>
		/// Renders a PDF417 barcode codeword.
		/// </summary>
		/// <param name="left">The left X offset.</param>
		/// <param name="top">The top Y offset.</param>
		/// <param name="barWidth">The width of a bar.</param>
		/// <param name="barHeight">The height of a bar.</param>
		/// <param name="codeword">The bars set of the codeword to render.</param>
        /// <param name="color">The color to use to render the bars.</param>
		protected internal void RenderCodeword(double left, double top, double barWidth, double barHeight, byte[] codeword, PDFColor color)
		{
			// Run lengths alternate between filled and empty, starting with a filled run at index
			// 0; empty runs only advance the offset. Example: runs 3, 1, 1, 1 with barWidth 2 fill
			// from left to left + 6, leave a gap of 2, and fill from left + 8 to left + 10.
			int currentLeft = 0;
			for (int barIndex = 0; barIndex < codeword.Length; barIndex++)
			{
				if (barIndex % 2 == 0)
					Renderer.FillRectangle(left + currentLeft * barWidth, top, codeword[barIndex] * barWidth, barHeight, color);
				currentLeft = currentLeft + codeword[barIndex];
			}
		}

		/// <summary>
		/// Looks up a bar pattern in one of the three cluster tables and returns its position, or
		/// -1 when the pattern is absent. clusterIndex must be 0, 1 or 2, or the array access
		/// throws.
		/// </summary>
		private int GetCodewordIndex(int clusterIndex, int codewordBars)
		{
			int[] cluster = clusters[clusterIndex];
			return Array.IndexOf(cluster, codewordBars);
		}

		#endregion
	}
}
