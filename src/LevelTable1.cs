/// <summary>
/// Layouts 25 to 49 of the even levels (level L uses layout L/2). Rows are split by '-', the first row is the bottom one; 'x' and 's' are cells with no tile (nothing makes a wall of 's', so a path crosses it as it crosses 'x'), '.' a tile; 'z' ends the layout.
/// </summary>
public class LevelTable1 {
	public static string[] TabDef0 = {
		"xxxxxxx-x..x..x-x.....x-x.....x-x.....x-x.....x-xxxxxxxz",
		"xxxxxxx-x.....x-x...x.x-x..x..x-x.x...x-x.....x-xxxxxxxz",
		"xxxxxxx-x.....x-x..s..x-x.sss.x-x..s..x-x.....x-xxxxxxxz",
		"xxxxxxx-xxxxxxx-xx...xx-x.....x-xx...xx-xxx.xxx-xxxxxxxz",
		"xxxxxxx-x.....x-x.....x-x..x..x-x..x..x-x.....x-x.....x-xxxxxxxz",
		"xxxxxxx-x.....x-x.....x-x.....x-x.....x-x.....x-x.....x-xxxxxxxz",
		"xxxxxxx-x..x..x-x...x.x-x..x..x-x.x...x-x.....x-x.....x-xxxxxxxz",
		"xxxxxxx-x.....x-x..s..x-x..s..x-x.sss.x-x..s..x-x.....x-xxxxxxxz",
		"xxxxxxxx-xxx..xxx-xx....xx-x......x-x......x-xx....xx-xxx..xxx-xxxxxxxxz",
		"xxxxxxxx-x......x-x......x-x..xx..x-x..xx..x-x......x-x......x-xxxxxxxxz",
		"xxxxxxxx-x......x-x......x-x......x-x......x-x......x-x......x-xxxxxxxxz",
		"xxxxxxxx-x......x-x...x..x-x..x...x-x.x....x-x....x.x-x......x-xxxxxxxxz",
		"xxxxxxxx-x...x..x-x...s..x-x...s..x-x.ssss.x-x...s..x-x......x-xxxxxxxxz",
		"xxxxxxxx-xxx..xxx-xx....xx-x......x-x......x-xx....xx-xxx..xxx-xxxxxxxxz",
		"xxxxxxxx-x......x-x......x-x..xx..x-x..xx..x-x......x-x......x-xxxxxxxxz",
		"xxxxxxxx-x......x-x......x-x......x-x......x-x......x-x......x-xxxxxxxxz",
		"xxxxxxxx-x......x-x...x..x-x..x...x-x.x....x-x....x.x-x......x-xxxxxxxxz",
		"xxxxxxxx-x...x..x-x...s..x-x...s..x-x.ssss.x-x...s..x-x......x-xxxxxxxxz",
		"xxxxxxxx-xxx..xxx-xx....xx-x......x-x......x-x......x-xx....xx-xxx..xxx-xxxxxxxxz",
		"xxxxxxxx-x......x-x......x-x..xx..x-x..xx..x-x..xx..x-x......x-x......x-xxxxxxxxz",
		"xxxxxxxx-x......x-x......x-x......x-x......x-x......x-x......x-x......x-xxxxxxxxz",
		"xxxxxxxx-x...x..x-x...x..x-x..x...x-x.x....x-x....x.x-x...x..x-x......x-xxxxxxxxz",
		"xxxxxxxx-x......x-x...s..x-x...s..x-x.ssss.x-x...s..x-x...s..x-x......x-xxxxxxxxz",
		"xxxxxxxx-xxx..xxx-xx....xx-x......x-x......x-x......x-xx....xx-xxx..xxx-xxxxxxxxz",
		"xxxxxxxx-x......x-x......x-x..xx..x-x..xx..x-x..xx..x-x......x-x......x-xxxxxxxxz",
	};
}
