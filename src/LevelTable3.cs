/// <summary>
/// Layouts 75 to 99 of the even levels (level L uses layout L/2). Rows are split by '-', the first row is the bottom one; 'x' and 's' are cells with no tile (nothing makes a wall of 's', so a path crosses it as it crosses 'x'), '.' a tile; 'z' ends the layout.
/// </summary>
public class LevelTable3 {
	public static string[] TabDef0 = {
		"xxxxxxxxxx-x........x-x........x-x........x-x........x-x........x-x........x-x........x-x........x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-x....x...x-x...x....x-x..x...x.x-x.x...x..x-x....x...x-x...x....x-x..x...x.x-x.x...x..x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-x........x-x....s...x-x....s...x-x....s...x-x.ssssss.x-x....s...x-x....s...x-x....s...x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-xxxx..xxxx-xxx....xxx-xx......xx-x........x-x........x-x........x-xx......xx-xxx....xxx-xxxx..xxxx-xxxxxxxxxxz",
		"xxxxxxxxxx-x........x-x........x-x..xxxx..x-x..xxxx..x-x..xxxx..x-x..xxxx..x-x..xxxx..x-x........x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-x........x-x........x-x........x-x........x-x........x-x........x-x........x-x........x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-x....x...x-x...x....x-x..x...x.x-x.x...x..x-x....x...x-x...x....x-x..x...x.x-x.x...x..x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxx-x........x-x....s...x-x....s...x-x....s...x-x.ssssss.x-x....s...x-x....s...x-x....s...x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxxx-xxxx.x.xxxx-xxx.....xxx-xx.......xx-x.........x-x.........x-x.........x-xx.......xx-xxx.....xxx-xxxx...xxxx-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x.........x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x.........x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x...x...x.x-x..x...x..x-x.x...x...x-x....x....x-x...x...x.x-x..x...x..x-x.x...x...x-x....x....x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x....s....x-x....s....x-x....s....x-x....s....x-x.sssssss.x-x....s....x-x....s....x-x....s....x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-xxxx...xxxx-xxx.....xxx-xxx.....xxx-xx.......xx-x.........x-x.........x-xx.......xx-xxx.....xxx-xxx.....xxx-xxxx...xxxx-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x.........x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x.........x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x...x...x.x-x..x...x..x-x.x...x...x-x....x....x-x...x...x.x-x..x...x..x-x.x...x...x-x....x....x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x....s....x-x....s....x-x....s....x-x....s....x-x.sssssss.x-x....s....x-x....s....x-x....s....x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-xxxx...xxxx-xxx.....xxx-xxx.....xxx-xx.......xx-x.........x-x.........x-xx.......xx-xxx.....xxx-xxx.....xxx-xxxx...xxxx-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x.........x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x..xxxxx..x-x.........x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x...x...x.x-x..x...x..x-x.x...x...x-x....x....x-x...x...x.x-x..x...x..x-x.x...x...x-x....x....x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-x.........x-x....s....x-x....s....x-x....s....x-x....s....x-x.sssssss.x-x....s....x-x....s....x-x....s....x-x.........x-xxxxxxxxxxxz",
		"xxxxxxxxxxx-xxxx...xxxx-xxx.....xxx-xxx.....xxx-xx.......xx-x.........x-x.........x-xx.......xx-xxx.....xxx-xxx.....xxx-xxxx...xxxx-xxxxxxxxxxxz",
		"xxxxxxxxxxxx-x..........x-x..........x-x..xxxxxx..x-x..xxxxxx..x-x..xxxxxx..x-x..xxxxxx..x-x..xxxxxx..x-x..xxxxxx..x-x..xxxxxx..x-x..........x-x..........x-xxxxxxxxxxxxz",
	};
}
