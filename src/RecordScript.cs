using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This class has no behaviour; both of its callbacks are empty.
/// </summary>
public class RecordScript : MonoBehaviour {
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
