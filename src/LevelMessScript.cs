/*
 * Binds one level tile's number, score and count text and its lock icon by looking up children
 * under the tile's own instance name. It parses the number after the colon in that name and can
 * fill the texts from one delimited string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelMessScript : MonoBehaviour {
	private Text txt;
	private GameObject guiText1;
	private GameObject guiText2;
	private GameObject guiText3;
	private GameObject guiLock;
	public static bool MessageFlag;
	public static string MessageString;
	private int ObjIdx;
	void Start () {
		ObjIdx = 0;
		string objName = this.gameObject.name;
		ObjIdx = GetNameIdx(objName);

		guiText1 = GameObject.Find(objName+"/Canvas/TextNo");
		guiText1.GetComponent<Text>().text = string.Empty;
		guiText2 = GameObject.Find(objName+"/Canvas/TextScore");
		guiText2.GetComponent<Text>().text = string.Empty;
		guiText3 = GameObject.Find(objName+"/Canvas/TextWins");
		guiText3.GetComponent<Text>().text = string.Empty;
		guiLock = GameObject.Find(objName+"/level_lock");
		guiLock.SetActive(false);
	}

	void Update () {
	}
	//----------------------------------------------------
	void SetRecordVal(string str)
	{
		// Tokenが見つかったら分割して配列に追加する
		char[] tokens = {' ',',','.','\t'};
		// Splitting on the period as well as the other delimiters means a string with four or more
		// pieces fills the tile; for example, "5 01:10 (3) 0" gives "5", "01:10", "(3)" and "0".
		string[] splittedStr = str.Split(tokens);
		Debug.Log("Str = "+splittedStr.Length);
		if(splittedStr.Length < 4)
			return;
		guiText1.GetComponent<Text>().text = splittedStr[0];
		guiText2.GetComponent<Text>().text = splittedStr[1];
		guiText3.GetComponent<Text>().text = splittedStr[2];
		// As in the challenge grid, a first character of '0' hides the lock.
		if (splittedStr[3][0]=='0'){
			guiLock.SetActive(false);
		}else{
			guiLock.SetActive(true);
		}
	}
	//----------------------------------------------------
	void SetRecordLock(string str)
	{
		if(str == string.Empty){
			guiLock.SetActive(false);
		}else{
			guiLock.SetActive(true);
		}
	}
	//----------------------------------------------------
	int GetNameIdx(string str)
	{
		string val;
		// If the name has no colon, IndexOf returns -1 and the whole name is parsed.
		int idx = str.IndexOf( ':', 0 ); 
		val = str.Substring(idx+1);
		int nn = 0;
		// Reads up to three leading digits; for example, "LevelOne:12" gives 1*10+2 = 12, and
		// "1234" gives 123.
		if (val.Length >= 3){
			nn = (val[0]-'0')*100+(val[1]-'0')*10 + val[2]-'0';
		}else if (val.Length >= 2){
			nn = (val[0]-'0')*10+(val[1]-'0');
		}else if (val.Length >= 1){
			nn = val[0]-'0';
		}
		return(nn);
	}
}
