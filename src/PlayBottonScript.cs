/*
 * Unity component whose start hook and button handler do nothing.
 */
using UnityEngine;

public class PlayBottonScript : MonoBehaviour {

	void Start(){
	}

	public void BottonProc1(){
	}
}
