/*
 * Each left mouse press loads the scene after the current one in build order.
 */
using UnityEngine;

public class LoadLevelOnClick : MonoBehaviour {
	void Update(){
		if (Input.GetMouseButtonDown (0)) {
			this.gameObject.SendMessage("LoadNextLevel");

		}
	}

	void LoadNextLevel(){
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
