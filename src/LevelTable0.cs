/// <summary>
/// Layouts 0 to 24 of the even levels (level L uses layout L/2). Rows are split by '-', the first row is the bottom one; 'x' and 's' are cells with no tile (nothing makes a wall of 's', so a path crosses it as it crosses 'x'), '.' a tile; 'z' ends the layout.
/// </summary>
public class LevelTable0 {
	public static string[] TabDef0 = {
		"xxxxxx-x....x-x....x-x....x-x....x-xxxxxxz",
		"xxxxxx-x..x.x-x....x-x..x.x-x....x-xxxxxxz",
		"xxxxxx-x..x.x-x..s.x-x.ss.x-x....x-xxxxxxz",
		"xxxxxx-xx..xx-x....x-x....x-xx..xx-xxxxxxz",
		"xxxxxx-x....x-x....x-x....x-x....x-xxxxxxz",
		"xxxxxx-x....x-x....x-x....x-x....x-xxxxxxz",
		"xxxxxx-x..x.x-x....x-x..x.x-x....x-xxxxxxz",
		"xxxxxx-x..x.x-x..s.x-x.ss.x-x....x-xxxxxxz",
		"xxxxxx-xx..xx-x....x-x....x-xx..xx-xxxxxxz",
		"xxxxxx-x....x-x....x-x....x-x....x-xxxxxxz",
		"xxxxxx-x....x-x....x-x....x-x....x-xxxxxxz",
		"xxxxxx-x..x.x-x....x-x..x.x-x....x-xxxxxxz",
		"xxxxxx-x..x.x-x..s.x-x.ss.x-x....x-xxxxxxz",
		"xxxxxx-xx..xx-x....x-x....x-xx..xx-xxxxxxz",
		"xxxxxx-x....x-x....x-x....x-x....x-xxxxxxz",
		"xxxxxx-x....x-x....x-x....x-x....x-x....x-xxxxxxz",
		"xxxxxx-x....x-x....x-x..x.x-x.x..x-x....x-xxxxxxz",
		"xxxxxxx-x.....x-x..s..x-x.sss.x-x..s..x-x.....x-xxxxxxxz",
		"xxxxxxx-xxxxxxx-xx...xx-x.....x-xx...xx-xxx.xxx-xxxxxxxz",
		"xxxxxxx-x.....x-x.....x-x..x..x-x.....x-x.....x-xxxxxxxz",
		"xxxxxxx-x..x..x-x.....x-x.....x-x.....x-x.....x-xxxxxxxz",
		"xxxxxxx-x.....x-x...x.x-x..x..x-x.x...x-x.....x-xxxxxxxz",
		"xxxxxxx-x.....x-x..s..x-x.sss.x-x..s..x-x.....x-xxxxxxxz",
		"xxxxxxx-xxxxxxx-xx...xx-x.....x-xx...xx-xxx.xxx-xxxxxxxz",
		"xxxxxxx-x.....x-x.....x-x..x..x-x.....x-x.....x-xxxxxxxz",
	};
}
