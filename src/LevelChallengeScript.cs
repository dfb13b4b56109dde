/*
 * Builds a 4-by-5 grid of level tiles for a challenge mode and fills each tile with its level
 * number, best time and count read from PlayerPrefs. A touch can open an unlocked level, flip
 * between pages or go back to the menu. Start creates the tiles, binds their text children by
 * instance name, reads the records, places the title, arrows and home button, and then sets
 * RunStep to 100. Update then steps a timed state machine that fills the labels before it enables
 * touch input. A page change rewinds that machine to step 1000 so the labels are refilled, and the
 * page and chosen level are written back to MenuScript statics.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelChallengeScript : MonoBehaviour {
	private GameObject MenuBackObj;
	private GameObject MenuNameObj;
	private GameObject MenuLeftObj;
	private GameObject MenuRightObj;
	private GameObject MenuHomeObj;
	private string Langauge;
	/// <summary>
	/// Screen width divided by 1080, used only to scale font sizes; for example, a 720-pixel-wide
	/// screen gives 0.667 and a font size of 33.
	/// </summary>
	private float DevScale = 1.0f;
	private float Scale2 = 1.0f;
	private int DefMaxX = 4;
	private int DefMaxY = 5;
	private GameObject[] FrameObject;
	/// <summary>
	/// Slot idx holds the parts of the tile instance named LevelOne:(idx+1), so only slots 0 to 19
	/// are filled for the 4-by-5 grid.
	/// </summary>
	private GameObject[] FrameGuiText1;
	private GameObject[] FrameGuiText2;
	private GameObject[] FrameGuiText3;
	private GameObject[] FrameGuiLock;
	/// <summary>
	/// Indexed [column, row], with row 0 at the bottom of the screen because CalePosY grows with
	/// the row.
	/// </summary>
	private GameObject[,] childFrameObj;
	private float FrameWidth;
	private float FrameHeight;
	/// <summary>
	/// Set by GetTouchObjXY to the grid cell that was hit, or -1 on a miss; TouchOneProc reads it
	/// right after.
	/// </summary>
	private int SelFrameIdxX;
	private int SelFrameIdxY;
	private float KeyBusyTime = 0;
	private string FinalTimeFormatted;
	/// <summary>
	/// Touches are ignored until the state machine reaches step 1002.
	/// </summary>
	private bool StartRunFlag = false;
	private float CurrentRunTime;
	private string MessageString;
	private float RateHW;
	private int SelLevel;
	private int SelPage = 0;
	private int SelPageMax = 0;
	GUIStyle smallFont;
	GUIStyle smallRedFont;
	Quaternion quatAng = Quaternion.identity;
	/// <summary>
	/// Countdown in seconds used by the Update state machine; it is only decremented while it is
	/// non-negative.
	/// </summary>
	float StepCount = 0;
	int RunStep = 0;
	float RecordTimeOne = 0;
	int MaxLevelOne = 0;
	int[] RecordCount;
	/// <summary>
	/// Highest unlocked zero-based level index: levels whose index is at most this value show no
	/// lock.
	/// </summary>
	public static int RunMaxLevel = 0;
	/// <summary>
	/// Indexed by zero-based level; this array is static, so it stays reachable from outside this
	/// scene object.
	/// </summary>
	public static float[] RecordTime;
	private bool InternetExistFlag = false;
	private float TouchDisableTime = 0;
	private int DefMaxLevelC = 0;
	void Awake()
	{
	}
	void Start () {
		RateHW = (float)Screen.width / (float)Screen.height;
		DefMaxLevelC = MenuScript.DefMaxLevelC;
		SelPage = MenuScript.SelPage;
		// Ceiling division gives the page count; for example, 45 levels with 20 per page gives
		// (45+19)/20 = 3 pages.
		SelPageMax = (DefMaxLevelC + DefMaxX*DefMaxY - 1) / (DefMaxX*DefMaxY);
		Debug.Log("DefMaxLevelC ="+ DefMaxLevelC);
		DevScale = Screen.width / 1080.0f;
		Scale2 *= DevScale;
		childFrameObj = new GameObject[DefMaxX, DefMaxY];
		FrameObject = new GameObject[30];
		FrameGuiText1 = new GameObject[30];
		FrameGuiText2 = new GameObject[30];
		FrameGuiText3 = new GameObject[30];
		FrameGuiLock = new GameObject[30];

		// These must be allocated before ReadRecord fills slots 0 to 299.
		RecordTime = new float[501];
		RecordCount = new int[501];
		FrameWidth = 1.20f;
		FrameHeight = 1.00f;

		// FrameWidth and FrameHeight must already be set because tile placement uses them, and the
		// tiles must exist before FindFrameAll looks them up by name.
		CreateLevelFrameObject();
		FindFrameAll();
		smallFont = new GUIStyle();
		smallFont.normal.textColor = Color.white;
		smallFont.fontSize = (int)(50.0f*DevScale);
		smallRedFont = new GUIStyle();
		smallRedFont.normal.textColor = Color.red;
		smallRedFont.fontSize = (int)(50.0f*DevScale);
		StartRunFlag = false;
		StepCount = 0.1f;
		Langauge = StartScript.Langauge;
		InternetExistFlag = MenuScript.InternetExistFlag;
		ReadRecord();
		ShowNameAndArrow(0);
		// Starts the Update state machine.
		RunStep = 100;
	}
	//----------------------------------------------------
	// 画面表示
	//----------------------------------------------------
	void CreateLevelFrameObject()
	{
		int idxX;
		int idxY;
		int idx = 0;
		for(idxY = 0; idxY < DefMaxY; idxY++)
		{
			for(idxX = 0; idxX < DefMaxX; idxX++)
			{
				// Tile idx+1 is placed top row first, so names 1 to 4 go on grid row 4 and names
				// 17 to 20 on row 0.
				CreateLevelFrameObjectOne(idxX,DefMaxY-idxY-1,idx+1);
				idx++;
			}
		}
	}
	//----------------------------------------------------
	void SetLevelFrameName()
	{
		int idxX;
		int idxY;
		string str0;
		string str1;
		string str2;
		string str3;
		int levelmax = RunMaxLevel;
		int idx = 0;
		int idx0;
		// Zero-based index of the first level on the current page; for example, page 2 starts at
		// 40.
		int curPageTop = SelPage*(DefMaxX*DefMaxY);
		for(idxX = 0; idxX < DefMaxX; idxX++)
		{
			for(idxY = 0; idxY < DefMaxY; idxY++)
			{
				idx0 = idx+1;
				idx0 = curPageTop+idx+1;
				str0 = string.Empty + idx0;
				idx0 = curPageTop+idx;
				// A level is unlocked when its zero-based index is at most RunMaxLevel.
				if (idx0 <= levelmax){
					float timep = RecordTime[idx+curPageTop];
					// A stored time under 2 seconds counts as no record, so the tile shows only
					// its number.
					if (timep < 2.0f){
						str1 = string.Empty;
						str2 = string.Empty;
						str3 = "0"; // unlock
					}else{
						TimeSpan time = TimeSpan.FromSeconds(timep);
						// Hours are folded into minutes; for example, 3725 seconds gives 1 hour, 2
						// minutes and 5 seconds, shown as 62:05.
						str1 = string.Format("{0:D2}:{1:D2}",(time.Hours*60+time.Minutes),time.Seconds);
						str2 = "("+RecordCount[idx+curPageTop]+")";
						str3 = "0"; // unlock
					}
				}else{
					str1 = string.Empty;
					str2 = string.Empty;
					str3 = "1"; // lock
				}
				SetFrameName(idx,str0,str1,str2,str3);
				idx++;
			}
		}
	}
	//----------------------------------------------------
	void CreateLevelFrameObjectOne(int resX, int resY, int resLevel)
	{
		Vector3 pos = new Vector3();
		Vector3 scale = new Vector3();
		Vector4 MyColor = new Vector4();
		float ax,ay;
		ax = CalePosX(resX);
		ay = CalePosY(resY);
		scale = new Vector3(0.135f, 0.135f, 0.135f);
		pos = new Vector3(ax, ay, -2.9f);
		UnityEngine.Object prefab = Resources.Load("Level/LevelOne");
		// The LevelOne:n name is the key that FindFrameAll and LevelMessScript use to find this
		// tile's children.
		childFrameObj[resX,resY] = Instantiate(prefab, pos, quatAng) as GameObject;
		childFrameObj[resX,resY].transform.localScale = scale;
		childFrameObj[resX,resY].name = "LevelOne:"+(resLevel);
		MyColor = childFrameObj[resX,resY].GetComponent<Renderer>().material.color;
		// Colour channels are in the 0-1 range, so an alpha of 210 out of 255 is 210/255.
		MyColor.w = 210.0F/255.0F;
		childFrameObj[resX,resY].GetComponent<Renderer>().material.color = MyColor;
	}
	//----------------------------------------------------
	void FindFrameAll()
	{
		int idx = 0;
		int idxMax = DefMaxX*DefMaxY;
		int resLevel;
		string Str;
		// Relies on CreateLevelFrameObject having named every tile LevelOne:1 to LevelOne:20.
		while(idx < idxMax){
			resLevel = idx+1;
			Str = "LevelOne:"+resLevel;
			FrameGuiText1[idx] = GameObject.Find(Str+"/Canvas/TextNo");
			FrameGuiText1[idx].GetComponent<Text>().text = string.Empty;
			FrameGuiText2[idx] = GameObject.Find(Str+"/Canvas/TextScore");
			FrameGuiText2[idx].GetComponent<Text>().text = string.Empty;
			FrameGuiText3[idx] = GameObject.Find(Str+"/Canvas/TextWins");
			FrameGuiText3[idx].GetComponent<Text>().text = string.Empty;
			FrameGuiLock[idx] = GameObject.Find(Str+"/level_lock");
			idx++;
		}
	}
	//----------------------------------------------------
	void SetFrameName(int res, string str0, string str1, string str2,string str3)
	{
		FrameGuiText1[res].GetComponent<Text>().text = str0;
		FrameGuiText2[res].GetComponent<Text>().text = str1;
		FrameGuiText3[res].GetComponent<Text>().text = str2;
		// Only the first character of str3 is checked: '0' hides the lock icon and anything else
		// shows it.
		if (str3[0]=='0'){ // unlock
			FrameGuiLock[res].SetActive(false);
		}else{ // lock
			FrameGuiLock[res].SetActive(true);
		}
	}
	//----------------------------------------------------
	void Update () {
		if(StepCount >= 0){
			StepCount -= Time.deltaTime;
		}
		switch (RunStep) {
		// Waits 0.3 seconds after the scene starts.
		case 100: // init
			StepCount = 0.3f;
			RunStep++;
			break;
		case 101:
			if (StepCount > 0) break;
			RunStep = 1000;
			break;
		// Page changes re-enter the machine here, wait 0.1 seconds and then refill the labels.
		case 1000: // init2
			StepCount = 0.1f;
			RunStep++;
			break;
		case 1001:
			if (StepCount > 0) break;
			StepCount = 0.1f;
			RunStep++;
			SetLevelFrameName();
			break;
		// After this step RunStep becomes 1003, which matches no case, so the machine idles with
		// touch input enabled.
		case 1002:
			StepCount = 1;
			StartRunFlag = true;
			RunStep++;
			break;
		case 9900: // Menu Scene
			// Moving to 9999 makes the scene load happen only once.
			RunStep = 9999;
			Application.LoadLevel("Menu");
			break;
		}
		if (KeyBusyTime >= 0){
			KeyBusyTime -= Time.deltaTime;
		}
		if(StartRunFlag){
			foreach (Touch touch in Input.touches) {
				// Only the Began phase counts, so a held finger triggers one action.
				if(touch.phase == TouchPhase.Began){ // タッチ開始
					Vector2 fingerPos = touch.position;
					TouchOneProc(fingerPos);
				}
			}
		}
	}
	//----------------------------------------------------
	void TouchOneProc(Vector2 fingerPos)
	{
		// Converts the screen position to world units so it can be compared with the tile and
		// button positions.
		Vector3 tp = Camera.main.ScreenToWorldPoint(fingerPos);
		int sel = GetTouchObjXY(tp.x, tp.y);
		Debug.Log("TouchOneProc "+sel);
		if(sel == 1){
			// The touched cell's grid row counts up from the bottom (CalePosY grows with y), so it
			// is flipped to a top-down row.
			int SelLevelThisPage = (DefMaxY-SelFrameIdxY-1)*DefMaxX + SelFrameIdxX;
			// For example, the tile at column 1, row 4 (the top row) gives (5-4-1)*4+1 = 1 on the
			// page, the same slot as the instance named LevelOne:2.
			int sel0 = SelPage*(DefMaxX*DefMaxY) + SelLevelThisPage;
			Debug.Log("sel locked ??"+ sel0 + " " + RunMaxLevel+" " + SelPage);
			// Cells past the last level on the final page do nothing.
			if(sel0 >= DefMaxLevelC){
				Debug.Log("sel Out Range!");
				return;
			}
			if(sel0 > RunMaxLevel){
				Debug.Log("sel locked!");
				return;
			}
			SelLevel = sel0;
			// The first three levels set MenuScript.HintCount to 3 before MainGame loads.
			if(SelLevel < 3){
				MenuScript.HintCount = 3;
			}
			MenuScript.SelLevel = SelLevel;
			StartScript.InterstitialShowFlag = true;
			Application.LoadLevel("MainGame");
		}else if(sel == 2){
			// Paging wraps around: left from page 0 goes to the last page, and right from the last
			// page goes to page 0.
			if(SelPage > 0){
				SelPage--;
			}else{
				SelPage = SelPageMax-1;
			}
			MenuScript.SelPage = SelPage;
			RunStep = 1000;
			Debug.Log("sel Left "+ SelPage);
		}else if(sel == 3){
			if(SelPage < SelPageMax-1){
				SelPage++;
			}else{
				SelPage = 0;
			}
			MenuScript.SelPage = SelPage;
			RunStep = 1000;
			Debug.Log("sel right "+ SelPage +" " + SelPageMax);
		}else if(sel == 4){
			RunStep = 9900;
			Debug.Log("sel home"+ SelPage);
		}
	}
	//----------------------------------------------------
	void EraseAll()
	{
		int idx;
		string Str0 = "RunMaxLevelC";
		PlayerPrefs.SetInt(Str0, 0);
		// Uses the same keys, with the same 0 to 299 range, that ReadRecord reads.
		for (idx=0; idx<300; idx++) {
			Str0 = "RecordTimeC" + idx;
			PlayerPrefs.SetFloat(Str0, 0.0f);
			Str0 = "RecordCountC" + idx;
			PlayerPrefs.SetInt(Str0, 0);
		}
	}
	//----------------------------------------------------
	void ReadRecord()
	{
		int idx;
		string Str0 = "RunMaxLevelC";
		Debug.Log("str ="+Str0);
		// PlayerPrefs returns 0 for a key that was never saved, so a new install starts with only
		// level 0 unlocked.
		RunMaxLevel = PlayerPrefs.GetInt(Str0);
		// MenuScript receives the value before the negative clamp at the end of this method.
		MenuScript.RunMaxSubLevelC = RunMaxLevel;
		for (idx=0; idx<300; idx++) {
			Str0 = "RecordTimeC" + idx;
			RecordTime[idx] = PlayerPrefs.GetFloat(Str0);
			Str0 = "RecordCountC" + idx;
			RecordCount[idx] = PlayerPrefs.GetInt(Str0);
			// Counts are capped at 99999 and negative times are raised to 0 before display.
			if(RecordCount[idx] > 99999){
				RecordCount[idx] = 99999;
			}
			if(RecordTime[idx] < 0){
				RecordTime[idx] = 0;
			}
		}
		if(RunMaxLevel < 0){
			RunMaxLevel = 0;
		}
	}
	//----------------------------------------------------
	void OnGUI() {
		// Escape leads to the same menu transition as the home button.
		if(Input.GetKeyDown(KeyCode.Escape)){
			RunStep = 9900;
			return;
		}
	}
	//----------------------------------------------------
	void ShowNameAndArrow(int rep)
	{
		Vector3 pos = new Vector3();
		float ax,ay;
		string imageName = string.Empty;
		// Each object is destroyed before it is recreated, so a repeated call does not leave
		// duplicates behind.
		if(MenuBackObj != null){
			Destroy(MenuBackObj);
		}
		float yy = -0.825f;
		float bb = 3.825f;
		if(RateHW >= 0.63f){
			yy = -0.95f;
			bb = 3.95f;
		}
		pos = new Vector3(0.0f, 0.0f, -2.88f);
		ax = Screen.width/2.0f;
		ay = 4.3f;
		if(MenuNameObj != null){
			Destroy(MenuNameObj);
		}
		pos = new Vector3(0.0f, ay, -2.70f);
		imageName = "Level/pblv_challenge";
		UnityEngine.Object prefab = Resources.Load(imageName);
		MenuNameObj = Instantiate(prefab, pos, quatAng) as GameObject;
		if(MenuLeftObj != null){
			Destroy(MenuLeftObj);
		}
		if(MenuRightObj != null){
			Destroy(MenuRightObj);
		}
		if(MenuHomeObj != null){
			Destroy(MenuHomeObj);
		}
		quatAng.eulerAngles = new Vector3(0,0,0);

		// CalePosY(-1.1) is -2.55, which puts the buttons below the bottom tile row at -1.45.
		ay = CalePosY(-1.1f);

		// With a width of 1.2, the left arrow sits at x = -1.5 and the right arrow at x = 1.5.
		ax = CalePosX(0.25f);
		pos = new Vector3(ax, ay, -2.90f);
		prefab = Resources.Load("Level/level_left");
		MenuLeftObj = Instantiate(prefab, pos, quatAng) as GameObject;
		Vector4 MyColor = MenuLeftObj.GetComponent<Renderer>().material.color;
		MyColor.w = 0.7f;
		MenuLeftObj.GetComponent<Renderer>().material.color = MyColor;

		ax = CalePosX(2.75f);
		pos = new Vector3(ax, ay, -2.90f);
		prefab = Resources.Load("Level/level_right");
		MenuRightObj = Instantiate(prefab, pos, quatAng) as GameObject;
		MyColor = MenuRightObj.GetComponent<Renderer>().material.color;
		MyColor.w = 0.7f;
		MenuRightObj.GetComponent<Renderer>().material.color = MyColor;

		quatAng.eulerAngles = new Vector3(0,0,0);
		ay = CalePosY(-1.1f);
		ax = 0.0f;
		pos = new Vector3(ax, ay, -2.90f);
		prefab = Resources.Load("Level/level_home1");
		MenuHomeObj = Instantiate(prefab, pos, quatAng) as GameObject;
		MyColor = MenuHomeObj.GetComponent<Renderer>().material.color;
		MyColor.w = 0.6f;
		MenuHomeObj.GetComponent<Renderer>().material.color = MyColor;
	}
	//----------------------------------------------------
	float CalePosX(float x)
	{
		float pp;
		float em = FrameWidth;
		// Centres the columns on x = 0; with a width of 1.2, columns 0 to 3 map to -1.8, -0.6, 0.6
		// and 1.8.
		pp = x-(DefMaxX/2.0f);
		pp = pp*em + em*0.5f;
		return pp;
	}
	//----------------------------------------------------
	float CalePosY(float y)
	{
		float pp;
		float em = FrameHeight;
		// With a height of 1.0, rows 0 to 4 map to -1.45 through 2.55 in steps of 1.0.
		pp = y-(DefMaxY/2.0f);
		pp = pp*em + em*1.05f;
		return pp;
	}
	//----------------------------------------------------
	int GetTouchObjXY(float thx, float thy)
	{
		int nIdxX,nIdxY;
		float x,y;
		// Each tile's hit box is 3/4 of half a frame: plus or minus 0.45 wide and 0.375 tall
		// around the tile centre.
		float evX = FrameWidth/2.0f * 3.0f/4.0f;
		float evY = FrameHeight/2.0f * 3.0f/4.0f;
		for (nIdxY=0; nIdxY < DefMaxY; nIdxY++) {
			for (nIdxX = 0; nIdxX < DefMaxX; nIdxX++) {
				x = CalePosX(nIdxX);
				y = CalePosY(nIdxY);
				if (thx < x-evX){
					continue;
				}
				if (thx > x+evX){
					continue;
				}
				if (thy < y-evY){
					continue;
				}
				if (thy > y+evY){
					continue;
				}
				SelFrameIdxX = nIdxX;
				SelFrameIdxY = nIdxY;
				return 1;
			}
		}
		// The arrow hit box is wider, at plus or minus 0.8 by 0.333; tiles are tested first, so a
		// tile wins where the two overlap.
		evX = FrameWidth/1.5f;
		evY = FrameHeight/3.0f;
		Vector3 worldPoint = MenuLeftObj.transform.position;
		if (thx > worldPoint.x-evX && thx < worldPoint.x+evX && thy > worldPoint.y-evY && thy < worldPoint.y+evY){
			return 2;
		}
		worldPoint = MenuRightObj.transform.position;
		if (thx > worldPoint.x-evX && thx < worldPoint.x+evX && thy > worldPoint.y-evY && thy < worldPoint.y+evY){
			return 3;
		}

		// The home box is plus or minus 0.39 wide, which keeps it clear of the arrow boxes that
		// end at x = -0.7 and 0.7.
		evX = FrameWidth/2.0f * 0.65f;
		evY = FrameHeight/2.0f * 3.0f/4.0f;
		worldPoint = MenuHomeObj.transform.position;
		if (thx > worldPoint.x-evX && thx < worldPoint.x+evX && thy > worldPoint.y-evY && thy < worldPoint.y+evY){
			return 4;
		}
		// Return codes: 1 is a tile, 2 is left, 3 is right, 4 is home and 0 is a miss; a miss also
		// clears the selected cell.
		SelFrameIdxX = -1;
		SelFrameIdxY = -1;
		MessageString = "-1";
		return 0;
	}
}
