/*
 * Drives the menu scene: button handlers show and hide panels, toggle sound, store the chosen room
 * and game mode in PlayerPrefs, and load other scenes. Before each load, OnLoadingLevel detaches
 * the FB_Avatar and FB_Username objects and keeps them alive so that the next scene's Start can
 * copy their sprite and text into its own profile widgets. Several popups close themselves three
 * seconds after opening through the Popup_timer coroutine. Start also creates the game-statistics
 * PlayerPrefs keys on first run, or loads them into fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SceneChanging : MonoBehaviour
{
	AudioSource audioSource;
	public GameObject When_Logged_in;
	public GameObject When_not_logged_in;
	/// <summary>
	/// Only Login_as_guest and Login_with_facebook set this, so Start shows the logged-in panels
	/// only if one of them ran earlier.
	/// </summary>
	bool loggedIn;

	public GameObject Friends_Temp_popup, GameRooms_temp_popup;
	public GameObject networkAlert;
	public GameObject FB_popup;
	public GameObject Stats_Popup;
	public GameObject How_to_play_Popup;
	public GameObject Collect_Coins_Popup;
	public GameObject Shop_popup;
	public GameObject Coins_popup;
	public GameObject Multiplayer_Rooms_Popup;
	public GameObject Join_or_Create_popup;
	public GameObject Select_player_popup;
	public GameObject top_bar_popup;
	public GameObject PlayWithFriends_gameobject;
	public GameObject Select_Partner_GameObject;
	public Image FB_Image;
	public GameObject Main_Menu;
	public GameObject Multiplayer_menu;
	public Button soundButton;
	public Button soundButton1;
	public Button HowToback;
	public Button single_player_button;
	public Button multi_player_button;
	public Button stats_button;
	public Button how_to_play_button;
	public Button back_button;
	public Image stats;
	public Sprite soundOn;
	public Sprite soundOf;
	int totalGames = 0;
	int totalGames_count=0;
	int GamesWon = 0;
	int GamesLost = 0; 
	public Text total_games;
	public Text Games_won;
	public Text Games_Lost;
	public GameObject camera;
	public GameObject profilePic;
	public GameObject Profilename;
	public GameObject loadingPanel;

	public GameObject PopupFB;
	// Use this for initialization
	public void Start ()
    { 
		audioSource = GetComponent<AudioSource>();
		// WaitForSeconds in Popup_timer runs on scaled time, so a timeScale of 0 would keep the
		// popups from ever closing.
		Time.timeScale = 1;
			if(profilePic)
			{	
			// FB_Avatar is the object preserved by OnLoadingLevel; its sprite is copied here, and
			// the object is destroyed only when it sits at sibling index 1 under its parent.
			profilePic.GetComponent<Image>().sprite=GameObject.Find ("FB_Avatar").GetComponent<Image>().sprite ;
				Debug.Log(GameObject.Find ("FB_Avatar").transform.GetSiblingIndex());
				if(GameObject.Find ("FB_Avatar").transform.GetSiblingIndex ()==1)    
				Destroy(GameObject.Find ("FB_Avatar"));
			}
		if(Profilename)
		{		
			Profilename.GetComponent<Text>().text=GameObject.Find ("FB_Username").GetComponent<Text> ().text;
			Debug.Log(GameObject.Find ("FB_Username").transform.GetSiblingIndex());
			if(GameObject.Find ("FB_Username").transform.GetSiblingIndex ()==6)
		 		Destroy(GameObject.Find ("FB_Username"));
		}

		if(loggedIn)
		{	
			networkAlert.SetActive(false);
			When_not_logged_in.SetActive(false);
			When_Logged_in.SetActive(true);
			top_bar_popup.SetActive(true);
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// AudioListener.pause is global and outlives scene loads, so the icon is set from its
		// current state rather than assumed.
		if(AudioListener.pause)
		{
			soundButton1.image.overrideSprite = soundOf;
		}
		else
		{
			soundButton1.image.overrideSprite =soundOn; 

		}
       
        print("Scene changing start called");


		totalGames_count = PlayerPrefs.GetInt("TotalGamesCount");
		Debug.Log (totalGames_count);
        // GetInt returns 0 for a missing key, so a zero count means first run: the count is set to
        // 1 and the three totals are created at 0, and later runs read them back instead.
        if (totalGames_count ==0)
        {
            totalGames_count++;
            PlayerPrefs.SetInt("TotalGamesCount", totalGames_count);
            PlayerPrefs.SetInt("TotalGames", 0);
            PlayerPrefs.SetInt("GamesWon", 0);
            PlayerPrefs.SetInt("GamesLost", 0);
        }
        else
        {

            totalGames_count = PlayerPrefs.GetInt("TotalGamesCount");
            totalGames = PlayerPrefs.GetInt("TotalGames");
            GamesWon = PlayerPrefs.GetInt("GamesWon");
            GamesLost = PlayerPrefs.GetInt("GamesLost");
        }
	}
    public void StartGame()
    {
        // Runs OnLoadingLevel on this object and its children before the load, so the profile
        // objects survive into the next scene.
        BroadcastMessage("OnLoadingLevel");
        Application.LoadLevel("Shuffle 1");
    }
    public void MainMenu()
    {
        BroadcastMessage("OnLoadingLevel");
        // Only this route back to MenuScene sets update_state_flag to "true"; ExitToMain loads the
        // same scene without it.
        PlayerPrefs.SetString("update_state_flag", "true");
        Application.LoadLevel("MenuScene");

    }
	public void ExitToMain()
	{
		BroadcastMessage("OnLoadingLevel");
		Application.LoadLevel("MenuScene");
	}
    
	void OnLoadingLevel()
	{
		if(GameObject.Find("FB_Avatar"))
		{
		// DontDestroyOnLoad only keeps root objects, so both objects are moved to the root first.
		GameObject.Find("FB_Avatar").transform.parent = null;
		GameObject.Find("FB_Username").transform.parent = null ;
		DontDestroyOnLoad(GameObject.Find("FB_Avatar"));
		DontDestroyOnLoad(GameObject.Find("FB_Username"));
		}
	}
		public void Exit()
        {
            Application.Quit();
        }

	/// <summary>
	/// Mutes only this object's AudioSource, saving audio as 1 when muted and 0 when unmuted, and
	/// swaps the icon on soundButton.
	/// </summary>
	public void Options()
	{
		if(audioSource.mute == false)
		{
			Debug.Log("audio.mute == false");
			PlayerPrefs.SetInt("audio", 1);
			audioSource.mute = true;
			soundButton.image.overrideSprite = soundOf;
			
		}
		
		else
		{
			Debug.Log("audio.mute == true");

			audioSource.mute = false;
			
			PlayerPrefs.SetInt("audio", 0);
			soundButton.image.overrideSprite = soundOn;
			
		}
	}
	/// <summary>
	/// Toggles the global pause that silences all audio and updates the icon on soundButton1, which
	/// Start re-syncs with the pause state.
	/// </summary>
	public void audioOffKr()
	{
		if(AudioListener.pause)
		{
			Debug.Log("audio.mute == false");
			AudioListener.pause = false;
			soundButton1.image.overrideSprite = soundOn;
		}
		
		else
		{
			Debug.Log("audio.mute == true");
			AudioListener.pause = true;
			soundButton1.image.overrideSprite = soundOf;
			
		}
	}
	public void showStats()
	{
	
	}
	public void HowToPlay()
	{


		Debug.Log ("How to play function called..!");
		How_to_play_Popup.SetActive (true);

	
	}
	public void HowToBack()
	{
		
		
		Debug.Log ("How to back function called");
		How_to_play_Popup.SetActive (false);
		single_player_button.gameObject.SetActive (true);
		multi_player_button.gameObject.SetActive (true);
		stats_button.gameObject.SetActive (true);
		how_to_play_button.gameObject.SetActive (true);

		
		
		
	}
	public void Multiplayer()
	{
        Debug.Log("before setting selectplayer popup is set to : " + Select_player_popup.GetActive());
		Select_player_popup.SetActive(false);
        Join_or_Create_popup.SetActive(false);
        Debug.Log("selectplayer popup is set to : " + Select_player_popup.GetActive());
        Multiplayer_menu.SetActive(true);
		Main_Menu.SetActive(false);
	}
    public void Login_as_guest()
    {
        networkAlert.SetActive(false);
        loggedIn = true;
        top_bar_popup.SetActive(true);
        When_not_logged_in.SetActive(false);
        When_Logged_in.SetActive(true);
    }
	public void Login_with_facebook()
	{
        loggedIn = true;
        FB_popup.SetActive(true);
		StartCoroutine (Popup_timer (true));
	}
    


	/// <summary>
	/// Every caller passes true, so after three seconds all eight listed popups are hidden,
	/// whichever one the caller opened. Each call starts its own timer, so a timer that is still
	/// running also closes a popup opened after it began.
	/// </summary>
	IEnumerator Popup_timer(bool input)
	{
		yield return new WaitForSeconds (3f);
		FB_popup.SetActive (!input);
		Stats_Popup.SetActive(!input);
		Collect_Coins_Popup.SetActive(!input);
		Shop_popup.SetActive(!input);
		Coins_popup.SetActive(!input);
		Multiplayer_Rooms_Popup.SetActive(!input);
		Friends_Temp_popup.SetActive (!input);
		GameRooms_temp_popup.SetActive (!input);

	}
	public void Back_From_Multiplayer()
	{
        PlayerPrefs.SetString("patnerOnly", "false");
        Main_Menu.SetActive (true);
		When_Logged_in.SetActive (true);
        Debug.Log("Back from multiplayer called. value: " + Select_player_popup.GetActive());
        Select_player_popup.SetActive (false);
		Multiplayer_menu.SetActive (false);
		Join_or_Create_popup.SetActive (false);
		PlayWithFriends_gameobject.SetActive (false);
		Select_Partner_GameObject.SetActive(false);

        How_to_play_Popup.SetActive(false);
        Stats_Popup.SetActive(false);
    }
    public void Stats()
	{
	    Stats_Popup.SetActive (true);
    }
	/// <summary>
	/// Collect_Coins, Shop, Coins and Multiplayer_Rooms follow one pattern: hide the other popups,
	/// show their own, then start the three-second close timer.
	/// </summary>
	public void Collect_Coins()
	{
		FB_popup.SetActive(false);
		Stats_Popup.SetActive(false);
		Shop_popup.SetActive(false);
		Coins_popup.SetActive(false);
		Multiplayer_Rooms_Popup.SetActive(false);
		Collect_Coins_Popup.SetActive (true);
		StartCoroutine (Popup_timer (true));
	}
	public void Shop()
	{
		FB_popup.SetActive(false);
		Stats_Popup.SetActive(false);
		Collect_Coins_Popup.SetActive(false);
		Coins_popup.SetActive(false);
		Multiplayer_Rooms_Popup.SetActive(false);
		Shop_popup.SetActive (true);
		StartCoroutine (Popup_timer (true));
	}
	public void Coins()
	{
		FB_popup.SetActive(false);
		Stats_Popup.SetActive(false);
		Collect_Coins_Popup.SetActive(false);
		Shop_popup.SetActive(false);
		Multiplayer_Rooms_Popup.SetActive(false);
		Coins_popup.SetActive (true);
		StartCoroutine (Popup_timer (true));
	}
	public void Multiplayer_Rooms()
	{
		FB_popup.SetActive(false);
		Stats_Popup.SetActive(false);
		Collect_Coins_Popup.SetActive(false);
		Shop_popup.SetActive(false);
		Coins_popup.SetActive(false);
		Multiplayer_Rooms_Popup.SetActive (true);
		StartCoroutine (Popup_timer (true));
	}
	/// <summary>
	/// The room name stays in PlayerPrefs and is read after Join_Game loads the Rung scene.
	/// </summary>
	public void New_Delhi()
	{
        PlayerPrefs.SetString("room_selected", "new_delhi");
			Join_or_Create_popup.SetActive (true);

	}
	public void Lahore()
	{
        PlayerPrefs.SetString("room_selected", "lahore");
        Join_or_Create_popup.SetActive (true);

	}
	public void Agra()
	{
        PlayerPrefs.SetString("room_selected", "agra");
        Join_or_Create_popup.SetActive (true);

	}
	public void Create_Game()
	{
        Join_or_Create_popup.SetActive (false);
		Select_player_popup.SetActive (true);
       
        Multiplayer_Rooms_Popup.SetActive (false);
		Multiplayer_menu.SetActive (false);
	}
	
	public void Join_Game()
	{
        // Without a Facebook login, a popup slides to the vertical centre of the screen with a
        // spring ease over 1.2 seconds and the join stops.
        if (FB.IsLoggedIn == false)
        {

            PopupFB.SetActive(true);
            iTween.MoveTo(PopupFB, iTween.Hash("y", Screen.height / 2, "easetype", "spring", "time", 1.2));
            return;
        }
        // ButtonGameObject1 is kept across the load so that it still exists in the Rung scene.
        DontDestroyOnLoad(GameObject.Find("ButtonGameObject1"));
        Join_or_Create_popup.SetActive(false);
        PlayerPrefs.SetString("isRandomGame", "true");
        Application.LoadLevel("Rung");

	}
    public void Join_Game_notRandom()
    {
        DontDestroyOnLoad(GameObject.Find("ButtonGameObject1"));
        Join_or_Create_popup.SetActive(false);
        PlayerPrefs.SetString("isRandomGame", "false");
        // Replaces any room chosen from New_Delhi, Lahore or Agra, while Join_Game_patnerOnly
        // keeps the earlier choice.
        PlayerPrefs.SetString("room_selected", "friends_room");
        Application.LoadLevel("Rung");

    }
    public void Join_Game_patnerOnly()
    {
        DontDestroyOnLoad(GameObject.Find("ButtonGameObject1"));
        Join_or_Create_popup.SetActive(false);
        PlayerPrefs.SetString("isRandomGame", "false");
        Application.LoadLevel("Rung");
    }
    /// <summary>
    /// Stores patnerOnly as the string "false", as Back_From_Multiplayer also does, then returns to
    /// the multiplayer menu.
    /// </summary>
    public void Back_from_Select_Player()
	{
        PlayerPrefs.SetString("patnerOnly","false");
        Select_player_popup.SetActive (false);
		Multiplayer_menu.SetActive (true);
		
	}
	public void Select_Partner()
	{
        Select_Partner_GameObject.SetActive (true);
	}
	public void PlayWithFriends_Temp_popup()
	{
		Friends_Temp_popup.SetActive (true);
		StartCoroutine (Popup_timer (true));
	}
	public void GameRooms_Temp_popup()
	{
		GameRooms_temp_popup.SetActive (true);
		StartCoroutine (Popup_timer (true));
	}
}
