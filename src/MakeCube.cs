/*
 * Runs a tile-matching board in Unity. A level map string is parsed into a grid of playable cells,
 * and a shuffled pool of card codes fills those cells. Two selected cards with the same code are
 * removed when a path of at most three straight segments through empty cells joins them. Grid
 * state lives in the [x,y] arrays childCubeObjIdx and childCubeObjType, and scene objects live in
 * childCubeObject by object index, so every move must update both. Once Start0 arms it, Update
 * drives a RunStep state machine that builds the level and later plays the win sequence, and each
 * frame it advances the timers for moves, flips, removals, hints and reshuffles. BusyTime and
 * RepTime gate input in SeledObject, SetHint and SetReshuffle, and CheckEnPairAmount recounts the
 * connectable pairs after each change so that a stuck board is reshuffled.
 */
using UnityEngine;

public class MakeCube : MonoBehaviour {
	public static int[,] TabDef;
	Quaternion quatAng;
	/// <summary>
	/// Card codes. Only the first MaxCardStyle (34) entries are used, and the code at index i is
	/// drawn with the prefab named TabDefName[i].
	/// </summary>
	public static int[] TabDefInit = {
		1,2,3,4,5,6,7,8,9,
		17,18,19,20,21,22,23,24,25,
		33,34,35,36,37,38,39,40,41,
		49,50,51,52,53,54,55,56,57,
		65,66,67,68,69,70,71,72,73,
		81,82,83,84,85,86,87,88,89,
		97,98,99,100,101,102,103,104,105,
		113,114,115,116,117,118,119,120,121,
		0
	};
	/// <summary>
	/// Prefab names under Resources/FruitBox, matched to TabDefInit by index in CreateOneCube.
	/// </summary>
	public static string[] TabDefName= {
		"f_01", "f_02", "f_03", "f_04","f_05","f_06","f_07", "f_08", "f_09",
		"f_10", "f_11", "f_12", "f_13","f_14","f_15","f_16", "f_17", "f_18",
		"f_19", "f_20", "f_21", "f_22","f_23","f_24","f_25", "f_26", "f_27",
		"f_28", "f_29", "f_30", "f_31","f_32","f_33","f_34", "f_35", "f_36",
		"f_37", "f_38", "f_39", "f_40"
	};
	/// <summary>
	/// Card pool filled and shuffled by SetLevelChanllange. Entry k is the code given to card k, so
	/// only the first CardDefAmount entries are ever placed.
	/// </summary>
	int[] TabDefBuf = new int[500];
		
	/// <summary>
	/// Card objects by object index. CreateOneCube stores card k at k+1, so index 0 stays empty and
	/// a grid value above 0 can name a card.
	/// </summary>
	GameObject[] childCubeObject;
	/// <summary>
	/// Grid occupancy by [x,y]. A value above 0 is an object index (5000 and up for walls from
	/// CreateOneWall), and -1 marks a removed card or an emptied cell. The path search treats any
	/// value above 0 as blocking.
	/// </summary>
	int[,] childCubeObjIdx;
	/// <summary>
	/// Card code per cell, compared when two cards are selected. Walls get a negative value so that
	/// RandomStartup skips them.
	/// </summary>
	int[,] childCubeObjType;
	/// <summary>
	/// Target position and starting distance per cell, written before a move and read by MoveRandom
	/// each frame.
	/// </summary>
	Vector3[,] childCubeObjNewPos;
	float[,]   childCubeObjDistance;
	GameObject childCubeMask0;
	GameObject childCubeMask1;
	GameObject childCubeHint0;
	GameObject childCubeHint1;
	/// <summary>
	/// Scratch marks written by the path search in layers: values 1 to 4 by CaleMatch, bits 16 to
	/// 64 by CheckCard2Line, and bits 256 and up by the same-line checks. ClearLocChkTab clears one
	/// layer at a time.
	/// </summary>
	int[,] LocChkTab;
	/// <summary>
	/// Per-object animation timers, indexed like childCubeObject, where -1 or 0 means idle.
	/// RemoveType runs 2, then 1, then 0 as a removed card rises, sinks and is destroyed.
	/// </summary>
	float[]  childCubeObjRotateTime;
	float[]  childCubeObjRemoveTime;
	int[]  childCubeObjRemoveType;
	Vector3[]  childCubeObjRemovePos;
	/// <summary>
	/// Background grid tiles and walls share this array and the childWallObjMax counter, so
	/// together they must stay under 200.
	/// </summary>
	GameObject[] childWallObj;
	int[] childWallObjIdx;
	int childWallObjMax;
	
	int ExpWallObjCount;
	/// <summary>
	/// Cells of every playable map character in parse order. Card k is placed at entry k modulo
	/// ObjExistSpaceAmount.
	/// </summary>
	int[] ObjExistLocX;
	int[] ObjExistLocY;
	GameObject BackFrameMast;

	int ObjExistSpaceAmount;
	GameObject MjMastObject;
	GameObject SeledExp;
	GameObject SeledExp1;
	GameObject SeledExpFinal;
	GameObject[] SeledExpWall;
	/// <summary>
	/// Set to 0.45 while any card is flipping. When it runs out AllObjRotateCount rises, and
	/// MoveRandom starts flips only while that count is 0, so only the first round of flips
	/// happens.
	/// </summary>
	float AllObjRotateTime;
	int	AllObjRotateCount;

	/// <summary>
	/// Seconds left in the combo window after a match. Each match restarts it at CurrClickDefTime,
	/// and a match made while it is open raises CurrClickCount.
	/// </summary>
	float CurrClickTime;
	float CurrClickDefTime = 50;
	int CurrClickCount;
	GameObject[] CurrClickFrameObject = new GameObject[10];
	GameObject[] CurrClickStarObject = new GameObject[10];
	Vector3 CurrClickObjLoc;
	Vector3 CurrClickStepX;
	/// <summary>
	/// Vertical shift added to every grid row, chosen by FineScreenLoc from the screen aspect
	/// ratio.
	/// </summary>
	float ScrOffsetY;
	
	/// <summary>
	/// Grid size in cells, set by the level parser. The position helpers centre the grid on these
	/// values.
	/// </summary>
	public static int DefMaxX;
	public static int DefMaxY;

	/// <summary>
	/// Spacing of grid cells in world units. Z is the card height, used for effects and for the
	/// selection masks.
	/// </summary>
	float MasterStepX = 0.29f;
	float MasterStepY = 0.29f;
	float MasterStepZ = 0.19f;
	float MoveTime;
	/// <summary>
	/// RepTime counts down to a reshuffle in Update. BusyTime blocks selection, hints and
	/// reshuffles while it is above 0.
	/// </summary>
	public static float RepTime;
	public static float BusyTime;
	/// <summary>
	/// First connectable pair found by CheckEnPairAmount, used by SetHint. The values are -1 when
	/// no pair was found.
	/// </summary>
	int enPairHitX1 = -1;
	int enPairHitY1 = -1;
	int enPairHitX2 = -1;
	int enPairHitY2 = -1;
	public static int enPairAmounmt = 0;
	GameObject CubeManager;
	GameObject ScriptsManager;
	int enPairSel1;
	int enPairSel2;
	
	/// <summary>
	/// Parsed level map by [column,row]. 46 marks a playable cell; the other values come from map
	/// characters and row ends.
	/// </summary>
	int[,] DefchildLocateIdx;
	GameObject[,] childBackFrame;
	
	float MasterStepBX;
	float MasterStepBY;
	float MasterStepBZ;
	float MoveSpeed;
	int TouchType0;
	int TouchType1;

	/// <summary>
	/// R holds the cell parsed from the last touched object's name. 0 and 1 hold the cells of the
	/// first and second selection.
	/// </summary>
	int TouchLocXR;
	int TouchLocYR;
	int TouchLocX0;
	int TouchLocY0;
	int TouchLocX1;
	int TouchLocY1;
	/// <summary>
	/// 0 or 1 while the player is choosing. SeledObject resets it to 0 after a match.
	/// </summary>
	public static int SeledCount;
	string SeledName0;
	string SeledName1;
	Vector3 SeledPos0;
	Vector3 SeledPos1;
	/// <summary>
	/// Delay before Update recounts pairs after a match. A count of 0 then starts a reshuffle.
	/// </summary>
	float StartCheckEnPairAmountTime;

	/// <summary>
	/// Screen width divided by height, read in Start0.
	/// </summary>
	float RateHW;
	Vector3 TrackPos0;
	Vector3 TrackPos1;
	/// <summary>
	/// 0 when the last match path needs no corner points, 2 when CaleTrackPoint stored TrackPos0
	/// and TrackPos1. DrawLine picks its points from it.
	/// </summary>
	int TrackPosCount;

	float DrawLineTime;
	float ShowHintTime;
	int SelLevel0;
	int SelThemes;
	/// <summary>
	/// Countdown used by the RunStep state machine. It stops counting once it falls below 0.
	/// </summary>
	float RunTime=-1;
	float StartRunTime;
	/// <summary>
	/// Current step of the state machine: 1000 to 1002 build the level, and 10000 and up play the
	/// win sequence. Steps with no case do nothing.
	/// </summary>
	int RunStep=0;
	int AddLastBonusCount;
	int AddLastBonusMax;
	/// <summary>
	/// Fifty effect slots animated by Update_ExtObject. The flag marks a slot in use.
	/// </summary>
	bool[] ExtObjectExist=new bool[50];
	GameObject[] ExtObject=new GameObject[50];
	float[] ExtObjectTime=new float[50];
	int[] ExtObjectStep=new int[50];
	Vector3[] ExtObjectNewPos=new Vector3[50];

	/// <summary>
	/// A hundred slots for the stars from CreateExt1, animated by Update_Ext1Object.
	/// </summary>
	bool[] Ext1ObjectExist=new bool[100];
	GameObject[] Ext1Object=new GameObject[100];
	float[] Ext1ObjectTime=new float[100];
	int[] Ext1ObjectStep=new int[100];
	Vector3[] Ext1ObjectNewPos=new Vector3[100];
	/// <summary>
	/// When true, cards in a column move down to fill the gap a removed card leaves. Start1 sets it
	/// from the level number.
	/// </summary>
	private bool ShiftMode=true;
	private int MaxCardStyle=34;
	/// <summary>
	/// Number of cards on the board, set by the level parser to its count of playable cells.
	/// </summary>
	private int CardDefAmount;
	
	/// <summary>
	/// Allocates the fixed-size grid and per-object arrays, and sets the animation timers to -1 so
	/// that Update treats them as idle.
	/// </summary>
	void Awake () {
		childCubeObject = new GameObject[500];
		childCubeObjRotateTime = new float[500];
		childCubeObjRemoveTime= new float[500];
		childCubeObjRemoveType= new int[500];
		childCubeObjRemovePos= new Vector3[500];
		ObjExistLocX=new int[400];
		ObjExistLocY=new int[400];
		SeledExpWall= new GameObject[200];
		
		childCubeObjIdx=new int[20,20];
		childCubeObjNewPos=new Vector3[20,20];
		childCubeObjType=new int[20,20];
		LocChkTab=new int [20,20];
		childCubeObjDistance=new float [20,20];
		TabDef = new int[20,20];
		childBackFrame = new GameObject[30,30];
		DefchildLocateIdx=new int [20,20];
		childWallObjMax=0;
		childWallObj=new GameObject[200];
		childWallObjIdx=new int[200];

		for (int cy=0;cy<499;cy++) {
			childCubeObjRotateTime[cy]=-1;
			childCubeObjRemoveTime[cy]=-1;
			childCubeObjRemoveType[cy]=-1;
		}
		AllObjRotateCount=0;
	}
	/// <summary>
	/// Caches scene objects, reads the chosen level and sets the frame spacing. It then sets
	/// RunStep 1000 with a 0.2 second delay, so Update builds the level on a later frame.
	/// </summary>
	void Start0 () {
		RateHW=(float)Screen.width/Screen.height;
		ScriptsManager=GameObject.Find("Scripts");
		BackFrameMast=GameObject.Find("BackFrameMast");
		MjMastObject=GameObject.Find("MjMastObject");
		SelThemes =PlayScript.SelThemes;
		SelThemes=0;
		SelLevel0 =PlayScript.SelLevel0;
		ClearCurrClickCount();
		
		MasterStepBX = 0.309f;
		MasterStepBY = 0.309f;
		MasterStepBZ = 0.309f;
		RunTime=0.2f;
		RunStep=1000;
	}
	/// <summary>
	/// Places the main camera and picks the row offset by aspect ratio, in three bands: 0.74 and
	/// wider, 0.63 and wider, and narrower. Narrower screens also get an orthographic size of 2.7.
	/// For example, a 768 by 1024 screen gives 0.75 and takes the first band.
	/// </summary>
	void FineScreenLoc() {
		Debug.Log("Check "+RateHW+" "+DefMaxX+" "+DefMaxY);
		Vector3 loc;
		if (RateHW>=0.74f) {
			ScrOffsetY=0.20f;
			loc=new Vector3(0.00f,5.8f,0.0f);
			Camera.main.transform.position=loc;
			Debug.Log("iPad X??"+DefMaxX);
		} else
		if (RateHW>=0.63f) {
			ScrOffsetY=0.20f;
			loc=new Vector3(0.00f,5.6f,0.0f);
			Camera.main.transform.position=loc;
			Debug.Log("iphone4 X??"+DefMaxX);
		} else {
			ScrOffsetY=0.35f;
			loc=new Vector3(0.00f,6.2f,0.0f);
			Camera.main.transform.position=loc;
			Camera.main.orthographicSize=2.7f;
		}
	}
	/// <summary>
	/// Even level numbers read map SelLevel0/2 from the numbered tables; odd ones read a special
	/// map chosen by the last digit. For example, 4 loads map 2, and 23 ends in 3, so it loads
	/// special map 2. 59 ends in 9 and is at least 50, so it loads special map 0.
	/// </summary>
	void DataInit() {
		if ((SelLevel0 &1)==0 ) {
			CopyLevelBuffer0(SelThemes,SelLevel0/2);
	
		} else {
			if (SelLevel0==1) {
				CopyLevelBufferS(SelThemes,1);
				return;
			}
			int res=SelLevel0 % 10;
			if (res==1) {
				CopyLevelBufferS(SelThemes,1);
				return;
			}
			if (res==3) {
				CopyLevelBufferS(SelThemes,2);
				return;
			}
			if (res==5) {
				CopyLevelBufferS(SelThemes,3);
				return;
			}
			if (res==7) {
				CopyLevelBufferS(SelThemes,4);
				return;
			}
			if (res==9) {
				if (SelLevel0<50) {
					CopyLevelBufferS(SelThemes,5);
				} else {
					CopyLevelBufferS(SelThemes,0);
				}
				return;
			}
			
		}
		
	}
	
	/// <summary>
	/// The order matters. DataInit sets the grid size, card count and playable cells, and
	/// FineScreenLoc sets the row offset. Only after both can SetLevelChanllange fill the pool and
	/// CreateCube place objects at computed positions.
	/// </summary>
	void Start1 () {
		DataInit();
		FineScreenLoc();
		// Bit 1 of the level number selects shift mode, so levels 2, 3, 6 and 7 shift while 0, 1,
		// 4 and 5 do not.
		if ((SelLevel0 & 3) >=2) {
			ShiftMode=true;
		} else {
			ShiftMode=false;
		}
		SetLevelChanllange(SelLevel0);
		CreateCube(SelLevel0);
		CreateMaskCube();
	}
	/// <summary>
	/// Shuffles the board with positions snapped, then reshuffles up to 200 more times until
	/// CheckEnPairAmount finds at least one connectable pair. BusyTime then blocks input for 2.5
	/// seconds while the cards settle and flip.
	/// </summary>
	void  RandomStartup1() {
		RandomStartup(true);
		PlayScript.enPairAmounmt=CheckEnPairAmount();
		int loop;
		int res=0;
		for (loop=0;loop<200;loop++) {
			RandomStartup(true);
			res=CheckEnPairAmount();
			if (res>0) break;
		}	
		Debug.Log("CheckEnPairAmount : "+loop);
		PlayScript.enPairAmounmt=res;
		BusyTime=2.5f;
	}

	// Update is called once per frame
	void Update () {
		Update_ExtObject();
		Update_Ext1Object();
		if (CurrClickTime > 0) {
			CurrClickTime -=Time.deltaTime;
			if (CurrClickTime<=0) {
				ClearCurrClickCount();
				Debug.Log("Zero ....");
			}
		}
		if (RunTime >=0 ) {
			RunTime-=Time.deltaTime;
		}
		// Each case that checks RunTime waits for it to reach 0, then sets the next delay and
		// advances. Cases 10002 and 10011 act on the frame they are reached.
		switch (RunStep) {
		// Builds the board, shuffles it and shows the level number counted from 1, so SelLevel0 0
		// shows Level 1.
		case 1000:
			if (RunTime>0) break;
			Start1();
			RandomStartup1();
			int level=SelLevel0+1;
			PlayHintLevelMess.String="Level "+level;
			PlayHintLevelMess.StartFlag=true;
			RunTime=1;
			RunStep++;
			break;
		case 1001:
			if (RunTime>0) break;
			RunTime=1;
			RunStep++;
			break;
		case 1002:
			if (RunTime>0) break;
			SetWallActive();
			RunTime=0.1f;
			RunStep++;
			break;
		// Entered from SeledObject when the last two cards are removed. PlayScript.FinalFlag is
		// raised to 1, 2 and 3 as the sequence advances.
		case 10000:
			PlayScript.FinalFlag=1;
			ClearCurrClickCount();
			RunTime=1.5f;
			RunStep++;
			break;
		case 10001:
			if (RunTime>0) break;
			RunTime=0.50f;
			RunStep++;
			break;
		// The RunStep++ below is overwritten by the next line, so the sequence jumps to 10010.
		case 10002:
			PlayScript.FinalFlag=2;
			RunTime=0.1f;
			RunStep++;
			RunStep=10010;
			break;
		case 10010:
			if (RunTime>0) break;
			PlayScript.FinalFlag=3;
			RunTime=0.005f;
			RunStep++;
			break;
		// Asks the Scripts object to run CreateExpFinal; with DontRequireReceiver, a missing
		// receiver raises no error.
		case 10011:
			RunTime=1.25f;
			RunStep++;
			ScriptsManager.SendMessage("CreateExpFinal",string.Empty,SendMessageOptions.DontRequireReceiver);
			break;
		case 10012:
			if (RunTime>0) break;
			Debug.Log("Make Final1 ");
			RunTime=0.2f;
			RunStep++;
			break;
			
		}
		
		MoveRandom();
		if (ShowHintTime>0) {
			ShowHintTime -=Time.deltaTime;
			if (ShowHintTime<0) {
				Destroy(childCubeHint0);
				Destroy(childCubeHint1);
			}
		}
		// Recounts pairs after a match. With none left, the selection is dropped, RepTime 1.5
		// schedules a reshuffle and BusyTime blocks input.
		if (StartCheckEnPairAmountTime>0) {
			StartCheckEnPairAmountTime-=Time.deltaTime;
			if (StartCheckEnPairAmountTime <= 0) {
				int result=CheckEnPairAmount();
				PlayScript.enPairAmounmt=result;
				if (result==0) {
					HideMaskCube0(0);
					HideMaskCube1(0);
					SeledCount=0;
					RepTime=1.5f;
					BusyTime=2.0f;
				}
			}
		}
		int loop;
		// Walks object indices 0 to 399, which covers every card index for pools of up to 272
		// cards.
		for (loop=0;loop<400;loop++) {
			if (childCubeObjRemoveTime[loop]>0) {
				// Type 2: the removed card flies toward its raised position at 20 units per
				// second.
				if (childCubeObjRemoveType[loop]==2) {
					float movespeed = 20 * Time.deltaTime;
					childCubeObject[loop].transform.position = Vector3.MoveTowards(childCubeObject[loop].transform.position ,childCubeObjRemovePos[loop] ,movespeed);
					
				}
				// Type 1: the card shrinks by 0.005 in y and z each frame until its timer ends.
				if (childCubeObjRemoveType[loop]==1) {
					Vector3 toVct=childCubeObject[loop].transform.localScale;
					toVct.y -= 0.005f;
					toVct.z -= 0.005f;
					if (toVct.x>0 && toVct.y>0) {
						childCubeObject[loop].transform.localScale=toVct;
					} 
				}
				childCubeObjRemoveTime[loop]-=Time.deltaTime;
				// When a phase ends, type 2 moves the target 7 units along z and gives type 1 half
				// a second. Type 1 destroys the object and leaves type 0, which is idle.
				if (childCubeObjRemoveTime[loop] <=0) {
					if (childCubeObjRemoveType[loop]==2) {
						childCubeObjRemovePos[loop] += new Vector3(0,0,7);
						childCubeObjRemoveTime[loop]=0.5f;
						childCubeObjRemoveType[loop]-=1;
					} else
						if (childCubeObjRemoveType[loop]==1) {
							Destroy(childCubeObject[loop]);
							childCubeObjRemoveType[loop]-=1;
						}
				}
			}
			// Flip started by MoveRandom. The card turns about the world x axis at 450 degrees per
			// second while its x angle is above 270 or below 91, then it is set to (270,180,0). If
			// the timer ends first, it is set there too and PlayScript.ReadyRunFlag is raised.
			if (childCubeObjRotateTime[loop] > 0) {
				childCubeObjRotateTime[loop] -=Time.deltaTime;
				if (childCubeObjRotateTime[loop] <= 0) {
					childCubeObject[loop].transform.eulerAngles=new Vector3(270,180,0);
					PlayScript.ReadyRunFlag=true;
				} else {
					if ((childCubeObject[loop].transform.eulerAngles.x > 270) || (childCubeObject[loop].transform.eulerAngles.x < 91)) {
						childCubeObject[loop].transform.Rotate(-Vector3.right, Time.deltaTime*450f, Space.World);
						AllObjRotateTime=0.45f;
					} else {
						childCubeObjRotateTime[loop]=-1;
						childCubeObject[loop].transform.eulerAngles=new Vector3(270,180,0);
					}
				}
			}
		}
		if (AllObjRotateTime >0) {
			AllObjRotateTime -=Time.deltaTime;
			if (AllObjRotateTime <= 0) {
				AllObjRotateCount++;
			}
		}
		if (BusyTime >0) {
			BusyTime-=Time.deltaTime;
		}
		// When the reshuffle delay ends, this shuffles without snapping, so MoveRandom animates
		// the cards to their new cells. It tries up to 100 times until a pair exists, and updates
		// PlayScript.enPairAmounmt only when one is found.
		if (RepTime >0) {
			RepTime-=Time.deltaTime;
			if (RepTime<=0) {
				for (loop=0;loop<100;loop++) {
					RandomStartup(false);
					int res;
					res=CheckEnPairAmount();
					Debug.Log("count : "+loop +" "+res);
					if (res>0) {
						PlayScript.enPairAmounmt=res;
						break;
					}
				}
			}
		}
		
	}
	/// <summary>
	/// Each slot waits out its first timer hidden, then shows for one second while drifting toward
	/// its target at 0.5 units per second. In the last 0.4 seconds it loses 0.03 alpha per frame,
	/// and it is destroyed at the end.
	/// </summary>
	void Update_ExtObject() {
		for (int loop=0;loop<50;loop++) {
			if (ExtObjectExist[loop]==false) continue;
			if (ExtObjectTime[loop]>0) {
				ExtObjectTime[loop]-=Time.deltaTime;
				switch (ExtObjectStep[loop]) {
				case 0:
					if (ExtObjectTime[loop]<=0) {
						ExtObject[loop].SetActive(true);
						ExtObjectStep[loop]++;
						ExtObjectTime[loop]=1;
					}
					break;
				case 1:
					float movespeed = 0.5f * Time.deltaTime;
					ExtObject[loop].transform.position = Vector3.MoveTowards(ExtObject[loop].transform.position ,ExtObjectNewPos[loop] ,movespeed);
					
					if (ExtObjectTime[loop] <0.4f) {
						Vector4 MyColor=ExtObject[loop].GetComponent<Renderer>().material.color;
						MyColor.w -=0.03f;
						ExtObject[loop].GetComponent<Renderer>().material.color=MyColor;
					} 
					if (ExtObjectTime[loop] <=0) {
						ExtObjectExist[loop]=false;
						Destroy(ExtObject[loop]);
					}
					break;
					
				}
			}
		}
	}
	/// <summary>
	/// Stars from CreateExt1 fly toward their target while spinning and growing. They then rise one
	/// unit along z for half a second while fading, and are destroyed.
	/// </summary>
	void Update_Ext1Object() {
		for (int loop=0;loop<100;loop++) {
			if (Ext1ObjectExist[loop]==false) continue;
			if (Ext1ObjectTime[loop]>0) {
				Ext1ObjectTime[loop]-=Time.deltaTime;
				switch (Ext1ObjectStep[loop]) {
				case 0:
					float movespeed = 2f * Time.deltaTime;
					Ext1Object[loop].transform.position = Vector3.MoveTowards(Ext1Object[loop].transform.position ,Ext1ObjectNewPos[loop] ,movespeed);
					Ext1Object[loop].transform.Rotate(-Vector3.forward, Time.deltaTime*450f, Space.World);
					Vector3 toVct;
					Vector3 toScale;
					toScale=Ext1Object[loop].transform.localScale;
					toScale +=new Vector3(0.0002f,0.0002f,0.0002f);
					Ext1Object[loop].transform.localScale=toScale;
					toVct=Ext1Object[loop].transform.position;
					// Phase 0 ends when the timer runs out or the star's x reaches the target x,
					// whichever comes first. The new target is the current position plus one along
					// z.
					if (Ext1ObjectTime[loop] <=0 ||toVct.x==Ext1ObjectNewPos[loop].x) {
						toVct=Ext1Object[loop].transform.position;
						toVct.z ++;
						Ext1ObjectNewPos[loop]=toVct;
						Ext1ObjectStep[loop]++;
						Ext1ObjectTime[loop]=0.5f;
					} 
					break;
				case 1:
					movespeed = 0.5f * Time.deltaTime;
					Ext1Object[loop].transform.position = Vector3.MoveTowards(Ext1Object[loop].transform.position ,Ext1ObjectNewPos[loop] ,movespeed);
					Ext1Object[loop].transform.Rotate(-Vector3.forward, Time.deltaTime*450f, Space.World);
					Vector4 MyColor=Ext1Object[loop].GetComponent<Renderer>().material.color;
					MyColor.w -=0.03f;
					Ext1Object[loop].GetComponent<Renderer>().material.color=MyColor;
					if (Ext1ObjectTime[loop] <=0) {
						Ext1ObjectExist[loop]=false;
						Destroy(Ext1Object[loop]);
					} 
					break;
					
				}
			}
		}
	}
	
	/// <summary>
	/// Sets a fixed board size by aspect ratio. It fills the pool with six copies of each of the 34
	/// codes for rel 0 (204 cards) or eight copies otherwise (272 cards), then swaps random pairs
	/// of entries 1000 times.
	/// </summary>
	void SetLevel(int rel) {
		int loop;
		int[] DefCode=new int[50];
		for (loop=0;loop<MaxCardStyle;loop++) {
			DefCode[loop]=TabDefInit[loop];
		}
		int px=11;
		int py=12;
		if (RateHW>=0.63) {
			py=11;
			px=12;
		}
		int count=0;
		
		switch (rel) {
		case 0:
		px=11;
		py=13;
		if (RateHW>=0.63) {
			py=11;
			px=12;
		}
		DefMaxX= px;
		DefMaxY= py;
		CardDefAmount=204; 
		for (loop=0;loop<MaxCardStyle;loop++) {
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
		}
		break;
		default:
		px=12;
		py=13;
		if (RateHW>=0.63) {
			py=11;
			px=13;
		}
		DefMaxX= px;
		DefMaxY= py;
		CardDefAmount=272; 
		for (loop=0;loop<MaxCardStyle;loop++) {
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
			TabDefBuf[count++]=DefCode[loop];
		}
		break;
		}
		
		PlayScript.CardAmount=CardDefAmount;
		// Random.Range with int bounds excludes the upper bound, so the swaps stay within the
		// first CardDefAmount entries.
		for (loop=0;loop<1000;loop++) {
			int res0=Random.Range(0,CardDefAmount);
			int res1=Random.Range(0,CardDefAmount);
			int res=TabDefBuf[res0];
			TabDefBuf[res0]=TabDefBuf[res1];
			TabDefBuf[res1]=res;
		}

	}
	/// <summary>
	/// Fills the pool in groups by code, then shuffles only the first CardDefAmount entries. Up to
	/// 136 cards take four copies per code, up to 204 add two more per code after those, and larger
	/// boards add four more. For example, 144 cards use all 34 codes four times (136 entries), then
	/// the first four codes twice each, so every code appears an even number of times.
	/// </summary>
	void SetLevelChanllange(int rel) {
		int loop;
		int[] DefCode=new int[50];
		for (loop=0;loop<MaxCardStyle;loop++) {
			DefCode[loop]=TabDefInit[loop];
		}
		int count=0;
		if (CardDefAmount<=4*MaxCardStyle) {
			for (loop=0;loop<MaxCardStyle;loop++) {
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
			}
		} else
		if (CardDefAmount<=(6*MaxCardStyle)) {
			for (loop=0;loop<MaxCardStyle;loop++) {
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
			}
			for (loop=0;loop<MaxCardStyle;loop++) {
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
			}
		} else {
			for (loop=0;loop<MaxCardStyle;loop++) {
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
			}
			for (loop=0;loop<MaxCardStyle;loop++) {
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
				TabDefBuf[count++]=DefCode[loop];
			}
		}
		
		PlayScript.CardAmount=CardDefAmount;
		for (loop=0;loop<1000;loop++) {
			int res0=Random.Range(0,CardDefAmount);
			int res1=Random.Range(0,CardDefAmount);
			int res=TabDefBuf[res0];
			TabDefBuf[res0]=TabDefBuf[res1];
			TabDefBuf[res1]=res;
		}
		
	}
	
	/// <summary>
	/// Maps a column to world x, centred on the grid; with an even width the centre falls between
	/// two columns. For DefMaxX 12, column 0 gives (0-6+0.5)*0.29 = -1.595 and column 11 gives
	/// +1.595. For DefMaxX 11, column 5 gives 0.
	/// </summary>
	float CaleLocPointX(int rex) {
		if ((DefMaxX & 1)==0) {
			return ((rex - DefMaxX/2) + 0.5f) * MasterStepX;
		} else {
			return (rex - DefMaxX/2) * MasterStepX;
		}
	}
	/// <summary>
	/// Maps a row to world z (the third vector component), plus ScrOffsetY. With DefMaxY 13 and an
	/// offset of 0.20, row 6 gives 0.20, and each row adds 0.29.
	/// </summary>
	float CaleLocPointY(int rey) {
		float offsety;
			offsety = (rey - DefMaxY/2) * MasterStepY;
			offsety+=ScrOffsetY;
			return (offsety);
	}
	/// <summary>
	/// First lays a background tile on each playable interior cell, with border rows and columns
	/// excluded. It then creates one card per pool entry at the playable cells in parse order. The
	/// parser sets CardDefAmount to the playable cell count, so each cell gets one card and page
	/// stays 0.
	/// </summary>
	void CreateCube(int rel) {
		int loopx;
		int loopy;
		int GameItem=0;
		int res;
		for (loopy=1;loopy< DefMaxY-1;loopy++) {
			for (loopx=1;loopx < DefMaxX-1 ;loopx++) {
				res=DefchildLocateIdx[loopx,loopy];
				if ((res ==46)) {
					CreateOneSpace(loopx,loopy,GameItem);
					GameItem++;
				}
			}
		}
		GameItem=0;
		for (GameItem=0;GameItem<CardDefAmount;GameItem++) {
			loopx=ObjExistLocX[GameItem % ObjExistSpaceAmount];
			loopy=ObjExistLocY[GameItem % ObjExistSpaceAmount];
			CreateOneCube(loopx,loopy,rel,GameItem,(GameItem/ObjExistSpaceAmount));
		}
	}
	/// <summary>
	/// Instantiates the prefab for pool entry count under MjMastObject and records it in the grid
	/// at object index count+1.
	/// </summary>
	void CreateOneCube(int rex,int rey,int rel,int count,int page) {
		float offsetx;
		float offsety;
		float offsetz;
		Vector3 locp;
		Object CubeObj=null;
		int DefPointY=(DefMaxY)/2;
		offsety=CaleLocPointY(rey);
		offsetz=-0.188f *page;
		// The row and page values above are replaced, so every card is created at the position of
		// cell (6,6). RandomStartup then places each card on its own cell.
		offsety=CaleLocPointY(6);
		offsetz=0;
		offsetx=CaleLocPointX(6);
		int code=TabDefBuf[count];
		string path =string.Empty;
		for (int loop=0;loop<MaxCardStyle;loop++) {
			if (TabDefInit[loop]==code) {
				path=TabDefName[loop];
				break;
			}
		}

		locp=new Vector3(offsetx,offsetz,offsety);
		CubeObj=Resources.Load("FruitBox/"+path);
		quatAng.eulerAngles=new Vector3(90,180,0);
		childCubeObject [count+1]=(GameObject)Instantiate(CubeObj,locp,quatAng);
		childCubeObject [count+1].transform.parent =MjMastObject.transform;
		quatAng.eulerAngles=new Vector3(0,0,0);
		// The name holds the object index and the cell as "MJ:index:x:y". SeledObject receives it,
		// and GetTouchedIndexXY reads the cell back from it.
		childCubeObject [count+1].name="MJ:"+count+":"+rex+":"+rey;
		childCubeObjIdx[rex,rey]=count+1;
		childCubeObjType[rex,rey]=code;
	}
	/// <summary>
	/// Creates an inactive wall object and marks its cell with index 5000+count and a negative
	/// type. The cell then blocks paths, but RandomStartup, MoveRandom and CheckDeadPair leave it
	/// alone.
	/// </summary>
	void CreateOneWall(int rex,int rey,int count) {
		float offsetx;
		float offsety;
		int offsetz;
		Vector3 locp;
		Object CubeObj=null;
		offsety=CaleLocPointY(rey);
		offsetz=0;
		offsetx=CaleLocPointX(rex);
		string path ="MjboxSpace";
		locp=new Vector3(offsetx,offsetz,offsety);
		CubeObj=Resources.Load("MjBox/"+path);
		quatAng.eulerAngles=new Vector3(90,180,0);
		childWallObj [childWallObjMax]=(GameObject)Instantiate(CubeObj,locp,quatAng);
		childWallObj [childWallObjMax].transform.parent =MjMastObject.transform;
		quatAng.eulerAngles=new Vector3(0,0,0);
		childWallObj [childWallObjMax].name="WA:"+count+":"+rex+":"+rey;
		childWallObj [childWallObjMax].SetActive(false);
		childWallObjMax++;
		childCubeObjIdx[rex,rey]=count+5000;
		childCubeObjType[rex,rey]= -5000+count;
	}
	/// <summary>
	/// Adds a background tile at a cell, alternating two prefabs in a checkerboard. grid1 goes
	/// where the row and column differ in parity and grid2 where they match, so (1,2) gets grid1
	/// and (2,2) gets grid2.
	/// </summary>
	void CreateOneSpace(int rex,int rey,int count) {
		float offsetx;
		float offsety;
		float offsetz;
		Vector3 locp;
		Object CubeObj=null;
		offsety=CaleLocPointY(rey);
		offsetz=-0.05f;
		offsetx=CaleLocPointX(rex);
		string path ="Playing/grid1";
		string path1 ="Playing/grid2";
		locp=new Vector3(offsetx,offsetz,offsety);
		if ((((rey&1)==0) &&((rex &1)!=0))) {CubeObj=Resources.Load(path);}
		if ((((rey&1)==0) &&((rex &1)==0))) {CubeObj=Resources.Load(path1);}
		if ((((rey&1)!=0) &&((rex &1)!=0))) {CubeObj=Resources.Load(path1);}
		if ((((rey&1)!=0) &&((rex &1)==0))) {CubeObj=Resources.Load(path);}
		quatAng.eulerAngles=new Vector3(90,0,0);
		childWallObj [childWallObjMax]=(GameObject)Instantiate(CubeObj,locp,quatAng);
		childWallObj [childWallObjMax].transform.parent =MjMastObject.transform;
		quatAng.eulerAngles=new Vector3(0,0,0);
		childWallObj [childWallObjMax].name="WA:"+count+":"+rex+":"+rey;
		childWallObj [childWallObjMax].SetActive(true);
		childWallObjMax++;
	}
	void SetWallActive() {
	}
	/// <summary>
	/// Creates the two selection highlights once, hidden, below the card layer at -MasterStepZ.
	/// ShowMaskCube0 and ShowMaskCube1 later move and show them.
	/// </summary>
	void CreateMaskCube() {
		float offsetx;
		float offsety;
		Vector3 locp;
		Object CubeObj=null;
		offsetx=CaleLocPointX(0);
		offsety=CaleLocPointY(0);
		locp=new Vector3(offsetx,-MasterStepZ,offsety);
		CubeObj=Resources.Load("MjBox/MjboxMask");
		quatAng.eulerAngles=new Vector3(-90,180,0);
		childCubeMask0 =(GameObject)Instantiate(CubeObj,locp,quatAng);
		quatAng.eulerAngles=new Vector3(0,0,0);
		childCubeMask0.name="MJMask0";
		childCubeMask0.SetActive(false);
		offsetx=CaleLocPointX(0);
		offsety=CaleLocPointY(1);
		locp=new Vector3(offsetx,-MasterStepZ,offsety);
		quatAng.eulerAngles=new Vector3(-90,180,0);
		childCubeMask1 =(GameObject)Instantiate(CubeObj,locp,quatAng);
		quatAng.eulerAngles=new Vector3(0,0,0);
		childCubeMask1.name="MJMask1";
		childCubeMask1.SetActive(false);
	}
	void ShowMaskCube0(Vector3 pos) {
		childCubeMask0.transform.position=pos;
		childCubeMask0.SetActive(true);
	}
	void ShowMaskCube1(Vector3 pos) {
		childCubeMask1.transform.position=pos;
		childCubeMask1.SetActive(true);
	}
	void HideMaskCube0(int rei) {
		childCubeMask0.SetActive(false);
	}
	void HideMaskCube1(int rei) {
		childCubeMask1.SetActive(false);
	}
	/// <summary>
	/// Shuffles which card sits in which occupied cell while keeping the same set of occupied
	/// cells. Cells whose index or type is 0 or less, meaning empty cells, removed cards and walls,
	/// are left as they are. With flag set, cards jump to their new cells at once; without it, only
	/// their rotation is set and MoveRandom animates the move.
	/// </summary>
	void RandomStartup(bool flag) {
		int[] LocX=new int[1000];
		int[] LocY=new int[1000];
		int[] LocIdx=new int[1000];
		int[] LocType=new int[1000];
		int wrapCount=0;
		int loopx;
		for (int loopy=0;loopy<DefMaxY;loopy++) {
			for (loopx=0;loopx<DefMaxX;loopx++) {
				if (childCubeObjIdx[loopx,loopy]<=0) continue;
				if (childCubeObjType[loopx,loopy]<=0) continue;
				LocX[wrapCount]=loopx;
				LocY[wrapCount]=loopy;
				LocIdx[wrapCount]=childCubeObjIdx[loopx,loopy];
				LocType[wrapCount]=childCubeObjType[loopx,loopy];
				wrapCount++;
			}
		}
		// The four parallel lists are swapped together, so each card keeps its index and type.
		// Random.Range(0, wrapCount) never returns wrapCount.
		for (int loopz=0;loopz < 500;loopz++) {
			int res0,res1,res;
			res0=Random.Range(0,wrapCount);
			res1=Random.Range(0,wrapCount);
			res=LocX[res0];
			LocX[res0]=LocX[res1];
			LocX[res1]=res;
			res=LocY[res0];
			LocY[res0]=LocY[res1];
			LocY[res1]=res;
			res=LocIdx[res0];
			LocIdx[res0]=LocIdx[res1];
			LocIdx[res1]=res;
			res=LocType[res0];
			LocType[res0]=LocType[res1];
			LocType[res1]=res;
		}
		
		// This uses the same scan order as the collection loop, so the nth occupied cell receives
		// the nth shuffled card.
		wrapCount=0;
		for (int loopy=0;loopy<DefMaxY;loopy++) {
			for (loopx=0;loopx<DefMaxX;loopx++) {
				if (childCubeObjIdx[loopx,loopy]<=0) continue;
				if (childCubeObjType[loopx,loopy]<=0) continue;
				childCubeObjIdx[loopx,loopy]=LocIdx[wrapCount];
				childCubeObjType[loopx,loopy]=LocType[wrapCount];
				wrapCount++;
			}
		}
		
		wrapCount=0;
		for (int loopy=0;loopy<DefMaxY;loopy++) {
			float offsetx;
			float offsety;
			int offsetz;
			offsety=CaleLocPointY(loopy);
			offsetz=0;
			for (loopx=0;loopx<DefMaxX;loopx++) {
				offsetx=CaleLocPointX(loopx);
				if (childCubeObjIdx[loopx,loopy]<=0) continue;
				if (childCubeObjType[loopx,loopy]<=0) continue;
				Vector3 locp=new Vector3(offsetx,offsetz,offsety);
				childCubeObjNewPos[loopx,loopy]=locp;
				wrapCount=childCubeObjIdx[loopx,loopy];
				childCubeObjDistance[loopx,loopy]=Vector3.Distance(childCubeObject[wrapCount].transform.position ,childCubeObjNewPos[loopx,loopy] );
				
				childCubeObject [wrapCount].name="MJ:"+wrapCount+":"+loopx+":"+loopy;
				if (flag) {
					childCubeObject[wrapCount].transform.eulerAngles=new Vector3(-90,180,0);
					childCubeObject[wrapCount].transform.position = childCubeObjNewPos[loopx,loopy];
				} else {
					childCubeObject[wrapCount].transform.eulerAngles=new Vector3(-90,180,0);
				}
			}
		}
		// MoveRandom moves each card at MoveSpeed times its starting distance per second, so any
		// card needs about 1/3 second. A MoveTime of 0.5 or 1 leaves room for that before the
		// flips start.
		MoveSpeed=3;
		MoveTime=1;
		if (flag) MoveTime=0.5f;
	}
	/// <summary>
	/// While MoveTime lasts, moves each card toward its target at a speed proportional to the
	/// distance measured when the move began. For example, a distance of 0.58 with MoveSpeed 3
	/// gives 1.74 units per second and arrives after about 0.33 seconds.
	/// </summary>
	void MoveRandom() {
		if (MoveTime<=0) return;
		MoveTime-=Time.deltaTime;
		int ItemIdx=0;
		float movespeed;
		for (int loopy=0;loopy<DefMaxY;loopy++) {
			for (int loopx=0;loopx<DefMaxX;loopx++) {
				ItemIdx=childCubeObjIdx[loopx,loopy];
				if (ItemIdx<=0) continue;
				if (childCubeObjType[loopx,loopy]<0) continue;
				float current=childCubeObjDistance[loopx,loopy];
				movespeed = MoveSpeed * current * Time.deltaTime;
				childCubeObject[ItemIdx] .transform.position = Vector3.MoveTowards(childCubeObject[ ItemIdx].transform.position ,childCubeObjNewPos[loopx,loopy] ,movespeed);
				
				// On the frame MoveTime runs out, every card gets a half-second flip, but only
				// while AllObjRotateCount is still 0.
				if (MoveTime<=0) {
					if (AllObjRotateCount==0) {
						childCubeObjRotateTime[ItemIdx]=0.5f;
					}
				}
			}
		}
	}
	/// <summary>
	/// Compacts one column after the card at (locx,locy) is removed. Cards above it move down into
	/// the playable cells from locy upward, in order, and the cell just past the last one moved is
	/// emptied. For example, with playable rows 2 to 5, removing row 2 with cards at 3, 4 and 5
	/// moves them to 2, 3 and 4 and clears 5.
	/// </summary>
	void StartShiftDown(int locx,int locy) {
		int loopy;
		int SMi=0;
		int ItemIdx=0;
		int i;
		int toy;
		int[] TabLocY=new int[30];
		int[] TabLocSelY=new int[30];
		for (i=0;i<30;i++) TabLocY[i]=-1;
		SMi=0;
		// Target slots are the playable cells from the removed row upward. Non-playable cells are
		// skipped, so cards pass over gaps in the map.
		for (loopy=locy;loopy<=DefMaxY;loopy++) {
			if (DefchildLocateIdx[locx,loopy]==46) {
				TabLocY[SMi]=loopy;
				SMi++;
			}
		}
		locy=locy+1;

		SMi=0;
		ItemIdx=-1;
		// Cards to move are the occupied cells above the removed one. The caller has already set
		// the removed card's cell to -1, so that card is not moved.
		for (loopy=locy;loopy< DefMaxY;loopy++) {
			ItemIdx=childCubeObjIdx[locx,loopy];
			if (ItemIdx<=0) continue;
			if (childCubeObjType[locx,loopy]<=0) continue;
			Debug.Log("idxy="+locx+" "+loopy);
			TabLocSelY[SMi]=loopy;
			SMi++;
		}
		
		for (i=0;i<SMi;i++) {
			toy=TabLocY[i];
			loopy=TabLocSelY[i];
			float offsety;
			float offsetx;
			int offsetz;
			Vector3 locp;
			offsety=CaleLocPointY(toy);
			offsetz=0;
			offsetx=CaleLocPointX(locx);
			
			childCubeObjIdx[locx,toy]=childCubeObjIdx[locx,loopy];
			childCubeObjType[locx,toy]=childCubeObjType[locx,loopy];
			
			ItemIdx=childCubeObjIdx[locx,toy];
			childCubeObject[ ItemIdx].name="MJ:"+ItemIdx+":"+locx+":"+toy;
			locp=new Vector3(offsetx,offsetz,offsety);
			childCubeObjNewPos[locx,toy]=locp;
			childCubeObjDistance[locx,toy]=Vector3.Distance(childCubeObject[ItemIdx].transform.position ,locp );
		}
		// With no cards above, i is 0, and the removed cell itself gets index and type -1.
		toy=TabLocY[i];
		childCubeObjIdx[locx,toy]=-1;
		childCubeObjType[locx,toy]=-1;
		
		// Cards slide for 0.3 seconds at MoveSpeed 5. Pairs are recounted 0.15 seconds after that,
		// and input is blocked until then.
		MoveSpeed=5;
		MoveTime=0.3f;
		StartCheckEnPairAmountTime=MoveTime + 0.15f;
		BusyTime=StartCheckEnPairAmountTime;

		
		
	}
	/// <summary>
	/// Moves the card at p0 into p1 at once, with no animation, and marks p0 empty.
	/// </summary>
	void MoveDeadPair(int p0x,int p0y,int p1x,int p1y) {
		float offsety;
		float offsetx;
		int offsetz;
		Vector3 locp;


		childCubeObjIdx[p1x,p1y]=childCubeObjIdx[p0x,p0y];
		childCubeObjType[p1x,p1y]=childCubeObjType[p0x,p0y];
		childCubeObjIdx[p0x,p0y]=-1;
		
		int ItemIdx=childCubeObjIdx[p1x,p1y];
		if (ItemIdx>0) {
			childCubeObject[ ItemIdx].name="MJ:"+ItemIdx+":"+p1x+":"+p1y;
			offsetx=CaleLocPointX(p1x);
			offsety=CaleLocPointY(p1y);
			offsetz=0;
			locp=new Vector3(offsetx,offsetz,offsety);
			childCubeObject[ItemIdx].transform.position = locp;
		}
	}
	
	/// <summary>
	/// Runs only when PlayScript reports two cards left. It counts grid cards from row and column
	/// 1, excluding walls (index 5000 and up). With exactly one counted, it moves that card to its
	/// first empty neighbour in the order left, right, down, up, within rows and columns 1 to
	/// size-2, and returns true.
	/// </summary>
	bool CheckDeadPair() {
		int loopx;
		int loopy;
		int basex;
		int basey;
		int res=0;
		if (PlayScript.CardAmount!=2) return false;
		Debug.Log("CheckDeadPair  ");
		basex=0;
		basey=0;
		for (loopy=1;loopy<DefMaxY;loopy++) {
			for (loopx=1;loopx<DefMaxX;loopx++) {
				if (childCubeObjIdx[loopx,loopy]<=0) continue;
				if (childCubeObjIdx[loopx,loopy]>=5000) continue;
				res++;
				if (res==1) {
					basex=loopx;
					basey=loopy;
					continue;
				}
			}
		}
		Debug.Log("CheckDeadPair1  "+basex+" "+basey+" "+res);
		if (res!=1) return false;
		Debug.Log("CheckDeadPair2 Count =1");
		int nx;
		int ny;
		nx=basex-1;
		ny=basey;
		if (nx>=1) {
			if (childCubeObjIdx[nx,ny]<=0) {
				Debug.Log ("C Left "+childCubeObjIdx[basex,basey]+" "+childCubeObjType[basex,basey]);
				Debug.Log ("C Left "+childCubeObjIdx[nx,ny]+" "+childCubeObjType[nx,ny]);
				MoveDeadPair(basex,basey,nx,ny);
				return true;
			}
		}
		nx=basex+1;
		ny=basey;
		if (nx<(DefMaxX-1)) {
			if (childCubeObjIdx[nx,ny]<=0) {
				Debug.Log ("C Right "+childCubeObjIdx[basex,basey]+" "+childCubeObjType[basex,basey]);
				Debug.Log ("C Right "+childCubeObjIdx[nx,ny]+" "+childCubeObjType[nx,ny]);
				MoveDeadPair(basex,basey,nx,ny);
				return true;
			}
		}
		nx=basex;
		ny=basey-1;
		if (ny >=1) {
			if (childCubeObjIdx[nx,ny]<=0) {
				Debug.Log ("C Down "+childCubeObjIdx[basex,basey]+" "+childCubeObjType[basex,basey]);
				Debug.Log ("C Down "+childCubeObjIdx[nx,ny]+" "+childCubeObjType[nx,ny]);
				MoveDeadPair(basex,basey,nx,ny);
				return true;
			}
		}
		nx=basex;
		ny=basey+1;
		if (ny<(DefMaxY-1)) {
			if (childCubeObjIdx[nx,ny]<=0) {
				Debug.Log ("C Up "+childCubeObjIdx[basex,basey]+" "+childCubeObjType[basex,basey]);
				Debug.Log ("C Up "+childCubeObjIdx[nx,ny]+" "+childCubeObjType[nx,ny]);
				MoveDeadPair(basex,basey,nx,ny);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Spawns a gold star at column rex on row 13 in the first slot whose flag is false. Its target
	/// is the same point with x set to 0, and the 1.2 second timer bounds the first phase in
	/// Update_Ext1Object.
	/// </summary>
	void CreateExt1(int rex) {
		float offsetx;
		float offsety;
		int offsetz;
		Vector3 locp;
		Object Cubeobject=null;
		offsety=CaleLocPointY(13);
		offsetz=0;
		offsetx=CaleLocPointX(rex);
		int loop;
		for (loop=0;loop<100;loop++) {
			if (Ext1ObjectExist[loop]==false) break;
		}
		locp=new Vector3(offsetx,offsetz,offsety);
		Cubeobject=Resources.Load("Playing/gold-star");
		Debug.Log ("Ext1ObjectExist="+loop);
		quatAng.eulerAngles=new Vector3(90,0,0);
		Ext1Object[loop]=(GameObject)Instantiate(Cubeobject,locp,quatAng);
		quatAng.eulerAngles=new Vector3(0,0,0);
		Debug.Log ("Ext1ObjectExist="+loop+" "+Ext1Object[loop]);
		Ext1ObjectExist[loop]=true;
		Ext1ObjectTime[loop]=1.2f;
		Ext1ObjectStep[loop]=0;
		locp.x=0;
		Ext1ObjectNewPos[loop]=locp;
	}

	/// <summary>
	/// Shows a hint for the first pair stored by CheckEnPairAmount, unless no pair is known, input
	/// is blocked or a hint is still showing. CaleMatch runs again on that pair so that TrackPos
	/// matches it before DrawLine shows the path for 6 seconds. Two grid3 markers mark the cells,
	/// and a remaining hint count is reduced.
	/// </summary>
	void SetHint(int rei) {
		if (PlayScript.enPairAmounmt ==0) return;
		if (BusyTime>0) return;
		if (ShowHintTime>0) return;
		
		int res=CaleMatch(enPairHitY2,enPairHitX2,enPairHitY1,enPairHitX1);
		
		if (res>=1) {
			int ItemIdx=childCubeObjIdx[enPairHitX1,enPairHitY1];
			SeledPos0=childCubeObject[ItemIdx].transform.position;
			ItemIdx=childCubeObjIdx[enPairHitX2,enPairHitY2];
			SeledPos1=childCubeObject[ItemIdx].transform.position;
			DrawLine(6.0f);
		}
			
		HideMaskCube0(0);
		HideMaskCube1(0);
		
		if(childCubeHint0 != null)
		{
			Destroy(childCubeHint0);
		}
		if(childCubeHint1 != null)
		{
			Destroy(childCubeHint1);
		}
		
		
		float offsetx=CaleLocPointX(enPairHitX1);
		float offsety=CaleLocPointY(enPairHitY1);
		Vector3 locp=new Vector3(offsetx,0.0f,offsety);
		Object CubeObj=Resources.Load("Playing/grid3");
		quatAng.eulerAngles=new Vector3(-90,180,0);
		childCubeHint0 =(GameObject)Instantiate(CubeObj,locp,quatAng);
		quatAng.eulerAngles=new Vector3(0,0,0);
		
		offsetx=CaleLocPointX(enPairHitX2);
		offsety=CaleLocPointY(enPairHitY2);
		locp=new Vector3(offsetx,0.0f,offsety);
		quatAng.eulerAngles=new Vector3(-90,180,0);
		childCubeHint1 =(GameObject)Instantiate(CubeObj,locp,quatAng);
		quatAng.eulerAngles=new Vector3(0,0,0);
		// Update destroys the markers once ShowHintTime drops below 0. The short BusyTime stops a
		// second hint or a selection right away.
		ShowHintTime=1.5f;
		BusyTime=0.35f;
		ClearCurrClickCount();
		if (MenuScript.HintCount>0) {
			MenuScript.HintCount--;
		}
	}
	/// <summary>
	/// Requests a reshuffle. After RepTime's 0.5 seconds, Update reshuffles, and a BusyTime of 1.9
	/// seconds blocks input during that and the card moves. Highlights and hint markers are
	/// removed, and a remaining reshuffle count is reduced.
	/// </summary>
	void SetReshuffle(int rei) {
		if (BusyTime>0) return;
		
		HideMaskCube0(0);
		HideMaskCube1(0);
		RepTime=0.5f;
		BusyTime=1.9f;
		
		if(childCubeHint0 != null)
		{
			Destroy(childCubeHint0);
		}
		if(childCubeHint1 != null)
		{
			Destroy(childCubeHint1);
		}
		
		ClearCurrClickCount();
		if (MenuScript.ReshuffleCount>0) {
			MenuScript.ReshuffleCount--;
		}
	}
	/// <summary>
	/// Handles a touch on the card object named str. The first valid touch selects it. A second
	/// touch on a different card either matches and removes both, or adds 5 to
	/// PlayScript.DecProgressTime and becomes the new first selection when the codes differ or no
	/// path exists.
	/// </summary>
	void SeledObject(string str) {
		if (BusyTime>0) return;
		if (RepTime>0) return;
		// A running hint is cut to 0.05 seconds so that its markers vanish soon after the player
		// acts.
		if (ShowHintTime>0.1f) ShowHintTime=0.05f;
		
		int NewSelFlag;
		GameObject toGameObject=GameObject.Find(str);
		Vector3 locp=toGameObject.transform.position;
		Vector3 toVct=toGameObject.transform.eulerAngles;
		// Cards with an x angle from 80 to 100 count as facing away and cannot be selected;
		// CreateOneCube creates cards at 90.
		if ((toVct.x >=80) &&(toVct.x <=100)) {
			Debug.Log("Seled Obj is back "+str+" "+toVct);
			return;
		}
		GetTouchedIndexXY(str);
		// A parsed row at or beyond DefMaxY is outside the board and is ignored.
		if (TouchLocYR>=DefMaxY) return;
		NewSelFlag=0;
		if (SeledCount==1) {
			if (SeledName0==str) {
				return;
			}	// 自已
			TouchLocX1=TouchLocXR;
			TouchLocY1=TouchLocYR;
			if (childCubeObjType[TouchLocX0,TouchLocY0]!=childCubeObjType[TouchLocX1,TouchLocY1]) {
				NewSelFlag=1;
				PlayScript.DecProgressTime+=5;
				ClearCurrClickCount();
				CurrClickTime=0;
			} else {
				SeledPos1=locp;	// 选取
				SeledName1=str;
				SeledCount=SeledCount+1;
				// CaleMatch returns 2 for adjacent cards, 1 when it finds a path and 0 otherwise.
				int res=CaleMatch(TouchLocY1,TouchLocX1,TouchLocY0,TouchLocX0);
				if (res >0) {
					PlayScript.CurrentScore+=10;
					// A match made within the combo window raises the count, and AddExtScore
					// receives the count minus 2.
					if (CurrClickTime>0) {
						CurrClickCount ++;
						int cyLoopDisp=CurrClickCount-2;
						AddExtScore(2,12,cyLoopDisp,0,0.4f,true);
					}
					CurrClickTime=CurrClickDefTime;
					DrawLine(0.5f);
					// The pair leaves PlayScript's card count at once, while the objects animate
					// away over the next 0.8 seconds through removal types 2 and 1.
					PlayScript.CardAmount-=2;
					CreateExp(SeledPos0);
					CreateExp1(SeledPos1);
					int ItemIdx=childCubeObjIdx[TouchLocX0,TouchLocY0];
					childCubeObjRemovePos[ItemIdx]=childCubeObject[ItemIdx].transform.position;
					childCubeObjRemovePos[ItemIdx] += new Vector3(0,1,0);
					childCubeObject[ItemIdx].name="D1:"+ItemIdx+":"+TouchLocX0+":"+TouchLocY0;
					childCubeObjRemoveTime[ItemIdx]=0.30f;
					childCubeObjRemoveType[ItemIdx]=2;
					ItemIdx=childCubeObjIdx[TouchLocX1,TouchLocY1];
					childCubeObjRemovePos[ItemIdx]=childCubeObject[ItemIdx].transform.position;
					childCubeObjRemovePos[ItemIdx] += new Vector3(0,1,0);
					childCubeObjRemoveTime[ItemIdx]=0.30f;
					childCubeObjRemoveType[ItemIdx]=2;
					childCubeObject[ItemIdx].name="D2:"+ItemIdx+":"+TouchLocX1+":"+TouchLocY1;
					// The cells are emptied before shifting, so StartShiftDown skips the removed
					// cards and path searches see the cells as free.
					childCubeObjIdx[TouchLocX1,TouchLocY1]=-1;
					childCubeObjIdx[TouchLocX0,TouchLocY0]=-1;
					if (ShiftMode) {
						// When both cards are in one column, the higher cell is compacted first.
						// In the other order, the first shift would fill the higher cell with a
						// moved card, and the second shift would then overwrite that card in the
						// grid.
						if (TouchLocY0 > TouchLocY1) {
							StartShiftDown(TouchLocX0,TouchLocY0);
							StartShiftDown(TouchLocX1,TouchLocY1);
						} else {
							StartShiftDown(TouchLocX1,TouchLocY1);
							StartShiftDown(TouchLocX0,TouchLocY0);
						}
						
					}
					HideMaskCube0(0);
					HideMaskCube1(0);
					SeledCount=0;
					// Guarantees at least 0.1 seconds before the next touch is accepted.
					if (BusyTime<0.1f) BusyTime=0.1f;
					// Win
					if (PlayScript.CardAmount==0) {
						// With the pair count at 0, SetHint does nothing, and RunStep 10000 starts
						// the win sequence on the next Update.
						PlayScript.enPairAmounmt=0;
						RunStep=10000;
						return;
					}
					// Without shifting, nothing else schedules a recount, so one is set for the
					// next frame. In shift mode, StartShiftDown has already scheduled it after the
					// slide.
					if (ShiftMode == false) {
						StartCheckEnPairAmountTime=0.01f;
					}
					return;
				} else {		// 不能要消掉
					PlayScript.DecProgressTime+=5;
					ClearCurrClickCount();
					CurrClickTime=0;
					Debug.Log ("PlayScript.DecProgressTime2 "+PlayScript.DecProgressTime);
					NewSelFlag=1;
				}
			}
		}
		// With nothing selected, the touched card becomes the first selection and its highlight is
		// shown.
		if (SeledCount==0)  NewSelFlag=1;
		if (NewSelFlag==1) {	// 选取
			TouchLocX0=TouchLocXR;
			TouchLocY0=TouchLocYR;
			SeledName0=str;
			SeledPos0=locp;
			ShowMaskCube0(locp);
			HideMaskCube1(0);
			SeledCount=1;
			return;

		}
	}

	void ClearCurrClickCount() {
	}
	/// <summary>
	/// Plays a ring effect half a card height above pos and destroys the previous one. quatAng has
	/// zero angles here because every other use resets it afterwards.
	/// </summary>
	void CreateExp(Vector3 pos) {
		pos.y+=MasterStepZ *0.5f;
		if (SeledExp != null)Destroy(SeledExp);
		Object Cubeobject=Resources.Load("Playing/Particle/ring2_small");
		SeledExp=(GameObject)Instantiate(Cubeobject,pos,quatAng);
	}
	void CreateExp1(Vector3 pos) {
		pos.y+=MasterStepZ *0.5f;
		if (SeledExp1 != null)Destroy(SeledExp1);
		Object Cubeobject=Resources.Load("Playing/Particle/ring2_small");
		SeledExp1=(GameObject)Instantiate(Cubeobject,pos,quatAng);
	}
	/// <summary>
	/// Plays a shockwave at tile res and hides that tile. The effect is kept in SeledExpWall at the
	/// same index.
	/// </summary>
	void CreateExpWall(int res) {
		Object Cubeobject;
		Vector3 pos=childWallObj[res].transform.position;
		pos.y+=MasterStepZ *0.5f;
		Cubeobject=Resources.Load("Playing/Particle/MyShockwaveSmall");
		SeledExpWall[res]=(GameObject)Instantiate(Cubeobject,pos,quatAng);
		childWallObj[res].SetActive(false);
	}
	/// <summary>
	/// Plays a glitter effect at a fixed point near the centre. Win step 10011 sends a message by
	/// this name to the Scripts object.
	/// </summary>
	void CreateExpFinal(string str) {
		Object Cubeobject;
		Vector3 pos=new Vector3(0,1,-0.2f);
		Cubeobject=Resources.Load("Playing/Particle/glitter_21");
		SeledExpFinal=(GameObject)Instantiate(Cubeobject,pos,quatAng);
	}
	/// <summary>
	/// Reads the cell from a name of the form "prefix:index:x:y" by locating its three colons. It
	/// takes up to three digits of the index and up to two digits each of x and y. For "MJ:37:4:11"
	/// this gives index 37, x 4 and y 11, and only x and y are stored.
	/// </summary>
	void GetTouchedIndexXY(string str) {
		string part;
		int idx1=str.IndexOf(':',0);
		int idx0=str.IndexOf(':',idx1+1);
		int idx2=str.IndexOf(':',idx0+1);
		
		part=str.Substring(0,idx1);
		part=str.Substring(idx1+1);
		// Each part is read from its first digit and stops at the next non-digit, which for the
		// index and x is the following colon.
		int index=part[0]-'0';
		if (part[1]>='0' && part[1]<='9') {
			index=index*10+(part[1]-'0');
		}
		if (part[2]>='0' && part[2]<='9') {
			index=index*10+(part[2]-'0');
		}
		part=str.Substring(idx0+1);
		int locx=part[0]-'0';
		if (part[1]>='0' && part[1]<='9') {
			locx=locx*10+(part[1]-'0');
		}
		part=str.Substring(idx2+1);
		int locy=part[0]-'0';
		if (part.Length >1 &&part[1]>='0' && part[1]<='9') {
			locy=locy*10+(part[1]-'0');
		}

		TouchLocXR=locx;
		TouchLocYR=locy;
	}
	void AddExtScore(int rex ,int rey ,int count,float ret,float retime,bool ShowFlag) {
	}
	
	/// <summary>
	/// Sends four line points to the Scripts object and starts the line for ret seconds. Without
	/// corner points, the line runs from SeledPos0 to SeledPos1 with each end repeated; otherwise
	/// it passes through TrackPos0 and TrackPos1.
	/// </summary>
	void DrawLine(float ret){
		
		if (TrackPosCount==0) {
			ScriptsManager.SendMessage("SetLine0",SeledPos0,SendMessageOptions.DontRequireReceiver);
			ScriptsManager.SendMessage("SetLine1",SeledPos0,SendMessageOptions.DontRequireReceiver);
			ScriptsManager.SendMessage("SetLine2",SeledPos1,SendMessageOptions.DontRequireReceiver);
			ScriptsManager.SendMessage("SetLine3",SeledPos1,SendMessageOptions.DontRequireReceiver);
			
		} else {
			ScriptsManager.SendMessage("SetLine0",SeledPos0,SendMessageOptions.DontRequireReceiver);
			ScriptsManager.SendMessage("SetLine1",TrackPos0,SendMessageOptions.DontRequireReceiver);
			ScriptsManager.SendMessage("SetLine2",TrackPos1,SendMessageOptions.DontRequireReceiver);
			ScriptsManager.SendMessage("SetLine3",SeledPos1,SendMessageOptions.DontRequireReceiver);
		}
		ScriptsManager.SendMessage("StartLine",ret,SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Stores the two path corners as world positions at height 0 and records that corners exist.
	/// </summary>
	void CaleTrackPoint(int y2,int x2 ,int y1,int x1) {
		TrackPosCount=2;
		float offsetx;
		float offsety;
		offsetx=CaleLocPointX(x1);
		offsety=CaleLocPointY(y1);
		Vector3 loc=new Vector3(offsetx,0,offsety);
		TrackPos0=loc;
		offsetx=CaleLocPointX(x2);
		offsety=CaleLocPointY(y2);
		loc=new Vector3(offsetx,0,offsety);
		TrackPos1=loc;
	}
	/// <summary>
	/// Clears layers of path marks. Flag 1 clears everything, 2 keeps only the CaleMatch values
	/// below 16, and 3 keeps everything below 256, dropping the same-line bits.
	/// </summary>
	void ClearLocChkTab(int flag) {
		for (int loopx=0;loopx<20;loopx++) {
			for (int loopy=0;loopy<20;loopy++) {
				if (flag==1) {
					LocChkTab[loopx,loopy]=0;
				}
				if (flag==2) {
					LocChkTab[loopx,loopy]&=15;
				}
				if (flag==3) {
					LocChkTab[loopx,loopy]&=255;
				}
			}
		}
	}
	/// <summary>
	/// Checks that column x1 is empty from row y1 to row y2 inclusive, in either order, and stores
	/// the corners when it is. Both ends are corners the callers already found empty, so any index
	/// above 0 in that range blocks the path.
	/// </summary>
	bool CheckSamedLineX(int y2,int x2 ,int y1,int x1 ) {
		ClearLocChkTab(3);
		if ((y1<y2)) {
			bool found=true;
			for (int loop=y1;loop<=(y2);loop++) {
				LocChkTab[x1,loop]|=256;
				if (childCubeObjIdx[x1,loop]>0) {
					found=false;
					break;
				}
			}
			if (found) CaleTrackPoint(y2,x2 ,y1,x1);
			return found;
		} else {
			bool found=true;
			for (int loop=y2;loop<=(y1);loop++) {
				LocChkTab[x1,loop]|=512;
				if (childCubeObjIdx[x1,loop]>0) {
					found=false;
					break;
				}
			}
			if (found) CaleTrackPoint(y2,x2 ,y1,x1);
			return found;
		}
	}
	/// <summary>
	/// Performs the same check along row y1, from column x1 to column x2 inclusive.
	/// </summary>
	bool CheckSamedLineY(int y2,int x2 ,int y1,int x1 ) {
		ClearLocChkTab(3);
		if ((x1<x2)) {
			bool found=true;
			for (int loop=x1;loop<=(x2);loop++) {
				LocChkTab[loop,y1]|=768;
				if (childCubeObjIdx[loop,y1]>0) {
					found=false;
					break;
				}
			}
			if (found) CaleTrackPoint(y2,x2 ,y1,x1);
			return found;
		} else {
			bool found=true;
			for (int loop=x2;loop<=(x1);loop++) {
				LocChkTab[loop,y1]|=1024;
				if (childCubeObjIdx[loop,y1]>0) {
					found=false;
					break;
				}
			}
			if (found) CaleTrackPoint(y2,x2 ,y1,x1);
			return found;
		}
	}
	/// <summary>
	/// Second leg of the path search: walks from the second card in four directions over empty
	/// cells, stopping at the first occupied one. When a walk lines up with the first corner
	/// (x1,y1), the straight segment between the two corners is checked. Walks run down to 0 and up
	/// to DefMaxX or DefMaxY inclusive.
	/// </summary>
	bool CheckCard2Line(int sel2Y,int sel2X ,int y1,int x1 ) {
		ClearLocChkTab(2);
		int loop;
		bool found;
		for (loop=sel2X+1;loop<=DefMaxX;loop++) {
			if (childCubeObjIdx[loop,sel2Y]>0) break;
			LocChkTab[loop,sel2Y ]|=16;
			if (loop !=x1) continue;
			found=CheckSamedLineX(sel2Y,loop,y1,x1);
			if (found) return true;
		}
		ClearLocChkTab(2);
		for (loop=sel2X-1;loop>=0;loop--) {
			if (childCubeObjIdx[loop,sel2Y]>0) break;
			LocChkTab[loop,sel2Y ]|=32;
			if (loop !=x1) continue;
			found=CheckSamedLineX(sel2Y,loop,y1,x1);
			if (found) return true;
		}
		ClearLocChkTab(2);
		for (loop=sel2Y+1;loop<=DefMaxY;loop++) {
			if (childCubeObjIdx[sel2X,loop]>0) break;
			LocChkTab[sel2X,loop ]|=48;
			if (loop !=y1) continue;
			found=CheckSamedLineY(loop,sel2X,y1,x1);
			if (found) return true;
		}
		ClearLocChkTab(2);
		for (loop=sel2Y-1;loop>=0;loop--) {
			if (childCubeObjIdx[sel2X,loop]>0) break;
			LocChkTab[sel2X,loop ]|=64;
			if (loop !=y1) continue;
			found=CheckSamedLineY(loop,sel2X,y1,x1);
			if (found) return true;
		}
		return false;
	}
	/// <summary>
	/// Decides whether two cards connect. Otherwise it walks from the first card in four directions
	/// over empty cells, and a walk that reaches the second card in a straight line returns 1. Each
	/// empty cell on the way is tried as the first corner through CheckCard2Line, so paths of up to
	/// three straight segments also return 1, and 0 means every walk failed.
	/// </summary>
	int CaleMatch(int sel2Y,int sel2X,int sel1Y,int sel1X) {
		int loop;
		bool found;
		int res=Mathf.Abs(sel2Y - sel1Y);
		res+=Mathf.Abs(sel2X - sel1X);
		TrackPosCount=0;
		// Adjacent cards have a Manhattan distance of 1; (2,3) and (3,3) sum to 1, so no search
		// runs and TrackPosCount stays 0.
		if (res==1) return 2;
		ClearLocChkTab(1);
		for (loop=sel1X+1;loop<=DefMaxX;loop++) {
			if ((loop==sel2X) && (sel1Y ==sel2Y)) return 1;
			if (childCubeObjIdx[loop,sel1Y ]>0) break;
			LocChkTab[loop,sel1Y ]=1;
			found=CheckCard2Line(sel2Y,sel2X,sel1Y,loop);
			if (found) return 1;
		}
		ClearLocChkTab(1);
		for (loop=sel1X-1;loop>=0;loop--) {
			if ((loop==sel2X) && (sel1Y ==sel2Y)) return 1;
			if (childCubeObjIdx[loop,sel1Y ]>0) break;
			LocChkTab[loop,sel1Y ]=2;
			found=CheckCard2Line(sel2Y,sel2X,sel1Y,loop);
			if (found) return 1;
		}
		ClearLocChkTab(1);
		for (loop=sel1Y+1;loop<=DefMaxY;loop++) {
			if ((loop==sel2Y) && (sel1X ==sel2X)) return 1;
			if (childCubeObjIdx[sel1X ,loop]>0) break;
			LocChkTab[sel1X ,loop]=3;
			found=CheckCard2Line(sel2Y,sel2X,loop,sel1X);
			if (found) return 1;
		}
		ClearLocChkTab(1);
		for (loop=sel1Y-1;loop>=0;loop--) {
			if ((loop==sel2Y) && (sel1X ==sel2X)) return 1;
			if (childCubeObjIdx[sel1X ,loop]>0) break;
			LocChkTab[sel1X ,loop]=4;
			found=CheckCard2Line(sel2Y,sel2X,loop,sel1X);
			if (found) return 1;
		}
		return 0;
	}

	/// <summary>
	/// Counts pairs of matching code that can connect now, using each card in at most one pair, and
	/// remembers the first pair for SetHint. A count of 0 means the board is stuck, and the callers
	/// reshuffle. Each CaleMatch call also overwrites TrackPos, so SetHint recomputes the path
	/// before drawing.
	/// </summary>
	int CheckEnPairAmount() {
		bool[,] DefIdex=new bool[20,20];
		int count=0;
		int i,j;
		int cx;
		int res;
		int i1,j1;
		int pairCount;
		pairCount=0;
		enPairHitX1=-1;
		enPairHitY1=-1;
		enPairHitX2=-1;
		enPairHitY2=-1;
		for (j=0;j<DefMaxY;j++) {
			for (i=0;i<DefMaxX;i++) {
				DefIdex[i,j]=false;
			}
		}
		for (j=0;j<DefMaxY;j++) {
			for (i=0;i<DefMaxX;i++) {
				if (childCubeObjIdx[i,j]<=0) continue;
				count++;
				cx=0;
				for (j1=0;j1<DefMaxY;j1++) {
					for (i1=0;i1<DefMaxX;i1++) {
						cx++;
						if (cx<count) continue;
						if (j==j1 && i==i1 ) continue; // 同自己
						if (childCubeObjIdx[ i1 ,j1]<=0 ) continue; 	// Space
						if (DefIdex[i1,j1]) continue; 	// 已成对
						if (DefIdex[i,j]) continue; 	// 已成对
						if (childCubeObjType[i,j]!=childCubeObjType[i1,j1]) continue; 	// Card种类
						// Arguments are the row and column of the candidate, then those of the
						// current card.
						res=CaleMatch(j1,i1 ,j,i);
						if (res>=1) {
							DefIdex[i1,j1]=true;
							DefIdex[i,j]=true;
							pairCount++;
							if (pairCount==1) {
								enPairSel1=childCubeObjType[i,j];
								enPairSel2=childCubeObjType[i1,j1];
								enPairHitX1=i;
								enPairHitY1=j;
								enPairHitX2=i1;
								enPairHitY2=j1;
							}
						}
					}
				}
			}
		}
		return pairCount;
	}
	
	/// <summary>
	/// Parses map rel into DefchildLocateIdx. Maps 0 to 24 come from LevelTable0, 25 to 49 from
	/// LevelTable1, 50 to 74 from LevelTable2 and 75 to 99 from LevelTable3, so rel 30 reads entry
	/// 5 of LevelTable1. For rel 100 or more it returns without changing anything.
	/// </summary>
	void CopyLevelBuffer0(int ret ,int rel) {
		int loopx;
		int GameItem=0;
		int res;
		int MapCount=0;
		int MaxX=0;
		int MaxY;
		int loopy,offsetx;
		int MaxYAmount=0;
		offsetx=0;loopy=0;
		if (rel<25) {
			res=LevelTable0.TabDef0[rel][0];
		} else {
		if (rel<50) {
			res=LevelTable1.TabDef0[rel-25][0];
		} else {
		if (rel<75) {
			res=LevelTable2.TabDef0[rel-50][0];
		} else {
		if (rel<100) {
			res=LevelTable3.TabDef0[rel-75][0];
		} else {
			return;
		}}}}
		
		// Maps whose first entry is 116 carry a header, and parsing starts just after the header's
		// first '-'.
		if (res== 116) {
			if (rel<25) {
				loopy=(LevelTable0.TabDef0[rel][1]-48)*100;
				loopy+=(LevelTable0.TabDef0[rel][2]-48)*10;
				loopy+=(LevelTable0.TabDef0[rel][3]-48)*1;
				for (offsetx=0;offsetx<100;offsetx++) {
					res=LevelTable0.TabDef0[rel][offsetx];
					if (res == '-')  {
						offsetx++;
						break;
					}
				}
			} else {
			if (rel<50) {
				loopy=(LevelTable1.TabDef0[rel-25][1]-48)*100;
				loopy+=(LevelTable1.TabDef0[rel-25][2]-48)*10;
				loopy+=(LevelTable1.TabDef0[rel-25][3]-48)*1;
				for (offsetx=0;offsetx<100;offsetx++) {
					res=LevelTable1.TabDef0[rel-25][offsetx];
					if (res == '-')  {
						offsetx++;
						break;
					}
				}
			} else {
			if (rel<75) {
				loopy=(LevelTable2.TabDef0[rel-50][1]-48)*100;
				loopy+=(LevelTable2.TabDef0[rel-50][2]-48)*10;
				loopy+=(LevelTable2.TabDef0[rel-50][3]-48)*1;
				for (offsetx=0;offsetx<100;offsetx++) {
					res=LevelTable2.TabDef0[rel-50][offsetx];
					if (res == '-')  {
						offsetx++;
						break;
					}
				}
			} else {
				loopy=(LevelTable3.TabDef0[rel-75][1]-48)*100;
				loopy+=(LevelTable3.TabDef0[rel-75][2]-48)*10;
				loopy+=(LevelTable3.TabDef0[rel-75][3]-48)*1;
				for (offsetx=0;offsetx<100;offsetx++) {
					res=LevelTable3.TabDef0[rel-75][offsetx];
					if (res == '-')  {
						offsetx++;
						break;
					}
				}
			}}}
		} 
		// The first pass only counts '-' characters up to 'z' to get the row count; setting loopx
		// past 3000 ends the loop.
		for (loopx=offsetx;loopx<3000;loopx++) {
			if (rel<25) {
				res=LevelTable0.TabDef0[rel][loopx];
			} else {
			if (rel<50) {
				res=LevelTable1.TabDef0[rel-25][loopx];
			} else {
			if (rel<75) {
				res=LevelTable2.TabDef0[rel-50][loopx];
			} else {
			if (rel<100) {
				res=LevelTable3.TabDef0[rel-75][loopx];
			} else {
				return;
			}}}}
			switch (res) {
			case '-':
				MaxYAmount++;
				break;
			case 'z':
				loopx=9999;
				break;
			}
		}
		// DefMaxY is set later to this '-' count plus one.
		MaxY=MaxYAmount;
		MaxYAmount=0;
		ObjExistSpaceAmount=0;
		for (loopx=offsetx;loopx<3000;loopx++) {
			if (rel<25) {
				res=LevelTable0.TabDef0[rel][loopx];
			} else {
			if (rel<50) {
				res=LevelTable1.TabDef0[rel-25][loopx];
			} else {
			if (rel<75) {
				res=LevelTable2.TabDef0[rel-50][loopx];
			} else {
			if (rel<100) {
				res=LevelTable3.TabDef0[rel-75][loopx];
			} else {
				return;
			}}}}
			// '-' starts the next row at column 0. 'x' and 's' fill a cell that is not playable,
			// 'z' ends the map, and any other character is a playable cell that gets a card. Each
			// cell writes 121 into the next column, and the next character overwrites it, so 121
			// remains just past the end of each row.
			switch (res) {
			case '-':
				MaxYAmount++;
				MapCount=0;
				break;
			case 'x':
				DefchildLocateIdx[MapCount,MaxYAmount]=120;
				DefchildLocateIdx[MapCount+1,MaxYAmount]=121;
				MapCount++;
				if (MaxX < MapCount) MaxX=MapCount;
				break;
			case 's':
				DefchildLocateIdx[MapCount,MaxYAmount]=115;
				DefchildLocateIdx[MapCount+1,MaxYAmount]=121;
				MapCount++;
				if (MaxX < MapCount) MaxX=MapCount;
				break;
			case 'z':
				DefchildLocateIdx[0,MaxYAmount]=121;
				loopx=9999;
				break;
			default:
				DefchildLocateIdx[MapCount,MaxYAmount]=46;
				DefchildLocateIdx[MapCount+1,MaxYAmount]=121;
				ObjExistLocX[ObjExistSpaceAmount]=MapCount;
				ObjExistLocY[ObjExistSpaceAmount]=MaxYAmount;
				ObjExistSpaceAmount++;
				GameItem++;
				MapCount++;
				if (MaxX < MapCount) MaxX=MapCount;
				DefMaxX=MaxX;
				break;
			}
			
		}
		// Width is the longest row, and the card count equals the playable cells. For "ab-cdez"
		// this gives DefMaxX 3, DefMaxY 2 and 5 cards.
		DefMaxX=MaxX;
		DefMaxY=MaxY+1;
		CardDefAmount=GameItem;
		Debug.Log("Card 0 Amount = "+rel+" "+CardDefAmount);
	}
	/// <summary>
	/// Uses the same parser for the special maps in LevelTableS, indexed directly by rel.
	/// </summary>
	void CopyLevelBufferS(int ret ,int rel) {
		int loopx;
		int GameItem=0;
		int res;
		int MapCount=0;
		int MaxX=0;
		int MaxY;
		int loopy,offsetx;
		int MaxYAmount=0;
		offsetx=0;loopy=0;
		res=LevelTableS.TabDef0[rel][0];
		if (res== 116) {
			loopy=(LevelTableS.TabDef0[rel][1]-48)*100;
			loopy+=(LevelTableS.TabDef0[rel][2]-48)*10;
			loopy+=(LevelTableS.TabDef0[rel][3]-48)*1;
			for (offsetx=0;offsetx<100;offsetx++) {
				res=LevelTableS.TabDef0[rel][offsetx];
				if (res == '-')  {
					offsetx++;
					break;
				}
			}
		}
		for (loopx=offsetx;loopx<3000;loopx++) {
			res=LevelTableS.TabDef0[rel][loopx];
			switch (res) {
			case '-':
				MaxYAmount++;
				break;
			case 'z':
				loopx=9999;
				break;
			}
		}
		MaxY=MaxYAmount;
		MaxYAmount=0;
		ObjExistSpaceAmount=0;
		for (loopx=offsetx;loopx<3000;loopx++) {
			res=LevelTableS.TabDef0[rel][loopx];
			switch (res) {
			case '-':
				MaxYAmount++;
				MapCount=0;
				break;
			case 'x':
				DefchildLocateIdx[MapCount,MaxYAmount]=120;
				DefchildLocateIdx[MapCount+1,MaxYAmount]=121;
				MapCount++;
				if (MaxX < MapCount) MaxX=MapCount;
				break;
			case 's':
				DefchildLocateIdx[MapCount,MaxYAmount]=115;
				DefchildLocateIdx[MapCount+1,MaxYAmount]=121;
				MapCount++;
				if (MaxX < MapCount) MaxX=MapCount;
				break;
			case 'z':
				DefchildLocateIdx[0,MaxYAmount]=121;
				loopx=9999;
				break;
			default:
				DefchildLocateIdx[MapCount,MaxYAmount]=46;
				DefchildLocateIdx[MapCount+1,MaxYAmount]=121;
				ObjExistLocX[ObjExistSpaceAmount]=MapCount;
				ObjExistLocY[ObjExistSpaceAmount]=MaxYAmount;
				ObjExistSpaceAmount++;
				GameItem++;
				MapCount++;
				if (MaxX < MapCount) MaxX=MapCount;
				DefMaxX=MaxX;
				break;
			}
		}
		DefMaxX=MaxX;
		DefMaxY=MaxY+1;
		CardDefAmount=GameItem;
		Debug.Log("Card 0 Amount = "+rel+" "+CardDefAmount);
	}
	
	/// <summary>
	/// Maps a column to x on the frame grid with a spacing of 0.309, shifted by one column, since
	/// rex+2-1 is rex+1. For DefMaxX 12, column 0 gives (1-6+1)*0.309 = -1.236.
	/// </summary>
	float CaleLocPointBX(int rex) {
		rex+=2;
		rex--;
		if ((DefMaxX & 1)==0) {
			return ((rex - DefMaxX/2)+1)*MasterStepBX;
		} else {
			return ((rex - DefMaxX/2)+0.5f)*MasterStepBX;
		}
	}
	/// <summary>
	/// Maps a row to z on the frame grid: rey+2, minus half of DefMaxY by integer division, plus
	/// 1.2, times 0.309, plus ScrOffsetY.
	/// </summary>
	float CaleLocPointBY(int rey) {
		rey+=3;
		rey--;
		float offsety;
		offsety = (rey - DefMaxY/2 +1.2f) * MasterStepBY;
		offsety+=ScrOffsetY;
		return (offsety);
	}
	/// <summary>
	/// Lays a 20 by 30 grid of frame tiles at height 0.3 under BackFrameMast, placed with the
	/// card-grid helpers. Each tile shows its own slice of the texture: 1/16 of the width per
	/// column and 1/22 of the height per row, offset by column and row.
	/// </summary>
	void CreateBackFrame() {
		int loopx;
		int loopy;
		
		Vector3 locp,softscale;
		float _offsetx,_offsety;
		Object CubeObj=null;
		softscale=new Vector3(0.0275f,0.0325f,0.0375f);
		float offsetX=0.0454545f;		// 1/22
		for (loopy=0;loopy<30;loopy++) {
			for (loopx=0;loopx<20;loopx++) {
				_offsetx=CaleLocPointX(loopx);
				_offsety=CaleLocPointY(loopy);
				locp=new Vector3(_offsetx,0.3f,_offsety);
				CubeObj=Resources.Load("Main/fr_backframe");
				quatAng.eulerAngles=new Vector3(0,180,0);
				childBackFrame [loopx ,loopy]=(GameObject)Instantiate(CubeObj,locp,quatAng);
				quatAng.eulerAngles=new Vector3(0,0,0);
				childBackFrame[loopx ,loopy].transform.parent =BackFrameMast.transform;
				childBackFrame[loopx ,loopy].transform.localScale=softscale;
				Vector2 scale=new Vector2(1.0f/16,offsetX);
				childBackFrame[loopx ,loopy].GetComponent<Renderer>().material.mainTextureScale=scale;
				Vector2 offset=new Vector2(1.0f/16 * loopx,offsetX *loopy);
				childBackFrame[loopx ,loopy].GetComponent<Renderer>().material.mainTextureOffset=offset;
			}
		}
	}
}
