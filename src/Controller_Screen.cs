/*
 * Pressing Z pauses or resumes the game by switching Time.timeScale between 0 and 1.
 */
using UnityEngine;

public class Controller_Screen : MonoBehaviour {
	bool paused = false;
	void Start () {
		
	}
	void Update () {
		if (Input.GetKeyDown (KeyCode.Z)) {
			if (paused) {
				Time.timeScale = 1;
			}
			else {
				Time.timeScale = 0;
			}
			paused = !paused;
		}		
	}
}
