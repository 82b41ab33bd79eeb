using System.Text;

namespace Support
{
	internal partial class StringTable
	{
		/// <summary>
		/// Assigns the byte block and the cache before the first getter runs. The block holds
		/// placeholders, not the program's texts: one placeholder a line, in index order, each as long
		/// as its getter's length.
		/// </summary>
		static StringTable()
		{
			StringTable.EncodedBytes = Encoding.UTF8.GetBytes(
				"0___________________________________" +
				"1_______________________________" +
				"2_____________________" +
				"3_____________" +
				"#808080" +
				"#808080" +
				"6___________" +
				"7____" +
				"~" +
				"9____________" +
				"10________" +
				"" +
				"12_________________________" +
				"13_____________________" +
				"#808080" +
				"#808080" +
				"16________________________________________________________________" +
				"!" +
				"|" +
				"19____________" +
				"20______" +
				"21____________" +
				"22________________________" +
				"23______________" +
				"24____________________" +
				"25__" +
				"d" +
				"^" +
				"28___" +
				"29_____" +
				"30_____" +
				"31_______________________" +
				"32__________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________" +
				";" +
				"34__" +
				"35______" +
				"36____________________________" +
				"37_______" +
				"38_" +
				"39_" +
				"40__" +
				"Aa" +
				"42___" +
				"43___________________" +
				"44__________" +
				"45_______________________________" +
				"46__" +
				"47___________________________________________________________" +
				"48_____" +
				"49__" +
				"50_____" +
				"g" +
				"52____" +
				"53________" +
				"54________________________________" +
				"@" +
				"i" +
				"57______" +
				"58___" +
				"59________" +
				"j" +
				"k" +
				"l" +
				"63________________________" +
				"Ab" +
				"65_____________________________________" +
				"66_________" +
				"67____________________" +
				"Ac" +
				"69_____" +
				"70__________________________________________________" +
				"71__________________________________________________________" +
				"72__" +
				"73__" +
				"74___" +
				"75__" +
				"76__" +
				"77______________" +
				"78________" +
				"`" +
				"80___" +
				"81____________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________" +
				"82_____________________________________________________________" +
				"Ad" +
				"84_______________________________________________________________________________________________________" +
				"85__________" +
				"86_____________________________________________________________________________________________________________________________________________________" +
				"87_________________________________________________________________________________________________________________________________" +
				"88_______________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________" +
				"89____________________________________________" +
				"90____" +
				"91____" +
				"92_____________" +
				"93_______" +
				"94__________________" +
				"95___" +
				"96_____________" +
				"97__________________" +
				"98_______" +
				"99_______________________________________________________________________________" +
				"100____________________" +
				"101__________________________________________________________________________________________" +
				"102____" +
				"103_____" +
				"104_______" +
				"105" +
				"106_" +
				"107___" +
				"108__" +
				"109______________" +
				"110___________________________" +
				"111_________" +
				"112____________________" +
				"113________" +
				"114______________" +
				"Ae" +
				"116__" +
				"117_" +
				"118__" +
				"119_________" +
				"120_________" +
				"121________" +
				"122______________" +
				"123______________" +
				"124_______" +
				"125______________" +
				"126___" +
				"127__________" +
				"128______" +
				"129__" +
				"130________" +
				"131________" +
				"132_____________________________________" +
				"133__________________________________________________________________________________________" +
				"134________" +
				"135______" +
				"136_______" +
				"Af" +
				"138___" +
				"139__" +
				"140_________" +
				"141________" +
				"142___" +
				"143_________" +
				"144________" +
				"145___" +
				"146___________________" +
				"147___________________" +
				"148___________________" +
				"149___________________" +
				"150____________" +
				"151________" +
				"152____" +
				"153___" +
				"154________" +
				"155_____" +
				"156______" +
				"#808080" +
				"158____" +
				"159__" +
				"160__" +
				"61" +
				"162" +
				"Ah" +
				"#" +
				"<" +
				">" +
				"Ai" +
				"Aj" +
				"Ak" +
				"Al" +
				"Am" +
				"An" +
				"q" +
				"%" +
				"Ao" +
				"Ap" +
				"177______________" +
				"178_______________" +
				"179________________________________________________________" +
				"180_________" +
				"181____" +
				"182____________" +
				"183_______________________" +
				"184____" +
				"=" +
				"&" +
				"187____" +
				"188_____" +
				"189_____" +
				"190__" +
				"Aq" +
				"$" +
				"Ar" +
				"v" +
				"As" +
				"196_________" +
				"197" +
				"198_________" +
				"199______" +
				"200________" +
				"201_____" +
				"202_________" +
				"203______" +
				"204__________" +
				"205_______" +
				"206__________" +
				"207_______" +
				"208___" +
				"209___" +
				"210_" +
				"211" +
				"212" +
				"At" +
				"?" +
				"215____" +
				"216____" +
				"217__" +
				"Au" +
				"219_____" +
				"220_____" +
				"221_" +
				"\"" +
				"#808080" +
				"224____" +
				"#808080" +
				"226__" +
				"227_____" +
				"228___" +
				"229____________" +
				"230__" +
				"231________" +
				"y" +
				"233____" +
				"234_____" +
				"235______" +
				"236___________________" +
				"237______________" +
				"238________" +
				"239_____" +
				"240_____" +
				"241_______" +
				"#808080" +
				"#808080" +
				"#808080" +
				"Av" +
				"246" +
				"#808080" +
				"#808080" +
				"#808080" +
				"250____" +
				"#808080" +
				"#808080" +
				"#808080" +
				"+" +
				"255________________" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"260______" +
				"#808080" +
				"#808080" +
				"263_______________" +
				"264_" +
				"265_____" +
				"266_" +
				"A" +
				"268___" +
				"269__________________________________________________" +
				"270_________" +
				"271_________________" +
				"Aw" +
				"273_______" +
				"274__________________" +
				"275_" +
				"276__" +
				"277_____" +
				"'" +
				"279___" +
				"280______________________________" +
				"281_________________________________" +
				"282____________________________________" +
				"283_____________________________________" +
				"284_______________________________" +
				"285___________________________" +
				"286__________________________________" +
				"287__________________________" +
				"288________________________________________" +
				"289_____________________________________________" +
				"290___________________________________________" +
				"291_______________________" +
				"292___________________________________________" +
				"293____________________________________________________" +
				"294___________________________________________________________________" +
				"295_________________________________________" +
				"296___________________" +
				"297______________" +
				"298_______________________________" +
				"299____________________________" +
				"300___" +
				"301__" +
				"302___" +
				"303___" +
				"304__________________" +
				"305__" +
				"306___" +
				"307___" +
				"308__________________________________________________" +
				"309_______________________________________" +
				"310___________________________________________________________________" +
				"311____" +
				"312_________________" +
				"313________________________" +
				"314__________________________" +
				"315_____________________" +
				"316________________________________________________________________" +
				"317___________________________________________________" +
				"318__________________________________" +
				"319_______________________________" +
				"320__________________________________" +
				"321___________________________________" +
				"322_______________________________" +
				"323___________________________" +
				"324_____________________" +
				"325____________" +
				"326_________" +
				"327__" +
				"328__________" +
				"329" +
				"330_" +
				"331____________" +
				"332_______" +
				"333______________" +
				"334____________" +
				"335________" +
				"336_" +
				"337________________" +
				"338________" +
				"339_______________________________________________" +
				"C" +
				"341_____" +
				"342_________________________________________" +
				"343_____________________________________________" +
				"344___________________________________________" +
				"345_______________________________________________" +
				"346______________________________" +
				"347_______" +
				"348__________________" +
				"GetString373" +
				"GetString374" +
				"GetString375" +
				"GetString376" +
				"GetString377" +
				"GetString378" +
				"GetString379" +
				"GetString380" +
				"GetString381" +
				"GetString382" +
				"GetString383" +
				"GetString384" +
				"GetString385" +
				"GetString386" +
				"GetString387" +
				"GetString388" +
				"GetString572" +
				"GetString573" +
				"GetString599" +
				"GetString640" +
				"GetString646" +
				"GetString647" +
				"GetString648" +
				"GetString649" +
				"GetString651" +
				"GetString655" +
				"GetString659" +
				"GetString662" +
				"GetString666" +
				"GetString696" +
				"GetString697" +
				"GetString698" +
				"GetString718" +
				"GetString719" +
				"GetString721" +
				"GetString723" +
				"GetString724" +
				"GetString726" +
				"GetString727" +
				"GetString730" +
				"GetString731" +
				"GetString733" +
				"GetString735" +
				"GetString736" +
				"GetString737" +
				"GetString738" +
				"GetString739" +
				"GetString740" +
				"GetString741" +
				"GetString742" +
				"GetString743" +
				"GetString744" +
				"GetString745" +
				"GetString746" +
				"GetString747" +
				"GetString748" +
				"GetString749" +
				"GetString750" +
				"GetString751" +
				"GetString752" +
				"GetString753" +
				"GetString754" +
				"GetString755" +
				"GetString756" +
				"GetString757" +
				"GetString758" +
				"GetString759" +
				"GetString760" +
				"GetString761" +
				"GetString762" +
				"GetString770" +
				"GetString771" +
				"GetString772" +
				"GetString773" +
				"GetString774" +
				"GetString775" +
				"GetString776" +
				"GetString777" +
				"GetString778" +
				"GetString779" +
				"GetString780" +
				"GetString781" +
				"GetString782" +
				"GetString783" +
				"GetString784" +
				"GetString785" +
				"GetString786" +
				"GetString787" +
				"GetString788" +
				"GetString789" +
				"GetString790" +
				"GetString791" +
				"GetString792" +
				"GetString793" +
				"GetString794" +
				"GetString795" +
				"GetString796" +
				"GetString797" +
				"GetString798" +
				"GetString799" +
				"GetString800" +
				"GetString801" +
				"GetString802" +
				"GetString803" +
				"GetString804" +
				"GetString805" +
				"GetString806" +
				"GetString807" +
				"GetString808" +
				"GetString809" +
				"GetString810" +
				"GetString811" +
				"GetString812" +
				"GetString813" +
				"GetString814" +
				"GetString815" +
				"GetString816" +
				"GetString817" +
				"GetString818" +
				"GetString819" +
				"GetString820" +
				"GetString821" +
				"GetString822" +
				"GetString823" +
				"GetString824" +
				"GetString825" +
				"GetString826" +
				"GetString827" +
				"GetString828" +
				"GetString829" +
				"GetString830" +
				"GetString831" +
				"GetString832" +
				"GetString834" +
				"GetString835" +
				"GetString836" +
				"GetString837" +
				"GetString838" +
				"GetString839" +
				"GetString840" +
				"GetString841" +
				"GetString842" +
				"GetString843" +
				"GetString844" +
				"GetString845" +
				"GetString846" +
				"GetString847" +
				"GetString848" +
				"GetString849" +
				"GetString850" +
				"GetString851" +
				"GetString852" +
				"GetString853" +
				"GetString854" +
				"GetString855" +
				"GetString856" +
				"GetString857" +
				"GetString858" +
				"GetString859" +
				"GetString860" +
				"GetString861" +
				"GetString862" +
				"GetString863" +
				"GetString864" +
				"GetString865" +
				"GetString866" +
				"GetString867" +
				"GetString868" +
				"GetString869" +
				"GetString870" +
				"GetString871" +
				"GetString872" +
				"GetString873" +
				"GetString874" +
				"GetString875" +
				"GetString876" +
				"GetString877" +
				"GetString878" +
				"GetString879" +
				"GetString880" +
				"GetString881" +
				"GetString882" +
				"GetString883" +
				"GetString884" +
				"GetString885" +
				"GetString886" +
				"GetString887" +
				"GetString888" +
				"GetString889" +
				"GetString890" +
				"GetString891" +
				"GetString892" +
				"GetString894" +
				"GetString895" +
				"GetString896" +
				"GetString897" +
				"GetString898" +
				"GetString899" +
				"GetString900" +
				"GetString901" +
				"GetString971" +
				"GetString973" +
				"GetString974" +
				"GetString988" +
				"GetString989" +
				"GetString1012" +
				"GetString1013" +
				"GetString1015" +
				"GetString1033" +
				"GetString1034" +
				"GetString1045" +
				"GetString1052" +
				"GetString1065" +
				"GetString1069" +
				"GetString1070" +
				"GetString1076" +
				"GetString1085" +
				"GetString1086" +
				"GetString1138" +
				"GetString1148" +
				"GetString1157" +
				"GetString1158" +
				"GetString1159" +
				"GetString1160" +
				"GetString1201" +
				"GetString1229" +
				"GetString1230" +
				"GetString1231" +
				"GetString1232" +
				"GetString1233" +
				"GetString1234" +
				"GetString1235" +
				"GetString1236" +
				"GetString1237" +
				"GetString1238" +
				"GetString1239" +
				"GetString1240" +
				"GetString1255" +
				"GetString1256" +
				"GetString1273" +
				"GetString1360" +
				"GetString1361" +
				"GetString1362" +
				"GetString1382" +
				"GetString1383" +
				"GetString1384" +
				"GetString1385" +
				"GetString1386" +
				"GetString1393" +
				"GetString1394" +
				"GetString1395" +
				"GetString1396" +
				"GetString1397" +
				"GetString1398" +
				"GetString1399" +
				"GetString1400" +
				"GetString1401" +
				"GetString1402" +
				"GetString1403" +
				"GetString1404" +
				"GetString1405" +
				"GetString1406" +
				"GetString1407" +
				"GetString1408" +
				"GetString1409" +
				"GetString1410" +
				"GetString1411" +
				"GetString1412" +
				"GetString1413" +
				"GetString1414" +
				"GetString1415" +
				"GetString1416" +
				"GetString1417" +
				"GetString1418" +
				"GetString1419" +
				"GetString1420" +
				"GetString1421" +
				"GetString1422" +
				"GetString1423" +
				"GetString1424" +
				"GetString1425" +
				"GetString1426" +
				"GetString1427" +
				"GetString1428" +
				"GetString1429" +
				"GetString1430" +
				"GetString1431" +
				"GetString1432" +
				"GetString1433" +
				"GetString1434" +
				"GetString1435" +
				"GetString1437" +
				"GetString1447" +
				"GetString1448" +
				"GetString1490" +
				"GetString1494" +
				"GetString1496" +
				"GetString1510" +
				"GetString1511" +
				"GetString1605" +
				"GetString1619" +
				"GetString1627" +
				"GetString1629" +
				"GetString1640" +
				"GetString1641" +
				"GetString1642" +
				"GetString1643" +
				"GetString1647" +
				"GetString1648" +
				"GetString1677" +
				"GetString1678" +
				"GetString1679" +
				"GetString1692" +
				"GetString1695" +
				"GetString1696" +
				"GetString1697" +
				"GetString1698" +
				"GetString1699" +
				"GetString1700" +
				"GetString1701" +
				"GetString1702" +
				"GetString1703" +
				"GetString1704" +
				"GetString1729" +
				"GetString1770" +
				"GetString1771" +
				"GetString1772" +
				"GetString1773" +
				"GetString1775" +
				"GetString1776" +
				"GetString1782" +
				"GetString1783" +
				"GetString1784" +
				"GetString1785" +
				"GetString1786" +
				"GetString1787" +
				"GetString1788" +
				"GetString1789" +
				"GetString1790" +
				"GetString1793" +
				"GetString1808" +
				"GetString1813" +
				"GetString1825" +
				"GetString1832" +
				"GetString1836" +
				"GetString1840" +
				"GetString1841" +
				"GetString1842" +
				"GetString1851" +
				"GetString1868" +
				"GetString1869" +
				"GetString1870" +
				"GetString1962" +
				"GetString1970" +
				"GetString1988" +
				"GetString1994" +
				"GetString1995" +
				"GetString1996" +
				"GetString1997" +
				"GetString1998" +
				"GetString1999" +
				"GetString2000" +
				"GetString2001" +
				"GetString2002" +
				"GetString2003" +
				"GetString2004" +
				"GetString2005" +
				"GetString2006" +
				"GetString2007" +
				"GetString2008" +
				"GetString2009" +
				"GetString2010" +
				"GetString2011" +
				"GetString2012" +
				"GetString2013" +
				"GetString2014" +
				"GetString2015" +
				"GetString2016" +
				"GetString2017" +
				"GetString2018" +
				"GetString2019" +
				"GetString2020" +
				"GetString2021" +
				"GetString2022" +
				"GetString2023" +
				"GetString2024" +
				"GetString2025" +
				"GetString2026" +
				"GetString2027" +
				"GetString2028" +
				"GetString2029" +
				"GetString2030" +
				"GetString2031" +
				"GetString2032" +
				"GetString2033" +
				"GetString2034" +
				"GetString2035" +
				"GetString2036" +
				"GetString2037" +
				"GetString2038" +
				"GetString2039" +
				"GetString2040" +
				"GetString2041" +
				"GetString2042" +
				"GetString2043" +
				"GetString2044" +
				"GetString2045" +
				"GetString2046" +
				"GetString2047" +
				"GetString2048" +
				"GetString2049" +
				"GetString2050" +
				"GetString2051" +
				"GetString2052" +
				"GetString2053" +
				"GetString2054" +
				"GetString2055" +
				"GetString2056" +
				"GetString2057" +
				"GetString2058" +
				"GetString2059" +
				"GetString2060" +
				"GetString2061" +
				"GetString2062" +
				"GetString2063" +
				"GetString2064" +
				"GetString2065" +
				"GetString2066" +
				"GetString2067" +
				"GetString2088" +
				"GetString2114" +
				"GetString2129" +
				"GetString2130" +
				"GetString2131" +
				"GetString2132" +
				"GetString2133" +
				"GetString2134" +
				"GetString2135" +
				"GetString2136" +
				"GetString2137" +
				"GetString2138" +
				"GetString2139" +
				"GetString2140" +
				"GetString2141" +
				"GetString2142" +
				"GetString2143" +
				"GetString2144" +
				"GetString2145" +
				"GetString2146" +
				"GetString2147" +
				"GetString2148" +
				"GetString2149" +
				"GetString2150" +
				"GetString2151" +
				"GetString2152" +
				"GetString2153" +
				"GetString2154" +
				"GetString2155" +
				"GetString2156" +
				"GetString2157" +
				"GetString2158" +
				"GetString2159" +
				"GetString2160" +
				"GetString2161" +
				"GetString2278" +
				"GetString2279" +
				"GetString2280" +
				"GetString2281" +
				"GetString2282" +
				"GetString2283" +
				"GetString2284" +
				"GetString2285" +
				"GetString2286" +
				"GetString2287" +
				"GetString2288" +
				"GetString2289" +
				"GetString2302" +
				"GetString2303" +
				"GetString2310" +
				"GetString2327" +
				"GetString2328" +
				"GetString2329" +
				"GetString2330" +
				"GetString2331" +
				"GetString2332" +
				"GetString2333" +
				"GetString2334" +
				"GetString2335" +
				"GetString2356" +
				"GetString2364" +
				"GetString2369" +
				"GetString2370" +
				"GetString2386" +
				"GetString2423" +
				"GetString2442" +
				"GetString2445" +
				"GetString2448" +
				"GetString2453|*.*" +
				"GetString2456|*.*" +
				"GetString2460" +
				"GetString2561" +
				"GetString2562" +
				"GetString2565" +
				"GetString2566" +
				"GetString2567" +
				"GetString2569" +
				"GetString2570" +
				"GetString2571" +
				"GetString2573" +
				"GetString2575" +
				"GetString2582" +
				"GetString2583" +
				"GetString2590" +
				"GetString2591" +
				"GetString2592" +
				"GetString2593" +
				"GetString2594" +
				"GetString2595" +
				"GetString2624" +
				"GetString2625" +
				"GetString2626" +
				"GetString2641" +
				"GetString2645" +
				"GetString2646" +
				"GetString2647" +
				"GetString2648" +
				"GetString2684" +
				"GetString2685" +
				"GetString2686" +
				"GetString2687" +
				"GetString2729" +
				"GetString2730" +
				"GetString2731" +
				"GetString2732" +
				"GetString2733" +
				"GetString2734" +
				"GetString2735" +
				"GetString2736" +
				"GetString2737" +
				"GetString2738" +
				"GetString2739" +
				"GetString2740" +
				"GetString2789" +
				"GetString2790" +
				"GetString2791" +
				"GetString2792" +
				"GetString2793" +
				"GetString2794" +
				"GetString2795" +
				"GetString2900" +
				"GetString2902" +
				"GetString2903" +
				"GetString2904" +
				"GetString2905" +
				"GetString2906" +
				"GetString2907" +
				"GetString2908" +
				"GetString2909" +
				"GetString2910" +
				"GetString2911" +
				"GetString2912" +
				"GetString2917" +
				"GetString2929" +
				"GetString2931" +
				"GetString2960" +
				"GetString2961" +
				"GetString2962" +
				"GetString2963" +
				"GetString2964" +
				"GetString2965" +
				"AccountInactiveMessage" +
				"AccountPage" +
				"AccountTab" +
				"AccountTitle" +
				"ActiveKey" +
				"ActiveLabel" +
				"ActivitiesKey" +
				"AddCandidatesText" +
				"AddCandidatesTitle" +
				"AddGroupText" +
				"AddText" +
				"AllCandidatesText" +
				"AllCandidatesTitle" +
				"AllDevicesText" +
				"AllowLogout" +
				"AllowLogoutKey" +
				"AllowLogoutName" +
				"AlreadySubmittedMessage" +
				"AmountKey" +
				"AnalyzeButtonText" +
				"AnswersKey" +
				"AnyChoice" +
				"ApplyText" +
				"AuthorPrefix" +
				"AverageMark" +
				"AverageTimeCaption" +
				"AverageTimeNote" +
				"BalanceHistory" +
				"BatchFilterTitle" +
				"BatchKey" +
				"BatchLabel" +
				"BodyKey" +
				"BusyStatusText" +
				"BuyMore" +
				"CalculatorKey" +
				"CalculatorName" +
				"CandidateAddedMessage" +
				"CandidateCardTitle" +
				"CandidateExcludedColumn1" +
				"CandidateExcludedColumn2" +
				"CandidateExistsPrefix" +
				"CandidateExistsSuffix" +
				"CandidateFilterTitle" +
				"CandidateImageKey" +
				"CandidateListTitle" +
				"CandidateMissingPrefix" +
				"CandidateMissingSuffix" +
				"CandidateNameLabel" +
				"CandidateNotFoundMessage" +
				"CandidatePrefix" +
				"CandidateTitle" +
				"CandidateUpdatedMessage" +
				"CandidatesCsvTemplateName" +
				"CandidatesExcelTemplateName" +
				"CandidatesSavedMessage" +
				"CategoryFour" +
				"CategoryKey" +
				"CategoryOne" +
				"CategoryThree" +
				"CategoryTwo" +
				"CellFormat" +
				"CenterXAttribute" +
				"CenterYAttribute" +
				"ChangeLogoText" +
				"ChannelCaption" +
				"ChooseFolderDescription" +
				"ClassCodeKey" +
				"ClassNameKey" +
				"ClassNameLabel" +
				"ClientFileDialogTitle" +
				"ClientFileFilter|*.*" +
				"ClientUpdateFailedMessage" +
				"ClientUpdatedMessage" +
				"ClientVersionPrefix" +
				"CloseAppsText" +
				"ClosePathCommand" +
				"CodeFilterText" +
				"CodeKey" +
				"CodeLabel" +
				"CodeSuffix" +
				"ColumnExportTitle" +
				"CommandButtonText" +
				"CommandOffersList" +
				"CommentKey" +
				"CommentLabel" +
				"CompleteExamRequest" +
				"ComputerTitle" +
				"ConfirmText" +
				"ConflictSuffix" +
				"ConnectedCaption" +
				"ConnectedFilterLabel" +
				"ConnectedFilterText" +
				"ConnectedKey" +
				"ContentCodeField" +
				"ContentCodeKey" +
				"ContentFieldCaption" +
				"ContentHintPart" +
				"ContentHintSuffix" +
				"ContentMissingMessage" +
				"ContentMissingSuffix" +
				"ContentNotFoundMessage" +
				"ContentNotLoadedFormat" +
				"ContentNotLoadedMessage" +
				"ContentPart" +
				"ContentPartsMissingSuffix" +
				"ContentPickerCaption" +
				"ContentText" +
				"ContentTitle" +
				"CopyLinkMenuText" +
				"CopyingClientStatus" +
				"CorrectCaption" +
				"CorrectCountsLabel" +
				"CorrectNote" +
				"CorrectionDisabledMessage" +
				"CorrectionPad" +
				"CorrectionResultRequest" +
				"CostTemplate" +
				"CountFormat" +
				"CountKey" +
				"CountPrefix" +
				"CounterpartyKey" +
				"CreditFilter" +
				"CreditSection" +
				"CsvExtension" +
				"CsvFilter|*.*" +
				"CurrencyReadFormat" +
				"CustomDateText" +
				"CustomDateTitle" +
				"CustomFilter" +
				"CustomFilterText" +
				"CustomFilterTitle" +
				"CustomProceed" +
				"CustomRangeLabel" +
				"CustomRangeText" +
				"DashboardName" +
				"Data" +
				"DataKey" +
				"DateExamined" +
				"DateFormat" +
				"DateKey" +
				"DateLabel" +
				"DateRangePrefix" +
				"DateRangeText" +
				"DateSortKey" +
				"DateTimeFormatLong" +
				"DebitFilter" +
				"DefaultCalculator" +
				"DefaultMarkType" +
				"DefaultMode" +
				"DefaultOption" +
				"DefaultQuickView" +
				"DefaultSortKey" +
				"DefaultUnit" +
				"DefsTagName" +
				"DelayTime" +
				"DelayTimeKey" +
				"DeleteButtonText" +
				"DeleteConfirmText" +
				"DeleteLecturesPromptFormat" +
				"DeleteLecturesTitle" +
				"DeleteText" +
				"DeleteTitlePrefix" +
				"DeletingPrefix" +
				"DepositOption" +
				"DeregisterLabel" +
				"DescriptionKey" +
				"DescriptionTemplate" +
				"DetailedResult" +
				"DetailsButtonText" +
				"DetailsTitleSuffix" +
				"DetectMalpractice" +
				"DetectMalpracticeKey" +
				"DetectMalpracticeName" +
				"DetectMalpracticeNo" +
				"DetectMalpracticeYes" +
				"DeviceConflictNotice" +
				"DeviceConflictTitle" +
				"DevicePart" +
				"DisconnectedChoice" +
				"DisconnectedFilterLabel" +
				"DisconnectedFilterText" +
				"DisplayMode" +
				"DocumentEnd" +
				"DownStart" +
				"DownloadBooklet" +
				"DownloadBookletKey" +
				"DownloadClientText" +
				"DurationKey" +
				"EditLecturesTitle" +
				"EditText" +
				"EditTooltip" +
				"ElapsedCaption" +
				"ElapsedNote" +
				"EllipsisSuffix" +
				"Email" +
				"EmailKey" +
				"EmailSummaryFormat" +
				"EmailTitle" +
				"EmailToTransfer" +
				"EmptySessionMessage" +
				"EmptySubjectFormat" +
				"EndTimeKey" +
				"EndTimestamp" +
				"EntranceKey" +
				"EntriesKey" +
				"EntryCountKey" +
				"ErrorSettings" +
				"ExactSelectionsMessage" +
				"ExamTitle" +
				"ExampleEmail" +
				"ExcelExtension" +
				"ExcelStartCell" +
				"ExceptionInformUs" +
				"ExcessKurtosisLabel" +
				"ExcludedColumn1" +
				"ExcludedColumn2" +
				"ExcludedColumn3" +
				"ExpectedClientProduct" +
				"ExplorerCommand" +
				"ExportButtonText" +
				"ExportColumnsText" +
				"ExportCsvText" +
				"ExportDoneMessage" +
				"ExportFailedMessage" +
				"ExportFileName" +
				"ExportLecturesTitle" +
				"ExportNameCaption" +
				"ExportPromptFormat" +
				"ExportReportsText" +
				"ExportReportsTitle" +
				"ExportSheetName" +
				"ExportSuccessMessage" +
				"ExportText" +
				"ExportTitle" +
				"ExportXlsText" +
				"ExportedMessageSuffix" +
				"ExportedTitlePrefix" +
				"ExportingPrefix" +
				"ExportingStatus" +
				"FieldEnd" +
				"FileNameFormat" +
				"FilesCaption" +
				"FilterBatchText" +
				"FilterCandidateText" +
				"FilterCountSeparator" +
				"FilterLabelEnd" +
				"FilterPrefix" +
				"FilterRecentText" +
				"FilterRegnoText" +
				"FilterSessionText" +
				"FilterTip" +
				"FilterTooltip" +
				"FirstChannelName" +
				"FirstLaunchSettingKey" +
				"FolderMissingMessage" +
				"FromDateKey" +
				"FromDateLabel" +
				"FullScreenKey" +
				"FullScreenName" +
				"FunctionEmpty" +
				"FunctionMiddle" +
				"FunctionRight" +
				"#808080" +
				"GetAccessCodeKey" +
				"GetAccreditCodeRoute" +
				"GetAccreditedMessage" +
				"GetActivitiesKey" +
				"#808080" +
				"GetAddText" +
				"GetAddressSeparator" +
				"GetAlreadyRunningMessage" +
				"GetAlreadyRunningTitle" +
				"GetAlreadySubmitted" +
				"GetAnalyzeActionText" +
				"GetAnalyzeText" +
				"GetAndroidCategory" +
				"GetAnswerKey" +
				"GetAppPath" +
				"GetAppPathToken" +
				"GetApplyText" +
				"GetArchiveExtension" +
				"#808080" +
				"GetBackupName" +
				"GetBackupText" +
				"#808080" +
				"GetBaseUrlToken" +
				"GetBatchCountKey" +
				"GetBatchKey" +
				"GetBatchNo" +
				"GetBatchNoKey" +
				"GetBatchText" +
				"GetBnKey" +
				"GetBrowserDownloadFailedMessage" +
				"GetBtrRegnoKey" +
				"GetBulkSendText" +
				"GetBusinessNameToken" +
				"#808080" +
				"GetByBatchText" +
				"GetByBatchTitle" +
				"GetByGroupText" +
				"GetByGroupTitle" +
				"GetByNameText" +
				"GetByNameTitle" +
				"GetByRegnoText" +
				"GetByRegnoTitle" +
				"GetCacheFileExtension" +
				"GetCandidateCaption" +
				"GetCandidateDetailsRoute" +
				"GetCandidateKey" +
				"GetCandidateNotFound" +
				"GetCandidateNumber" +
				"GetCandidateSection" +
				"GetCandidateTypeKey" +
				"GetCandidatesCsvName" +
				"GetCandidatesExcelName" +
				"GetCandidatesKey" +
				"GetCandidatesTemplateName" +
				"GetCandidatesText" +
				"GetCannotEditMessage" +
				"GetCategoryKey" +
				"GetCentreIdKey" +
				"GetCheckboxFieldType" +
				"GetCircleTagName" +
				"GetClassCountKey" +
				"GetClassNameColumn" +
				"GetClassNameKey" +
				"GetCleanupCommand" +
				"GetCleanupDoneMessage" +
				"GetCleanupMessage" +
				"GetCleanupTitle" +
				"GetClearConfirmMessage" +
				"GetClearConfirmTitle" +
				"GetClearDataName" +
				"GetClearDataText" +
				"GetClearImagesName" +
				"GetClearImagesText" +
				"GetClientSection" +
				"GetCodeKey" +
				"GetCodeMismatchMessage" +
				"GetCollapsedToolTip" +
				"GetCompactCommand" +
				"GetCompositeTagName" +
				"GetCompressibleType1" +
				"GetCompressibleType2" +
				"GetCompressibleType3" +
				"GetCompressibleType4" +
				"GetCompressibleType5" +
				"GetCompressibleType6" +
				"GetCompressibleType7" +
				"GetConfirmText" +
				"GetConnectedKey" +
				"GetConnectingText" +
				"GetContentCodeCaption" +
				"GetContentCodeLabel" +
				"GetContentCodeMissing" +
				"GetContentLabel" +
				"GetContentLocked" +
				"GetContentNotFound" +
				"GetContentPlaceholder" +
				"GetContentSection" +
				"GetContinueText" +
				"GetCopied" +
				"GetCopyHint" +
				"GetCountFormat" +
				"GetCountPrefix" +
				"GetCounterFormat" +
				"GetCounterText" +
				"GetCourseCaption" +
				"GetCourseKey" +
				"GetCreateButtonText" +
				"GetCreatedField" +
				"GetCreatedKey" +
				"GetCsvButtonText" +
				"GetCsvExportText" +
				"GetCsvExtension" +
				"GetCsvText" +
				"GetCustomDateText" +
				"GetCustomDateTitle" +
				"GetDataKey" +
				"GetDateFormat" +
				"GetDateRangeTitle" +
				"GetDeadlineCaption" +
				"GetDefaultController" +
				"GetDefaultRouteId" +
				"GetDefaultRouteName" +
				"GetDefinitionsTagName" +
				"GetDeleteDataName" +
				"GetDeleteDataText" +
				"GetDeleteFileArgument" +
				"GetDeletePromptEnd" +
				"GetDeletePromptStart" +
				"GetDeleteTemplateTitle" +
				"GetDeleteText" +
				"GetDescriptionHeader" +
				"GetDescriptionKey" +
				"GetDeviceCodeKey" +
				"GetDeviceIdKey" +
				"GetDeviceInUseMessage" +
				"GetDeviceResultMessage" +
				"GetDeviceSaveFailedMessage" +
				"GetDeviceStatusCommand" +
				"GetDeviceWarningEnd" +
				"GetDeviceWarningStart" +
				"GetDeviceWarningTitle" +
				"GetDevicesLoadedFormat" +
				"GetDocumentType1" +
				"GetDocumentType2" +
				"GetDownloadContentType" +
				"GetDownloadExtension1" +
				"GetDownloadExtension2" +
				"GetDownloadExtension3" +
				"GetDownloadExtension4" +
				"GetDownloadExtension5" +
				"GetDownloadExtension6" +
				"GetDownloadingBrowserText" +
				"#808080" +
				"GetEditTemplateTitle" +
				"GetEllipseTagName" +
				"GetEmailKey" +
				"GetEmailText" +
				"GetEmptyResultString" +
				"GetEmptyTagName" +
				"GetEndTimeKey" +
				"GetEntryDateKey" +
				"GetErrorTitle" +
				"GetExaminerStatusCommand" +
				"GetExampleHeader" +
				"GetExampleKey" +
				"GetExcelButtonText" +
				"GetExcelExportText" +
				"GetExcelExtension" +
				"GetExcelText" +
				"GetExpandedToolTip" +
				"GetExpiryCaption" +
				"GetExpiryField" +
				"GetExpiryKey" +
				"GetExpiryOption1" +
				"GetExpiryOption4" +
				"GetExpiryOption5" +
				"GetExpiryOption6" +
				"GetExpiryOption7" +
				"GetExpiryOption8" +
				"GetExportDoneMessage" +
				"GetExportFailedText" +
				"GetExportProgressFormat" +
				"GetExportSuccessText" +
				"GetExportText" +
				"GetExportTitle" +
				"GetExportedCountFormat" +
				"GetFieldsKey" +
				"GetFileRequestPath" +
				"GetFilterHintText" +
				"GetFontFolder" +
				"GetFontRequestPath" +
				"GetFontType1" +
				"GetFontType2" +
				"GetFontType3" +
				"GetFormTitle" +
				"GetFromDateLabel" +
				"GetGeneralInfoLabel" +
				"#808080" +
				"GetGroup2TagName" +
				"GetGroupKey" +
				"GetGroupTagName" +
				"GetGroupText" +
				"GetGroupTitlePrefix" +
				"GetGroupTitleSuffix" +
				"GetGroupedMatchFormat" +
				"GetGroupsKey" +
				"#808080" +
				"#808080" +
				"GetHeightAttributeName" +
				"GetHelpName" +
				"GetHelpText" +
				"GetHiddenDisplayValue" +
				"#808080" +
				"application/x-GetHtmlContentType" +
				"GetImageRequestPath" +
				"GetImageType1" +
				"GetImageType2" +
				"GetImportAborted" +
				"GetImportCsvText" +
				"GetImportExcelText" +
				"GetImportLinkText" +
				"GetImportStarted" +
				"GetIndexPageEnd" +
				"GetIndexPageStart" +
				"#808080" +
				"GetInvalidAccessCodeMessage" +
				"GetInvalidBatchNo" +
				"GetInvalidDeadline" +
				"GetInvalidFileTypeMessage" +
				"GetInvalidRecipientFormat" +
				"GetInvalidRegno" +
				"GetInvalidRegnoMessage" +
				"GetInvalidSessionMessage" +
				"GetInvalidStartDate" +
				"GetInvalidTestNo" +
				"GetIosCategory" +
				"GetIpAddressKey" +
				"GetIpKey" +
				"GetKeepCodeKey" +
				"GetKeyField" +
				"GetLabelFieldType" +
				"GetLastTestCodeKey" +
				"GetLectureCommand" +
				"GetLectureCsvName" +
				"GetLectureExcelName" +
				"GetLectureTemplateName" +
				"GetLectureTestsKey" +
				"GetLectureText" +
				"GetLectureUpdatesKey" +
				"GetLicenseSection" +
				"GetLicensedKey" +
				"GetLineTagName" +
				"GetLinearGradientTagName" +
				"GetListKey" +
				"GetLoadFailedTitle" +
				"GetLoginPage" +
				"GetMacCategory" +
				"GetManualTestTitle" +
				"GetMarkDivisionKey" +
				"GetMenuDelete" +
				"GetMenuLicense" +
				"GetMenuSms" +
				"GetMenuUnlicense" +
				"GetMessageLabel" +
				"GetMethodRouteName" +
				"GetMethodRouteTemplate" +
				"GetMissingFieldsMessage" +
				"GetModeLabel" +
				"GetModeOption0" +
				"GetModeOption1" +
				"GetModeOption2" +
				"GetMutexName" +
				"GetNameKey" +
				"GetNameNotFoundText" +
				"GetNameOrder" +
				"GetNameReplacement" +
				"GetNameText" +
				"GetNavPlaceholder" +
				"GetNavSeparator" +
				"#808080" +
				"GetNewTemplateTitle" +
				"GetNewestOrder" +
				"GetNoDataText" +
				"GetNoDevicesMessage" +
				"GetNoGroupsMessage" +
				"GetNoGroupsText" +
				"GetNoLecturesMessage" +
				"GetNoRecipientsMessage" +
				"GetNoResultsMessage" +
				"GetNoResultsText" +
				"GetNoResultsToExportText" +
				"GetNoScorecardMessage" +
				"GetNoScorecards" +
				"GetNoSubjectMessage" +
				"GetNoSubjectText" +
				"GetNoSubjectsMessage" +
				"GetNoTablesText" +
				"GetNotOngoing" +
				"GetNotPendingMessage" +
				"GetNothingAddedText" +
				"GetNothingToExportMessage" +
				"GetNothingToUpload" +
				"GetNoticeName" +
				"GetNoticeText" +
				"GetNotificationChannel" +
				"GetNotificationTypeKey" +
				"GetNotificationTypeValue" +
				"GetNotificationsTitle" +
				"GetObliviousOrder" +
				"GetObliviousScore" +
				"GetObservableScore" +
				"GetOngoingExamKey" +
				"GetOngoingKey" +
				"GetOngoingTestKey" +
				"GetOptionFieldType" +
				"GetOriginalScore" +
				"GetOutputFileKey" +
				"GetOverallAnalysisText" +
				"GetPageController" +
				"GetPageExportFailedFormat" +
				"GetPageHeaderToken" +
				"GetPageRouteName" +
				"GetPageRouteTemplate" +
				"GetPaperKey" +
				"GetPaperNotSubmitted" +
				"GetPathTagName" +
				"GetPcCategory" +
				"GetPcNameKey" +
				"GetPdfExportLabel" +
				"GetPdfExportTitle" +
				"GetPdfExtension" +
				"GetPdfFilesText" +
				"GetPdfFilesTitle" +
				"GetPdfMediaType" +
				"GetPdfPagesText" +
				"GetPdfPagesTitle" +
				"GetPendingKey" +
				"GetPhoneLabel" +
				"GetPlaceholderHeader" +
				"GetPolygonTagName" +
				"GetPolylineTagName" +
				"GetPreviewLabel" +
				"GetPrintText" +
				"GetPrintTitle" +
				"GetPrintTitleSuffix" +
				"GetProgressFormat" +
				"GetQualified" +
				"GetRadialGradientTagName" +
				"GetRangeDateFormat" +
				"GetRangeInfix" +
				"GetRangePrefix" +
				"GetRangeSeparator" +
				"GetRecentText" +
				"GetRecentTitle" +
				"GetRecipientKey" +
				"GetRecipientsLabel" +
				"GetRectTagName" +
				"GetRectangleTagName" +
				"GetRedirectUrlFormat" +
				"GetRefreshIntervalKey" +
				"GetRefreshIntervalUnit" +
				"GetRegnoHintText" +
				"GetRegnoKey" +
				"GetRegnoMissing" +
				"GetRegnoSeparatorPattern" +
				"GetRegnoText" +
				"GetRegnosKey" +
				"GetRegnosLabel" +
				"GetReportCellSeparator" +
				"GetReportDocumentEnd" +
				"GetReportDocumentStart" +
				"GetReportHeaderEnd" +
				"GetReportHeaderStart" +
				"GetReportRowFormat" +
				"GetReportStyle" +
				"GetReportText" +
				"GetReportTitle" +
				"GetResetArgument" +
				"GetResetTableSql" +
				"GetResourceController" +
				"GetResourceRequestPath" +
				"GetResourceRouteName" +
				"GetResourceRouteTemplate" +
				"GetRestoreName" +
				"GetRestoreText" +
				"GetResultAnalysisText" +
				"GetResultFieldKey" +
				"GetResultFieldValue" +
				"GetResultsFileName" +
				"GetResultsText" +
				"GetResultsTitle" +
				"GetRowsFoundFormat" +
				"GetRunAsVerb" +
				"GetSaveAndroidClientName" +
				"GetSaveAndroidClientText" +
				"GetSaveBulkSmsAppName" +
				"GetSaveBulkSmsAppText" +
				"GetSaveClientName" +
				"GetSaveClientText" +
				"GetSaveContentEditorName" +
				"GetSaveContentEditorText" +
				"GetSaveDialogTitle" +
				"GetSaveFailedMessage" +
				"GetSaveLocationLabel" +
				"GetSaveMicrosoftDistName" +
				"GetSaveMicrosoftDistText" +
				"GetSaveText" +
				"GetSaveTitlePrefix" +
				"GetSaveTitleSuffix" +
				"GetSavedMessage" +
				"GetScheduleName" +
				"GetScheduleText" +
				"GetScoreGoKey" +
				"GetScorecardAccessKey" +
				"GetScorecardCsvName" +
				"GetScorecardExcelName" +
				"GetScorecardFoundMessage" +
				"GetScorecardLookupRoute" +
				"GetScorecardNotFound" +
				"GetScorecardSection" +
				"GetScorecardTemplateName" +
				"GetScorecardText" +
				"GetScorecardValid" +
				"GetSearchText" +
				"GetSeasonCaption" +
				"GetSeasonLabel" +
				"GetSeasonMissing" +
				"GetSeasonNotFound" +
				"GetSeatNumberKey" +
				"GetSegmentsLabel" +
				"GetSelectCourseLabel" +
				"GetSelectFieldsTitle" +
				"#808080" +
				"#808080" +
				"GetSendText" +
				"GetSenderKey" +
				"GetSenderLabel" +
				"GetSendingStatusText" +
				"#808080" +
				"GetServerUrlFormat" +
				"GetSessionCookieName" +
				"GetSessionIdKey" +
				"GetSettingsCommand" +
				"GetSettingsKey" +
				"GetSettingsLoadedMessage" +
				"GetSettingsSection" +
				"GetSimpleTextTagName" +
				"GetSitePath" +
				"GetSitePathToken" +
				"GetSmsPageName" +
				"GetSmsText" +
				"GetSnapshotKey" +
				"GetSortOption1Key" +
				"GetSortOption1Text" +
				"GetSortOption2Key" +
				"GetSortOption2Text" +
				"GetSortOption4Key" +
				"GetSortText" +
				"GetSourceFileKey" +
				"GetStartCell" +
				"GetStartDateCaption" +
				"GetStartText" +
				"GetStartTimeKey" +
				"GetStatusKey" +
				"GetStopOnErrorLabel" +
				"GetStopTagName" +
				"GetStyleSheetTagName" +
				"GetStyleType1" +
				"GetStyleType2" +
				"GetSubject" +
				"GetSubjectAnalysisSuffix" +
				"GetSubjectAnalysisText" +
				"GetSubjectCaption" +
				"GetSubjectKey" +
				"GetSubjectLabel" +
				"GetSubjectMissing" +
				"GetSubjectNameKey" +
				"GetSubjectNotFound" +
				"GetSubjectText" +
				"GetSubmitFailed" +
				"GetSubmitSucceeded" +
				"GetSubmitTestCommand" +
				"GetSubmittedKey" +
				"#808080" +
				"GetSuccessKey" +
				"GetSummaryTitle" +
				"GetSummaryTitlePrefix" +
				"GetTableViewText" +
				"GetTagPrefix2" +
				"GetTemplateLabel" +
				"GetTemplateNameLabel" +
				"GetTemplatesName" +
				"GetTemplatesText" +
				"GetTestCategoryTitle" +
				"GetTestCodeKey" +
				"GetTestCountKey" +
				"GetTestCsvName" +
				"GetTestExcelName" +
				"GetTestKey" +
				"GetTestNo" +
				"GetTestResultsLabel" +
				"GetTestSection" +
				"GetTestSettingsLabel" +
				"GetTestTemplateName" +
				"GetTestText" +
				"GetTestTime" +
				"GetTextTagName" +
				"GetTimeSeparator" +
				"GetTimestampKey" +
				"GetTitleSeparator" +
				"GetToDateLabel" +
				"GetTokenStart" +
				"GetToolsName" +
				"GetToolsText" +
				"GetTotalKey" +
				"GetUniqueNameKey" +
				"GetUnknownCommandMessage" +
				"GetUnknownRegnoMessage" +
				"GetUnknownRegnoText" +
				"GetUnknownRequestMessage" +
				"GetUpdateDateKey" +
				"GetUpdatedKey" +
				"GetUploadFailedMessage" +
				"GetUploadPdfRoute" +
				"GetUploadSuccessMessage" +
				"GetUrlLabel" +
				"GetUseTagName" +
				"GetValidatePdfRoute" +
				"GetValueField" +
				"GetVerifiedKey" +
				"GetVideoType" +
				"GetVirtualClassSection" +
				"#808080" +
				"GetWebCategory" +
				"GetWidthAttributeName" +
				"GetWorkFailedMessage" +
				"GetWrongAccessCodeMessage" +
				"GetXAttributeName" +
				"GetXlsxExtension" +
				"GetXmlExtension" +
				"GetYAttributeName" +
				"GroupFilterText" +
				"GroupHeader" +
				"GroupKey" +
				"GroupLabel" +
				"GroupRowFormat" +
				"GroupSuffix" +
				"GroupTableHeader01" +
				"GroupTableHeader02" +
				"GroupTableHeader03" +
				"GroupsKey" +
				"HeadcountKey" +
				"HeaderLine01" +
				"HeaderLine02" +
				"HeaderLine03" +
				"HeaderLine04" +
				"HeaderLine05" +
				"HeaderLine06" +
				"HeaderLine07" +
				"HeaderLine08" +
				"HeaderLine09" +
				"HeaderLine10" +
				"HeaderLine11" +
				"HeaderLine12" +
				"HeaderLine13" +
				"HeaderLine14" +
				"HeaderLine15" +
				"HeaderLine16" +
				"HeaderLine17" +
				"HeaderLine18" +
				"HeaderLine19" +
				"HeaderLine20" +
				"HeaderLine21" +
				"HeaderLine22" +
				"HeaderLine23" +
				"HeaderLine24" +
				"HeaderLine25" +
				"HeaderLine26" +
				"HelpPageTitle" +
				"HintCaption" +
				"HintNote" +
				"HomeName" +
				"HtmlEnd" +
				"IdleChoice" +
				"IdleStatusText" +
				"ImportAbortedSuffix" +
				"ImportCandidatesTitle" +
				"ImportCsvText" +
				"ImportDialogTitle" +
				"ImportResultTitle" +
				"ImportRowsTitle" +
				"ImportTableText" +
				"ImportText" +
				"ImportXlsText" +
				"ImportingText" +
				"IncludeDetailsCaption" +
				"IncludeUserColumnName" +
				"InitialWindowState" +
				"InstantBuy" +
				"InsufficientDataMessage" +
				"1782" +
				"1783" +
				"1784" +
				"1785" +
				"1786" +
				"1787" +
				"1788" +
				"1789" +
				"1790" +
				"1791" +
				"1792" +
				"InvalidClientFileMessage" +
				"InvalidPointListMessage" +
				"IpPart" +
				"ItemCountKey" +
				"ItemLabelKey" +
				"ItemNameKey" +
				"ItemNumber" +
				"ItemsKey" +
				"LabelCellEnd" +
				"LabelCellStart" +
				"LabelKey" +
				"LabelStripText" +
				"LastLaunchSettingKey" +
				"LastNotifySettingKey" +
				"LastServNotifySettingKey" +
				"LatestMark" +
				"LectureActivityTableName" +
				"LectureCsvTemplateName" +
				"LectureExcelTemplateName" +
				"LecturePageTitle" +
				"LectureTabTitle" +
				"LectureTableName" +
				"LectureTestTableName" +
				"LectureTitle" +
				"LectureValidMessage" +
				"LecturesKey" +
				"LecturesUpdatedSuffix" +
				"LedgerSessions" +
				"LicenseSessions" +
				"LicenseText" +
				"LicenseTitle" +
				"LicensesKey" +
				"ListCorrectableTestsRequest" +
				"LoadErrorTitle" +
				"LoadTestsFailedMessage" +
				"LoadingTestsStatus" +
				"LogName" +
				"LogSupStart" +
				"LogoutText" +
				"MalpracticeCount" +
				"ManageTitle" +
				"MatrixSeparator" +
				"MaxSelectionsMessage" +
				"MaxTotalKey" +
				"MaximumScoreCaption" +
				"MeanLabel" +
				"MedianLabel" +
				"Memo" +
				"MessageWindowText" +
				"MinSelectionsMessage" +
				"MinTimeToSubmitName" +
				"MinimumScoreCaption" +
				"MinutesKey" +
				"MissingContentCodeFormat" +
				"MissingContentNotice" +
				"MissingContentTitle" +
				"MissingRegnoFormat" +
				"MissingSubjectFormat" +
				"ModeKey" +
				"ModeLabel" +
				"ModeName" +
				"ModuleKey" +
				"MultipleQuestion" +
				"NameKey" +
				"NameLabel" +
				"NameSortKey" +
				"NegativeMarkKey" +
				"NegativeMarkName" +
				"NegativeNumberSeparator" +
				"NextButton" +
				"No" +
				"NoCapturesMessage" +
				"NoCodesMessage" +
				"NoContentMessage" +
				"NoDataMessage" +
				"NoEmailMessage" +
				"NoGroupsMessage" +
				"NoLecturesToDeleteMessage" +
				"NoLecturesToExportMessage" +
				"NoMarkType" +
				"NoPhoneMessage" +
				"NoRecipientsMessage" +
				"NoRecordsMessage" +
				"NoRegnoMessage" +
				"NoReportMessage" +
				"NoResultsMessage" +
				"NoResultsTitle" +
				"NoRowsMessage" +
				"NoSessionsMessage" +
				"NoSmsTemplateMessage" +
				"NoTestFoundMessage" +
				"NoTestsMessage" +
				"NotStartedMessage" +
				"NoteKey" +
				"NothingToExportMessage" +
				"NothingToSaveMessage" +
				"NothingToShowMessage" +
				"NoticeCategoryKey" +
				"NoticeTypeKey" +
				"NotificationsToolTip" +
				"NotifyTableName" +
				"NumberFormat" +
				"NumberKey" +
				"NumberPattern" +
				"ObjectiveCountPrefix" +
				"ObjectiveSetCaption" +
				"ObtainableMark" +
				"ObtainableMarkKey" +
				"ObtainableMarkName" +
				"ObtainableMarkType" +
				"ObtainableMarkTypeName" +
				"OffsetAttribute" +
				"OnDevicePart" +
				"OpenFileTitle" +
				"OutputKey" +
				"OverviewTab" +
				"OwnerKey" +
				"OwnerLabel" +
				"PageTitle" +
				"ParaStart" +
				"PartialCaption" +
				"PartialNote" +
				"PasswordCaption" +
				"PasswordHint" +
				"PathCommandPattern" +
				"PathDataAttribute" +
				"PathTagName" +
				"PauseText" +
				"PenaltiesKey" +
				"PenaltyPercentage" +
				"PercentPrefix" +
				"PercentSuffix" +
				"PhoneKey" +
				"PlayText" +
				"PolygonTagName" +
				"PolylineTagName" +
				"PostFix" +
				"PrepareTestRequest" +
				"PrevSessions" +
				"PreviewMode" +
				"PreviewTitle" +
				"PrintReportsText" +
				"PrintReportsTitle" +
				"Proceed" +
				"ProceedText" +
				"ProceedToCheckout" +
				"ProgressCountLabel" +
				"ProgressLabel" +
				"ProgressText" +
				"QuestionCountCaption" +
				"QuestionCountNote" +
				"QuestionsLabel" +
				"QuickViewKey" +
				"QuickViewLevels" +
				"QuickViewName" +
				"QuickViewNone" +
				"QuickViewTopics" +
				"RadialGradientTagName" +
				"RecentFilter" +
				"RecentFilterTitle" +
				"RectTagName" +
				"RefreshIntervalLabel" +
				"RefreshList" +
				"RefreshServerGroup" +
				"RegNumber" +
				"RegnoField" +
				"RegnoFilterText" +
				"RegnoFilterTitle" +
				"RegnoFormat" +
				"RegnoFoundMessage" +
				"RegnoInputLabel" +
				"RegnoKey" +
				"RegnoLabel" +
				"RegnoNotFoundMessage" +
				"RegnoOptionalHint" +
				"RegnoValidationLabel" +
				"RegnosKey" +
				"RegnosLabel" +
				"ReleaseDeviceRequest" +
				"ReplaceClientPrompt1" +
				"ReplaceClientPrompt2" +
				"ReplaceClientPrompt3" +
				"ReportCountFormat" +
				"ReportSettingsText" +
				"RequestErrorText" +
				"RequestTransactions" +
				"RestartAppsText" +
				"RestartDevicesText" +
				"ResultColumnName" +
				"ResultNotFoundMessage" +
				"ResultTableName" +
				"Retry" +
				"RetryText" +
				"RowEnd" +
				"RowStart" +
				"SaveAnswersRequest" +
				"SaveCsvTemplateTitle" +
				"SaveDialogTitle" +
				"SaveErrorMessage" +
				"SaveExcelTemplateTitle" +
				"SaveFailedMessage" +
				"SaveFileTitle" +
				"SaveLabel" +
				"SaveText" +
				"ScientificCalculator" +
				"ScoreExportTitle" +
				"ScoreFieldLabel" +
				"ScoreKey" +
				"ScoreLabel" +
				"ScoreSeparator" +
				"ScorecardCsvTemplateName" +
				"ScorecardExcelTemplateName" +
				"ScorecardExcludedColumn1" +
				"ScorecardExcludedColumn2" +
				"ScorecardExcludedColumn3" +
				"ScorecardExcludedColumn4" +
				"ScorecardExcludedColumn5" +
				"ScorecardExcludedColumn6" +
				"ScorecardExcludedColumn7" +
				"ScorecardExcludedColumn8" +
				"ScorecardTableName" +
				"ScorecardTitle" +
				"SearchButtonText" +
				"SearchDialogTitle" +
				"SearchFieldCaption" +
				"SearchFilterText" +
				"SearchKey" +
				"SearchResultsLabel" +
				"SeatPart" +
				"SecondChannelName" +
				"SectionEnd" +
				"SelectAllText" +
				"SelectSubjectsTitle" +
				"SelectTipJarLocation" +
				"SendButton" +
				"SendEmail" +
				"SendMenuText" +
				"SendMoney" +
				"SendSms" +
				"SenderKey" +
				"ServerFilterLabel" +
				"ServerName" +
				"ServerPageTitle" +
				"ServerSettingsKey" +
				"ServerStartingKey" +
				"ServerStartingText" +
				"ServerToggleText" +
				"ServerUrlCaption" +
				"SessionFilterTitle" +
				"SessionKey" +
				"SessionLabel" +
				"SessionTitlePrefix" +
				"SessionTitleSuffix" +
				"SetsKey" +
				"SettingKey1" +
				"SettingKey2" +
				"SettingKey3" +
				"SettingKey4" +
				"SettingLabel1" +
				"SettingLabel2" +
				"SettingLabel3" +
				"SettingLabel4" +
				"SettingsKey" +
				"SettingsPage" +
				"SettingsTab" +
				"SettingsTitle" +
				"ShowTableText" +
				"ShutdownText" +
				"SimpleCalculator" +
				"SingleMarkType" +
				"SingleQuestion" +
				"SkewnessLabel" +
				"SmsAddedMessage" +
				"SmsDeletedMessage" +
				"SmsExcludedColumn" +
				"SmsExistsMessage" +
				"SmsLoadedMessage" +
				"SmsMenuText" +
				"SmsNotFoundMessage" +
				"SmsPageTitle" +
				"SmsPreviewCaption" +
				"SmsSettingsButton" +
				"SmsSummaryFormat" +
				"SmsTemplateCaption" +
				"SmsTemplatesSection" +
				"SmsTitle" +
				"SmsUpdatedMessage" +
				"SnapCandidate" +
				"SnapCandidateKey" +
				"SnapCandidateName" +
				"SnapCandidateNo" +
				"SnapCandidateYes" +
				"SoftLicensesKey" +
				"SortButtonText" +
				"SortDefaultText" +
				"SortDurationText" +
				"SortKey1" +
				"SortKey2" +
				"SortKey4" +
				"SortNameText" +
				"SortOption1Text" +
				"SortOption2Text" +
				"SortStatusText" +
				"SourceKey" +
				"SourceLabel" +
				"Spacer" +
				"SqrtLatexLeft" +
				"SqrtLatexRight" +
				"SqrtStart" +
				"StartExamRequest" +
				"StartTimeKey" +
				"StartTimestamp" +
				"StatsImageName" +
				"StatsTitleSuffix" +
				"StatusFieldLabel" +
				"StatusFilterText" +
				"StatusKey" +
				"StatusLabel" +
				"StatusNoText" +
				"StatusPrefix" +
				"StatusSortKey" +
				"StatusSuffix" +
				"StatusYesText" +
				"StopTagName" +
				"StyleRulePattern" +
				"StyleTagName" +
				"SubjectCaption" +
				"SubjectKey" +
				"SubjectTitle" +
				"SubjectsKey" +
				"SubmitErrorPrefix" +
				"SubmitFailedMessage" +
				"SubmitSource" +
				"SubmitText" +
				"SubmittedMessage" +
				"SubtitleKey" +
				"SubtitleLabel" +
				"SummaryDateLabel" +
				"SummaryOwnerKey" +
				"SummaryOwnerLabel" +
				"SummaryScoreKey" +
				"SummaryScoreLabel" +
				"SummaryTagLabel" +
				"SummaryTimestampKey" +
				"SupStart" +
				"TableHeader01" +
				"TableHeader02" +
				"TableHeader03" +
				"TagKey" +
				"TagLabel" +
				"TemplateCaption" +
				"TestAlreadyPostedMessage" +
				"TestCalculator" +
				"TestCodeKey" +
				"TestCsvTemplateName" +
				"TestExcelTemplateName" +
				"TestInfoKey" +
				"TestOnOtherDeviceMessage" +
				"TestQuickView" +
				"TestSettings" +
				"TestingCaption" +
				"TestingFilterLabel" +
				"TestingFilterText" +
				"TestingKey" +
				"TestsKey" +
				"TextTagName" +
				"TheoryCountPrefix" +
				"TheorySetCaption" +
				"TimestampKey" +
				"TitleKey" +
				"TitlePrefix" +
				"TitleSeparator" +
				"ToDateKey" +
				"ToDateLabel" +
				"Tooltip" +
				"TotalCountPrefix" +
				"TotalDevicesCaption" +
				"TotalKey" +
				"TotalTimeCaption" +
				"TotalTimeNote" +
				"TransactionType" +
				"TransferMemo" +
				"TransferTipsFrom" +
				"TruncateCandidatesSql" +
				"TruncateSmsSql" +
				"TryAgain" +
				"TypeFilterLabel" +
				"UnableToBuy" +
				"UnableToListedField" +
				"UnansweredCaption" +
				"UnansweredNote" +
				"UnitKey" +
				"UnknownCandidateMessage" +
				"UnknownContentCodeFormat" +
				"UnknownRegnoFormat" +
				"UnknownSubjectFormat" +
				"UnlockedSuffix" +
				"UnrelatedRequestMessage" +
				"UpcomingLabel" +
				"UpdatesAppliedMessage" +
				"UploadClientTitle" +
				"UploadPhotoCaption" +
				"UploadSummaryFormat" +
				"UploadTitle" +
				"Url" +
				"UseTagName" +
				"UserSpaceOnUse" +
				"ValidationPassedMessage" +
				"ValueKey" +
				"ValueSuffix" +
				"VarStart" +
				"VarianceLabel" +
				"VerifyPhoto" +
				"WeightKey" +
				"WriteRegno" +
				"WriteRegnoKey" +
				"WriteRegnoNo" +
				"WriteRegnoYes" +
				"WrongCaption" +
				"WrongNote" +
				"XlsExtension" +
				"XlsFilter|*.*" +
				"Yes" +
				"ZipExtension" +
				"account_connection_trouble" +
				"account_need_activation" +
				"account_page_key" +
				"account_password" +
				"approve_action" +
				"auto_generated" +
				"batch_hyphen" +
				"batch_number_update" +
				"calculate" +
				"candidate_not_found" +
				"candidate_phone_unavailable" +
				"candidate_status_check" +
				"check_messages" +
				"code" +
				"content_code" +
				"content_schedule_unavailable" +
				"deadline" +
				"delete" +
				"description" +
				"identify_messages_report" +
				"manage_approving" +
				"manage_unlicensed" +
				"njy" +
				"nkb" +
				"ntw" +
				"ntx" +
				"nty" +
				"ntz" +
				"nua" +
				"nub" +
				"nuc" +
				"nud" +
				"nue" +
				"nuf" +
				"nug" +
				"nuh" +
				"nui" +
				"nuj" +
				"nuk" +
				"nul" +
				"nun" +
				"nuo" +
				"nup" +
				"nuq" +
				"nur" +
				"nus" +
				"nut" +
				"nuu" +
				"nuv" +
				"nuw" +
				"nux" +
				"nuy" +
				"nuz" +
				"nva" +
				"nvb" +
				"nvc" +
				"nvd" +
				"nve" +
				"nvf" +
				"nvg" +
				"nvh" +
				"nvi" +
				"nvj" +
				"nvk" +
				"nvl" +
				"nvm" +
				"nvn" +
				"nvo" +
				"nvp" +
				"nvq" +
				"nvr" +
				"nvs" +
				"nvt" +
				"nvu" +
				"nvv" +
				"nvw" +
				"nvx" +
				"nvy" +
				"nvz" +
				"nwa" +
				"nwb" +
				"nwc" +
				"nwd" +
				"nwe" +
				"nwf" +
				"nwg" +
				"nwh" +
				"nwi" +
				"nwj" +
				"nwk" +
				"nwl" +
				"nwm" +
				"nwn" +
				"nwo" +
				"nwp" +
				"nwq" +
				"nwr" +
				"nws" +
				"nwt" +
				"nwu" +
				"nwv" +
				"nxk" +
				"nxl" +
				"nxp" +
				"nxq" +
				"nys" +
				"nyt" +
				"nyu" +
				"nyv" +
				"nyw" +
				"nyx" +
				"nza" +
				"nzz" +
				"obz" +
				"odr" +
				"ods" +
				"odw" +
				"odz" +
				"oea" +
				"oeb" +
				"oec" +
				"oed" +
				"oee" +
				"oef" +
				"oeg" +
				"oeh" +
				"oei" +
				"#808080" +
				"#808080" +
				"oel" +
				"oem" +
				"oen" +
				"oeo" +
				"oep" +
				"oeq" +
				"oer" +
				"oes" +
				"oet" +
				"oeu" +
				"oev" +
				"oew" +
				"oex" +
				"oey" +
				"oez" +
				"ofa" +
				"ofb" +
				"ofc" +
				"ofd" +
				"ofe" +
				"off" +
				"ofg" +
				"ofh" +
				"ofi" +
				"ofj" +
				"ofk" +
				"ofl" +
				"ofm" +
				"ofn" +
				"ofo" +
				"ofp" +
				"ofq" +
				"ofr" +
				"ofs" +
				"oft" +
				"ofu" +
				"ofv" +
				"ofw" +
				"ofx" +
				"ofy" +
				"ofz" +
				"oga" +
				"ogb" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"#808080" +
				"oha" +
				"ohb" +
				"ohc" +
				"ohd" +
				"ohe" +
				"ohf" +
				"ohg" +
				"ohh" +
				"ohi" +
				"ohj" +
				"ohk" +
				"ohl" +
				"ohm" +
				"ohn" +
				"oho" +
				"ohp" +
				"ohq" +
				"ohr" +
				"ohs" +
				"oht" +
				"ohu" +
				"ohv" +
				"ohw" +
				"ohx" +
				"ohy" +
				"ohz" +
				"oia" +
				"oib" +
				"oic" +
				"oid" +
				"oie" +
				"oif" +
				"oig" +
				"oih" +
				"oii" +
				"oij" +
				"oik" +
				"oil" +
				"oim" +
				"oin" +
				"oio" +
				"oip" +
				"oiq" +
				"oir" +
				"ois" +
				"oit" +
				"oiu" +
				"oiv" +
				"oiw" +
				"oix" +
				"oiy" +
				"oiz" +
				"oja" +
				"ojb" +
				"ojc" +
				"ojd" +
				"oje" +
				"ojf" +
				"ojg" +
				"ojh" +
				"oji" +
				"ojj" +
				"ojk" +
				"ojl" +
				"ojm" +
				"ojn" +
				"ojo" +
				"ojp" +
				"ojq" +
				"ojr" +
				"ojs" +
				"ojt" +
				"ojv" +
				"ojw" +
				"ojx" +
				"ojy" +
				"ojz" +
				"oka" +
				"okb" +
				"okc" +
				"okd" +
				"oke" +
				"okf" +
				"okg" +
				"okh" +
				"oki" +
				"okj" +
				"okk" +
				"okl" +
				"okm" +
				"okn" +
				"oko" +
				"okp" +
				"okq" +
				"okr" +
				"oks" +
				"okt" +
				"oku" +
				"okv" +
				"okw" +
				"okx" +
				"oky" +
				"okz" +
				"ola" +
				"olb" +
				"olc" +
				"old" +
				"ole" +
				"olf" +
				"olg" +
				"olh" +
				"oli" +
				"olj" +
				"olk" +
				"oll" +
				"olm" +
				"oln" +
				"olo" +
				"olp" +
				"olq" +
				"olr" +
				"ols" +
				"olt" +
				"olu" +
				"olv" +
				"olw" +
				"olx" +
				"oly" +
				"olz" +
				"oma" +
				"omb" +
				"omc" +
				"omd" +
				"ome" +
				"omf" +
				"omg" +
				"omh" +
				"omi" +
				"omj" +
				"omk" +
				"oml" +
				"omm" +
				"omn" +
				"omo" +
				"omp" +
				"omq" +
				"omr" +
				"oms" +
				"omt" +
				"omu" +
				"omv" +
				"omw" +
				"omx" +
				"omy" +
				"omz" +
				"ona" +
				"onb" +
				"onc" +
				"ond" +
				"one" +
				"onf" +
				"ong" +
				"onh" +
				"oni" +
				"onj" +
				"onk" +
				"onl" +
				"onm" +
				"onn" +
				"ono" +
				"onp" +
				"onq" +
				"ons" +
				"onx" +
				"opb" +
				"opg" +
				"opj" +
				"opk" +
				"oqk" +
				"oro" +
				"orp" +
				"orq" +
				"osa" +
				"osb" +
				"osf" +
				"osg" +
				"osh" +
				"osl" +
				"osn" +
				"oso" +
				"osp" +
				"osq" +
				"osr" +
				"oss" +
				"ost" +
				"osu" +
				"osv" +
				"osw" +
				"osx" +
				"osy" +
				"osz" +
				"ota" +
				"otb" +
				"otc" +
				"otd" +
				"ote" +
				"otf" +
				"otg" +
				"oth" +
				"oti" +
				"otj" +
				"otk" +
				"otl" +
				"otm" +
				"otn" +
				"oto" +
				"otp" +
				"otq" +
				"otr" +
				"ots" +
				"ott" +
				"otu" +
				"otv" +
				"otw" +
				"otx" +
				"oty" +
				"otz" +
				"oua" +
				"oub" +
				"ouc" +
				"oud" +
				"oue" +
				"ouf" +
				"oug" +
				"ouh" +
				"oui" +
				"ouj" +
				"ouk" +
				"oul" +
				"oum" +
				"oun" +
				"ouo" +
				"oup" +
				"ouq" +
				"our" +
				"ous" +
				"ouu" +
				"ouv" +
				"ouw" +
				"oux" +
				"ouz" +
				"ova" +
				"ovb" +
				"ovc" +
				"ovd" +
				"ove" +
				"ovf" +
				"ovg" +
				"ovh" +
				"ovi" +
				"ovj" +
				"ovk" +
				"ovl" +
				"ovm" +
				"ovn" +
				"ovo" +
				"ovp" +
				"owf" +
				"owl" +
				"owm" +
				"own" +
				"owo" +
				"owp" +
				"oxa" +
				"oxb" +
				"oxc" +
				"oxh" +
				"oxi" +
				"oxm" +
				"oxt" +
				"oxu" +
				"oxv" +
				"oyb" +
				"oyk" +
				"oyl" +
				"oyo" +
				"ozp" +
				"ozq" +
				"ozr" +
				"ozs" +
				"ozt" +
				"ozu" +
				"ozv" +
				"ozw" +
				"ozx" +
				"ozy" +
				"ozz" +
				"paa" +
				"pab" +
				"pac" +
				"pad" +
				"pae" +
				"password_hint" +
				"pat" +
				"pau" +
				"paw" +
				"paz" +
				"pbb" +
				"pbd" +
				"pbk" +
				"pdf" +
				"pdg" +
				"pfo" +
				"pfs" +
				"pfw" +
				"pfy" +
				"pgk" +
				"pgl" +
				"pgm" +
				"pgq" +
				"pgr" +
				"phl" +
				"phone" +
				"phw" +
				"phx" +
				"phy" +
				"phz" +
				"pia" +
				"pif" +
				"pih" +
				"pij" +
				"pjs" +
				"pjt" +
				"pju" +
				"pjv" +
				"pjw" +
				"pjx" +
				"pjy" +
				"pjz" +
				"pka" +
				"pkb" +
				"pkc" +
				"pkd" +
				"pke" +
				"pkf" +
				"pkg" +
				"pkh" +
				"pki" +
				"pkj" +
				"pkk" +
				"pkl" +
				"pkm" +
				"pkn" +
				"pko" +
				"pkp" +
				"pkq" +
				"pkr" +
				"pks" +
				"pkt" +
				"pku" +
				"pkv" +
				"pkw" +
				"pkx" +
				"pky" +
				"please_wait" +
				"plm" +
				"pmb" +
				"pmc" +
				"pmd" +
				"pme" +
				"pmf" +
				"pmg" +
				"pmh" +
				"pmi" +
				"pmj" +
				"pmk" +
				"pml" +
				"pmm" +
				"pmn" +
				"pmo" +
				"pmp" +
				"pmu" +
				"pmv" +
				"pmw" +
				"pmz" +
				"pna" +
				"pns" +
				"pob" +
				"prl" +
				"prm" +
				"psv" +
				"psx" +
				"ptf" +
				"pvq" +
				"pvs" +
				"pvu" +
				"pvw" +
				"pvy" +
				"pwa" +
				"pwb" +
				"pwd" +
				"pwv" +
				"pxp" +
				"pxq" +
				"pym" +
				"pyp" +
				"pys" +
				"pyu" +
				"pyv" +
				"pyw" +
				"pyx" +
				"pyy" +
				"pyz" +
				"pza" +
				"pzb" +
				"pzc" +
				"pzd" +
				"pze" +
				"pzf" +
				"pzh" +
				"pzm" +
				"pzp" +
				"qag" +
				"qao" +
				"qap" +
				"qaq" +
				"qar" +
				"qas" +
				"qat" +
				"qau" +
				"qav" +
				"qaw" +
				"qax" +
				"qay" +
				"qaz" +
				"qba|*.*" +
				"qbb" +
				"qbc" +
				"qbd" +
				"qbe" +
				"qbf" +
				"qbg" +
				"qbh" +
				"qbi" +
				"qbj" +
				"qbk" +
				"qbl" +
				"qbm" +
				"qbn" +
				"qbo" +
				"qbp" +
				"qbq" +
				"qbr" +
				"qbs" +
				"qbt" +
				"qbu" +
				"qbv" +
				"qbw" +
				"qbx" +
				"qdn" +
				"qgb" +
				"qgc" +
				"qgd" +
				"#808080" +
				"qgg" +
				"qgh" +
				"qgi" +
				"qgj" +
				"qgk" +
				"qgl" +
				"qgm" +
				"qgn" +
				"qgo" +
				"qgp" +
				"qgq" +
				"qgu" +
				"qgz" +
				"qha" +
				"qhc" +
				"qhv" +
				"qif" +
				"qik" +
				"qil" +
				"qkm" +
				"qkr" +
				"qku" +
				"qkv" +
				"qkw" +
				"qkx" +
				"qky" +
				"qkz" +
				"qla" +
				"qlb" +
				"qlc" +
				"qld" +
				"qle" +
				"qlf" +
				"qlg" +
				"qlh" +
				"qli" +
				"qlj" +
				"qlk" +
				"qll" +
				"qlm" +
				"qln" +
				"qlo" +
				"qlp" +
				"qlq|*.*" +
				"qlr" +
				"qls" +
				"qlt|*.*" +
				"qlu" +
				"qlv" +
				"qlw" +
				"qlx" +
				"qly" +
				"qlz" +
				"qma" +
				"qmb" +
				"qmc" +
				"qmd" +
				"qme" +
				"qmf" +
				"qmg" +
				"qmh" +
				"qmi|*.*" +
				"qmj" +
				"qmk" +
				"qml" +
				"qmm" +
				"qmn" +
				"qmo" +
				"qmp" +
				"qmq" +
				"qmr" +
				"qpa" +
				"qpd" +
				"qpu" +
				"qpv" +
				"qpy" +
				"qpz" +
				"qqa" +
				"qqc" +
				"qqd" +
				"qqe" +
				"qqf" +
				"qqg" +
				"qqi" +
				"qqp" +
				"qqq" +
				"qrq" +
				"qrr" +
				"qrs" +
				"qrt" +
				"qru" +
				"qrv" +
				"qrw" +
				"qrx" +
				"qry" +
				"qrz" +
				"qsc" +
				"qsl" +
				"qsm" +
				"qsn" +
				"qso" +
				"qsp" +
				"qsq" +
				"qsr" +
				"qss" +
				"qst" +
				"qsu" +
				"qsv" +
				"qsw" +
				"qsx" +
				"qsy" +
				"qsz" +
				"qta" +
				"qwi" +
				"qwn" +
				"qxe" +
				"qxh" +
				"qyi" +
				"qyj" +
				"qyk" +
				"qyl" +
				"qym" +
				"qyn" +
				"qyx" +
				"qyy" +
				"qyz" +
				"qza" +
				"qzb" +
				"qzc" +
				"qzd" +
				"qze" +
				"qzf" +
				"qzg" +
				"qzh" +
				"qzi" +
				"qzj" +
				"qzk" +
				"qzl" +
				"qzm" +
				"qzn" +
				"qzo" +
				"raj" +
				"rak" +
				"ral" +
				"ram" +
				"ran" +
				"rao" +
				"rap" +
				"raq" +
				"ras" +
				"rat" +
				"rau" +
				"rav" +
				"raw" +
				"rax" +
				"ray" +
				"raz" +
				"rba" +
				"rbb" +
				"rbc" +
				"rbd" +
				"rbe" +
				"rbf" +
				"rbg" +
				"rbh" +
				"rbi" +
				"rbj" +
				"rbk" +
				"rbl" +
				"rbm" +
				"rbn" +
				"rbo" +
				"rbp" +
				"rbq" +
				"rbr" +
				"rbs" +
				"rdv" +
				"rdw" +
				"rdx" +
				"rdy" +
				"rdz" +
				"rea" +
				"registration_number" +
				"regno" +
				"rel" +
				"rem" +
				"ren" +
				"reo" +
				"reschedule_pending_unavailable" +
				"ret" +
				"rfj" +
				"rfk" +
				"rfl" +
				"rfm" +
				"rfn" +
				"rfo" +
				"rfp" +
				"rfq" +
				"rfr" +
				"rfs" +
				"rft" +
				"rfu" +
				"rfv" +
				"rfw" +
				"rfx" +
				"rfy" +
				"rfz" +
				"rga" +
				"rgb" +
				"save" +
				"scorecard_approval" +
				"scorecard_cant_be_deleted" +
				"scorecard_delete" +
				"scorecard_licensed" +
				"scorecard_none_found" +
				"scorecard_pending" +
				"scorecard_pending_unavailable" +
				"scorecard_removal_warning" +
				"scorecard_reschedule" +
				"scorecard_reset" +
				"scorecard_reset_info" +
				"scorecard_unavailable" +
				"season" +
				"sender" +
				"sms_management_report" +
				"sms_management_status" +
				"sms_message_template" +
				"sms_messages" +
				"sms_page_key" +
				"start_date_caps" +
				"subject" +
				"update" +
				"view_messages");
			StringTable.CachedStrings = new string[3100];
		}

		public static string GetString373()
		{
			return StringTable.CachedStrings[349] ?? StringTable.Decode(349, 6294, 12);
		}

		public static string GetString374()
		{
			return StringTable.CachedStrings[350] ?? StringTable.Decode(350, 6306, 12);
		}

		public static string GetString375()
		{
			return StringTable.CachedStrings[351] ?? StringTable.Decode(351, 6318, 12);
		}

		public static string GetString376()
		{
			return StringTable.CachedStrings[352] ?? StringTable.Decode(352, 6330, 12);
		}

		public static string GetString377()
		{
			return StringTable.CachedStrings[353] ?? StringTable.Decode(353, 6342, 12);
		}

		public static string GetString378()
		{
			return StringTable.CachedStrings[354] ?? StringTable.Decode(354, 6354, 12);
		}

		public static string GetString379()
		{
			return StringTable.CachedStrings[355] ?? StringTable.Decode(355, 6366, 12);
		}

		public static string GetString380()
		{
			return StringTable.CachedStrings[356] ?? StringTable.Decode(356, 6378, 12);
		}

		public static string GetString381()
		{
			return StringTable.CachedStrings[357] ?? StringTable.Decode(357, 6390, 12);
		}

		public static string GetString382()
		{
			return StringTable.CachedStrings[358] ?? StringTable.Decode(358, 6402, 12);
		}

		public static string GetString383()
		{
			return StringTable.CachedStrings[359] ?? StringTable.Decode(359, 6414, 12);
		}

		public static string GetString384()
		{
			return StringTable.CachedStrings[360] ?? StringTable.Decode(360, 6426, 12);
		}

		public static string GetString385()
		{
			return StringTable.CachedStrings[361] ?? StringTable.Decode(361, 6438, 12);
		}

		public static string GetString386()
		{
			return StringTable.CachedStrings[362] ?? StringTable.Decode(362, 6450, 12);
		}

		public static string GetString387()
		{
			return StringTable.CachedStrings[363] ?? StringTable.Decode(363, 6462, 12);
		}

		public static string GetString388()
		{
			return StringTable.CachedStrings[364] ?? StringTable.Decode(364, 6474, 12);
		}

		public static string GetString572()
		{
			return StringTable.CachedStrings[365] ?? StringTable.Decode(365, 6486, 12);
		}

		public static string GetString573()
		{
			return StringTable.CachedStrings[366] ?? StringTable.Decode(366, 6498, 12);
		}

		public static string GetString599()
		{
			return StringTable.CachedStrings[367] ?? StringTable.Decode(367, 6510, 12);
		}

		public static string GetString640()
		{
			return StringTable.CachedStrings[368] ?? StringTable.Decode(368, 6522, 12);
		}

		public static string GetString646()
		{
			return StringTable.CachedStrings[369] ?? StringTable.Decode(369, 6534, 12);
		}

		public static string GetString647()
		{
			return StringTable.CachedStrings[370] ?? StringTable.Decode(370, 6546, 12);
		}

		public static string GetString648()
		{
			return StringTable.CachedStrings[371] ?? StringTable.Decode(371, 6558, 12);
		}

		public static string GetString649()
		{
			return StringTable.CachedStrings[372] ?? StringTable.Decode(372, 6570, 12);
		}

		public static string GetString651()
		{
			return StringTable.CachedStrings[373] ?? StringTable.Decode(373, 6582, 12);
		}

		public static string GetString655()
		{
			return StringTable.CachedStrings[374] ?? StringTable.Decode(374, 6594, 12);
		}

		public static string GetString659()
		{
			return StringTable.CachedStrings[375] ?? StringTable.Decode(375, 6606, 12);
		}

		public static string GetString662()
		{
			return StringTable.CachedStrings[376] ?? StringTable.Decode(376, 6618, 12);
		}

		public static string GetString666()
		{
			return StringTable.CachedStrings[377] ?? StringTable.Decode(377, 6630, 12);
		}

		public static string GetString696()
		{
			return StringTable.CachedStrings[378] ?? StringTable.Decode(378, 6642, 12);
		}

		public static string GetString697()
		{
			return StringTable.CachedStrings[379] ?? StringTable.Decode(379, 6654, 12);
		}

		public static string GetString698()
		{
			return StringTable.CachedStrings[380] ?? StringTable.Decode(380, 6666, 12);
		}

		public static string GetString718()
		{
			return StringTable.CachedStrings[381] ?? StringTable.Decode(381, 6678, 12);
		}

		public static string GetString719()
		{
			return StringTable.CachedStrings[382] ?? StringTable.Decode(382, 6690, 12);
		}

		public static string GetString721()
		{
			return StringTable.CachedStrings[383] ?? StringTable.Decode(383, 6702, 12);
		}

		public static string GetString723()
		{
			return StringTable.CachedStrings[384] ?? StringTable.Decode(384, 6714, 12);
		}

		public static string GetString724()
		{
			return StringTable.CachedStrings[385] ?? StringTable.Decode(385, 6726, 12);
		}

		public static string GetString726()
		{
			return StringTable.CachedStrings[386] ?? StringTable.Decode(386, 6738, 12);
		}

		public static string GetString727()
		{
			return StringTable.CachedStrings[387] ?? StringTable.Decode(387, 6750, 12);
		}

		public static string GetString730()
		{
			return StringTable.CachedStrings[388] ?? StringTable.Decode(388, 6762, 12);
		}

		public static string GetString731()
		{
			return StringTable.CachedStrings[389] ?? StringTable.Decode(389, 6774, 12);
		}

		public static string GetString733()
		{
			return StringTable.CachedStrings[390] ?? StringTable.Decode(390, 6786, 12);
		}

		public static string GetString735()
		{
			return StringTable.CachedStrings[391] ?? StringTable.Decode(391, 6798, 12);
		}

		public static string GetString736()
		{
			return StringTable.CachedStrings[392] ?? StringTable.Decode(392, 6810, 12);
		}

		public static string GetString737()
		{
			return StringTable.CachedStrings[393] ?? StringTable.Decode(393, 6822, 12);
		}

		public static string GetString738()
		{
			return StringTable.CachedStrings[394] ?? StringTable.Decode(394, 6834, 12);
		}

		public static string GetString739()
		{
			return StringTable.CachedStrings[395] ?? StringTable.Decode(395, 6846, 12);
		}

		public static string GetString740()
		{
			return StringTable.CachedStrings[396] ?? StringTable.Decode(396, 6858, 12);
		}

		public static string GetString741()
		{
			return StringTable.CachedStrings[397] ?? StringTable.Decode(397, 6870, 12);
		}

		public static string GetString742()
		{
			return StringTable.CachedStrings[398] ?? StringTable.Decode(398, 6882, 12);
		}

		public static string GetString743()
		{
			return StringTable.CachedStrings[399] ?? StringTable.Decode(399, 6894, 12);
		}

		public static string GetString744()
		{
			return StringTable.CachedStrings[400] ?? StringTable.Decode(400, 6906, 12);
		}

		public static string GetString745()
		{
			return StringTable.CachedStrings[401] ?? StringTable.Decode(401, 6918, 12);
		}

		public static string GetString746()
		{
			return StringTable.CachedStrings[402] ?? StringTable.Decode(402, 6930, 12);
		}

		public static string GetString747()
		{
			return StringTable.CachedStrings[403] ?? StringTable.Decode(403, 6942, 12);
		}

		public static string GetString748()
		{
			return StringTable.CachedStrings[404] ?? StringTable.Decode(404, 6954, 12);
		}

		public static string GetString749()
		{
			return StringTable.CachedStrings[405] ?? StringTable.Decode(405, 6966, 12);
		}

		public static string GetString750()
		{
			return StringTable.CachedStrings[406] ?? StringTable.Decode(406, 6978, 12);
		}

		public static string GetString751()
		{
			return StringTable.CachedStrings[407] ?? StringTable.Decode(407, 6990, 12);
		}

		public static string GetString752()
		{
			return StringTable.CachedStrings[408] ?? StringTable.Decode(408, 7002, 12);
		}

		public static string GetString753()
		{
			return StringTable.CachedStrings[409] ?? StringTable.Decode(409, 7014, 12);
		}

		public static string GetString754()
		{
			return StringTable.CachedStrings[410] ?? StringTable.Decode(410, 7026, 12);
		}

		public static string GetString755()
		{
			return StringTable.CachedStrings[411] ?? StringTable.Decode(411, 7038, 12);
		}

		public static string GetString756()
		{
			return StringTable.CachedStrings[412] ?? StringTable.Decode(412, 7050, 12);
		}

		public static string GetString757()
		{
			return StringTable.CachedStrings[413] ?? StringTable.Decode(413, 7062, 12);
		}

		public static string GetString758()
		{
			return StringTable.CachedStrings[414] ?? StringTable.Decode(414, 7074, 12);
		}

		public static string GetString759()
		{
			return StringTable.CachedStrings[415] ?? StringTable.Decode(415, 7086, 12);
		}

		public static string GetString760()
		{
			return StringTable.CachedStrings[416] ?? StringTable.Decode(416, 7098, 12);
		}

		public static string GetString761()
		{
			return StringTable.CachedStrings[417] ?? StringTable.Decode(417, 7110, 12);
		}

		public static string GetString762()
		{
			return StringTable.CachedStrings[418] ?? StringTable.Decode(418, 7122, 12);
		}

		public static string GetString770()
		{
			return StringTable.CachedStrings[419] ?? StringTable.Decode(419, 7134, 12);
		}

		public static string GetString771()
		{
			return StringTable.CachedStrings[420] ?? StringTable.Decode(420, 7146, 12);
		}

		public static string GetString772()
		{
			return StringTable.CachedStrings[421] ?? StringTable.Decode(421, 7158, 12);
		}

		public static string GetString773()
		{
			return StringTable.CachedStrings[422] ?? StringTable.Decode(422, 7170, 12);
		}

		public static string GetString774()
		{
			return StringTable.CachedStrings[423] ?? StringTable.Decode(423, 7182, 12);
		}

		public static string GetString775()
		{
			return StringTable.CachedStrings[424] ?? StringTable.Decode(424, 7194, 12);
		}

		public static string GetString776()
		{
			return StringTable.CachedStrings[425] ?? StringTable.Decode(425, 7206, 12);
		}

		public static string GetString777()
		{
			return StringTable.CachedStrings[426] ?? StringTable.Decode(426, 7218, 12);
		}

		public static string GetString778()
		{
			return StringTable.CachedStrings[427] ?? StringTable.Decode(427, 7230, 12);
		}

		public static string GetString779()
		{
			return StringTable.CachedStrings[428] ?? StringTable.Decode(428, 7242, 12);
		}

		public static string GetString780()
		{
			return StringTable.CachedStrings[429] ?? StringTable.Decode(429, 7254, 12);
		}

		public static string GetString781()
		{
			return StringTable.CachedStrings[430] ?? StringTable.Decode(430, 7266, 12);
		}

		public static string GetString782()
		{
			return StringTable.CachedStrings[431] ?? StringTable.Decode(431, 7278, 12);
		}

		public static string GetString783()
		{
			return StringTable.CachedStrings[432] ?? StringTable.Decode(432, 7290, 12);
		}

		public static string GetString784()
		{
			return StringTable.CachedStrings[433] ?? StringTable.Decode(433, 7302, 12);
		}

		public static string GetString785()
		{
			return StringTable.CachedStrings[434] ?? StringTable.Decode(434, 7314, 12);
		}

		public static string GetString786()
		{
			return StringTable.CachedStrings[435] ?? StringTable.Decode(435, 7326, 12);
		}

		public static string GetString787()
		{
			return StringTable.CachedStrings[436] ?? StringTable.Decode(436, 7338, 12);
		}

		public static string GetString788()
		{
			return StringTable.CachedStrings[437] ?? StringTable.Decode(437, 7350, 12);
		}

		public static string GetString789()
		{
			return StringTable.CachedStrings[438] ?? StringTable.Decode(438, 7362, 12);
		}

		public static string GetString790()
		{
			return StringTable.CachedStrings[439] ?? StringTable.Decode(439, 7374, 12);
		}

		public static string GetString791()
		{
			return StringTable.CachedStrings[440] ?? StringTable.Decode(440, 7386, 12);
		}

		public static string GetString792()
		{
			return StringTable.CachedStrings[441] ?? StringTable.Decode(441, 7398, 12);
		}

		public static string GetString793()
		{
			return StringTable.CachedStrings[442] ?? StringTable.Decode(442, 7410, 12);
		}

		public static string GetString794()
		{
			return StringTable.CachedStrings[443] ?? StringTable.Decode(443, 7422, 12);
		}

		public static string GetString795()
		{
			return StringTable.CachedStrings[444] ?? StringTable.Decode(444, 7434, 12);
		}

		public static string GetString796()
		{
			return StringTable.CachedStrings[445] ?? StringTable.Decode(445, 7446, 12);
		}

		public static string GetString797()
		{
			return StringTable.CachedStrings[446] ?? StringTable.Decode(446, 7458, 12);
		}

		public static string GetString798()
		{
			return StringTable.CachedStrings[447] ?? StringTable.Decode(447, 7470, 12);
		}

		public static string GetString799()
		{
			return StringTable.CachedStrings[448] ?? StringTable.Decode(448, 7482, 12);
		}

		public static string GetString800()
		{
			return StringTable.CachedStrings[449] ?? StringTable.Decode(449, 7494, 12);
		}

		public static string GetString801()
		{
			return StringTable.CachedStrings[450] ?? StringTable.Decode(450, 7506, 12);
		}

		public static string GetString802()
		{
			return StringTable.CachedStrings[451] ?? StringTable.Decode(451, 7518, 12);
		}

		public static string GetString803()
		{
			return StringTable.CachedStrings[452] ?? StringTable.Decode(452, 7530, 12);
		}

		public static string GetString804()
		{
			return StringTable.CachedStrings[453] ?? StringTable.Decode(453, 7542, 12);
		}

		public static string GetString805()
		{
			return StringTable.CachedStrings[454] ?? StringTable.Decode(454, 7554, 12);
		}

		public static string GetString806()
		{
			return StringTable.CachedStrings[455] ?? StringTable.Decode(455, 7566, 12);
		}

		public static string GetString807()
		{
			return StringTable.CachedStrings[456] ?? StringTable.Decode(456, 7578, 12);
		}

		public static string GetString808()
		{
			return StringTable.CachedStrings[457] ?? StringTable.Decode(457, 7590, 12);
		}

		public static string GetString809()
		{
			return StringTable.CachedStrings[458] ?? StringTable.Decode(458, 7602, 12);
		}

		public static string GetString810()
		{
			return StringTable.CachedStrings[459] ?? StringTable.Decode(459, 7614, 12);
		}

		public static string GetString811()
		{
			return StringTable.CachedStrings[460] ?? StringTable.Decode(460, 7626, 12);
		}

		public static string GetString812()
		{
			return StringTable.CachedStrings[461] ?? StringTable.Decode(461, 7638, 12);
		}

		public static string GetString813()
		{
			return StringTable.CachedStrings[462] ?? StringTable.Decode(462, 7650, 12);
		}

		public static string GetString814()
		{
			return StringTable.CachedStrings[463] ?? StringTable.Decode(463, 7662, 12);
		}

		public static string GetString815()
		{
			return StringTable.CachedStrings[464] ?? StringTable.Decode(464, 7674, 12);
		}

		public static string GetString816()
		{
			return StringTable.CachedStrings[465] ?? StringTable.Decode(465, 7686, 12);
		}

		public static string GetString817()
		{
			return StringTable.CachedStrings[466] ?? StringTable.Decode(466, 7698, 12);
		}

		public static string GetString818()
		{
			return StringTable.CachedStrings[467] ?? StringTable.Decode(467, 7710, 12);
		}

		public static string GetString819()
		{
			return StringTable.CachedStrings[468] ?? StringTable.Decode(468, 7722, 12);
		}

		public static string GetString820()
		{
			return StringTable.CachedStrings[469] ?? StringTable.Decode(469, 7734, 12);
		}

		public static string GetString821()
		{
			return StringTable.CachedStrings[470] ?? StringTable.Decode(470, 7746, 12);
		}

		public static string GetString822()
		{
			return StringTable.CachedStrings[471] ?? StringTable.Decode(471, 7758, 12);
		}

		public static string GetString823()
		{
			return StringTable.CachedStrings[472] ?? StringTable.Decode(472, 7770, 12);
		}

		public static string GetString824()
		{
			return StringTable.CachedStrings[473] ?? StringTable.Decode(473, 7782, 12);
		}

		public static string GetString825()
		{
			return StringTable.CachedStrings[474] ?? StringTable.Decode(474, 7794, 12);
		}

		public static string GetString826()
		{
			return StringTable.CachedStrings[475] ?? StringTable.Decode(475, 7806, 12);
		}

		public static string GetString827()
		{
			return StringTable.CachedStrings[476] ?? StringTable.Decode(476, 7818, 12);
		}

		public static string GetString828()
		{
			return StringTable.CachedStrings[477] ?? StringTable.Decode(477, 7830, 12);
		}

		public static string GetString829()
		{
			return StringTable.CachedStrings[478] ?? StringTable.Decode(478, 7842, 12);
		}

		public static string GetString830()
		{
			return StringTable.CachedStrings[479] ?? StringTable.Decode(479, 7854, 12);
		}

		public static string GetString831()
		{
			return StringTable.CachedStrings[480] ?? StringTable.Decode(480, 7866, 12);
		}

		public static string GetString832()
		{
			return StringTable.CachedStrings[481] ?? StringTable.Decode(481, 7878, 12);
		}

		public static string GetString834()
		{
			return StringTable.CachedStrings[482] ?? StringTable.Decode(482, 7890, 12);
		}

		public static string GetString835()
		{
			return StringTable.CachedStrings[483] ?? StringTable.Decode(483, 7902, 12);
		}

		public static string GetString836()
		{
			return StringTable.CachedStrings[484] ?? StringTable.Decode(484, 7914, 12);
		}

		public static string GetString837()
		{
			return StringTable.CachedStrings[485] ?? StringTable.Decode(485, 7926, 12);
		}

		public static string GetString838()
		{
			return StringTable.CachedStrings[486] ?? StringTable.Decode(486, 7938, 12);
		}

		public static string GetString839()
		{
			return StringTable.CachedStrings[487] ?? StringTable.Decode(487, 7950, 12);
		}

		public static string GetString840()
		{
			return StringTable.CachedStrings[488] ?? StringTable.Decode(488, 7962, 12);
		}

		public static string GetString841()
		{
			return StringTable.CachedStrings[489] ?? StringTable.Decode(489, 7974, 12);
		}

		public static string GetString842()
		{
			return StringTable.CachedStrings[490] ?? StringTable.Decode(490, 7986, 12);
		}

		public static string GetString843()
		{
			return StringTable.CachedStrings[491] ?? StringTable.Decode(491, 7998, 12);
		}

		public static string GetString844()
		{
			return StringTable.CachedStrings[492] ?? StringTable.Decode(492, 8010, 12);
		}

		public static string GetString845()
		{
			return StringTable.CachedStrings[493] ?? StringTable.Decode(493, 8022, 12);
		}

		public static string GetString846()
		{
			return StringTable.CachedStrings[494] ?? StringTable.Decode(494, 8034, 12);
		}

		public static string GetString847()
		{
			return StringTable.CachedStrings[495] ?? StringTable.Decode(495, 8046, 12);
		}

		public static string GetString848()
		{
			return StringTable.CachedStrings[496] ?? StringTable.Decode(496, 8058, 12);
		}

		public static string GetString849()
		{
			return StringTable.CachedStrings[497] ?? StringTable.Decode(497, 8070, 12);
		}

		public static string GetString850()
		{
			return StringTable.CachedStrings[498] ?? StringTable.Decode(498, 8082, 12);
		}

		public static string GetString851()
		{
			return StringTable.CachedStrings[499] ?? StringTable.Decode(499, 8094, 12);
		}

		public static string GetString852()
		{
			return StringTable.CachedStrings[500] ?? StringTable.Decode(500, 8106, 12);
		}

		public static string GetString853()
		{
			return StringTable.CachedStrings[501] ?? StringTable.Decode(501, 8118, 12);
		}

		public static string GetString854()
		{
			return StringTable.CachedStrings[502] ?? StringTable.Decode(502, 8130, 12);
		}

		public static string GetString855()
		{
			return StringTable.CachedStrings[503] ?? StringTable.Decode(503, 8142, 12);
		}

		public static string GetString856()
		{
			return StringTable.CachedStrings[504] ?? StringTable.Decode(504, 8154, 12);
		}

		public static string GetString857()
		{
			return StringTable.CachedStrings[505] ?? StringTable.Decode(505, 8166, 12);
		}

		public static string GetString858()
		{
			return StringTable.CachedStrings[506] ?? StringTable.Decode(506, 8178, 12);
		}

		public static string GetString859()
		{
			return StringTable.CachedStrings[507] ?? StringTable.Decode(507, 8190, 12);
		}

		public static string GetString860()
		{
			return StringTable.CachedStrings[508] ?? StringTable.Decode(508, 8202, 12);
		}

		public static string GetString861()
		{
			return StringTable.CachedStrings[509] ?? StringTable.Decode(509, 8214, 12);
		}

		public static string GetString862()
		{
			return StringTable.CachedStrings[510] ?? StringTable.Decode(510, 8226, 12);
		}

		public static string GetString863()
		{
			return StringTable.CachedStrings[511] ?? StringTable.Decode(511, 8238, 12);
		}

		public static string GetString864()
		{
			return StringTable.CachedStrings[512] ?? StringTable.Decode(512, 8250, 12);
		}

		public static string GetString865()
		{
			return StringTable.CachedStrings[513] ?? StringTable.Decode(513, 8262, 12);
		}

		public static string GetString866()
		{
			return StringTable.CachedStrings[514] ?? StringTable.Decode(514, 8274, 12);
		}

		public static string GetString867()
		{
			return StringTable.CachedStrings[515] ?? StringTable.Decode(515, 8286, 12);
		}

		public static string GetString868()
		{
			return StringTable.CachedStrings[516] ?? StringTable.Decode(516, 8298, 12);
		}

		public static string GetString869()
		{
			return StringTable.CachedStrings[517] ?? StringTable.Decode(517, 8310, 12);
		}

		public static string GetString870()
		{
			return StringTable.CachedStrings[518] ?? StringTable.Decode(518, 8322, 12);
		}

		public static string GetString871()
		{
			return StringTable.CachedStrings[519] ?? StringTable.Decode(519, 8334, 12);
		}

		public static string GetString872()
		{
			return StringTable.CachedStrings[520] ?? StringTable.Decode(520, 8346, 12);
		}

		public static string GetString873()
		{
			return StringTable.CachedStrings[521] ?? StringTable.Decode(521, 8358, 12);
		}

		public static string GetString874()
		{
			return StringTable.CachedStrings[522] ?? StringTable.Decode(522, 8370, 12);
		}

		public static string GetString875()
		{
			return StringTable.CachedStrings[523] ?? StringTable.Decode(523, 8382, 12);
		}

		public static string GetString876()
		{
			return StringTable.CachedStrings[524] ?? StringTable.Decode(524, 8394, 12);
		}

		public static string GetString877()
		{
			return StringTable.CachedStrings[525] ?? StringTable.Decode(525, 8406, 12);
		}

		public static string GetString878()
		{
			return StringTable.CachedStrings[526] ?? StringTable.Decode(526, 8418, 12);
		}

		public static string GetString879()
		{
			return StringTable.CachedStrings[527] ?? StringTable.Decode(527, 8430, 12);
		}

		public static string GetString880()
		{
			return StringTable.CachedStrings[528] ?? StringTable.Decode(528, 8442, 12);
		}

		public static string GetString881()
		{
			return StringTable.CachedStrings[529] ?? StringTable.Decode(529, 8454, 12);
		}

		public static string GetString882()
		{
			return StringTable.CachedStrings[530] ?? StringTable.Decode(530, 8466, 12);
		}

		public static string GetString883()
		{
			return StringTable.CachedStrings[531] ?? StringTable.Decode(531, 8478, 12);
		}

		public static string GetString884()
		{
			return StringTable.CachedStrings[532] ?? StringTable.Decode(532, 8490, 12);
		}

		public static string GetString885()
		{
			return StringTable.CachedStrings[533] ?? StringTable.Decode(533, 8502, 12);
		}

		public static string GetString886()
		{
			return StringTable.CachedStrings[534] ?? StringTable.Decode(534, 8514, 12);
		}

		public static string GetString887()
		{
			return StringTable.CachedStrings[535] ?? StringTable.Decode(535, 8526, 12);
		}

		public static string GetString888()
		{
			return StringTable.CachedStrings[536] ?? StringTable.Decode(536, 8538, 12);
		}

		public static string GetString889()
		{
			return StringTable.CachedStrings[537] ?? StringTable.Decode(537, 8550, 12);
		}

		public static string GetString890()
		{
			return StringTable.CachedStrings[538] ?? StringTable.Decode(538, 8562, 12);
		}

		public static string GetString891()
		{
			return StringTable.CachedStrings[539] ?? StringTable.Decode(539, 8574, 12);
		}

		public static string GetString892()
		{
			return StringTable.CachedStrings[540] ?? StringTable.Decode(540, 8586, 12);
		}

		public static string GetString894()
		{
			return StringTable.CachedStrings[541] ?? StringTable.Decode(541, 8598, 12);
		}

		public static string GetString895()
		{
			return StringTable.CachedStrings[542] ?? StringTable.Decode(542, 8610, 12);
		}

		public static string GetString896()
		{
			return StringTable.CachedStrings[543] ?? StringTable.Decode(543, 8622, 12);
		}

		public static string GetString897()
		{
			return StringTable.CachedStrings[544] ?? StringTable.Decode(544, 8634, 12);
		}

		public static string GetString898()
		{
			return StringTable.CachedStrings[545] ?? StringTable.Decode(545, 8646, 12);
		}

		public static string GetString899()
		{
			return StringTable.CachedStrings[546] ?? StringTable.Decode(546, 8658, 12);
		}

		public static string GetString900()
		{
			return StringTable.CachedStrings[547] ?? StringTable.Decode(547, 8670, 12);
		}

		public static string GetString901()
		{
			return StringTable.CachedStrings[548] ?? StringTable.Decode(548, 8682, 12);
		}

		public static string GetString971()
		{
			return StringTable.CachedStrings[549] ?? StringTable.Decode(549, 8694, 12);
		}

		public static string GetString973()
		{
			return StringTable.CachedStrings[550] ?? StringTable.Decode(550, 8706, 12);
		}

		public static string GetString974()
		{
			return StringTable.SettingsTitle();
		}

		public static string GetString988()
		{
			return StringTable.CachedStrings[552] ?? StringTable.Decode(552, 8730, 12);
		}

		public static string GetString989()
		{
			return StringTable.CachedStrings[553] ?? StringTable.Decode(553, 8742, 12);
		}

		public static string GetString1012()
		{
			return StringTable.CachedStrings[554] ?? StringTable.Decode(554, 8754, 13);
		}

		public static string GetString1013()
		{
			return StringTable.CachedStrings[555] ?? StringTable.Decode(555, 8767, 13);
		}

		public static string GetString1015()
		{
			return StringTable.CachedStrings[556] ?? StringTable.Decode(556, 8780, 13);
		}

		public static string GetString1033()
		{
			return StringTable.CachedStrings[557] ?? StringTable.Decode(557, 8793, 13);
		}

		public static string GetString1034()
		{
			return StringTable.CachedStrings[558] ?? StringTable.Decode(558, 8806, 13);
		}

		public static string GetString1045()
		{
			return StringTable.CachedStrings[559] ?? StringTable.Decode(559, 8819, 13);
		}

		public static string GetString1052()
		{
			return StringTable.CachedStrings[560] ?? StringTable.Decode(560, 8832, 13);
		}

		public static string GetString1065()
		{
			return StringTable.CachedStrings[561] ?? StringTable.Decode(561, 8845, 13);
		}

		public static string GetString1069()
		{
			return StringTable.CachedStrings[562] ?? StringTable.Decode(562, 8858, 13);
		}

		public static string GetString1070()
		{
			return StringTable.CachedStrings[563] ?? StringTable.Decode(563, 8871, 13);
		}

		public static string GetString1076()
		{
			return StringTable.CachedStrings[564] ?? StringTable.Decode(564, 8884, 13);
		}

		public static string GetString1085()
		{
			return StringTable.CachedStrings[565] ?? StringTable.Decode(565, 8897, 13);
		}

		public static string GetString1086()
		{
			return StringTable.CachedStrings[566] ?? StringTable.Decode(566, 8910, 13);
		}

		public static string GetString1138()
		{
			return StringTable.CachedStrings[567] ?? StringTable.Decode(567, 8923, 13);
		}

		public static string GetString1148()
		{
			return StringTable.CachedStrings[568] ?? StringTable.Decode(568, 8936, 13);
		}

		public static string GetString1157()
		{
			return StringTable.CachedStrings[569] ?? StringTable.Decode(569, 8949, 13);
		}

		public static string GetString1158()
		{
			return StringTable.CachedStrings[570] ?? StringTable.Decode(570, 8962, 13);
		}

		public static string GetString1159()
		{
			return StringTable.onx();
		}

		public static string GetString1160()
		{
			return StringTable.onx();
		}

		public static string GetString1201()
		{
			return StringTable.CachedStrings[573] ?? StringTable.Decode(573, 9001, 13);
		}

		public static string GetString1229()
		{
			return StringTable.CachedStrings[574] ?? StringTable.Decode(574, 9014, 13);
		}

		public static string GetString1230()
		{
			return StringTable.CachedStrings[575] ?? StringTable.Decode(575, 9027, 13);
		}

		public static string GetString1231()
		{
			return StringTable.CachedStrings[576] ?? StringTable.Decode(576, 9040, 13);
		}

		public static string GetString1232()
		{
			return StringTable.CachedStrings[577] ?? StringTable.Decode(577, 9053, 13);
		}

		public static string GetString1233()
		{
			return StringTable.CachedStrings[578] ?? StringTable.Decode(578, 9066, 13);
		}

		public static string GetString1234()
		{
			return StringTable.CachedStrings[579] ?? StringTable.Decode(579, 9079, 13);
		}

		public static string GetString1235()
		{
			return StringTable.CachedStrings[580] ?? StringTable.Decode(580, 9092, 13);
		}

		public static string GetString1236()
		{
			return StringTable.CachedStrings[581] ?? StringTable.Decode(581, 9105, 13);
		}

		public static string GetString1237()
		{
			return StringTable.CachedStrings[582] ?? StringTable.Decode(582, 9118, 13);
		}

		public static string GetString1238()
		{
			return StringTable.CachedStrings[583] ?? StringTable.Decode(583, 9131, 13);
		}

		public static string GetString1239()
		{
			return StringTable.CachedStrings[584] ?? StringTable.Decode(584, 9144, 13);
		}

		public static string GetString1240()
		{
			return StringTable.CachedStrings[585] ?? StringTable.Decode(585, 9157, 13);
		}

		public static string GetString1255()
		{
			return StringTable.oro();
		}

		public static string GetString1256()
		{
			return StringTable.CachedStrings[587] ?? StringTable.Decode(587, 9183, 13);
		}

		public static string GetString1273()
		{
			return StringTable.CachedStrings[588] ?? StringTable.Decode(588, 9196, 13);
		}

		public static string GetString1360()
		{
			return StringTable.CachedStrings[589] ?? StringTable.Decode(589, 9209, 13);
		}

		public static string GetString1361()
		{
			return StringTable.CachedStrings[590] ?? StringTable.Decode(590, 9222, 13);
		}

		public static string GetString1362()
		{
			return StringTable.CachedStrings[591] ?? StringTable.Decode(591, 9235, 13);
		}

		public static string GetString1382()
		{
			return StringTable.CachedStrings[592] ?? StringTable.Decode(592, 9248, 13);
		}

		public static string GetString1383()
		{
			return StringTable.CachedStrings[593] ?? StringTable.Decode(593, 9261, 13);
		}

		public static string GetString1384()
		{
			return StringTable.CachedStrings[594] ?? StringTable.Decode(594, 9274, 13);
		}

		public static string GetString1385()
		{
			return StringTable.CachedStrings[595] ?? StringTable.Decode(595, 9287, 13);
		}

		public static string GetString1386()
		{
			return StringTable.CachedStrings[596] ?? StringTable.Decode(596, 9300, 13);
		}

		public static string GetString1393()
		{
			return StringTable.CachedStrings[597] ?? StringTable.Decode(597, 9313, 13);
		}

		public static string GetString1394()
		{
			return StringTable.CachedStrings[598] ?? StringTable.Decode(598, 9326, 13);
		}

		public static string GetString1395()
		{
			return StringTable.oxa();
		}

		public static string GetString1396()
		{
			return StringTable.oxb();
		}

		public static string GetString1397()
		{
			return StringTable.oxc();
		}

		public static string GetString1398()
		{
			return StringTable.oxb();
		}

		public static string GetString1399()
		{
			return StringTable.oxc();
		}

		public static string GetString1400()
		{
			return StringTable.CachedStrings[604] ?? StringTable.Decode(604, 9404, 13);
		}

		public static string GetString1401()
		{
			return StringTable.CachedStrings[605] ?? StringTable.Decode(605, 9417, 13);
		}

		public static string GetString1402()
		{
			return StringTable.CachedStrings[606] ?? StringTable.Decode(606, 9430, 13);
		}

		public static string GetString1403()
		{
			return StringTable.CachedStrings[607] ?? StringTable.Decode(607, 9443, 13);
		}

		public static string GetString1404()
		{
			return StringTable.CachedStrings[608] ?? StringTable.Decode(608, 9456, 13);
		}

		public static string GetString1405()
		{
			return StringTable.CachedStrings[609] ?? StringTable.Decode(609, 9469, 13);
		}

		public static string GetString1406()
		{
			return StringTable.CachedStrings[610] ?? StringTable.Decode(610, 9482, 13);
		}

		public static string GetString1407()
		{
			return StringTable.CachedStrings[611] ?? StringTable.Decode(611, 9495, 13);
		}

		public static string GetString1408()
		{
			return StringTable.CachedStrings[612] ?? StringTable.Decode(612, 9508, 13);
		}

		public static string GetString1409()
		{
			return StringTable.CachedStrings[613] ?? StringTable.Decode(613, 9521, 13);
		}

		public static string GetString1410()
		{
			return StringTable.CachedStrings[614] ?? StringTable.Decode(614, 9534, 13);
		}

		public static string GetString1411()
		{
			return StringTable.CachedStrings[615] ?? StringTable.Decode(615, 9547, 13);
		}

		public static string GetString1412()
		{
			return StringTable.CachedStrings[616] ?? StringTable.Decode(616, 9560, 13);
		}

		public static string GetString1413()
		{
			return StringTable.CachedStrings[617] ?? StringTable.Decode(617, 9573, 13);
		}

		public static string GetString1414()
		{
			return StringTable.CachedStrings[618] ?? StringTable.Decode(618, 9586, 13);
		}

		public static string GetString1415()
		{
			return StringTable.CachedStrings[619] ?? StringTable.Decode(619, 9599, 13);
		}

		public static string GetString1416()
		{
			return StringTable.CachedStrings[620] ?? StringTable.Decode(620, 9612, 13);
		}

		public static string GetString1417()
		{
			return StringTable.CachedStrings[621] ?? StringTable.Decode(621, 9625, 13);
		}

		public static string GetString1418()
		{
			return StringTable.CachedStrings[622] ?? StringTable.Decode(622, 9638, 13);
		}

		public static string GetString1419()
		{
			return StringTable.CachedStrings[623] ?? StringTable.Decode(623, 9651, 13);
		}

		public static string GetString1420()
		{
			return StringTable.CachedStrings[624] ?? StringTable.Decode(624, 9664, 13);
		}

		public static string GetString1421()
		{
			return StringTable.CachedStrings[625] ?? StringTable.Decode(625, 9677, 13);
		}

		public static string GetString1422()
		{
			return StringTable.CachedStrings[626] ?? StringTable.Decode(626, 9690, 13);
		}

		public static string GetString1423()
		{
			return StringTable.CachedStrings[627] ?? StringTable.Decode(627, 9703, 13);
		}

		public static string GetString1424()
		{
			return StringTable.CachedStrings[628] ?? StringTable.Decode(628, 9716, 13);
		}

		public static string GetString1425()
		{
			return StringTable.CachedStrings[629] ?? StringTable.Decode(629, 9729, 13);
		}

		public static string GetString1426()
		{
			return StringTable.CachedStrings[630] ?? StringTable.Decode(630, 9742, 13);
		}

		public static string GetString1427()
		{
			return StringTable.CachedStrings[631] ?? StringTable.Decode(631, 9755, 13);
		}

		public static string GetString1428()
		{
			return StringTable.CachedStrings[632] ?? StringTable.Decode(632, 9768, 13);
		}

		public static string GetString1429()
		{
			return StringTable.CachedStrings[633] ?? StringTable.Decode(633, 9781, 13);
		}

		public static string GetString1430()
		{
			return StringTable.CachedStrings[634] ?? StringTable.Decode(634, 9794, 13);
		}

		public static string GetString1431()
		{
			return StringTable.CachedStrings[635] ?? StringTable.Decode(635, 9807, 13);
		}

		public static string GetString1432()
		{
			return StringTable.CachedStrings[636] ?? StringTable.Decode(636, 9820, 13);
		}

		public static string GetString1433()
		{
			return StringTable.CachedStrings[637] ?? StringTable.Decode(637, 9833, 13);
		}

		public static string GetString1434()
		{
			return StringTable.CachedStrings[638] ?? StringTable.Decode(638, 9846, 13);
		}

		public static string GetString1435()
		{
			return StringTable.CachedStrings[639] ?? StringTable.Decode(639, 9859, 13);
		}

		public static string GetString1437()
		{
			return StringTable.CachedStrings[640] ?? StringTable.Decode(640, 9872, 13);
		}

		public static string GetString1447()
		{
			return StringTable.CachedStrings[641] ?? StringTable.Decode(641, 9885, 13);
		}

		public static string GetString1448()
		{
			return StringTable.CachedStrings[642] ?? StringTable.Decode(642, 9898, 13);
		}

		public static string GetString1490()
		{
			return StringTable.CachedStrings[643] ?? StringTable.Decode(643, 9911, 13);
		}

		public static string GetString1494()
		{
			return StringTable.CachedStrings[644] ?? StringTable.Decode(644, 9924, 13);
		}

		public static string GetString1496()
		{
			return StringTable.CachedStrings[645] ?? StringTable.Decode(645, 9937, 13);
		}

		public static string GetString1510()
		{
			return StringTable.CachedStrings[646] ?? StringTable.Decode(646, 9950, 13);
		}

		public static string GetString1511()
		{
			return StringTable.CachedStrings[647] ?? StringTable.Decode(647, 9963, 13);
		}

		public static string GetString1605()
		{
			return StringTable.CachedStrings[648] ?? StringTable.Decode(648, 9976, 13);
		}

		public static string GetString1619()
		{
			return StringTable.pfo();
		}

		public static string GetString1627()
		{
			return StringTable.CachedStrings[650] ?? StringTable.Decode(650, 10002, 13);
		}

		public static string GetString1629()
		{
			return StringTable.CachedStrings[651] ?? StringTable.Decode(651, 10015, 13);
		}

		public static string GetString1640()
		{
			return StringTable.CachedStrings[652] ?? StringTable.Decode(652, 10028, 13);
		}

		public static string GetString1641()
		{
			return StringTable.CachedStrings[653] ?? StringTable.Decode(653, 10041, 13);
		}

		public static string GetString1642()
		{
			return StringTable.CachedStrings[654] ?? StringTable.Decode(654, 10054, 13);
		}

		public static string GetString1643()
		{
			return StringTable.CachedStrings[655] ?? StringTable.Decode(655, 10067, 13);
		}

		public static string GetString1647()
		{
			return StringTable.CachedStrings[656] ?? StringTable.Decode(656, 10080, 13);
		}

		public static string GetString1648()
		{
			return StringTable.CachedStrings[657] ?? StringTable.Decode(657, 10093, 13);
		}

		public static string GetString1677()
		{
			return StringTable.CachedStrings[658] ?? StringTable.Decode(658, 10106, 13);
		}

		public static string GetString1678()
		{
			return StringTable.phw();
		}

		public static string GetString1679()
		{
			return StringTable.CachedStrings[660] ?? StringTable.Decode(660, 10132, 13);
		}

		public static string GetString1692()
		{
			return StringTable.pij();
		}

		public static string GetString1695()
		{
			return StringTable.CachedStrings[662] ?? StringTable.Decode(662, 10158, 13);
		}

		public static string GetString1696()
		{
			return StringTable.CachedStrings[663] ?? StringTable.Decode(663, 10171, 13);
		}

		public static string GetString1697()
		{
			return StringTable.CachedStrings[664] ?? StringTable.Decode(664, 10184, 13);
		}

		public static string GetString1698()
		{
			return StringTable.CachedStrings[665] ?? StringTable.Decode(665, 10197, 13);
		}

		public static string GetString1699()
		{
			return StringTable.CachedStrings[666] ?? StringTable.Decode(666, 10210, 13);
		}

		public static string GetString1700()
		{
			return StringTable.CachedStrings[667] ?? StringTable.Decode(667, 10223, 13);
		}

		public static string GetString1701()
		{
			return StringTable.CachedStrings[668] ?? StringTable.Decode(668, 10236, 13);
		}

		public static string GetString1702()
		{
			return StringTable.CachedStrings[669] ?? StringTable.Decode(669, 10249, 13);
		}

		public static string GetString1703()
		{
			return StringTable.CachedStrings[670] ?? StringTable.Decode(670, 10262, 13);
		}

		public static string GetString1704()
		{
			return StringTable.CachedStrings[671] ?? StringTable.Decode(671, 10275, 13);
		}

		public static string GetString1729()
		{
			return StringTable.CachedStrings[672] ?? StringTable.Decode(672, 10288, 13);
		}

		public static string GetString1770()
		{
			return StringTable.CachedStrings[673] ?? StringTable.Decode(673, 10301, 13);
		}

		public static string GetString1771()
		{
			return StringTable.CachedStrings[674] ?? StringTable.Decode(674, 10314, 13);
		}

		public static string GetString1772()
		{
			return StringTable.CachedStrings[675] ?? StringTable.Decode(675, 10327, 13);
		}

		public static string GetString1773()
		{
			return StringTable.CachedStrings[676] ?? StringTable.Decode(676, 10340, 13);
		}

		public static string GetString1775()
		{
			return StringTable.CachedStrings[677] ?? StringTable.Decode(677, 10353, 13);
		}

		public static string GetString1776()
		{
			return StringTable.CachedStrings[678] ?? StringTable.Decode(678, 10366, 13);
		}

		public static string GetString1782()
		{
			return StringTable.CachedStrings[679] ?? StringTable.Decode(679, 10379, 13);
		}

		public static string GetString1783()
		{
			return StringTable.CachedStrings[680] ?? StringTable.Decode(680, 10392, 13);
		}

		public static string GetString1784()
		{
			return StringTable.CachedStrings[681] ?? StringTable.Decode(681, 10405, 13);
		}

		public static string GetString1785()
		{
			return StringTable.CachedStrings[682] ?? StringTable.Decode(682, 10418, 13);
		}

		public static string GetString1786()
		{
			return StringTable.CachedStrings[683] ?? StringTable.Decode(683, 10431, 13);
		}

		public static string GetString1787()
		{
			return StringTable.CachedStrings[684] ?? StringTable.Decode(684, 10444, 13);
		}

		public static string GetString1788()
		{
			return StringTable.pmb();
		}

		public static string GetString1789()
		{
			return StringTable.CachedStrings[686] ?? StringTable.Decode(686, 10470, 13);
		}

		public static string GetString1790()
		{
			return StringTable.CachedStrings[687] ?? StringTable.Decode(687, 10483, 13);
		}

		public static string GetString1793()
		{
			return StringTable.CachedStrings[688] ?? StringTable.Decode(688, 10496, 13);
		}

		public static string GetString1808()
		{
			return StringTable.CachedStrings[689] ?? StringTable.Decode(689, 10509, 13);
		}

		public static string GetString1813()
		{
			return StringTable.CachedStrings[690] ?? StringTable.Decode(690, 10522, 13);
		}

		public static string GetString1825()
		{
			return StringTable.CachedStrings[691] ?? StringTable.Decode(691, 10535, 13);
		}

		public static string GetString1832()
		{
			return StringTable.CachedStrings[692] ?? StringTable.Decode(692, 10548, 13);
		}

		public static string GetString1836()
		{
			return StringTable.CachedStrings[693] ?? StringTable.Decode(693, 10561, 13);
		}

		public static string GetString1840()
		{
			return StringTable.CachedStrings[694] ?? StringTable.Decode(694, 10574, 13);
		}

		public static string GetString1841()
		{
			return StringTable.CachedStrings[695] ?? StringTable.Decode(695, 10587, 13);
		}

		public static string GetString1842()
		{
			return StringTable.CachedStrings[696] ?? StringTable.Decode(696, 10600, 13);
		}

		public static string GetString1851()
		{
			return StringTable.CachedStrings[697] ?? StringTable.Decode(697, 10613, 13);
		}

		public static string GetString1868()
		{
			return StringTable.CachedStrings[698] ?? StringTable.Decode(698, 10626, 13);
		}

		public static string GetString1869()
		{
			return StringTable.CachedStrings[699] ?? StringTable.Decode(699, 10639, 13);
		}

		public static string GetString1870()
		{
			return StringTable.CachedStrings[700] ?? StringTable.Decode(700, 10652, 13);
		}

		public static string GetString1962()
		{
			return StringTable.CachedStrings[701] ?? StringTable.Decode(701, 10665, 13);
		}

		public static string GetString1970()
		{
			return StringTable.CachedStrings[702] ?? StringTable.Decode(702, 10678, 13);
		}

		public static string GetString1988()
		{
			return StringTable.CachedStrings[703] ?? StringTable.Decode(703, 10691, 13);
		}

		public static string GetString1994()
		{
			return StringTable.CachedStrings[704] ?? StringTable.Decode(704, 10704, 13);
		}

		public static string GetString1995()
		{
			return StringTable.CachedStrings[705] ?? StringTable.Decode(705, 10717, 13);
		}

		public static string GetString1996()
		{
			return StringTable.CachedStrings[706] ?? StringTable.Decode(706, 10730, 13);
		}

		public static string GetString1997()
		{
			return StringTable.CachedStrings[707] ?? StringTable.Decode(707, 10743, 13);
		}

		public static string GetString1998()
		{
			return StringTable.CachedStrings[708] ?? StringTable.Decode(708, 10756, 13);
		}

		public static string GetString1999()
		{
			return StringTable.CachedStrings[709] ?? StringTable.Decode(709, 10769, 13);
		}

		public static string GetString2000()
		{
			return StringTable.CachedStrings[710] ?? StringTable.Decode(710, 10782, 13);
		}

		public static string GetString2001()
		{
			return StringTable.CachedStrings[711] ?? StringTable.Decode(711, 10795, 13);
		}

		public static string GetString2002()
		{
			return StringTable.CachedStrings[712] ?? StringTable.Decode(712, 10808, 13);
		}

		public static string GetString2003()
		{
			return StringTable.CachedStrings[713] ?? StringTable.Decode(713, 10821, 13);
		}

		public static string GetString2004()
		{
			return StringTable.CachedStrings[714] ?? StringTable.Decode(714, 10834, 13);
		}

		public static string GetString2005()
		{
			return StringTable.CachedStrings[715] ?? StringTable.Decode(715, 10847, 13);
		}

		public static string GetString2006()
		{
			return StringTable.CachedStrings[716] ?? StringTable.Decode(716, 10860, 13);
		}

		public static string GetString2007()
		{
			return StringTable.CachedStrings[717] ?? StringTable.Decode(717, 10873, 13);
		}

		public static string GetString2008()
		{
			return StringTable.CachedStrings[718] ?? StringTable.Decode(718, 10886, 13);
		}

		public static string GetString2009()
		{
			return StringTable.CachedStrings[719] ?? StringTable.Decode(719, 10899, 13);
		}

		public static string GetString2010()
		{
			return StringTable.CachedStrings[720] ?? StringTable.Decode(720, 10912, 13);
		}

		public static string GetString2011()
		{
			return StringTable.CachedStrings[721] ?? StringTable.Decode(721, 10925, 13);
		}

		public static string GetString2012()
		{
			return StringTable.CachedStrings[722] ?? StringTable.Decode(722, 10938, 13);
		}

		public static string GetString2013()
		{
			return StringTable.CachedStrings[723] ?? StringTable.Decode(723, 10951, 13);
		}

		public static string GetString2014()
		{
			return StringTable.CachedStrings[724] ?? StringTable.Decode(724, 10964, 13);
		}

		public static string GetString2015()
		{
			return StringTable.CachedStrings[725] ?? StringTable.Decode(725, 10977, 13);
		}

		public static string GetString2016()
		{
			return StringTable.CachedStrings[726] ?? StringTable.Decode(726, 10990, 13);
		}

		public static string GetString2017()
		{
			return StringTable.CachedStrings[727] ?? StringTable.Decode(727, 11003, 13);
		}

		public static string GetString2018()
		{
			return StringTable.CachedStrings[728] ?? StringTable.Decode(728, 11016, 13);
		}

		public static string GetString2019()
		{
			return StringTable.CachedStrings[729] ?? StringTable.Decode(729, 11029, 13);
		}

		public static string GetString2020()
		{
			return StringTable.CachedStrings[730] ?? StringTable.Decode(730, 11042, 13);
		}

		public static string GetString2021()
		{
			return StringTable.CachedStrings[731] ?? StringTable.Decode(731, 11055, 13);
		}

		public static string GetString2022()
		{
			return StringTable.CachedStrings[732] ?? StringTable.Decode(732, 11068, 13);
		}

		public static string GetString2023()
		{
			return StringTable.CachedStrings[733] ?? StringTable.Decode(733, 11081, 13);
		}

		public static string GetString2024()
		{
			return StringTable.CachedStrings[734] ?? StringTable.Decode(734, 11094, 13);
		}

		public static string GetString2025()
		{
			return StringTable.CachedStrings[735] ?? StringTable.Decode(735, 11107, 13);
		}

		public static string GetString2026()
		{
			return StringTable.CachedStrings[736] ?? StringTable.Decode(736, 11120, 13);
		}

		public static string GetString2027()
		{
			return StringTable.CachedStrings[737] ?? StringTable.Decode(737, 11133, 13);
		}

		public static string GetString2028()
		{
			return StringTable.CachedStrings[738] ?? StringTable.Decode(738, 11146, 13);
		}

		public static string GetString2029()
		{
			return StringTable.CachedStrings[739] ?? StringTable.Decode(739, 11159, 13);
		}

		public static string GetString2030()
		{
			return StringTable.CachedStrings[740] ?? StringTable.Decode(740, 11172, 13);
		}

		public static string GetString2031()
		{
			return StringTable.CachedStrings[741] ?? StringTable.Decode(741, 11185, 13);
		}

		public static string GetString2032()
		{
			return StringTable.CachedStrings[742] ?? StringTable.Decode(742, 11198, 13);
		}

		public static string GetString2033()
		{
			return StringTable.CachedStrings[743] ?? StringTable.Decode(743, 11211, 13);
		}

		public static string GetString2034()
		{
			return StringTable.CachedStrings[744] ?? StringTable.Decode(744, 11224, 13);
		}

		public static string GetString2035()
		{
			return StringTable.CachedStrings[745] ?? StringTable.Decode(745, 11237, 13);
		}

		public static string GetString2036()
		{
			return StringTable.CachedStrings[746] ?? StringTable.Decode(746, 11250, 13);
		}

		public static string GetString2037()
		{
			return StringTable.CachedStrings[747] ?? StringTable.Decode(747, 11263, 13);
		}

		public static string GetString2038()
		{
			return StringTable.CachedStrings[748] ?? StringTable.Decode(748, 11276, 13);
		}

		public static string GetString2039()
		{
			return StringTable.CachedStrings[749] ?? StringTable.Decode(749, 11289, 13);
		}

		public static string GetString2040()
		{
			return StringTable.CachedStrings[750] ?? StringTable.Decode(750, 11302, 13);
		}

		public static string GetString2041()
		{
			return StringTable.CachedStrings[751] ?? StringTable.Decode(751, 11315, 13);
		}

		public static string GetString2042()
		{
			return StringTable.CachedStrings[752] ?? StringTable.Decode(752, 11328, 13);
		}

		public static string GetString2043()
		{
			return StringTable.CachedStrings[753] ?? StringTable.Decode(753, 11341, 13);
		}

		public static string GetString2044()
		{
			return StringTable.CachedStrings[754] ?? StringTable.Decode(754, 11354, 13);
		}

		public static string GetString2045()
		{
			return StringTable.CachedStrings[755] ?? StringTable.Decode(755, 11367, 13);
		}

		public static string GetString2046()
		{
			return StringTable.CachedStrings[756] ?? StringTable.Decode(756, 11380, 13);
		}

		public static string GetString2047()
		{
			return StringTable.CachedStrings[757] ?? StringTable.Decode(757, 11393, 13);
		}

		public static string GetString2048()
		{
			return StringTable.CachedStrings[758] ?? StringTable.Decode(758, 11406, 13);
		}

		public static string GetString2049()
		{
			return StringTable.CachedStrings[759] ?? StringTable.Decode(759, 11419, 13);
		}

		public static string GetString2050()
		{
			return StringTable.CachedStrings[760] ?? StringTable.Decode(760, 11432, 13);
		}

		public static string GetString2051()
		{
			return StringTable.CachedStrings[761] ?? StringTable.Decode(761, 11445, 13);
		}

		public static string GetString2052()
		{
			return StringTable.CachedStrings[762] ?? StringTable.Decode(762, 11458, 13);
		}

		public static string GetString2053()
		{
			return StringTable.CachedStrings[763] ?? StringTable.Decode(763, 11471, 13);
		}

		public static string GetString2054()
		{
			return StringTable.CachedStrings[764] ?? StringTable.Decode(764, 11484, 13);
		}

		public static string GetString2055()
		{
			return StringTable.CachedStrings[765] ?? StringTable.Decode(765, 11497, 13);
		}

		public static string GetString2056()
		{
			return StringTable.CachedStrings[766] ?? StringTable.Decode(766, 11510, 13);
		}

		public static string GetString2057()
		{
			return StringTable.CachedStrings[767] ?? StringTable.Decode(767, 11523, 13);
		}

		public static string GetString2058()
		{
			return StringTable.CachedStrings[768] ?? StringTable.Decode(768, 11536, 13);
		}

		public static string GetString2059()
		{
			return StringTable.CachedStrings[769] ?? StringTable.Decode(769, 11549, 13);
		}

		public static string GetString2060()
		{
			return StringTable.CachedStrings[770] ?? StringTable.Decode(770, 11562, 13);
		}

		public static string GetString2061()
		{
			return StringTable.CachedStrings[771] ?? StringTable.Decode(771, 11575, 13);
		}

		public static string GetString2062()
		{
			return StringTable.CachedStrings[772] ?? StringTable.Decode(772, 11588, 13);
		}

		public static string GetString2063()
		{
			return StringTable.CachedStrings[773] ?? StringTable.Decode(773, 11601, 13);
		}

		public static string GetString2064()
		{
			return StringTable.CachedStrings[774] ?? StringTable.Decode(774, 11614, 13);
		}

		public static string GetString2065()
		{
			return StringTable.CachedStrings[775] ?? StringTable.Decode(775, 11627, 13);
		}

		public static string GetString2066()
		{
			return StringTable.CachedStrings[776] ?? StringTable.Decode(776, 11640, 13);
		}

		public static string GetString2067()
		{
			return StringTable.CachedStrings[777] ?? StringTable.Decode(777, 11653, 13);
		}

		public static string GetString2088()
		{
			return StringTable.CachedStrings[778] ?? StringTable.Decode(778, 11666, 13);
		}

		public static string GetString2114()
		{
			return StringTable.CachedStrings[779] ?? StringTable.Decode(779, 11679, 13);
		}

		public static string GetString2129()
		{
			return StringTable.CachedStrings[780] ?? StringTable.Decode(780, 11692, 13);
		}

		public static string GetString2130()
		{
			return StringTable.CachedStrings[781] ?? StringTable.Decode(781, 11705, 13);
		}

		public static string GetString2131()
		{
			return StringTable.CachedStrings[782] ?? StringTable.Decode(782, 11718, 13);
		}

		public static string GetString2132()
		{
			return StringTable.CachedStrings[783] ?? StringTable.Decode(783, 11731, 13);
		}

		public static string GetString2133()
		{
			return StringTable.CachedStrings[784] ?? StringTable.Decode(784, 11744, 13);
		}

		public static string GetString2134()
		{
			return StringTable.CachedStrings[785] ?? StringTable.Decode(785, 11757, 13);
		}

		public static string GetString2135()
		{
			return StringTable.CachedStrings[786] ?? StringTable.Decode(786, 11770, 13);
		}

		public static string GetString2136()
		{
			return StringTable.CachedStrings[787] ?? StringTable.Decode(787, 11783, 13);
		}

		public static string GetString2137()
		{
			return StringTable.CachedStrings[788] ?? StringTable.Decode(788, 11796, 13);
		}

		public static string GetString2138()
		{
			return StringTable.CachedStrings[789] ?? StringTable.Decode(789, 11809, 13);
		}

		public static string GetString2139()
		{
			return StringTable.CachedStrings[790] ?? StringTable.Decode(790, 11822, 13);
		}

		public static string GetString2140()
		{
			return StringTable.CachedStrings[791] ?? StringTable.Decode(791, 11835, 13);
		}

		public static string GetString2141()
		{
			return StringTable.CachedStrings[792] ?? StringTable.Decode(792, 11848, 13);
		}

		public static string GetString2142()
		{
			return StringTable.CachedStrings[793] ?? StringTable.Decode(793, 11861, 13);
		}

		public static string GetString2143()
		{
			return StringTable.CachedStrings[794] ?? StringTable.Decode(794, 11874, 13);
		}

		public static string GetString2144()
		{
			return StringTable.CachedStrings[795] ?? StringTable.Decode(795, 11887, 13);
		}

		public static string GetString2145()
		{
			return StringTable.CachedStrings[796] ?? StringTable.Decode(796, 11900, 13);
		}

		public static string GetString2146()
		{
			return StringTable.CachedStrings[797] ?? StringTable.Decode(797, 11913, 13);
		}

		public static string GetString2147()
		{
			return StringTable.CachedStrings[798] ?? StringTable.Decode(798, 11926, 13);
		}

		public static string GetString2148()
		{
			return StringTable.CachedStrings[799] ?? StringTable.Decode(799, 11939, 13);
		}

		public static string GetString2149()
		{
			return StringTable.CachedStrings[800] ?? StringTable.Decode(800, 11952, 13);
		}

		public static string GetString2150()
		{
			return StringTable.CachedStrings[801] ?? StringTable.Decode(801, 11965, 13);
		}

		public static string GetString2151()
		{
			return StringTable.CachedStrings[802] ?? StringTable.Decode(802, 11978, 13);
		}

		public static string GetString2152()
		{
			return StringTable.CachedStrings[803] ?? StringTable.Decode(803, 11991, 13);
		}

		public static string GetString2153()
		{
			return StringTable.CachedStrings[804] ?? StringTable.Decode(804, 12004, 13);
		}

		public static string GetString2154()
		{
			return StringTable.CachedStrings[805] ?? StringTable.Decode(805, 12017, 13);
		}

		public static string GetString2155()
		{
			return StringTable.CachedStrings[806] ?? StringTable.Decode(806, 12030, 13);
		}

		public static string GetString2156()
		{
			return StringTable.CachedStrings[807] ?? StringTable.Decode(807, 12043, 13);
		}

		public static string GetString2157()
		{
			return StringTable.CachedStrings[808] ?? StringTable.Decode(808, 12056, 13);
		}

		public static string GetString2158()
		{
			return StringTable.CachedStrings[809] ?? StringTable.Decode(809, 12069, 13);
		}

		public static string GetString2159()
		{
			return StringTable.CachedStrings[810] ?? StringTable.Decode(810, 12082, 13);
		}

		public static string GetString2160()
		{
			return StringTable.CachedStrings[811] ?? StringTable.Decode(811, 12095, 13);
		}

		public static string GetString2161()
		{
			return StringTable.CachedStrings[812] ?? StringTable.Decode(812, 12108, 13);
		}

		public static string GetString2278()
		{
			return StringTable.CachedStrings[813] ?? StringTable.Decode(813, 12121, 13);
		}

		public static string GetString2279()
		{
			return StringTable.CachedStrings[814] ?? StringTable.Decode(814, 12134, 13);
		}

		public static string GetString2280()
		{
			return StringTable.CachedStrings[815] ?? StringTable.Decode(815, 12147, 13);
		}

		public static string GetString2281()
		{
			return StringTable.CachedStrings[816] ?? StringTable.Decode(816, 12160, 13);
		}

		public static string GetString2282()
		{
			return StringTable.CachedStrings[817] ?? StringTable.Decode(817, 12173, 13);
		}

		public static string GetString2283()
		{
			return StringTable.CachedStrings[818] ?? StringTable.Decode(818, 12186, 13);
		}

		public static string GetString2284()
		{
			return StringTable.CachedStrings[819] ?? StringTable.Decode(819, 12199, 13);
		}

		public static string GetString2285()
		{
			return StringTable.CachedStrings[820] ?? StringTable.Decode(820, 12212, 13);
		}

		public static string GetString2286()
		{
			return StringTable.CachedStrings[821] ?? StringTable.Decode(821, 12225, 13);
		}

		public static string GetString2287()
		{
			return StringTable.CachedStrings[822] ?? StringTable.Decode(822, 12238, 13);
		}

		public static string GetString2288()
		{
			return StringTable.CachedStrings[823] ?? StringTable.Decode(823, 12251, 13);
		}

		public static string GetString2289()
		{
			return StringTable.CachedStrings[824] ?? StringTable.Decode(824, 12264, 13);
		}

		public static string GetString2302()
		{
			return StringTable.CachedStrings[825] ?? StringTable.Decode(825, 12277, 13);
		}

		public static string GetString2303()
		{
			return StringTable.CachedStrings[826] ?? StringTable.Decode(826, 12290, 13);
		}

		public static string GetString2310()
		{
			return StringTable.CachedStrings[827] ?? StringTable.Decode(827, 12303, 13);
		}

		public static string GetString2327()
		{
			return StringTable.CachedStrings[828] ?? StringTable.Decode(828, 12316, 13);
		}

		public static string GetString2328()
		{
			return StringTable.CachedStrings[829] ?? StringTable.Decode(829, 12329, 13);
		}

		public static string GetString2329()
		{
			return StringTable.CachedStrings[830] ?? StringTable.Decode(830, 12342, 13);
		}

		public static string GetString2330()
		{
			return StringTable.CachedStrings[831] ?? StringTable.Decode(831, 12355, 13);
		}

		public static string GetString2331()
		{
			return StringTable.CachedStrings[832] ?? StringTable.Decode(832, 12368, 13);
		}

		public static string GetString2332()
		{
			return StringTable.CachedStrings[833] ?? StringTable.Decode(833, 12381, 13);
		}

		public static string GetString2333()
		{
			return StringTable.CachedStrings[834] ?? StringTable.Decode(834, 12394, 13);
		}

		public static string GetString2334()
		{
			return StringTable.GetSmsPageName();
		}

		public static string GetString2335()
		{
			return StringTable.qhc();
		}

		public static string GetString2356()
		{
			return StringTable.CachedStrings[837] ?? StringTable.Decode(837, 12433, 13);
		}

		public static string GetString2364()
		{
			return StringTable.CachedStrings[838] ?? StringTable.Decode(838, 12446, 13);
		}

		public static string GetString2369()
		{
			return StringTable.CachedStrings[839] ?? StringTable.Decode(839, 12459, 13);
		}

		public static string GetString2370()
		{
			return StringTable.CachedStrings[840] ?? StringTable.Decode(840, 12472, 13);
		}

		public static string GetString2386()
		{
			return StringTable.CachedStrings[841] ?? StringTable.Decode(841, 12485, 13);
		}

		public static string GetString2423()
		{
			return StringTable.CachedStrings[842] ?? StringTable.Decode(842, 12498, 13);
		}

		public static string GetString2442()
		{
			return StringTable.CachedStrings[843] ?? StringTable.Decode(843, 12511, 13);
		}

		public static string GetString2445()
		{
			return StringTable.CachedStrings[844] ?? StringTable.Decode(844, 12524, 13);
		}

		public static string GetString2448()
		{
			return StringTable.CachedStrings[845] ?? StringTable.Decode(845, 12537, 13);
		}

		public static string GetString2453()
		{
			return StringTable.CachedStrings[846] ?? StringTable.Decode(846, 12550, 17);
		}

		public static string GetString2456()
		{
			return StringTable.CachedStrings[847] ?? StringTable.Decode(847, 12567, 17);
		}

		public static string GetString2460()
		{
			return StringTable.CachedStrings[848] ?? StringTable.Decode(848, 12584, 13);
		}

		public static string GetString2561()
		{
			return StringTable.CachedStrings[849] ?? StringTable.Decode(849, 12597, 13);
		}

		public static string GetString2562()
		{
			return StringTable.CachedStrings[850] ?? StringTable.Decode(850, 12610, 13);
		}

		public static string GetString2565()
		{
			return StringTable.CachedStrings[851] ?? StringTable.Decode(851, 12623, 13);
		}

		public static string GetString2566()
		{
			return StringTable.CachedStrings[852] ?? StringTable.Decode(852, 12636, 13);
		}

		public static string GetString2567()
		{
			return StringTable.CachedStrings[853] ?? StringTable.Decode(853, 12649, 13);
		}

		public static string GetString2569()
		{
			return StringTable.CachedStrings[854] ?? StringTable.Decode(854, 12662, 13);
		}

		public static string GetString2570()
		{
			return StringTable.CachedStrings[855] ?? StringTable.Decode(855, 12675, 13);
		}

		public static string GetString2571()
		{
			return StringTable.CachedStrings[856] ?? StringTable.Decode(856, 12688, 13);
		}

		public static string GetString2573()
		{
			return StringTable.CachedStrings[857] ?? StringTable.Decode(857, 12701, 13);
		}

		public static string GetString2575()
		{
			return StringTable.CachedStrings[858] ?? StringTable.Decode(858, 12714, 13);
		}

		public static string GetString2582()
		{
			return StringTable.CachedStrings[859] ?? StringTable.Decode(859, 12727, 13);
		}

		public static string GetString2583()
		{
			return StringTable.CachedStrings[860] ?? StringTable.Decode(860, 12740, 13);
		}

		public static string GetString2590()
		{
			return StringTable.CachedStrings[861] ?? StringTable.Decode(861, 12753, 13);
		}

		public static string GetString2591()
		{
			return StringTable.CachedStrings[862] ?? StringTable.Decode(862, 12766, 13);
		}

		public static string GetString2592()
		{
			return StringTable.CachedStrings[863] ?? StringTable.Decode(863, 12779, 13);
		}

		public static string GetString2593()
		{
			return StringTable.CachedStrings[864] ?? StringTable.Decode(864, 12792, 13);
		}

		public static string GetString2594()
		{
			return StringTable.CachedStrings[865] ?? StringTable.Decode(865, 12805, 13);
		}

		public static string GetString2595()
		{
			return StringTable.CachedStrings[866] ?? StringTable.Decode(866, 12818, 13);
		}

		public static string GetString2624()
		{
			return StringTable.CachedStrings[867] ?? StringTable.Decode(867, 12831, 13);
		}

		public static string GetString2625()
		{
			return StringTable.SourceKey();
		}

		public static string GetString2626()
		{
			return StringTable.OutputKey();
		}

		public static string GetString2641()
		{
			return StringTable.CachedStrings[870] ?? StringTable.Decode(870, 12870, 13);
		}

		public static string GetString2645()
		{
			return StringTable.CachedStrings[871] ?? StringTable.Decode(871, 12883, 13);
		}

		public static string GetString2646()
		{
			return StringTable.CachedStrings[872] ?? StringTable.Decode(872, 12896, 13);
		}

		public static string GetString2647()
		{
			return StringTable.CachedStrings[873] ?? StringTable.Decode(873, 12909, 13);
		}

		public static string GetString2648()
		{
			return StringTable.CachedStrings[874] ?? StringTable.Decode(874, 12922, 13);
		}

		public static string GetString2684()
		{
			return StringTable.CachedStrings[875] ?? StringTable.Decode(875, 12935, 13);
		}

		public static string GetString2685()
		{
			return StringTable.CachedStrings[876] ?? StringTable.Decode(876, 12948, 13);
		}

		public static string GetString2686()
		{
			return StringTable.CachedStrings[877] ?? StringTable.Decode(877, 12961, 13);
		}

		public static string GetString2687()
		{
			return StringTable.CachedStrings[878] ?? StringTable.Decode(878, 12974, 13);
		}

		public static string GetString2729()
		{
			return StringTable.CachedStrings[879] ?? StringTable.Decode(879, 12987, 13);
		}

		public static string GetString2730()
		{
			return StringTable.CachedStrings[880] ?? StringTable.Decode(880, 13000, 13);
		}

		public static string GetString2731()
		{
			return StringTable.CachedStrings[881] ?? StringTable.Decode(881, 13013, 13);
		}

		public static string GetString2732()
		{
			return StringTable.CachedStrings[882] ?? StringTable.Decode(882, 13026, 13);
		}

		public static string GetString2733()
		{
			return StringTable.CachedStrings[883] ?? StringTable.Decode(883, 13039, 13);
		}

		public static string GetString2734()
		{
			return StringTable.CachedStrings[884] ?? StringTable.Decode(884, 13052, 13);
		}

		public static string GetString2735()
		{
			return StringTable.CachedStrings[885] ?? StringTable.Decode(885, 13065, 13);
		}

		public static string GetString2736()
		{
			return StringTable.CachedStrings[886] ?? StringTable.Decode(886, 13078, 13);
		}

		public static string GetString2737()
		{
			return StringTable.CachedStrings[887] ?? StringTable.Decode(887, 13091, 13);
		}

		public static string GetString2738()
		{
			return StringTable.CachedStrings[888] ?? StringTable.Decode(888, 13104, 13);
		}

		public static string GetString2739()
		{
			return StringTable.CachedStrings[889] ?? StringTable.Decode(889, 13117, 13);
		}

		public static string GetString2740()
		{
			return StringTable.CachedStrings[890] ?? StringTable.Decode(890, 13130, 13);
		}

		public static string GetString2789()
		{
			return StringTable.CachedStrings[891] ?? StringTable.Decode(891, 13143, 13);
		}

		public static string GetString2790()
		{
			return StringTable.CachedStrings[892] ?? StringTable.Decode(892, 13156, 13);
		}

		public static string GetString2791()
		{
			return StringTable.CachedStrings[893] ?? StringTable.Decode(893, 13169, 13);
		}

		public static string GetString2792()
		{
			return StringTable.CachedStrings[894] ?? StringTable.Decode(894, 13182, 13);
		}

		public static string GetString2793()
		{
			return StringTable.CachedStrings[895] ?? StringTable.Decode(895, 13195, 13);
		}

		public static string GetString2794()
		{
			return StringTable.CachedStrings[896] ?? StringTable.Decode(896, 13208, 13);
		}

		public static string GetString2795()
		{
			return StringTable.CachedStrings[897] ?? StringTable.Decode(897, 13221, 13);
		}

		public static string GetString2900()
		{
			return StringTable.CachedStrings[898] ?? StringTable.Decode(898, 13234, 13);
		}

		public static string GetString2902()
		{
			return StringTable.CachedStrings[899] ?? StringTable.Decode(899, 13247, 13);
		}

		public static string GetString2903()
		{
			return StringTable.CachedStrings[900] ?? StringTable.Decode(900, 13260, 13);
		}

		public static string GetString2904()
		{
			return StringTable.CachedStrings[901] ?? StringTable.Decode(901, 13273, 13);
		}

		public static string GetString2905()
		{
			return StringTable.CachedStrings[902] ?? StringTable.Decode(902, 13286, 13);
		}

		public static string GetString2906()
		{
			return StringTable.CachedStrings[903] ?? StringTable.Decode(903, 13299, 13);
		}

		public static string GetString2907()
		{
			return StringTable.CachedStrings[904] ?? StringTable.Decode(904, 13312, 13);
		}

		public static string GetString2908()
		{
			return StringTable.CachedStrings[905] ?? StringTable.Decode(905, 13325, 13);
		}

		public static string GetString2909()
		{
			return StringTable.CachedStrings[906] ?? StringTable.Decode(906, 13338, 13);
		}

		public static string GetString2910()
		{
			return StringTable.CachedStrings[907] ?? StringTable.Decode(907, 13351, 13);
		}

		public static string GetString2911()
		{
			return StringTable.CachedStrings[908] ?? StringTable.Decode(908, 13364, 13);
		}

		public static string GetString2912()
		{
			return StringTable.CachedStrings[909] ?? StringTable.Decode(909, 13377, 13);
		}

		public static string GetString2917()
		{
			return StringTable.CachedStrings[910] ?? StringTable.Decode(910, 13390, 13);
		}

		public static string GetString2929()
		{
			return StringTable.CachedStrings[911] ?? StringTable.Decode(911, 13403, 13);
		}

		public static string GetString2931()
		{
			return StringTable.CachedStrings[912] ?? StringTable.Decode(912, 13416, 13);
		}

		public static string GetString2960()
		{
			return StringTable.CachedStrings[913] ?? StringTable.Decode(913, 13429, 13);
		}

		public static string GetString2961()
		{
			return StringTable.CachedStrings[914] ?? StringTable.Decode(914, 13442, 13);
		}

		public static string GetString2962()
		{
			return StringTable.CachedStrings[915] ?? StringTable.Decode(915, 13455, 13);
		}

		public static string GetString2963()
		{
			return StringTable.CachedStrings[916] ?? StringTable.Decode(916, 13468, 13);
		}

		public static string GetString2964()
		{
			return StringTable.CachedStrings[917] ?? StringTable.Decode(917, 13481, 13);
		}

		public static string GetString2965()
		{
			return StringTable.CachedStrings[918] ?? StringTable.Decode(918, 13494, 13);
		}

		public static string AccountInactiveMessage()
		{
			return StringTable.CachedStrings[919] ?? StringTable.Decode(919, 13507, 22);
		}

		public static string AccountPage()
		{
			return StringTable.CachedStrings[920] ?? StringTable.Decode(920, 13529, 11);
		}

		public static string AccountTab()
		{
			return StringTable.GetString2332();
		}

		public static string AccountTitle()
		{
			return StringTable.CachedStrings[922] ?? StringTable.Decode(922, 13550, 12);
		}

		public static string ActiveKey()
		{
			return StringTable.CachedStrings[923] ?? StringTable.Decode(923, 13562, 9);
		}

		public static string ActiveLabel()
		{
			return StringTable.CachedStrings[924] ?? StringTable.Decode(924, 13571, 11);
		}

		public static string ActivitiesKey()
		{
			return StringTable.CachedStrings[925] ?? StringTable.Decode(925, 13582, 13);
		}

		public static string AddCandidatesText()
		{
			return StringTable.CachedStrings[926] ?? StringTable.Decode(926, 13595, 17);
		}

		public static string AddCandidatesTitle()
		{
			return StringTable.CachedStrings[927] ?? StringTable.Decode(927, 13612, 18);
		}

		public static string AddGroupText()
		{
			return StringTable.CachedStrings[928] ?? StringTable.Decode(928, 13630, 12);
		}

		public static string AddText()
		{
			return StringTable.CachedStrings[929] ?? StringTable.Decode(929, 13642, 7);
		}

		public static string AllCandidatesText()
		{
			return StringTable.CachedStrings[930] ?? StringTable.Decode(930, 13649, 17);
		}

		public static string AllCandidatesTitle()
		{
			return StringTable.CachedStrings[931] ?? StringTable.Decode(931, 13666, 18);
		}

		public static string AllDevicesText()
		{
			return StringTable.CachedStrings[932] ?? StringTable.Decode(932, 13684, 14);
		}

		public static string AllowLogout()
		{
			return StringTable.CachedStrings[933] ?? StringTable.Decode(933, 13698, 11);
		}

		public static string AllowLogoutKey()
		{
			return StringTable.CachedStrings[934] ?? StringTable.Decode(934, 13709, 14);
		}

		public static string AllowLogoutName()
		{
			return StringTable.CachedStrings[935] ?? StringTable.Decode(935, 13723, 15);
		}

		public static string AlreadySubmittedMessage()
		{
			return StringTable.CachedStrings[936] ?? StringTable.Decode(936, 13738, 23);
		}

		public static string AmountKey()
		{
			return StringTable.CachedStrings[937] ?? StringTable.Decode(937, 13761, 9);
		}

		public static string AnalyzeButtonText()
		{
			return StringTable.CachedStrings[938] ?? StringTable.Decode(938, 13770, 17);
		}

		public static string AnswersKey()
		{
			return StringTable.CachedStrings[939] ?? StringTable.Decode(939, 13787, 10);
		}

		public static string AnyChoice()
		{
			return StringTable.CachedStrings[940] ?? StringTable.Decode(940, 13797, 9);
		}

		public static string ApplyText()
		{
			return StringTable.CachedStrings[941] ?? StringTable.Decode(941, 13806, 9);
		}

		public static string AuthorPrefix()
		{
			return StringTable.CachedStrings[942] ?? StringTable.Decode(942, 13815, 12);
		}

		public static string AverageMark()
		{
			return StringTable.CachedStrings[943] ?? StringTable.Decode(943, 13827, 11);
		}

		public static string AverageTimeCaption()
		{
			return StringTable.CachedStrings[944] ?? StringTable.Decode(944, 13838, 18);
		}

		public static string AverageTimeNote()
		{
			return StringTable.CachedStrings[945] ?? StringTable.Decode(945, 13856, 15);
		}

		public static string BalanceHistory()
		{
			return StringTable.CachedStrings[946] ?? StringTable.Decode(946, 13871, 14);
		}

		public static string BatchFilterTitle()
		{
			return StringTable.CachedStrings[947] ?? StringTable.Decode(947, 13885, 16);
		}

		public static string BatchKey()
		{
			return StringTable.pmb();
		}

		public static string BatchLabel()
		{
			return StringTable.CachedStrings[949] ?? StringTable.Decode(949, 13909, 10);
		}

		public static string BodyKey()
		{
			return StringTable.CachedStrings[950] ?? StringTable.Decode(950, 13919, 7);
		}

		public static string BusyStatusText()
		{
			return StringTable.CachedStrings[951] ?? StringTable.Decode(951, 13926, 14);
		}

		public static string BuyMore()
		{
			return StringTable.CachedStrings[952] ?? StringTable.Decode(952, 13940, 7);
		}

		public static string CalculatorKey()
		{
			return StringTable.CachedStrings[953] ?? StringTable.Decode(953, 13947, 13);
		}

		public static string CalculatorName()
		{
			return StringTable.CachedStrings[954] ?? StringTable.Decode(954, 13960, 14);
		}

		public static string CandidateAddedMessage()
		{
			return StringTable.CachedStrings[955] ?? StringTable.Decode(955, 13974, 21);
		}

		public static string CandidateCardTitle()
		{
			return StringTable.CachedStrings[956] ?? StringTable.Decode(956, 13995, 18);
		}

		public static string CandidateExcludedColumn1()
		{
			return StringTable.CachedStrings[957] ?? StringTable.Decode(957, 14013, 24);
		}

		public static string CandidateExcludedColumn2()
		{
			return StringTable.CachedStrings[958] ?? StringTable.Decode(958, 14037, 24);
		}

		public static string CandidateExistsPrefix()
		{
			return StringTable.CachedStrings[959] ?? StringTable.Decode(959, 14061, 21);
		}

		public static string CandidateExistsSuffix()
		{
			return StringTable.CachedStrings[960] ?? StringTable.Decode(960, 14082, 21);
		}

		public static string CandidateFilterTitle()
		{
			return StringTable.CachedStrings[961] ?? StringTable.Decode(961, 14103, 20);
		}

		public static string CandidateImageKey()
		{
			return StringTable.CachedStrings[962] ?? StringTable.Decode(962, 14123, 17);
		}

		public static string CandidateListTitle()
		{
			return StringTable.CachedStrings[963] ?? StringTable.Decode(963, 14140, 18);
		}

		public static string CandidateMissingPrefix()
		{
			return StringTable.CachedStrings[964] ?? StringTable.Decode(964, 14158, 22);
		}

		public static string CandidateMissingSuffix()
		{
			return StringTable.CachedStrings[965] ?? StringTable.Decode(965, 14180, 22);
		}

		public static string CandidateNameLabel()
		{
			return StringTable.CachedStrings[966] ?? StringTable.Decode(966, 14202, 18);
		}

		public static string CandidateNotFoundMessage()
		{
			return StringTable.CachedStrings[967] ?? StringTable.Decode(967, 14220, 24);
		}

		public static string CandidatePrefix()
		{
			return StringTable.CachedStrings[968] ?? StringTable.Decode(968, 14244, 15);
		}

		public static string CandidateTitle()
		{
			return StringTable.CachedStrings[969] ?? StringTable.Decode(969, 14259, 14);
		}

		public static string CandidateUpdatedMessage()
		{
			return StringTable.CachedStrings[970] ?? StringTable.Decode(970, 14273, 23);
		}

		public static string CandidatesCsvTemplateName()
		{
			return StringTable.CachedStrings[971] ?? StringTable.Decode(971, 14296, 25);
		}

		public static string CandidatesExcelTemplateName()
		{
			return StringTable.CachedStrings[972] ?? StringTable.Decode(972, 14321, 27);
		}

		public static string CandidatesSavedMessage()
		{
			return StringTable.CachedStrings[973] ?? StringTable.Decode(973, 14348, 22);
		}

		public static string CategoryFour()
		{
			return StringTable.CachedStrings[974] ?? StringTable.Decode(974, 14370, 12);
		}

		public static string CategoryKey()
		{
			return StringTable.CachedStrings[975] ?? StringTable.Decode(975, 14382, 11);
		}

		public static string CategoryOne()
		{
			return StringTable.CachedStrings[976] ?? StringTable.Decode(976, 14393, 11);
		}

		public static string CategoryThree()
		{
			return StringTable.CachedStrings[977] ?? StringTable.Decode(977, 14404, 13);
		}

		public static string CategoryTwo()
		{
			return StringTable.CachedStrings[978] ?? StringTable.Decode(978, 14417, 11);
		}

		public static string CellFormat()
		{
			return StringTable.CachedStrings[979] ?? StringTable.Decode(979, 14428, 10);
		}

		public static string CenterXAttribute()
		{
			return StringTable.CachedStrings[980] ?? StringTable.Decode(980, 14438, 16);
		}

		public static string CenterYAttribute()
		{
			return StringTable.CachedStrings[981] ?? StringTable.Decode(981, 14454, 16);
		}

		public static string ChangeLogoText()
		{
			return StringTable.CachedStrings[982] ?? StringTable.Decode(982, 14470, 14);
		}

		public static string ChannelCaption()
		{
			return StringTable.CachedStrings[983] ?? StringTable.Decode(983, 14484, 14);
		}

		public static string ChooseFolderDescription()
		{
			return StringTable.CachedStrings[984] ?? StringTable.Decode(984, 14498, 23);
		}

		public static string ClassCodeKey()
		{
			return StringTable.CachedStrings[985] ?? StringTable.Decode(985, 14521, 12);
		}

		public static string ClassNameKey()
		{
			return StringTable.CachedStrings[986] ?? StringTable.Decode(986, 14533, 12);
		}

		public static string ClassNameLabel()
		{
			return StringTable.CachedStrings[987] ?? StringTable.Decode(987, 14545, 14);
		}

		public static string ClientFileDialogTitle()
		{
			return StringTable.CachedStrings[988] ?? StringTable.Decode(988, 14559, 21);
		}

		public static string ClientFileFilter()
		{
			return StringTable.CachedStrings[989] ?? StringTable.Decode(989, 14580, 20);
		}

		public static string ClientUpdateFailedMessage()
		{
			return StringTable.CachedStrings[990] ?? StringTable.Decode(990, 14600, 25);
		}

		public static string ClientUpdatedMessage()
		{
			return StringTable.CachedStrings[991] ?? StringTable.Decode(991, 14625, 20);
		}

		public static string ClientVersionPrefix()
		{
			return StringTable.CachedStrings[992] ?? StringTable.Decode(992, 14645, 19);
		}

		public static string CloseAppsText()
		{
			return StringTable.CachedStrings[993] ?? StringTable.Decode(993, 14664, 13);
		}

		public static string ClosePathCommand()
		{
			return StringTable.CachedStrings[994] ?? StringTable.Decode(994, 14677, 16);
		}

		public static string CodeFilterText()
		{
			return StringTable.CachedStrings[995] ?? StringTable.Decode(995, 14693, 14);
		}

		public static string CodeKey()
		{
			return StringTable.CachedStrings[996] ?? StringTable.Decode(996, 14707, 7);
		}

		public static string CodeLabel()
		{
			return StringTable.CachedStrings[997] ?? StringTable.Decode(997, 14714, 9);
		}

		public static string CodeSuffix()
		{
			return StringTable.CachedStrings[998] ?? StringTable.Decode(998, 14723, 10);
		}

		public static string ColumnExportTitle()
		{
			return StringTable.CachedStrings[999] ?? StringTable.Decode(999, 14733, 17);
		}

		public static string CommandButtonText()
		{
			return StringTable.CachedStrings[1000] ?? StringTable.Decode(1000, 14750, 17);
		}

		public static string CommandOffersList()
		{
			return StringTable.CachedStrings[1001] ?? StringTable.Decode(1001, 14767, 17);
		}

		public static string CommentKey()
		{
			return StringTable.CachedStrings[1002] ?? StringTable.Decode(1002, 14784, 10);
		}

		public static string CommentLabel()
		{
			return StringTable.CachedStrings[1003] ?? StringTable.Decode(1003, 14794, 12);
		}

		public static string CompleteExamRequest()
		{
			return StringTable.CachedStrings[1004] ?? StringTable.Decode(1004, 14806, 19);
		}

		public static string ComputerTitle()
		{
			return StringTable.paz();
		}

		public static string ConfirmText()
		{
			return StringTable.CachedStrings[1006] ?? StringTable.Decode(1006, 14838, 11);
		}

		public static string ConflictSuffix()
		{
			return StringTable.CachedStrings[1007] ?? StringTable.Decode(1007, 14849, 14);
		}

		public static string ConnectedCaption()
		{
			return StringTable.CachedStrings[1008] ?? StringTable.Decode(1008, 14863, 16);
		}

		public static string ConnectedFilterLabel()
		{
			return StringTable.CachedStrings[1009] ?? StringTable.Decode(1009, 14879, 20);
		}

		public static string ConnectedFilterText()
		{
			return StringTable.CachedStrings[1010] ?? StringTable.Decode(1010, 14899, 19);
		}

		public static string ConnectedKey()
		{
			return StringTable.CachedStrings[1011] ?? StringTable.Decode(1011, 14918, 12);
		}

		public static string ContentCodeField()
		{
			return StringTable.CachedStrings[1012] ?? StringTable.Decode(1012, 14930, 16);
		}

		public static string ContentCodeKey()
		{
			return StringTable.CodeKey();
		}

		public static string ContentFieldCaption()
		{
			return StringTable.CachedStrings[1014] ?? StringTable.Decode(1014, 14960, 19);
		}

		public static string ContentHintPart()
		{
			return StringTable.CachedStrings[1015] ?? StringTable.Decode(1015, 14979, 15);
		}

		public static string ContentHintSuffix()
		{
			return StringTable.CachedStrings[1016] ?? StringTable.Decode(1016, 14994, 17);
		}

		public static string ContentMissingMessage()
		{
			return StringTable.CachedStrings[1017] ?? StringTable.Decode(1017, 15011, 21);
		}

		public static string ContentMissingSuffix()
		{
			return StringTable.CachedStrings[1018] ?? StringTable.Decode(1018, 15032, 20);
		}

		public static string ContentNotFoundMessage()
		{
			return StringTable.CachedStrings[1019] ?? StringTable.Decode(1019, 15052, 22);
		}

		public static string ContentNotLoadedFormat()
		{
			return StringTable.CachedStrings[1020] ?? StringTable.Decode(1020, 15074, 22);
		}

		public static string ContentNotLoadedMessage()
		{
			return StringTable.CachedStrings[1021] ?? StringTable.Decode(1021, 15096, 23);
		}

		public static string ContentPart()
		{
			return StringTable.CachedStrings[1022] ?? StringTable.Decode(1022, 15119, 11);
		}

		public static string ContentPartsMissingSuffix()
		{
			return StringTable.CachedStrings[1023] ?? StringTable.Decode(1023, 15130, 25);
		}

		public static string ContentPickerCaption()
		{
			return StringTable.CachedStrings[1024] ?? StringTable.Decode(1024, 15155, 20);
		}

		public static string ContentText()
		{
			return StringTable.CachedStrings[1025] ?? StringTable.Decode(1025, 15175, 11);
		}

		public static string ContentTitle()
		{
			return StringTable.pat();
		}

		public static string CopyLinkMenuText()
		{
			return StringTable.CachedStrings[1027] ?? StringTable.Decode(1027, 15198, 16);
		}

		public static string CopyingClientStatus()
		{
			return StringTable.CachedStrings[1028] ?? StringTable.Decode(1028, 15214, 19);
		}

		public static string CorrectCaption()
		{
			return StringTable.CachedStrings[1029] ?? StringTable.Decode(1029, 15233, 14);
		}

		public static string CorrectCountsLabel()
		{
			return StringTable.CachedStrings[1030] ?? StringTable.Decode(1030, 15247, 18);
		}

		public static string CorrectNote()
		{
			return StringTable.CachedStrings[1031] ?? StringTable.Decode(1031, 15265, 11);
		}

		public static string CorrectionDisabledMessage()
		{
			return StringTable.CachedStrings[1032] ?? StringTable.Decode(1032, 15276, 25);
		}

		public static string CorrectionPad()
		{
			return StringTable.CachedStrings[1033] ?? StringTable.Decode(1033, 15301, 13);
		}

		public static string CorrectionResultRequest()
		{
			return StringTable.CachedStrings[1034] ?? StringTable.Decode(1034, 15314, 23);
		}

		public static string CostTemplate()
		{
			return StringTable.CachedStrings[1035] ?? StringTable.Decode(1035, 15337, 12);
		}

		public static string CountFormat()
		{
			return StringTable.CachedStrings[1036] ?? StringTable.Decode(1036, 15349, 11);
		}

		public static string CountKey()
		{
			return StringTable.CachedStrings[1037] ?? StringTable.Decode(1037, 15360, 8);
		}

		public static string CountPrefix()
		{
			return StringTable.CachedStrings[1038] ?? StringTable.Decode(1038, 15368, 11);
		}

		public static string CounterpartyKey()
		{
			return StringTable.CachedStrings[1039] ?? StringTable.Decode(1039, 15379, 15);
		}

		public static string CreditFilter()
		{
			return StringTable.CachedStrings[1040] ?? StringTable.Decode(1040, 15394, 12);
		}

		public static string CreditSection()
		{
			return StringTable.CachedStrings[1041] ?? StringTable.Decode(1041, 15406, 13);
		}

		public static string CsvExtension()
		{
			return StringTable.oro();
		}

		public static string CsvFilter()
		{
			return StringTable.CachedStrings[1043] ?? StringTable.Decode(1043, 15431, 13);
		}

		public static string CurrencyReadFormat()
		{
			return StringTable.CachedStrings[1044] ?? StringTable.Decode(1044, 15444, 18);
		}

		public static string CustomDateText()
		{
			return StringTable.CachedStrings[1045] ?? StringTable.Decode(1045, 15462, 14);
		}

		public static string CustomDateTitle()
		{
			return StringTable.CachedStrings[1046] ?? StringTable.Decode(1046, 15476, 15);
		}

		public static string CustomFilter()
		{
			return StringTable.CachedStrings[1047] ?? StringTable.Decode(1047, 15491, 12);
		}

		public static string CustomFilterText()
		{
			return StringTable.CachedStrings[1048] ?? StringTable.Decode(1048, 15503, 16);
		}

		public static string CustomFilterTitle()
		{
			return StringTable.CachedStrings[1049] ?? StringTable.Decode(1049, 15519, 17);
		}

		public static string CustomProceed()
		{
			return StringTable.CachedStrings[1050] ?? StringTable.Decode(1050, 15536, 13);
		}

		public static string CustomRangeLabel()
		{
			return StringTable.CachedStrings[1051] ?? StringTable.Decode(1051, 15549, 16);
		}

		public static string CustomRangeText()
		{
			return StringTable.CachedStrings[1052] ?? StringTable.Decode(1052, 15565, 15);
		}

		public static string DashboardName()
		{
			return StringTable.CachedStrings[1053] ?? StringTable.Decode(1053, 15580, 13);
		}

		public static string Data()
		{
			return StringTable.CachedStrings[1054] ?? StringTable.Decode(1054, 15593, 4);
		}

		public static string DataKey()
		{
			return StringTable.CachedStrings[1055] ?? StringTable.Decode(1055, 15597, 7);
		}

		public static string DateExamined()
		{
			return StringTable.CachedStrings[1056] ?? StringTable.Decode(1056, 15604, 12);
		}

		public static string DateFormat()
		{
			return StringTable.CachedStrings[1057] ?? StringTable.Decode(1057, 15616, 10);
		}

		public static string DateKey()
		{
			return StringTable.StatusKey();
		}

		public static string DateLabel()
		{
			return StringTable.CachedStrings[1059] ?? StringTable.Decode(1059, 15633, 9);
		}

		public static string DateRangePrefix()
		{
			return StringTable.CachedStrings[1060] ?? StringTable.Decode(1060, 15642, 15);
		}

		public static string DateRangeText()
		{
			return StringTable.CachedStrings[1061] ?? StringTable.Decode(1061, 15657, 13);
		}

		public static string DateSortKey()
		{
			return StringTable.CachedStrings[1062] ?? StringTable.Decode(1062, 15670, 11);
		}

		public static string DateTimeFormatLong()
		{
			return StringTable.CachedStrings[1063] ?? StringTable.Decode(1063, 15681, 18);
		}

		public static string DebitFilter()
		{
			return StringTable.CachedStrings[1064] ?? StringTable.Decode(1064, 15699, 11);
		}

		public static string DefaultCalculator()
		{
			return StringTable.CachedStrings[1065] ?? StringTable.Decode(1065, 15710, 17);
		}

		public static string DefaultMarkType()
		{
			return StringTable.CachedStrings[1066] ?? StringTable.Decode(1066, 15727, 15);
		}

		public static string DefaultMode()
		{
			return StringTable.CachedStrings[1067] ?? StringTable.Decode(1067, 15742, 11);
		}

		public static string DefaultOption()
		{
			return StringTable.CachedStrings[1068] ?? StringTable.Decode(1068, 15753, 13);
		}

		public static string DefaultQuickView()
		{
			return StringTable.CachedStrings[1069] ?? StringTable.Decode(1069, 15766, 16);
		}

		public static string DefaultSortKey()
		{
			return StringTable.CachedStrings[1070] ?? StringTable.Decode(1070, 15782, 14);
		}

		public static string DefaultUnit()
		{
			return StringTable.CachedStrings[1071] ?? StringTable.Decode(1071, 15796, 11);
		}

		public static string DefsTagName()
		{
			return StringTable.CachedStrings[1072] ?? StringTable.Decode(1072, 15807, 11);
		}

		public static string DelayTime()
		{
			return StringTable.CachedStrings[1073] ?? StringTable.Decode(1073, 15818, 9);
		}

		public static string DelayTimeKey()
		{
			return StringTable.CachedStrings[1074] ?? StringTable.Decode(1074, 15827, 12);
		}

		public static string DeleteButtonText()
		{
			return StringTable.CachedStrings[1075] ?? StringTable.Decode(1075, 15839, 16);
		}

		public static string DeleteConfirmText()
		{
			return StringTable.CachedStrings[1076] ?? StringTable.Decode(1076, 15855, 17);
		}

		public static string DeleteLecturesPromptFormat()
		{
			return StringTable.CachedStrings[1077] ?? StringTable.Decode(1077, 15872, 26);
		}

		public static string DeleteLecturesTitle()
		{
			return StringTable.CachedStrings[1078] ?? StringTable.Decode(1078, 15898, 19);
		}

		public static string DeleteText()
		{
			return StringTable.CachedStrings[1079] ?? StringTable.Decode(1079, 15917, 10);
		}

		public static string DeleteTitlePrefix()
		{
			return StringTable.CachedStrings[1080] ?? StringTable.Decode(1080, 15927, 17);
		}

		public static string DeletingPrefix()
		{
			return StringTable.CachedStrings[1081] ?? StringTable.Decode(1081, 15944, 14);
		}

		public static string DepositOption()
		{
			return StringTable.CachedStrings[1082] ?? StringTable.Decode(1082, 15958, 13);
		}

		public static string DeregisterLabel()
		{
			return StringTable.CachedStrings[1083] ?? StringTable.Decode(1083, 15971, 15);
		}

		public static string DescriptionKey()
		{
			return StringTable.CachedStrings[1084] ?? StringTable.Decode(1084, 15986, 14);
		}

		public static string DescriptionTemplate()
		{
			return StringTable.CachedStrings[1085] ?? StringTable.Decode(1085, 16000, 19);
		}

		public static string DetailedResult()
		{
			return StringTable.CachedStrings[1086] ?? StringTable.Decode(1086, 16019, 14);
		}

		public static string DetailsButtonText()
		{
			return StringTable.CachedStrings[1087] ?? StringTable.Decode(1087, 16033, 17);
		}

		public static string DetailsTitleSuffix()
		{
			return StringTable.CachedStrings[1088] ?? StringTable.Decode(1088, 16050, 18);
		}

		public static string DetectMalpractice()
		{
			return StringTable.CachedStrings[1089] ?? StringTable.Decode(1089, 16068, 17);
		}

		public static string DetectMalpracticeKey()
		{
			return StringTable.CachedStrings[1090] ?? StringTable.Decode(1090, 16085, 20);
		}

		public static string DetectMalpracticeName()
		{
			return StringTable.CachedStrings[1091] ?? StringTable.Decode(1091, 16105, 21);
		}

		public static string DetectMalpracticeNo()
		{
			return StringTable.CachedStrings[1092] ?? StringTable.Decode(1092, 16126, 19);
		}

		public static string DetectMalpracticeYes()
		{
			return StringTable.CachedStrings[1093] ?? StringTable.Decode(1093, 16145, 20);
		}

		public static string DeviceConflictNotice()
		{
			return StringTable.CachedStrings[1094] ?? StringTable.Decode(1094, 16165, 20);
		}

		public static string DeviceConflictTitle()
		{
			return StringTable.CachedStrings[1095] ?? StringTable.Decode(1095, 16185, 19);
		}

		public static string DevicePart()
		{
			return StringTable.CachedStrings[1096] ?? StringTable.Decode(1096, 16204, 10);
		}

		public static string DisconnectedChoice()
		{
			return StringTable.CachedStrings[1097] ?? StringTable.Decode(1097, 16214, 18);
		}

		public static string DisconnectedFilterLabel()
		{
			return StringTable.CachedStrings[1098] ?? StringTable.Decode(1098, 16232, 23);
		}

		public static string DisconnectedFilterText()
		{
			return StringTable.CachedStrings[1099] ?? StringTable.Decode(1099, 16255, 22);
		}

		public static string DisplayMode()
		{
			return StringTable.CachedStrings[1100] ?? StringTable.Decode(1100, 16277, 11);
		}

		public static string DocumentEnd()
		{
			return StringTable.CachedStrings[1101] ?? StringTable.Decode(1101, 16288, 11);
		}

		public static string DownStart()
		{
			return StringTable.CachedStrings[1102] ?? StringTable.Decode(1102, 16299, 9);
		}

		public static string DownloadBooklet()
		{
			return StringTable.CachedStrings[1103] ?? StringTable.Decode(1103, 16308, 15);
		}

		public static string DownloadBookletKey()
		{
			return StringTable.CachedStrings[1104] ?? StringTable.Decode(1104, 16323, 18);
		}

		public static string DownloadClientText()
		{
			return StringTable.CachedStrings[1105] ?? StringTable.Decode(1105, 16341, 18);
		}

		public static string DurationKey()
		{
			return StringTable.CachedStrings[1106] ?? StringTable.Decode(1106, 16359, 11);
		}

		public static string EditLecturesTitle()
		{
			return StringTable.CachedStrings[1107] ?? StringTable.Decode(1107, 16370, 17);
		}

		public static string EditText()
		{
			return StringTable.CachedStrings[1108] ?? StringTable.Decode(1108, 16387, 8);
		}

		public static string EditTooltip()
		{
			return StringTable.CachedStrings[1109] ?? StringTable.Decode(1109, 16395, 11);
		}

		public static string ElapsedCaption()
		{
			return StringTable.CachedStrings[1110] ?? StringTable.Decode(1110, 16406, 14);
		}

		public static string ElapsedNote()
		{
			return StringTable.CachedStrings[1111] ?? StringTable.Decode(1111, 16420, 11);
		}

		public static string EllipsisSuffix()
		{
			return StringTable.CachedStrings[1112] ?? StringTable.Decode(1112, 16431, 14);
		}

		public static string Email()
		{
			return StringTable.CachedStrings[1113] ?? StringTable.Decode(1113, 16445, 5);
		}

		public static string EmailKey()
		{
			return StringTable.CachedStrings[1114] ?? StringTable.Decode(1114, 16450, 8);
		}

		public static string EmailSummaryFormat()
		{
			return StringTable.CachedStrings[1115] ?? StringTable.Decode(1115, 16458, 18);
		}

		public static string EmailTitle()
		{
			return StringTable.CachedStrings[1116] ?? StringTable.Decode(1116, 16476, 10);
		}

		public static string EmailToTransfer()
		{
			return StringTable.CachedStrings[1117] ?? StringTable.Decode(1117, 16486, 15);
		}

		public static string EmptySessionMessage()
		{
			return StringTable.CachedStrings[1118] ?? StringTable.Decode(1118, 16501, 19);
		}

		public static string EmptySubjectFormat()
		{
			return StringTable.CachedStrings[1119] ?? StringTable.Decode(1119, 16520, 18);
		}

		public static string EndTimeKey()
		{
			return StringTable.oxc();
		}

		public static string EndTimestamp()
		{
			return StringTable.CachedStrings[1121] ?? StringTable.Decode(1121, 16548, 12);
		}

		public static string EntranceKey()
		{
			return StringTable.FromDateKey();
		}

		public static string EntriesKey()
		{
			return StringTable.CachedStrings[1123] ?? StringTable.Decode(1123, 16571, 10);
		}

		public static string EntryCountKey()
		{
			return StringTable.CachedStrings[1124] ?? StringTable.Decode(1124, 16581, 13);
		}

		public static string ErrorSettings()
		{
			return StringTable.CachedStrings[1125] ?? StringTable.Decode(1125, 16594, 13);
		}

		public static string ExactSelectionsMessage()
		{
			return StringTable.CachedStrings[1126] ?? StringTable.Decode(1126, 16607, 22);
		}

		public static string ExamTitle()
		{
			return StringTable.GetTestCategoryTitle();
		}

		public static string ExampleEmail()
		{
			return StringTable.CachedStrings[1128] ?? StringTable.Decode(1128, 16638, 12);
		}

		public static string ExcelExtension()
		{
			return StringTable.CachedStrings[1129] ?? StringTable.Decode(1129, 16650, 14);
		}

		public static string ExcelStartCell()
		{
			return StringTable.CachedStrings[1130] ?? StringTable.Decode(1130, 16664, 14);
		}

		public static string ExceptionInformUs()
		{
			return StringTable.CachedStrings[1131] ?? StringTable.Decode(1131, 16678, 17);
		}

		public static string ExcessKurtosisLabel()
		{
			return StringTable.CachedStrings[1132] ?? StringTable.Decode(1132, 16695, 19);
		}

		public static string ExcludedColumn1()
		{
			return StringTable.CachedStrings[1133] ?? StringTable.Decode(1133, 16714, 15);
		}

		public static string ExcludedColumn2()
		{
			return StringTable.CachedStrings[1134] ?? StringTable.Decode(1134, 16729, 15);
		}

		public static string ExcludedColumn3()
		{
			return StringTable.CachedStrings[1135] ?? StringTable.Decode(1135, 16744, 15);
		}

		public static string ExpectedClientProduct()
		{
			return StringTable.CachedStrings[1136] ?? StringTable.Decode(1136, 16759, 21);
		}

		public static string ExplorerCommand()
		{
			return StringTable.CachedStrings[1137] ?? StringTable.Decode(1137, 16780, 15);
		}

		public static string ExportButtonText()
		{
			return StringTable.CachedStrings[1138] ?? StringTable.Decode(1138, 16795, 16);
		}

		public static string ExportColumnsText()
		{
			return StringTable.CachedStrings[1139] ?? StringTable.Decode(1139, 16811, 17);
		}

		public static string ExportCsvText()
		{
			return StringTable.CachedStrings[1140] ?? StringTable.Decode(1140, 16828, 13);
		}

		public static string ExportDoneMessage()
		{
			return StringTable.CachedStrings[1141] ?? StringTable.Decode(1141, 16841, 17);
		}

		public static string ExportFailedMessage()
		{
			return StringTable.CachedStrings[1142] ?? StringTable.Decode(1142, 16858, 19);
		}

		public static string ExportFileName()
		{
			return StringTable.CachedStrings[1143] ?? StringTable.Decode(1143, 16877, 14);
		}

		public static string ExportLecturesTitle()
		{
			return StringTable.CachedStrings[1144] ?? StringTable.Decode(1144, 16891, 19);
		}

		public static string ExportNameCaption()
		{
			return StringTable.CachedStrings[1145] ?? StringTable.Decode(1145, 16910, 17);
		}

		public static string ExportPromptFormat()
		{
			return StringTable.CachedStrings[1146] ?? StringTable.Decode(1146, 16927, 18);
		}

		public static string ExportReportsText()
		{
			return StringTable.CachedStrings[1147] ?? StringTable.Decode(1147, 16945, 17);
		}

		public static string ExportReportsTitle()
		{
			return StringTable.CachedStrings[1148] ?? StringTable.Decode(1148, 16962, 18);
		}

		public static string ExportSheetName()
		{
			return StringTable.CachedStrings[1149] ?? StringTable.Decode(1149, 16980, 15);
		}

		public static string ExportSuccessMessage()
		{
			return StringTable.CachedStrings[1150] ?? StringTable.Decode(1150, 16995, 20);
		}

		public static string ExportText()
		{
			return StringTable.CachedStrings[1151] ?? StringTable.Decode(1151, 17015, 10);
		}

		public static string ExportTitle()
		{
			return StringTable.CachedStrings[1152] ?? StringTable.Decode(1152, 17025, 11);
		}

		public static string ExportXlsText()
		{
			return StringTable.CachedStrings[1153] ?? StringTable.Decode(1153, 17036, 13);
		}

		public static string ExportedMessageSuffix()
		{
			return StringTable.CachedStrings[1154] ?? StringTable.Decode(1154, 17049, 21);
		}

		public static string ExportedTitlePrefix()
		{
			return StringTable.CachedStrings[1155] ?? StringTable.Decode(1155, 17070, 19);
		}

		public static string ExportingPrefix()
		{
			return StringTable.CachedStrings[1156] ?? StringTable.Decode(1156, 17089, 15);
		}

		public static string ExportingStatus()
		{
			return StringTable.CachedStrings[1157] ?? StringTable.Decode(1157, 17104, 15);
		}

		public static string FieldEnd()
		{
			return StringTable.CachedStrings[1158] ?? StringTable.Decode(1158, 17119, 8);
		}

		public static string FileNameFormat()
		{
			return StringTable.CachedStrings[1159] ?? StringTable.Decode(1159, 17127, 14);
		}

		public static string FilesCaption()
		{
			return StringTable.CachedStrings[1160] ?? StringTable.Decode(1160, 17141, 12);
		}

		public static string FilterBatchText()
		{
			return StringTable.CachedStrings[1161] ?? StringTable.Decode(1161, 17153, 15);
		}

		public static string FilterCandidateText()
		{
			return StringTable.CachedStrings[1162] ?? StringTable.Decode(1162, 17168, 19);
		}

		public static string FilterCountSeparator()
		{
			return StringTable.CachedStrings[1163] ?? StringTable.Decode(1163, 17187, 20);
		}

		public static string FilterLabelEnd()
		{
			return StringTable.CachedStrings[1164] ?? StringTable.Decode(1164, 17207, 14);
		}

		public static string FilterPrefix()
		{
			return StringTable.CachedStrings[1165] ?? StringTable.Decode(1165, 17221, 12);
		}

		public static string FilterRecentText()
		{
			return StringTable.CachedStrings[1166] ?? StringTable.Decode(1166, 17233, 16);
		}

		public static string FilterRegnoText()
		{
			return StringTable.CachedStrings[1167] ?? StringTable.Decode(1167, 17249, 15);
		}

		public static string FilterSessionText()
		{
			return StringTable.CachedStrings[1168] ?? StringTable.Decode(1168, 17264, 17);
		}

		public static string FilterTip()
		{
			return StringTable.CachedStrings[1169] ?? StringTable.Decode(1169, 17281, 9);
		}

		public static string FilterTooltip()
		{
			return StringTable.CachedStrings[1170] ?? StringTable.Decode(1170, 17290, 13);
		}

		public static string FirstChannelName()
		{
			return StringTable.CachedStrings[1171] ?? StringTable.Decode(1171, 17303, 16);
		}

		public static string FirstLaunchSettingKey()
		{
			return StringTable.CachedStrings[1172] ?? StringTable.Decode(1172, 17319, 21);
		}

		public static string FolderMissingMessage()
		{
			return StringTable.CachedStrings[1173] ?? StringTable.Decode(1173, 17340, 20);
		}

		public static string FromDateKey()
		{
			return StringTable.CachedStrings[1174] ?? StringTable.Decode(1174, 17360, 11);
		}

		public static string FromDateLabel()
		{
			return StringTable.CachedStrings[1175] ?? StringTable.Decode(1175, 17371, 13);
		}

		public static string FullScreenKey()
		{
			return StringTable.CachedStrings[1176] ?? StringTable.Decode(1176, 17384, 13);
		}

		public static string FullScreenName()
		{
			return StringTable.CachedStrings[1177] ?? StringTable.Decode(1177, 17397, 14);
		}

		public static string FunctionEmpty()
		{
			return StringTable.CachedStrings[1178] ?? StringTable.Decode(1178, 17411, 13);
		}

		public static string FunctionMiddle()
		{
			return StringTable.CachedStrings[1179] ?? StringTable.Decode(1179, 17424, 14);
		}

		public static string FunctionRight()
		{
			return StringTable.CachedStrings[1180] ?? StringTable.Decode(1180, 17438, 13);
		}

		public static string GetAccentHex()
		{
			return StringTable.CachedStrings[1181] ?? StringTable.Decode(1181, 17451, 7);
		}

		public static string GetAccessCodeKey()
		{
			return StringTable.CachedStrings[1182] ?? StringTable.Decode(1182, 17458, 16);
		}

		public static string GetAccreditCodeRoute()
		{
			return StringTable.CachedStrings[1183] ?? StringTable.Decode(1183, 17474, 20);
		}

		public static string GetAccreditedMessage()
		{
			return StringTable.CachedStrings[1184] ?? StringTable.Decode(1184, 17494, 20);
		}

		public static string GetActivitiesKey()
		{
			return StringTable.CachedStrings[1185] ?? StringTable.Decode(1185, 17514, 16);
		}

		public static string GetAddHex()
		{
			return StringTable.CachedStrings[1186] ?? StringTable.Decode(1186, 17530, 7);
		}

		public static string GetAddText()
		{
			return StringTable.CachedStrings[1187] ?? StringTable.Decode(1187, 17537, 10);
		}

		public static string GetAddressSeparator()
		{
			return StringTable.CachedStrings[1188] ?? StringTable.Decode(1188, 17547, 19);
		}

		public static string GetAlreadyRunningMessage()
		{
			return StringTable.CachedStrings[1189] ?? StringTable.Decode(1189, 17566, 24);
		}

		public static string GetAlreadyRunningTitle()
		{
			return StringTable.CachedStrings[1190] ?? StringTable.Decode(1190, 17590, 22);
		}

		public static string GetAlreadySubmitted()
		{
			return StringTable.CachedStrings[1191] ?? StringTable.Decode(1191, 17612, 19);
		}

		public static string GetAnalyzeActionText()
		{
			return StringTable.CachedStrings[1192] ?? StringTable.Decode(1192, 17631, 20);
		}

		public static string GetAnalyzeText()
		{
			return StringTable.CachedStrings[1193] ?? StringTable.Decode(1193, 17651, 14);
		}

		public static string GetAndroidCategory()
		{
			return StringTable.CachedStrings[1194] ?? StringTable.Decode(1194, 17665, 18);
		}

		public static string GetAnswerKey()
		{
			return StringTable.CachedStrings[1195] ?? StringTable.Decode(1195, 17683, 12);
		}

		public static string GetAppPath()
		{
			return StringTable.CachedStrings[1196] ?? StringTable.Decode(1196, 17695, 10);
		}

		public static string GetAppPathToken()
		{
			return StringTable.CachedStrings[1197] ?? StringTable.Decode(1197, 17705, 15);
		}

		public static string GetApplyText()
		{
			return StringTable.CachedStrings[1198] ?? StringTable.Decode(1198, 17720, 12);
		}

		public static string GetArchiveExtension()
		{
			return StringTable.CachedStrings[1199] ?? StringTable.Decode(1199, 17732, 19);
		}

		public static string GetAxisColor()
		{
			return StringTable.CachedStrings[1200] ?? StringTable.Decode(1200, 17751, 7);
		}

		public static string GetBackupName()
		{
			return StringTable.CachedStrings[1201] ?? StringTable.Decode(1201, 17758, 13);
		}

		public static string GetBackupText()
		{
			return StringTable.CachedStrings[1202] ?? StringTable.Decode(1202, 17771, 13);
		}

		public static string GetBaseAccentHex()
		{
			return StringTable.CachedStrings[1203] ?? StringTable.Decode(1203, 17784, 7);
		}

		public static string GetBaseUrlToken()
		{
			return StringTable.CachedStrings[1204] ?? StringTable.Decode(1204, 17791, 15);
		}

		public static string GetBatchCountKey()
		{
			return StringTable.CachedStrings[1205] ?? StringTable.Decode(1205, 17806, 16);
		}

		public static string GetBatchKey()
		{
			return StringTable.pmb();
		}

		public static string GetBatchNo()
		{
			return StringTable.CachedStrings[1207] ?? StringTable.Decode(1207, 17833, 10);
		}

		public static string GetBatchNoKey()
		{
			return StringTable.CachedStrings[1208] ?? StringTable.Decode(1208, 17843, 13);
		}

		public static string GetBatchText()
		{
			return StringTable.CachedStrings[1209] ?? StringTable.Decode(1209, 17856, 12);
		}

		public static string GetBnKey()
		{
			return StringTable.pmb();
		}

		public static string GetBrowserDownloadFailedMessage()
		{
			return StringTable.CachedStrings[1211] ?? StringTable.Decode(1211, 17876, 31);
		}

		public static string GetBtrRegnoKey()
		{
			return StringTable.CachedStrings[1212] ?? StringTable.Decode(1212, 17907, 14);
		}

		public static string GetBulkSendText()
		{
			return StringTable.CachedStrings[1213] ?? StringTable.Decode(1213, 17921, 15);
		}

		public static string GetBusinessNameToken()
		{
			return StringTable.CachedStrings[1214] ?? StringTable.Decode(1214, 17936, 20);
		}

		public static string GetButtonColorHtml()
		{
			return StringTable.CachedStrings[1215] ?? StringTable.Decode(1215, 17956, 7);
		}

		public static string GetByBatchText()
		{
			return StringTable.CachedStrings[1216] ?? StringTable.Decode(1216, 17963, 14);
		}

		public static string GetByBatchTitle()
		{
			return StringTable.CachedStrings[1217] ?? StringTable.Decode(1217, 17977, 15);
		}

		public static string GetByGroupText()
		{
			return StringTable.CachedStrings[1218] ?? StringTable.Decode(1218, 17992, 14);
		}

		public static string GetByGroupTitle()
		{
			return StringTable.CachedStrings[1219] ?? StringTable.Decode(1219, 18006, 15);
		}

		public static string GetByNameText()
		{
			return StringTable.CachedStrings[1220] ?? StringTable.Decode(1220, 18021, 13);
		}

		public static string GetByNameTitle()
		{
			return StringTable.CachedStrings[1221] ?? StringTable.Decode(1221, 18034, 14);
		}

		public static string GetByRegnoText()
		{
			return StringTable.CachedStrings[1222] ?? StringTable.Decode(1222, 18048, 14);
		}

		public static string GetByRegnoTitle()
		{
			return StringTable.CachedStrings[1223] ?? StringTable.Decode(1223, 18062, 15);
		}

		public static string GetCacheFileExtension()
		{
			return StringTable.CachedStrings[1224] ?? StringTable.Decode(1224, 18077, 21);
		}

		public static string GetCandidateCaption()
		{
			return StringTable.CachedStrings[1225] ?? StringTable.Decode(1225, 18098, 19);
		}

		public static string GetCandidateDetailsRoute()
		{
			return StringTable.CachedStrings[1226] ?? StringTable.Decode(1226, 18117, 24);
		}

		public static string GetCandidateKey()
		{
			return StringTable.CachedStrings[1227] ?? StringTable.Decode(1227, 18141, 15);
		}

		public static string GetCandidateNotFound()
		{
			return StringTable.CachedStrings[1228] ?? StringTable.Decode(1228, 18156, 20);
		}

		public static string GetCandidateNumber()
		{
			return StringTable.CachedStrings[1229] ?? StringTable.Decode(1229, 18176, 18);
		}

		public static string GetCandidateSection()
		{
			return StringTable.CandidateTitle();
		}

		public static string GetCandidateTypeKey()
		{
			return StringTable.CachedStrings[1231] ?? StringTable.Decode(1231, 18213, 19);
		}

		public static string GetCandidatesCsvName()
		{
			return StringTable.CachedStrings[1232] ?? StringTable.Decode(1232, 18232, 20);
		}

		public static string GetCandidatesExcelName()
		{
			return StringTable.CachedStrings[1233] ?? StringTable.Decode(1233, 18252, 22);
		}

		public static string GetCandidatesKey()
		{
			return StringTable.CachedStrings[1234] ?? StringTable.Decode(1234, 18274, 16);
		}

		public static string GetCandidatesTemplateName()
		{
			return StringTable.CachedStrings[1235] ?? StringTable.Decode(1235, 18290, 25);
		}

		public static string GetCandidatesText()
		{
			return StringTable.CachedStrings[1236] ?? StringTable.Decode(1236, 18315, 17);
		}

		public static string GetCannotEditMessage()
		{
			return StringTable.CachedStrings[1237] ?? StringTable.Decode(1237, 18332, 20);
		}

		public static string GetCategoryKey()
		{
			return StringTable.CachedStrings[1238] ?? StringTable.Decode(1238, 18352, 14);
		}

		public static string GetCentreIdKey()
		{
			return StringTable.CachedStrings[1239] ?? StringTable.Decode(1239, 18366, 14);
		}

		public static string GetCheckboxFieldType()
		{
			return StringTable.CachedStrings[1240] ?? StringTable.Decode(1240, 18380, 20);
		}

		public static string GetCircleTagName()
		{
			return StringTable.CachedStrings[1241] ?? StringTable.Decode(1241, 18400, 16);
		}

		public static string GetClassCountKey()
		{
			return StringTable.CachedStrings[1242] ?? StringTable.Decode(1242, 18416, 16);
		}

		public static string GetClassNameColumn()
		{
			return StringTable.CachedStrings[1243] ?? StringTable.Decode(1243, 18432, 18);
		}

		public static string GetClassNameKey()
		{
			return StringTable.oxa();
		}

		public static string GetCleanupCommand()
		{
			return StringTable.CachedStrings[1245] ?? StringTable.Decode(1245, 18465, 17);
		}

		public static string GetCleanupDoneMessage()
		{
			return StringTable.CachedStrings[1246] ?? StringTable.Decode(1246, 18482, 21);
		}

		public static string GetCleanupMessage()
		{
			return StringTable.CachedStrings[1247] ?? StringTable.Decode(1247, 18503, 17);
		}

		public static string GetCleanupTitle()
		{
			return StringTable.CachedStrings[1248] ?? StringTable.Decode(1248, 18520, 15);
		}

		public static string GetClearConfirmMessage()
		{
			return StringTable.CachedStrings[1249] ?? StringTable.Decode(1249, 18535, 22);
		}

		public static string GetClearConfirmTitle()
		{
			return StringTable.CachedStrings[1250] ?? StringTable.Decode(1250, 18557, 20);
		}

		public static string GetClearDataName()
		{
			return StringTable.CachedStrings[1251] ?? StringTable.Decode(1251, 18577, 16);
		}

		public static string GetClearDataText()
		{
			return StringTable.CachedStrings[1252] ?? StringTable.Decode(1252, 18593, 16);
		}

		public static string GetClearImagesName()
		{
			return StringTable.CachedStrings[1253] ?? StringTable.Decode(1253, 18609, 18);
		}

		public static string GetClearImagesText()
		{
			return StringTable.CachedStrings[1254] ?? StringTable.Decode(1254, 18627, 18);
		}

		public static string GetClientSection()
		{
			return StringTable.paz();
		}

		public static string GetCodeKey()
		{
			return StringTable.GetAccessCodeKey();
		}

		public static string GetCodeMismatchMessage()
		{
			return StringTable.CachedStrings[1257] ?? StringTable.Decode(1257, 18671, 22);
		}

		public static string GetCollapsedToolTip()
		{
			return StringTable.CachedStrings[1258] ?? StringTable.Decode(1258, 18693, 19);
		}

		public static string GetCompactCommand()
		{
			return StringTable.CachedStrings[1259] ?? StringTable.Decode(1259, 18712, 17);
		}

		public static string GetCompositeTagName()
		{
			return StringTable.CachedStrings[1260] ?? StringTable.Decode(1260, 18729, 19);
		}

		public static string GetCompressibleType1()
		{
			return StringTable.CachedStrings[1261] ?? StringTable.Decode(1261, 18748, 20);
		}

		public static string GetCompressibleType2()
		{
			return StringTable.CachedStrings[1262] ?? StringTable.Decode(1262, 18768, 20);
		}

		public static string GetCompressibleType3()
		{
			return StringTable.CachedStrings[1263] ?? StringTable.Decode(1263, 18788, 20);
		}

		public static string GetCompressibleType4()
		{
			return StringTable.CachedStrings[1264] ?? StringTable.Decode(1264, 18808, 20);
		}

		public static string GetCompressibleType5()
		{
			return StringTable.CachedStrings[1265] ?? StringTable.Decode(1265, 18828, 20);
		}

		public static string GetCompressibleType6()
		{
			return StringTable.CachedStrings[1266] ?? StringTable.Decode(1266, 18848, 20);
		}

		public static string GetCompressibleType7()
		{
			return StringTable.CachedStrings[1267] ?? StringTable.Decode(1267, 18868, 20);
		}

		public static string GetConfirmText()
		{
			return StringTable.CachedStrings[1268] ?? StringTable.Decode(1268, 18888, 14);
		}

		public static string GetConnectedKey()
		{
			return StringTable.CachedStrings[1269] ?? StringTable.Decode(1269, 18902, 15);
		}

		public static string GetConnectingText()
		{
			return StringTable.CachedStrings[1270] ?? StringTable.Decode(1270, 18917, 17);
		}

		public static string GetContentCodeCaption()
		{
			return StringTable.CachedStrings[1271] ?? StringTable.Decode(1271, 18934, 21);
		}

		public static string GetContentCodeLabel()
		{
			return StringTable.CachedStrings[1272] ?? StringTable.Decode(1272, 18955, 19);
		}

		public static string GetContentCodeMissing()
		{
			return StringTable.CachedStrings[1273] ?? StringTable.Decode(1273, 18974, 21);
		}

		public static string GetContentLabel()
		{
			return StringTable.CachedStrings[1274] ?? StringTable.Decode(1274, 18995, 15);
		}

		public static string GetContentLocked()
		{
			return StringTable.CachedStrings[1275] ?? StringTable.Decode(1275, 19010, 16);
		}

		public static string GetContentNotFound()
		{
			return StringTable.CachedStrings[1276] ?? StringTable.Decode(1276, 19026, 18);
		}

		public static string GetContentPlaceholder()
		{
			return StringTable.CachedStrings[1277] ?? StringTable.Decode(1277, 19044, 21);
		}

		public static string GetContentSection()
		{
			return StringTable.pat();
		}

		public static string GetContinueText()
		{
			return StringTable.CachedStrings[1279] ?? StringTable.Decode(1279, 19082, 15);
		}

		public static string GetCopied()
		{
			return StringTable.CachedStrings[1280] ?? StringTable.Decode(1280, 19097, 9);
		}

		public static string GetCopyHint()
		{
			return StringTable.CachedStrings[1281] ?? StringTable.Decode(1281, 19106, 11);
		}

		public static string GetCountFormat()
		{
			return StringTable.CachedStrings[1282] ?? StringTable.Decode(1282, 19117, 14);
		}

		public static string GetCountPrefix()
		{
			return StringTable.CachedStrings[1283] ?? StringTable.Decode(1283, 19131, 14);
		}

		public static string GetCounterFormat()
		{
			return StringTable.CachedStrings[1284] ?? StringTable.Decode(1284, 19145, 16);
		}

		public static string GetCounterText()
		{
			return StringTable.CachedStrings[1285] ?? StringTable.Decode(1285, 19161, 14);
		}

		public static string GetCourseCaption()
		{
			return StringTable.CachedStrings[1286] ?? StringTable.Decode(1286, 19175, 16);
		}

		public static string GetCourseKey()
		{
			return StringTable.CachedStrings[1287] ?? StringTable.Decode(1287, 19191, 12);
		}

		public static string GetCreateButtonText()
		{
			return StringTable.CachedStrings[1288] ?? StringTable.Decode(1288, 19203, 19);
		}

		public static string GetCreatedField()
		{
			return StringTable.CachedStrings[1289] ?? StringTable.Decode(1289, 19222, 15);
		}

		public static string GetCreatedKey()
		{
			return StringTable.oxb();
		}

		public static string GetCsvButtonText()
		{
			return StringTable.CachedStrings[1291] ?? StringTable.Decode(1291, 19250, 16);
		}

		public static string GetCsvExportText()
		{
			return StringTable.CachedStrings[1292] ?? StringTable.Decode(1292, 19266, 16);
		}

		public static string GetCsvExtension()
		{
			return StringTable.oro();
		}

		public static string GetCsvText()
		{
			return StringTable.CachedStrings[1294] ?? StringTable.Decode(1294, 19297, 10);
		}

		public static string GetCustomDateText()
		{
			return StringTable.CachedStrings[1295] ?? StringTable.Decode(1295, 19307, 17);
		}

		public static string GetCustomDateTitle()
		{
			return StringTable.CachedStrings[1296] ?? StringTable.Decode(1296, 19324, 18);
		}

		public static string GetDataKey()
		{
			return StringTable.CachedStrings[1297] ?? StringTable.Decode(1297, 19342, 10);
		}

		public static string GetDateFormat()
		{
			return StringTable.CachedStrings[1298] ?? StringTable.Decode(1298, 19352, 13);
		}

		public static string GetDateRangeTitle()
		{
			return StringTable.CachedStrings[1299] ?? StringTable.Decode(1299, 19365, 17);
		}

		public static string GetDeadlineCaption()
		{
			return StringTable.CachedStrings[1300] ?? StringTable.Decode(1300, 19382, 18);
		}

		public static string GetDefaultController()
		{
			return StringTable.CachedStrings[1301] ?? StringTable.Decode(1301, 19400, 20);
		}

		public static string GetDefaultRouteId()
		{
			return StringTable.CachedStrings[1302] ?? StringTable.Decode(1302, 19420, 17);
		}

		public static string GetDefaultRouteName()
		{
			return StringTable.CachedStrings[1303] ?? StringTable.Decode(1303, 19437, 19);
		}

		public static string GetDefinitionsTagName()
		{
			return StringTable.CachedStrings[1304] ?? StringTable.Decode(1304, 19456, 21);
		}

		public static string GetDeleteDataName()
		{
			return StringTable.CachedStrings[1305] ?? StringTable.Decode(1305, 19477, 17);
		}

		public static string GetDeleteDataText()
		{
			return StringTable.CachedStrings[1306] ?? StringTable.Decode(1306, 19494, 17);
		}

		public static string GetDeleteFileArgument()
		{
			return StringTable.CachedStrings[1307] ?? StringTable.Decode(1307, 19511, 21);
		}

		public static string GetDeletePromptEnd()
		{
			return StringTable.CachedStrings[1308] ?? StringTable.Decode(1308, 19532, 18);
		}

		public static string GetDeletePromptStart()
		{
			return StringTable.CachedStrings[1309] ?? StringTable.Decode(1309, 19550, 20);
		}

		public static string GetDeleteTemplateTitle()
		{
			return StringTable.CachedStrings[1310] ?? StringTable.Decode(1310, 19570, 22);
		}

		public static string GetDeleteText()
		{
			return StringTable.CachedStrings[1311] ?? StringTable.Decode(1311, 19592, 13);
		}

		public static string GetDescriptionHeader()
		{
			return StringTable.CachedStrings[1312] ?? StringTable.Decode(1312, 19605, 20);
		}

		public static string GetDescriptionKey()
		{
			return StringTable.CachedStrings[1313] ?? StringTable.Decode(1313, 19625, 17);
		}

		public static string GetDeviceCodeKey()
		{
			return StringTable.CachedStrings[1314] ?? StringTable.Decode(1314, 19642, 16);
		}

		public static string GetDeviceIdKey()
		{
			return StringTable.CachedStrings[1315] ?? StringTable.Decode(1315, 19658, 14);
		}

		public static string GetDeviceInUseMessage()
		{
			return StringTable.CachedStrings[1316] ?? StringTable.Decode(1316, 19672, 21);
		}

		public static string GetDeviceResultMessage()
		{
			return StringTable.CachedStrings[1317] ?? StringTable.Decode(1317, 19693, 22);
		}

		public static string GetDeviceSaveFailedMessage()
		{
			return StringTable.CachedStrings[1318] ?? StringTable.Decode(1318, 19715, 26);
		}

		public static string GetDeviceStatusCommand()
		{
			return StringTable.CachedStrings[1319] ?? StringTable.Decode(1319, 19741, 22);
		}

		public static string GetDeviceWarningEnd()
		{
			return StringTable.CachedStrings[1320] ?? StringTable.Decode(1320, 19763, 19);
		}

		public static string GetDeviceWarningStart()
		{
			return StringTable.CachedStrings[1321] ?? StringTable.Decode(1321, 19782, 21);
		}

		public static string GetDeviceWarningTitle()
		{
			return StringTable.CachedStrings[1322] ?? StringTable.Decode(1322, 19803, 21);
		}

		public static string GetDevicesLoadedFormat()
		{
			return StringTable.CachedStrings[1323] ?? StringTable.Decode(1323, 19824, 22);
		}

		public static string GetDocumentType1()
		{
			return StringTable.CachedStrings[1324] ?? StringTable.Decode(1324, 19846, 16);
		}

		public static string GetDocumentType2()
		{
			return StringTable.CachedStrings[1325] ?? StringTable.Decode(1325, 19862, 16);
		}

		public static string GetDownloadContentType()
		{
			return StringTable.CachedStrings[1326] ?? StringTable.Decode(1326, 19878, 22);
		}

		public static string GetDownloadExtension1()
		{
			return StringTable.CachedStrings[1327] ?? StringTable.Decode(1327, 19900, 21);
		}

		public static string GetDownloadExtension2()
		{
			return StringTable.CachedStrings[1328] ?? StringTable.Decode(1328, 19921, 21);
		}

		public static string GetDownloadExtension3()
		{
			return StringTable.CachedStrings[1329] ?? StringTable.Decode(1329, 19942, 21);
		}

		public static string GetDownloadExtension4()
		{
			return StringTable.CachedStrings[1330] ?? StringTable.Decode(1330, 19963, 21);
		}

		public static string GetDownloadExtension5()
		{
			return StringTable.CachedStrings[1331] ?? StringTable.Decode(1331, 19984, 21);
		}

		public static string GetDownloadExtension6()
		{
			return StringTable.CachedStrings[1332] ?? StringTable.Decode(1332, 20005, 21);
		}

		public static string GetDownloadingBrowserText()
		{
			return StringTable.CachedStrings[1333] ?? StringTable.Decode(1333, 20026, 25);
		}

		public static string GetEditHex()
		{
			return StringTable.CachedStrings[1334] ?? StringTable.Decode(1334, 20051, 7);
		}

		public static string GetEditTemplateTitle()
		{
			return StringTable.CachedStrings[1335] ?? StringTable.Decode(1335, 20058, 20);
		}

		public static string GetEllipseTagName()
		{
			return StringTable.CachedStrings[1336] ?? StringTable.Decode(1336, 20078, 17);
		}

		public static string GetEmailKey()
		{
			return StringTable.CachedStrings[1337] ?? StringTable.Decode(1337, 20095, 11);
		}

		public static string GetEmailText()
		{
			return StringTable.CachedStrings[1338] ?? StringTable.Decode(1338, 20106, 12);
		}

		public static string GetEmptyResultString()
		{
			return StringTable.CachedStrings[1339] ?? StringTable.Decode(1339, 20118, 20);
		}

		public static string GetEmptyTagName()
		{
			return StringTable.CachedStrings[1340] ?? StringTable.Decode(1340, 20138, 15);
		}

		public static string GetEndTimeKey()
		{
			return StringTable.oxc();
		}

		public static string GetEntryDateKey()
		{
			return StringTable.CachedStrings[1342] ?? StringTable.Decode(1342, 20166, 15);
		}

		public static string GetErrorTitle()
		{
			return StringTable.CachedStrings[1343] ?? StringTable.Decode(1343, 20181, 13);
		}

		public static string GetExaminerStatusCommand()
		{
			return StringTable.CachedStrings[1344] ?? StringTable.Decode(1344, 20194, 24);
		}

		public static string GetExampleHeader()
		{
			return StringTable.CachedStrings[1345] ?? StringTable.Decode(1345, 20218, 16);
		}

		public static string GetExampleKey()
		{
			return StringTable.CachedStrings[1346] ?? StringTable.Decode(1346, 20234, 13);
		}

		public static string GetExcelButtonText()
		{
			return StringTable.CachedStrings[1347] ?? StringTable.Decode(1347, 20247, 18);
		}

		public static string GetExcelExportText()
		{
			return StringTable.CachedStrings[1348] ?? StringTable.Decode(1348, 20265, 18);
		}

		public static string GetExcelExtension()
		{
			return StringTable.CachedStrings[1349] ?? StringTable.Decode(1349, 20283, 17);
		}

		public static string GetExcelText()
		{
			return StringTable.CachedStrings[1350] ?? StringTable.Decode(1350, 20300, 12);
		}

		public static string GetExpandedToolTip()
		{
			return StringTable.CachedStrings[1351] ?? StringTable.Decode(1351, 20312, 18);
		}

		public static string GetExpiryCaption()
		{
			return StringTable.CachedStrings[1352] ?? StringTable.Decode(1352, 20330, 16);
		}

		public static string GetExpiryField()
		{
			return StringTable.CachedStrings[1353] ?? StringTable.Decode(1353, 20346, 14);
		}

		public static string GetExpiryKey()
		{
			return StringTable.CachedStrings[1354] ?? StringTable.Decode(1354, 20360, 12);
		}

		public static string GetExpiryOption1()
		{
			return StringTable.CachedStrings[1355] ?? StringTable.Decode(1355, 20372, 16);
		}

		public static string GetExpiryOption4()
		{
			return StringTable.CachedStrings[1356] ?? StringTable.Decode(1356, 20388, 16);
		}

		public static string GetExpiryOption5()
		{
			return StringTable.CachedStrings[1357] ?? StringTable.Decode(1357, 20404, 16);
		}

		public static string GetExpiryOption6()
		{
			return StringTable.CachedStrings[1358] ?? StringTable.Decode(1358, 20420, 16);
		}

		public static string GetExpiryOption7()
		{
			return StringTable.CachedStrings[1359] ?? StringTable.Decode(1359, 20436, 16);
		}

		public static string GetExpiryOption8()
		{
			return StringTable.CachedStrings[1360] ?? StringTable.Decode(1360, 20452, 16);
		}

		public static string GetExportDoneMessage()
		{
			return StringTable.CachedStrings[1361] ?? StringTable.Decode(1361, 20468, 20);
		}

		public static string GetExportFailedText()
		{
			return StringTable.CachedStrings[1362] ?? StringTable.Decode(1362, 20488, 19);
		}

		public static string GetExportProgressFormat()
		{
			return StringTable.CachedStrings[1363] ?? StringTable.Decode(1363, 20507, 23);
		}

		public static string GetExportSuccessText()
		{
			return StringTable.CachedStrings[1364] ?? StringTable.Decode(1364, 20530, 20);
		}

		public static string GetExportText()
		{
			return StringTable.CachedStrings[1365] ?? StringTable.Decode(1365, 20550, 13);
		}

		public static string GetExportTitle()
		{
			return StringTable.CachedStrings[1366] ?? StringTable.Decode(1366, 20563, 14);
		}

		public static string GetExportedCountFormat()
		{
			return StringTable.CachedStrings[1367] ?? StringTable.Decode(1367, 20577, 22);
		}

		public static string GetFieldsKey()
		{
			return StringTable.CachedStrings[1368] ?? StringTable.Decode(1368, 20599, 12);
		}

		public static string GetFileRequestPath()
		{
			return StringTable.CachedStrings[1369] ?? StringTable.Decode(1369, 20611, 18);
		}

		public static string GetFilterHintText()
		{
			return StringTable.CachedStrings[1370] ?? StringTable.Decode(1370, 20629, 17);
		}

		public static string GetFontFolder()
		{
			return StringTable.CachedStrings[1371] ?? StringTable.Decode(1371, 20646, 13);
		}

		public static string GetFontRequestPath()
		{
			return StringTable.CachedStrings[1372] ?? StringTable.Decode(1372, 20659, 18);
		}

		public static string GetFontType1()
		{
			return StringTable.CachedStrings[1373] ?? StringTable.Decode(1373, 20677, 12);
		}

		public static string GetFontType2()
		{
			return StringTable.CachedStrings[1374] ?? StringTable.Decode(1374, 20689, 12);
		}

		public static string GetFontType3()
		{
			return StringTable.CachedStrings[1375] ?? StringTable.Decode(1375, 20701, 12);
		}

		public static string GetFormTitle()
		{
			return StringTable.CachedStrings[1376] ?? StringTable.Decode(1376, 20713, 12);
		}

		public static string GetFromDateLabel()
		{
			return StringTable.CachedStrings[1377] ?? StringTable.Decode(1377, 20725, 16);
		}

		public static string GetGeneralInfoLabel()
		{
			return StringTable.CachedStrings[1378] ?? StringTable.Decode(1378, 20741, 19);
		}

		public static string GetGridLineHex()
		{
			return StringTable.CachedStrings[1379] ?? StringTable.Decode(1379, 20760, 7);
		}

		public static string GetGroup2TagName()
		{
			return StringTable.CachedStrings[1380] ?? StringTable.Decode(1380, 20767, 16);
		}

		public static string GetGroupKey()
		{
			return StringTable.oxa();
		}

		public static string GetGroupTagName()
		{
			return StringTable.CachedStrings[1382] ?? StringTable.Decode(1382, 20794, 15);
		}

		public static string GetGroupText()
		{
			return StringTable.CachedStrings[1383] ?? StringTable.Decode(1383, 20809, 12);
		}

		public static string GetGroupTitlePrefix()
		{
			return StringTable.CachedStrings[1384] ?? StringTable.Decode(1384, 20821, 19);
		}

		public static string GetGroupTitleSuffix()
		{
			return StringTable.CachedStrings[1385] ?? StringTable.Decode(1385, 20840, 19);
		}

		public static string GetGroupedMatchFormat()
		{
			return StringTable.CachedStrings[1386] ?? StringTable.Decode(1386, 20859, 21);
		}

		public static string GetGroupsKey()
		{
			return StringTable.CachedStrings[1387] ?? StringTable.Decode(1387, 20880, 12);
		}

		public static string GetHeaderBackgroundHex()
		{
			return StringTable.CachedStrings[1388] ?? StringTable.Decode(1388, 20892, 7);
		}

		public static string GetHeaderHex()
		{
			return StringTable.CachedStrings[1389] ?? StringTable.Decode(1389, 20899, 7);
		}

		public static string GetHeightAttributeName()
		{
			return StringTable.CachedStrings[1390] ?? StringTable.Decode(1390, 20906, 22);
		}

		public static string GetHelpName()
		{
			return StringTable.CachedStrings[1391] ?? StringTable.Decode(1391, 20928, 11);
		}

		public static string GetHelpText()
		{
			return StringTable.CachedStrings[1392] ?? StringTable.Decode(1392, 20939, 11);
		}

		public static string GetHiddenDisplayValue()
		{
			return StringTable.CachedStrings[1393] ?? StringTable.Decode(1393, 20950, 21);
		}

		public static string GetHighlightHex()
		{
			return StringTable.CachedStrings[1394] ?? StringTable.Decode(1394, 20971, 7);
		}

		public static string GetHtmlContentType()
		{
			return StringTable.CachedStrings[1395] ?? StringTable.Decode(1395, 20978, 32);
		}

		public static string GetImageRequestPath()
		{
			return StringTable.CachedStrings[1396] ?? StringTable.Decode(1396, 21010, 19);
		}

		public static string GetImageType1()
		{
			return StringTable.CachedStrings[1397] ?? StringTable.Decode(1397, 21029, 13);
		}

		public static string GetImageType2()
		{
			return StringTable.CachedStrings[1398] ?? StringTable.Decode(1398, 21042, 13);
		}

		public static string GetImportAborted()
		{
			return StringTable.CachedStrings[1399] ?? StringTable.Decode(1399, 21055, 16);
		}

		public static string GetImportCsvText()
		{
			return StringTable.CachedStrings[1400] ?? StringTable.Decode(1400, 21071, 16);
		}

		public static string GetImportExcelText()
		{
			return StringTable.CachedStrings[1401] ?? StringTable.Decode(1401, 21087, 18);
		}

		public static string GetImportLinkText()
		{
			return StringTable.CachedStrings[1402] ?? StringTable.Decode(1402, 21105, 17);
		}

		public static string GetImportStarted()
		{
			return StringTable.CachedStrings[1403] ?? StringTable.Decode(1403, 21122, 16);
		}

		public static string GetIndexPageEnd()
		{
			return StringTable.CachedStrings[1404] ?? StringTable.Decode(1404, 21138, 15);
		}

		public static string GetIndexPageStart()
		{
			return StringTable.CachedStrings[1405] ?? StringTable.Decode(1405, 21153, 17);
		}

		public static string GetInfoHex()
		{
			return StringTable.CachedStrings[1406] ?? StringTable.Decode(1406, 21170, 7);
		}

		public static string GetInvalidAccessCodeMessage()
		{
			return StringTable.CachedStrings[1407] ?? StringTable.Decode(1407, 21177, 27);
		}

		public static string GetInvalidBatchNo()
		{
			return StringTable.CachedStrings[1408] ?? StringTable.Decode(1408, 21204, 17);
		}

		public static string GetInvalidDeadline()
		{
			return StringTable.CachedStrings[1409] ?? StringTable.Decode(1409, 21221, 18);
		}

		public static string GetInvalidFileTypeMessage()
		{
			return StringTable.CachedStrings[1410] ?? StringTable.Decode(1410, 21239, 25);
		}

		public static string GetInvalidRecipientFormat()
		{
			return StringTable.CachedStrings[1411] ?? StringTable.Decode(1411, 21264, 25);
		}

		public static string GetInvalidRegno()
		{
			return StringTable.CachedStrings[1412] ?? StringTable.Decode(1412, 21289, 15);
		}

		public static string GetInvalidRegnoMessage()
		{
			return StringTable.CachedStrings[1413] ?? StringTable.Decode(1413, 21304, 22);
		}

		public static string GetInvalidSessionMessage()
		{
			return StringTable.CachedStrings[1414] ?? StringTable.Decode(1414, 21326, 24);
		}

		public static string GetInvalidStartDate()
		{
			return StringTable.CachedStrings[1415] ?? StringTable.Decode(1415, 21350, 19);
		}

		public static string GetInvalidTestNo()
		{
			return StringTable.CachedStrings[1416] ?? StringTable.Decode(1416, 21369, 16);
		}

		public static string GetIosCategory()
		{
			return StringTable.CachedStrings[1417] ?? StringTable.Decode(1417, 21385, 14);
		}

		public static string GetIpAddressKey()
		{
			return StringTable.CachedStrings[1418] ?? StringTable.Decode(1418, 21399, 15);
		}

		public static string GetIpKey()
		{
			return StringTable.CachedStrings[1419] ?? StringTable.Decode(1419, 21414, 8);
		}

		public static string GetKeepCodeKey()
		{
			return StringTable.CachedStrings[1420] ?? StringTable.Decode(1420, 21422, 14);
		}

		public static string GetKeyField()
		{
			return StringTable.CachedStrings[1421] ?? StringTable.Decode(1421, 21436, 11);
		}

		public static string GetLabelFieldType()
		{
			return StringTable.CachedStrings[1422] ?? StringTable.Decode(1422, 21447, 17);
		}

		public static string GetLastTestCodeKey()
		{
			return StringTable.CachedStrings[1423] ?? StringTable.Decode(1423, 21464, 18);
		}

		public static string GetLectureCommand()
		{
			return StringTable.CachedStrings[1424] ?? StringTable.Decode(1424, 21482, 17);
		}

		public static string GetLectureCsvName()
		{
			return StringTable.CachedStrings[1425] ?? StringTable.Decode(1425, 21499, 17);
		}

		public static string GetLectureExcelName()
		{
			return StringTable.CachedStrings[1426] ?? StringTable.Decode(1426, 21516, 19);
		}

		public static string GetLectureTemplateName()
		{
			return StringTable.CachedStrings[1427] ?? StringTable.Decode(1427, 21535, 22);
		}

		public static string GetLectureTestsKey()
		{
			return StringTable.CachedStrings[1428] ?? StringTable.Decode(1428, 21557, 18);
		}

		public static string GetLectureText()
		{
			return StringTable.CachedStrings[1429] ?? StringTable.Decode(1429, 21575, 14);
		}

		public static string GetLectureUpdatesKey()
		{
			return StringTable.CachedStrings[1430] ?? StringTable.Decode(1430, 21589, 20);
		}

		public static string GetLicenseSection()
		{
			return StringTable.AccountTitle();
		}

		public static string GetLicensedKey()
		{
			return StringTable.CachedStrings[1432] ?? StringTable.Decode(1432, 21626, 14);
		}

		public static string GetLineTagName()
		{
			return StringTable.CachedStrings[1433] ?? StringTable.Decode(1433, 21640, 14);
		}

		public static string GetLinearGradientTagName()
		{
			return StringTable.CachedStrings[1434] ?? StringTable.Decode(1434, 21654, 24);
		}

		public static string GetListKey()
		{
			return StringTable.CachedStrings[1435] ?? StringTable.Decode(1435, 21678, 10);
		}

		public static string GetLoadFailedTitle()
		{
			return StringTable.CachedStrings[1436] ?? StringTable.Decode(1436, 21688, 18);
		}

		public static string GetLoginPage()
		{
			return StringTable.CachedStrings[1437] ?? StringTable.Decode(1437, 21706, 12);
		}

		public static string GetMacCategory()
		{
			return StringTable.CachedStrings[1438] ?? StringTable.Decode(1438, 21718, 14);
		}

		public static string GetManualTestTitle()
		{
			return StringTable.CachedStrings[1439] ?? StringTable.Decode(1439, 21732, 18);
		}

		public static string GetMarkDivisionKey()
		{
			return StringTable.CachedStrings[1440] ?? StringTable.Decode(1440, 21750, 18);
		}

		public static string GetMenuDelete()
		{
			return StringTable.CachedStrings[1441] ?? StringTable.Decode(1441, 21768, 13);
		}

		public static string GetMenuLicense()
		{
			return StringTable.CachedStrings[1442] ?? StringTable.Decode(1442, 21781, 14);
		}

		public static string GetMenuSms()
		{
			return StringTable.CachedStrings[1443] ?? StringTable.Decode(1443, 21795, 10);
		}

		public static string GetMenuUnlicense()
		{
			return StringTable.CachedStrings[1444] ?? StringTable.Decode(1444, 21805, 16);
		}

		public static string GetMessageLabel()
		{
			return StringTable.CachedStrings[1445] ?? StringTable.Decode(1445, 21821, 15);
		}

		public static string GetMethodRouteName()
		{
			return StringTable.CachedStrings[1446] ?? StringTable.Decode(1446, 21836, 18);
		}

		public static string GetMethodRouteTemplate()
		{
			return StringTable.CachedStrings[1447] ?? StringTable.Decode(1447, 21854, 22);
		}

		public static string GetMissingFieldsMessage()
		{
			return StringTable.CachedStrings[1448] ?? StringTable.Decode(1448, 21876, 23);
		}

		public static string GetModeLabel()
		{
			return StringTable.CachedStrings[1449] ?? StringTable.Decode(1449, 21899, 12);
		}

		public static string GetModeOption0()
		{
			return StringTable.CachedStrings[1450] ?? StringTable.Decode(1450, 21911, 14);
		}

		public static string GetModeOption1()
		{
			return StringTable.CachedStrings[1451] ?? StringTable.Decode(1451, 21925, 14);
		}

		public static string GetModeOption2()
		{
			return StringTable.CachedStrings[1452] ?? StringTable.Decode(1452, 21939, 14);
		}

		public static string GetMutexName()
		{
			return StringTable.CachedStrings[1453] ?? StringTable.Decode(1453, 21953, 12);
		}

		public static string GetNameKey()
		{
			return StringTable.CachedStrings[1454] ?? StringTable.Decode(1454, 21965, 10);
		}

		public static string GetNameNotFoundText()
		{
			return StringTable.CachedStrings[1455] ?? StringTable.Decode(1455, 21975, 19);
		}

		public static string GetNameOrder()
		{
			return StringTable.CachedStrings[1456] ?? StringTable.Decode(1456, 21994, 12);
		}

		public static string GetNameReplacement()
		{
			return StringTable.CachedStrings[1457] ?? StringTable.Decode(1457, 22006, 18);
		}

		public static string GetNameText()
		{
			return StringTable.CachedStrings[1458] ?? StringTable.Decode(1458, 22024, 11);
		}

		public static string GetNavPlaceholder()
		{
			return StringTable.CachedStrings[1459] ?? StringTable.Decode(1459, 22035, 17);
		}

		public static string GetNavSeparator()
		{
			return StringTable.CachedStrings[1460] ?? StringTable.Decode(1460, 22052, 15);
		}

		public static string GetNewHex()
		{
			return StringTable.CachedStrings[1461] ?? StringTable.Decode(1461, 22067, 7);
		}

		public static string GetNewTemplateTitle()
		{
			return StringTable.CachedStrings[1462] ?? StringTable.Decode(1462, 22074, 19);
		}

		public static string GetNewestOrder()
		{
			return StringTable.CachedStrings[1463] ?? StringTable.Decode(1463, 22093, 14);
		}

		public static string GetNoDataText()
		{
			return StringTable.CachedStrings[1464] ?? StringTable.Decode(1464, 22107, 13);
		}

		public static string GetNoDevicesMessage()
		{
			return StringTable.CachedStrings[1465] ?? StringTable.Decode(1465, 22120, 19);
		}

		public static string GetNoGroupsMessage()
		{
			return StringTable.CachedStrings[1466] ?? StringTable.Decode(1466, 22139, 18);
		}

		public static string GetNoGroupsText()
		{
			return StringTable.CachedStrings[1467] ?? StringTable.Decode(1467, 22157, 15);
		}

		public static string GetNoLecturesMessage()
		{
			return StringTable.CachedStrings[1468] ?? StringTable.Decode(1468, 22172, 20);
		}

		public static string GetNoRecipientsMessage()
		{
			return StringTable.CachedStrings[1469] ?? StringTable.Decode(1469, 22192, 22);
		}

		public static string GetNoResultsMessage()
		{
			return StringTable.CachedStrings[1470] ?? StringTable.Decode(1470, 22214, 19);
		}

		public static string GetNoResultsText()
		{
			return StringTable.CachedStrings[1471] ?? StringTable.Decode(1471, 22233, 16);
		}

		public static string GetNoResultsToExportText()
		{
			return StringTable.CachedStrings[1472] ?? StringTable.Decode(1472, 22249, 24);
		}

		public static string GetNoScorecardMessage()
		{
			return StringTable.CachedStrings[1473] ?? StringTable.Decode(1473, 22273, 21);
		}

		public static string GetNoScorecards()
		{
			return StringTable.CachedStrings[1474] ?? StringTable.Decode(1474, 22294, 15);
		}

		public static string GetNoSubjectMessage()
		{
			return StringTable.CachedStrings[1475] ?? StringTable.Decode(1475, 22309, 19);
		}

		public static string GetNoSubjectText()
		{
			return StringTable.CachedStrings[1476] ?? StringTable.Decode(1476, 22328, 16);
		}

		public static string GetNoSubjectsMessage()
		{
			return StringTable.CachedStrings[1477] ?? StringTable.Decode(1477, 22344, 20);
		}

		public static string GetNoTablesText()
		{
			return StringTable.CachedStrings[1478] ?? StringTable.Decode(1478, 22364, 15);
		}

		public static string GetNotOngoing()
		{
			return StringTable.CachedStrings[1479] ?? StringTable.Decode(1479, 22379, 13);
		}

		public static string GetNotPendingMessage()
		{
			return StringTable.CachedStrings[1480] ?? StringTable.Decode(1480, 22392, 20);
		}

		public static string GetNothingAddedText()
		{
			return StringTable.CachedStrings[1481] ?? StringTable.Decode(1481, 22412, 19);
		}

		public static string GetNothingToExportMessage()
		{
			return StringTable.CachedStrings[1482] ?? StringTable.Decode(1482, 22431, 25);
		}

		public static string GetNothingToUpload()
		{
			return StringTable.CachedStrings[1483] ?? StringTable.Decode(1483, 22456, 18);
		}

		public static string GetNoticeName()
		{
			return StringTable.CachedStrings[1484] ?? StringTable.Decode(1484, 22474, 13);
		}

		public static string GetNoticeText()
		{
			return StringTable.CachedStrings[1485] ?? StringTable.Decode(1485, 22487, 13);
		}

		public static string GetNotificationChannel()
		{
			return StringTable.CachedStrings[1486] ?? StringTable.Decode(1486, 22500, 22);
		}

		public static string GetNotificationTypeKey()
		{
			return StringTable.CachedStrings[1487] ?? StringTable.Decode(1487, 22522, 22);
		}

		public static string GetNotificationTypeValue()
		{
			return StringTable.CachedStrings[1488] ?? StringTable.Decode(1488, 22544, 24);
		}

		public static string GetNotificationsTitle()
		{
			return StringTable.CachedStrings[1489] ?? StringTable.Decode(1489, 22568, 21);
		}

		public static string GetObliviousOrder()
		{
			return StringTable.CachedStrings[1490] ?? StringTable.Decode(1490, 22589, 17);
		}

		public static string GetObliviousScore()
		{
			return StringTable.CachedStrings[1491] ?? StringTable.Decode(1491, 22606, 17);
		}

		public static string GetObservableScore()
		{
			return StringTable.CachedStrings[1492] ?? StringTable.Decode(1492, 22623, 18);
		}

		public static string GetOngoingExamKey()
		{
			return StringTable.CachedStrings[1493] ?? StringTable.Decode(1493, 22641, 17);
		}

		public static string GetOngoingKey()
		{
			return StringTable.CachedStrings[1494] ?? StringTable.Decode(1494, 22658, 13);
		}

		public static string GetOngoingTestKey()
		{
			return StringTable.CachedStrings[1495] ?? StringTable.Decode(1495, 22671, 17);
		}

		public static string GetOptionFieldType()
		{
			return StringTable.CachedStrings[1496] ?? StringTable.Decode(1496, 22688, 18);
		}

		public static string GetOriginalScore()
		{
			return StringTable.CachedStrings[1497] ?? StringTable.Decode(1497, 22706, 16);
		}

		public static string GetOutputFileKey()
		{
			return StringTable.OutputKey();
		}

		public static string GetOverallAnalysisText()
		{
			return StringTable.CachedStrings[1499] ?? StringTable.Decode(1499, 22738, 22);
		}

		public static string GetPageController()
		{
			return StringTable.CachedStrings[1500] ?? StringTable.Decode(1500, 22760, 17);
		}

		public static string GetPageExportFailedFormat()
		{
			return StringTable.CachedStrings[1501] ?? StringTable.Decode(1501, 22777, 25);
		}

		public static string GetPageHeaderToken()
		{
			return StringTable.CachedStrings[1502] ?? StringTable.Decode(1502, 22802, 18);
		}

		public static string GetPageRouteName()
		{
			return StringTable.CachedStrings[1503] ?? StringTable.Decode(1503, 22820, 16);
		}

		public static string GetPageRouteTemplate()
		{
			return StringTable.CachedStrings[1504] ?? StringTable.Decode(1504, 22836, 20);
		}

		public static string GetPaperKey()
		{
			return StringTable.CachedStrings[1505] ?? StringTable.Decode(1505, 22856, 11);
		}

		public static string GetPaperNotSubmitted()
		{
			return StringTable.CachedStrings[1506] ?? StringTable.Decode(1506, 22867, 20);
		}

		public static string GetPathTagName()
		{
			return StringTable.CachedStrings[1507] ?? StringTable.Decode(1507, 22887, 14);
		}

		public static string GetPcCategory()
		{
			return StringTable.CachedStrings[1508] ?? StringTable.Decode(1508, 22901, 13);
		}

		public static string GetPcNameKey()
		{
			return StringTable.CachedStrings[1509] ?? StringTable.Decode(1509, 22914, 12);
		}

		public static string GetPdfExportLabel()
		{
			return StringTable.CachedStrings[1510] ?? StringTable.Decode(1510, 22926, 17);
		}

		public static string GetPdfExportTitle()
		{
			return StringTable.CachedStrings[1511] ?? StringTable.Decode(1511, 22943, 17);
		}

		public static string GetPdfExtension()
		{
			return StringTable.CachedStrings[1512] ?? StringTable.Decode(1512, 22960, 15);
		}

		public static string GetPdfFilesText()
		{
			return StringTable.CachedStrings[1513] ?? StringTable.Decode(1513, 22975, 15);
		}

		public static string GetPdfFilesTitle()
		{
			return StringTable.CachedStrings[1514] ?? StringTable.Decode(1514, 22990, 16);
		}

		public static string GetPdfMediaType()
		{
			return StringTable.CachedStrings[1515] ?? StringTable.Decode(1515, 23006, 15);
		}

		public static string GetPdfPagesText()
		{
			return StringTable.CachedStrings[1516] ?? StringTable.Decode(1516, 23021, 15);
		}

		public static string GetPdfPagesTitle()
		{
			return StringTable.CachedStrings[1517] ?? StringTable.Decode(1517, 23036, 16);
		}

		public static string GetPendingKey()
		{
			return StringTable.CachedStrings[1518] ?? StringTable.Decode(1518, 23052, 13);
		}

		public static string GetPhoneLabel()
		{
			return StringTable.CachedStrings[1519] ?? StringTable.Decode(1519, 23065, 13);
		}

		public static string GetPlaceholderHeader()
		{
			return StringTable.CachedStrings[1520] ?? StringTable.Decode(1520, 23078, 20);
		}

		public static string GetPolygonTagName()
		{
			return StringTable.CachedStrings[1521] ?? StringTable.Decode(1521, 23098, 17);
		}

		public static string GetPolylineTagName()
		{
			return StringTable.CachedStrings[1522] ?? StringTable.Decode(1522, 23115, 18);
		}

		public static string GetPreviewLabel()
		{
			return StringTable.CachedStrings[1523] ?? StringTable.Decode(1523, 23133, 15);
		}

		public static string GetPrintText()
		{
			return StringTable.CachedStrings[1524] ?? StringTable.Decode(1524, 23148, 12);
		}

		public static string GetPrintTitle()
		{
			return StringTable.CachedStrings[1525] ?? StringTable.Decode(1525, 23160, 13);
		}

		public static string GetPrintTitleSuffix()
		{
			return StringTable.CachedStrings[1526] ?? StringTable.Decode(1526, 23173, 19);
		}

		public static string GetProgressFormat()
		{
			return StringTable.CachedStrings[1527] ?? StringTable.Decode(1527, 23192, 17);
		}

		public static string GetQualified()
		{
			return StringTable.CachedStrings[1528] ?? StringTable.Decode(1528, 23209, 12);
		}

		public static string GetRadialGradientTagName()
		{
			return StringTable.CachedStrings[1529] ?? StringTable.Decode(1529, 23221, 24);
		}

		public static string GetRangeDateFormat()
		{
			return StringTable.CachedStrings[1530] ?? StringTable.Decode(1530, 23245, 18);
		}

		public static string GetRangeInfix()
		{
			return StringTable.CachedStrings[1531] ?? StringTable.Decode(1531, 23263, 13);
		}

		public static string GetRangePrefix()
		{
			return StringTable.CachedStrings[1532] ?? StringTable.Decode(1532, 23276, 14);
		}

		public static string GetRangeSeparator()
		{
			return StringTable.CachedStrings[1533] ?? StringTable.Decode(1533, 23290, 17);
		}

		public static string GetRecentText()
		{
			return StringTable.CachedStrings[1534] ?? StringTable.Decode(1534, 23307, 13);
		}

		public static string GetRecentTitle()
		{
			return StringTable.CachedStrings[1535] ?? StringTable.Decode(1535, 23320, 14);
		}

		public static string GetRecipientKey()
		{
			return StringTable.CachedStrings[1536] ?? StringTable.Decode(1536, 23334, 15);
		}

		public static string GetRecipientsLabel()
		{
			return StringTable.CachedStrings[1537] ?? StringTable.Decode(1537, 23349, 18);
		}

		public static string GetRectTagName()
		{
			return StringTable.CachedStrings[1538] ?? StringTable.Decode(1538, 23367, 14);
		}

		public static string GetRectangleTagName()
		{
			return StringTable.CachedStrings[1539] ?? StringTable.Decode(1539, 23381, 19);
		}

		public static string GetRedirectUrlFormat()
		{
			return StringTable.CachedStrings[1540] ?? StringTable.Decode(1540, 23400, 20);
		}

		public static string GetRefreshIntervalKey()
		{
			return StringTable.CachedStrings[1541] ?? StringTable.Decode(1541, 23420, 21);
		}

		public static string GetRefreshIntervalUnit()
		{
			return StringTable.CachedStrings[1542] ?? StringTable.Decode(1542, 23441, 22);
		}

		public static string GetRegnoHintText()
		{
			return StringTable.CachedStrings[1543] ?? StringTable.Decode(1543, 23463, 16);
		}

		public static string GetRegnoKey()
		{
			return StringTable.onx();
		}

		public static string GetRegnoMissing()
		{
			return StringTable.CachedStrings[1545] ?? StringTable.Decode(1545, 23490, 15);
		}

		public static string GetRegnoSeparatorPattern()
		{
			return StringTable.CachedStrings[1546] ?? StringTable.Decode(1546, 23505, 24);
		}

		public static string GetRegnoText()
		{
			return StringTable.CachedStrings[1547] ?? StringTable.Decode(1547, 23529, 12);
		}

		public static string GetRegnosKey()
		{
			return StringTable.CachedStrings[1548] ?? StringTable.Decode(1548, 23541, 12);
		}

		public static string GetRegnosLabel()
		{
			return StringTable.CachedStrings[1549] ?? StringTable.Decode(1549, 23553, 14);
		}

		public static string GetReportCellSeparator()
		{
			return StringTable.CachedStrings[1550] ?? StringTable.Decode(1550, 23567, 22);
		}

		public static string GetReportDocumentEnd()
		{
			return StringTable.CachedStrings[1551] ?? StringTable.Decode(1551, 23589, 20);
		}

		public static string GetReportDocumentStart()
		{
			return StringTable.CachedStrings[1552] ?? StringTable.Decode(1552, 23609, 22);
		}

		public static string GetReportHeaderEnd()
		{
			return StringTable.CachedStrings[1553] ?? StringTable.Decode(1553, 23631, 18);
		}

		public static string GetReportHeaderStart()
		{
			return StringTable.CachedStrings[1554] ?? StringTable.Decode(1554, 23649, 20);
		}

		public static string GetReportRowFormat()
		{
			return StringTable.CachedStrings[1555] ?? StringTable.Decode(1555, 23669, 18);
		}

		public static string GetReportStyle()
		{
			return StringTable.CachedStrings[1556] ?? StringTable.Decode(1556, 23687, 14);
		}

		public static string GetReportText()
		{
			return StringTable.CachedStrings[1557] ?? StringTable.Decode(1557, 23701, 13);
		}

		public static string GetReportTitle()
		{
			return StringTable.CachedStrings[1558] ?? StringTable.Decode(1558, 23714, 14);
		}

		public static string GetResetArgument()
		{
			return StringTable.CachedStrings[1559] ?? StringTable.Decode(1559, 23728, 16);
		}

		public static string GetResetTableSql()
		{
			return StringTable.CachedStrings[1560] ?? StringTable.Decode(1560, 23744, 16);
		}

		public static string GetResourceController()
		{
			return StringTable.CachedStrings[1561] ?? StringTable.Decode(1561, 23760, 21);
		}

		public static string GetResourceRequestPath()
		{
			return StringTable.CachedStrings[1562] ?? StringTable.Decode(1562, 23781, 22);
		}

		public static string GetResourceRouteName()
		{
			return StringTable.CachedStrings[1563] ?? StringTable.Decode(1563, 23803, 20);
		}

		public static string GetResourceRouteTemplate()
		{
			return StringTable.CachedStrings[1564] ?? StringTable.Decode(1564, 23823, 24);
		}

		public static string GetRestoreName()
		{
			return StringTable.CachedStrings[1565] ?? StringTable.Decode(1565, 23847, 14);
		}

		public static string GetRestoreText()
		{
			return StringTable.CachedStrings[1566] ?? StringTable.Decode(1566, 23861, 14);
		}

		public static string GetResultAnalysisText()
		{
			return StringTable.CachedStrings[1567] ?? StringTable.Decode(1567, 23875, 21);
		}

		public static string GetResultFieldKey()
		{
			return StringTable.CachedStrings[1568] ?? StringTable.Decode(1568, 23896, 17);
		}

		public static string GetResultFieldValue()
		{
			return StringTable.CachedStrings[1569] ?? StringTable.Decode(1569, 23913, 19);
		}

		public static string GetResultsFileName()
		{
			return StringTable.CachedStrings[1570] ?? StringTable.Decode(1570, 23932, 18);
		}

		public static string GetResultsText()
		{
			return StringTable.CachedStrings[1571] ?? StringTable.Decode(1571, 23950, 14);
		}

		public static string GetResultsTitle()
		{
			return StringTable.CachedStrings[1572] ?? StringTable.Decode(1572, 23964, 15);
		}

		public static string GetRowsFoundFormat()
		{
			return StringTable.CachedStrings[1573] ?? StringTable.Decode(1573, 23979, 18);
		}

		public static string GetRunAsVerb()
		{
			return StringTable.CachedStrings[1574] ?? StringTable.Decode(1574, 23997, 12);
		}

		public static string GetSaveAndroidClientName()
		{
			return StringTable.CachedStrings[1575] ?? StringTable.Decode(1575, 24009, 24);
		}

		public static string GetSaveAndroidClientText()
		{
			return StringTable.CachedStrings[1576] ?? StringTable.Decode(1576, 24033, 24);
		}

		public static string GetSaveBulkSmsAppName()
		{
			return StringTable.CachedStrings[1577] ?? StringTable.Decode(1577, 24057, 21);
		}

		public static string GetSaveBulkSmsAppText()
		{
			return StringTable.CachedStrings[1578] ?? StringTable.Decode(1578, 24078, 21);
		}

		public static string GetSaveClientName()
		{
			return StringTable.CachedStrings[1579] ?? StringTable.Decode(1579, 24099, 17);
		}

		public static string GetSaveClientText()
		{
			return StringTable.CachedStrings[1580] ?? StringTable.Decode(1580, 24116, 17);
		}

		public static string GetSaveContentEditorName()
		{
			return StringTable.CachedStrings[1581] ?? StringTable.Decode(1581, 24133, 24);
		}

		public static string GetSaveContentEditorText()
		{
			return StringTable.CachedStrings[1582] ?? StringTable.Decode(1582, 24157, 24);
		}

		public static string GetSaveDialogTitle()
		{
			return StringTable.CachedStrings[1583] ?? StringTable.Decode(1583, 24181, 18);
		}

		public static string GetSaveFailedMessage()
		{
			return StringTable.CachedStrings[1584] ?? StringTable.Decode(1584, 24199, 20);
		}

		public static string GetSaveLocationLabel()
		{
			return StringTable.CachedStrings[1585] ?? StringTable.Decode(1585, 24219, 20);
		}

		public static string GetSaveMicrosoftDistName()
		{
			return StringTable.CachedStrings[1586] ?? StringTable.Decode(1586, 24239, 24);
		}

		public static string GetSaveMicrosoftDistText()
		{
			return StringTable.CachedStrings[1587] ?? StringTable.Decode(1587, 24263, 24);
		}

		public static string GetSaveText()
		{
			return StringTable.CachedStrings[1588] ?? StringTable.Decode(1588, 24287, 11);
		}

		public static string GetSaveTitlePrefix()
		{
			return StringTable.CachedStrings[1589] ?? StringTable.Decode(1589, 24298, 18);
		}

		public static string GetSaveTitleSuffix()
		{
			return StringTable.CachedStrings[1590] ?? StringTable.Decode(1590, 24316, 18);
		}

		public static string GetSavedMessage()
		{
			return StringTable.CachedStrings[1591] ?? StringTable.Decode(1591, 24334, 15);
		}

		public static string GetScheduleName()
		{
			return StringTable.CachedStrings[1592] ?? StringTable.Decode(1592, 24349, 15);
		}

		public static string GetScheduleText()
		{
			return StringTable.CachedStrings[1593] ?? StringTable.Decode(1593, 24364, 15);
		}

		public static string GetScoreGoKey()
		{
			return StringTable.pfo();
		}

		public static string GetScorecardAccessKey()
		{
			return StringTable.CachedStrings[1595] ?? StringTable.Decode(1595, 24392, 21);
		}

		public static string GetScorecardCsvName()
		{
			return StringTable.CachedStrings[1596] ?? StringTable.Decode(1596, 24413, 19);
		}

		public static string GetScorecardExcelName()
		{
			return StringTable.CachedStrings[1597] ?? StringTable.Decode(1597, 24432, 21);
		}

		public static string GetScorecardFoundMessage()
		{
			return StringTable.CachedStrings[1598] ?? StringTable.Decode(1598, 24453, 24);
		}

		public static string GetScorecardLookupRoute()
		{
			return StringTable.CachedStrings[1599] ?? StringTable.Decode(1599, 24477, 23);
		}

		public static string GetScorecardNotFound()
		{
			return StringTable.CachedStrings[1600] ?? StringTable.Decode(1600, 24500, 20);
		}

		public static string GetScorecardSection()
		{
			return StringTable.ScorecardTitle();
		}

		public static string GetScorecardTemplateName()
		{
			return StringTable.CachedStrings[1602] ?? StringTable.Decode(1602, 24539, 24);
		}

		public static string GetScorecardText()
		{
			return StringTable.CachedStrings[1603] ?? StringTable.Decode(1603, 24563, 16);
		}

		public static string GetScorecardValid()
		{
			return StringTable.CachedStrings[1604] ?? StringTable.Decode(1604, 24579, 17);
		}

		public static string GetSearchText()
		{
			return StringTable.CachedStrings[1605] ?? StringTable.Decode(1605, 24596, 13);
		}

		public static string GetSeasonCaption()
		{
			return StringTable.CachedStrings[1606] ?? StringTable.Decode(1606, 24609, 16);
		}

		public static string GetSeasonLabel()
		{
			return StringTable.CachedStrings[1607] ?? StringTable.Decode(1607, 24625, 14);
		}

		public static string GetSeasonMissing()
		{
			return StringTable.CachedStrings[1608] ?? StringTable.Decode(1608, 24639, 16);
		}

		public static string GetSeasonNotFound()
		{
			return StringTable.CachedStrings[1609] ?? StringTable.Decode(1609, 24655, 17);
		}

		public static string GetSeatNumberKey()
		{
			return StringTable.CachedStrings[1610] ?? StringTable.Decode(1610, 24672, 16);
		}

		public static string GetSegmentsLabel()
		{
			return StringTable.CachedStrings[1611] ?? StringTable.Decode(1611, 24688, 16);
		}

		public static string GetSelectCourseLabel()
		{
			return StringTable.CachedStrings[1612] ?? StringTable.Decode(1612, 24704, 20);
		}

		public static string GetSelectFieldsTitle()
		{
			return StringTable.CachedStrings[1613] ?? StringTable.Decode(1613, 24724, 20);
		}

		public static string GetSelectionHex()
		{
			return StringTable.CachedStrings[1614] ?? StringTable.Decode(1614, 24744, 7);
		}

		public static string GetSendHex()
		{
			return StringTable.CachedStrings[1615] ?? StringTable.Decode(1615, 24751, 7);
		}

		public static string GetSendText()
		{
			return StringTable.CachedStrings[1616] ?? StringTable.Decode(1616, 24758, 11);
		}

		public static string GetSenderKey()
		{
			return StringTable.CachedStrings[1617] ?? StringTable.Decode(1617, 24769, 12);
		}

		public static string GetSenderLabel()
		{
			return StringTable.CachedStrings[1618] ?? StringTable.Decode(1618, 24781, 14);
		}

		public static string GetSendingStatusText()
		{
			return StringTable.CachedStrings[1619] ?? StringTable.Decode(1619, 24795, 20);
		}

		public static string GetSeparatorColorHtml()
		{
			return StringTable.CachedStrings[1620] ?? StringTable.Decode(1620, 24815, 7);
		}

		public static string GetServerUrlFormat()
		{
			return StringTable.CachedStrings[1621] ?? StringTable.Decode(1621, 24822, 18);
		}

		public static string GetSessionCookieName()
		{
			return StringTable.CachedStrings[1622] ?? StringTable.Decode(1622, 24840, 20);
		}

		public static string GetSessionIdKey()
		{
			return StringTable.CachedStrings[1623] ?? StringTable.Decode(1623, 24860, 15);
		}

		public static string GetSettingsCommand()
		{
			return StringTable.CachedStrings[1624] ?? StringTable.Decode(1624, 24875, 18);
		}

		public static string GetSettingsKey()
		{
			return StringTable.CachedStrings[1625] ?? StringTable.Decode(1625, 24893, 14);
		}

		public static string GetSettingsLoadedMessage()
		{
			return StringTable.CachedStrings[1626] ?? StringTable.Decode(1626, 24907, 24);
		}

		public static string GetSettingsSection()
		{
			return StringTable.SettingsTitle();
		}

		public static string GetSimpleTextTagName()
		{
			return StringTable.CachedStrings[1628] ?? StringTable.Decode(1628, 24949, 20);
		}

		public static string GetSitePath()
		{
			return StringTable.CachedStrings[1629] ?? StringTable.Decode(1629, 24969, 11);
		}

		public static string GetSitePathToken()
		{
			return StringTable.CachedStrings[1630] ?? StringTable.Decode(1630, 24980, 16);
		}

		public static string GetSmsPageName()
		{
			return StringTable.CachedStrings[1631] ?? StringTable.Decode(1631, 24996, 14);
		}

		public static string GetSmsText()
		{
			return StringTable.CachedStrings[1632] ?? StringTable.Decode(1632, 25010, 10);
		}

		public static string GetSnapshotKey()
		{
			return StringTable.CachedStrings[1633] ?? StringTable.Decode(1633, 25020, 14);
		}

		public static string GetSortOption1Key()
		{
			return StringTable.CachedStrings[1634] ?? StringTable.Decode(1634, 25034, 17);
		}

		public static string GetSortOption1Text()
		{
			return StringTable.CachedStrings[1635] ?? StringTable.Decode(1635, 25051, 18);
		}

		public static string GetSortOption2Key()
		{
			return StringTable.CachedStrings[1636] ?? StringTable.Decode(1636, 25069, 17);
		}

		public static string GetSortOption2Text()
		{
			return StringTable.CachedStrings[1637] ?? StringTable.Decode(1637, 25086, 18);
		}

		public static string GetSortOption4Key()
		{
			return StringTable.nur();
		}

		public static string GetSortText()
		{
			return StringTable.CachedStrings[1639] ?? StringTable.Decode(1639, 25121, 11);
		}

		public static string GetSourceFileKey()
		{
			return StringTable.SourceKey();
		}

		public static string GetStartCell()
		{
			return StringTable.CachedStrings[1641] ?? StringTable.Decode(1641, 25148, 12);
		}

		public static string GetStartDateCaption()
		{
			return StringTable.CachedStrings[1642] ?? StringTable.Decode(1642, 25160, 19);
		}

		public static string GetStartText()
		{
			return StringTable.CachedStrings[1643] ?? StringTable.Decode(1643, 25179, 12);
		}

		public static string GetStartTimeKey()
		{
			return StringTable.oxb();
		}

		public static string GetStatusKey()
		{
			return StringTable.pij();
		}

		public static string GetStopOnErrorLabel()
		{
			return StringTable.CachedStrings[1646] ?? StringTable.Decode(1646, 25218, 19);
		}

		public static string GetStopTagName()
		{
			return StringTable.CachedStrings[1647] ?? StringTable.Decode(1647, 25237, 14);
		}

		public static string GetStyleSheetTagName()
		{
			return StringTable.CachedStrings[1648] ?? StringTable.Decode(1648, 25251, 20);
		}

		public static string GetStyleType1()
		{
			return StringTable.CachedStrings[1649] ?? StringTable.Decode(1649, 25271, 13);
		}

		public static string GetStyleType2()
		{
			return StringTable.CachedStrings[1650] ?? StringTable.Decode(1650, 25284, 13);
		}

		public static string GetSubject()
		{
			return StringTable.CachedStrings[1651] ?? StringTable.Decode(1651, 25297, 10);
		}

		public static string GetSubjectAnalysisSuffix()
		{
			return StringTable.CachedStrings[1652] ?? StringTable.Decode(1652, 25307, 24);
		}

		public static string GetSubjectAnalysisText()
		{
			return StringTable.CachedStrings[1653] ?? StringTable.Decode(1653, 25331, 22);
		}

		public static string GetSubjectCaption()
		{
			return StringTable.CachedStrings[1654] ?? StringTable.Decode(1654, 25353, 17);
		}

		public static string GetSubjectKey()
		{
			return StringTable.CachedStrings[1655] ?? StringTable.Decode(1655, 25370, 13);
		}

		public static string GetSubjectLabel()
		{
			return StringTable.CachedStrings[1656] ?? StringTable.Decode(1656, 25383, 15);
		}

		public static string GetSubjectMissing()
		{
			return StringTable.CachedStrings[1657] ?? StringTable.Decode(1657, 25398, 17);
		}

		public static string GetSubjectNameKey()
		{
			return StringTable.CachedStrings[1658] ?? StringTable.Decode(1658, 25415, 17);
		}

		public static string GetSubjectNotFound()
		{
			return StringTable.CachedStrings[1659] ?? StringTable.Decode(1659, 25432, 18);
		}

		public static string GetSubjectText()
		{
			return StringTable.CachedStrings[1660] ?? StringTable.Decode(1660, 25450, 14);
		}

		public static string GetSubmitFailed()
		{
			return StringTable.CachedStrings[1661] ?? StringTable.Decode(1661, 25464, 15);
		}

		public static string GetSubmitSucceeded()
		{
			return StringTable.CachedStrings[1662] ?? StringTable.Decode(1662, 25479, 18);
		}

		public static string GetSubmitTestCommand()
		{
			return StringTable.CachedStrings[1663] ?? StringTable.Decode(1663, 25497, 20);
		}

		public static string GetSubmittedKey()
		{
			return StringTable.CachedStrings[1664] ?? StringTable.Decode(1664, 25517, 15);
		}

		public static string GetSubtleBorderHex()
		{
			return StringTable.CachedStrings[1665] ?? StringTable.Decode(1665, 25532, 7);
		}

		public static string GetSuccessKey()
		{
			return StringTable.CachedStrings[1666] ?? StringTable.Decode(1666, 25539, 13);
		}

		public static string GetSummaryTitle()
		{
			return StringTable.CachedStrings[1667] ?? StringTable.Decode(1667, 25552, 15);
		}

		public static string GetSummaryTitlePrefix()
		{
			return StringTable.CachedStrings[1668] ?? StringTable.Decode(1668, 25567, 21);
		}

		public static string GetTableViewText()
		{
			return StringTable.CachedStrings[1669] ?? StringTable.Decode(1669, 25588, 16);
		}

		public static string GetTagPrefix2()
		{
			return StringTable.CachedStrings[1670] ?? StringTable.Decode(1670, 25604, 13);
		}

		public static string GetTemplateLabel()
		{
			return StringTable.CachedStrings[1671] ?? StringTable.Decode(1671, 25617, 16);
		}

		public static string GetTemplateNameLabel()
		{
			return StringTable.CachedStrings[1672] ?? StringTable.Decode(1672, 25633, 20);
		}

		public static string GetTemplatesName()
		{
			return StringTable.CachedStrings[1673] ?? StringTable.Decode(1673, 25653, 16);
		}

		public static string GetTemplatesText()
		{
			return StringTable.CachedStrings[1674] ?? StringTable.Decode(1674, 25669, 16);
		}

		public static string GetTestCategoryTitle()
		{
			return StringTable.CachedStrings[1675] ?? StringTable.Decode(1675, 25685, 20);
		}

		public static string GetTestCodeKey()
		{
			return StringTable.CachedStrings[1676] ?? StringTable.Decode(1676, 25705, 14);
		}

		public static string GetTestCountKey()
		{
			return StringTable.CachedStrings[1677] ?? StringTable.Decode(1677, 25719, 15);
		}

		public static string GetTestCsvName()
		{
			return StringTable.CachedStrings[1678] ?? StringTable.Decode(1678, 25734, 14);
		}

		public static string GetTestExcelName()
		{
			return StringTable.CachedStrings[1679] ?? StringTable.Decode(1679, 25748, 16);
		}

		public static string GetTestKey()
		{
			return StringTable.CachedStrings[1680] ?? StringTable.Decode(1680, 25764, 10);
		}

		public static string GetTestNo()
		{
			return StringTable.CachedStrings[1681] ?? StringTable.Decode(1681, 25774, 9);
		}

		public static string GetTestResultsLabel()
		{
			return StringTable.CachedStrings[1682] ?? StringTable.Decode(1682, 25783, 19);
		}

		public static string GetTestSection()
		{
			return StringTable.GetTestCategoryTitle();
		}

		public static string GetTestSettingsLabel()
		{
			return StringTable.CachedStrings[1684] ?? StringTable.Decode(1684, 25816, 20);
		}

		public static string GetTestTemplateName()
		{
			return StringTable.CachedStrings[1685] ?? StringTable.Decode(1685, 25836, 19);
		}

		public static string GetTestText()
		{
			return StringTable.CachedStrings[1686] ?? StringTable.Decode(1686, 25855, 11);
		}

		public static string GetTestTime()
		{
			return StringTable.CachedStrings[1687] ?? StringTable.Decode(1687, 25866, 11);
		}

		public static string GetTextTagName()
		{
			return StringTable.CachedStrings[1688] ?? StringTable.Decode(1688, 25877, 14);
		}

		public static string GetTimeSeparator()
		{
			return StringTable.CachedStrings[1689] ?? StringTable.Decode(1689, 25891, 16);
		}

		public static string GetTimestampKey()
		{
			return StringTable.CachedStrings[1690] ?? StringTable.Decode(1690, 25907, 15);
		}

		public static string GetTitleSeparator()
		{
			return StringTable.CachedStrings[1691] ?? StringTable.Decode(1691, 25922, 17);
		}

		public static string GetToDateLabel()
		{
			return StringTable.CachedStrings[1692] ?? StringTable.Decode(1692, 25939, 14);
		}

		public static string GetTokenStart()
		{
			return StringTable.CachedStrings[1693] ?? StringTable.Decode(1693, 25953, 13);
		}

		public static string GetToolsName()
		{
			return StringTable.CachedStrings[1694] ?? StringTable.Decode(1694, 25966, 12);
		}

		public static string GetToolsText()
		{
			return StringTable.CachedStrings[1695] ?? StringTable.Decode(1695, 25978, 12);
		}

		public static string GetTotalKey()
		{
			return StringTable.CachedStrings[1696] ?? StringTable.Decode(1696, 25990, 11);
		}

		public static string GetUniqueNameKey()
		{
			return StringTable.CachedStrings[1697] ?? StringTable.Decode(1697, 26001, 16);
		}

		public static string GetUnknownCommandMessage()
		{
			return StringTable.CachedStrings[1698] ?? StringTable.Decode(1698, 26017, 24);
		}

		public static string GetUnknownRegnoMessage()
		{
			return StringTable.CachedStrings[1699] ?? StringTable.Decode(1699, 26041, 22);
		}

		public static string GetUnknownRegnoText()
		{
			return StringTable.CachedStrings[1700] ?? StringTable.Decode(1700, 26063, 19);
		}

		public static string GetUnknownRequestMessage()
		{
			return StringTable.CachedStrings[1701] ?? StringTable.Decode(1701, 26082, 24);
		}

		public static string GetUpdateDateKey()
		{
			return StringTable.CachedStrings[1702] ?? StringTable.Decode(1702, 26106, 16);
		}

		public static string GetUpdatedKey()
		{
			return StringTable.oxc();
		}

		public static string GetUploadFailedMessage()
		{
			return StringTable.CachedStrings[1704] ?? StringTable.Decode(1704, 26135, 22);
		}

		public static string GetUploadPdfRoute()
		{
			return StringTable.CachedStrings[1705] ?? StringTable.Decode(1705, 26157, 17);
		}

		public static string GetUploadSuccessMessage()
		{
			return StringTable.CachedStrings[1706] ?? StringTable.Decode(1706, 26174, 23);
		}

		public static string GetUrlLabel()
		{
			return StringTable.CachedStrings[1707] ?? StringTable.Decode(1707, 26197, 11);
		}

		public static string GetUseTagName()
		{
			return StringTable.CachedStrings[1708] ?? StringTable.Decode(1708, 26208, 13);
		}

		public static string GetValidatePdfRoute()
		{
			return StringTable.CachedStrings[1709] ?? StringTable.Decode(1709, 26221, 19);
		}

		public static string GetValueField()
		{
			return StringTable.CachedStrings[1710] ?? StringTable.Decode(1710, 26240, 13);
		}

		public static string GetVerifiedKey()
		{
			return StringTable.CachedStrings[1711] ?? StringTable.Decode(1711, 26253, 14);
		}

		public static string GetVideoType()
		{
			return StringTable.CachedStrings[1712] ?? StringTable.Decode(1712, 26267, 12);
		}

		public static string GetVirtualClassSection()
		{
			return StringTable.LecturePageTitle();
		}

		public static string GetWarningHex()
		{
			return StringTable.CachedStrings[1714] ?? StringTable.Decode(1714, 26301, 7);
		}

		public static string GetWebCategory()
		{
			return StringTable.CachedStrings[1715] ?? StringTable.Decode(1715, 26308, 14);
		}

		public static string GetWidthAttributeName()
		{
			return StringTable.CachedStrings[1716] ?? StringTable.Decode(1716, 26322, 21);
		}

		public static string GetWorkFailedMessage()
		{
			return StringTable.CachedStrings[1717] ?? StringTable.Decode(1717, 26343, 20);
		}

		public static string GetWrongAccessCodeMessage()
		{
			return StringTable.CachedStrings[1718] ?? StringTable.Decode(1718, 26363, 25);
		}

		public static string GetXAttributeName()
		{
			return StringTable.CachedStrings[1719] ?? StringTable.Decode(1719, 26388, 17);
		}

		public static string GetXlsxExtension()
		{
			return StringTable.CachedStrings[1720] ?? StringTable.Decode(1720, 26405, 16);
		}

		public static string GetXmlExtension()
		{
			return StringTable.CachedStrings[1721] ?? StringTable.Decode(1721, 26421, 15);
		}

		public static string GetYAttributeName()
		{
			return StringTable.CachedStrings[1722] ?? StringTable.Decode(1722, 26436, 17);
		}

		public static string GroupFilterText()
		{
			return StringTable.CachedStrings[1723] ?? StringTable.Decode(1723, 26453, 15);
		}

		public static string GroupHeader()
		{
			return StringTable.CachedStrings[1724] ?? StringTable.Decode(1724, 26468, 11);
		}

		public static string GroupKey()
		{
			return StringTable.CachedStrings[1725] ?? StringTable.Decode(1725, 26479, 8);
		}

		public static string GroupLabel()
		{
			return StringTable.CachedStrings[1726] ?? StringTable.Decode(1726, 26487, 10);
		}

		public static string GroupRowFormat()
		{
			return StringTable.CachedStrings[1727] ?? StringTable.Decode(1727, 26497, 14);
		}

		public static string GroupSuffix()
		{
			return StringTable.CachedStrings[1728] ?? StringTable.Decode(1728, 26511, 11);
		}

		public static string GroupTableHeader01()
		{
			return StringTable.CachedStrings[1729] ?? StringTable.Decode(1729, 26522, 18);
		}

		public static string GroupTableHeader02()
		{
			return StringTable.CachedStrings[1730] ?? StringTable.Decode(1730, 26540, 18);
		}

		public static string GroupTableHeader03()
		{
			return StringTable.CachedStrings[1731] ?? StringTable.Decode(1731, 26558, 18);
		}

		public static string GroupsKey()
		{
			return StringTable.CachedStrings[1732] ?? StringTable.Decode(1732, 26576, 9);
		}

		public static string HeadcountKey()
		{
			return StringTable.ToDateKey();
		}

		public static string HeaderLine01()
		{
			return StringTable.CachedStrings[1734] ?? StringTable.Decode(1734, 26597, 12);
		}

		public static string HeaderLine02()
		{
			return StringTable.CachedStrings[1735] ?? StringTable.Decode(1735, 26609, 12);
		}

		public static string HeaderLine03()
		{
			return StringTable.CachedStrings[1736] ?? StringTable.Decode(1736, 26621, 12);
		}

		public static string HeaderLine04()
		{
			return StringTable.CachedStrings[1737] ?? StringTable.Decode(1737, 26633, 12);
		}

		public static string HeaderLine05()
		{
			return StringTable.CachedStrings[1738] ?? StringTable.Decode(1738, 26645, 12);
		}

		public static string HeaderLine06()
		{
			return StringTable.CachedStrings[1739] ?? StringTable.Decode(1739, 26657, 12);
		}

		public static string HeaderLine07()
		{
			return StringTable.CachedStrings[1740] ?? StringTable.Decode(1740, 26669, 12);
		}

		public static string HeaderLine08()
		{
			return StringTable.CachedStrings[1741] ?? StringTable.Decode(1741, 26681, 12);
		}

		public static string HeaderLine09()
		{
			return StringTable.CachedStrings[1742] ?? StringTable.Decode(1742, 26693, 12);
		}

		public static string HeaderLine10()
		{
			return StringTable.CachedStrings[1743] ?? StringTable.Decode(1743, 26705, 12);
		}

		public static string HeaderLine11()
		{
			return StringTable.CachedStrings[1744] ?? StringTable.Decode(1744, 26717, 12);
		}

		public static string HeaderLine12()
		{
			return StringTable.CachedStrings[1745] ?? StringTable.Decode(1745, 26729, 12);
		}

		public static string HeaderLine13()
		{
			return StringTable.CachedStrings[1746] ?? StringTable.Decode(1746, 26741, 12);
		}

		public static string HeaderLine14()
		{
			return StringTable.CachedStrings[1747] ?? StringTable.Decode(1747, 26753, 12);
		}

		public static string HeaderLine15()
		{
			return StringTable.CachedStrings[1748] ?? StringTable.Decode(1748, 26765, 12);
		}

		public static string HeaderLine16()
		{
			return StringTable.CachedStrings[1749] ?? StringTable.Decode(1749, 26777, 12);
		}

		public static string HeaderLine17()
		{
			return StringTable.CachedStrings[1750] ?? StringTable.Decode(1750, 26789, 12);
		}

		public static string HeaderLine18()
		{
			return StringTable.CachedStrings[1751] ?? StringTable.Decode(1751, 26801, 12);
		}

		public static string HeaderLine19()
		{
			return StringTable.CachedStrings[1752] ?? StringTable.Decode(1752, 26813, 12);
		}

		public static string HeaderLine20()
		{
			return StringTable.CachedStrings[1753] ?? StringTable.Decode(1753, 26825, 12);
		}

		public static string HeaderLine21()
		{
			return StringTable.CachedStrings[1754] ?? StringTable.Decode(1754, 26837, 12);
		}

		public static string HeaderLine22()
		{
			return StringTable.CachedStrings[1755] ?? StringTable.Decode(1755, 26849, 12);
		}

		public static string HeaderLine23()
		{
			return StringTable.CachedStrings[1756] ?? StringTable.Decode(1756, 26861, 12);
		}

		public static string HeaderLine24()
		{
			return StringTable.CachedStrings[1757] ?? StringTable.Decode(1757, 26873, 12);
		}

		public static string HeaderLine25()
		{
			return StringTable.CachedStrings[1758] ?? StringTable.Decode(1758, 26885, 12);
		}

		public static string HeaderLine26()
		{
			return StringTable.CachedStrings[1759] ?? StringTable.Decode(1759, 26897, 12);
		}

		public static string HelpPageTitle()
		{
			return StringTable.CachedStrings[1760] ?? StringTable.Decode(1760, 26909, 13);
		}

		public static string HintCaption()
		{
			return StringTable.CachedStrings[1761] ?? StringTable.Decode(1761, 26922, 11);
		}

		public static string HintNote()
		{
			return StringTable.CachedStrings[1762] ?? StringTable.Decode(1762, 26933, 8);
		}

		public static string HomeName()
		{
			return StringTable.CachedStrings[1763] ?? StringTable.Decode(1763, 26941, 8);
		}

		public static string HtmlEnd()
		{
			return StringTable.CachedStrings[1764] ?? StringTable.Decode(1764, 26949, 7);
		}

		public static string IdleChoice()
		{
			return StringTable.CachedStrings[1765] ?? StringTable.Decode(1765, 26956, 10);
		}

		public static string IdleStatusText()
		{
			return StringTable.CachedStrings[1766] ?? StringTable.Decode(1766, 26966, 14);
		}

		public static string ImportAbortedSuffix()
		{
			return StringTable.CachedStrings[1767] ?? StringTable.Decode(1767, 26980, 19);
		}

		public static string ImportCandidatesTitle()
		{
			return StringTable.CachedStrings[1768] ?? StringTable.Decode(1768, 26999, 21);
		}

		public static string ImportCsvText()
		{
			return StringTable.CachedStrings[1769] ?? StringTable.Decode(1769, 27020, 13);
		}

		public static string ImportDialogTitle()
		{
			return StringTable.CachedStrings[1770] ?? StringTable.Decode(1770, 27033, 17);
		}

		public static string ImportResultTitle()
		{
			return StringTable.CachedStrings[1771] ?? StringTable.Decode(1771, 27050, 17);
		}

		public static string ImportRowsTitle()
		{
			return StringTable.CachedStrings[1772] ?? StringTable.Decode(1772, 27067, 15);
		}

		public static string ImportTableText()
		{
			return StringTable.CachedStrings[1773] ?? StringTable.Decode(1773, 27082, 15);
		}

		public static string ImportText()
		{
			return StringTable.CachedStrings[1774] ?? StringTable.Decode(1774, 27097, 10);
		}

		public static string ImportXlsText()
		{
			return StringTable.CachedStrings[1775] ?? StringTable.Decode(1775, 27107, 13);
		}

		public static string ImportingText()
		{
			return StringTable.CachedStrings[1776] ?? StringTable.Decode(1776, 27120, 13);
		}

		public static string IncludeDetailsCaption()
		{
			return StringTable.CachedStrings[1777] ?? StringTable.Decode(1777, 27133, 21);
		}

		public static string IncludeUserColumnName()
		{
			return StringTable.CachedStrings[1778] ?? StringTable.Decode(1778, 27154, 21);
		}

		public static string InitialWindowState()
		{
			return StringTable.CachedStrings[1779] ?? StringTable.Decode(1779, 27175, 18);
		}

		public static string InstantBuy()
		{
			return StringTable.CachedStrings[1780] ?? StringTable.Decode(1780, 27193, 10);
		}

		public static string InsufficientDataMessage()
		{
			return StringTable.CachedStrings[1781] ?? StringTable.Decode(1781, 27203, 23);
		}

		public static string IntervalOption1()
		{
			return StringTable.CachedStrings[1782] ?? StringTable.Decode(1782, 27226, 4);
		}

		public static string IntervalOption10()
		{
			return StringTable.CachedStrings[1783] ?? StringTable.Decode(1783, 27230, 4);
		}

		public static string IntervalOption11()
		{
			return StringTable.CachedStrings[1784] ?? StringTable.Decode(1784, 27234, 4);
		}

		public static string IntervalOption12()
		{
			return StringTable.CachedStrings[1785] ?? StringTable.Decode(1785, 27238, 4);
		}

		public static string IntervalOption3()
		{
			return StringTable.CachedStrings[1786] ?? StringTable.Decode(1786, 27242, 4);
		}

		public static string IntervalOption4()
		{
			return StringTable.CachedStrings[1787] ?? StringTable.Decode(1787, 27246, 4);
		}

		public static string IntervalOption5()
		{
			return StringTable.CachedStrings[1788] ?? StringTable.Decode(1788, 27250, 4);
		}

		public static string IntervalOption6()
		{
			return StringTable.CachedStrings[1789] ?? StringTable.Decode(1789, 27254, 4);
		}

		public static string IntervalOption7()
		{
			return StringTable.CachedStrings[1790] ?? StringTable.Decode(1790, 27258, 4);
		}

		public static string IntervalOption8()
		{
			return StringTable.CachedStrings[1791] ?? StringTable.Decode(1791, 27262, 4);
		}

		public static string IntervalOption9()
		{
			return StringTable.CachedStrings[1792] ?? StringTable.Decode(1792, 27266, 4);
		}

		public static string InvalidClientFileMessage()
		{
			return StringTable.CachedStrings[1793] ?? StringTable.Decode(1793, 27270, 24);
		}

		public static string InvalidPointListMessage()
		{
			return StringTable.CachedStrings[1794] ?? StringTable.Decode(1794, 27294, 23);
		}

		public static string IpPart()
		{
			return StringTable.CachedStrings[1795] ?? StringTable.Decode(1795, 27317, 6);
		}

		public static string ItemCountKey()
		{
			return StringTable.CachedStrings[1796] ?? StringTable.Decode(1796, 27323, 12);
		}

		public static string ItemLabelKey()
		{
			return StringTable.CachedStrings[1797] ?? StringTable.Decode(1797, 27335, 12);
		}

		public static string ItemNameKey()
		{
			return StringTable.CachedStrings[1798] ?? StringTable.Decode(1798, 27347, 11);
		}

		public static string ItemNumber()
		{
			return StringTable.CachedStrings[1799] ?? StringTable.Decode(1799, 27358, 10);
		}

		public static string ItemsKey()
		{
			return StringTable.CachedStrings[1800] ?? StringTable.Decode(1800, 27368, 8);
		}

		public static string LabelCellEnd()
		{
			return StringTable.CachedStrings[1801] ?? StringTable.Decode(1801, 27376, 12);
		}

		public static string LabelCellStart()
		{
			return StringTable.CachedStrings[1802] ?? StringTable.Decode(1802, 27388, 14);
		}

		public static string LabelKey()
		{
			return StringTable.CachedStrings[1803] ?? StringTable.Decode(1803, 27402, 8);
		}

		public static string LabelStripText()
		{
			return StringTable.CachedStrings[1804] ?? StringTable.Decode(1804, 27410, 14);
		}

		public static string LastLaunchSettingKey()
		{
			return StringTable.CachedStrings[1805] ?? StringTable.Decode(1805, 27424, 20);
		}

		public static string LastNotifySettingKey()
		{
			return StringTable.CachedStrings[1806] ?? StringTable.Decode(1806, 27444, 20);
		}

		public static string LastServNotifySettingKey()
		{
			return StringTable.CachedStrings[1807] ?? StringTable.Decode(1807, 27464, 24);
		}

		public static string LatestMark()
		{
			return StringTable.CachedStrings[1808] ?? StringTable.Decode(1808, 27488, 10);
		}

		public static string LectureActivityTableName()
		{
			return StringTable.CachedStrings[1809] ?? StringTable.Decode(1809, 27498, 24);
		}

		public static string LectureCsvTemplateName()
		{
			return StringTable.CachedStrings[1810] ?? StringTable.Decode(1810, 27522, 22);
		}

		public static string LectureExcelTemplateName()
		{
			return StringTable.CachedStrings[1811] ?? StringTable.Decode(1811, 27544, 24);
		}

		public static string LecturePageTitle()
		{
			return StringTable.CachedStrings[1812] ?? StringTable.Decode(1812, 27568, 16);
		}

		public static string LectureTabTitle()
		{
			return StringTable.CachedStrings[1813] ?? StringTable.Decode(1813, 27584, 15);
		}

		public static string LectureTableName()
		{
			return StringTable.CachedStrings[1814] ?? StringTable.Decode(1814, 27599, 16);
		}

		public static string LectureTestTableName()
		{
			return StringTable.CachedStrings[1815] ?? StringTable.Decode(1815, 27615, 20);
		}

		public static string LectureTitle()
		{
			return StringTable.LecturePageTitle();
		}

		public static string LectureValidMessage()
		{
			return StringTable.CachedStrings[1817] ?? StringTable.Decode(1817, 27647, 19);
		}

		public static string LecturesKey()
		{
			return StringTable.CachedStrings[1818] ?? StringTable.Decode(1818, 27666, 11);
		}

		public static string LecturesUpdatedSuffix()
		{
			return StringTable.CachedStrings[1819] ?? StringTable.Decode(1819, 27677, 21);
		}

		public static string LedgerSessions()
		{
			return StringTable.CachedStrings[1820] ?? StringTable.Decode(1820, 27698, 14);
		}

		public static string LicenseSessions()
		{
			return StringTable.CachedStrings[1821] ?? StringTable.Decode(1821, 27712, 15);
		}

		public static string LicenseText()
		{
			return StringTable.CachedStrings[1822] ?? StringTable.Decode(1822, 27727, 11);
		}

		public static string LicenseTitle()
		{
			return StringTable.phw();
		}

		public static string LicensesKey()
		{
			return StringTable.CachedStrings[1824] ?? StringTable.Decode(1824, 27750, 11);
		}

		public static string ListCorrectableTestsRequest()
		{
			return StringTable.CachedStrings[1825] ?? StringTable.Decode(1825, 27761, 27);
		}

		public static string LoadErrorTitle()
		{
			return StringTable.CachedStrings[1826] ?? StringTable.Decode(1826, 27788, 14);
		}

		public static string LoadTestsFailedMessage()
		{
			return StringTable.CachedStrings[1827] ?? StringTable.Decode(1827, 27802, 22);
		}

		public static string LoadingTestsStatus()
		{
			return StringTable.CachedStrings[1828] ?? StringTable.Decode(1828, 27824, 18);
		}

		public static string LogName()
		{
			return StringTable.CachedStrings[1829] ?? StringTable.Decode(1829, 27842, 7);
		}

		public static string LogSupStart()
		{
			return StringTable.CachedStrings[1830] ?? StringTable.Decode(1830, 27849, 11);
		}

		public static string LogoutText()
		{
			return StringTable.CachedStrings[1831] ?? StringTable.Decode(1831, 27860, 10);
		}

		public static string MalpracticeCount()
		{
			return StringTable.CachedStrings[1832] ?? StringTable.Decode(1832, 27870, 16);
		}

		public static string ManageTitle()
		{
			return StringTable.qhc();
		}

		public static string MatrixSeparator()
		{
			return StringTable.CachedStrings[1834] ?? StringTable.Decode(1834, 27897, 15);
		}

		public static string MaxSelectionsMessage()
		{
			return StringTable.CachedStrings[1835] ?? StringTable.Decode(1835, 27912, 20);
		}

		public static string MaxTotalKey()
		{
			return StringTable.CachedStrings[1836] ?? StringTable.Decode(1836, 27932, 11);
		}

		public static string MaximumScoreCaption()
		{
			return StringTable.CachedStrings[1837] ?? StringTable.Decode(1837, 27943, 19);
		}

		public static string MeanLabel()
		{
			return StringTable.CachedStrings[1838] ?? StringTable.Decode(1838, 27962, 9);
		}

		public static string MedianLabel()
		{
			return StringTable.CachedStrings[1839] ?? StringTable.Decode(1839, 27971, 11);
		}

		public static string Memo()
		{
			return StringTable.CachedStrings[1840] ?? StringTable.Decode(1840, 27982, 4);
		}

		public static string MessageWindowText()
		{
			return StringTable.CachedStrings[1841] ?? StringTable.Decode(1841, 27986, 17);
		}

		public static string MinSelectionsMessage()
		{
			return StringTable.CachedStrings[1842] ?? StringTable.Decode(1842, 28003, 20);
		}

		public static string MinTimeToSubmitName()
		{
			return StringTable.CachedStrings[1843] ?? StringTable.Decode(1843, 28023, 19);
		}

		public static string MinimumScoreCaption()
		{
			return StringTable.CachedStrings[1844] ?? StringTable.Decode(1844, 28042, 19);
		}

		public static string MinutesKey()
		{
			return StringTable.CachedStrings[1845] ?? StringTable.Decode(1845, 28061, 10);
		}

		public static string MissingContentCodeFormat()
		{
			return StringTable.CachedStrings[1846] ?? StringTable.Decode(1846, 28071, 24);
		}

		public static string MissingContentNotice()
		{
			return StringTable.CachedStrings[1847] ?? StringTable.Decode(1847, 28095, 20);
		}

		public static string MissingContentTitle()
		{
			return StringTable.CachedStrings[1848] ?? StringTable.Decode(1848, 28115, 19);
		}

		public static string MissingRegnoFormat()
		{
			return StringTable.CachedStrings[1849] ?? StringTable.Decode(1849, 28134, 18);
		}

		public static string MissingSubjectFormat()
		{
			return StringTable.CachedStrings[1850] ?? StringTable.Decode(1850, 28152, 20);
		}

		public static string ModeKey()
		{
			return StringTable.CachedStrings[1851] ?? StringTable.Decode(1851, 28172, 7);
		}

		public static string ModeLabel()
		{
			return StringTable.CachedStrings[1852] ?? StringTable.Decode(1852, 28179, 9);
		}

		public static string ModeName()
		{
			return StringTable.CachedStrings[1853] ?? StringTable.Decode(1853, 28188, 8);
		}

		public static string ModuleKey()
		{
			return StringTable.qhc();
		}

		public static string MultipleQuestion()
		{
			return StringTable.CachedStrings[1855] ?? StringTable.Decode(1855, 28205, 16);
		}

		public static string NameKey()
		{
			return StringTable.CachedStrings[1856] ?? StringTable.Decode(1856, 28221, 7);
		}

		public static string NameLabel()
		{
			return StringTable.CachedStrings[1857] ?? StringTable.Decode(1857, 28228, 9);
		}

		public static string NameSortKey()
		{
			return StringTable.CachedStrings[1858] ?? StringTable.Decode(1858, 28237, 11);
		}

		public static string NegativeMarkKey()
		{
			return StringTable.CachedStrings[1859] ?? StringTable.Decode(1859, 28248, 15);
		}

		public static string NegativeMarkName()
		{
			return StringTable.CachedStrings[1860] ?? StringTable.Decode(1860, 28263, 16);
		}

		public static string NegativeNumberSeparator()
		{
			return StringTable.CachedStrings[1861] ?? StringTable.Decode(1861, 28279, 23);
		}

		public static string NextButton()
		{
			return StringTable.CachedStrings[1862] ?? StringTable.Decode(1862, 28302, 10);
		}

		public static string No()
		{
			return StringTable.CachedStrings[1863] ?? StringTable.Decode(1863, 28312, 2);
		}

		public static string NoCapturesMessage()
		{
			return StringTable.CachedStrings[1864] ?? StringTable.Decode(1864, 28314, 17);
		}

		public static string NoCodesMessage()
		{
			return StringTable.CachedStrings[1865] ?? StringTable.Decode(1865, 28331, 14);
		}

		public static string NoContentMessage()
		{
			return StringTable.CachedStrings[1866] ?? StringTable.Decode(1866, 28345, 16);
		}

		public static string NoDataMessage()
		{
			return StringTable.CachedStrings[1867] ?? StringTable.Decode(1867, 28361, 13);
		}

		public static string NoEmailMessage()
		{
			return StringTable.CachedStrings[1868] ?? StringTable.Decode(1868, 28374, 14);
		}

		public static string NoGroupsMessage()
		{
			return StringTable.CachedStrings[1869] ?? StringTable.Decode(1869, 28388, 15);
		}

		public static string NoLecturesToDeleteMessage()
		{
			return StringTable.CachedStrings[1870] ?? StringTable.Decode(1870, 28403, 25);
		}

		public static string NoLecturesToExportMessage()
		{
			return StringTable.CachedStrings[1871] ?? StringTable.Decode(1871, 28428, 25);
		}

		public static string NoMarkType()
		{
			return StringTable.CachedStrings[1872] ?? StringTable.Decode(1872, 28453, 10);
		}

		public static string NoPhoneMessage()
		{
			return StringTable.CachedStrings[1873] ?? StringTable.Decode(1873, 28463, 14);
		}

		public static string NoRecipientsMessage()
		{
			return StringTable.CachedStrings[1874] ?? StringTable.Decode(1874, 28477, 19);
		}

		public static string NoRecordsMessage()
		{
			return StringTable.CachedStrings[1875] ?? StringTable.Decode(1875, 28496, 16);
		}

		public static string NoRegnoMessage()
		{
			return StringTable.CachedStrings[1876] ?? StringTable.Decode(1876, 28512, 14);
		}

		public static string NoReportMessage()
		{
			return StringTable.CachedStrings[1877] ?? StringTable.Decode(1877, 28526, 15);
		}

		public static string NoResultsMessage()
		{
			return StringTable.CachedStrings[1878] ?? StringTable.Decode(1878, 28541, 16);
		}

		public static string NoResultsTitle()
		{
			return StringTable.CachedStrings[1879] ?? StringTable.Decode(1879, 28557, 14);
		}

		public static string NoRowsMessage()
		{
			return StringTable.CachedStrings[1880] ?? StringTable.Decode(1880, 28571, 13);
		}

		public static string NoSessionsMessage()
		{
			return StringTable.CachedStrings[1881] ?? StringTable.Decode(1881, 28584, 17);
		}

		public static string NoSmsTemplateMessage()
		{
			return StringTable.CachedStrings[1882] ?? StringTable.Decode(1882, 28601, 20);
		}

		public static string NoTestFoundMessage()
		{
			return StringTable.CachedStrings[1883] ?? StringTable.Decode(1883, 28621, 18);
		}

		public static string NoTestsMessage()
		{
			return StringTable.CachedStrings[1884] ?? StringTable.Decode(1884, 28639, 14);
		}

		public static string NotStartedMessage()
		{
			return StringTable.CachedStrings[1885] ?? StringTable.Decode(1885, 28653, 17);
		}

		public static string NoteKey()
		{
			return StringTable.CachedStrings[1886] ?? StringTable.Decode(1886, 28670, 7);
		}

		public static string NothingToExportMessage()
		{
			return StringTable.CachedStrings[1887] ?? StringTable.Decode(1887, 28677, 22);
		}

		public static string NothingToSaveMessage()
		{
			return StringTable.CachedStrings[1888] ?? StringTable.Decode(1888, 28699, 20);
		}

		public static string NothingToShowMessage()
		{
			return StringTable.CachedStrings[1889] ?? StringTable.Decode(1889, 28719, 20);
		}

		public static string NoticeCategoryKey()
		{
			return StringTable.CachedStrings[1890] ?? StringTable.Decode(1890, 28739, 17);
		}

		public static string NoticeTypeKey()
		{
			return StringTable.CachedStrings[1891] ?? StringTable.Decode(1891, 28756, 13);
		}

		public static string NotificationsToolTip()
		{
			return StringTable.CachedStrings[1892] ?? StringTable.Decode(1892, 28769, 20);
		}

		public static string NotifyTableName()
		{
			return StringTable.CachedStrings[1893] ?? StringTable.Decode(1893, 28789, 15);
		}

		public static string NumberFormat()
		{
			return StringTable.CachedStrings[1894] ?? StringTable.Decode(1894, 28804, 12);
		}

		public static string NumberKey()
		{
			return StringTable.CachedStrings[1895] ?? StringTable.Decode(1895, 28816, 9);
		}

		public static string NumberPattern()
		{
			return StringTable.CachedStrings[1896] ?? StringTable.Decode(1896, 28825, 13);
		}

		public static string ObjectiveCountPrefix()
		{
			return StringTable.CachedStrings[1897] ?? StringTable.Decode(1897, 28838, 20);
		}

		public static string ObjectiveSetCaption()
		{
			return StringTable.CachedStrings[1898] ?? StringTable.Decode(1898, 28858, 19);
		}

		public static string ObtainableMark()
		{
			return StringTable.CachedStrings[1899] ?? StringTable.Decode(1899, 28877, 14);
		}

		public static string ObtainableMarkKey()
		{
			return StringTable.CachedStrings[1900] ?? StringTable.Decode(1900, 28891, 17);
		}

		public static string ObtainableMarkName()
		{
			return StringTable.CachedStrings[1901] ?? StringTable.Decode(1901, 28908, 18);
		}

		public static string ObtainableMarkType()
		{
			return StringTable.CachedStrings[1902] ?? StringTable.Decode(1902, 28926, 18);
		}

		public static string ObtainableMarkTypeName()
		{
			return StringTable.CachedStrings[1903] ?? StringTable.Decode(1903, 28944, 22);
		}

		public static string OffsetAttribute()
		{
			return StringTable.CachedStrings[1904] ?? StringTable.Decode(1904, 28966, 15);
		}

		public static string OnDevicePart()
		{
			return StringTable.CachedStrings[1905] ?? StringTable.Decode(1905, 28981, 12);
		}

		public static string OpenFileTitle()
		{
			return StringTable.CachedStrings[1906] ?? StringTable.Decode(1906, 28993, 13);
		}

		public static string OutputKey()
		{
			return StringTable.CachedStrings[1907] ?? StringTable.Decode(1907, 29006, 9);
		}

		public static string OverviewTab()
		{
			return StringTable.qhc();
		}

		public static string OwnerKey()
		{
			return StringTable.CachedStrings[1909] ?? StringTable.Decode(1909, 29026, 8);
		}

		public static string OwnerLabel()
		{
			return StringTable.CachedStrings[1910] ?? StringTable.Decode(1910, 29034, 10);
		}

		public static string PageTitle()
		{
			return StringTable.CachedStrings[1911] ?? StringTable.Decode(1911, 29044, 9);
		}

		public static string ParaStart()
		{
			return StringTable.CachedStrings[1912] ?? StringTable.Decode(1912, 29053, 9);
		}

		public static string PartialCaption()
		{
			return StringTable.CachedStrings[1913] ?? StringTable.Decode(1913, 29062, 14);
		}

		public static string PartialNote()
		{
			return StringTable.CachedStrings[1914] ?? StringTable.Decode(1914, 29076, 11);
		}

		public static string PasswordCaption()
		{
			return StringTable.CachedStrings[1915] ?? StringTable.Decode(1915, 29087, 15);
		}

		public static string PasswordHint()
		{
			return StringTable.CachedStrings[1916] ?? StringTable.Decode(1916, 29102, 12);
		}

		public static string PathCommandPattern()
		{
			return StringTable.CachedStrings[1917] ?? StringTable.Decode(1917, 29114, 18);
		}

		public static string PathDataAttribute()
		{
			return StringTable.CachedStrings[1918] ?? StringTable.Decode(1918, 29132, 17);
		}

		public static string PathTagName()
		{
			return StringTable.CachedStrings[1919] ?? StringTable.Decode(1919, 29149, 11);
		}

		public static string PauseText()
		{
			return StringTable.CachedStrings[1920] ?? StringTable.Decode(1920, 29160, 9);
		}

		public static string PenaltiesKey()
		{
			return StringTable.CachedStrings[1921] ?? StringTable.Decode(1921, 29169, 12);
		}

		public static string PenaltyPercentage()
		{
			return StringTable.CachedStrings[1922] ?? StringTable.Decode(1922, 29181, 17);
		}

		public static string PercentPrefix()
		{
			return StringTable.CachedStrings[1923] ?? StringTable.Decode(1923, 29198, 13);
		}

		public static string PercentSuffix()
		{
			return StringTable.CachedStrings[1924] ?? StringTable.Decode(1924, 29211, 13);
		}

		public static string PhoneKey()
		{
			return StringTable.CachedStrings[1925] ?? StringTable.Decode(1925, 29224, 8);
		}

		public static string PlayText()
		{
			return StringTable.CachedStrings[1926] ?? StringTable.Decode(1926, 29232, 8);
		}

		public static string PolygonTagName()
		{
			return StringTable.CachedStrings[1927] ?? StringTable.Decode(1927, 29240, 14);
		}

		public static string PolylineTagName()
		{
			return StringTable.CachedStrings[1928] ?? StringTable.Decode(1928, 29254, 15);
		}

		public static string PostFix()
		{
			return StringTable.CachedStrings[1929] ?? StringTable.Decode(1929, 29269, 7);
		}

		public static string PrepareTestRequest()
		{
			return StringTable.CachedStrings[1930] ?? StringTable.Decode(1930, 29276, 18);
		}

		public static string PrevSessions()
		{
			return StringTable.CachedStrings[1931] ?? StringTable.Decode(1931, 29294, 12);
		}

		public static string PreviewMode()
		{
			return StringTable.CachedStrings[1932] ?? StringTable.Decode(1932, 29306, 11);
		}

		public static string PreviewTitle()
		{
			return StringTable.CachedStrings[1933] ?? StringTable.Decode(1933, 29317, 12);
		}

		public static string PrintReportsText()
		{
			return StringTable.CachedStrings[1934] ?? StringTable.Decode(1934, 29329, 16);
		}

		public static string PrintReportsTitle()
		{
			return StringTable.CachedStrings[1935] ?? StringTable.Decode(1935, 29345, 17);
		}

		public static string Proceed()
		{
			return StringTable.CachedStrings[1936] ?? StringTable.Decode(1936, 29362, 7);
		}

		public static string ProceedText()
		{
			return StringTable.CachedStrings[1937] ?? StringTable.Decode(1937, 29369, 11);
		}

		public static string ProceedToCheckout()
		{
			return StringTable.CachedStrings[1938] ?? StringTable.Decode(1938, 29380, 17);
		}

		public static string ProgressCountLabel()
		{
			return StringTable.CachedStrings[1939] ?? StringTable.Decode(1939, 29397, 18);
		}

		public static string ProgressLabel()
		{
			return StringTable.CachedStrings[1940] ?? StringTable.Decode(1940, 29415, 13);
		}

		public static string ProgressText()
		{
			return StringTable.CachedStrings[1941] ?? StringTable.Decode(1941, 29428, 12);
		}

		public static string QuestionCountCaption()
		{
			return StringTable.CachedStrings[1942] ?? StringTable.Decode(1942, 29440, 20);
		}

		public static string QuestionCountNote()
		{
			return StringTable.CachedStrings[1943] ?? StringTable.Decode(1943, 29460, 17);
		}

		public static string QuestionsLabel()
		{
			return StringTable.CachedStrings[1944] ?? StringTable.Decode(1944, 29477, 14);
		}

		public static string QuickViewKey()
		{
			return StringTable.CachedStrings[1945] ?? StringTable.Decode(1945, 29491, 12);
		}

		public static string QuickViewLevels()
		{
			return StringTable.CachedStrings[1946] ?? StringTable.Decode(1946, 29503, 15);
		}

		public static string QuickViewName()
		{
			return StringTable.CachedStrings[1947] ?? StringTable.Decode(1947, 29518, 13);
		}

		public static string QuickViewNone()
		{
			return StringTable.CachedStrings[1948] ?? StringTable.Decode(1948, 29531, 13);
		}

		public static string QuickViewTopics()
		{
			return StringTable.CachedStrings[1949] ?? StringTable.Decode(1949, 29544, 15);
		}

		public static string RadialGradientTagName()
		{
			return StringTable.CachedStrings[1950] ?? StringTable.Decode(1950, 29559, 21);
		}

		public static string RecentFilter()
		{
			return StringTable.CachedStrings[1951] ?? StringTable.Decode(1951, 29580, 12);
		}

		public static string RecentFilterTitle()
		{
			return StringTable.CachedStrings[1952] ?? StringTable.Decode(1952, 29592, 17);
		}

		public static string RectTagName()
		{
			return StringTable.CachedStrings[1953] ?? StringTable.Decode(1953, 29609, 11);
		}

		public static string RefreshIntervalLabel()
		{
			return StringTable.CachedStrings[1954] ?? StringTable.Decode(1954, 29620, 20);
		}

		public static string RefreshList()
		{
			return StringTable.CachedStrings[1955] ?? StringTable.Decode(1955, 29640, 11);
		}

		public static string RefreshServerGroup()
		{
			return StringTable.CachedStrings[1956] ?? StringTable.Decode(1956, 29651, 18);
		}

		public static string RegNumber()
		{
			return StringTable.CachedStrings[1957] ?? StringTable.Decode(1957, 29669, 9);
		}

		public static string RegnoField()
		{
			return StringTable.CachedStrings[1958] ?? StringTable.Decode(1958, 29678, 10);
		}

		public static string RegnoFilterText()
		{
			return StringTable.CachedStrings[1959] ?? StringTable.Decode(1959, 29688, 15);
		}

		public static string RegnoFilterTitle()
		{
			return StringTable.CachedStrings[1960] ?? StringTable.Decode(1960, 29703, 16);
		}

		public static string RegnoFormat()
		{
			return StringTable.CachedStrings[1961] ?? StringTable.Decode(1961, 29719, 11);
		}

		public static string RegnoFoundMessage()
		{
			return StringTable.CachedStrings[1962] ?? StringTable.Decode(1962, 29730, 17);
		}

		public static string RegnoInputLabel()
		{
			return StringTable.CachedStrings[1963] ?? StringTable.Decode(1963, 29747, 15);
		}

		public static string RegnoKey()
		{
			return StringTable.onx();
		}

		public static string RegnoLabel()
		{
			return StringTable.CachedStrings[1965] ?? StringTable.Decode(1965, 29770, 10);
		}

		public static string RegnoNotFoundMessage()
		{
			return StringTable.CachedStrings[1966] ?? StringTable.Decode(1966, 29780, 20);
		}

		public static string RegnoOptionalHint()
		{
			return StringTable.CachedStrings[1967] ?? StringTable.Decode(1967, 29800, 17);
		}

		public static string RegnoValidationLabel()
		{
			return StringTable.CachedStrings[1968] ?? StringTable.Decode(1968, 29817, 20);
		}

		public static string RegnosKey()
		{
			return StringTable.RegnoKey();
		}

		public static string RegnosLabel()
		{
			return StringTable.CachedStrings[1970] ?? StringTable.Decode(1970, 29846, 11);
		}

		public static string ReleaseDeviceRequest()
		{
			return StringTable.CachedStrings[1971] ?? StringTable.Decode(1971, 29857, 20);
		}

		public static string ReplaceClientPrompt1()
		{
			return StringTable.CachedStrings[1972] ?? StringTable.Decode(1972, 29877, 20);
		}

		public static string ReplaceClientPrompt2()
		{
			return StringTable.CachedStrings[1973] ?? StringTable.Decode(1973, 29897, 20);
		}

		public static string ReplaceClientPrompt3()
		{
			return StringTable.CachedStrings[1974] ?? StringTable.Decode(1974, 29917, 20);
		}

		public static string ReportCountFormat()
		{
			return StringTable.CachedStrings[1975] ?? StringTable.Decode(1975, 29937, 17);
		}

		public static string ReportSettingsText()
		{
			return StringTable.CachedStrings[1976] ?? StringTable.Decode(1976, 29954, 18);
		}

		public static string RequestErrorText()
		{
			return StringTable.CachedStrings[1977] ?? StringTable.Decode(1977, 29972, 16);
		}

		public static string RequestTransactions()
		{
			return StringTable.CachedStrings[1978] ?? StringTable.Decode(1978, 29988, 19);
		}

		public static string RestartAppsText()
		{
			return StringTable.CachedStrings[1979] ?? StringTable.Decode(1979, 30007, 15);
		}

		public static string RestartDevicesText()
		{
			return StringTable.CachedStrings[1980] ?? StringTable.Decode(1980, 30022, 18);
		}

		public static string ResultColumnName()
		{
			return StringTable.CachedStrings[1981] ?? StringTable.Decode(1981, 30040, 16);
		}

		public static string ResultNotFoundMessage()
		{
			return StringTable.CachedStrings[1982] ?? StringTable.Decode(1982, 30056, 21);
		}

		public static string ResultTableName()
		{
			return StringTable.CachedStrings[1983] ?? StringTable.Decode(1983, 30077, 15);
		}

		public static string Retry()
		{
			return StringTable.CachedStrings[1984] ?? StringTable.Decode(1984, 30092, 5);
		}

		public static string RetryText()
		{
			return StringTable.CachedStrings[1985] ?? StringTable.Decode(1985, 30097, 9);
		}

		public static string RowEnd()
		{
			return StringTable.CachedStrings[1986] ?? StringTable.Decode(1986, 30106, 6);
		}

		public static string RowStart()
		{
			return StringTable.CachedStrings[1987] ?? StringTable.Decode(1987, 30112, 8);
		}

		public static string SaveAnswersRequest()
		{
			return StringTable.CachedStrings[1988] ?? StringTable.Decode(1988, 30120, 18);
		}

		public static string SaveCsvTemplateTitle()
		{
			return StringTable.CachedStrings[1989] ?? StringTable.Decode(1989, 30138, 20);
		}

		public static string SaveDialogTitle()
		{
			return StringTable.CachedStrings[1990] ?? StringTable.Decode(1990, 30158, 15);
		}

		public static string SaveErrorMessage()
		{
			return StringTable.CachedStrings[1991] ?? StringTable.Decode(1991, 30173, 16);
		}

		public static string SaveExcelTemplateTitle()
		{
			return StringTable.CachedStrings[1992] ?? StringTable.Decode(1992, 30189, 22);
		}

		public static string SaveFailedMessage()
		{
			return StringTable.CachedStrings[1993] ?? StringTable.Decode(1993, 30211, 17);
		}

		public static string SaveFileTitle()
		{
			return StringTable.CachedStrings[1994] ?? StringTable.Decode(1994, 30228, 13);
		}

		public static string SaveLabel()
		{
			return StringTable.CachedStrings[1995] ?? StringTable.Decode(1995, 30241, 9);
		}

		public static string SaveText()
		{
			return StringTable.CachedStrings[1996] ?? StringTable.Decode(1996, 30250, 8);
		}

		public static string ScientificCalculator()
		{
			return StringTable.CachedStrings[1997] ?? StringTable.Decode(1997, 30258, 20);
		}

		public static string ScoreExportTitle()
		{
			return StringTable.CachedStrings[1998] ?? StringTable.Decode(1998, 30278, 16);
		}

		public static string ScoreFieldLabel()
		{
			return StringTable.CachedStrings[1999] ?? StringTable.Decode(1999, 30294, 15);
		}

		public static string ScoreKey()
		{
			return StringTable.CachedStrings[2000] ?? StringTable.Decode(2000, 30309, 8);
		}

		public static string ScoreLabel()
		{
			return StringTable.CachedStrings[2001] ?? StringTable.Decode(2001, 30317, 10);
		}

		public static string ScoreSeparator()
		{
			return StringTable.CachedStrings[2002] ?? StringTable.Decode(2002, 30327, 14);
		}

		public static string ScorecardCsvTemplateName()
		{
			return StringTable.CachedStrings[2003] ?? StringTable.Decode(2003, 30341, 24);
		}

		public static string ScorecardExcelTemplateName()
		{
			return StringTable.CachedStrings[2004] ?? StringTable.Decode(2004, 30365, 26);
		}

		public static string ScorecardExcludedColumn1()
		{
			return StringTable.CachedStrings[2005] ?? StringTable.Decode(2005, 30391, 24);
		}

		public static string ScorecardExcludedColumn2()
		{
			return StringTable.CachedStrings[2006] ?? StringTable.Decode(2006, 30415, 24);
		}

		public static string ScorecardExcludedColumn3()
		{
			return StringTable.CachedStrings[2007] ?? StringTable.Decode(2007, 30439, 24);
		}

		public static string ScorecardExcludedColumn4()
		{
			return StringTable.CachedStrings[2008] ?? StringTable.Decode(2008, 30463, 24);
		}

		public static string ScorecardExcludedColumn5()
		{
			return StringTable.CachedStrings[2009] ?? StringTable.Decode(2009, 30487, 24);
		}

		public static string ScorecardExcludedColumn6()
		{
			return StringTable.CachedStrings[2010] ?? StringTable.Decode(2010, 30511, 24);
		}

		public static string ScorecardExcludedColumn7()
		{
			return StringTable.CachedStrings[2011] ?? StringTable.Decode(2011, 30535, 24);
		}

		public static string ScorecardExcludedColumn8()
		{
			return StringTable.CachedStrings[2012] ?? StringTable.Decode(2012, 30559, 24);
		}

		public static string ScorecardTableName()
		{
			return StringTable.CachedStrings[2013] ?? StringTable.Decode(2013, 30583, 18);
		}

		public static string ScorecardTitle()
		{
			return StringTable.CachedStrings[2014] ?? StringTable.Decode(2014, 30601, 14);
		}

		public static string SearchButtonText()
		{
			return StringTable.CachedStrings[2015] ?? StringTable.Decode(2015, 30615, 16);
		}

		public static string SearchDialogTitle()
		{
			return StringTable.CachedStrings[2016] ?? StringTable.Decode(2016, 30631, 17);
		}

		public static string SearchFieldCaption()
		{
			return StringTable.CachedStrings[2017] ?? StringTable.Decode(2017, 30648, 18);
		}

		public static string SearchFilterText()
		{
			return StringTable.CachedStrings[2018] ?? StringTable.Decode(2018, 30666, 16);
		}

		public static string SearchKey()
		{
			return StringTable.CachedStrings[2019] ?? StringTable.Decode(2019, 30682, 9);
		}

		public static string SearchResultsLabel()
		{
			return StringTable.CachedStrings[2020] ?? StringTable.Decode(2020, 30691, 18);
		}

		public static string SeatPart()
		{
			return StringTable.CachedStrings[2021] ?? StringTable.Decode(2021, 30709, 8);
		}

		public static string SecondChannelName()
		{
			return StringTable.CachedStrings[2022] ?? StringTable.Decode(2022, 30717, 17);
		}

		public static string SectionEnd()
		{
			return StringTable.CachedStrings[2023] ?? StringTable.Decode(2023, 30734, 10);
		}

		public static string SelectAllText()
		{
			return StringTable.CachedStrings[2024] ?? StringTable.Decode(2024, 30744, 13);
		}

		public static string SelectSubjectsTitle()
		{
			return StringTable.CachedStrings[2025] ?? StringTable.Decode(2025, 30757, 19);
		}

		public static string SelectTipJarLocation()
		{
			return StringTable.CachedStrings[2026] ?? StringTable.Decode(2026, 30776, 20);
		}

		public static string SendButton()
		{
			return StringTable.CachedStrings[2027] ?? StringTable.Decode(2027, 30796, 10);
		}

		public static string SendEmail()
		{
			return StringTable.CachedStrings[2028] ?? StringTable.Decode(2028, 30806, 9);
		}

		public static string SendMenuText()
		{
			return StringTable.CachedStrings[2029] ?? StringTable.Decode(2029, 30815, 12);
		}

		public static string SendMoney()
		{
			return StringTable.CachedStrings[2030] ?? StringTable.Decode(2030, 30827, 9);
		}

		public static string SendSms()
		{
			return StringTable.CachedStrings[2031] ?? StringTable.Decode(2031, 30836, 7);
		}

		public static string SenderKey()
		{
			return StringTable.CachedStrings[2032] ?? StringTable.Decode(2032, 30843, 9);
		}

		public static string ServerFilterLabel()
		{
			return StringTable.CachedStrings[2033] ?? StringTable.Decode(2033, 30852, 17);
		}

		public static string ServerName()
		{
			return StringTable.CachedStrings[2034] ?? StringTable.Decode(2034, 30869, 10);
		}

		public static string ServerPageTitle()
		{
			return StringTable.CachedStrings[2035] ?? StringTable.Decode(2035, 30879, 15);
		}

		public static string ServerSettingsKey()
		{
			return StringTable.CachedStrings[2036] ?? StringTable.Decode(2036, 30894, 17);
		}

		public static string ServerStartingKey()
		{
			return StringTable.CachedStrings[2037] ?? StringTable.Decode(2037, 30911, 17);
		}

		public static string ServerStartingText()
		{
			return StringTable.CachedStrings[2038] ?? StringTable.Decode(2038, 30928, 18);
		}

		public static string ServerToggleText()
		{
			return StringTable.CachedStrings[2039] ?? StringTable.Decode(2039, 30946, 16);
		}

		public static string ServerUrlCaption()
		{
			return StringTable.CachedStrings[2040] ?? StringTable.Decode(2040, 30962, 16);
		}

		public static string SessionFilterTitle()
		{
			return StringTable.CachedStrings[2041] ?? StringTable.Decode(2041, 30978, 18);
		}

		public static string SessionKey()
		{
			return StringTable.oxa();
		}

		public static string SessionLabel()
		{
			return StringTable.CachedStrings[2043] ?? StringTable.Decode(2043, 31006, 12);
		}

		public static string SessionTitlePrefix()
		{
			return StringTable.CachedStrings[2044] ?? StringTable.Decode(2044, 31018, 18);
		}

		public static string SessionTitleSuffix()
		{
			return StringTable.CachedStrings[2045] ?? StringTable.Decode(2045, 31036, 18);
		}

		public static string SetsKey()
		{
			return StringTable.CachedStrings[2046] ?? StringTable.Decode(2046, 31054, 7);
		}

		public static string SettingKey1()
		{
			return StringTable.CachedStrings[2047] ?? StringTable.Decode(2047, 31061, 11);
		}

		public static string SettingKey2()
		{
			return StringTable.CachedStrings[2048] ?? StringTable.Decode(2048, 31072, 11);
		}

		public static string SettingKey3()
		{
			return StringTable.CachedStrings[2049] ?? StringTable.Decode(2049, 31083, 11);
		}

		public static string SettingKey4()
		{
			return StringTable.CachedStrings[2050] ?? StringTable.Decode(2050, 31094, 11);
		}

		public static string SettingLabel1()
		{
			return StringTable.CachedStrings[2051] ?? StringTable.Decode(2051, 31105, 13);
		}

		public static string SettingLabel2()
		{
			return StringTable.CachedStrings[2052] ?? StringTable.Decode(2052, 31118, 13);
		}

		public static string SettingLabel3()
		{
			return StringTable.CachedStrings[2053] ?? StringTable.Decode(2053, 31131, 13);
		}

		public static string SettingLabel4()
		{
			return StringTable.CachedStrings[2054] ?? StringTable.Decode(2054, 31144, 13);
		}

		public static string SettingsKey()
		{
			return StringTable.CachedStrings[2055] ?? StringTable.Decode(2055, 31157, 11);
		}

		public static string SettingsPage()
		{
			return StringTable.SettingsTitle();
		}

		public static string SettingsTab()
		{
			return StringTable.ServerPageTitle();
		}

		public static string SettingsTitle()
		{
			return StringTable.CachedStrings[2058] ?? StringTable.Decode(2058, 31191, 13);
		}

		public static string ShowTableText()
		{
			return StringTable.CachedStrings[2059] ?? StringTable.Decode(2059, 31204, 13);
		}

		public static string ShutdownText()
		{
			return StringTable.CachedStrings[2060] ?? StringTable.Decode(2060, 31217, 12);
		}

		public static string SimpleCalculator()
		{
			return StringTable.CachedStrings[2061] ?? StringTable.Decode(2061, 31229, 16);
		}

		public static string SingleMarkType()
		{
			return StringTable.CachedStrings[2062] ?? StringTable.Decode(2062, 31245, 14);
		}

		public static string SingleQuestion()
		{
			return StringTable.CachedStrings[2063] ?? StringTable.Decode(2063, 31259, 14);
		}

		public static string SkewnessLabel()
		{
			return StringTable.CachedStrings[2064] ?? StringTable.Decode(2064, 31273, 13);
		}

		public static string SmsAddedMessage()
		{
			return StringTable.CachedStrings[2065] ?? StringTable.Decode(2065, 31286, 15);
		}

		public static string SmsDeletedMessage()
		{
			return StringTable.CachedStrings[2066] ?? StringTable.Decode(2066, 31301, 17);
		}

		public static string SmsExcludedColumn()
		{
			return StringTable.CachedStrings[2067] ?? StringTable.Decode(2067, 31318, 17);
		}

		public static string SmsExistsMessage()
		{
			return StringTable.CachedStrings[2068] ?? StringTable.Decode(2068, 31335, 16);
		}

		public static string SmsLoadedMessage()
		{
			return StringTable.CachedStrings[2069] ?? StringTable.Decode(2069, 31351, 16);
		}

		public static string SmsMenuText()
		{
			return StringTable.CachedStrings[2070] ?? StringTable.Decode(2070, 31367, 11);
		}

		public static string SmsNotFoundMessage()
		{
			return StringTable.CachedStrings[2071] ?? StringTable.Decode(2071, 31378, 18);
		}

		public static string SmsPageTitle()
		{
			return StringTable.CachedStrings[2072] ?? StringTable.Decode(2072, 31396, 12);
		}

		public static string SmsPreviewCaption()
		{
			return StringTable.CachedStrings[2073] ?? StringTable.Decode(2073, 31408, 17);
		}

		public static string SmsSettingsButton()
		{
			return StringTable.CachedStrings[2074] ?? StringTable.Decode(2074, 31425, 17);
		}

		public static string SmsSummaryFormat()
		{
			return StringTable.CachedStrings[2075] ?? StringTable.Decode(2075, 31442, 16);
		}

		public static string SmsTemplateCaption()
		{
			return StringTable.CachedStrings[2076] ?? StringTable.Decode(2076, 31458, 18);
		}

		public static string SmsTemplatesSection()
		{
			return StringTable.GetSmsPageName();
		}

		public static string SmsTitle()
		{
			return StringTable.CachedStrings[2078] ?? StringTable.Decode(2078, 31495, 8);
		}

		public static string SmsUpdatedMessage()
		{
			return StringTable.CachedStrings[2079] ?? StringTable.Decode(2079, 31503, 17);
		}

		public static string SnapCandidate()
		{
			return StringTable.CachedStrings[2080] ?? StringTable.Decode(2080, 31520, 13);
		}

		public static string SnapCandidateKey()
		{
			return StringTable.CachedStrings[2081] ?? StringTable.Decode(2081, 31533, 16);
		}

		public static string SnapCandidateName()
		{
			return StringTable.CachedStrings[2082] ?? StringTable.Decode(2082, 31549, 17);
		}

		public static string SnapCandidateNo()
		{
			return StringTable.CachedStrings[2083] ?? StringTable.Decode(2083, 31566, 15);
		}

		public static string SnapCandidateYes()
		{
			return StringTable.CachedStrings[2084] ?? StringTable.Decode(2084, 31581, 16);
		}

		public static string SoftLicensesKey()
		{
			return StringTable.CachedStrings[2085] ?? StringTable.Decode(2085, 31597, 15);
		}

		public static string SortButtonText()
		{
			return StringTable.CachedStrings[2086] ?? StringTable.Decode(2086, 31612, 14);
		}

		public static string SortDefaultText()
		{
			return StringTable.CachedStrings[2087] ?? StringTable.Decode(2087, 31626, 15);
		}

		public static string SortDurationText()
		{
			return StringTable.CachedStrings[2088] ?? StringTable.Decode(2088, 31641, 16);
		}

		public static string SortKey1()
		{
			return StringTable.CachedStrings[2089] ?? StringTable.Decode(2089, 31657, 8);
		}

		public static string SortKey2()
		{
			return StringTable.CachedStrings[2090] ?? StringTable.Decode(2090, 31665, 8);
		}

		public static string SortKey4()
		{
			return StringTable.GetNameOrder();
		}

		public static string SortNameText()
		{
			return StringTable.CachedStrings[2092] ?? StringTable.Decode(2092, 31681, 12);
		}

		public static string SortOption1Text()
		{
			return StringTable.CachedStrings[2093] ?? StringTable.Decode(2093, 31693, 15);
		}

		public static string SortOption2Text()
		{
			return StringTable.CachedStrings[2094] ?? StringTable.Decode(2094, 31708, 15);
		}

		public static string SortStatusText()
		{
			return StringTable.CachedStrings[2095] ?? StringTable.Decode(2095, 31723, 14);
		}

		public static string SourceKey()
		{
			return StringTable.CachedStrings[2096] ?? StringTable.Decode(2096, 31737, 9);
		}

		public static string SourceLabel()
		{
			return StringTable.CachedStrings[2097] ?? StringTable.Decode(2097, 31746, 11);
		}

		public static string Spacer()
		{
			return StringTable.CachedStrings[2098] ?? StringTable.Decode(2098, 31757, 6);
		}

		public static string SqrtLatexLeft()
		{
			return StringTable.CachedStrings[2099] ?? StringTable.Decode(2099, 31763, 13);
		}

		public static string SqrtLatexRight()
		{
			return StringTable.CachedStrings[2100] ?? StringTable.Decode(2100, 31776, 14);
		}

		public static string SqrtStart()
		{
			return StringTable.CachedStrings[2101] ?? StringTable.Decode(2101, 31790, 9);
		}

		public static string StartExamRequest()
		{
			return StringTable.CachedStrings[2102] ?? StringTable.Decode(2102, 31799, 16);
		}

		public static string StartTimeKey()
		{
			return StringTable.oxb();
		}

		public static string StartTimestamp()
		{
			return StringTable.CachedStrings[2104] ?? StringTable.Decode(2104, 31827, 14);
		}

		public static string StatsImageName()
		{
			return StringTable.CachedStrings[2105] ?? StringTable.Decode(2105, 31841, 14);
		}

		public static string StatsTitleSuffix()
		{
			return StringTable.CachedStrings[2106] ?? StringTable.Decode(2106, 31855, 16);
		}

		public static string StatusFieldLabel()
		{
			return StringTable.CachedStrings[2107] ?? StringTable.Decode(2107, 31871, 16);
		}

		public static string StatusFilterText()
		{
			return StringTable.CachedStrings[2108] ?? StringTable.Decode(2108, 31887, 16);
		}

		public static string StatusKey()
		{
			return StringTable.CachedStrings[2109] ?? StringTable.Decode(2109, 31903, 9);
		}

		public static string StatusLabel()
		{
			return StringTable.CachedStrings[2110] ?? StringTable.Decode(2110, 31912, 11);
		}

		public static string StatusNoText()
		{
			return StringTable.CachedStrings[2111] ?? StringTable.Decode(2111, 31923, 12);
		}

		public static string StatusPrefix()
		{
			return StringTable.CachedStrings[2112] ?? StringTable.Decode(2112, 31935, 12);
		}

		public static string StatusSortKey()
		{
			return StringTable.CachedStrings[2113] ?? StringTable.Decode(2113, 31947, 13);
		}

		public static string StatusSuffix()
		{
			return StringTable.CachedStrings[2114] ?? StringTable.Decode(2114, 31960, 12);
		}

		public static string StatusYesText()
		{
			return StringTable.CachedStrings[2115] ?? StringTable.Decode(2115, 31972, 13);
		}

		public static string StopTagName()
		{
			return StringTable.CachedStrings[2116] ?? StringTable.Decode(2116, 31985, 11);
		}

		public static string StyleRulePattern()
		{
			return StringTable.CachedStrings[2117] ?? StringTable.Decode(2117, 31996, 16);
		}

		public static string StyleTagName()
		{
			return StringTable.CachedStrings[2118] ?? StringTable.Decode(2118, 32012, 12);
		}

		public static string SubjectCaption()
		{
			return StringTable.CachedStrings[2119] ?? StringTable.Decode(2119, 32024, 14);
		}

		public static string SubjectKey()
		{
			return StringTable.CachedStrings[2120] ?? StringTable.Decode(2120, 32038, 10);
		}

		public static string SubjectTitle()
		{
			return StringTable.CachedStrings[2121] ?? StringTable.Decode(2121, 32048, 12);
		}

		public static string SubjectsKey()
		{
			return StringTable.CachedStrings[2122] ?? StringTable.Decode(2122, 32060, 11);
		}

		public static string SubmitErrorPrefix()
		{
			return StringTable.CachedStrings[2123] ?? StringTable.Decode(2123, 32071, 17);
		}

		public static string SubmitFailedMessage()
		{
			return StringTable.CachedStrings[2124] ?? StringTable.Decode(2124, 32088, 19);
		}

		public static string SubmitSource()
		{
			return StringTable.CachedStrings[2125] ?? StringTable.Decode(2125, 32107, 12);
		}

		public static string SubmitText()
		{
			return StringTable.CachedStrings[2126] ?? StringTable.Decode(2126, 32119, 10);
		}

		public static string SubmittedMessage()
		{
			return StringTable.CachedStrings[2127] ?? StringTable.Decode(2127, 32129, 16);
		}

		public static string SubtitleKey()
		{
			return StringTable.CachedStrings[2128] ?? StringTable.Decode(2128, 32145, 11);
		}

		public static string SubtitleLabel()
		{
			return StringTable.CachedStrings[2129] ?? StringTable.Decode(2129, 32156, 13);
		}

		public static string SummaryDateLabel()
		{
			return StringTable.CachedStrings[2130] ?? StringTable.Decode(2130, 32169, 16);
		}

		public static string SummaryOwnerKey()
		{
			return StringTable.CachedStrings[2131] ?? StringTable.Decode(2131, 32185, 15);
		}

		public static string SummaryOwnerLabel()
		{
			return StringTable.CachedStrings[2132] ?? StringTable.Decode(2132, 32200, 17);
		}

		public static string SummaryScoreKey()
		{
			return StringTable.CachedStrings[2133] ?? StringTable.Decode(2133, 32217, 15);
		}

		public static string SummaryScoreLabel()
		{
			return StringTable.CachedStrings[2134] ?? StringTable.Decode(2134, 32232, 17);
		}

		public static string SummaryTagLabel()
		{
			return StringTable.CachedStrings[2135] ?? StringTable.Decode(2135, 32249, 15);
		}

		public static string SummaryTimestampKey()
		{
			return StringTable.CachedStrings[2136] ?? StringTable.Decode(2136, 32264, 19);
		}

		public static string SupStart()
		{
			return StringTable.CachedStrings[2137] ?? StringTable.Decode(2137, 32283, 8);
		}

		public static string TableHeader01()
		{
			return StringTable.CachedStrings[2138] ?? StringTable.Decode(2138, 32291, 13);
		}

		public static string TableHeader02()
		{
			return StringTable.CachedStrings[2139] ?? StringTable.Decode(2139, 32304, 13);
		}

		public static string TableHeader03()
		{
			return StringTable.CachedStrings[2140] ?? StringTable.Decode(2140, 32317, 13);
		}

		public static string TagKey()
		{
			return StringTable.CachedStrings[2141] ?? StringTable.Decode(2141, 32330, 6);
		}

		public static string TagLabel()
		{
			return StringTable.CachedStrings[2142] ?? StringTable.Decode(2142, 32336, 8);
		}

		public static string TemplateCaption()
		{
			return StringTable.CachedStrings[2143] ?? StringTable.Decode(2143, 32344, 15);
		}

		public static string TestAlreadyPostedMessage()
		{
			return StringTable.CachedStrings[2144] ?? StringTable.Decode(2144, 32359, 24);
		}

		public static string TestCalculator()
		{
			return StringTable.CachedStrings[2145] ?? StringTable.Decode(2145, 32383, 14);
		}

		public static string TestCodeKey()
		{
			return StringTable.CachedStrings[2146] ?? StringTable.Decode(2146, 32397, 11);
		}

		public static string TestCsvTemplateName()
		{
			return StringTable.CachedStrings[2147] ?? StringTable.Decode(2147, 32408, 19);
		}

		public static string TestExcelTemplateName()
		{
			return StringTable.CachedStrings[2148] ?? StringTable.Decode(2148, 32427, 21);
		}

		public static string TestInfoKey()
		{
			return StringTable.CachedStrings[2149] ?? StringTable.Decode(2149, 32448, 11);
		}

		public static string TestOnOtherDeviceMessage()
		{
			return StringTable.CachedStrings[2150] ?? StringTable.Decode(2150, 32459, 24);
		}

		public static string TestQuickView()
		{
			return StringTable.CachedStrings[2151] ?? StringTable.Decode(2151, 32483, 13);
		}

		public static string TestSettings()
		{
			return StringTable.CachedStrings[2152] ?? StringTable.Decode(2152, 32496, 12);
		}

		public static string TestingCaption()
		{
			return StringTable.CachedStrings[2153] ?? StringTable.Decode(2153, 32508, 14);
		}

		public static string TestingFilterLabel()
		{
			return StringTable.CachedStrings[2154] ?? StringTable.Decode(2154, 32522, 18);
		}

		public static string TestingFilterText()
		{
			return StringTable.CachedStrings[2155] ?? StringTable.Decode(2155, 32540, 17);
		}

		public static string TestingKey()
		{
			return StringTable.CachedStrings[2156] ?? StringTable.Decode(2156, 32557, 10);
		}

		public static string TestsKey()
		{
			return StringTable.CachedStrings[2157] ?? StringTable.Decode(2157, 32567, 8);
		}

		public static string TextTagName()
		{
			return StringTable.CachedStrings[2158] ?? StringTable.Decode(2158, 32575, 11);
		}

		public static string TheoryCountPrefix()
		{
			return StringTable.CachedStrings[2159] ?? StringTable.Decode(2159, 32586, 17);
		}

		public static string TheorySetCaption()
		{
			return StringTable.CachedStrings[2160] ?? StringTable.Decode(2160, 32603, 16);
		}

		public static string TimestampKey()
		{
			return StringTable.CachedStrings[2161] ?? StringTable.Decode(2161, 32619, 12);
		}

		public static string TitleKey()
		{
			return StringTable.CachedStrings[2162] ?? StringTable.Decode(2162, 32631, 8);
		}

		public static string TitlePrefix()
		{
			return StringTable.CachedStrings[2163] ?? StringTable.Decode(2163, 32639, 11);
		}

		public static string TitleSeparator()
		{
			return StringTable.CachedStrings[2164] ?? StringTable.Decode(2164, 32650, 14);
		}

		public static string ToDateKey()
		{
			return StringTable.CachedStrings[2165] ?? StringTable.Decode(2165, 32664, 9);
		}

		public static string ToDateLabel()
		{
			return StringTable.CachedStrings[2166] ?? StringTable.Decode(2166, 32673, 11);
		}

		public static string Tooltip()
		{
			return StringTable.CachedStrings[2167] ?? StringTable.Decode(2167, 32684, 7);
		}

		public static string TotalCountPrefix()
		{
			return StringTable.CachedStrings[2168] ?? StringTable.Decode(2168, 32691, 16);
		}

		public static string TotalDevicesCaption()
		{
			return StringTable.CachedStrings[2169] ?? StringTable.Decode(2169, 32707, 19);
		}

		public static string TotalKey()
		{
			return StringTable.CachedStrings[2170] ?? StringTable.Decode(2170, 32726, 8);
		}

		public static string TotalTimeCaption()
		{
			return StringTable.CachedStrings[2171] ?? StringTable.Decode(2171, 32734, 16);
		}

		public static string TotalTimeNote()
		{
			return StringTable.CachedStrings[2172] ?? StringTable.Decode(2172, 32750, 13);
		}

		public static string TransactionType()
		{
			return StringTable.CachedStrings[2173] ?? StringTable.Decode(2173, 32763, 15);
		}

		public static string TransferMemo()
		{
			return StringTable.CachedStrings[2174] ?? StringTable.Decode(2174, 32778, 12);
		}

		public static string TransferTipsFrom()
		{
			return StringTable.CachedStrings[2175] ?? StringTable.Decode(2175, 32790, 16);
		}

		public static string TruncateCandidatesSql()
		{
			return StringTable.CachedStrings[2176] ?? StringTable.Decode(2176, 32806, 21);
		}

		public static string TruncateSmsSql()
		{
			return StringTable.CachedStrings[2177] ?? StringTable.Decode(2177, 32827, 14);
		}

		public static string TryAgain()
		{
			return StringTable.CachedStrings[2178] ?? StringTable.Decode(2178, 32841, 8);
		}

		public static string TypeFilterLabel()
		{
			return StringTable.CachedStrings[2179] ?? StringTable.Decode(2179, 32849, 15);
		}

		public static string UnableToBuy()
		{
			return StringTable.CachedStrings[2180] ?? StringTable.Decode(2180, 32864, 11);
		}

		public static string UnableToListedField()
		{
			return StringTable.CachedStrings[2181] ?? StringTable.Decode(2181, 32875, 19);
		}

		public static string UnansweredCaption()
		{
			return StringTable.CachedStrings[2182] ?? StringTable.Decode(2182, 32894, 17);
		}

		public static string UnansweredNote()
		{
			return StringTable.CachedStrings[2183] ?? StringTable.Decode(2183, 32911, 14);
		}

		public static string UnitKey()
		{
			return StringTable.CachedStrings[2184] ?? StringTable.Decode(2184, 32925, 7);
		}

		public static string UnknownCandidateMessage()
		{
			return StringTable.CachedStrings[2185] ?? StringTable.Decode(2185, 32932, 23);
		}

		public static string UnknownContentCodeFormat()
		{
			return StringTable.CachedStrings[2186] ?? StringTable.Decode(2186, 32955, 24);
		}

		public static string UnknownRegnoFormat()
		{
			return StringTable.CachedStrings[2187] ?? StringTable.Decode(2187, 32979, 18);
		}

		public static string UnknownSubjectFormat()
		{
			return StringTable.CachedStrings[2188] ?? StringTable.Decode(2188, 32997, 20);
		}

		public static string UnlockedSuffix()
		{
			return StringTable.CachedStrings[2189] ?? StringTable.Decode(2189, 33017, 14);
		}

		public static string UnrelatedRequestMessage()
		{
			return StringTable.CachedStrings[2190] ?? StringTable.Decode(2190, 33031, 23);
		}

		public static string UpcomingLabel()
		{
			return StringTable.CachedStrings[2191] ?? StringTable.Decode(2191, 33054, 13);
		}

		public static string UpdatesAppliedMessage()
		{
			return StringTable.CachedStrings[2192] ?? StringTable.Decode(2192, 33067, 21);
		}

		public static string UploadClientTitle()
		{
			return StringTable.CachedStrings[2193] ?? StringTable.Decode(2193, 33088, 17);
		}

		public static string UploadPhotoCaption()
		{
			return StringTable.CachedStrings[2194] ?? StringTable.Decode(2194, 33105, 18);
		}

		public static string UploadSummaryFormat()
		{
			return StringTable.CachedStrings[2195] ?? StringTable.Decode(2195, 33123, 19);
		}

		public static string UploadTitle()
		{
			return StringTable.CachedStrings[2196] ?? StringTable.Decode(2196, 33142, 11);
		}

		public static string Url()
		{
			return StringTable.CachedStrings[2197] ?? StringTable.Decode(2197, 33153, 3);
		}

		public static string UseTagName()
		{
			return StringTable.CachedStrings[2198] ?? StringTable.Decode(2198, 33156, 10);
		}

		public static string UserSpaceOnUse()
		{
			return StringTable.CachedStrings[2199] ?? StringTable.Decode(2199, 33166, 14);
		}

		public static string ValidationPassedMessage()
		{
			return StringTable.CachedStrings[2200] ?? StringTable.Decode(2200, 33180, 23);
		}

		public static string ValueKey()
		{
			return StringTable.CachedStrings[2201] ?? StringTable.Decode(2201, 33203, 8);
		}

		public static string ValueSuffix()
		{
			return StringTable.CachedStrings[2202] ?? StringTable.Decode(2202, 33211, 11);
		}

		public static string VarStart()
		{
			return StringTable.CachedStrings[2203] ?? StringTable.Decode(2203, 33222, 8);
		}

		public static string VarianceLabel()
		{
			return StringTable.CachedStrings[2204] ?? StringTable.Decode(2204, 33230, 13);
		}

		public static string VerifyPhoto()
		{
			return StringTable.CachedStrings[2205] ?? StringTable.Decode(2205, 33243, 11);
		}

		public static string WeightKey()
		{
			return StringTable.CachedStrings[2206] ?? StringTable.Decode(2206, 33254, 9);
		}

		public static string WriteRegno()
		{
			return StringTable.CachedStrings[2207] ?? StringTable.Decode(2207, 33263, 10);
		}

		public static string WriteRegnoKey()
		{
			return StringTable.CachedStrings[2208] ?? StringTable.Decode(2208, 33273, 13);
		}

		public static string WriteRegnoNo()
		{
			return StringTable.CachedStrings[2209] ?? StringTable.Decode(2209, 33286, 12);
		}

		public static string WriteRegnoYes()
		{
			return StringTable.CachedStrings[2210] ?? StringTable.Decode(2210, 33298, 13);
		}

		public static string WrongCaption()
		{
			return StringTable.CachedStrings[2211] ?? StringTable.Decode(2211, 33311, 12);
		}

		public static string WrongNote()
		{
			return StringTable.CachedStrings[2212] ?? StringTable.Decode(2212, 33323, 9);
		}

		public static string XlsExtension()
		{
			return StringTable.CachedStrings[2213] ?? StringTable.Decode(2213, 33332, 12);
		}

		public static string XlsFilter()
		{
			return StringTable.CachedStrings[2214] ?? StringTable.Decode(2214, 33344, 13);
		}

		public static string Yes()
		{
			return StringTable.CachedStrings[2215] ?? StringTable.Decode(2215, 33357, 3);
		}

		public static string ZipExtension()
		{
			return StringTable.CachedStrings[2216] ?? StringTable.Decode(2216, 33360, 12);
		}

		public static string account_connection_trouble()
		{
			return StringTable.CachedStrings[2217] ?? StringTable.Decode(2217, 33372, 26);
		}

		public static string account_need_activation()
		{
			return StringTable.CachedStrings[2218] ?? StringTable.Decode(2218, 33398, 23);
		}

		public static string account_page_key()
		{
			return StringTable.GetString2332();
		}

		public static string account_password()
		{
			return StringTable.CachedStrings[2220] ?? StringTable.Decode(2220, 33437, 16);
		}

		public static string approve_action()
		{
			return StringTable.phw();
		}

		public static string auto_generated()
		{
			return StringTable.CachedStrings[2222] ?? StringTable.Decode(2222, 33467, 14);
		}

		public static string batch_hyphen()
		{
			return StringTable.CachedStrings[2223] ?? StringTable.Decode(2223, 33481, 12);
		}

		public static string batch_number_update()
		{
			return StringTable.CachedStrings[2224] ?? StringTable.Decode(2224, 33493, 19);
		}

		public static string calculate()
		{
			return StringTable.CachedStrings[2225] ?? StringTable.Decode(2225, 33512, 9);
		}

		public static string candidate_not_found()
		{
			return StringTable.CachedStrings[2226] ?? StringTable.Decode(2226, 33521, 19);
		}

		public static string candidate_phone_unavailable()
		{
			return StringTable.CachedStrings[2227] ?? StringTable.Decode(2227, 33540, 27);
		}

		public static string candidate_status_check()
		{
			return StringTable.CachedStrings[2228] ?? StringTable.Decode(2228, 33567, 22);
		}

		public static string check_messages()
		{
			return StringTable.CachedStrings[2229] ?? StringTable.Decode(2229, 33589, 14);
		}

		public static string code()
		{
			return StringTable.CachedStrings[2230] ?? StringTable.Decode(2230, 33603, 4);
		}

		public static string content_code()
		{
			return StringTable.CachedStrings[2231] ?? StringTable.Decode(2231, 33607, 12);
		}

		public static string content_schedule_unavailable()
		{
			return StringTable.CachedStrings[2232] ?? StringTable.Decode(2232, 33619, 28);
		}

		public static string deadline()
		{
			return StringTable.CachedStrings[2233] ?? StringTable.Decode(2233, 33647, 8);
		}

		public static string delete()
		{
			return StringTable.CachedStrings[2234] ?? StringTable.Decode(2234, 33655, 6);
		}

		public static string description()
		{
			return StringTable.CachedStrings[2235] ?? StringTable.Decode(2235, 33661, 11);
		}

		public static string identify_messages_report()
		{
			return StringTable.CachedStrings[2236] ?? StringTable.Decode(2236, 33672, 24);
		}

		public static string manage_approving()
		{
			return StringTable.CachedStrings[2237] ?? StringTable.Decode(2237, 33696, 16);
		}

		public static string manage_unlicensed()
		{
			return StringTable.CachedStrings[2238] ?? StringTable.Decode(2238, 33712, 17);
		}

		public static string njy()
		{
			return StringTable.CachedStrings[2239] ?? StringTable.Decode(2239, 33729, 3);
		}

		public static string nkb()
		{
			return StringTable.CachedStrings[2240] ?? StringTable.Decode(2240, 33732, 3);
		}

		public static string ntw()
		{
			return StringTable.CachedStrings[2241] ?? StringTable.Decode(2241, 33735, 3);
		}

		public static string ntx()
		{
			return StringTable.CachedStrings[2242] ?? StringTable.Decode(2242, 33738, 3);
		}

		public static string nty()
		{
			return StringTable.CachedStrings[2243] ?? StringTable.Decode(2243, 33741, 3);
		}

		public static string ntz()
		{
			return StringTable.CachedStrings[2244] ?? StringTable.Decode(2244, 33744, 3);
		}

		public static string nua()
		{
			return StringTable.CachedStrings[2245] ?? StringTable.Decode(2245, 33747, 3);
		}

		public static string nub()
		{
			return StringTable.CachedStrings[2246] ?? StringTable.Decode(2246, 33750, 3);
		}

		public static string nuc()
		{
			return StringTable.CachedStrings[2247] ?? StringTable.Decode(2247, 33753, 3);
		}

		public static string nud()
		{
			return StringTable.CachedStrings[2248] ?? StringTable.Decode(2248, 33756, 3);
		}

		public static string nue()
		{
			return StringTable.CachedStrings[2249] ?? StringTable.Decode(2249, 33759, 3);
		}

		public static string nuf()
		{
			return StringTable.CachedStrings[2250] ?? StringTable.Decode(2250, 33762, 3);
		}

		public static string nug()
		{
			return StringTable.CachedStrings[2251] ?? StringTable.Decode(2251, 33765, 3);
		}

		public static string nuh()
		{
			return StringTable.CachedStrings[2252] ?? StringTable.Decode(2252, 33768, 3);
		}

		public static string nui()
		{
			return StringTable.CachedStrings[2253] ?? StringTable.Decode(2253, 33771, 3);
		}

		public static string nuj()
		{
			return StringTable.CachedStrings[2254] ?? StringTable.Decode(2254, 33774, 3);
		}

		public static string nuk()
		{
			return StringTable.CachedStrings[2255] ?? StringTable.Decode(2255, 33777, 3);
		}

		public static string nul()
		{
			return StringTable.CachedStrings[2256] ?? StringTable.Decode(2256, 33780, 3);
		}

		public static string nun()
		{
			return StringTable.CachedStrings[2257] ?? StringTable.Decode(2257, 33783, 3);
		}

		public static string nuo()
		{
			return StringTable.CachedStrings[2258] ?? StringTable.Decode(2258, 33786, 3);
		}

		public static string nup()
		{
			return StringTable.CachedStrings[2259] ?? StringTable.Decode(2259, 33789, 3);
		}

		public static string nuq()
		{
			return StringTable.CachedStrings[2260] ?? StringTable.Decode(2260, 33792, 3);
		}

		public static string nur()
		{
			return StringTable.CachedStrings[2261] ?? StringTable.Decode(2261, 33795, 3);
		}

		public static string nus()
		{
			return StringTable.CachedStrings[2262] ?? StringTable.Decode(2262, 33798, 3);
		}

		public static string nut()
		{
			return StringTable.CachedStrings[2263] ?? StringTable.Decode(2263, 33801, 3);
		}

		public static string nuu()
		{
			return StringTable.CachedStrings[2264] ?? StringTable.Decode(2264, 33804, 3);
		}

		public static string nuv()
		{
			return StringTable.CachedStrings[2265] ?? StringTable.Decode(2265, 33807, 3);
		}

		public static string nuw()
		{
			return StringTable.CachedStrings[2266] ?? StringTable.Decode(2266, 33810, 3);
		}

		public static string nux()
		{
			return StringTable.CachedStrings[2267] ?? StringTable.Decode(2267, 33813, 3);
		}

		public static string nuy()
		{
			return StringTable.CachedStrings[2268] ?? StringTable.Decode(2268, 33816, 3);
		}

		public static string nuz()
		{
			return StringTable.CachedStrings[2269] ?? StringTable.Decode(2269, 33819, 3);
		}

		public static string nva()
		{
			return StringTable.CachedStrings[2270] ?? StringTable.Decode(2270, 33822, 3);
		}

		public static string nvb()
		{
			return StringTable.CachedStrings[2271] ?? StringTable.Decode(2271, 33825, 3);
		}

		public static string nvc()
		{
			return StringTable.CachedStrings[2272] ?? StringTable.Decode(2272, 33828, 3);
		}

		public static string nvd()
		{
			return StringTable.CachedStrings[2273] ?? StringTable.Decode(2273, 33831, 3);
		}

		public static string nve()
		{
			return StringTable.CachedStrings[2274] ?? StringTable.Decode(2274, 33834, 3);
		}

		public static string nvf()
		{
			return StringTable.CachedStrings[2275] ?? StringTable.Decode(2275, 33837, 3);
		}

		public static string nvg()
		{
			return StringTable.CachedStrings[2276] ?? StringTable.Decode(2276, 33840, 3);
		}

		public static string nvh()
		{
			return StringTable.CachedStrings[2277] ?? StringTable.Decode(2277, 33843, 3);
		}

		public static string nvi()
		{
			return StringTable.CachedStrings[2278] ?? StringTable.Decode(2278, 33846, 3);
		}

		public static string nvj()
		{
			return StringTable.CachedStrings[2279] ?? StringTable.Decode(2279, 33849, 3);
		}

		public static string nvk()
		{
			return StringTable.CachedStrings[2280] ?? StringTable.Decode(2280, 33852, 3);
		}

		public static string nvl()
		{
			return StringTable.CachedStrings[2281] ?? StringTable.Decode(2281, 33855, 3);
		}

		public static string nvm()
		{
			return StringTable.CachedStrings[2282] ?? StringTable.Decode(2282, 33858, 3);
		}

		public static string nvn()
		{
			return StringTable.CachedStrings[2283] ?? StringTable.Decode(2283, 33861, 3);
		}

		public static string nvo()
		{
			return StringTable.CachedStrings[2284] ?? StringTable.Decode(2284, 33864, 3);
		}

		public static string nvp()
		{
			return StringTable.CachedStrings[2285] ?? StringTable.Decode(2285, 33867, 3);
		}

		public static string nvq()
		{
			return StringTable.CachedStrings[2286] ?? StringTable.Decode(2286, 33870, 3);
		}

		public static string nvr()
		{
			return StringTable.CachedStrings[2287] ?? StringTable.Decode(2287, 33873, 3);
		}

		public static string nvs()
		{
			return StringTable.CachedStrings[2288] ?? StringTable.Decode(2288, 33876, 3);
		}

		public static string nvt()
		{
			return StringTable.CachedStrings[2289] ?? StringTable.Decode(2289, 33879, 3);
		}

		public static string nvu()
		{
			return StringTable.CachedStrings[2290] ?? StringTable.Decode(2290, 33882, 3);
		}

		public static string nvv()
		{
			return StringTable.CachedStrings[2291] ?? StringTable.Decode(2291, 33885, 3);
		}

		public static string nvw()
		{
			return StringTable.CachedStrings[2292] ?? StringTable.Decode(2292, 33888, 3);
		}

		public static string nvx()
		{
			return StringTable.CachedStrings[2293] ?? StringTable.Decode(2293, 33891, 3);
		}

		public static string nvy()
		{
			return StringTable.CachedStrings[2294] ?? StringTable.Decode(2294, 33894, 3);
		}

		public static string nvz()
		{
			return StringTable.CachedStrings[2295] ?? StringTable.Decode(2295, 33897, 3);
		}

		public static string nwa()
		{
			return StringTable.CachedStrings[2296] ?? StringTable.Decode(2296, 33900, 3);
		}

		public static string nwb()
		{
			return StringTable.CachedStrings[2297] ?? StringTable.Decode(2297, 33903, 3);
		}

		public static string nwc()
		{
			return StringTable.CachedStrings[2298] ?? StringTable.Decode(2298, 33906, 3);
		}

		public static string nwd()
		{
			return StringTable.CachedStrings[2299] ?? StringTable.Decode(2299, 33909, 3);
		}

		public static string nwe()
		{
			return StringTable.CachedStrings[2300] ?? StringTable.Decode(2300, 33912, 3);
		}

		public static string nwf()
		{
			return StringTable.CachedStrings[2301] ?? StringTable.Decode(2301, 33915, 3);
		}

		public static string nwg()
		{
			return StringTable.CachedStrings[2302] ?? StringTable.Decode(2302, 33918, 3);
		}

		public static string nwh()
		{
			return StringTable.CachedStrings[2303] ?? StringTable.Decode(2303, 33921, 3);
		}

		public static string nwi()
		{
			return StringTable.CachedStrings[2304] ?? StringTable.Decode(2304, 33924, 3);
		}

		public static string nwj()
		{
			return StringTable.CachedStrings[2305] ?? StringTable.Decode(2305, 33927, 3);
		}

		public static string nwk()
		{
			return StringTable.CachedStrings[2306] ?? StringTable.Decode(2306, 33930, 3);
		}

		public static string nwl()
		{
			return StringTable.CachedStrings[2307] ?? StringTable.Decode(2307, 33933, 3);
		}

		public static string nwm()
		{
			return StringTable.CachedStrings[2308] ?? StringTable.Decode(2308, 33936, 3);
		}

		public static string nwn()
		{
			return StringTable.CachedStrings[2309] ?? StringTable.Decode(2309, 33939, 3);
		}

		public static string nwo()
		{
			return StringTable.CachedStrings[2310] ?? StringTable.Decode(2310, 33942, 3);
		}

		public static string nwp()
		{
			return StringTable.CachedStrings[2311] ?? StringTable.Decode(2311, 33945, 3);
		}

		public static string nwq()
		{
			return StringTable.CachedStrings[2312] ?? StringTable.Decode(2312, 33948, 3);
		}

		public static string nwr()
		{
			return StringTable.CachedStrings[2313] ?? StringTable.Decode(2313, 33951, 3);
		}

		public static string nws()
		{
			return StringTable.CachedStrings[2314] ?? StringTable.Decode(2314, 33954, 3);
		}

		public static string nwt()
		{
			return StringTable.CachedStrings[2315] ?? StringTable.Decode(2315, 33957, 3);
		}

		public static string nwu()
		{
			return StringTable.CachedStrings[2316] ?? StringTable.Decode(2316, 33960, 3);
		}

		public static string nwv()
		{
			return StringTable.CachedStrings[2317] ?? StringTable.Decode(2317, 33963, 3);
		}

		public static string nxk()
		{
			return StringTable.CachedStrings[2318] ?? StringTable.Decode(2318, 33966, 3);
		}

		public static string nxl()
		{
			return StringTable.CachedStrings[2319] ?? StringTable.Decode(2319, 33969, 3);
		}

		public static string nxp()
		{
			return StringTable.CachedStrings[2320] ?? StringTable.Decode(2320, 33972, 3);
		}

		public static string nxq()
		{
			return StringTable.CachedStrings[2321] ?? StringTable.Decode(2321, 33975, 3);
		}

		public static string nys()
		{
			return StringTable.CachedStrings[2322] ?? StringTable.Decode(2322, 33978, 3);
		}

		public static string nyt()
		{
			return StringTable.CachedStrings[2323] ?? StringTable.Decode(2323, 33981, 3);
		}

		public static string nyu()
		{
			return StringTable.CachedStrings[2324] ?? StringTable.Decode(2324, 33984, 3);
		}

		public static string nyv()
		{
			return StringTable.CachedStrings[2325] ?? StringTable.Decode(2325, 33987, 3);
		}

		public static string nyw()
		{
			return StringTable.CachedStrings[2326] ?? StringTable.Decode(2326, 33990, 3);
		}

		public static string nyx()
		{
			return StringTable.CachedStrings[2327] ?? StringTable.Decode(2327, 33993, 3);
		}

		public static string nza()
		{
			return StringTable.CachedStrings[2328] ?? StringTable.Decode(2328, 33996, 3);
		}

		public static string nzz()
		{
			return StringTable.CachedStrings[2329] ?? StringTable.Decode(2329, 33999, 3);
		}

		public static string obz()
		{
			return StringTable.CachedStrings[2330] ?? StringTable.Decode(2330, 34002, 3);
		}

		public static string odr()
		{
			return StringTable.CachedStrings[2331] ?? StringTable.Decode(2331, 34005, 3);
		}

		public static string ods()
		{
			return StringTable.CachedStrings[2332] ?? StringTable.Decode(2332, 34008, 3);
		}

		public static string odw()
		{
			return StringTable.CachedStrings[2333] ?? StringTable.Decode(2333, 34011, 3);
		}

		public static string odz()
		{
			return StringTable.CachedStrings[2334] ?? StringTable.Decode(2334, 34014, 3);
		}

		public static string oea()
		{
			return StringTable.CachedStrings[2335] ?? StringTable.Decode(2335, 34017, 3);
		}

		public static string oeb()
		{
			return StringTable.CachedStrings[2336] ?? StringTable.Decode(2336, 34020, 3);
		}

		public static string oec()
		{
			return StringTable.CachedStrings[2337] ?? StringTable.Decode(2337, 34023, 3);
		}

		public static string oed()
		{
			return StringTable.CachedStrings[2338] ?? StringTable.Decode(2338, 34026, 3);
		}

		public static string oee()
		{
			return StringTable.CachedStrings[2339] ?? StringTable.Decode(2339, 34029, 3);
		}

		public static string oef()
		{
			return StringTable.CachedStrings[2340] ?? StringTable.Decode(2340, 34032, 3);
		}

		public static string oeg()
		{
			return StringTable.CachedStrings[2341] ?? StringTable.Decode(2341, 34035, 3);
		}

		public static string oeh()
		{
			return StringTable.CachedStrings[2342] ?? StringTable.Decode(2342, 34038, 3);
		}

		public static string oei()
		{
			return StringTable.CachedStrings[2343] ?? StringTable.Decode(2343, 34041, 3);
		}

		public static string oej()
		{
			return StringTable.CachedStrings[2344] ?? StringTable.Decode(2344, 34044, 7);
		}

		public static string oek()
		{
			return StringTable.CachedStrings[2345] ?? StringTable.Decode(2345, 34051, 7);
		}

		public static string oel()
		{
			return StringTable.CachedStrings[2346] ?? StringTable.Decode(2346, 34058, 3);
		}

		public static string oem()
		{
			return StringTable.CachedStrings[2347] ?? StringTable.Decode(2347, 34061, 3);
		}

		public static string oen()
		{
			return StringTable.CachedStrings[2348] ?? StringTable.Decode(2348, 34064, 3);
		}

		public static string oeo()
		{
			return StringTable.CachedStrings[2349] ?? StringTable.Decode(2349, 34067, 3);
		}

		public static string oep()
		{
			return StringTable.CachedStrings[2350] ?? StringTable.Decode(2350, 34070, 3);
		}

		public static string oeq()
		{
			return StringTable.CachedStrings[2351] ?? StringTable.Decode(2351, 34073, 3);
		}

		public static string oer()
		{
			return StringTable.CachedStrings[2352] ?? StringTable.Decode(2352, 34076, 3);
		}

		public static string oes()
		{
			return StringTable.CachedStrings[2353] ?? StringTable.Decode(2353, 34079, 3);
		}

		public static string oet()
		{
			return StringTable.CachedStrings[2354] ?? StringTable.Decode(2354, 34082, 3);
		}

		public static string oeu()
		{
			return StringTable.CachedStrings[2355] ?? StringTable.Decode(2355, 34085, 3);
		}

		public static string oev()
		{
			return StringTable.CachedStrings[2356] ?? StringTable.Decode(2356, 34088, 3);
		}

		public static string oew()
		{
			return StringTable.CachedStrings[2357] ?? StringTable.Decode(2357, 34091, 3);
		}

		public static string oex()
		{
			return StringTable.CachedStrings[2358] ?? StringTable.Decode(2358, 34094, 3);
		}

		public static string oey()
		{
			return StringTable.CachedStrings[2359] ?? StringTable.Decode(2359, 34097, 3);
		}

		public static string oez()
		{
			return StringTable.CachedStrings[2360] ?? StringTable.Decode(2360, 34100, 3);
		}

		public static string ofa()
		{
			return StringTable.CachedStrings[2361] ?? StringTable.Decode(2361, 34103, 3);
		}

		public static string ofb()
		{
			return StringTable.CachedStrings[2362] ?? StringTable.Decode(2362, 34106, 3);
		}

		public static string ofc()
		{
			return StringTable.CachedStrings[2363] ?? StringTable.Decode(2363, 34109, 3);
		}

		public static string ofd()
		{
			return StringTable.CachedStrings[2364] ?? StringTable.Decode(2364, 34112, 3);
		}

		public static string ofe()
		{
			return StringTable.CachedStrings[2365] ?? StringTable.Decode(2365, 34115, 3);
		}

		public static string off()
		{
			return StringTable.CachedStrings[2366] ?? StringTable.Decode(2366, 34118, 3);
		}

		public static string ofg()
		{
			return StringTable.CachedStrings[2367] ?? StringTable.Decode(2367, 34121, 3);
		}

		public static string ofh()
		{
			return StringTable.CachedStrings[2368] ?? StringTable.Decode(2368, 34124, 3);
		}

		public static string ofi()
		{
			return StringTable.CachedStrings[2369] ?? StringTable.Decode(2369, 34127, 3);
		}

		public static string ofj()
		{
			return StringTable.CachedStrings[2370] ?? StringTable.Decode(2370, 34130, 3);
		}

		public static string ofk()
		{
			return StringTable.CachedStrings[2371] ?? StringTable.Decode(2371, 34133, 3);
		}

		public static string ofl()
		{
			return StringTable.CachedStrings[2372] ?? StringTable.Decode(2372, 34136, 3);
		}

		public static string ofm()
		{
			return StringTable.CachedStrings[2373] ?? StringTable.Decode(2373, 34139, 3);
		}

		public static string ofn()
		{
			return StringTable.CachedStrings[2374] ?? StringTable.Decode(2374, 34142, 3);
		}

		public static string ofo()
		{
			return StringTable.CachedStrings[2375] ?? StringTable.Decode(2375, 34145, 3);
		}

		public static string ofp()
		{
			return StringTable.CachedStrings[2376] ?? StringTable.Decode(2376, 34148, 3);
		}

		public static string ofq()
		{
			return StringTable.CachedStrings[2377] ?? StringTable.Decode(2377, 34151, 3);
		}

		public static string ofr()
		{
			return StringTable.CachedStrings[2378] ?? StringTable.Decode(2378, 34154, 3);
		}

		public static string ofs()
		{
			return StringTable.CachedStrings[2379] ?? StringTable.Decode(2379, 34157, 3);
		}

		public static string oft()
		{
			return StringTable.CachedStrings[2380] ?? StringTable.Decode(2380, 34160, 3);
		}

		public static string ofu()
		{
			return StringTable.CachedStrings[2381] ?? StringTable.Decode(2381, 34163, 3);
		}

		public static string ofv()
		{
			return StringTable.CachedStrings[2382] ?? StringTable.Decode(2382, 34166, 3);
		}

		public static string ofw()
		{
			return StringTable.CachedStrings[2383] ?? StringTable.Decode(2383, 34169, 3);
		}

		public static string ofx()
		{
			return StringTable.CachedStrings[2384] ?? StringTable.Decode(2384, 34172, 3);
		}

		public static string ofy()
		{
			return StringTable.CachedStrings[2385] ?? StringTable.Decode(2385, 34175, 3);
		}

		public static string ofz()
		{
			return StringTable.CachedStrings[2386] ?? StringTable.Decode(2386, 34178, 3);
		}

		public static string oga()
		{
			return StringTable.CachedStrings[2387] ?? StringTable.Decode(2387, 34181, 3);
		}

		public static string ogb()
		{
			return StringTable.CachedStrings[2388] ?? StringTable.Decode(2388, 34184, 3);
		}

		public static string ogc()
		{
			return StringTable.CachedStrings[2389] ?? StringTable.Decode(2389, 34187, 7);
		}

		public static string ogd()
		{
			return StringTable.CachedStrings[2390] ?? StringTable.Decode(2390, 34194, 7);
		}

		public static string oge()
		{
			return StringTable.CachedStrings[2391] ?? StringTable.Decode(2391, 34201, 7);
		}

		public static string ogf()
		{
			return StringTable.CachedStrings[2392] ?? StringTable.Decode(2392, 34208, 7);
		}

		public static string ogg()
		{
			return StringTable.CachedStrings[2393] ?? StringTable.Decode(2393, 34215, 7);
		}

		public static string ogh()
		{
			return StringTable.CachedStrings[2394] ?? StringTable.Decode(2394, 34222, 7);
		}

		public static string ogi()
		{
			return StringTable.CachedStrings[2395] ?? StringTable.Decode(2395, 34229, 7);
		}

		public static string ogj()
		{
			return StringTable.CachedStrings[2396] ?? StringTable.Decode(2396, 34236, 7);
		}

		public static string ogk()
		{
			return StringTable.CachedStrings[2397] ?? StringTable.Decode(2397, 34243, 7);
		}

		public static string ogl()
		{
			return StringTable.CachedStrings[2398] ?? StringTable.Decode(2398, 34250, 7);
		}

		public static string ogw()
		{
			return StringTable.CachedStrings[2399] ?? StringTable.Decode(2399, 34257, 7);
		}

		public static string ogx()
		{
			return StringTable.CachedStrings[2400] ?? StringTable.Decode(2400, 34264, 7);
		}

		public static string ogy()
		{
			return StringTable.CachedStrings[2401] ?? StringTable.Decode(2401, 34271, 7);
		}

		public static string ogz()
		{
			return StringTable.CachedStrings[2402] ?? StringTable.Decode(2402, 34278, 7);
		}

		public static string oha()
		{
			return StringTable.CachedStrings[2403] ?? StringTable.Decode(2403, 34285, 3);
		}

		public static string ohb()
		{
			return StringTable.CachedStrings[2404] ?? StringTable.Decode(2404, 34288, 3);
		}

		public static string ohc()
		{
			return StringTable.CachedStrings[2405] ?? StringTable.Decode(2405, 34291, 3);
		}

		public static string ohd()
		{
			return StringTable.CachedStrings[2406] ?? StringTable.Decode(2406, 34294, 3);
		}

		public static string ohe()
		{
			return StringTable.CachedStrings[2407] ?? StringTable.Decode(2407, 34297, 3);
		}

		public static string ohf()
		{
			return StringTable.CachedStrings[2408] ?? StringTable.Decode(2408, 34300, 3);
		}

		public static string ohg()
		{
			return StringTable.CachedStrings[2409] ?? StringTable.Decode(2409, 34303, 3);
		}

		public static string ohh()
		{
			return StringTable.CachedStrings[2410] ?? StringTable.Decode(2410, 34306, 3);
		}

		public static string ohi()
		{
			return StringTable.CachedStrings[2411] ?? StringTable.Decode(2411, 34309, 3);
		}

		public static string ohj()
		{
			return StringTable.CachedStrings[2412] ?? StringTable.Decode(2412, 34312, 3);
		}

		public static string ohk()
		{
			return StringTable.CachedStrings[2413] ?? StringTable.Decode(2413, 34315, 3);
		}

		public static string ohl()
		{
			return StringTable.CachedStrings[2414] ?? StringTable.Decode(2414, 34318, 3);
		}

		public static string ohm()
		{
			return StringTable.CachedStrings[2415] ?? StringTable.Decode(2415, 34321, 3);
		}

		public static string ohn()
		{
			return StringTable.CachedStrings[2416] ?? StringTable.Decode(2416, 34324, 3);
		}

		public static string oho()
		{
			return StringTable.CachedStrings[2417] ?? StringTable.Decode(2417, 34327, 3);
		}

		public static string ohp()
		{
			return StringTable.CachedStrings[2418] ?? StringTable.Decode(2418, 34330, 3);
		}

		public static string ohq()
		{
			return StringTable.CachedStrings[2419] ?? StringTable.Decode(2419, 34333, 3);
		}

		public static string ohr()
		{
			return StringTable.CachedStrings[2420] ?? StringTable.Decode(2420, 34336, 3);
		}

		public static string ohs()
		{
			return StringTable.CachedStrings[2421] ?? StringTable.Decode(2421, 34339, 3);
		}

		public static string oht()
		{
			return StringTable.CachedStrings[2422] ?? StringTable.Decode(2422, 34342, 3);
		}

		public static string ohu()
		{
			return StringTable.CachedStrings[2423] ?? StringTable.Decode(2423, 34345, 3);
		}

		public static string ohv()
		{
			return StringTable.CachedStrings[2424] ?? StringTable.Decode(2424, 34348, 3);
		}

		public static string ohw()
		{
			return StringTable.CachedStrings[2425] ?? StringTable.Decode(2425, 34351, 3);
		}

		public static string ohx()
		{
			return StringTable.CachedStrings[2426] ?? StringTable.Decode(2426, 34354, 3);
		}

		public static string ohy()
		{
			return StringTable.CachedStrings[2427] ?? StringTable.Decode(2427, 34357, 3);
		}

		public static string ohz()
		{
			return StringTable.CachedStrings[2428] ?? StringTable.Decode(2428, 34360, 3);
		}

		public static string oia()
		{
			return StringTable.CachedStrings[2429] ?? StringTable.Decode(2429, 34363, 3);
		}

		public static string oib()
		{
			return StringTable.CachedStrings[2430] ?? StringTable.Decode(2430, 34366, 3);
		}

		public static string oic()
		{
			return StringTable.CachedStrings[2431] ?? StringTable.Decode(2431, 34369, 3);
		}

		public static string oid()
		{
			return StringTable.CachedStrings[2432] ?? StringTable.Decode(2432, 34372, 3);
		}

		public static string oie()
		{
			return StringTable.CachedStrings[2433] ?? StringTable.Decode(2433, 34375, 3);
		}

		public static string oif()
		{
			return StringTable.CachedStrings[2434] ?? StringTable.Decode(2434, 34378, 3);
		}

		public static string oig()
		{
			return StringTable.CachedStrings[2435] ?? StringTable.Decode(2435, 34381, 3);
		}

		public static string oih()
		{
			return StringTable.CachedStrings[2436] ?? StringTable.Decode(2436, 34384, 3);
		}

		public static string oii()
		{
			return StringTable.CachedStrings[2437] ?? StringTable.Decode(2437, 34387, 3);
		}

		public static string oij()
		{
			return StringTable.CachedStrings[2438] ?? StringTable.Decode(2438, 34390, 3);
		}

		public static string oik()
		{
			return StringTable.CachedStrings[2439] ?? StringTable.Decode(2439, 34393, 3);
		}

		public static string oil()
		{
			return StringTable.CachedStrings[2440] ?? StringTable.Decode(2440, 34396, 3);
		}

		public static string oim()
		{
			return StringTable.CachedStrings[2441] ?? StringTable.Decode(2441, 34399, 3);
		}

		public static string oin()
		{
			return StringTable.CachedStrings[2442] ?? StringTable.Decode(2442, 34402, 3);
		}

		public static string oio()
		{
			return StringTable.CachedStrings[2443] ?? StringTable.Decode(2443, 34405, 3);
		}

		public static string oip()
		{
			return StringTable.CachedStrings[2444] ?? StringTable.Decode(2444, 34408, 3);
		}

		public static string oiq()
		{
			return StringTable.CachedStrings[2445] ?? StringTable.Decode(2445, 34411, 3);
		}

		public static string oir()
		{
			return StringTable.CachedStrings[2446] ?? StringTable.Decode(2446, 34414, 3);
		}

		public static string ois()
		{
			return StringTable.CachedStrings[2447] ?? StringTable.Decode(2447, 34417, 3);
		}

		public static string oit()
		{
			return StringTable.CachedStrings[2448] ?? StringTable.Decode(2448, 34420, 3);
		}

		public static string oiu()
		{
			return StringTable.CachedStrings[2449] ?? StringTable.Decode(2449, 34423, 3);
		}

		public static string oiv()
		{
			return StringTable.CachedStrings[2450] ?? StringTable.Decode(2450, 34426, 3);
		}

		public static string oiw()
		{
			return StringTable.CachedStrings[2451] ?? StringTable.Decode(2451, 34429, 3);
		}

		public static string oix()
		{
			return StringTable.CachedStrings[2452] ?? StringTable.Decode(2452, 34432, 3);
		}

		public static string oiy()
		{
			return StringTable.CachedStrings[2453] ?? StringTable.Decode(2453, 34435, 3);
		}

		public static string oiz()
		{
			return StringTable.CachedStrings[2454] ?? StringTable.Decode(2454, 34438, 3);
		}

		public static string oja()
		{
			return StringTable.CachedStrings[2455] ?? StringTable.Decode(2455, 34441, 3);
		}

		public static string ojb()
		{
			return StringTable.CachedStrings[2456] ?? StringTable.Decode(2456, 34444, 3);
		}

		public static string ojc()
		{
			return StringTable.CachedStrings[2457] ?? StringTable.Decode(2457, 34447, 3);
		}

		public static string ojd()
		{
			return StringTable.CachedStrings[2458] ?? StringTable.Decode(2458, 34450, 3);
		}

		public static string oje()
		{
			return StringTable.CachedStrings[2459] ?? StringTable.Decode(2459, 34453, 3);
		}

		public static string ojf()
		{
			return StringTable.CachedStrings[2460] ?? StringTable.Decode(2460, 34456, 3);
		}

		public static string ojg()
		{
			return StringTable.CachedStrings[2461] ?? StringTable.Decode(2461, 34459, 3);
		}

		public static string ojh()
		{
			return StringTable.CachedStrings[2462] ?? StringTable.Decode(2462, 34462, 3);
		}

		public static string oji()
		{
			return StringTable.CachedStrings[2463] ?? StringTable.Decode(2463, 34465, 3);
		}

		public static string ojj()
		{
			return StringTable.CachedStrings[2464] ?? StringTable.Decode(2464, 34468, 3);
		}

		public static string ojk()
		{
			return StringTable.CachedStrings[2465] ?? StringTable.Decode(2465, 34471, 3);
		}

		public static string ojl()
		{
			return StringTable.CachedStrings[2466] ?? StringTable.Decode(2466, 34474, 3);
		}

		public static string ojm()
		{
			return StringTable.CachedStrings[2467] ?? StringTable.Decode(2467, 34477, 3);
		}

		public static string ojn()
		{
			return StringTable.CachedStrings[2468] ?? StringTable.Decode(2468, 34480, 3);
		}

		public static string ojo()
		{
			return StringTable.CachedStrings[2469] ?? StringTable.Decode(2469, 34483, 3);
		}

		public static string ojp()
		{
			return StringTable.CachedStrings[2470] ?? StringTable.Decode(2470, 34486, 3);
		}

		public static string ojq()
		{
			return StringTable.CachedStrings[2471] ?? StringTable.Decode(2471, 34489, 3);
		}

		public static string ojr()
		{
			return StringTable.CachedStrings[2472] ?? StringTable.Decode(2472, 34492, 3);
		}

		public static string ojs()
		{
			return StringTable.CachedStrings[2473] ?? StringTable.Decode(2473, 34495, 3);
		}

		public static string ojt()
		{
			return StringTable.CachedStrings[2474] ?? StringTable.Decode(2474, 34498, 3);
		}

		public static string ojv()
		{
			return StringTable.CachedStrings[2475] ?? StringTable.Decode(2475, 34501, 3);
		}

		public static string ojw()
		{
			return StringTable.CachedStrings[2476] ?? StringTable.Decode(2476, 34504, 3);
		}

		public static string ojx()
		{
			return StringTable.CachedStrings[2477] ?? StringTable.Decode(2477, 34507, 3);
		}

		public static string ojy()
		{
			return StringTable.CachedStrings[2478] ?? StringTable.Decode(2478, 34510, 3);
		}

		public static string ojz()
		{
			return StringTable.CachedStrings[2479] ?? StringTable.Decode(2479, 34513, 3);
		}

		public static string oka()
		{
			return StringTable.CachedStrings[2480] ?? StringTable.Decode(2480, 34516, 3);
		}

		public static string okb()
		{
			return StringTable.CachedStrings[2481] ?? StringTable.Decode(2481, 34519, 3);
		}

		public static string okc()
		{
			return StringTable.CachedStrings[2482] ?? StringTable.Decode(2482, 34522, 3);
		}

		public static string okd()
		{
			return StringTable.CachedStrings[2483] ?? StringTable.Decode(2483, 34525, 3);
		}

		public static string oke()
		{
			return StringTable.CachedStrings[2484] ?? StringTable.Decode(2484, 34528, 3);
		}

		public static string okf()
		{
			return StringTable.CachedStrings[2485] ?? StringTable.Decode(2485, 34531, 3);
		}

		public static string okg()
		{
			return StringTable.CachedStrings[2486] ?? StringTable.Decode(2486, 34534, 3);
		}

		public static string okh()
		{
			return StringTable.CachedStrings[2487] ?? StringTable.Decode(2487, 34537, 3);
		}

		public static string oki()
		{
			return StringTable.CachedStrings[2488] ?? StringTable.Decode(2488, 34540, 3);
		}

		public static string okj()
		{
			return StringTable.CachedStrings[2489] ?? StringTable.Decode(2489, 34543, 3);
		}

		public static string okk()
		{
			return StringTable.CachedStrings[2490] ?? StringTable.Decode(2490, 34546, 3);
		}

		public static string okl()
		{
			return StringTable.CachedStrings[2491] ?? StringTable.Decode(2491, 34549, 3);
		}

		public static string okm()
		{
			return StringTable.CachedStrings[2492] ?? StringTable.Decode(2492, 34552, 3);
		}

		public static string okn()
		{
			return StringTable.CachedStrings[2493] ?? StringTable.Decode(2493, 34555, 3);
		}

		public static string oko()
		{
			return StringTable.CachedStrings[2494] ?? StringTable.Decode(2494, 34558, 3);
		}

		public static string okp()
		{
			return StringTable.CachedStrings[2495] ?? StringTable.Decode(2495, 34561, 3);
		}

		public static string okq()
		{
			return StringTable.CachedStrings[2496] ?? StringTable.Decode(2496, 34564, 3);
		}

		public static string okr()
		{
			return StringTable.CachedStrings[2497] ?? StringTable.Decode(2497, 34567, 3);
		}

		public static string oks()
		{
			return StringTable.CachedStrings[2498] ?? StringTable.Decode(2498, 34570, 3);
		}

		public static string okt()
		{
			return StringTable.CachedStrings[2499] ?? StringTable.Decode(2499, 34573, 3);
		}

		public static string oku()
		{
			return StringTable.CachedStrings[2500] ?? StringTable.Decode(2500, 34576, 3);
		}

		public static string okv()
		{
			return StringTable.CachedStrings[2501] ?? StringTable.Decode(2501, 34579, 3);
		}

		public static string okw()
		{
			return StringTable.CachedStrings[2502] ?? StringTable.Decode(2502, 34582, 3);
		}

		public static string okx()
		{
			return StringTable.CachedStrings[2503] ?? StringTable.Decode(2503, 34585, 3);
		}

		public static string oky()
		{
			return StringTable.CachedStrings[2504] ?? StringTable.Decode(2504, 34588, 3);
		}

		public static string okz()
		{
			return StringTable.CachedStrings[2505] ?? StringTable.Decode(2505, 34591, 3);
		}

		public static string ola()
		{
			return StringTable.CachedStrings[2506] ?? StringTable.Decode(2506, 34594, 3);
		}

		public static string olb()
		{
			return StringTable.CachedStrings[2507] ?? StringTable.Decode(2507, 34597, 3);
		}

		public static string olc()
		{
			return StringTable.CachedStrings[2508] ?? StringTable.Decode(2508, 34600, 3);
		}

		public static string old()
		{
			return StringTable.CachedStrings[2509] ?? StringTable.Decode(2509, 34603, 3);
		}

		public static string ole()
		{
			return StringTable.CachedStrings[2510] ?? StringTable.Decode(2510, 34606, 3);
		}

		public static string olf()
		{
			return StringTable.CachedStrings[2511] ?? StringTable.Decode(2511, 34609, 3);
		}

		public static string olg()
		{
			return StringTable.CachedStrings[2512] ?? StringTable.Decode(2512, 34612, 3);
		}

		public static string olh()
		{
			return StringTable.CachedStrings[2513] ?? StringTable.Decode(2513, 34615, 3);
		}

		public static string oli()
		{
			return StringTable.CachedStrings[2514] ?? StringTable.Decode(2514, 34618, 3);
		}

		public static string olj()
		{
			return StringTable.CachedStrings[2515] ?? StringTable.Decode(2515, 34621, 3);
		}

		public static string olk()
		{
			return StringTable.CachedStrings[2516] ?? StringTable.Decode(2516, 34624, 3);
		}

		public static string oll()
		{
			return StringTable.CachedStrings[2517] ?? StringTable.Decode(2517, 34627, 3);
		}

		public static string olm()
		{
			return StringTable.CachedStrings[2518] ?? StringTable.Decode(2518, 34630, 3);
		}

		public static string oln()
		{
			return StringTable.CachedStrings[2519] ?? StringTable.Decode(2519, 34633, 3);
		}

		public static string olo()
		{
			return StringTable.CachedStrings[2520] ?? StringTable.Decode(2520, 34636, 3);
		}

		public static string olp()
		{
			return StringTable.CachedStrings[2521] ?? StringTable.Decode(2521, 34639, 3);
		}

		public static string olq()
		{
			return StringTable.CachedStrings[2522] ?? StringTable.Decode(2522, 34642, 3);
		}

		public static string olr()
		{
			return StringTable.CachedStrings[2523] ?? StringTable.Decode(2523, 34645, 3);
		}

		public static string ols()
		{
			return StringTable.CachedStrings[2524] ?? StringTable.Decode(2524, 34648, 3);
		}

		public static string olt()
		{
			return StringTable.CachedStrings[2525] ?? StringTable.Decode(2525, 34651, 3);
		}

		public static string olu()
		{
			return StringTable.CachedStrings[2526] ?? StringTable.Decode(2526, 34654, 3);
		}

		public static string olv()
		{
			return StringTable.CachedStrings[2527] ?? StringTable.Decode(2527, 34657, 3);
		}

		public static string olw()
		{
			return StringTable.CachedStrings[2528] ?? StringTable.Decode(2528, 34660, 3);
		}

		public static string olx()
		{
			return StringTable.CachedStrings[2529] ?? StringTable.Decode(2529, 34663, 3);
		}

		public static string oly()
		{
			return StringTable.CachedStrings[2530] ?? StringTable.Decode(2530, 34666, 3);
		}

		public static string olz()
		{
			return StringTable.CachedStrings[2531] ?? StringTable.Decode(2531, 34669, 3);
		}

		public static string oma()
		{
			return StringTable.CachedStrings[2532] ?? StringTable.Decode(2532, 34672, 3);
		}

		public static string omb()
		{
			return StringTable.CachedStrings[2533] ?? StringTable.Decode(2533, 34675, 3);
		}

		public static string omc()
		{
			return StringTable.CachedStrings[2534] ?? StringTable.Decode(2534, 34678, 3);
		}

		public static string omd()
		{
			return StringTable.CachedStrings[2535] ?? StringTable.Decode(2535, 34681, 3);
		}

		public static string ome()
		{
			return StringTable.CachedStrings[2536] ?? StringTable.Decode(2536, 34684, 3);
		}

		public static string omf()
		{
			return StringTable.CachedStrings[2537] ?? StringTable.Decode(2537, 34687, 3);
		}

		public static string omg()
		{
			return StringTable.CachedStrings[2538] ?? StringTable.Decode(2538, 34690, 3);
		}

		public static string omh()
		{
			return StringTable.CachedStrings[2539] ?? StringTable.Decode(2539, 34693, 3);
		}

		public static string omi()
		{
			return StringTable.CachedStrings[2540] ?? StringTable.Decode(2540, 34696, 3);
		}

		public static string omj()
		{
			return StringTable.CachedStrings[2541] ?? StringTable.Decode(2541, 34699, 3);
		}

		public static string omk()
		{
			return StringTable.CachedStrings[2542] ?? StringTable.Decode(2542, 34702, 3);
		}

		public static string oml()
		{
			return StringTable.CachedStrings[2543] ?? StringTable.Decode(2543, 34705, 3);
		}

		public static string omm()
		{
			return StringTable.CachedStrings[2544] ?? StringTable.Decode(2544, 34708, 3);
		}

		public static string omn()
		{
			return StringTable.CachedStrings[2545] ?? StringTable.Decode(2545, 34711, 3);
		}

		public static string omo()
		{
			return StringTable.CachedStrings[2546] ?? StringTable.Decode(2546, 34714, 3);
		}

		public static string omp()
		{
			return StringTable.CachedStrings[2547] ?? StringTable.Decode(2547, 34717, 3);
		}

		public static string omq()
		{
			return StringTable.CachedStrings[2548] ?? StringTable.Decode(2548, 34720, 3);
		}

		public static string omr()
		{
			return StringTable.CachedStrings[2549] ?? StringTable.Decode(2549, 34723, 3);
		}

		public static string oms()
		{
			return StringTable.CachedStrings[2550] ?? StringTable.Decode(2550, 34726, 3);
		}

		public static string omt()
		{
			return StringTable.CachedStrings[2551] ?? StringTable.Decode(2551, 34729, 3);
		}

		public static string omu()
		{
			return StringTable.CachedStrings[2552] ?? StringTable.Decode(2552, 34732, 3);
		}

		public static string omv()
		{
			return StringTable.CachedStrings[2553] ?? StringTable.Decode(2553, 34735, 3);
		}

		public static string omw()
		{
			return StringTable.CachedStrings[2554] ?? StringTable.Decode(2554, 34738, 3);
		}

		public static string omx()
		{
			return StringTable.CachedStrings[2555] ?? StringTable.Decode(2555, 34741, 3);
		}

		public static string omy()
		{
			return StringTable.CachedStrings[2556] ?? StringTable.Decode(2556, 34744, 3);
		}

		public static string omz()
		{
			return StringTable.CachedStrings[2557] ?? StringTable.Decode(2557, 34747, 3);
		}

		public static string ona()
		{
			return StringTable.CachedStrings[2558] ?? StringTable.Decode(2558, 34750, 3);
		}

		public static string onb()
		{
			return StringTable.CachedStrings[2559] ?? StringTable.Decode(2559, 34753, 3);
		}

		public static string onc()
		{
			return StringTable.CachedStrings[2560] ?? StringTable.Decode(2560, 34756, 3);
		}

		public static string ond()
		{
			return StringTable.CachedStrings[2561] ?? StringTable.Decode(2561, 34759, 3);
		}

		public static string one()
		{
			return StringTable.CachedStrings[2562] ?? StringTable.Decode(2562, 34762, 3);
		}

		public static string onf()
		{
			return StringTable.CachedStrings[2563] ?? StringTable.Decode(2563, 34765, 3);
		}

		public static string ong()
		{
			return StringTable.CachedStrings[2564] ?? StringTable.Decode(2564, 34768, 3);
		}

		public static string onh()
		{
			return StringTable.CachedStrings[2565] ?? StringTable.Decode(2565, 34771, 3);
		}

		public static string oni()
		{
			return StringTable.CachedStrings[2566] ?? StringTable.Decode(2566, 34774, 3);
		}

		public static string onj()
		{
			return StringTable.CachedStrings[2567] ?? StringTable.Decode(2567, 34777, 3);
		}

		public static string onk()
		{
			return StringTable.CachedStrings[2568] ?? StringTable.Decode(2568, 34780, 3);
		}

		public static string onl()
		{
			return StringTable.CachedStrings[2569] ?? StringTable.Decode(2569, 34783, 3);
		}

		public static string onm()
		{
			return StringTable.CachedStrings[2570] ?? StringTable.Decode(2570, 34786, 3);
		}

		public static string onn()
		{
			return StringTable.CachedStrings[2571] ?? StringTable.Decode(2571, 34789, 3);
		}

		public static string ono()
		{
			return StringTable.CachedStrings[2572] ?? StringTable.Decode(2572, 34792, 3);
		}

		public static string onp()
		{
			return StringTable.CachedStrings[2573] ?? StringTable.Decode(2573, 34795, 3);
		}

		public static string onq()
		{
			return StringTable.CachedStrings[2574] ?? StringTable.Decode(2574, 34798, 3);
		}

		public static string ons()
		{
			return StringTable.CachedStrings[2575] ?? StringTable.Decode(2575, 34801, 3);
		}

		public static string onx()
		{
			return StringTable.CachedStrings[2576] ?? StringTable.Decode(2576, 34804, 3);
		}

		public static string opb()
		{
			return StringTable.CachedStrings[2577] ?? StringTable.Decode(2577, 34807, 3);
		}

		public static string opg()
		{
			return StringTable.CachedStrings[2578] ?? StringTable.Decode(2578, 34810, 3);
		}

		public static string opj()
		{
			return StringTable.CachedStrings[2579] ?? StringTable.Decode(2579, 34813, 3);
		}

		public static string opk()
		{
			return StringTable.CachedStrings[2580] ?? StringTable.Decode(2580, 34816, 3);
		}

		public static string oqk()
		{
			return StringTable.CachedStrings[2581] ?? StringTable.Decode(2581, 34819, 3);
		}

		public static string oro()
		{
			return StringTable.CachedStrings[2582] ?? StringTable.Decode(2582, 34822, 3);
		}

		public static string orp()
		{
			return StringTable.CachedStrings[2583] ?? StringTable.Decode(2583, 34825, 3);
		}

		public static string orq()
		{
			return StringTable.CachedStrings[2584] ?? StringTable.Decode(2584, 34828, 3);
		}

		public static string osa()
		{
			return StringTable.CachedStrings[2585] ?? StringTable.Decode(2585, 34831, 3);
		}

		public static string osb()
		{
			return StringTable.CachedStrings[2586] ?? StringTable.Decode(2586, 34834, 3);
		}

		public static string osf()
		{
			return StringTable.CachedStrings[2587] ?? StringTable.Decode(2587, 34837, 3);
		}

		public static string osg()
		{
			return StringTable.CachedStrings[2588] ?? StringTable.Decode(2588, 34840, 3);
		}

		public static string osh()
		{
			return StringTable.CachedStrings[2589] ?? StringTable.Decode(2589, 34843, 3);
		}

		public static string osl()
		{
			return StringTable.CachedStrings[2590] ?? StringTable.Decode(2590, 34846, 3);
		}

		public static string osn()
		{
			return StringTable.CachedStrings[2591] ?? StringTable.Decode(2591, 34849, 3);
		}

		public static string oso()
		{
			return StringTable.CachedStrings[2592] ?? StringTable.Decode(2592, 34852, 3);
		}

		public static string osp()
		{
			return StringTable.CachedStrings[2593] ?? StringTable.Decode(2593, 34855, 3);
		}

		public static string osq()
		{
			return StringTable.CachedStrings[2594] ?? StringTable.Decode(2594, 34858, 3);
		}

		public static string osr()
		{
			return StringTable.CachedStrings[2595] ?? StringTable.Decode(2595, 34861, 3);
		}

		public static string oss()
		{
			return StringTable.CachedStrings[2596] ?? StringTable.Decode(2596, 34864, 3);
		}

		public static string ost()
		{
			return StringTable.CachedStrings[2597] ?? StringTable.Decode(2597, 34867, 3);
		}

		public static string osu()
		{
			return StringTable.CachedStrings[2598] ?? StringTable.Decode(2598, 34870, 3);
		}

		public static string osv()
		{
			return StringTable.CachedStrings[2599] ?? StringTable.Decode(2599, 34873, 3);
		}

		public static string osw()
		{
			return StringTable.CachedStrings[2600] ?? StringTable.Decode(2600, 34876, 3);
		}

		public static string osx()
		{
			return StringTable.CachedStrings[2601] ?? StringTable.Decode(2601, 34879, 3);
		}

		public static string osy()
		{
			return StringTable.CachedStrings[2602] ?? StringTable.Decode(2602, 34882, 3);
		}

		public static string osz()
		{
			return StringTable.CachedStrings[2603] ?? StringTable.Decode(2603, 34885, 3);
		}

		public static string ota()
		{
			return StringTable.CachedStrings[2604] ?? StringTable.Decode(2604, 34888, 3);
		}

		public static string otb()
		{
			return StringTable.CachedStrings[2605] ?? StringTable.Decode(2605, 34891, 3);
		}

		public static string otc()
		{
			return StringTable.CachedStrings[2606] ?? StringTable.Decode(2606, 34894, 3);
		}

		public static string otd()
		{
			return StringTable.CachedStrings[2607] ?? StringTable.Decode(2607, 34897, 3);
		}

		public static string ote()
		{
			return StringTable.CachedStrings[2608] ?? StringTable.Decode(2608, 34900, 3);
		}

		public static string otf()
		{
			return StringTable.CachedStrings[2609] ?? StringTable.Decode(2609, 34903, 3);
		}

		public static string otg()
		{
			return StringTable.CachedStrings[2610] ?? StringTable.Decode(2610, 34906, 3);
		}

		public static string oth()
		{
			return StringTable.CachedStrings[2611] ?? StringTable.Decode(2611, 34909, 3);
		}

		public static string oti()
		{
			return StringTable.CachedStrings[2612] ?? StringTable.Decode(2612, 34912, 3);
		}

		public static string otj()
		{
			return StringTable.CachedStrings[2613] ?? StringTable.Decode(2613, 34915, 3);
		}

		public static string otk()
		{
			return StringTable.CachedStrings[2614] ?? StringTable.Decode(2614, 34918, 3);
		}

		public static string otl()
		{
			return StringTable.CachedStrings[2615] ?? StringTable.Decode(2615, 34921, 3);
		}

		public static string otm()
		{
			return StringTable.CachedStrings[2616] ?? StringTable.Decode(2616, 34924, 3);
		}

		public static string otn()
		{
			return StringTable.CachedStrings[2617] ?? StringTable.Decode(2617, 34927, 3);
		}

		public static string oto()
		{
			return StringTable.CachedStrings[2618] ?? StringTable.Decode(2618, 34930, 3);
		}

		public static string otp()
		{
			return StringTable.CachedStrings[2619] ?? StringTable.Decode(2619, 34933, 3);
		}

		public static string otq()
		{
			return StringTable.CachedStrings[2620] ?? StringTable.Decode(2620, 34936, 3);
		}

		public static string otr()
		{
			return StringTable.CachedStrings[2621] ?? StringTable.Decode(2621, 34939, 3);
		}

		public static string ots()
		{
			return StringTable.CachedStrings[2622] ?? StringTable.Decode(2622, 34942, 3);
		}

		public static string ott()
		{
			return StringTable.CachedStrings[2623] ?? StringTable.Decode(2623, 34945, 3);
		}

		public static string otu()
		{
			return StringTable.CachedStrings[2624] ?? StringTable.Decode(2624, 34948, 3);
		}

		public static string otv()
		{
			return StringTable.CachedStrings[2625] ?? StringTable.Decode(2625, 34951, 3);
		}

		public static string otw()
		{
			return StringTable.CachedStrings[2626] ?? StringTable.Decode(2626, 34954, 3);
		}

		public static string otx()
		{
			return StringTable.CachedStrings[2627] ?? StringTable.Decode(2627, 34957, 3);
		}

		public static string oty()
		{
			return StringTable.CachedStrings[2628] ?? StringTable.Decode(2628, 34960, 3);
		}

		public static string otz()
		{
			return StringTable.CachedStrings[2629] ?? StringTable.Decode(2629, 34963, 3);
		}

		public static string oua()
		{
			return StringTable.CachedStrings[2630] ?? StringTable.Decode(2630, 34966, 3);
		}

		public static string oub()
		{
			return StringTable.CachedStrings[2631] ?? StringTable.Decode(2631, 34969, 3);
		}

		public static string ouc()
		{
			return StringTable.CachedStrings[2632] ?? StringTable.Decode(2632, 34972, 3);
		}

		public static string oud()
		{
			return StringTable.CachedStrings[2633] ?? StringTable.Decode(2633, 34975, 3);
		}

		public static string oue()
		{
			return StringTable.CachedStrings[2634] ?? StringTable.Decode(2634, 34978, 3);
		}

		public static string ouf()
		{
			return StringTable.CachedStrings[2635] ?? StringTable.Decode(2635, 34981, 3);
		}

		public static string oug()
		{
			return StringTable.CachedStrings[2636] ?? StringTable.Decode(2636, 34984, 3);
		}

		public static string ouh()
		{
			return StringTable.CachedStrings[2637] ?? StringTable.Decode(2637, 34987, 3);
		}

		public static string oui()
		{
			return StringTable.CachedStrings[2638] ?? StringTable.Decode(2638, 34990, 3);
		}

		public static string ouj()
		{
			return StringTable.CachedStrings[2639] ?? StringTable.Decode(2639, 34993, 3);
		}

		public static string ouk()
		{
			return StringTable.CachedStrings[2640] ?? StringTable.Decode(2640, 34996, 3);
		}

		public static string oul()
		{
			return StringTable.CachedStrings[2641] ?? StringTable.Decode(2641, 34999, 3);
		}

		public static string oum()
		{
			return StringTable.CachedStrings[2642] ?? StringTable.Decode(2642, 35002, 3);
		}

		public static string oun()
		{
			return StringTable.CachedStrings[2643] ?? StringTable.Decode(2643, 35005, 3);
		}

		public static string ouo()
		{
			return StringTable.CachedStrings[2644] ?? StringTable.Decode(2644, 35008, 3);
		}

		public static string oup()
		{
			return StringTable.CachedStrings[2645] ?? StringTable.Decode(2645, 35011, 3);
		}

		public static string ouq()
		{
			return StringTable.CachedStrings[2646] ?? StringTable.Decode(2646, 35014, 3);
		}

		public static string our()
		{
			return StringTable.CachedStrings[2647] ?? StringTable.Decode(2647, 35017, 3);
		}

		public static string ous()
		{
			return StringTable.CachedStrings[2648] ?? StringTable.Decode(2648, 35020, 3);
		}

		public static string ouu()
		{
			return StringTable.CachedStrings[2649] ?? StringTable.Decode(2649, 35023, 3);
		}

		public static string ouv()
		{
			return StringTable.CachedStrings[2650] ?? StringTable.Decode(2650, 35026, 3);
		}

		public static string ouw()
		{
			return StringTable.CachedStrings[2651] ?? StringTable.Decode(2651, 35029, 3);
		}

		public static string oux()
		{
			return StringTable.CachedStrings[2652] ?? StringTable.Decode(2652, 35032, 3);
		}

		public static string ouz()
		{
			return StringTable.CachedStrings[2653] ?? StringTable.Decode(2653, 35035, 3);
		}

		public static string ova()
		{
			return StringTable.CachedStrings[2654] ?? StringTable.Decode(2654, 35038, 3);
		}

		public static string ovb()
		{
			return StringTable.CachedStrings[2655] ?? StringTable.Decode(2655, 35041, 3);
		}

		public static string ovc()
		{
			return StringTable.CachedStrings[2656] ?? StringTable.Decode(2656, 35044, 3);
		}

		public static string ovd()
		{
			return StringTable.CachedStrings[2657] ?? StringTable.Decode(2657, 35047, 3);
		}

		public static string ove()
		{
			return StringTable.CachedStrings[2658] ?? StringTable.Decode(2658, 35050, 3);
		}

		public static string ovf()
		{
			return StringTable.CachedStrings[2659] ?? StringTable.Decode(2659, 35053, 3);
		}

		public static string ovg()
		{
			return StringTable.CachedStrings[2660] ?? StringTable.Decode(2660, 35056, 3);
		}

		public static string ovh()
		{
			return StringTable.CachedStrings[2661] ?? StringTable.Decode(2661, 35059, 3);
		}

		public static string ovi()
		{
			return StringTable.CachedStrings[2662] ?? StringTable.Decode(2662, 35062, 3);
		}

		public static string ovj()
		{
			return StringTable.CachedStrings[2663] ?? StringTable.Decode(2663, 35065, 3);
		}

		public static string ovk()
		{
			return StringTable.CachedStrings[2664] ?? StringTable.Decode(2664, 35068, 3);
		}

		public static string ovl()
		{
			return StringTable.CachedStrings[2665] ?? StringTable.Decode(2665, 35071, 3);
		}

		public static string ovm()
		{
			return StringTable.CachedStrings[2666] ?? StringTable.Decode(2666, 35074, 3);
		}

		public static string ovn()
		{
			return StringTable.CachedStrings[2667] ?? StringTable.Decode(2667, 35077, 3);
		}

		public static string ovo()
		{
			return StringTable.CachedStrings[2668] ?? StringTable.Decode(2668, 35080, 3);
		}

		public static string ovp()
		{
			return StringTable.CachedStrings[2669] ?? StringTable.Decode(2669, 35083, 3);
		}

		public static string owf()
		{
			return StringTable.CachedStrings[2670] ?? StringTable.Decode(2670, 35086, 3);
		}

		public static string owl()
		{
			return StringTable.CachedStrings[2671] ?? StringTable.Decode(2671, 35089, 3);
		}

		public static string owm()
		{
			return StringTable.CachedStrings[2672] ?? StringTable.Decode(2672, 35092, 3);
		}

		public static string own()
		{
			return StringTable.CachedStrings[2673] ?? StringTable.Decode(2673, 35095, 3);
		}

		public static string owo()
		{
			return StringTable.CachedStrings[2674] ?? StringTable.Decode(2674, 35098, 3);
		}

		public static string owp()
		{
			return StringTable.CachedStrings[2675] ?? StringTable.Decode(2675, 35101, 3);
		}

		public static string oxa()
		{
			return StringTable.CachedStrings[2676] ?? StringTable.Decode(2676, 35104, 3);
		}

		public static string oxb()
		{
			return StringTable.CachedStrings[2677] ?? StringTable.Decode(2677, 35107, 3);
		}

		public static string oxc()
		{
			return StringTable.CachedStrings[2678] ?? StringTable.Decode(2678, 35110, 3);
		}

		public static string oxh()
		{
			return StringTable.CachedStrings[2679] ?? StringTable.Decode(2679, 35113, 3);
		}

		public static string oxi()
		{
			return StringTable.CachedStrings[2680] ?? StringTable.Decode(2680, 35116, 3);
		}

		public static string oxm()
		{
			return StringTable.CachedStrings[2681] ?? StringTable.Decode(2681, 35119, 3);
		}

		public static string oxt()
		{
			return StringTable.CachedStrings[2682] ?? StringTable.Decode(2682, 35122, 3);
		}

		public static string oxu()
		{
			return StringTable.CachedStrings[2683] ?? StringTable.Decode(2683, 35125, 3);
		}

		public static string oxv()
		{
			return StringTable.CachedStrings[2684] ?? StringTable.Decode(2684, 35128, 3);
		}

		public static string oyb()
		{
			return StringTable.CachedStrings[2685] ?? StringTable.Decode(2685, 35131, 3);
		}

		public static string oyk()
		{
			return StringTable.CachedStrings[2686] ?? StringTable.Decode(2686, 35134, 3);
		}

		public static string oyl()
		{
			return StringTable.CachedStrings[2687] ?? StringTable.Decode(2687, 35137, 3);
		}

		public static string oyo()
		{
			return StringTable.CachedStrings[2688] ?? StringTable.Decode(2688, 35140, 3);
		}

		public static string ozp()
		{
			return StringTable.CachedStrings[2689] ?? StringTable.Decode(2689, 35143, 3);
		}

		public static string ozq()
		{
			return StringTable.CachedStrings[2690] ?? StringTable.Decode(2690, 35146, 3);
		}

		public static string ozr()
		{
			return StringTable.CachedStrings[2691] ?? StringTable.Decode(2691, 35149, 3);
		}

		public static string ozs()
		{
			return StringTable.CachedStrings[2692] ?? StringTable.Decode(2692, 35152, 3);
		}

		public static string ozt()
		{
			return StringTable.CachedStrings[2693] ?? StringTable.Decode(2693, 35155, 3);
		}

		public static string ozu()
		{
			return StringTable.CachedStrings[2694] ?? StringTable.Decode(2694, 35158, 3);
		}

		public static string ozv()
		{
			return StringTable.CachedStrings[2695] ?? StringTable.Decode(2695, 35161, 3);
		}

		public static string ozw()
		{
			return StringTable.CachedStrings[2696] ?? StringTable.Decode(2696, 35164, 3);
		}

		public static string ozx()
		{
			return StringTable.CachedStrings[2697] ?? StringTable.Decode(2697, 35167, 3);
		}

		public static string ozy()
		{
			return StringTable.CachedStrings[2698] ?? StringTable.Decode(2698, 35170, 3);
		}

		public static string ozz()
		{
			return StringTable.CachedStrings[2699] ?? StringTable.Decode(2699, 35173, 3);
		}

		public static string paa()
		{
			return StringTable.CachedStrings[2700] ?? StringTable.Decode(2700, 35176, 3);
		}

		public static string pab()
		{
			return StringTable.CachedStrings[2701] ?? StringTable.Decode(2701, 35179, 3);
		}

		public static string pac()
		{
			return StringTable.CachedStrings[2702] ?? StringTable.Decode(2702, 35182, 3);
		}

		public static string pad()
		{
			return StringTable.CachedStrings[2703] ?? StringTable.Decode(2703, 35185, 3);
		}

		public static string pae()
		{
			return StringTable.CachedStrings[2704] ?? StringTable.Decode(2704, 35188, 3);
		}

		public static string password_hint()
		{
			return StringTable.CachedStrings[2705] ?? StringTable.Decode(2705, 35191, 13);
		}

		public static string pat()
		{
			return StringTable.CachedStrings[2706] ?? StringTable.Decode(2706, 35204, 3);
		}

		public static string pau()
		{
			return StringTable.CachedStrings[2707] ?? StringTable.Decode(2707, 35207, 3);
		}

		public static string paw()
		{
			return StringTable.CachedStrings[2708] ?? StringTable.Decode(2708, 35210, 3);
		}

		public static string paz()
		{
			return StringTable.CachedStrings[2709] ?? StringTable.Decode(2709, 35213, 3);
		}

		public static string pbb()
		{
			return StringTable.CachedStrings[2710] ?? StringTable.Decode(2710, 35216, 3);
		}

		public static string pbd()
		{
			return StringTable.CachedStrings[2711] ?? StringTable.Decode(2711, 35219, 3);
		}

		public static string pbk()
		{
			return StringTable.CachedStrings[2712] ?? StringTable.Decode(2712, 35222, 3);
		}

		public static string pdf()
		{
			return StringTable.CachedStrings[2713] ?? StringTable.Decode(2713, 35225, 3);
		}

		public static string pdg()
		{
			return StringTable.CachedStrings[2714] ?? StringTable.Decode(2714, 35228, 3);
		}

		public static string pfo()
		{
			return StringTable.CachedStrings[2715] ?? StringTable.Decode(2715, 35231, 3);
		}

		public static string pfs()
		{
			return StringTable.CachedStrings[2716] ?? StringTable.Decode(2716, 35234, 3);
		}

		public static string pfw()
		{
			return StringTable.CachedStrings[2717] ?? StringTable.Decode(2717, 35237, 3);
		}

		public static string pfy()
		{
			return StringTable.CachedStrings[2718] ?? StringTable.Decode(2718, 35240, 3);
		}

		public static string pgk()
		{
			return StringTable.CachedStrings[2719] ?? StringTable.Decode(2719, 35243, 3);
		}

		public static string pgl()
		{
			return StringTable.CachedStrings[2720] ?? StringTable.Decode(2720, 35246, 3);
		}

		public static string pgm()
		{
			return StringTable.CachedStrings[2721] ?? StringTable.Decode(2721, 35249, 3);
		}

		public static string pgq()
		{
			return StringTable.CachedStrings[2722] ?? StringTable.Decode(2722, 35252, 3);
		}

		public static string pgr()
		{
			return StringTable.CachedStrings[2723] ?? StringTable.Decode(2723, 35255, 3);
		}

		public static string phl()
		{
			return StringTable.CachedStrings[2724] ?? StringTable.Decode(2724, 35258, 3);
		}

		public static string phone()
		{
			return StringTable.CachedStrings[2725] ?? StringTable.Decode(2725, 35261, 5);
		}

		public static string phw()
		{
			return StringTable.CachedStrings[2726] ?? StringTable.Decode(2726, 35266, 3);
		}

		public static string phx()
		{
			return StringTable.CachedStrings[2727] ?? StringTable.Decode(2727, 35269, 3);
		}

		public static string phy()
		{
			return StringTable.CachedStrings[2728] ?? StringTable.Decode(2728, 35272, 3);
		}

		public static string phz()
		{
			return StringTable.CachedStrings[2729] ?? StringTable.Decode(2729, 35275, 3);
		}

		public static string pia()
		{
			return StringTable.CachedStrings[2730] ?? StringTable.Decode(2730, 35278, 3);
		}

		public static string pif()
		{
			return StringTable.CachedStrings[2731] ?? StringTable.Decode(2731, 35281, 3);
		}

		public static string pih()
		{
			return StringTable.CachedStrings[2732] ?? StringTable.Decode(2732, 35284, 3);
		}

		public static string pij()
		{
			return StringTable.CachedStrings[2733] ?? StringTable.Decode(2733, 35287, 3);
		}

		public static string pjs()
		{
			return StringTable.CachedStrings[2734] ?? StringTable.Decode(2734, 35290, 3);
		}

		public static string pjt()
		{
			return StringTable.CachedStrings[2735] ?? StringTable.Decode(2735, 35293, 3);
		}

		public static string pju()
		{
			return StringTable.CachedStrings[2736] ?? StringTable.Decode(2736, 35296, 3);
		}

		public static string pjv()
		{
			return StringTable.CachedStrings[2737] ?? StringTable.Decode(2737, 35299, 3);
		}

		public static string pjw()
		{
			return StringTable.CachedStrings[2738] ?? StringTable.Decode(2738, 35302, 3);
		}

		public static string pjx()
		{
			return StringTable.CachedStrings[2739] ?? StringTable.Decode(2739, 35305, 3);
		}

		public static string pjy()
		{
			return StringTable.CachedStrings[2740] ?? StringTable.Decode(2740, 35308, 3);
		}

		public static string pjz()
		{
			return StringTable.CachedStrings[2741] ?? StringTable.Decode(2741, 35311, 3);
		}

		public static string pka()
		{
			return StringTable.CachedStrings[2742] ?? StringTable.Decode(2742, 35314, 3);
		}

		public static string pkb()
		{
			return StringTable.CachedStrings[2743] ?? StringTable.Decode(2743, 35317, 3);
		}

		public static string pkc()
		{
			return StringTable.CachedStrings[2744] ?? StringTable.Decode(2744, 35320, 3);
		}

		public static string pkd()
		{
			return StringTable.CachedStrings[2745] ?? StringTable.Decode(2745, 35323, 3);
		}

		public static string pke()
		{
			return StringTable.CachedStrings[2746] ?? StringTable.Decode(2746, 35326, 3);
		}

		public static string pkf()
		{
			return StringTable.CachedStrings[2747] ?? StringTable.Decode(2747, 35329, 3);
		}

		public static string pkg()
		{
			return StringTable.CachedStrings[2748] ?? StringTable.Decode(2748, 35332, 3);
		}

		public static string pkh()
		{
			return StringTable.CachedStrings[2749] ?? StringTable.Decode(2749, 35335, 3);
		}

		public static string pki()
		{
			return StringTable.CachedStrings[2750] ?? StringTable.Decode(2750, 35338, 3);
		}

		public static string pkj()
		{
			return StringTable.CachedStrings[2751] ?? StringTable.Decode(2751, 35341, 3);
		}

		public static string pkk()
		{
			return StringTable.CachedStrings[2752] ?? StringTable.Decode(2752, 35344, 3);
		}

		public static string pkl()
		{
			return StringTable.CachedStrings[2753] ?? StringTable.Decode(2753, 35347, 3);
		}

		public static string pkm()
		{
			return StringTable.CachedStrings[2754] ?? StringTable.Decode(2754, 35350, 3);
		}

		public static string pkn()
		{
			return StringTable.CachedStrings[2755] ?? StringTable.Decode(2755, 35353, 3);
		}

		public static string pko()
		{
			return StringTable.CachedStrings[2756] ?? StringTable.Decode(2756, 35356, 3);
		}

		public static string pkp()
		{
			return StringTable.CachedStrings[2757] ?? StringTable.Decode(2757, 35359, 3);
		}

		public static string pkq()
		{
			return StringTable.CachedStrings[2758] ?? StringTable.Decode(2758, 35362, 3);
		}

		public static string pkr()
		{
			return StringTable.CachedStrings[2759] ?? StringTable.Decode(2759, 35365, 3);
		}

		public static string pks()
		{
			return StringTable.CachedStrings[2760] ?? StringTable.Decode(2760, 35368, 3);
		}

		public static string pkt()
		{
			return StringTable.CachedStrings[2761] ?? StringTable.Decode(2761, 35371, 3);
		}

		public static string pku()
		{
			return StringTable.CachedStrings[2762] ?? StringTable.Decode(2762, 35374, 3);
		}

		public static string pkv()
		{
			return StringTable.CachedStrings[2763] ?? StringTable.Decode(2763, 35377, 3);
		}

		public static string pkw()
		{
			return StringTable.CachedStrings[2764] ?? StringTable.Decode(2764, 35380, 3);
		}

		public static string pkx()
		{
			return StringTable.CachedStrings[2765] ?? StringTable.Decode(2765, 35383, 3);
		}

		public static string pky()
		{
			return StringTable.CachedStrings[2766] ?? StringTable.Decode(2766, 35386, 3);
		}

		public static string please_wait()
		{
			return StringTable.CachedStrings[2767] ?? StringTable.Decode(2767, 35389, 11);
		}

		public static string plm()
		{
			return StringTable.CachedStrings[2768] ?? StringTable.Decode(2768, 35400, 3);
		}

		public static string pmb()
		{
			return StringTable.CachedStrings[2769] ?? StringTable.Decode(2769, 35403, 3);
		}

		public static string pmc()
		{
			return StringTable.CachedStrings[2770] ?? StringTable.Decode(2770, 35406, 3);
		}

		public static string pmd()
		{
			return StringTable.CachedStrings[2771] ?? StringTable.Decode(2771, 35409, 3);
		}

		public static string pme()
		{
			return StringTable.CachedStrings[2772] ?? StringTable.Decode(2772, 35412, 3);
		}

		public static string pmf()
		{
			return StringTable.CachedStrings[2773] ?? StringTable.Decode(2773, 35415, 3);
		}

		public static string pmg()
		{
			return StringTable.CachedStrings[2774] ?? StringTable.Decode(2774, 35418, 3);
		}

		public static string pmh()
		{
			return StringTable.CachedStrings[2775] ?? StringTable.Decode(2775, 35421, 3);
		}

		public static string pmi()
		{
			return StringTable.CachedStrings[2776] ?? StringTable.Decode(2776, 35424, 3);
		}

		public static string pmj()
		{
			return StringTable.CachedStrings[2777] ?? StringTable.Decode(2777, 35427, 3);
		}

		public static string pmk()
		{
			return StringTable.CachedStrings[2778] ?? StringTable.Decode(2778, 35430, 3);
		}

		public static string pml()
		{
			return StringTable.CachedStrings[2779] ?? StringTable.Decode(2779, 35433, 3);
		}

		public static string pmm()
		{
			return StringTable.CachedStrings[2780] ?? StringTable.Decode(2780, 35436, 3);
		}

		public static string pmn()
		{
			return StringTable.CachedStrings[2781] ?? StringTable.Decode(2781, 35439, 3);
		}

		public static string pmo()
		{
			return StringTable.CachedStrings[2782] ?? StringTable.Decode(2782, 35442, 3);
		}

		public static string pmp()
		{
			return StringTable.CachedStrings[2783] ?? StringTable.Decode(2783, 35445, 3);
		}

		public static string pmu()
		{
			return StringTable.CachedStrings[2784] ?? StringTable.Decode(2784, 35448, 3);
		}

		public static string pmv()
		{
			return StringTable.CachedStrings[2785] ?? StringTable.Decode(2785, 35451, 3);
		}

		public static string pmw()
		{
			return StringTable.CachedStrings[2786] ?? StringTable.Decode(2786, 35454, 3);
		}

		public static string pmz()
		{
			return StringTable.CachedStrings[2787] ?? StringTable.Decode(2787, 35457, 3);
		}

		public static string pna()
		{
			return StringTable.CachedStrings[2788] ?? StringTable.Decode(2788, 35460, 3);
		}

		public static string pns()
		{
			return StringTable.CachedStrings[2789] ?? StringTable.Decode(2789, 35463, 3);
		}

		public static string pob()
		{
			return StringTable.CachedStrings[2790] ?? StringTable.Decode(2790, 35466, 3);
		}

		public static string prl()
		{
			return StringTable.CachedStrings[2791] ?? StringTable.Decode(2791, 35469, 3);
		}

		public static string prm()
		{
			return StringTable.CachedStrings[2792] ?? StringTable.Decode(2792, 35472, 3);
		}

		public static string psv()
		{
			return StringTable.CachedStrings[2793] ?? StringTable.Decode(2793, 35475, 3);
		}

		public static string psx()
		{
			return StringTable.CachedStrings[2794] ?? StringTable.Decode(2794, 35478, 3);
		}

		public static string ptf()
		{
			return StringTable.CachedStrings[2795] ?? StringTable.Decode(2795, 35481, 3);
		}

		public static string pvq()
		{
			return StringTable.CachedStrings[2796] ?? StringTable.Decode(2796, 35484, 3);
		}

		public static string pvs()
		{
			return StringTable.CachedStrings[2797] ?? StringTable.Decode(2797, 35487, 3);
		}

		public static string pvu()
		{
			return StringTable.CachedStrings[2798] ?? StringTable.Decode(2798, 35490, 3);
		}

		public static string pvw()
		{
			return StringTable.CachedStrings[2799] ?? StringTable.Decode(2799, 35493, 3);
		}

		public static string pvy()
		{
			return StringTable.CachedStrings[2800] ?? StringTable.Decode(2800, 35496, 3);
		}

		public static string pwa()
		{
			return StringTable.CachedStrings[2801] ?? StringTable.Decode(2801, 35499, 3);
		}

		public static string pwb()
		{
			return StringTable.CachedStrings[2802] ?? StringTable.Decode(2802, 35502, 3);
		}

		public static string pwd()
		{
			return StringTable.CachedStrings[2803] ?? StringTable.Decode(2803, 35505, 3);
		}

		public static string pwv()
		{
			return StringTable.CachedStrings[2804] ?? StringTable.Decode(2804, 35508, 3);
		}

		public static string pxp()
		{
			return StringTable.CachedStrings[2805] ?? StringTable.Decode(2805, 35511, 3);
		}

		public static string pxq()
		{
			return StringTable.CachedStrings[2806] ?? StringTable.Decode(2806, 35514, 3);
		}

		public static string pym()
		{
			return StringTable.CachedStrings[2807] ?? StringTable.Decode(2807, 35517, 3);
		}

		public static string pyp()
		{
			return StringTable.CachedStrings[2808] ?? StringTable.Decode(2808, 35520, 3);
		}

		public static string pys()
		{
			return StringTable.CachedStrings[2809] ?? StringTable.Decode(2809, 35523, 3);
		}

		public static string pyu()
		{
			return StringTable.CachedStrings[2810] ?? StringTable.Decode(2810, 35526, 3);
		}

		public static string pyv()
		{
			return StringTable.CachedStrings[2811] ?? StringTable.Decode(2811, 35529, 3);
		}

		public static string pyw()
		{
			return StringTable.CachedStrings[2812] ?? StringTable.Decode(2812, 35532, 3);
		}

		public static string pyx()
		{
			return StringTable.CachedStrings[2813] ?? StringTable.Decode(2813, 35535, 3);
		}

		public static string pyy()
		{
			return StringTable.CachedStrings[2814] ?? StringTable.Decode(2814, 35538, 3);
		}

		public static string pyz()
		{
			return StringTable.CachedStrings[2815] ?? StringTable.Decode(2815, 35541, 3);
		}

		public static string pza()
		{
			return StringTable.CachedStrings[2816] ?? StringTable.Decode(2816, 35544, 3);
		}

		public static string pzb()
		{
			return StringTable.CachedStrings[2817] ?? StringTable.Decode(2817, 35547, 3);
		}

		public static string pzc()
		{
			return StringTable.CachedStrings[2818] ?? StringTable.Decode(2818, 35550, 3);
		}

		public static string pzd()
		{
			return StringTable.CachedStrings[2819] ?? StringTable.Decode(2819, 35553, 3);
		}

		public static string pze()
		{
			return StringTable.CachedStrings[2820] ?? StringTable.Decode(2820, 35556, 3);
		}

		public static string pzf()
		{
			return StringTable.CachedStrings[2821] ?? StringTable.Decode(2821, 35559, 3);
		}

		public static string pzh()
		{
			return StringTable.CachedStrings[2822] ?? StringTable.Decode(2822, 35562, 3);
		}

		public static string pzm()
		{
			return StringTable.CachedStrings[2823] ?? StringTable.Decode(2823, 35565, 3);
		}

		public static string pzp()
		{
			return StringTable.CachedStrings[2824] ?? StringTable.Decode(2824, 35568, 3);
		}

		public static string qag()
		{
			return StringTable.CachedStrings[2825] ?? StringTable.Decode(2825, 35571, 3);
		}

		public static string qao()
		{
			return StringTable.CachedStrings[2826] ?? StringTable.Decode(2826, 35574, 3);
		}

		public static string qap()
		{
			return StringTable.CachedStrings[2827] ?? StringTable.Decode(2827, 35577, 3);
		}

		public static string qaq()
		{
			return StringTable.CachedStrings[2828] ?? StringTable.Decode(2828, 35580, 3);
		}

		public static string qar()
		{
			return StringTable.CachedStrings[2829] ?? StringTable.Decode(2829, 35583, 3);
		}

		public static string qas()
		{
			return StringTable.CachedStrings[2830] ?? StringTable.Decode(2830, 35586, 3);
		}

		public static string qat()
		{
			return StringTable.CachedStrings[2831] ?? StringTable.Decode(2831, 35589, 3);
		}

		public static string qau()
		{
			return StringTable.CachedStrings[2832] ?? StringTable.Decode(2832, 35592, 3);
		}

		public static string qav()
		{
			return StringTable.CachedStrings[2833] ?? StringTable.Decode(2833, 35595, 3);
		}

		public static string qaw()
		{
			return StringTable.CachedStrings[2834] ?? StringTable.Decode(2834, 35598, 3);
		}

		public static string qax()
		{
			return StringTable.CachedStrings[2835] ?? StringTable.Decode(2835, 35601, 3);
		}

		public static string qay()
		{
			return StringTable.CachedStrings[2836] ?? StringTable.Decode(2836, 35604, 3);
		}

		public static string qaz()
		{
			return StringTable.CachedStrings[2837] ?? StringTable.Decode(2837, 35607, 3);
		}

		public static string qba()
		{
			return StringTable.CachedStrings[2838] ?? StringTable.Decode(2838, 35610, 7);
		}

		public static string qbb()
		{
			return StringTable.CachedStrings[2839] ?? StringTable.Decode(2839, 35617, 3);
		}

		public static string qbc()
		{
			return StringTable.CachedStrings[2840] ?? StringTable.Decode(2840, 35620, 3);
		}

		public static string qbd()
		{
			return StringTable.CachedStrings[2841] ?? StringTable.Decode(2841, 35623, 3);
		}

		public static string qbe()
		{
			return StringTable.CachedStrings[2842] ?? StringTable.Decode(2842, 35626, 3);
		}

		public static string qbf()
		{
			return StringTable.CachedStrings[2843] ?? StringTable.Decode(2843, 35629, 3);
		}

		public static string qbg()
		{
			return StringTable.CachedStrings[2844] ?? StringTable.Decode(2844, 35632, 3);
		}

		public static string qbh()
		{
			return StringTable.CachedStrings[2845] ?? StringTable.Decode(2845, 35635, 3);
		}

		public static string qbi()
		{
			return StringTable.CachedStrings[2846] ?? StringTable.Decode(2846, 35638, 3);
		}

		public static string qbj()
		{
			return StringTable.CachedStrings[2847] ?? StringTable.Decode(2847, 35641, 3);
		}

		public static string qbk()
		{
			return StringTable.CachedStrings[2848] ?? StringTable.Decode(2848, 35644, 3);
		}

		public static string qbl()
		{
			return StringTable.CachedStrings[2849] ?? StringTable.Decode(2849, 35647, 3);
		}

		public static string qbm()
		{
			return StringTable.CachedStrings[2850] ?? StringTable.Decode(2850, 35650, 3);
		}

		public static string qbn()
		{
			return StringTable.CachedStrings[2851] ?? StringTable.Decode(2851, 35653, 3);
		}

		public static string qbo()
		{
			return StringTable.CachedStrings[2852] ?? StringTable.Decode(2852, 35656, 3);
		}

		public static string qbp()
		{
			return StringTable.CachedStrings[2853] ?? StringTable.Decode(2853, 35659, 3);
		}

		public static string qbq()
		{
			return StringTable.CachedStrings[2854] ?? StringTable.Decode(2854, 35662, 3);
		}

		public static string qbr()
		{
			return StringTable.CachedStrings[2855] ?? StringTable.Decode(2855, 35665, 3);
		}

		public static string qbs()
		{
			return StringTable.CachedStrings[2856] ?? StringTable.Decode(2856, 35668, 3);
		}

		public static string qbt()
		{
			return StringTable.CachedStrings[2857] ?? StringTable.Decode(2857, 35671, 3);
		}

		public static string qbu()
		{
			return StringTable.CachedStrings[2858] ?? StringTable.Decode(2858, 35674, 3);
		}

		public static string qbv()
		{
			return StringTable.CachedStrings[2859] ?? StringTable.Decode(2859, 35677, 3);
		}

		public static string qbw()
		{
			return StringTable.CachedStrings[2860] ?? StringTable.Decode(2860, 35680, 3);
		}

		public static string qbx()
		{
			return StringTable.CachedStrings[2861] ?? StringTable.Decode(2861, 35683, 3);
		}

		public static string qdn()
		{
			return StringTable.GetHtmlContentType();
		}

		public static string qgb()
		{
			return StringTable.CachedStrings[2863] ?? StringTable.Decode(2863, 35689, 3);
		}

		public static string qgc()
		{
			return StringTable.CachedStrings[2864] ?? StringTable.Decode(2864, 35692, 3);
		}

		public static string qgd()
		{
			return StringTable.CachedStrings[2865] ?? StringTable.Decode(2865, 35695, 3);
		}

		public static string qge()
		{
			return StringTable.CachedStrings[2866] ?? StringTable.Decode(2866, 35698, 7);
		}

		public static string qgg()
		{
			return StringTable.CachedStrings[2867] ?? StringTable.Decode(2867, 35705, 3);
		}

		public static string qgh()
		{
			return StringTable.CachedStrings[2868] ?? StringTable.Decode(2868, 35708, 3);
		}

		public static string qgi()
		{
			return StringTable.CachedStrings[2869] ?? StringTable.Decode(2869, 35711, 3);
		}

		public static string qgj()
		{
			return StringTable.CachedStrings[2870] ?? StringTable.Decode(2870, 35714, 3);
		}

		public static string qgk()
		{
			return StringTable.CachedStrings[2871] ?? StringTable.Decode(2871, 35717, 3);
		}

		public static string qgl()
		{
			return StringTable.CachedStrings[2872] ?? StringTable.Decode(2872, 35720, 3);
		}

		public static string qgm()
		{
			return StringTable.CachedStrings[2873] ?? StringTable.Decode(2873, 35723, 3);
		}

		public static string qgn()
		{
			return StringTable.CachedStrings[2874] ?? StringTable.Decode(2874, 35726, 3);
		}

		public static string qgo()
		{
			return StringTable.CachedStrings[2875] ?? StringTable.Decode(2875, 35729, 3);
		}

		public static string qgp()
		{
			return StringTable.CachedStrings[2876] ?? StringTable.Decode(2876, 35732, 3);
		}

		public static string qgq()
		{
			return StringTable.CachedStrings[2877] ?? StringTable.Decode(2877, 35735, 3);
		}

		public static string qgu()
		{
			return StringTable.CachedStrings[2878] ?? StringTable.Decode(2878, 35738, 3);
		}

		public static string qgz()
		{
			return StringTable.CachedStrings[2879] ?? StringTable.Decode(2879, 35741, 3);
		}

		public static string qha()
		{
			return StringTable.CachedStrings[2880] ?? StringTable.Decode(2880, 35744, 3);
		}

		public static string qhc()
		{
			return StringTable.CachedStrings[2881] ?? StringTable.Decode(2881, 35747, 3);
		}

		public static string qhv()
		{
			return StringTable.CachedStrings[2882] ?? StringTable.Decode(2882, 35750, 3);
		}

		public static string qif()
		{
			return StringTable.CachedStrings[2883] ?? StringTable.Decode(2883, 35753, 3);
		}

		public static string qik()
		{
			return StringTable.CachedStrings[2884] ?? StringTable.Decode(2884, 35756, 3);
		}

		public static string qil()
		{
			return StringTable.CachedStrings[2885] ?? StringTable.Decode(2885, 35759, 3);
		}

		public static string qkm()
		{
			return StringTable.CachedStrings[2886] ?? StringTable.Decode(2886, 35762, 3);
		}

		public static string qkr()
		{
			return StringTable.CachedStrings[2887] ?? StringTable.Decode(2887, 35765, 3);
		}

		public static string qku()
		{
			return StringTable.CachedStrings[2888] ?? StringTable.Decode(2888, 35768, 3);
		}

		public static string qkv()
		{
			return StringTable.CachedStrings[2889] ?? StringTable.Decode(2889, 35771, 3);
		}

		public static string qkw()
		{
			return StringTable.CachedStrings[2890] ?? StringTable.Decode(2890, 35774, 3);
		}

		public static string qkx()
		{
			return StringTable.CachedStrings[2891] ?? StringTable.Decode(2891, 35777, 3);
		}

		public static string qky()
		{
			return StringTable.CachedStrings[2892] ?? StringTable.Decode(2892, 35780, 3);
		}

		public static string qkz()
		{
			return StringTable.CachedStrings[2893] ?? StringTable.Decode(2893, 35783, 3);
		}

		public static string qla()
		{
			return StringTable.CachedStrings[2894] ?? StringTable.Decode(2894, 35786, 3);
		}

		public static string qlb()
		{
			return StringTable.CachedStrings[2895] ?? StringTable.Decode(2895, 35789, 3);
		}

		public static string qlc()
		{
			return StringTable.CachedStrings[2896] ?? StringTable.Decode(2896, 35792, 3);
		}

		public static string qld()
		{
			return StringTable.CachedStrings[2897] ?? StringTable.Decode(2897, 35795, 3);
		}

		public static string qle()
		{
			return StringTable.CachedStrings[2898] ?? StringTable.Decode(2898, 35798, 3);
		}

		public static string qlf()
		{
			return StringTable.CachedStrings[2899] ?? StringTable.Decode(2899, 35801, 3);
		}

		public static string qlg()
		{
			return StringTable.CachedStrings[2900] ?? StringTable.Decode(2900, 35804, 3);
		}

		public static string qlh()
		{
			return StringTable.CachedStrings[2901] ?? StringTable.Decode(2901, 35807, 3);
		}

		public static string qli()
		{
			return StringTable.CachedStrings[2902] ?? StringTable.Decode(2902, 35810, 3);
		}

		public static string qlj()
		{
			return StringTable.CachedStrings[2903] ?? StringTable.Decode(2903, 35813, 3);
		}

		public static string qlk()
		{
			return StringTable.CachedStrings[2904] ?? StringTable.Decode(2904, 35816, 3);
		}

		public static string qll()
		{
			return StringTable.CachedStrings[2905] ?? StringTable.Decode(2905, 35819, 3);
		}

		public static string qlm()
		{
			return StringTable.CachedStrings[2906] ?? StringTable.Decode(2906, 35822, 3);
		}

		public static string qln()
		{
			return StringTable.CachedStrings[2907] ?? StringTable.Decode(2907, 35825, 3);
		}

		public static string qlo()
		{
			return StringTable.CachedStrings[2908] ?? StringTable.Decode(2908, 35828, 3);
		}

		public static string qlp()
		{
			return StringTable.CachedStrings[2909] ?? StringTable.Decode(2909, 35831, 3);
		}

		public static string qlq()
		{
			return StringTable.CachedStrings[2910] ?? StringTable.Decode(2910, 35834, 7);
		}

		public static string qlr()
		{
			return StringTable.CachedStrings[2911] ?? StringTable.Decode(2911, 35841, 3);
		}

		public static string qls()
		{
			return StringTable.CachedStrings[2912] ?? StringTable.Decode(2912, 35844, 3);
		}

		public static string qlt()
		{
			return StringTable.CachedStrings[2913] ?? StringTable.Decode(2913, 35847, 7);
		}

		public static string qlu()
		{
			return StringTable.CachedStrings[2914] ?? StringTable.Decode(2914, 35854, 3);
		}

		public static string qlv()
		{
			return StringTable.CachedStrings[2915] ?? StringTable.Decode(2915, 35857, 3);
		}

		public static string qlw()
		{
			return StringTable.CachedStrings[2916] ?? StringTable.Decode(2916, 35860, 3);
		}

		public static string qlx()
		{
			return StringTable.CachedStrings[2917] ?? StringTable.Decode(2917, 35863, 3);
		}

		public static string qly()
		{
			return StringTable.CachedStrings[2918] ?? StringTable.Decode(2918, 35866, 3);
		}

		public static string qlz()
		{
			return StringTable.CachedStrings[2919] ?? StringTable.Decode(2919, 35869, 3);
		}

		public static string qma()
		{
			return StringTable.CachedStrings[2920] ?? StringTable.Decode(2920, 35872, 3);
		}

		public static string qmb()
		{
			return StringTable.CachedStrings[2921] ?? StringTable.Decode(2921, 35875, 3);
		}

		public static string qmc()
		{
			return StringTable.CachedStrings[2922] ?? StringTable.Decode(2922, 35878, 3);
		}

		public static string qmd()
		{
			return StringTable.CachedStrings[2923] ?? StringTable.Decode(2923, 35881, 3);
		}

		public static string qme()
		{
			return StringTable.CachedStrings[2924] ?? StringTable.Decode(2924, 35884, 3);
		}

		public static string qmf()
		{
			return StringTable.CachedStrings[2925] ?? StringTable.Decode(2925, 35887, 3);
		}

		public static string qmg()
		{
			return StringTable.CachedStrings[2926] ?? StringTable.Decode(2926, 35890, 3);
		}

		public static string qmh()
		{
			return StringTable.CachedStrings[2927] ?? StringTable.Decode(2927, 35893, 3);
		}

		public static string qmi()
		{
			return StringTable.CachedStrings[2928] ?? StringTable.Decode(2928, 35896, 7);
		}

		public static string qmj()
		{
			return StringTable.CachedStrings[2929] ?? StringTable.Decode(2929, 35903, 3);
		}

		public static string qmk()
		{
			return StringTable.CachedStrings[2930] ?? StringTable.Decode(2930, 35906, 3);
		}

		public static string qml()
		{
			return StringTable.CachedStrings[2931] ?? StringTable.Decode(2931, 35909, 3);
		}

		public static string qmm()
		{
			return StringTable.CachedStrings[2932] ?? StringTable.Decode(2932, 35912, 3);
		}

		public static string qmn()
		{
			return StringTable.CachedStrings[2933] ?? StringTable.Decode(2933, 35915, 3);
		}

		public static string qmo()
		{
			return StringTable.CachedStrings[2934] ?? StringTable.Decode(2934, 35918, 3);
		}

		public static string qmp()
		{
			return StringTable.CachedStrings[2935] ?? StringTable.Decode(2935, 35921, 3);
		}

		public static string qmq()
		{
			return StringTable.CachedStrings[2936] ?? StringTable.Decode(2936, 35924, 3);
		}

		public static string qmr()
		{
			return StringTable.CachedStrings[2937] ?? StringTable.Decode(2937, 35927, 3);
		}

		public static string qpa()
		{
			return StringTable.CachedStrings[2938] ?? StringTable.Decode(2938, 35930, 3);
		}

		public static string qpd()
		{
			return StringTable.CachedStrings[2939] ?? StringTable.Decode(2939, 35933, 3);
		}

		public static string qpu()
		{
			return StringTable.CachedStrings[2940] ?? StringTable.Decode(2940, 35936, 3);
		}

		public static string qpv()
		{
			return StringTable.CachedStrings[2941] ?? StringTable.Decode(2941, 35939, 3);
		}

		public static string qpy()
		{
			return StringTable.CachedStrings[2942] ?? StringTable.Decode(2942, 35942, 3);
		}

		public static string qpz()
		{
			return StringTable.CachedStrings[2943] ?? StringTable.Decode(2943, 35945, 3);
		}

		public static string qqa()
		{
			return StringTable.CachedStrings[2944] ?? StringTable.Decode(2944, 35948, 3);
		}

		public static string qqc()
		{
			return StringTable.CachedStrings[2945] ?? StringTable.Decode(2945, 35951, 3);
		}

		public static string qqd()
		{
			return StringTable.CachedStrings[2946] ?? StringTable.Decode(2946, 35954, 3);
		}

		public static string qqe()
		{
			return StringTable.CachedStrings[2947] ?? StringTable.Decode(2947, 35957, 3);
		}

		public static string qqf()
		{
			return StringTable.CachedStrings[2948] ?? StringTable.Decode(2948, 35960, 3);
		}

		public static string qqg()
		{
			return StringTable.CachedStrings[2949] ?? StringTable.Decode(2949, 35963, 3);
		}

		public static string qqi()
		{
			return StringTable.CachedStrings[2950] ?? StringTable.Decode(2950, 35966, 3);
		}

		public static string qqp()
		{
			return StringTable.CachedStrings[2951] ?? StringTable.Decode(2951, 35969, 3);
		}

		public static string qqq()
		{
			return StringTable.CachedStrings[2952] ?? StringTable.Decode(2952, 35972, 3);
		}

		public static string qrq()
		{
			return StringTable.CachedStrings[2953] ?? StringTable.Decode(2953, 35975, 3);
		}

		public static string qrr()
		{
			return StringTable.CachedStrings[2954] ?? StringTable.Decode(2954, 35978, 3);
		}

		public static string qrs()
		{
			return StringTable.CachedStrings[2955] ?? StringTable.Decode(2955, 35981, 3);
		}

		public static string qrt()
		{
			return StringTable.CachedStrings[2956] ?? StringTable.Decode(2956, 35984, 3);
		}

		public static string qru()
		{
			return StringTable.CachedStrings[2957] ?? StringTable.Decode(2957, 35987, 3);
		}

		public static string qrv()
		{
			return StringTable.CachedStrings[2958] ?? StringTable.Decode(2958, 35990, 3);
		}

		public static string qrw()
		{
			return StringTable.CachedStrings[2959] ?? StringTable.Decode(2959, 35993, 3);
		}

		public static string qrx()
		{
			return StringTable.CachedStrings[2960] ?? StringTable.Decode(2960, 35996, 3);
		}

		public static string qry()
		{
			return StringTable.CachedStrings[2961] ?? StringTable.Decode(2961, 35999, 3);
		}

		public static string qrz()
		{
			return StringTable.CachedStrings[2962] ?? StringTable.Decode(2962, 36002, 3);
		}

		public static string qsc()
		{
			return StringTable.CachedStrings[2963] ?? StringTable.Decode(2963, 36005, 3);
		}

		public static string qsl()
		{
			return StringTable.CachedStrings[2964] ?? StringTable.Decode(2964, 36008, 3);
		}

		public static string qsm()
		{
			return StringTable.CachedStrings[2965] ?? StringTable.Decode(2965, 36011, 3);
		}

		public static string qsn()
		{
			return StringTable.CachedStrings[2966] ?? StringTable.Decode(2966, 36014, 3);
		}

		public static string qso()
		{
			return StringTable.CachedStrings[2967] ?? StringTable.Decode(2967, 36017, 3);
		}

		public static string qsp()
		{
			return StringTable.CachedStrings[2968] ?? StringTable.Decode(2968, 36020, 3);
		}

		public static string qsq()
		{
			return StringTable.CachedStrings[2969] ?? StringTable.Decode(2969, 36023, 3);
		}

		public static string qsr()
		{
			return StringTable.CachedStrings[2970] ?? StringTable.Decode(2970, 36026, 3);
		}

		public static string qss()
		{
			return StringTable.CachedStrings[2971] ?? StringTable.Decode(2971, 36029, 3);
		}

		public static string qst()
		{
			return StringTable.CachedStrings[2972] ?? StringTable.Decode(2972, 36032, 3);
		}

		public static string qsu()
		{
			return StringTable.CachedStrings[2973] ?? StringTable.Decode(2973, 36035, 3);
		}

		public static string qsv()
		{
			return StringTable.CachedStrings[2974] ?? StringTable.Decode(2974, 36038, 3);
		}

		public static string qsw()
		{
			return StringTable.CachedStrings[2975] ?? StringTable.Decode(2975, 36041, 3);
		}

		public static string qsx()
		{
			return StringTable.CachedStrings[2976] ?? StringTable.Decode(2976, 36044, 3);
		}

		public static string qsy()
		{
			return StringTable.CachedStrings[2977] ?? StringTable.Decode(2977, 36047, 3);
		}

		public static string qsz()
		{
			return StringTable.CachedStrings[2978] ?? StringTable.Decode(2978, 36050, 3);
		}

		public static string qta()
		{
			return StringTable.CachedStrings[2979] ?? StringTable.Decode(2979, 36053, 3);
		}

		public static string qwi()
		{
			return StringTable.CachedStrings[2980] ?? StringTable.Decode(2980, 36056, 3);
		}

		public static string qwn()
		{
			return StringTable.CachedStrings[2981] ?? StringTable.Decode(2981, 36059, 3);
		}

		public static string qxe()
		{
			return StringTable.CachedStrings[2982] ?? StringTable.Decode(2982, 36062, 3);
		}

		public static string qxh()
		{
			return StringTable.CachedStrings[2983] ?? StringTable.Decode(2983, 36065, 3);
		}

		public static string qyi()
		{
			return StringTable.CachedStrings[2984] ?? StringTable.Decode(2984, 36068, 3);
		}

		public static string qyj()
		{
			return StringTable.CachedStrings[2985] ?? StringTable.Decode(2985, 36071, 3);
		}

		public static string qyk()
		{
			return StringTable.CachedStrings[2986] ?? StringTable.Decode(2986, 36074, 3);
		}

		public static string qyl()
		{
			return StringTable.CachedStrings[2987] ?? StringTable.Decode(2987, 36077, 3);
		}

		public static string qym()
		{
			return StringTable.CachedStrings[2988] ?? StringTable.Decode(2988, 36080, 3);
		}

		public static string qyn()
		{
			return StringTable.CachedStrings[2989] ?? StringTable.Decode(2989, 36083, 3);
		}

		public static string qyx()
		{
			return StringTable.CachedStrings[2990] ?? StringTable.Decode(2990, 36086, 3);
		}

		public static string qyy()
		{
			return StringTable.CachedStrings[2991] ?? StringTable.Decode(2991, 36089, 3);
		}

		public static string qyz()
		{
			return StringTable.CachedStrings[2992] ?? StringTable.Decode(2992, 36092, 3);
		}

		public static string qza()
		{
			return StringTable.CachedStrings[2993] ?? StringTable.Decode(2993, 36095, 3);
		}

		public static string qzb()
		{
			return StringTable.CachedStrings[2994] ?? StringTable.Decode(2994, 36098, 3);
		}

		public static string qzc()
		{
			return StringTable.CachedStrings[2995] ?? StringTable.Decode(2995, 36101, 3);
		}

		public static string qzd()
		{
			return StringTable.CachedStrings[2996] ?? StringTable.Decode(2996, 36104, 3);
		}

		public static string qze()
		{
			return StringTable.CachedStrings[2997] ?? StringTable.Decode(2997, 36107, 3);
		}

		public static string qzf()
		{
			return StringTable.CachedStrings[2998] ?? StringTable.Decode(2998, 36110, 3);
		}

		public static string qzg()
		{
			return StringTable.CachedStrings[2999] ?? StringTable.Decode(2999, 36113, 3);
		}

		public static string qzh()
		{
			return StringTable.CachedStrings[3000] ?? StringTable.Decode(3000, 36116, 3);
		}

		public static string qzi()
		{
			return StringTable.CachedStrings[3001] ?? StringTable.Decode(3001, 36119, 3);
		}

		public static string qzj()
		{
			return StringTable.CachedStrings[3002] ?? StringTable.Decode(3002, 36122, 3);
		}

		public static string qzk()
		{
			return StringTable.CachedStrings[3003] ?? StringTable.Decode(3003, 36125, 3);
		}

		public static string qzl()
		{
			return StringTable.CachedStrings[3004] ?? StringTable.Decode(3004, 36128, 3);
		}

		public static string qzm()
		{
			return StringTable.CachedStrings[3005] ?? StringTable.Decode(3005, 36131, 3);
		}

		public static string qzn()
		{
			return StringTable.CachedStrings[3006] ?? StringTable.Decode(3006, 36134, 3);
		}

		public static string qzo()
		{
			return StringTable.CachedStrings[3007] ?? StringTable.Decode(3007, 36137, 3);
		}

		public static string raj()
		{
			return StringTable.CachedStrings[3008] ?? StringTable.Decode(3008, 36140, 3);
		}

		public static string rak()
		{
			return StringTable.CachedStrings[3009] ?? StringTable.Decode(3009, 36143, 3);
		}

		public static string ral()
		{
			return StringTable.CachedStrings[3010] ?? StringTable.Decode(3010, 36146, 3);
		}

		public static string ram()
		{
			return StringTable.CachedStrings[3011] ?? StringTable.Decode(3011, 36149, 3);
		}

		public static string ran()
		{
			return StringTable.CachedStrings[3012] ?? StringTable.Decode(3012, 36152, 3);
		}

		public static string rao()
		{
			return StringTable.CachedStrings[3013] ?? StringTable.Decode(3013, 36155, 3);
		}

		public static string rap()
		{
			return StringTable.CachedStrings[3014] ?? StringTable.Decode(3014, 36158, 3);
		}

		public static string raq()
		{
			return StringTable.CachedStrings[3015] ?? StringTable.Decode(3015, 36161, 3);
		}

		public static string ras()
		{
			return StringTable.CachedStrings[3016] ?? StringTable.Decode(3016, 36164, 3);
		}

		public static string rat()
		{
			return StringTable.CachedStrings[3017] ?? StringTable.Decode(3017, 36167, 3);
		}

		public static string rau()
		{
			return StringTable.CachedStrings[3018] ?? StringTable.Decode(3018, 36170, 3);
		}

		public static string rav()
		{
			return StringTable.CachedStrings[3019] ?? StringTable.Decode(3019, 36173, 3);
		}

		public static string raw()
		{
			return StringTable.CachedStrings[3020] ?? StringTable.Decode(3020, 36176, 3);
		}

		public static string rax()
		{
			return StringTable.CachedStrings[3021] ?? StringTable.Decode(3021, 36179, 3);
		}

		public static string ray()
		{
			return StringTable.CachedStrings[3022] ?? StringTable.Decode(3022, 36182, 3);
		}

		public static string raz()
		{
			return StringTable.CachedStrings[3023] ?? StringTable.Decode(3023, 36185, 3);
		}

		public static string rba()
		{
			return StringTable.CachedStrings[3024] ?? StringTable.Decode(3024, 36188, 3);
		}

		public static string rbb()
		{
			return StringTable.CachedStrings[3025] ?? StringTable.Decode(3025, 36191, 3);
		}

		public static string rbc()
		{
			return StringTable.CachedStrings[3026] ?? StringTable.Decode(3026, 36194, 3);
		}

		public static string rbd()
		{
			return StringTable.CachedStrings[3027] ?? StringTable.Decode(3027, 36197, 3);
		}

		public static string rbe()
		{
			return StringTable.CachedStrings[3028] ?? StringTable.Decode(3028, 36200, 3);
		}

		public static string rbf()
		{
			return StringTable.CachedStrings[3029] ?? StringTable.Decode(3029, 36203, 3);
		}

		public static string rbg()
		{
			return StringTable.CachedStrings[3030] ?? StringTable.Decode(3030, 36206, 3);
		}

		public static string rbh()
		{
			return StringTable.CachedStrings[3031] ?? StringTable.Decode(3031, 36209, 3);
		}

		public static string rbi()
		{
			return StringTable.CachedStrings[3032] ?? StringTable.Decode(3032, 36212, 3);
		}

		public static string rbj()
		{
			return StringTable.CachedStrings[3033] ?? StringTable.Decode(3033, 36215, 3);
		}

		public static string rbk()
		{
			return StringTable.CachedStrings[3034] ?? StringTable.Decode(3034, 36218, 3);
		}

		public static string rbl()
		{
			return StringTable.CachedStrings[3035] ?? StringTable.Decode(3035, 36221, 3);
		}

		public static string rbm()
		{
			return StringTable.CachedStrings[3036] ?? StringTable.Decode(3036, 36224, 3);
		}

		public static string rbn()
		{
			return StringTable.CachedStrings[3037] ?? StringTable.Decode(3037, 36227, 3);
		}

		public static string rbo()
		{
			return StringTable.CachedStrings[3038] ?? StringTable.Decode(3038, 36230, 3);
		}

		public static string rbp()
		{
			return StringTable.CachedStrings[3039] ?? StringTable.Decode(3039, 36233, 3);
		}

		public static string rbq()
		{
			return StringTable.CachedStrings[3040] ?? StringTable.Decode(3040, 36236, 3);
		}

		public static string rbr()
		{
			return StringTable.CachedStrings[3041] ?? StringTable.Decode(3041, 36239, 3);
		}

		public static string rbs()
		{
			return StringTable.CachedStrings[3042] ?? StringTable.Decode(3042, 36242, 3);
		}

		public static string rdv()
		{
			return StringTable.CachedStrings[3043] ?? StringTable.Decode(3043, 36245, 3);
		}

		public static string rdw()
		{
			return StringTable.CachedStrings[3044] ?? StringTable.Decode(3044, 36248, 3);
		}

		public static string rdx()
		{
			return StringTable.CachedStrings[3045] ?? StringTable.Decode(3045, 36251, 3);
		}

		public static string rdy()
		{
			return StringTable.CachedStrings[3046] ?? StringTable.Decode(3046, 36254, 3);
		}

		public static string rdz()
		{
			return StringTable.CachedStrings[3047] ?? StringTable.Decode(3047, 36257, 3);
		}

		public static string rea()
		{
			return StringTable.CachedStrings[3048] ?? StringTable.Decode(3048, 36260, 3);
		}

		public static string registration_number()
		{
			return StringTable.CachedStrings[3049] ?? StringTable.Decode(3049, 36263, 19);
		}

		public static string regno()
		{
			return StringTable.CachedStrings[3050] ?? StringTable.Decode(3050, 36282, 5);
		}

		public static string rel()
		{
			return StringTable.CachedStrings[3051] ?? StringTable.Decode(3051, 36287, 3);
		}

		public static string rem()
		{
			return StringTable.CachedStrings[3052] ?? StringTable.Decode(3052, 36290, 3);
		}

		public static string ren()
		{
			return StringTable.CachedStrings[3053] ?? StringTable.Decode(3053, 36293, 3);
		}

		public static string reo()
		{
			return StringTable.CachedStrings[3054] ?? StringTable.Decode(3054, 36296, 3);
		}

		public static string reschedule_pending_unavailable()
		{
			return StringTable.CachedStrings[3055] ?? StringTable.Decode(3055, 36299, 30);
		}

		public static string ret()
		{
			return StringTable.CachedStrings[3056] ?? StringTable.Decode(3056, 36329, 3);
		}

		public static string rfj()
		{
			return StringTable.CachedStrings[3057] ?? StringTable.Decode(3057, 36332, 3);
		}

		public static string rfk()
		{
			return StringTable.CachedStrings[3058] ?? StringTable.Decode(3058, 36335, 3);
		}

		public static string rfl()
		{
			return StringTable.CachedStrings[3059] ?? StringTable.Decode(3059, 36338, 3);
		}

		public static string rfm()
		{
			return StringTable.CachedStrings[3060] ?? StringTable.Decode(3060, 36341, 3);
		}

		public static string rfn()
		{
			return StringTable.CachedStrings[3061] ?? StringTable.Decode(3061, 36344, 3);
		}

		public static string rfo()
		{
			return StringTable.CachedStrings[3062] ?? StringTable.Decode(3062, 36347, 3);
		}

		public static string rfp()
		{
			return StringTable.CachedStrings[3063] ?? StringTable.Decode(3063, 36350, 3);
		}

		public static string rfq()
		{
			return StringTable.CachedStrings[3064] ?? StringTable.Decode(3064, 36353, 3);
		}

		public static string rfr()
		{
			return StringTable.CachedStrings[3065] ?? StringTable.Decode(3065, 36356, 3);
		}

		public static string rfs()
		{
			return StringTable.CachedStrings[3066] ?? StringTable.Decode(3066, 36359, 3);
		}

		public static string rft()
		{
			return StringTable.CachedStrings[3067] ?? StringTable.Decode(3067, 36362, 3);
		}

		public static string rfu()
		{
			return StringTable.CachedStrings[3068] ?? StringTable.Decode(3068, 36365, 3);
		}

		public static string rfv()
		{
			return StringTable.CachedStrings[3069] ?? StringTable.Decode(3069, 36368, 3);
		}

		public static string rfw()
		{
			return StringTable.CachedStrings[3070] ?? StringTable.Decode(3070, 36371, 3);
		}

		public static string rfx()
		{
			return StringTable.CachedStrings[3071] ?? StringTable.Decode(3071, 36374, 3);
		}

		public static string rfy()
		{
			return StringTable.CachedStrings[3072] ?? StringTable.Decode(3072, 36377, 3);
		}

		public static string rfz()
		{
			return StringTable.CachedStrings[3073] ?? StringTable.Decode(3073, 36380, 3);
		}

		public static string rga()
		{
			return StringTable.CachedStrings[3074] ?? StringTable.Decode(3074, 36383, 3);
		}

		public static string rgb()
		{
			return StringTable.CachedStrings[3075] ?? StringTable.Decode(3075, 36386, 3);
		}

		public static string save()
		{
			return StringTable.CachedStrings[3076] ?? StringTable.Decode(3076, 36389, 4);
		}

		public static string scorecard_approval()
		{
			return StringTable.CachedStrings[3077] ?? StringTable.Decode(3077, 36393, 18);
		}

		public static string scorecard_cant_be_deleted()
		{
			return StringTable.CachedStrings[3078] ?? StringTable.Decode(3078, 36411, 25);
		}

		public static string scorecard_delete()
		{
			return StringTable.CachedStrings[3079] ?? StringTable.Decode(3079, 36436, 16);
		}

		public static string scorecard_licensed()
		{
			return StringTable.CachedStrings[3080] ?? StringTable.Decode(3080, 36452, 18);
		}

		public static string scorecard_none_found()
		{
			return StringTable.CachedStrings[3081] ?? StringTable.Decode(3081, 36470, 20);
		}

		public static string scorecard_pending()
		{
			return StringTable.CachedStrings[3082] ?? StringTable.Decode(3082, 36490, 17);
		}

		public static string scorecard_pending_unavailable()
		{
			return StringTable.CachedStrings[3083] ?? StringTable.Decode(3083, 36507, 29);
		}

		public static string scorecard_removal_warning()
		{
			return StringTable.CachedStrings[3084] ?? StringTable.Decode(3084, 36536, 25);
		}

		public static string scorecard_reschedule()
		{
			return StringTable.CachedStrings[3085] ?? StringTable.Decode(3085, 36561, 20);
		}

		public static string scorecard_reset()
		{
			return StringTable.CachedStrings[3086] ?? StringTable.Decode(3086, 36581, 15);
		}

		public static string scorecard_reset_info()
		{
			return StringTable.CachedStrings[3087] ?? StringTable.Decode(3087, 36596, 20);
		}

		public static string scorecard_unavailable()
		{
			return StringTable.CachedStrings[3088] ?? StringTable.Decode(3088, 36616, 21);
		}

		public static string season()
		{
			return StringTable.CachedStrings[3089] ?? StringTable.Decode(3089, 36637, 6);
		}

		public static string sender()
		{
			return StringTable.CachedStrings[3090] ?? StringTable.Decode(3090, 36643, 6);
		}

		public static string sms_management_report()
		{
			return StringTable.CachedStrings[3091] ?? StringTable.Decode(3091, 36649, 21);
		}

		public static string sms_management_status()
		{
			return StringTable.CachedStrings[3092] ?? StringTable.Decode(3092, 36670, 21);
		}

		public static string sms_message_template()
		{
			return StringTable.CachedStrings[3093] ?? StringTable.Decode(3093, 36691, 20);
		}

		public static string sms_messages()
		{
			return StringTable.SettingsTitle();
		}

		public static string sms_page_key()
		{
			return StringTable.GetSmsPageName();
		}

		public static string start_date_caps()
		{
			return StringTable.CachedStrings[3096] ?? StringTable.Decode(3096, 36735, 15);
		}

		public static string subject()
		{
			return StringTable.CachedStrings[3097] ?? StringTable.Decode(3097, 36750, 7);
		}

		public static string update()
		{
			return StringTable.CachedStrings[3098] ?? StringTable.Decode(3098, 36757, 6);
		}

		public static string view_messages()
		{
			return StringTable.CachedStrings[3099] ?? StringTable.Decode(3099, 36763, 13);
		}
	}
}
