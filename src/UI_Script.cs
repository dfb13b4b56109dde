/*
 * Lays out a Unity UI canvas for any screen width and keeps its text and progress bar filled from
 * static fields. Start finds the title image, the progress bar and its background, and four text
 * objects under /Canvas. It derives one factor from the screen width against a 1080-pixel
 * reference and positions and sizes each object as reference values times that factor. OnGUI
 * copies the public static strings and ProgressBarVal onto those objects on each call. Two star
 * helpers place eight frame-and-star pairs in a row and show stars by count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Script : MonoBehaviour
{
    // Uiオブジェクト
    private GameObject UiTitleImageObject;		// タイトルイメージ
    private GameObject UiProgressBarBackObject;		// プログレスバー背景
    private GameObject UiProgressBarObject;		// プログレスバー
    private GameObject UiTextLevelObject;		// テキスト レベル
    private GameObject UiTextTilesObject;		// テキスト タイル
    private GameObject UiTextTimeObject;		// テキスト タイム
    private GameObject UiTextBestObject;		// テキストベスト
    /// <summary>
    /// Frames and stars are indexed together; both star methods index 0 to 7 and need every slot to
    /// hold an object.
    /// </summary>
    private GameObject[] UiStarFrameObject = new GameObject[8]; // 枠スターオブジェクト
    private GameObject[] UiStarObject = new GameObject[8];		// スターオブジェクト

    // Uiパラメータ
    private float RateHW;			// 横縦割合
    /// <summary>
    /// Set once in Start and used by every layout method, and also by OnGUI for the bar's Y scale.
    /// </summary>
    private float ScaleRateX;		// 参照位置座標対比率

    #region  順位決定/表示するデータ
    /// <summary>
    /// Static, so these are shared by every instance and readable without a reference; Start clears
    /// the four strings and OnGUI pushes them to the Text components.
    /// </summary>
    public static string UiTextLevelStr;		// レベル
    public static string UiTextTilesStr;		// 残りタイル数
    public static string UiTextTimeStr;		// 残り時間
    public static string UiTextBestStr;		// ベスト
    public static float ProgressBarVal;        // プログレスバー割合	0.0..1.0
    /// <summary>
    /// Read only by ReshowStar, which clamps it to 0..8 before use.
    /// </summary>
    public static int ShowStarCount;			// 表示星個数　0..8
    private int ShowStarCounto = -1;			// 表示星個数　0..8
    public static bool UiTextShowReqFlag = false;    // テキスト表示状態リクエスト

    // テキスト位置
    private float[] TextLocXY = new float[] {
            186,52,		// レベル
            540,52,		// タイル
            186,112,	// 残り時間
            540,112,	// ベスト
            0,0,
    };
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        RateHW = Screen.width / Screen.height;	        // ハードの横縦比
        // For example, a 720-pixel-wide screen gives 0.667, and every size and offset below is a
        // reference value times this.
        ScaleRateX = Screen.width / 1080.0f;	    // 参照座標対比

        // Cleared so OnGUI shows blank text until new values are set, rather than values left from
        // an earlier instance, since statics outlive the component.
        UiTextLevelStr = string.Empty;		// レベル
        UiTextTilesStr = string.Empty;		// 残りタイル数
        UiTextTimeStr = string.Empty;		// 残り時間
        UiTextBestStr = string.Empty;		// ベスト

        // オブジェクト
        UiTitleImageObject = GameObject.Find("/Canvas/TitleImage");		                // タイトルイメージ
        // Find takes absolute hierarchy paths and returns null when nothing matches; each object
        // must exist, because the positioning calls below dereference the result.
        UiProgressBarBackObject = GameObject.Find("/Canvas/ProgressBarBack");		    // プログレスバー
        UiProgressBarObject = GameObject.Find("/Canvas/ProgressBar");		            // プログレスバー
        UiTextLevelObject = GameObject.Find("/Canvas/TextLevel");		                // テキスト レベル
        UiTextTilesObject = GameObject.Find("/Canvas/TextTiles");		                // テキスト タイル
        UiTextTimeObject = GameObject.Find("/Canvas/TextTime");		                // テキスト タイム
        UiTextBestObject = GameObject.Find("/Canvas/TextBest");                       // テキストベスト

        // 位置決め
        SetTitilePosition(UiTitleImageObject);                   // タイトルイメージ
        SetProgressBarBackPosition(UiProgressBarBackObject);	// プログレスバー背景
        SetProgressBarPosition(UiProgressBarObject);             // プログレスバー
        SetTextPosition();
    }

    // タイトルイメージ位置
    private void SetTitilePosition(GameObject obj)
    {
        // At ScaleRateX 0.667 the title is about 96.7 high, so its centre goes 48.3 below the top
        // edge.
        float HeightTitle = 145*ScaleRateX;		// 縦幅

        Vector3 scale = new Vector3(ScaleRateX*1.01f, ScaleRateX, 1);
        Vector3 loc = new Vector3(Screen.width/2, Screen.height-HeightTitle/2,0);

        obj.transform.localScale = scale;
        obj.transform.position = loc;
    }

    // プログレスバー背景位置
    private void SetProgressBarBackPosition(GameObject obj)
    {
        // 35 reference pixels below the top edge, about 23.3 at ScaleRateX 0.667.
        float HeightBar = 45*ScaleRateX - 10*ScaleRateX;		// 縦位置
        float StartBarX = 35*ScaleRateX;			// スタート位置
        Debug.Log("Screen = "+Screen.width+" "+Screen.height+" "+ScaleRateX+" "+HeightBar);
        Vector3 scale = new Vector3(1, ScaleRateX, 2);
        Vector3 loc = new Vector3(StartBarX, Screen.height-HeightBar,0);
        obj.transform.localScale = scale;
        obj.transform.position = loc;
        // The background is 54 reference units tall against 50 for the bar, at the same position
        // and width.
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(900*ScaleRateX, 54*ScaleRateX);
        // サイズ　postion x,y
    }

    // プログレスバー位置
    private void SetProgressBarPosition(GameObject obj)
    {
        float HeightBar = 45*ScaleRateX - 10*ScaleRateX;		// 縦位置
        float StartBarX = 35 * ScaleRateX;			// スタート位置

        // OnGUI later replaces this whole localScale, keeping Y at ScaleRateX but setting X to
        // ProgressBarVal.
        Vector3 scale = new Vector3(1, ScaleRateX, 2);
        Vector3 loc = new Vector3(StartBarX, Screen.height-HeightBar,0);
        obj.transform.localScale = scale;
        obj.transform.position = loc;
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(900*ScaleRateX, 50*ScaleRateX);
        // サイズ　postion x,y
    }
    #region
    private void SetTextPosition()
    {
        // TextLocXY holds x,y pairs in reference pixels, with y counted down from the top; for
        // example, at ScaleRateX 0.667 the level text goes to (124, Screen.height - 34.7).
        UiTextLevelObject.transform.position = new Vector3(TextLocXY[0]*ScaleRateX, Screen.height-TextLocXY[1]*ScaleRateX, 0);		// レベルテキスト
        UiTextTilesObject.transform.position = new Vector3(TextLocXY[2]*ScaleRateX, Screen.height-TextLocXY[3]*ScaleRateX, 0);		// tilesテキスト
        UiTextTimeObject.transform.position = new Vector3(TextLocXY[4]*ScaleRateX, Screen.height-TextLocXY[5]*ScaleRateX, 0);		// timeテキスト
        UiTextBestObject.transform.position = new Vector3(TextLocXY[6]*ScaleRateX, Screen.height-TextLocXY[7]*ScaleRateX, 0);		// bestテキスト

		// The cast truncates toward zero: at ScaleRateX 0.667, 44 gives 29.33, so the font size is
		// 29.
		int FontSize = (int)(44*ScaleRateX);
        UiTextLevelObject.GetComponent<Text>().fontSize = FontSize;
        UiTextTilesObject.GetComponent<Text>().fontSize = FontSize;
        UiTextTimeObject.GetComponent<Text>().fontSize = FontSize;
        UiTextBestObject.GetComponent<Text>().fontSize = FontSize;
    }
	#endregion

	// 星位置
	private void SetStarPosition()
	{
		// Positions start 50 reference pixels from the left and are 50 apart, so the eighth sits
		// at 400; all are 125 below the top.
		float HeightStar = (125)*ScaleRateX;		// スター縦位置
		float StartStarX = (50)*ScaleRateX;			// スタート位置
		float StarPitch = (50)*ScaleRateX;			// 星ビッチ
		Vector3 scaleWaku = new Vector3(0.25f, 0.25f, 0.25f);   // 枠星サイズ
		Vector3 scaleStar = new Vector3(0.2f, 0.2f, 0.2f);          // 灰色星サイズ
		Vector3 loc = new Vector3(StartStarX, Screen.height-HeightStar,0);

		// Frame and star share each position, with the star drawn at 0.2 scale inside the 0.25
		// frame.
		for(int i=0;i<8;i++){
			UiStarFrameObject[i].transform.localScale = scaleWaku;	// 枠
			UiStarFrameObject[i].transform.position = loc;
			UiStarObject[i].transform.localScale = scaleStar;	// 灰色
			UiStarObject[i].transform.position = loc;
			loc.x += StarPitch;
		}
	}

	// 星再描画
	private void ReshowStar()
	{
		int i;
		int sc = ShowStarCount;
		// Clamping keeps indexes within 0..7: a count of -2 hides all eight stars, and 12 shows
		// all eight.
		if(sc < 0) sc = 0;
		if(sc > 8) sc = 8;
		// For example, a count of 3 turns on stars 0 to 2 and turns off 3 to 7; frames are left as
		// they are.
		for(i=0;i<sc;i++){
			UiStarObject[i].SetActive(true);
		}
		for(i=sc;i<8;i++){
			UiStarObject[i].SetActive(false);
		}
	}


    // コンティニューボタン ボタンプロセス
    public void BottonProc1()
    {
        // Only writes a log line.
        Debug.Log("B1 OK");
    }

    // Update is called once per frame
    void Update()
    {

    }

    // 表示更新
    void OnGUI()
    {

        // Skips the update while the level text reference is still null, as it is before Start
        // assigns it; only this one field is checked.
        if(UiTextLevelObject==null) return;		// 初期化が済んでいない

        // OnGUI can run several times per frame, so these assignments may repeat with the same
        // values.
        UiTextLevelObject.GetComponent<Text>().text = UiTextLevelStr;		// レベルテキスト
        UiTextTilesObject.GetComponent<Text>().text = UiTextTilesStr;		// tilesテキスト
        UiTextTimeObject.GetComponent<Text>().text = UiTextTimeStr;		// timeテキスト
        UiTextBestObject.GetComponent<Text>().text = UiTextBestStr;		// bestテキスト

        // ProgressBarVal, meant to be 0.0 to 1.0, becomes the X scale directly, so 0.5 draws the
        // bar at half its sized width.
        Vector3 scale = new Vector3(ProgressBarVal, ScaleRateX, 2);
        UiProgressBarObject.transform.localScale = scale;

    }

}
