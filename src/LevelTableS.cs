/// <summary>
/// The special layouts of the odd levels, picked by MakeCube.DataInit (0 to 5); same format as LevelTable0.
/// </summary>
public class LevelTableS {
	public static string[] TabDef0 = {
		"xxxxxxxxxx-xxxx..xxxx-xxx....xxx-xx......xx-x........x-x........x-x........x-xx......xx-xxx....xxx-xxxx..xxxx-xxxxxxxxxxz",
		"xxxxxx-x..x.x-x....x-x..x.x-x....x-xxxxxxz",
		"xxxxxxxx-x......x-x...s..x-x.ssss.x-x...s..x-x......x-xxxxxxxxz",
		"xxxxxxxxx-x.......x-x.......x-x..xxx..x-x..xxx..x-x.......x-x.......x-xxxxxxxxxz",
		"xxxxxxxxxx-x....x...x-x...x....x-x..x...x.x-x.x...x..x-x....x...x-x...x....x-x..x...x.x-x........x-xxxxxxxxxxz",
		"xxxxxxxxxxx-xxxx...xxxx-xxx.....xxx-xxx.....xxx-xx.......xx-x.........x-x.........x-xx.......xx-xxx.....xxx-xxx.....xxx-xxxx...xxxx-xxxxxxxxxxxz",
	};
}
