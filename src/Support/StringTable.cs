/*
 * Turns slices of one shared UTF-8 byte buffer into strings on demand, and keeps each result so
 * that later calls skip the decoding. Each numbered getter fixes a slot number, a byte offset and
 * a byte length. It returns the slot's string when that slot is non-null, and otherwise calls
 * Decode, which reads the bytes, stores the string in the slot and returns it. The two static
 * arrays are the only shared state, and both must be assigned before the first getter runs.
 * CachedStrings needs at least 349 slots (0 through 348), and EncodedBytes at least 6294 bytes, so
 * that the last getter's range fits.
 */
using System.Runtime.InteropServices;

namespace Support
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal partial class StringTable
	{
		/// <summary>
		/// Holds the UTF-8 bytes of every entry, addressed by the offset and length pairs below.
		/// While it is null, any getter whose slot is still empty throws NullReferenceException
		/// inside Encoding.GetString's argument check. Its contents are read but never changed
		/// here, so editing one entry's bytes in place without changing its length leaves the other
		/// offsets valid.
		/// </summary>
		internal static byte[] EncodedBytes;

		/// <summary>
		/// One slot per getter, indexed by the getter's number; null means the entry has not been
		/// decoded yet. A slot that is already non-null is returned as it is, so a value placed
		/// here before the first call replaces what Decode would have produced. Nothing in this
		/// class clears a slot once it is set.
		/// </summary>
		internal static string[] CachedStrings;

		/// <summary>
		/// Decodes one entry and records it in the cache, so the getters can use the
		/// null-coalescing operator and hand back whatever this returns. The index picks the cache
		/// slot, while offset and length are byte positions in EncodedBytes, not character
		/// positions. If offset plus length runs past the end of the buffer, GetString throws
		/// ArgumentOutOfRangeException and the slot stays null, so the next call tries again.
		/// </summary>
		private static string Decode(int index, int offset, int length)
		{
			// Length counts bytes, so a string containing multi-byte characters comes out shorter
			// in chars than its byte count. Bytes that do not form valid UTF-8 are replaced by
			// U+FFFD under Encoding.UTF8's default fallback rather than raising an error.
			string value = global::System.Text.Encoding.UTF8.GetString(StringTable.EncodedBytes, offset, length);
			// The write happens after decoding succeeds, so a failed decode leaves the slot empty.
			// Two threads can both find the slot null, each decode, and each store its own string;
			// the second store overwrites the first, and the callers may receive distinct but
			// equal instances.
			StringTable.CachedStrings[index] = value;
			// Returning the same reference that was just stored means the first call and all later
			// cached calls yield the same instance on a single thread.
			return value;
		}

		/// <summary>
		/// Entry 0 covers bytes 0 to 35, which is 36 bytes starting at the front of the buffer.
		/// </summary>
		public static string GetString0()
		{
			return StringTable.CachedStrings[0] ?? StringTable.Decode(0, 0, 36);
		}

		public static string GetString1()
		{
			// Starts at 36, right where entry 0's 36 bytes end, and covers 32 bytes up to offset
			// 67.
			return StringTable.CachedStrings[1] ?? StringTable.Decode(1, 36, 32);
		}

		public static string GetString2()
		{
			// Offset 68 is 36 + 32, the end of entry 1; its 22 bytes reach up to 89.
			return StringTable.CachedStrings[2] ?? StringTable.Decode(2, 68, 22);
		}

		public static string GetString3()
		{
			return StringTable.CachedStrings[3] ?? StringTable.Decode(3, 90, 14);
		}

		public static string GetString4()
		{
			// Entry 4 begins at 104, which is 90 + 14, the end of entry 3, and reads 7 bytes.
			return StringTable.CachedStrings[4] ?? StringTable.Decode(4, 104, 7);
		}

		public static string GetString5()
		{
			return StringTable.CachedStrings[5] ?? StringTable.Decode(5, 111, 7);
		}

		public static string GetString6()
		{
			return StringTable.CachedStrings[6] ?? StringTable.Decode(6, 118, 12);
		}

		/// <summary>
		/// A 5-byte entry at 130, following entry 6's 12 bytes from 118.
		/// </summary>
		public static string GetString7()
		{
			return StringTable.CachedStrings[7] ?? StringTable.Decode(7, 130, 5);
		}

		public static string GetString8()
		{
			// A single byte at 135, so this string holds one character if that byte is ASCII, or
			// U+FFFD if it is not valid UTF-8 alone.
			return StringTable.CachedStrings[8] ?? StringTable.Decode(8, 135, 1);
		}

		public static string GetString9()
		{
			return StringTable.CachedStrings[9] ?? StringTable.Decode(9, 136, 13);
		}

		public static string GetString10()
		{
			// Covers 149 through 158; entry 11 then starts at 159.
			return StringTable.CachedStrings[10] ?? StringTable.Decode(10, 149, 10);
		}

		public static string GetString11()
		{
			// A length of zero decodes no bytes and yields an empty string. Because that result is
			// non-null it is cached like any other, so later calls skip Decode.
			return StringTable.CachedStrings[11] ?? StringTable.Decode(11, 159, 0);
		}

		public static string GetString12()
		{
			// Shares start offset 159 with entry 11, since 159 + 0 = 159; its 27 bytes run to 185,
			// and entry 13 begins at 186.
			return StringTable.CachedStrings[12] ?? StringTable.Decode(12, 159, 27);
		}

		public static string GetString13()
		{
			return StringTable.CachedStrings[13] ?? StringTable.Decode(13, 186, 23);
		}

		public static string GetString14()
		{
			return StringTable.CachedStrings[14] ?? StringTable.Decode(14, 209, 7);
		}

		public static string GetString15()
		{
			return StringTable.CachedStrings[15] ?? StringTable.Decode(15, 216, 7);
		}

		public static string GetString16()
		{
			// One of the longer entries: 66 bytes from 223, ending at 288, so entry 17 begins at
			// 289.
			return StringTable.CachedStrings[16] ?? StringTable.Decode(16, 223, 66);
		}

		public static string GetString17()
		{
			// Entries 17 and 18 are one byte each, at offsets 289 and 290.
			return StringTable.CachedStrings[17] ?? StringTable.Decode(17, 289, 1);
		}

		public static string GetString18()
		{
			return StringTable.CachedStrings[18] ?? StringTable.Decode(18, 290, 1);
		}

		public static string GetString19()
		{
			// Starts at 291, right after entry 18's single byte, and spans 14 bytes to 304.
			return StringTable.CachedStrings[19] ?? StringTable.Decode(19, 291, 14);
		}

		public static string GetString20()
		{
			return StringTable.CachedStrings[20] ?? StringTable.Decode(20, 305, 8);
		}

		public static string GetString21()
		{
			return StringTable.CachedStrings[21] ?? StringTable.Decode(21, 313, 14);
		}

		public static string GetString22()
		{
			// 26 bytes from 327 end at 352, and entry 23 picks up at 353.
			return StringTable.CachedStrings[22] ?? StringTable.Decode(22, 327, 26);
		}

		public static string GetString23()
		{
			return StringTable.CachedStrings[23] ?? StringTable.Decode(23, 353, 16);
		}

		public static string GetString24()
		{
			return StringTable.CachedStrings[24] ?? StringTable.Decode(24, 369, 22);
		}

		public static string GetString25()
		{
			return StringTable.CachedStrings[25] ?? StringTable.Decode(25, 391, 4);
		}

		public static string GetString26()
		{
			// Entries 26 and 27 are single bytes at 395 and 396; entry 28 follows at 397.
			return StringTable.CachedStrings[26] ?? StringTable.Decode(26, 395, 1);
		}

		public static string GetString27()
		{
			return StringTable.CachedStrings[27] ?? StringTable.Decode(27, 396, 1);
		}

		public static string GetString28()
		{
			return StringTable.CachedStrings[28] ?? StringTable.Decode(28, 397, 5);
		}

		public static string GetString29()
		{
			return StringTable.CachedStrings[29] ?? StringTable.Decode(29, 402, 7);
		}

		public static string GetString30()
		{
			return StringTable.CachedStrings[30] ?? StringTable.Decode(30, 409, 7);
		}

		public static string GetString31()
		{
			// 25 bytes from 416 end at 440, which is why entry 32 starts at 441.
			return StringTable.CachedStrings[31] ?? StringTable.Decode(31, 416, 25);
		}

		public static string GetString32()
		{
			// A 252-byte slice, 441 through 692. Its string has at most 252 characters and fewer
			// if any characters take more than one byte in UTF-8.
			return StringTable.CachedStrings[32] ?? StringTable.Decode(32, 441, 252);
		}

		public static string GetString33()
		{
			// Starts at 693, which is 441 + 252, directly after the long entry before it.
			return StringTable.CachedStrings[33] ?? StringTable.Decode(33, 693, 1);
		}

		public static string GetString34()
		{
			return StringTable.CachedStrings[34] ?? StringTable.Decode(34, 694, 4);
		}

		public static string GetString35()
		{
			return StringTable.CachedStrings[35] ?? StringTable.Decode(35, 698, 8);
		}

		public static string GetString36()
		{
			// 30 bytes from 706 end at 735, and entry 37 begins at 736.
			return StringTable.CachedStrings[36] ?? StringTable.Decode(36, 706, 30);
		}

		public static string GetString37()
		{
			return StringTable.CachedStrings[37] ?? StringTable.Decode(37, 736, 9);
		}

		public static string GetString38()
		{
			return StringTable.CachedStrings[38] ?? StringTable.Decode(38, 745, 3);
		}

		public static string GetString39()
		{
			return StringTable.CachedStrings[39] ?? StringTable.Decode(39, 748, 3);
		}

		public static string GetString40()
		{
			return StringTable.CachedStrings[40] ?? StringTable.Decode(40, 751, 4);
		}

		public static string GetString41()
		{
			return StringTable.CachedStrings[41] ?? StringTable.Decode(41, 755, 2);
		}

		public static string GetString42()
		{
			return StringTable.CachedStrings[42] ?? StringTable.Decode(42, 757, 5);
		}

		public static string GetString43()
		{
			// 21 bytes starting at 762 finish at 782; entry 44 starts at 783.
			return StringTable.CachedStrings[43] ?? StringTable.Decode(43, 762, 21);
		}

		public static string GetString44()
		{
			return StringTable.CachedStrings[44] ?? StringTable.Decode(44, 783, 12);
		}

		public static string GetString45()
		{
			// 33 bytes from 795 end at 827, so entry 46 sits at 828.
			return StringTable.CachedStrings[45] ?? StringTable.Decode(45, 795, 33);
		}

		public static string GetString46()
		{
			return StringTable.CachedStrings[46] ?? StringTable.Decode(46, 828, 4);
		}

		public static string GetString47()
		{
			// A 61-byte entry from 832 to 892; entry 48 follows at 893.
			return StringTable.CachedStrings[47] ?? StringTable.Decode(47, 832, 61);
		}

		public static string GetString48()
		{
			return StringTable.CachedStrings[48] ?? StringTable.Decode(48, 893, 7);
		}

		public static string GetString49()
		{
			return StringTable.CachedStrings[49] ?? StringTable.Decode(49, 900, 4);
		}

		public static string GetString50()
		{
			return StringTable.CachedStrings[50] ?? StringTable.Decode(50, 904, 7);
		}

		public static string GetString51()
		{
			// A single byte at 911 between the 7-byte entry 50 at 904 and the 6-byte entry 52 at
			// 912.
			return StringTable.CachedStrings[51] ?? StringTable.Decode(51, 911, 1);
		}

		public static string GetString52()
		{
			return StringTable.CachedStrings[52] ?? StringTable.Decode(52, 912, 6);
		}

		public static string GetString53()
		{
			return StringTable.CachedStrings[53] ?? StringTable.Decode(53, 918, 10);
		}

		public static string GetString54()
		{
			// 34 bytes from 928 reach 961; entries 55 and 56 are then one byte each at 962 and
			// 963.
			return StringTable.CachedStrings[54] ?? StringTable.Decode(54, 928, 34);
		}

		public static string GetString55()
		{
			return StringTable.CachedStrings[55] ?? StringTable.Decode(55, 962, 1);
		}

		public static string GetString56()
		{
			return StringTable.CachedStrings[56] ?? StringTable.Decode(56, 963, 1);
		}

		public static string GetString57()
		{
			return StringTable.CachedStrings[57] ?? StringTable.Decode(57, 964, 8);
		}

		public static string GetString58()
		{
			return StringTable.CachedStrings[58] ?? StringTable.Decode(58, 972, 5);
		}

		public static string GetString59()
		{
			return StringTable.CachedStrings[59] ?? StringTable.Decode(59, 977, 10);
		}

		public static string GetString60()
		{
			// Entries 60, 61 and 62 are consecutive single bytes at 987, 988 and 989.
			return StringTable.CachedStrings[60] ?? StringTable.Decode(60, 987, 1);
		}

		public static string GetString61()
		{
			return StringTable.CachedStrings[61] ?? StringTable.Decode(61, 988, 1);
		}

		public static string GetString62()
		{
			return StringTable.CachedStrings[62] ?? StringTable.Decode(62, 989, 1);
		}

		public static string GetString63()
		{
			// 26 bytes from 990 end at 1015, and the 2-byte entry 64 occupies 1016 and 1017.
			return StringTable.CachedStrings[63] ?? StringTable.Decode(63, 990, 26);
		}

		public static string GetString64()
		{
			return StringTable.CachedStrings[64] ?? StringTable.Decode(64, 1016, 2);
		}

		public static string GetString65()
		{
			// 39 bytes from 1018 end at 1056; entry 66 begins at 1057.
			return StringTable.CachedStrings[65] ?? StringTable.Decode(65, 1018, 39);
		}

		public static string GetString66()
		{
			return StringTable.CachedStrings[66] ?? StringTable.Decode(66, 1057, 11);
		}

		public static string GetString67()
		{
			return StringTable.CachedStrings[67] ?? StringTable.Decode(67, 1068, 22);
		}

		public static string GetString68()
		{
			return StringTable.CachedStrings[68] ?? StringTable.Decode(68, 1090, 2);
		}

		public static string GetString69()
		{
			return StringTable.CachedStrings[69] ?? StringTable.Decode(69, 1092, 7);
		}

		public static string GetString70()
		{
			// Entry 70 spans 52 bytes from 1099 to 1150, and entry 71 spans the next 60 bytes from
			// 1151 to 1210.
			return StringTable.CachedStrings[70] ?? StringTable.Decode(70, 1099, 52);
		}

		public static string GetString71()
		{
			return StringTable.CachedStrings[71] ?? StringTable.Decode(71, 1151, 60);
		}

		public static string GetString72()
		{
			return StringTable.CachedStrings[72] ?? StringTable.Decode(72, 1211, 4);
		}

		public static string GetString73()
		{
			return StringTable.CachedStrings[73] ?? StringTable.Decode(73, 1215, 4);
		}

		public static string GetString74()
		{
			return StringTable.CachedStrings[74] ?? StringTable.Decode(74, 1219, 5);
		}

		public static string GetString75()
		{
			return StringTable.CachedStrings[75] ?? StringTable.Decode(75, 1224, 4);
		}

		public static string GetString76()
		{
			return StringTable.CachedStrings[76] ?? StringTable.Decode(76, 1228, 4);
		}

		public static string GetString77()
		{
			return StringTable.CachedStrings[77] ?? StringTable.Decode(77, 1232, 16);
		}

		public static string GetString78()
		{
			return StringTable.CachedStrings[78] ?? StringTable.Decode(78, 1248, 10);
		}

		public static string GetString79()
		{
			return StringTable.CachedStrings[79] ?? StringTable.Decode(79, 1258, 1);
		}

		public static string GetString80()
		{
			return StringTable.CachedStrings[80] ?? StringTable.Decode(80, 1259, 5);
		}

		public static string GetString81()
		{
			// A 254-byte slice, 1264 through 1517. As with every entry, the length is counted in
			// bytes, so its string's Length is at most 254.
			return StringTable.CachedStrings[81] ?? StringTable.Decode(81, 1264, 254);
		}

		public static string GetString82()
		{
			// Starts at 1518, which is 1264 + 254, and takes 63 bytes up to 1580.
			return StringTable.CachedStrings[82] ?? StringTable.Decode(82, 1518, 63);
		}

		public static string GetString83()
		{
			return StringTable.CachedStrings[83] ?? StringTable.Decode(83, 1581, 2);
		}

		public static string GetString84()
		{
			// 105 bytes from 1583 end at 1687; entry 85 begins at 1688.
			return StringTable.CachedStrings[84] ?? StringTable.Decode(84, 1583, 105);
		}

		public static string GetString85()
		{
			return StringTable.CachedStrings[85] ?? StringTable.Decode(85, 1688, 12);
		}

		public static string GetString86()
		{
			// Entries 86 and 87 are back to back: 151 bytes from 1700 end at 1850, and entry 87's
			// 131 bytes start at 1851.
			return StringTable.CachedStrings[86] ?? StringTable.Decode(86, 1700, 151);
		}

		public static string GetString87()
		{
			return StringTable.CachedStrings[87] ?? StringTable.Decode(87, 1851, 131);
		}

		public static string GetString88()
		{
			// The largest slice in the table: 401 bytes from 1982 through 2382. The first call
			// pays the full decoding cost and every later call returns the cached string.
			return StringTable.CachedStrings[88] ?? StringTable.Decode(88, 1982, 401);
		}

		public static string GetString89()
		{
			// Starts at 2383, which is 1982 + 401, directly after the 401-byte entry.
			return StringTable.CachedStrings[89] ?? StringTable.Decode(89, 2383, 46);
		}

		public static string GetString90()
		{
			return StringTable.CachedStrings[90] ?? StringTable.Decode(90, 2429, 6);
		}

		public static string GetString91()
		{
			return StringTable.CachedStrings[91] ?? StringTable.Decode(91, 2435, 6);
		}

		public static string GetString92()
		{
			return StringTable.CachedStrings[92] ?? StringTable.Decode(92, 2441, 15);
		}

		public static string GetString93()
		{
			return StringTable.CachedStrings[93] ?? StringTable.Decode(93, 2456, 9);
		}

		public static string GetString94()
		{
			return StringTable.CachedStrings[94] ?? StringTable.Decode(94, 2465, 20);
		}

		public static string GetString95()
		{
			return StringTable.CachedStrings[95] ?? StringTable.Decode(95, 2485, 5);
		}

		public static string GetString96()
		{
			return StringTable.CachedStrings[96] ?? StringTable.Decode(96, 2490, 15);
		}

		public static string GetString97()
		{
			return StringTable.CachedStrings[97] ?? StringTable.Decode(97, 2505, 20);
		}

		public static string GetString98()
		{
			return StringTable.CachedStrings[98] ?? StringTable.Decode(98, 2525, 9);
		}

		public static string GetString99()
		{
			// 81 bytes from 2534 end at 2614; entry 100 starts at 2615.
			return StringTable.CachedStrings[99] ?? StringTable.Decode(99, 2534, 81);
		}

		public static string GetString100()
		{
			return StringTable.CachedStrings[100] ?? StringTable.Decode(100, 2615, 23);
		}

		public static string GetString101()
		{
			// 93 bytes from 2638 run to 2730, and entry 102 begins at 2731.
			return StringTable.CachedStrings[101] ?? StringTable.Decode(101, 2638, 93);
		}

		public static string GetString102()
		{
			return StringTable.CachedStrings[102] ?? StringTable.Decode(102, 2731, 7);
		}

		public static string GetString103()
		{
			return StringTable.CachedStrings[103] ?? StringTable.Decode(103, 2738, 8);
		}

		public static string GetString104()
		{
			return StringTable.CachedStrings[104] ?? StringTable.Decode(104, 2746, 10);
		}

		public static string GetString105()
		{
			return StringTable.CachedStrings[105] ?? StringTable.Decode(105, 2756, 3);
		}

		public static string GetString106()
		{
			return StringTable.CachedStrings[106] ?? StringTable.Decode(106, 2759, 4);
		}

		public static string GetString107()
		{
			return StringTable.CachedStrings[107] ?? StringTable.Decode(107, 2763, 6);
		}

		public static string GetString108()
		{
			return StringTable.CachedStrings[108] ?? StringTable.Decode(108, 2769, 5);
		}

		public static string GetString109()
		{
			return StringTable.CachedStrings[109] ?? StringTable.Decode(109, 2774, 17);
		}

		public static string GetString110()
		{
			return StringTable.CachedStrings[110] ?? StringTable.Decode(110, 2791, 30);
		}

		public static string GetString111()
		{
			return StringTable.CachedStrings[111] ?? StringTable.Decode(111, 2821, 12);
		}

		public static string GetString112()
		{
			// 23 bytes from 2833 end at 2855; entry 113 picks up at 2856.
			return StringTable.CachedStrings[112] ?? StringTable.Decode(112, 2833, 23);
		}

		public static string GetString113()
		{
			return StringTable.CachedStrings[113] ?? StringTable.Decode(113, 2856, 11);
		}

		public static string GetString114()
		{
			return StringTable.CachedStrings[114] ?? StringTable.Decode(114, 2867, 17);
		}

		public static string GetString115()
		{
			return StringTable.CachedStrings[115] ?? StringTable.Decode(115, 2884, 2);
		}

		public static string GetString116()
		{
			return StringTable.CachedStrings[116] ?? StringTable.Decode(116, 2886, 5);
		}

		public static string GetString117()
		{
			return StringTable.CachedStrings[117] ?? StringTable.Decode(117, 2891, 4);
		}

		public static string GetString118()
		{
			return StringTable.CachedStrings[118] ?? StringTable.Decode(118, 2895, 5);
		}

		public static string GetString119()
		{
			return StringTable.CachedStrings[119] ?? StringTable.Decode(119, 2900, 12);
		}

		public static string GetString120()
		{
			return StringTable.CachedStrings[120] ?? StringTable.Decode(120, 2912, 12);
		}

		public static string GetString121()
		{
			return StringTable.CachedStrings[121] ?? StringTable.Decode(121, 2924, 11);
		}

		public static string GetString122()
		{
			// Entries 122 and 123 both take 17 bytes, at 2935 and 2952, which is 2935 + 17.
			return StringTable.CachedStrings[122] ?? StringTable.Decode(122, 2935, 17);
		}

		public static string GetString123()
		{
			return StringTable.CachedStrings[123] ?? StringTable.Decode(123, 2952, 17);
		}

		public static string GetString124()
		{
			return StringTable.CachedStrings[124] ?? StringTable.Decode(124, 2969, 10);
		}

		public static string GetString125()
		{
			return StringTable.CachedStrings[125] ?? StringTable.Decode(125, 2979, 17);
		}

		public static string GetString126()
		{
			return StringTable.CachedStrings[126] ?? StringTable.Decode(126, 2996, 6);
		}

		public static string GetString127()
		{
			return StringTable.CachedStrings[127] ?? StringTable.Decode(127, 3002, 13);
		}

		public static string GetString128()
		{
			return StringTable.CachedStrings[128] ?? StringTable.Decode(128, 3015, 9);
		}

		public static string GetString129()
		{
			return StringTable.CachedStrings[129] ?? StringTable.Decode(129, 3024, 5);
		}

		public static string GetString130()
		{
			return StringTable.CachedStrings[130] ?? StringTable.Decode(130, 3029, 11);
		}

		public static string GetString131()
		{
			return StringTable.CachedStrings[131] ?? StringTable.Decode(131, 3040, 11);
		}

		public static string GetString132()
		{
			// 40 bytes from 3051 end at 3090, and the 93-byte entry 133 follows at 3091.
			return StringTable.CachedStrings[132] ?? StringTable.Decode(132, 3051, 40);
		}

		public static string GetString133()
		{
			// 93 bytes from 3091 to 3183, the same byte length as entry 101 but at a different
			// offset, so each decodes its own bytes.
			return StringTable.CachedStrings[133] ?? StringTable.Decode(133, 3091, 93);
		}

		public static string GetString134()
		{
			return StringTable.CachedStrings[134] ?? StringTable.Decode(134, 3184, 11);
		}

		public static string GetString135()
		{
			return StringTable.CachedStrings[135] ?? StringTable.Decode(135, 3195, 9);
		}

		public static string GetString136()
		{
			return StringTable.CachedStrings[136] ?? StringTable.Decode(136, 3204, 10);
		}

		public static string GetString137()
		{
			return StringTable.CachedStrings[137] ?? StringTable.Decode(137, 3214, 2);
		}

		public static string GetString138()
		{
			return StringTable.CachedStrings[138] ?? StringTable.Decode(138, 3216, 6);
		}

		public static string GetString139()
		{
			return StringTable.CachedStrings[139] ?? StringTable.Decode(139, 3222, 5);
		}

		public static string GetString140()
		{
			return StringTable.CachedStrings[140] ?? StringTable.Decode(140, 3227, 12);
		}

		public static string GetString141()
		{
			return StringTable.CachedStrings[141] ?? StringTable.Decode(141, 3239, 11);
		}

		public static string GetString142()
		{
			return StringTable.CachedStrings[142] ?? StringTable.Decode(142, 3250, 6);
		}

		public static string GetString143()
		{
			return StringTable.CachedStrings[143] ?? StringTable.Decode(143, 3256, 12);
		}

		public static string GetString144()
		{
			return StringTable.CachedStrings[144] ?? StringTable.Decode(144, 3268, 11);
		}

		public static string GetString145()
		{
			return StringTable.CachedStrings[145] ?? StringTable.Decode(145, 3279, 6);
		}

		public static string GetString146()
		{
			// Entries 146 through 149 are each 22 bytes long, at 3285, 3307, 3329 and 3351, each
			// start being the previous one plus 22; the run ends at 3372.
			return StringTable.CachedStrings[146] ?? StringTable.Decode(146, 3285, 22);
		}

		public static string GetString147()
		{
			return StringTable.CachedStrings[147] ?? StringTable.Decode(147, 3307, 22);
		}

		public static string GetString148()
		{
			return StringTable.CachedStrings[148] ?? StringTable.Decode(148, 3329, 22);
		}

		public static string GetString149()
		{
			return StringTable.CachedStrings[149] ?? StringTable.Decode(149, 3351, 22);
		}

		public static string GetString150()
		{
			// Starts at 3373, which is 3351 + 22, right after the four equal-sized entries.
			return StringTable.CachedStrings[150] ?? StringTable.Decode(150, 3373, 15);
		}

		public static string GetString151()
		{
			return StringTable.CachedStrings[151] ?? StringTable.Decode(151, 3388, 11);
		}

		public static string GetString152()
		{
			return StringTable.CachedStrings[152] ?? StringTable.Decode(152, 3399, 7);
		}

		public static string GetString153()
		{
			return StringTable.CachedStrings[153] ?? StringTable.Decode(153, 3406, 6);
		}

		public static string GetString154()
		{
			return StringTable.CachedStrings[154] ?? StringTable.Decode(154, 3412, 11);
		}

		public static string GetString155()
		{
			return StringTable.CachedStrings[155] ?? StringTable.Decode(155, 3423, 8);
		}

		public static string GetString156()
		{
			return StringTable.CachedStrings[156] ?? StringTable.Decode(156, 3431, 9);
		}

		public static string GetString157()
		{
			return StringTable.CachedStrings[157] ?? StringTable.Decode(157, 3440, 7);
		}

		public static string GetString158()
		{
			return StringTable.CachedStrings[158] ?? StringTable.Decode(158, 3447, 7);
		}

		public static string GetString159()
		{
			return StringTable.CachedStrings[159] ?? StringTable.Decode(159, 3454, 5);
		}

		public static string GetString160()
		{
			return StringTable.CachedStrings[160] ?? StringTable.Decode(160, 3459, 5);
		}

		public static string GetString161()
		{
			// Entries 161 through 176 are one or two bytes each, packed from 3464 up to 3491. A
			// two-byte entry may decode to two ASCII characters or to a single non-ASCII
			// character.
			return StringTable.CachedStrings[161] ?? StringTable.Decode(161, 3464, 2);
		}

		public static string GetString162()
		{
			return StringTable.CachedStrings[162] ?? StringTable.Decode(162, 3466, 3);
		}

		public static string GetString163()
		{
			return StringTable.CachedStrings[163] ?? StringTable.Decode(163, 3469, 2);
		}

		public static string GetString164()
		{
			return StringTable.CachedStrings[164] ?? StringTable.Decode(164, 3471, 1);
		}

		public static string GetString165()
		{
			return StringTable.CachedStrings[165] ?? StringTable.Decode(165, 3472, 1);
		}

		public static string GetString166()
		{
			return StringTable.CachedStrings[166] ?? StringTable.Decode(166, 3473, 1);
		}

		public static string GetString167()
		{
			return StringTable.CachedStrings[167] ?? StringTable.Decode(167, 3474, 2);
		}

		public static string GetString168()
		{
			return StringTable.CachedStrings[168] ?? StringTable.Decode(168, 3476, 2);
		}

		public static string GetString169()
		{
			return StringTable.CachedStrings[169] ?? StringTable.Decode(169, 3478, 2);
		}

		public static string GetString170()
		{
			return StringTable.CachedStrings[170] ?? StringTable.Decode(170, 3480, 2);
		}

		public static string GetString171()
		{
			return StringTable.CachedStrings[171] ?? StringTable.Decode(171, 3482, 2);
		}

		public static string GetString172()
		{
			return StringTable.CachedStrings[172] ?? StringTable.Decode(172, 3484, 2);
		}

		public static string GetString173()
		{
			// Entries 173 and 174 are single bytes at 3486 and 3487; entry 175 resumes two-byte
			// entries at 3488.
			return StringTable.CachedStrings[173] ?? StringTable.Decode(173, 3486, 1);
		}

		public static string GetString174()
		{
			return StringTable.CachedStrings[174] ?? StringTable.Decode(174, 3487, 1);
		}

		public static string GetString175()
		{
			return StringTable.CachedStrings[175] ?? StringTable.Decode(175, 3488, 2);
		}

		public static string GetString176()
		{
			return StringTable.CachedStrings[176] ?? StringTable.Decode(176, 3490, 2);
		}

		public static string GetString177()
		{
			// After the run of short entries, this 17-byte entry starts at 3492, which is 3490 +
			// 2.
			return StringTable.CachedStrings[177] ?? StringTable.Decode(177, 3492, 17);
		}

		public static string GetString178()
		{
			return StringTable.CachedStrings[178] ?? StringTable.Decode(178, 3509, 18);
		}

		public static string GetString179()
		{
			// 59 bytes from 3527 end at 3585; entry 180 begins at 3586.
			return StringTable.CachedStrings[179] ?? StringTable.Decode(179, 3527, 59);
		}

		public static string GetString180()
		{
			return StringTable.CachedStrings[180] ?? StringTable.Decode(180, 3586, 12);
		}

		public static string GetString181()
		{
			return StringTable.CachedStrings[181] ?? StringTable.Decode(181, 3598, 7);
		}

		public static string GetString182()
		{
			return StringTable.CachedStrings[182] ?? StringTable.Decode(182, 3605, 15);
		}

		public static string GetString183()
		{
			// 26 bytes from 3620 end at 3645, and entry 184 follows at 3646.
			return StringTable.CachedStrings[183] ?? StringTable.Decode(183, 3620, 26);
		}

		public static string GetString184()
		{
			return StringTable.CachedStrings[184] ?? StringTable.Decode(184, 3646, 7);
		}

		public static string GetString185()
		{
			// Entries 185 and 186 are one byte each, at 3653 and 3654.
			return StringTable.CachedStrings[185] ?? StringTable.Decode(185, 3653, 1);
		}

		public static string GetString186()
		{
			return StringTable.CachedStrings[186] ?? StringTable.Decode(186, 3654, 1);
		}

		public static string GetString187()
		{
			return StringTable.CachedStrings[187] ?? StringTable.Decode(187, 3655, 7);
		}

		public static string GetString188()
		{
			return StringTable.CachedStrings[188] ?? StringTable.Decode(188, 3662, 8);
		}

		public static string GetString189()
		{
			return StringTable.CachedStrings[189] ?? StringTable.Decode(189, 3670, 8);
		}

		public static string GetString190()
		{
			return StringTable.CachedStrings[190] ?? StringTable.Decode(190, 3678, 5);
		}

		public static string GetString191()
		{
			return StringTable.CachedStrings[191] ?? StringTable.Decode(191, 3683, 2);
		}

		public static string GetString192()
		{
			return StringTable.CachedStrings[192] ?? StringTable.Decode(192, 3685, 1);
		}

		public static string GetString193()
		{
			return StringTable.CachedStrings[193] ?? StringTable.Decode(193, 3686, 2);
		}

		public static string GetString194()
		{
			return StringTable.CachedStrings[194] ?? StringTable.Decode(194, 3688, 1);
		}

		public static string GetString195()
		{
			return StringTable.CachedStrings[195] ?? StringTable.Decode(195, 3689, 2);
		}

		public static string GetString196()
		{
			// 12 bytes from 3691 end at 3702, and entry 197's 3 bytes take 3703 to 3705.
			return StringTable.CachedStrings[196] ?? StringTable.Decode(196, 3691, 12);
		}

		public static string GetString197()
		{
			return StringTable.CachedStrings[197] ?? StringTable.Decode(197, 3703, 3);
		}

		public static string GetString198()
		{
			return StringTable.CachedStrings[198] ?? StringTable.Decode(198, 3706, 12);
		}

		public static string GetString199()
		{
			return StringTable.CachedStrings[199] ?? StringTable.Decode(199, 3718, 9);
		}

		public static string GetString200()
		{
			return StringTable.CachedStrings[200] ?? StringTable.Decode(200, 3727, 11);
		}

		public static string GetString201()
		{
			return StringTable.CachedStrings[201] ?? StringTable.Decode(201, 3738, 8);
		}

		public static string GetString202()
		{
			return StringTable.CachedStrings[202] ?? StringTable.Decode(202, 3746, 12);
		}

		public static string GetString203()
		{
			return StringTable.CachedStrings[203] ?? StringTable.Decode(203, 3758, 9);
		}

		public static string GetString204()
		{
			return StringTable.CachedStrings[204] ?? StringTable.Decode(204, 3767, 13);
		}

		public static string GetString205()
		{
			return StringTable.CachedStrings[205] ?? StringTable.Decode(205, 3780, 10);
		}

		public static string GetString206()
		{
			return StringTable.CachedStrings[206] ?? StringTable.Decode(206, 3790, 13);
		}

		public static string GetString207()
		{
			return StringTable.CachedStrings[207] ?? StringTable.Decode(207, 3803, 10);
		}

		public static string GetString208()
		{
			return StringTable.CachedStrings[208] ?? StringTable.Decode(208, 3813, 6);
		}

		public static string GetString209()
		{
			return StringTable.CachedStrings[209] ?? StringTable.Decode(209, 3819, 6);
		}

		public static string GetString210()
		{
			return StringTable.CachedStrings[210] ?? StringTable.Decode(210, 3825, 4);
		}

		public static string GetString211()
		{
			return StringTable.CachedStrings[211] ?? StringTable.Decode(211, 3829, 3);
		}

		public static string GetString212()
		{
			return StringTable.CachedStrings[212] ?? StringTable.Decode(212, 3832, 3);
		}

		public static string GetString213()
		{
			return StringTable.CachedStrings[213] ?? StringTable.Decode(213, 3835, 2);
		}

		public static string GetString214()
		{
			// A single byte at 3837, between the 2-byte entry 213 at 3835 and the 7-byte entry 215
			// at 3838.
			return StringTable.CachedStrings[214] ?? StringTable.Decode(214, 3837, 1);
		}

		public static string GetString215()
		{
			return StringTable.CachedStrings[215] ?? StringTable.Decode(215, 3838, 7);
		}

		public static string GetString216()
		{
			return StringTable.CachedStrings[216] ?? StringTable.Decode(216, 3845, 7);
		}

		public static string GetString217()
		{
			return StringTable.CachedStrings[217] ?? StringTable.Decode(217, 3852, 5);
		}

		public static string GetString218()
		{
			return StringTable.CachedStrings[218] ?? StringTable.Decode(218, 3857, 2);
		}

		public static string GetString219()
		{
			return StringTable.CachedStrings[219] ?? StringTable.Decode(219, 3859, 8);
		}

		public static string GetString220()
		{
			return StringTable.CachedStrings[220] ?? StringTable.Decode(220, 3867, 8);
		}

		public static string GetString221()
		{
			return StringTable.CachedStrings[221] ?? StringTable.Decode(221, 3875, 4);
		}

		public static string GetString222()
		{
			return StringTable.CachedStrings[222] ?? StringTable.Decode(222, 3879, 1);
		}

		public static string GetString223()
		{
			// Entries 223, 224 and 225 are 7 bytes each, at 3880, 3887 and 3894.
			return StringTable.CachedStrings[223] ?? StringTable.Decode(223, 3880, 7);
		}

		public static string GetString224()
		{
			return StringTable.CachedStrings[224] ?? StringTable.Decode(224, 3887, 7);
		}

		public static string GetString225()
		{
			return StringTable.CachedStrings[225] ?? StringTable.Decode(225, 3894, 7);
		}

		public static string GetString226()
		{
			return StringTable.CachedStrings[226] ?? StringTable.Decode(226, 3901, 5);
		}

		public static string GetString227()
		{
			return StringTable.CachedStrings[227] ?? StringTable.Decode(227, 3906, 8);
		}

		public static string GetString228()
		{
			return StringTable.CachedStrings[228] ?? StringTable.Decode(228, 3914, 6);
		}

		public static string GetString229()
		{
			return StringTable.CachedStrings[229] ?? StringTable.Decode(229, 3920, 15);
		}

		public static string GetString230()
		{
			return StringTable.CachedStrings[230] ?? StringTable.Decode(230, 3935, 5);
		}

		public static string GetString231()
		{
			return StringTable.CachedStrings[231] ?? StringTable.Decode(231, 3940, 11);
		}

		public static string GetString232()
		{
			return StringTable.CachedStrings[232] ?? StringTable.Decode(232, 3951, 1);
		}

		public static string GetString233()
		{
			return StringTable.CachedStrings[233] ?? StringTable.Decode(233, 3952, 7);
		}

		public static string GetString234()
		{
			return StringTable.CachedStrings[234] ?? StringTable.Decode(234, 3959, 8);
		}

		public static string GetString235()
		{
			return StringTable.CachedStrings[235] ?? StringTable.Decode(235, 3967, 9);
		}

		public static string GetString236()
		{
			// 22 bytes from 3976 end at 3997; entry 237 starts at 3998.
			return StringTable.CachedStrings[236] ?? StringTable.Decode(236, 3976, 22);
		}

		public static string GetString237()
		{
			return StringTable.CachedStrings[237] ?? StringTable.Decode(237, 3998, 17);
		}

		public static string GetString238()
		{
			return StringTable.CachedStrings[238] ?? StringTable.Decode(238, 4015, 11);
		}

		public static string GetString239()
		{
			return StringTable.CachedStrings[239] ?? StringTable.Decode(239, 4026, 8);
		}

		public static string GetString240()
		{
			return StringTable.CachedStrings[240] ?? StringTable.Decode(240, 4034, 8);
		}

		public static string GetString241()
		{
			return StringTable.CachedStrings[241] ?? StringTable.Decode(241, 4042, 10);
		}

		public static string GetString242()
		{
			return StringTable.CachedStrings[242] ?? StringTable.Decode(242, 4052, 7);
		}

		public static string GetString243()
		{
			return StringTable.CachedStrings[243] ?? StringTable.Decode(243, 4059, 7);
		}

		public static string GetString244()
		{
			return StringTable.CachedStrings[244] ?? StringTable.Decode(244, 4066, 7);
		}

		public static string GetString245()
		{
			return StringTable.CachedStrings[245] ?? StringTable.Decode(245, 4073, 2);
		}

		public static string GetString246()
		{
			return StringTable.CachedStrings[246] ?? StringTable.Decode(246, 4075, 3);
		}

		public static string GetString247()
		{
			// Entries 247 through 253 are each 7 bytes long, starting at 4078 and stepping by 7 to
			// 4120; the run ends at 4126.
			return StringTable.CachedStrings[247] ?? StringTable.Decode(247, 4078, 7);
		}

		public static string GetString248()
		{
			return StringTable.CachedStrings[248] ?? StringTable.Decode(248, 4085, 7);
		}

		public static string GetString249()
		{
			return StringTable.CachedStrings[249] ?? StringTable.Decode(249, 4092, 7);
		}

		public static string GetString250()
		{
			return StringTable.CachedStrings[250] ?? StringTable.Decode(250, 4099, 7);
		}

		public static string GetString251()
		{
			return StringTable.CachedStrings[251] ?? StringTable.Decode(251, 4106, 7);
		}

		public static string GetString252()
		{
			return StringTable.CachedStrings[252] ?? StringTable.Decode(252, 4113, 7);
		}

		public static string GetString253()
		{
			return StringTable.CachedStrings[253] ?? StringTable.Decode(253, 4120, 7);
		}

		public static string GetString254()
		{
			// A single byte at 4127, right after the seven 7-byte entries, which take 49 bytes
			// from 4078.
			return StringTable.CachedStrings[254] ?? StringTable.Decode(254, 4127, 1);
		}

		public static string GetString255()
		{
			// 19 bytes from 4128 end at 4146; entries 256 to 259 then take 7 bytes each from 4147.
			return StringTable.CachedStrings[255] ?? StringTable.Decode(255, 4128, 19);
		}

		public static string GetString256()
		{
			return StringTable.CachedStrings[256] ?? StringTable.Decode(256, 4147, 7);
		}

		public static string GetString257()
		{
			return StringTable.CachedStrings[257] ?? StringTable.Decode(257, 4154, 7);
		}

		public static string GetString258()
		{
			return StringTable.CachedStrings[258] ?? StringTable.Decode(258, 4161, 7);
		}

		public static string GetString259()
		{
			return StringTable.CachedStrings[259] ?? StringTable.Decode(259, 4168, 7);
		}

		public static string GetString260()
		{
			// Starts at 4175, which is 4147 + 4 × 7, the end of entries 256 to 259.
			return StringTable.CachedStrings[260] ?? StringTable.Decode(260, 4175, 9);
		}

		public static string GetString261()
		{
			return StringTable.CachedStrings[261] ?? StringTable.Decode(261, 4184, 7);
		}

		public static string GetString262()
		{
			return StringTable.CachedStrings[262] ?? StringTable.Decode(262, 4191, 7);
		}

		public static string GetString263()
		{
			// 18 bytes from 4198 run to 4215, and entry 264 starts at 4216.
			return StringTable.CachedStrings[263] ?? StringTable.Decode(263, 4198, 18);
		}

		public static string GetString264()
		{
			return StringTable.CachedStrings[264] ?? StringTable.Decode(264, 4216, 4);
		}

		public static string GetString265()
		{
			return StringTable.CachedStrings[265] ?? StringTable.Decode(265, 4220, 8);
		}

		public static string GetString266()
		{
			return StringTable.CachedStrings[266] ?? StringTable.Decode(266, 4228, 4);
		}

		public static string GetString267()
		{
			return StringTable.CachedStrings[267] ?? StringTable.Decode(267, 4232, 1);
		}

		public static string GetString268()
		{
			return StringTable.CachedStrings[268] ?? StringTable.Decode(268, 4233, 6);
		}

		public static string GetString269()
		{
			// 53 bytes from 4239 end at 4291; entry 270 begins at 4292.
			return StringTable.CachedStrings[269] ?? StringTable.Decode(269, 4239, 53);
		}

		public static string GetString270()
		{
			return StringTable.CachedStrings[270] ?? StringTable.Decode(270, 4292, 12);
		}

		public static string GetString271()
		{
			return StringTable.CachedStrings[271] ?? StringTable.Decode(271, 4304, 20);
		}

		public static string GetString272()
		{
			return StringTable.CachedStrings[272] ?? StringTable.Decode(272, 4324, 2);
		}

		public static string GetString273()
		{
			return StringTable.CachedStrings[273] ?? StringTable.Decode(273, 4326, 10);
		}

		public static string GetString274()
		{
			// 21 bytes from 4336 end at 4356; entry 275 takes the next 4 bytes.
			return StringTable.CachedStrings[274] ?? StringTable.Decode(274, 4336, 21);
		}

		public static string GetString275()
		{
			return StringTable.CachedStrings[275] ?? StringTable.Decode(275, 4357, 4);
		}

		public static string GetString276()
		{
			return StringTable.CachedStrings[276] ?? StringTable.Decode(276, 4361, 5);
		}

		public static string GetString277()
		{
			return StringTable.CachedStrings[277] ?? StringTable.Decode(277, 4366, 8);
		}

		public static string GetString278()
		{
			return StringTable.CachedStrings[278] ?? StringTable.Decode(278, 4374, 1);
		}

		public static string GetString279()
		{
			return StringTable.CachedStrings[279] ?? StringTable.Decode(279, 4375, 6);
		}

		public static string GetString280()
		{
			// Entries 280 through 295 are a run of 26-to-70-byte slices; this one is 33 bytes from
			// 4381 to 4413, and entry 281 starts at 4414.
			return StringTable.CachedStrings[280] ?? StringTable.Decode(280, 4381, 33);
		}

		public static string GetString281()
		{
			return StringTable.CachedStrings[281] ?? StringTable.Decode(281, 4414, 36);
		}

		public static string GetString282()
		{
			return StringTable.CachedStrings[282] ?? StringTable.Decode(282, 4450, 39);
		}

		public static string GetString283()
		{
			return StringTable.CachedStrings[283] ?? StringTable.Decode(283, 4489, 40);
		}

		public static string GetString284()
		{
			return StringTable.CachedStrings[284] ?? StringTable.Decode(284, 4529, 34);
		}

		public static string GetString285()
		{
			return StringTable.CachedStrings[285] ?? StringTable.Decode(285, 4563, 30);
		}

		public static string GetString286()
		{
			return StringTable.CachedStrings[286] ?? StringTable.Decode(286, 4593, 37);
		}

		public static string GetString287()
		{
			return StringTable.CachedStrings[287] ?? StringTable.Decode(287, 4630, 29);
		}

		public static string GetString288()
		{
			// 43 bytes from 4659 end at 4701, and entry 289's 48 bytes start at 4702.
			return StringTable.CachedStrings[288] ?? StringTable.Decode(288, 4659, 43);
		}

		public static string GetString289()
		{
			return StringTable.CachedStrings[289] ?? StringTable.Decode(289, 4702, 48);
		}

		public static string GetString290()
		{
			return StringTable.CachedStrings[290] ?? StringTable.Decode(290, 4750, 46);
		}

		public static string GetString291()
		{
			return StringTable.CachedStrings[291] ?? StringTable.Decode(291, 4796, 26);
		}

		public static string GetString292()
		{
			return StringTable.CachedStrings[292] ?? StringTable.Decode(292, 4822, 46);
		}

		public static string GetString293()
		{
			return StringTable.CachedStrings[293] ?? StringTable.Decode(293, 4868, 55);
		}

		public static string GetString294()
		{
			// 70 bytes from 4923 end at 4992, so entry 295 begins at 4993.
			return StringTable.CachedStrings[294] ?? StringTable.Decode(294, 4923, 70);
		}

		public static string GetString295()
		{
			return StringTable.CachedStrings[295] ?? StringTable.Decode(295, 4993, 44);
		}

		public static string GetString296()
		{
			// Starts at 5037, which is 4993 + 44, the end of entry 295.
			return StringTable.CachedStrings[296] ?? StringTable.Decode(296, 5037, 22);
		}

		public static string GetString297()
		{
			return StringTable.CachedStrings[297] ?? StringTable.Decode(297, 5059, 17);
		}

		public static string GetString298()
		{
			return StringTable.CachedStrings[298] ?? StringTable.Decode(298, 5076, 34);
		}

		public static string GetString299()
		{
			return StringTable.CachedStrings[299] ?? StringTable.Decode(299, 5110, 31);
		}

		public static string GetString300()
		{
			return StringTable.CachedStrings[300] ?? StringTable.Decode(300, 5141, 6);
		}

		public static string GetString301()
		{
			return StringTable.CachedStrings[301] ?? StringTable.Decode(301, 5147, 5);
		}

		public static string GetString302()
		{
			return StringTable.CachedStrings[302] ?? StringTable.Decode(302, 5152, 6);
		}

		public static string GetString303()
		{
			return StringTable.CachedStrings[303] ?? StringTable.Decode(303, 5158, 6);
		}

		public static string GetString304()
		{
			// 21 bytes from 5164 end at 5184; entry 305 begins at 5185.
			return StringTable.CachedStrings[304] ?? StringTable.Decode(304, 5164, 21);
		}

		public static string GetString305()
		{
			return StringTable.CachedStrings[305] ?? StringTable.Decode(305, 5185, 5);
		}

		public static string GetString306()
		{
			return StringTable.CachedStrings[306] ?? StringTable.Decode(306, 5190, 6);
		}

		public static string GetString307()
		{
			return StringTable.CachedStrings[307] ?? StringTable.Decode(307, 5196, 6);
		}

		public static string GetString308()
		{
			// 53 bytes from 5202 end at 5254, and entry 309 takes 42 bytes from 5255.
			return StringTable.CachedStrings[308] ?? StringTable.Decode(308, 5202, 53);
		}

		public static string GetString309()
		{
			return StringTable.CachedStrings[309] ?? StringTable.Decode(309, 5255, 42);
		}

		public static string GetString310()
		{
			// Another 70-byte entry, from 5297 to 5366; entry 311 follows at 5367.
			return StringTable.CachedStrings[310] ?? StringTable.Decode(310, 5297, 70);
		}

		public static string GetString311()
		{
			return StringTable.CachedStrings[311] ?? StringTable.Decode(311, 5367, 7);
		}

		public static string GetString312()
		{
			return StringTable.CachedStrings[312] ?? StringTable.Decode(312, 5374, 20);
		}

		public static string GetString313()
		{
			return StringTable.CachedStrings[313] ?? StringTable.Decode(313, 5394, 27);
		}

		public static string GetString314()
		{
			return StringTable.CachedStrings[314] ?? StringTable.Decode(314, 5421, 29);
		}

		public static string GetString315()
		{
			return StringTable.CachedStrings[315] ?? StringTable.Decode(315, 5450, 24);
		}

		public static string GetString316()
		{
			// 67 bytes from 5474 end at 5540, and entry 317's 54 bytes begin at 5541.
			return StringTable.CachedStrings[316] ?? StringTable.Decode(316, 5474, 67);
		}

		public static string GetString317()
		{
			return StringTable.CachedStrings[317] ?? StringTable.Decode(317, 5541, 54);
		}

		public static string GetString318()
		{
			return StringTable.CachedStrings[318] ?? StringTable.Decode(318, 5595, 37);
		}

		public static string GetString319()
		{
			return StringTable.CachedStrings[319] ?? StringTable.Decode(319, 5632, 34);
		}

		public static string GetString320()
		{
			return StringTable.CachedStrings[320] ?? StringTable.Decode(320, 5666, 37);
		}

		public static string GetString321()
		{
			// 38 bytes from 5703 end at 5740; entry 322 starts at 5741.
			return StringTable.CachedStrings[321] ?? StringTable.Decode(321, 5703, 38);
		}

		public static string GetString322()
		{
			return StringTable.CachedStrings[322] ?? StringTable.Decode(322, 5741, 34);
		}

		public static string GetString323()
		{
			return StringTable.CachedStrings[323] ?? StringTable.Decode(323, 5775, 30);
		}

		public static string GetString324()
		{
			return StringTable.CachedStrings[324] ?? StringTable.Decode(324, 5805, 24);
		}

		public static string GetString325()
		{
			return StringTable.CachedStrings[325] ?? StringTable.Decode(325, 5829, 15);
		}

		public static string GetString326()
		{
			return StringTable.CachedStrings[326] ?? StringTable.Decode(326, 5844, 12);
		}

		public static string GetString327()
		{
			return StringTable.CachedStrings[327] ?? StringTable.Decode(327, 5856, 5);
		}

		public static string GetString328()
		{
			return StringTable.CachedStrings[328] ?? StringTable.Decode(328, 5861, 13);
		}

		public static string GetString329()
		{
			// A 3-byte entry at 5874, after entry 328's 13 bytes from 5861.
			return StringTable.CachedStrings[329] ?? StringTable.Decode(329, 5874, 3);
		}

		public static string GetString330()
		{
			return StringTable.CachedStrings[330] ?? StringTable.Decode(330, 5877, 4);
		}

		public static string GetString331()
		{
			return StringTable.CachedStrings[331] ?? StringTable.Decode(331, 5881, 15);
		}

		public static string GetString332()
		{
			return StringTable.CachedStrings[332] ?? StringTable.Decode(332, 5896, 10);
		}

		public static string GetString333()
		{
			return StringTable.CachedStrings[333] ?? StringTable.Decode(333, 5906, 17);
		}

		public static string GetString334()
		{
			return StringTable.CachedStrings[334] ?? StringTable.Decode(334, 5923, 15);
		}

		public static string GetString335()
		{
			return StringTable.CachedStrings[335] ?? StringTable.Decode(335, 5938, 11);
		}

		public static string GetString336()
		{
			return StringTable.CachedStrings[336] ?? StringTable.Decode(336, 5949, 4);
		}

		public static string GetString337()
		{
			// 19 bytes from 5953 end at 5971, and entry 338 follows at 5972.
			return StringTable.CachedStrings[337] ?? StringTable.Decode(337, 5953, 19);
		}

		public static string GetString338()
		{
			return StringTable.CachedStrings[338] ?? StringTable.Decode(338, 5972, 11);
		}

		public static string GetString339()
		{
			// 50 bytes from 5983 to 6032; the single-byte entry 340 then sits at 6033.
			return StringTable.CachedStrings[339] ?? StringTable.Decode(339, 5983, 50);
		}

		public static string GetString340()
		{
			return StringTable.CachedStrings[340] ?? StringTable.Decode(340, 6033, 1);
		}

		public static string GetString341()
		{
			return StringTable.CachedStrings[341] ?? StringTable.Decode(341, 6034, 8);
		}

		public static string GetString342()
		{
			// Entries 342 to 345 are 44, 48, 46 and 50 bytes, starting at 6042, 6086, 6134 and
			// 6180 in turn.
			return StringTable.CachedStrings[342] ?? StringTable.Decode(342, 6042, 44);
		}

		public static string GetString343()
		{
			return StringTable.CachedStrings[343] ?? StringTable.Decode(343, 6086, 48);
		}

		public static string GetString344()
		{
			return StringTable.CachedStrings[344] ?? StringTable.Decode(344, 6134, 46);
		}

		public static string GetString345()
		{
			return StringTable.CachedStrings[345] ?? StringTable.Decode(345, 6180, 50);
		}

		public static string GetString346()
		{
			// 33 bytes from 6230 end at 6262, and entry 347's 10 bytes start at 6263.
			return StringTable.CachedStrings[346] ?? StringTable.Decode(346, 6230, 33);
		}

		public static string GetString347()
		{
			return StringTable.CachedStrings[347] ?? StringTable.Decode(347, 6263, 10);
		}

		public static string GetString348()
		{
			// The last entry covers 21 bytes from 6273, ending at byte 6293. EncodedBytes must
			// hold at least 6294 bytes, and CachedStrings must have a slot 348, or this call
			// throws.
			return StringTable.CachedStrings[348] ?? StringTable.Decode(348, 6273, 21);
		}
	}
}
