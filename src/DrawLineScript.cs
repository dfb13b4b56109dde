using UnityEngine;

/// <summary>
/// On the Scripts object of MainGame. MakeCube.DrawLine sends the path's four points (SetLine0 to
/// SetLine3) and then StartLine with the seconds that the line stays shown.
/// </summary>
public class DrawLineScript : MonoBehaviour {
	LineRenderer Line;
	Vector3[] LinePos = new Vector3[4];
	float LineTime = 0f;

	void Start () {
		Line = gameObject.AddComponent<LineRenderer>();
		Line.enabled = false;
	}

	void SetLine0(Vector3 pos) { LinePos[0] = pos; }
	void SetLine1(Vector3 pos) { LinePos[1] = pos; }
	void SetLine2(Vector3 pos) { LinePos[2] = pos; }
	void SetLine3(Vector3 pos) { LinePos[3] = pos; }

	void StartLine(float ret) {
		Line.positionCount = LinePos.Length;
		Line.SetPositions(LinePos);
		Line.enabled = true;
		LineTime = ret;
	}

	void Update () {
		if (LineTime > 0f) {
			LineTime -= Time.deltaTime;
			if (LineTime <= 0f) {
				Line.enabled = false;
			}
		}
	}
}
