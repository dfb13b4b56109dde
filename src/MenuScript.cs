/*
 * Runs the main menu scene. Start restores saved progress from PlayerPrefs, finds the menu dialog
 * objects by scene path, shows the title for the current language and checks whether a
 * local-network connection exists. OnGUI calls Checkray each frame, which casts a ray from
 * _camPlayer under a mouse click and stores the name of the object hit. Update then counts down
 * timers: the pressed button reappears after 0.1 s, and RunFunProc acts on the stored name after
 * 0.2 s. The name is handled in one of two ways: load the game scene, or open the help page, which
 * the next click closes. Clicking the ad banner sets SelFunction to 90, which Update handles by
 * opening MyAdsUrl.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


public class MenuScript : MonoBehaviour {
	
	/// <summary>
	/// Root of the menu dialog; child buttons are found as this name, a slash, then the child name.
	/// </summary>
	private string DefPbDialogName = "Menu_Dialog_en" ;
	/// <summary>
	/// Constants, so they can be case labels in BottonShowDown and RunFunProc, which compare them
	/// with the name of the collider hit by the ray.
	/// </summary>
	private const string DefPbNameA0 = "pb_fun_a0" ;
	private const string DefPbNameB0 = "pb_fun_b0" ;
	private const string DefPbNameC0 = "pb_fun_c0" ;
	private const string DefPbNameD0 = "pb_fun_d0" ;
	private const string DefPbNameX0 = "pb_fun_x0" ;
	private const string DefPbNameA1 = "pb_fun_a1" ;
	private const string DefPbNameB1 = "pb_fun_b1" ;
	private const string DefPbNameC1 = "pb_fun_c1" ;
	private const string DefPbNameD1 = "pb_fun_d1" ;
	private const string DefPbNameX1 = "pb_fun_x1" ;
	
	
	public GUISkin customSkin;
	GUIStyle gs99 = new GUIStyle();
	private string Langauge;
	/// <summary>
	/// Scale and Scale2 are multiplied by DevScale in Start; Scale2 sizes the OnGUI font and the ad
	/// banner.
	/// </summary>
	private float Scale = 0.75f ;
	private float ButtonScale = 0.15f ;
	private float DevScale = 1.0f ;
	private float Scale2 = 1.0f ;
	private Texture2D texture2DWeb ;
	private bool MyAdsLoadFlag = false ;
	private bool ShowMyAdsFlag = false ;
	private string MyAdsUrl ;
	
	private bool KeyPressFlag = false;
	private float KeyPressTime = 0f;
	private float KeyBusyTime = 0f;
	
	/// <summary>
	/// Reset to 0 in Start; Update's case 0 runs once and moves it to 1, which no case handles.
	/// </summary>
	public static  int		RunStep = 0;
	private float	StartRunTime;
	private bool	StartRunFlag = false;
	private float	CurrentRunTime;
	private bool QuitMode = false;
	private int MainPage = 0 ;
	private int SelFunction = 0 ;
	private int SelMenuFunction = 0 ;
	
	private int RankAccountEnable = 0;
	private Quaternion quatAng;
	private float StepCount = 0f ;
	
	public static int DefMaxLevelC = 200 ;
	public  static int[] DefMaxLevel = { 1, 1, 10 } ;
	public  static int	 SelLevel = 0 ;
	public  static int	 SelThemes = 0 ;
	public  static int[] RecordMaxLevel = { 0, 0, 0 };
	public  static int[] RecordScore = { 0, 0, 0 };
	public  static int[] RecordCount = { 0, 0, 0 };
	private float[] RecordTime;
	private int[] MaxLevel;
	
	public static bool InternetExistFlag = false;
	private int GameOverFlag = 0 ;
	public static int		ReshuffleCount = 0 ;
	public static int		HintCount = 0 ;
	public static int		RunMaxSubLevelC = 0 ;
	public static int		SelPage = 0 ;
	
	private int CurrentScore = 0 ;
	private int NowToDay ;
	private float ReturnMainMenuTime = 0 ;
	private float RateHW ;
	
	public Camera	_camPlayer;
	Ray				_ray;
	RaycastHit		_rayhit;
	float			_fDistance = 200f;
	/// <summary>
	/// Debounce for clicks, counted down in Update; while above zero Checkray ignores input.
	/// </summary>
	float CheckRayTime = 0f ;
	/// <summary>
	/// How long a clicked button stays hidden to look pressed before BottonShowRestoreAll.
	/// </summary>
	float SelPbTime = 0f ;
	int SelPbIdx = 0 ;
	/// <summary>
	/// Delay before the clicked button's action runs in RunFunProc.
	/// </summary>
	float RunFunWaitTime = 0f ;
	private string SeledPbName = string.Empty ;
	
	GameObject DialogHelpObject;
	GameObject DialogMenuObject ;
	GameObject DialogMenuObjectA ;
	GameObject DialogMenuObjectA1 ;
	GameObject DialogMenuObjectB ;
	GameObject DialogMenuObjectB1 ;
	GameObject DialogMenuObjectC ;
	GameObject DialogMenuObjectC1 ;
	GameObject DialogMenuObjectD ;
	GameObject DialogMenuObjectD1 ;
	GameObject DialogMenuObjectX ;
	GameObject DialogMenuObjectX1 ;
	GameObject DialogMenuTitleEn ;
	GameObject DialogMenuTitleZh ;

	static Dictionary<string, int> cn;
	static Dictionary<string, int> co;
	
	void Awake() 
	{
	}
	
	// Use this for initialization
	void Start() 
	{
		DevScale = Screen.width / 1280f ;
		DevScale = Screen.width / 720f ;
		// With the width divided by 720, a 1440-pixel screen gives DevScale 2, Scale 1.5 and
		// Scale2 2, so the OnGUI font becomes 128.
		Scale  *= ( DevScale );
		Scale2 *= ( DevScale );
		RateHW = (float)Screen.width / (float)Screen.height ;
		// Day of the month, 1 to 31.
		NowToDay = System.DateTime.Now.Day ;
		
		Langauge = StartScript.Langauge ;
		
		RecordTime = new float[ 30 ] ;
		MaxLevel = new int[10];
		ReadRecord() ;
		
		// GameObject.Find only finds active objects, so help must be active when the scene loads;
		// it is kept in a field and hidden so RunFunProc can show it later.
		DialogHelpObject = GameObject.Find( "help" ) ;
		DialogHelpObject.transform.position = new Vector3( 0f, 0f, 0f );
		DialogHelpObject.SetActive(false);
		
		DialogMenuObject  = GameObject.Find( DefPbDialogName ) ;
		DialogMenuObjectA = GameObject.Find( DefPbDialogName + "/" + DefPbNameA0 ) ;
		DialogMenuObjectA1= GameObject.Find( DefPbDialogName + "/" + DefPbNameA1 ) ;
		DialogMenuObjectX = GameObject.Find( DefPbDialogName + "/" + DefPbNameX0 ) ;
		DialogMenuObjectX1= GameObject.Find( DefPbDialogName + "/" + DefPbNameX1 ) ;
		DialogMenuTitleEn = GameObject.Find( DefPbDialogName + "/mainmenu_logo_en" ) ;
		DialogMenuTitleZh = GameObject.Find( DefPbDialogName + "/mainmenu_logo_zh" ) ;
		
		DialogMenuObject.transform.position = new Vector3( 0f, 0f, 0f );
		if ( Langauge == "Chinese" ) 
		{
			DialogMenuTitleZh.SetActive( true  ) ;
			DialogMenuTitleEn.SetActive( false ) ;
		}
		else
		{
			DialogMenuTitleZh.SetActive( false ) ;
			DialogMenuTitleEn.SetActive( true  ) ;
		}
		GameOverFlag = 0 ;
		QuitMode = false ;
		StartRunFlag = false ;
		StartRunTime = Time.time ;
		SelFunction = 0 ;
		MainPage = 0 ;
		StepCount = 0.1f ;
		MyAdsLoadFlag = false ;
		InternetExistFlag = false ;
		
		// Only a local-area connection counts; a carrier data connection leaves the flag false, so
		// the score methods return early.
		if ( Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork )
		{
			InternetExistFlag = true ;
		}

		StartScript.InterstitialReloadFlag = true ;
		if ( InternetExistFlag )
		{
			// For example, day 31 gives 31 % 3 = 1; the value is only logged.
			int toDay = NowToDay % 3 ;
			
			Debug.Log("now Day = " + toDay ) ;
		}
		
		RunStep = 0 ;
	}
	
	// Update is called once per frame
	void Update() 
	{
		if ( CheckRayTime > 0f ) CheckRayTime -= Time.deltaTime ;
		if ( SelPbTime > 0f )
		{
			SelPbTime -= Time.deltaTime ;
			if ( SelPbTime <= 0f )
			{
				BottonShowRestoreAll() ;
			}
		}
		// Runs before the SelFunction switch, so a button action fires in the same frame its wait
		// time ends.
		RunFunProc() ;


		switch ( SelFunction )
		{
			// Set by the ad banner in OnGUI; resetting SelFunction to 0 means the URL opens once
			// per click.
			case 90:
				StepCount = 0.3f ;
				SelFunction = 0 ;
				Application.OpenURL(MyAdsUrl);
				break ;
		}
		if ( StepCount >= 0f )  StepCount -= Time.deltaTime ;
		
		
		switch ( RunStep ) 
		{
			case 0 :
				ShowMyAdsFlag = true ;
				
				StartRunFlag = false ;
				MainPage = 0 ;
				RunStep++ ;
				break ;
		}
		
		if ( KeyBusyTime >= 0f ) KeyBusyTime -= Time.deltaTime ;
	}
	/// <summary>
	/// Saves under the key that ReadRecord reads back into SelLevel.
	/// </summary>
	void WriteRecord_SelLevel()
	{
		string str ;

		str = "CurrentLevel" ;
		PlayerPrefs.SetInt( str, SelLevel );
	}
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts at score 0, level 0,
	/// theme 0.
	/// </summary>
	void ReadRecord()
	{
		string str ;

		str = "CurrentScore" ;
		CurrentScore = PlayerPrefs.GetInt( str );

		str = "CurrentLevel" ;
		SelLevel = PlayerPrefs.GetInt( str );

		str = "CurrentThemes" ;
		SelThemes = PlayerPrefs.GetInt( str );
		
		Debug.Log("ReadRecord " + CurrentScore + " " + SelLevel + " " + SelThemes ) ;
	}
	/// <summary>
	/// Clears score and level but leaves CurrentThemes as stored.
	/// </summary>
	void CleanCurrentRecord( int ret )
	{
		string str ;

		str = "CurrentScore" ;
		PlayerPrefs.SetInt( str, 0 );

		str = "CurrentLevel" ;
		PlayerPrefs.SetInt( str, 0 );
	}
	void UpdateScoreGameCenter( int level )
	{
		Debug.Log("game center  = " + CurrentRunTime ) ;
		if ( !InternetExistFlag ) return ;
	}
	void UpdateAchievement0()
	{
		Debug.Log("game center  0 ") ;
		if ( !InternetExistFlag ) return ;
	}
	void UpdateAchievement1()
	{
	}
	/// <summary>
	/// Hides the clicked button so it looks pressed; names other than A0 and X0 are ignored.
	/// </summary>
	void BottonShowDown( string str )
	{
		switch ( str )
		{
			case DefPbNameA0 :
				DialogMenuObjectA.SetActive( false ) ;
			break ;
			case DefPbNameX0 :
				DialogMenuObjectX.SetActive( false ) ;
			break ;
		}
	}
	void BottonShowRestoreAll()
	{
		DialogMenuObjectA.SetActive( true ) ;
		DialogMenuObjectX.SetActive( true ) ;
	}
	void Checkray()
	{
		// Checked before the click, so the 0.5 s lockout after closing help also swallows clicks.
		if ( CheckRayTime > 0f  )  return ;
		if ( Input.GetMouseButtonDown(0)) 
		{
			// While help is showing, any click closes it before raycasting, so a click cannot also
			// hit a menu button.
			if ( MainPage == 4 )
			{
				DialogHelpObject.SetActive(false);
				MainPage = 0 ;
				CheckRayTime = 0.5f ;
				return ;
			}
			
			_ray = _camPlayer.ScreenPointToRay(Input.mousePosition);
			
			// Rays reach 200 units; a hit hides the button for 0.1 s and queues its action 0.2 s
			// later.
			if (Physics.Raycast(_ray, out _rayhit, _fDistance))
			{
				string str = _rayhit.collider.gameObject.name ;
				
				Debug.Log("Checkray " + str ) ;
				SelPbTime = 0.1f ;
				SeledPbName = str ;
				RunFunWaitTime = 0.2f ;
				BottonShowDown( str ) ;
				CheckRayTime = 0.1f ;
			}
		}
	}
	/// <summary>
	/// Counts RunFunWaitTime down from the 0.2 s set by Checkray and acts once when it crosses
	/// zero; A0 resets level, theme and score before loading the game scene, and X0 opens help and
	/// sets MainPage to 4.
	/// </summary>
	void RunFunProc()
	{
		if ( RunFunWaitTime > 0f )
		{
			RunFunWaitTime -= Time.deltaTime ;
			if ( RunFunWaitTime <= 0f )
			{
				switch ( SeledPbName )
				{
					case DefPbNameA0 :
						SelLevel = 0 ;
						SelThemes = 0 ;
						PlayScript.CurrentScore = 0 ;
						StartScript.BannerViewReloadFlag = true ;
						Application.LoadLevel("LevelChanllenge");
					break ;
					case DefPbNameX0 :
						SelPbIdx = 0 ;
						MainPage = 4 ;
						DialogHelpObject.SetActive(true);
						break ;
				}
			}
		}
	}
	void OnGUI() 
	{
		// A fresh style is built from the skin's button on each call.
		GUIStyle gos = new GUIStyle( GUI.skin.button );
		
		gos.fontSize = (int)( 64 * Scale2 ) ;
		gos.normal.textColor = Color.gray;
		Checkray();

		if ( MyAdsLoadFlag && ShowMyAdsFlag )
		{
			// Centered horizontally and placed on the bottom edge, sized by the texture times
			// Scale2.
			if ( GUI.Button(new Rect( Screen.width/2f - texture2DWeb.width/2f * Scale2, Screen.height - texture2DWeb.height * Scale2, texture2DWeb.width * Scale2, texture2DWeb.height * Scale2), "", gs99 ))
			{
				Debug.Log( "Loadurl" ) ;
				StepCount = 0.5f ;
				SelFunction = 90 ;
				return ;
			}
		}
	}
	/// <summary>
	/// Stores the value under the AdsWorkFlag key.
	/// </summary>
	void WriteRecord_AdsWorkFlag( int val )
	{
		string str ;
		
		str = "AdsWorkFlag" ;
		PlayerPrefs.SetInt( str, val );
		
	}
}
