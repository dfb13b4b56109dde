/*
 * Shows a level message that slides toward the camera and back. Setting the static String and
 * StartFlag starts it: the next Update copies String into both TextMesh children. The object then
 * moves from z 3.5 to 1.5 for 2.25 s and returns to 3.5 over the next 2 s.
 */
using UnityEngine;

public class PlayHintLevelMess : MonoBehaviour 
{
	GameObject	LevelMessObject ;
	GameObject	LevelMessText1 ;
	TextMesh	LevelMessTextMesh1 ;
	GameObject	LevelMessText2 ;
	TextMesh	LevelMessTextMesh2 ;
	public static bool StartFlag ;
	public static string String ;
	int RunStep ;
	float RunTime ;
	Vector3 NewPos ;
	
	void Start () 
	{
		LevelMessObject = GameObject.Find("LevelMess" );
		LevelMessText1 = GameObject.Find("LevelMess/Message1" );
		LevelMessTextMesh1 = ( TextMesh ) LevelMessText1.GetComponent(typeof(TextMesh));
		LevelMessText2 = GameObject.Find("LevelMess/Message2" );
		LevelMessTextMesh2 = ( TextMesh ) LevelMessText2.GetComponent(typeof(TextMesh));
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Clearing the flag means each request starts the animation once; a request mid-animation
		// restarts it at step 1000.
		if ( StartFlag )
		{
			RunStep = 1000;
			StartFlag = false ;
		}
		
		if ( RunTime >= 0f ) RunTime -= Time.deltaTime ;
		switch ( RunStep )
		{
			case 1000 :
				LevelMessTextMesh1.text = String ;
				LevelMessTextMesh2.text = String ;
				transform.position = new Vector3(0f, 0f, 3.5f );
				NewPos = new Vector3(0f, 0f, 1.5f );
				RunTime = 2.25f ;
				RunStep += 1 ;
			break ;
			case 1001 :
				
				// Covering 2 units at 1.5 units/s takes about 1.33 s, leaving the rest of 2.25 s
				// as a pause at z 1.5.
				float step =  1.5f * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, NewPos, step);

				if  ( RunTime > 0f ) break ;
				NewPos = new Vector3(0f, 0f, 3.5f );
				RunTime = 2f ;
				RunStep += 1 ;
				break ;
			case 1002 :
				step =  2f * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, NewPos, step);
				
				if  ( RunTime > 0f ) break ;
				// Step 1003 has no case, so the object waits at z 3.5 until StartFlag is set
				// again.
				RunTime = 1f ;
				RunStep += 1 ;
				break ;
		}

	}
}
