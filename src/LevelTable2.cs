/// <summary>
/// Layouts 50 to 74 of the even levels (level L uses layout L/2). Rows are split by '-', the first row is the bottom one; 'x' and 's' are cells with no tile (nothing makes a wall of 's', so a path crosses it as it crosses 'x'), '.' a tile; 'z' ends the layout.
/// </summary>
public class LevelTable2 {
	public static string[] TabDef0 = {
		"xxxxxxxxx-x...x...x-x.......x-x.......x-x.......x-x.......x-x.......x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-x...x...x-x...x...x-x..x....x-x.x...x.x-x....x..x-x...x...x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-x.......x-x...s...x-x...s...x-x.sssss.x-x...s...x-x...s...x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-xxx.x.xxx-xx.....xx-x.......x-x.......x-x.......x-xx.....xx-xxx...xxx-xxxxxxxxxz",
		"xxxxxxxxx-x.......x-x.......x-x..xxx..x-x..xxx..x-x..xxx..x-x.......x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-x...x...x-x.......x-x.......x-x.......x-x.......x-x.......x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-x...x...x-x...x...x-x..x....x-x.x...x.x-x....x..x-x...x...x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-x.......x-x...s...x-x...s...x-x...s...x-x.sssss.x-x...s...x-x...s...x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-xxxx.xxxx-xxx...xxx-xx.....xx-x.......x-x.......x-xx.....xx-xxx...xxx-xxxx.xxxx-xxxxxxxxxz",
		"xxxxxxxxx-x.......x-x.......x-x..xxx..x-x..xxx..x-x..xxx..x-x..xxx..x-x.......x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-x.......x-x.......x-x.......x-x.......x-x.......x-x.......x-x.......x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-x...x...x-x...x...x-x..x....x-x.x...x.x-x....x..x-x...x...x-x..x....x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-x.......x-x...s...x-x...s...x-x...s...x-x.sssss.x-x...s...x-x...s...x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-xxxx.xxxx-xxx...xxx-xx.....xx-x.......x-x.......x-xx.....xx-xxx...xxx-xxxx.xxxx-xxxxxxxxxz",
		"xxxxxxxxx-x.......x-x.......x-x..xxx..x-x..xxx..x-x..xxx..x-x..xxx..x-x.......x-x.......x-xxxxxxxxxz",
		"xxxxxxxxx-x.......x-x.......x-x.......x-x.......x-x.......x-x.......x-x.......x-x.......x-xxxxxxxxxz",
		"xxxxxxxxxx-x....x...x-x...x....x-x..x...x.x-x.x...x..x-x....x...x-x...x....x-x..x...x.x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-x....x...x-x....s...x-x....s...x-x....s...x-x.ssssss.x-x....s...x-x....s...x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-xxxx..xxxx-xxx....xxx-xx......xx-x........x-x........x-xx......xx-xxx....xxx-xxxx..xxxx-xxxxxxxxxxz",
		"xxxxxxxxxx-x........x-x........x-x..xxxx..x-x..xxxx..x-x..xxxx..x-x..xxxx..x-x........x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-x........x-x........x-x........x-x........x-x........x-x........x-x........x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-x....x...x-x...x....x-x..x...x.x-x.x...x..x-x....x...x-x...x....x-x..x...x.x-x.x...x..x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-x........x-x....s...x-x....s...x-x....s...x-x.ssssss.x-x....s...x-x....s...x-x....s...x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-xxxx..xxxx-xxx....xxx-xx......xx-x........x-x........x-x........x-xx......xx-xxx....xxx-xxxx..xxxx-xxxxxxxxxxz",
		"xxxxxxxxxx-x........x-x........x-x..xxxx..x-x..xxxx..x-x..xxxx..x-x..xxxx..x-x..xxxx..x-x........x-x........x-xxxxxxxxxxz",
	};
}
