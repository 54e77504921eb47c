using UnityEngine;

public class Controller_Screen : MonoBehaviour {
	bool i = false;
	void Start () {
		
	}
	void Update () {
		if (Input.GetKeyDown (KeyCode.Z)) {
			// i is true while the game is paused by the Z key.
			if (i) {
				Time.timeScale = 1;
			}
			else {
				Time.timeScale = 0;
			}
			i = !(i);
		}		
	}
}
