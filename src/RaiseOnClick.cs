/*
 * Raises a clicked UI element 20 units while FirstClick is 0 and stores its name in PlayerPrefs;
 * Start resets the shared keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RaiseOnClick : MonoBehaviour, IPointerClickHandler{

	

	public void OnPointerClick(PointerEventData eventData)
	{
		
		// GetInt gives 0 for a missing key, and Start writes 0, so clicks raise elements until
		// FirstClick changes.
		if (PlayerPrefs.GetInt ("FirstClick") == 0) {
			RectTransform rt = GetComponent <RectTransform>();
			rt.transform.position = new Vector3(transform.position.x, transform.position.y  + 20, transform.position.z);
			PlayerPrefs.SetString ("NameOfThisObject", this.name);
			Debug.Log (this.name);
		} else if (PlayerPrefs.GetInt ("FirstClick") == 1 
			&& PlayerPrefs.GetString ("NameOfThisObject") == this.name) {
			
		}

	}

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("turn", 1);	
		PlayerPrefs.SetInt ("FirstClick", 0);
	

	}
	
	// Update is called once per frame
	void Update () {

	}
}
