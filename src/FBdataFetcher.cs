/*
 * When Facebook reports a logged-in user at start, copies the text of the FB_Username object and
 * the sprite of the FB_Avatar object into this component's own name label and profile image.
 */
using UnityEngine;
using UnityEngine.UI;

using Facebook.MiniJSON;

public class FBdataFetcher : MonoBehaviour {

	public Text name;
	public Image profilePic;
	// Use this for initialization
	void Start () 
	{
		if (FB.IsLoggedIn) 
		{

			Debug.Log("IN IS THE NAME GAME :D");
			Text names =	GameObject.Find ("FB_Username").GetComponent<Text> ();
			Debug.Log(names.text + "IS THE NAME GAME :D");
			name.text = names.text;
			
			Image prof =	GameObject.Find("FB_Avatar").GetComponent<Image>();
			profilePic.sprite = prof.sprite;
			
		}



	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
