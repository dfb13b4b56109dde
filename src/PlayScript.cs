/*
 * Runs one level of the play scene. Start sizes the top-bar HUD to the screen, loads the level's
 * saved best time, hides the finish and game-over dialogs and asks the "Scripts" object to build
 * the board through SendMessage. Update counts down against DefAllRunTime and steps a RunStep
 * state machine toward either the finish dialog plus record write, once FinalFlag moves through 1,
 * 2 and 3 (this class only resets it to 0 or sets 99), or the game-over dialog when time runs out.
 * OnGUI draws the HUD and buttons and, once the clock runs, turns clicks into raycasts. Clicks and
 * buttons only store a choice in SelMenuFunction, which the next Update acts on.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;


public class PlayScript : MonoBehaviour {

	public GUISkin skin;

	public Texture2D myGUI_Play;
	public Texture2D myGUI_Next;
	public Texture2D myGUI_Home;
	public Texture2D myGUI_Hint;
	public Texture2D myGUI_Reshuffle;
	public Texture2D myGUI_TopBar1080;
	public Texture2D myGUI_TopBar768;
	public Texture2D myGUI_BottomBar1080;
	public Texture2D myGUI_BottomBar768;
	public Texture2D myGUI_GameOver;

	/// <summary>
	/// Holds x,y pairs at indices 0–7 for the level, tile-count, elapsed-time and best-time labels
	/// in ShowUI, scaled from a 1080-pixel-wide layout.
	/// </summary>
	private float[] GuiLabelStartXY = new float[10];
	GameObject CubeManager;
	float GuiScoreTitleStartX;

	float GuiScoreTitleStartY;

	float GuiScoreTitleWidth;

	float GuiScoreTitleHeight;

	private GUIStyle gsPlay = new GUIStyle() ;
	private GUIStyle gsHome = new GUIStyle() ;
	private GUIStyle gsHint = new GUIStyle() ;
	private GUIStyle gsReshuffle = new GUIStyle() ;
	private GUIStyle gsTopBar = new GUIStyle() ;
	private GUIStyle gsBottomBar = new GUIStyle() ;

	Vector3 touchStart;

	/// <summary>
	/// Seconds allowed per level; the time left and the progress bar are both measured against it.
	/// </summary>
	public static float DefAllRunTime = 300;

	float GuiHomeStartX;

	float GuiHomeStartY;

	float GuiHomeWidth;

	float GuiHomeHeight;

	float GuiHomeStepX;

	float GuiHomeStepY;

	float GuiPlayWidth;

	float GuiPlayHeight;

	float GuiReshuffleStartX;

	float GuiHintStartX;

	float RateHW;

    /// <summary>
    /// Screen width relative to 720; the HUD font is 30 * DevScale, so a 1440-pixel-wide screen
    /// gets size 60.
    /// </summary>
    float DevScale = 1;
	float DevVScale = 1;

	float KeyBusyTime = 0.5f;

	float ScaleRateX;
	float ScaleRateY;

	/// <summary>
	/// Pending action: 1 next level, 2 replay, 3 menu, 4 hint, 5 reshuffle. Set in OnGUI or
	/// Checkray, acted on and mostly cleared to 0 in Update.
	/// </summary>
	int SelMenuFunction;
	bool InternetExistFlag;
	/// <summary>
	/// 0 while playing (clicks go to the board, hint and reshuffle buttons drawn), 2 after the
	/// level is finished, 4 after time ran out.
	/// </summary>
	int GameOverType;
	GUIStyle smallFont;
	int RecordMaxLevel;
	int RecordMaxScore;
	int RecordCount;
	float RecordTime;
	public static int CurrentScore = 0;
	string RecordScoreFormatted;
	float StartRunTime;
	bool StartRunFlag;
	string FinalTimeFormatted;
	public static int SelThemes = 0;
	int SelThemes1;
	public static int SelLevel0;
	int SelLevel1;
	string LevelName;
	float StepCount = 0;
	/// <summary>
	/// Current step of the state machine in Update; Start sets it to 1000.
	/// </summary>
	int RunStep;

	public Camera _camPlayer;
	Ray _ray;
	RaycastHit _rayhit;
	float _fDistance = 20f;
	/// <summary>
	/// Click cooldown: while it is not below 0, Checkray does nothing and Update stops after its
	/// countdown block. After each raycast hit it is set back to 0.1 s.
	/// </summary>
	float CheckRayTime;

	// 遊戲結束相關變數
	public static int FinalFlag = 0;
	/// <summary>
	/// These two counts are shown together as "CardAmount(enPairAmounmt)" in the tiles label.
	/// </summary>
	public static int enPairAmounmt = 0;
	public static int CardAmount = 0;
	public static bool ReadyRunFlag = false;
	/// <summary>
	/// Seconds taken off the time left on top of elapsed time; reset to 0 when the clock starts.
	/// </summary>
	public static float DecProgressTime = 0;
	float ProgressCurrentTime;
	GameObject DialogFinalObject;
	GameObject DialogFinalObjectText1;
	TextMesh DialogFinalObjectTextMesh1;
	GameObject DialogFinalObjectText2;
	TextMesh DialogFinalObjectTextMesh2;
	GameObject DialogFinalObjectBotton1;
	GameObject DialogFinalObjectBotton2;
	/// <summary>
	/// Seconds since StartRunTime, updated by ShowUI only while FinalFlag is 0; used for the
	/// countdown and saved as the level time.
	/// </summary>
	public static float CurrentRunTime;
	float ProgressBarVal = 1;
	GameObject DialogGameOverObject;
	GameObject DialogGameOverObjectBotton1;

	void Awake () {
	}

	// Use this for initialization
	void Start () {
		// 畫面轉向控制
		Screen.orientation = ScreenOrientation.Portrait;// 直立
		// -1 is SleepTimeout.NeverSleep, so the screen stays on during play.
		Screen.sleepTimeout = (-1);

		CubeManager = GameObject.Find("Scripts");

		DevScale = Screen.width / 720.0f ;
		DevVScale = Screen.height / 1280.0f ;

		// Width over height picks the bar art: 768x1024 gives 0.75 and the 768 textures, 1080x1920
		// gives 0.5625 and the 1080 ones.
		RateHW = ((float)Screen.width / (float)Screen.height);
		ScaleRateX = Screen.width/1080.0f;
		ScaleRateY = Screen.height/1920.0f;

		SelThemes = MenuScript.SelThemes;
		SelLevel0 = MenuScript.SelLevel;
		// Runs before the first OnGUI so RecordScoreFormatted is ready for the best-time label.
		ReadRecord (SelLevel0);
		SelLevel1 = SelLevel0 + 1;
		SelThemes1 = SelThemes + 1;

		GuiHomeWidth = Screen.width / 20.0f * 1.75f;
		GuiHomeHeight = Screen.width / 20.0f * 1.75f;

		// At 1080 pixels wide a button is 94.5 px; home sits at 957.15, hint at 843.75 and
		// reshuffle at 730.35, each step 1.2 button widths to the left.
		float Dx2 = Screen.width - GuiHomeWidth * 1.3f;
		GuiHomeStartY = 15 * DevVScale;

		GuiReshuffleStartX = Dx2 - GuiHomeWidth*2.4f;
		GuiHintStartX = Dx2 - GuiHomeWidth*1.2f;
		GuiHomeStartX = Dx2;

		gsHome.normal.background = myGUI_Home;
		gsHint.normal.background = myGUI_Hint;
		gsReshuffle.normal.background = myGUI_Reshuffle;

		if (RateHW >= 0.74) {
			gsTopBar.normal.background = myGUI_TopBar768;
			gsBottomBar.normal.background = myGUI_BottomBar768;

			GuiScoreTitleWidth = Screen.width;
			// Bar height is 200 px per 1080 px of width, keeping the bar art's proportion.
			GuiScoreTitleHeight = Screen.width / 1080.0f * 200;
			GuiScoreTitleStartX = 0;
			GuiScoreTitleStartY = 0;

			GuiLabelStartXY [0] = 186 * ScaleRateX; //2x
			GuiLabelStartXY [1] = 30 * ScaleRateX;  //2x
			GuiLabelStartXY [2] = 520* ScaleRateX; //2x
			GuiLabelStartXY [3] = 30* ScaleRateX;   //2x
			GuiLabelStartXY [4] = 186* ScaleRateX;  //2x
			GuiLabelStartXY [5] = 100* ScaleRateX;  //2x
			GuiLabelStartXY [6] = 520* ScaleRateX; //2x
			GuiLabelStartXY [7] = 100* ScaleRateX;  //2x
		} else {
			gsTopBar.normal.background = myGUI_TopBar1080;
			gsBottomBar.normal.background = myGUI_BottomBar1080;

			GuiScoreTitleWidth = Screen.width;
			GuiScoreTitleHeight = Screen.width / 1080.0f * 200;
			GuiScoreTitleStartX = 0;
			GuiScoreTitleStartY = 0;

			GuiLabelStartXY [0] = 184 * ScaleRateX; //2x
			GuiLabelStartXY [1] = 30 * ScaleRateX;  //2x
			GuiLabelStartXY [2] = 518 * ScaleRateX; //2x
			GuiLabelStartXY [3] = 30 * ScaleRateX;   //2x
			GuiLabelStartXY [4] = 184 * ScaleRateX;  //2x
			GuiLabelStartXY [5] = 102 * ScaleRateX;  //2x
			GuiLabelStartXY [6] = 518 * ScaleRateX; //2x
			GuiLabelStartXY [7] = 102 * ScaleRateX;  //2x
		}



        GuiPlayWidth = Screen.width / 2f;
        // Keeps a 630:380 aspect at half the screen width.
        GuiPlayHeight = GuiPlayWidth * 380.0f / 630.0f;

		smallFont = new GUIStyle();
		smallFont.normal.textColor = new Vector4( 0.85f, 0.85f, 0.85f, 1.0f);
		smallFont.fontSize = (int)(30 * DevScale);

		// GameObject.Find only finds active objects, so both dialogs are looked up before
		// SetActive(false); later they are reopened through these stored references.
		DialogFinalObject = GameObject.Find("DialogFinal");
		DialogFinalObjectText2 = GameObject.Find("DialogFinal/RecordText2");
		DialogFinalObjectTextMesh2 = (TextMesh)DialogFinalObjectText2.GetComponent (typeof(TextMesh));
		DialogFinalObjectBotton1 = GameObject.Find ("DialogFinal/pb_again");
		DialogFinalObject.SetActive (false);

		DialogGameOverObject = GameObject.Find("DialogGameOver");
		DialogGameOverObjectBotton1 = GameObject.Find ("DialogGameOver/pb_again");
		DialogGameOverObject.SetActive (false);

		// 亂數產生不連續起始資料
		CubeManager.SendMessage("Start0", 0, SendMessageOptions.DontRequireReceiver);

		LevelName = "" + SelLevel1;

		// Levels 0–4 get 5 hints and 3 reshuffles, 5–9 get 3 and 1, 10 and up none; OnGUI draws
		// each button only while its count is above 0.
		if (SelLevel0 < 5) {
			MenuScript.HintCount = 5;
			MenuScript.ReshuffleCount = 3;
		} else if (SelLevel0 < 10) {
			MenuScript.HintCount = 3;
			MenuScript.ReshuffleCount = 1;
		} else {
			MenuScript.HintCount = 0;
			MenuScript.ReshuffleCount = 0;
		}

		// Static fields keep their values across scene loads, so the shared end-of-level state is
		// reset here for each new level.
		GameOverType = 0;
		CheckRayTime = 0.1f;

		FinalFlag = 0;
		ReadyRunFlag = false;
		DecProgressTime = 0;
		RunStep = 1000;
	}

	// Update is called once per frame
	void Update () {

		if (GameOverType == 0) {
			// FinalFlag reaching 1 during play starts the finish sequence at step 10000.
			if (StartRunFlag==true && FinalFlag == 1) {
				RunStep = 10000;
			}
			// The time left falls with the time played and the penalties; at 0 the game is over.
			if (StartRunFlag==true && FinalFlag == 0) {
				// Example: 300 s allowed, 120 s played and 30 s taken off leave 150 s, so the bar
				// is 0.5.
				ProgressCurrentTime = DefAllRunTime - CurrentRunTime - DecProgressTime;
				ProgressBarVal = ProgressCurrentTime / DefAllRunTime;
				if (ProgressCurrentTime <= 0) {
					ProgressBarVal = 0;
					RunStep = 20000;
				}
			}
		}
		// Everything below waits until the cooldown drops under 0: 0.1 s after Start, and again
		// 0.1 s after every click that hit something.
		if (CheckRayTime < 0) {
			
		} else {
			CheckRayTime -= Time.deltaTime;
			return;
		}

		if (KeyBusyTime >= 0) {
			KeyBusyTime -= Time.deltaTime;
		}

		// Actions chosen in OnGUI or Checkray are carried out here, one frame later.
		if (SelMenuFunction > 0) {
			switch (SelMenuFunction) {
			case 1:
				SelMenuFunction = 0;
				KeyBusyTime = 0.5f;
				// Past the last level (DefMaxLevelC) the level wraps to 0 and the level chooser
				// loads; otherwise MainGame reloads at the next level.
				MenuScript.SelLevel += 1;
				Debug.Log("GUI1 Run to menu "+MenuScript.SelLevel+" "+ MenuScript.DefMaxLevelC);
				if (MenuScript.SelLevel >= MenuScript.DefMaxLevelC) {
					MenuScript.SelLevel = 0;
					Debug.Log ("GUI1 Run to menu");
					Application.LoadLevel("LevelChanllenge");
				} else {
					Debug.Log ("GUI2 Run to menu");
					Application.LoadLevel("MainGame");
				}
				break;
			case 2:
				// Replay resets the shared score before reloading the same level.
				CurrentScore = 0;
				SelMenuFunction = 0;
				KeyBusyTime = 0.5f;
				Debug.Log ("Play before is game over");
				Application.LoadLevel("MainGame");
				break;
			case 3:
				SelMenuFunction = 0;
				KeyBusyTime = 0.5f;
				Application.LoadLevel("Menu");
				break;
			case 4:
				// With no hints left the request is not cleared, so it stays set and is checked
				// again on each frame.
				if (MenuScript.HintCount == 0) {
					break;
				}
				SelMenuFunction = 0;
				KeyBusyTime = 0.5f;
				// Hint function
				if (MenuScript.HintCount > 0) {
					CubeManager.SendMessage ("SetHint", 0, SendMessageOptions.DontRequireReceiver);
				}
				break;
			case 5:
				if (MenuScript.ReshuffleCount == 0) {
					break;
				}
				SelMenuFunction = 0;
				KeyBusyTime = 0.5f;
				// Reshuffle
				CubeManager.SendMessage ("SetReshuffle", 0, SendMessageOptions.DontRequireReceiver);
				break;
			default:
				break;
			}
		}

		// StepCount is the wait timer used by steps 1006 and 1007.
		if (StepCount >= 0) {
			StepCount -= Time.deltaTime;
		}

		switch (RunStep) {
		case 0:
			StartRunFlag = false;
			RunStep += 1;
			break;
		case 1:
			RunStep += 1;
			break;
		case 1000:
			Debug.Log("Start1");
			GameOverType = 0;
			StepCount = 1;
			RunStep = 1006;
			break;
		case 1006:
			// Waits until the board reports ready through ReadyRunFlag or 1 s has passed, then 0.2
			// s more in step 1007.
			if (ReadyRunFlag == false && StepCount > 0) break;
			StepCount = 0.2f;
			RunStep += 1;
			break;
		case 1007:
			// Setting StartRunFlag stops OnGUI from resetting StartRunTime, so elapsed time starts
			// counting from here.
			if (StepCount > 0) break;
			Debug.Log("Start");
			GameOverType = 0;
			StepCount = 1;
			StartRunFlag = true;
			DecProgressTime = 0;
			StepCount = -1;
			RunStep += 1;
			break;
		// GameOverType 2 sends clicks to the dialog buttons and hides hint and reshuffle.
		case 10000: 
			GameOverType = 2;
			RunStep += 1;
			StepCount = 1;
			StartRunFlag = true;
			StepCount = -1;
			break;
		case 10001:
			// Steps 10001 and 10101 wait for FinalFlag 2 and then 3 before the dialog opens.
			if( FinalFlag == 2 ) {
				RunStep= 10100;
			}
			break;
		case 10100:
			RunStep += 1;
			break;
		case 10101:
			if( FinalFlag == 3 ) {
				RunStep= 10200;
			}
			break;
		case 10200:
			RunStep= 10400;
			break;
		// Shows the dialog with its button hidden, fills in the score, shows the button and saves
		// the time; step 10401 then idles.
		case 10400:
			RunStep += 1;
			CreateFinalDialog ();
			ShowFinalScore (CurrentScore);
			SetDialogBotton(true);
			WriteRecord(SelLevel0,CurrentRunTime);
			break;
		// FinalFlag 99 freezes CurrentRunTime in ShowUI, so the shown time stays at the moment
		// time ran out.
		case 20000:
			RunStep += 1;
			GameOverType = 4;
			CreateGameOverDialog();
			FinalFlag = 99;
			break;
		default:
			break;
		}
	}

	// 遊戲完成訊息指令----- start
	void CreateFinalDialog()
	{
		// Places the dialog at a fixed world position; the text is cleared and the button hidden
		// until the caller fills them.
		Vector3 Pos1 = new Vector3 (0, 1, 0.3f);

		DialogFinalObject.SetActive (true);
		DialogFinalObject.transform.position = Pos1;
		DialogFinalObjectTextMesh2.text = "";
		SetDialogBotton (false);
	}

	void ShowFinalScore(int rev)
	{
		DialogFinalObjectTextMesh2.text = "" + rev;
	}

	void SetDialogBotton( bool flag )
	{
		DialogFinalObjectBotton1.SetActive (flag);
	}
	// 遊戲完成訊息指令----- end

	void CreateGameOverDialog()
	{
		Vector3 Pos1 = new Vector3 (0, 1, 0.7f);

		DialogGameOverObject.SetActive (true);
		DialogGameOverObject.transform.position = Pos1;
	}

	void Checkray()
	{
		// OnGUI can run more than once per frame while the click is down, and the cooldown set
		// after a hit keeps one click from being handled twice.
		if (CheckRayTime < 0) {} else {
			return;
		}

		if (Input.GetMouseButtonDown(0) && CheckRayTime <= 0) {

			_ray = _camPlayer.ScreenPointToRay(Input.mousePosition);
			// Only colliders within 20 units of the camera count.
			if (Physics.Raycast(_ray, out _rayhit, _fDistance)){
				
				string qtag = _rayhit.collider.gameObject.name;

				// During play only objects whose names start with 'M' go to the board as
				// SeledObject; after the end only pb_next and pb_again act.
				if (GameOverType == 0) {
					if (qtag[0] == 'M') {
						CubeManager.SendMessage("SeledObject", qtag, SendMessageOptions.DontRequireReceiver);
					}
				} else {
					
					if (qtag == "pb_next") {
						SelMenuFunction = 1;
					}
					if (qtag == "pb_again") {
						SelMenuFunction = 2;
					}
				}

				CheckRayTime = 0.1f;
			}
		}
	}

	void ShowUI()
	{
		GUI.Label(new Rect(GuiScoreTitleStartX , GuiScoreTitleStartY ,GuiScoreTitleWidth, GuiScoreTitleHeight), "", gsTopBar);

		if( FinalFlag == 0 ){
			// Example: 125 s shows "02:05"; hours fold into minutes, and the 6000 s cap keeps it
			// at most "99:59".
			float Diff1 = Time.time - StartRunTime ;
			if (Diff1 < 6000) {
				CurrentRunTime = Diff1;
			} 
		}
		TimeSpan ts = TimeSpan.FromSeconds(CurrentRunTime);
		FinalTimeFormatted = string.Format("{0:D2}:{1:D2}" ,(ts.Hours*60)+ts.Minutes ,ts.Seconds); // format output

		GUI.Label (new Rect (GuiLabelStartXY [0], GuiLabelStartXY [1], 100, 150), LevelName, smallFont);
		GUI.Label (new Rect (GuiLabelStartXY [2], GuiLabelStartXY [3], 100, 150), CardAmount + "(" + enPairAmounmt + ")", smallFont);
		GUI.Label (new Rect (GuiLabelStartXY [4], GuiLabelStartXY [5], 100, 150), FinalTimeFormatted, smallFont);
		// A best time under 5 s counts as no record, matching ReadRecord.
		if( RecordTime >= 5 ) {
			GUI.Label(new Rect(GuiLabelStartXY[6],GuiLabelStartXY[7],100,150),RecordScoreFormatted,smallFont);
		}
		// Copies the same HUD values into UI_Script's static fields.
		UI_Script.UiTextLevelStr = LevelName;
		UI_Script.UiTextTilesStr = CardAmount + "(" + enPairAmounmt + ")";
		UI_Script.UiTextTimeStr = FinalTimeFormatted;
		UI_Script.UiTextBestStr = RecordTime >= 5 ? RecordScoreFormatted : "";
		UI_Script.ProgressBarVal = ProgressBarVal;
	}
		
	void OnGUI()
	{
		GUI.skin = skin;

		// Until the clock starts, StartRunTime follows Time.time so elapsed time stays 0.
		if (StartRunFlag == false) {
			StartRunTime = Time.time;
		}

		if (StartRunFlag) {
			Checkray ();
		}

		ShowUI ();

		// The home button is always drawn; returning after a press skips the other buttons that
		// frame.
		if (GUI.Button(new Rect(GuiHomeStartX,GuiHomeStartY,GuiHomeWidth,GuiHomeHeight), "",gsHome)) {
			// Menu function
			SelMenuFunction = 3;
			KeyBusyTime = 0.75f;
			return;
		}
		if (GameOverType == 0) {
			if (MenuScript.HintCount > 0 ) {
				if (GUI.Button(new Rect(GuiHintStartX, GuiHomeStartY, GuiHomeWidth, GuiHomeHeight), "", gsHint)) {
					// Hint function
					SelMenuFunction = 4;
					KeyBusyTime = 0.75f;
					return;
				}
			}
			if (MenuScript.ReshuffleCount > 0) {
				if (GUI.Button(new Rect(GuiReshuffleStartX, GuiHomeStartY, GuiHomeWidth, GuiHomeHeight), "", gsReshuffle)) {
					// Reshuffle
					SelMenuFunction = 5;
					KeyBusyTime = 0.75f;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Keys end with the level number, so each level keeps its own records.
	/// </summary>
	void ReadRecord( int rel ){
		string qKey;
		qKey = "RecordMaxLevel" + rel;
		// PlayerPrefs returns 0 for a missing key, so a level never played reads as 0 here.
		RecordMaxLevel = PlayerPrefs.GetInt (qKey);
		if (RecordMaxLevel < 0) {
			RecordMaxLevel = 0;
		}
		qKey = "RecordMaxScore" + rel;
		RecordMaxScore = PlayerPrefs.GetInt (qKey);
		if (RecordMaxScore < 0) {
			RecordMaxScore = 0;
		}
		qKey = "RecordCountC" + rel;
		RecordCount = PlayerPrefs.GetInt (qKey);
		if (RecordCount > 99999) {
			RecordCount = 99999;
		}
		qKey = "RecordTimeC" + rel;
		// Example: a stored 88.4 s becomes "01:28"; below 5 s the label stays empty.
		RecordTime = PlayerPrefs.GetFloat (qKey);
		if (RecordTime >= 5) {
			TimeSpan ts = TimeSpan.FromSeconds(RecordTime);
			RecordScoreFormatted = string.Format("{0:D2}:{1:D2}" ,(ts.Hours*60)+ts.Minutes ,ts.Seconds); // format output
		} else {
			RecordScoreFormatted = "";
		}
	}

	/// <summary>
	/// Each finish raises the play count by one, then updates the furthest level and the best time
	/// in both PlayerPrefs and LevelChallengeScript.
	/// </summary>
	void WriteRecord(int rel,float val){
		string qKey;
		qKey = "RecordCountC" + rel;
		RecordCount += 1;
		PlayerPrefs.SetInt (qKey, RecordCount);
		Debug.Log(" --write-- "+LevelChallengeScript.RunMaxLevel+" "+LevelChallengeScript.RecordTime[rel]+" "+val+" "+rel+" "+RecordCount);
		// Finishing level 3 when RunMaxLevel is 3 saves 4 under "RunMaxLevelC" while the static
		// field is set to 3.
		if (rel >= LevelChallengeScript.RunMaxLevel) {
			qKey = "RunMaxLevelC";
			PlayerPrefs.SetInt (qKey, rel+1);
			LevelChallengeScript.RunMaxLevel = rel;
		}
		// A stored time under 2 s counts as no record, so the first finish is always saved; after
		// that only a faster time replaces it.
		if (val < LevelChallengeScript.RecordTime[rel] || LevelChallengeScript.RecordTime[rel]<2.0f) {
			qKey = "RecordTimeC" + rel;
			PlayerPrefs.SetFloat (qKey, val);
			TimeSpan ts = TimeSpan.FromSeconds(val);
			RecordScoreFormatted = string.Format("{0:D2}:{1:D2}" ,(ts.Hours*60)+ts.Minutes ,ts.Seconds); // format output
			LevelChallengeScript.RecordTime[rel] = val;
		}
	}
}
