using UnityEngine;

public class ExitGame : MonoBehaviour
{
	public GameObject PopupExitGame;
    Transform oldPosition;

	// Use this for initialization
	void Start ()
	{
        
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
            // Back or Escape springs the exit popup to mid-screen over 1.2 seconds.
            iTween.MoveTo(PopupExitGame, iTween.Hash("y", Screen.height/2, "easetype", "spring", "time",1.2));
		}
		
	}
	
	public void resetExit(){
		// Sending the popup 800 above the screen height keeps it fully off-screen.
		iTween.MoveTo (PopupExitGame, iTween.Hash("y", Screen.height+800, "easetype", "spring", "time",1.2));
	}
	
	
}
