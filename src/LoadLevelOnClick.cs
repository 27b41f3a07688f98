using UnityEngine;

public class LoadLevelOnClick : MonoBehaviour {
	void Update(){
		if (Input.GetMouseButtonDown (0)) {
			this.gameObject.SendMessage("LoadNextLevel");

		}
	}
}
