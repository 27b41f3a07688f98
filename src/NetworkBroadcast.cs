/*
 * Runs one client's side of a four-seat networked trick-taking game: per frame it waits out a 3.5
 * second pause, unlocks the local hand when the starting seat is this client's, and runs a 45
 * second turn countdown whose expiry plays a card automatically. Seats p1 to p4 are driven by the
 * scene objects "p2(Clone)" to "p5(Clone)", and only the object whose PhotonView is mine acts
 * locally. FirstSurPange scores each finished trick, animateSur and FirstSur gather its cards, and
 * SecondSur or SecondSur1 animate the collected tricks and refresh the team score text. Once
 * wonTheGame is set, when_game_won shows the result and calls saveStats once, which updates coins,
 * rank and win figures in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System;
/// <summary>
/// Game state is held in plain fields shared by the per-frame loop, the coroutines and the public
/// methods, so any of them may reset the timer fields (clicked, Timers, allow) that others read.
/// </summary>
public class NetworkBroadcast : Photon.MonoBehaviour {
    /// <summary>
    /// Seats 1 and 3 form team 1 and seats 2 and 4 form team 2, as when_game_won and the score text
    /// add their tricks_won that way.
    /// </summary>
    public Player p1;
    public Player p2;
    public Player p3;
    public Player p4;
    public int turn;
    /// <summary>
    /// Seat number 1 to 4 whose turn it is to act; Update compares it with the local seat before
    /// unlocking the hand.
    /// </summary>
    public int Player_To_Start;
    /// <summary>
    /// Cards of the trick in progress; index 0 is the led card whose suit decides which cards may
    /// follow, and FirstSurPange clears the list after each trick.
    /// </summary>
    public List<Card> on_table_cards = new List<Card>();
    /// <summary>
    /// Set when a seat's consecutive_sir reaches 2 in FirstSurPange; animateSur treats a set flag
    /// like a counter of 1.
    /// </summary>
    public bool consectiveP1 = false,consectiveP2=false,consectiveP3=false,consectiveP4=false;
    /// <summary>
    /// Count of finished tricks; FirstSurPange compares it with 13 to credit tricks still pending
    /// at the end.
    /// </summary>
    public int total_trick_count = 0;
    /// <summary>
    /// trick_count_won counts finished tricks not yet credited to any player;
    /// total_trick_count_at_sur receives a copy of total_trick_count whenever animateSur starts a
    /// gather.
    /// </summary>
    public int trick_count_won = 0, total_trick_count_at_sur=0;
    /// <summary>
    /// Number of pending tricks SecondSur and SecondSur1 will animate; FirstSurPange copies
    /// trick_count_won into it before it may be zeroed, and both methods reset it to 0.
    /// </summary>
    public int total_trick_count_temp = 0;
    /// <summary>
    /// Goes from 0 to 1 the first time animateSur matches a seat, so that seat's consecutive_sir is
    /// cleared there only once.
    /// </summary>
    public int firstTimeEntered = 0;
    /// <summary>
    /// When true, Update waits 3.5 seconds and then unlocks the whole hand of the local starting
    /// seat, then clears the flag.
    /// </summary>
    public bool nextStart = false;
	/// <summary>
	/// Seconds spent on the current turn; the countdown shows 45 minus this value.
	/// </summary>
	public float Timers;
	/// <summary>
	/// Static, so shared by every instance: false means a turn countdown is running, true means it
	/// is stopped. MakeChildTrue and EnableCardsForPlayer set it false; autoPlay, expiry and
	/// MakeChildFalse set it true.
	/// </summary>
	public static bool clicked = false;
	/// <summary>
	/// Text of the countdown built each frame and sent to other clients.
	/// </summary>
	string s;
	/// <summary>
	/// Seconds since the last TimerShow RPC, limiting sends to roughly ten per second.
	/// </summary>
	public float allow;
	/// <summary>
	/// Shared delay accumulator for the 3.5 second pause; only the locally owned seat's block
	/// advances it, and it is reset to 0 on expiry.
	/// </summary>
	public float ts;


    /// <summary>
    /// While true, Update adds frame time to wonTimer and passes it to when_game_won, which clears
    /// the flag after 1.5 seconds.
    /// </summary>
    public bool wonTheGame = false;
    public float wonTimer = 0.0f;

    /// <summary>
    /// Guards saveStats so the result is scored once per game even though when_game_won repeats for
    /// many frames.
    /// </summary>
    bool oneTimeEnterScore;

    // Use this for initialization
    public void Start()
    {
        // Puts all counters and flags back to their starting values; clicked is set true so no
        // countdown runs until a hand is unlocked.
        saveFlag = true;
        Timers = 0;
        oneTimeEnterScore = true;
        ts = 0;
        wonTheGame = false;
        wonTimer = 0;
        nextStart = false;
        firstTimeEntered = 0;
        turn = 1;
       
        // The four seats are built fresh here, so tricks_won and consecutive_sir start from the
        // Player constructor's values.
        p1 = new Player("John", 1, 3);
        p2 = new Player("Tyrell", 2, 4);
        p3 = new Player("Rob", 3, 1);
        p4 = new Player("Tywin", 4, 2);
        // Seat 1 starts, so only the client owning "p2(Clone)" unlocks its hand after the first
        // pause.
        Player_To_Start = 1;
        consectiveP1 = false;
        consectiveP2 = false;
        consectiveP3 = false;
        consectiveP4 = false;
        total_trick_count = 0;
        trick_count_won = 0;
        // trick_count_won was zeroed just above, so the pending animation count also starts at 0.
        total_trick_count_temp = trick_count_won;
        total_trick_count_at_sur = 0;
		 
		 allow = 0;
		 // Stops the countdown until a hand is unlocked.
		 clicked = true;
		 Timers = 0f;
    }

    /// <summary>
    /// Each frame: advances the win display, runs the pause-then-unlock step for the one seat
    /// object this client owns, then counts down the turn timer. The four seat blocks differ only
    /// in object name and seat number.
    /// </summary>
    void Update()
    {
        // when_game_won decides from wonTimer whether to keep showing the popup or move to the end
        // menu.
        if (wonTheGame == true)
        {
            wonTimer += Time.deltaTime;
            when_game_won(wonTimer);
        }

        // Seat 1 block; it runs only on the client owning "p2(Clone)", and the Find check avoids a
        // null reference before that object exists.
        if (GameObject.Find("p2(Clone)") && GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine)
        {

            // A leading turn: after 3.5 seconds every card in "Hand" becomes playable, but only
            // when seat 1 starts; otherwise the wait is used up and nothing unlocks.
            if (nextStart == true)
            {
                ts += Time.deltaTime;
                if (ts > 3.5f)
                {
                    nextStart = false;
                    ts = 0;
                    if (Player_To_Start == 1)
                    {
                        // MakeChildTrue also sets clicked false, which starts the 45 second
                        // countdown below.
                        StartCoroutine(MakeChildTrue(GameObject.Find("Hand").transform));
                    }
                }
            }
            else if (GameObject.Find("p2(Clone)").GetComponent<photonsview>().flag == true)
            {
                ts += Time.deltaTime;

                if (ts > 3.5f)
                {
                    GameObject.Find("p2(Clone)").GetComponent<photonsview>().flag = false;
                    ts = 0;
                    if (Player_To_Start == 1)
                    {
                        // p1 is passed by ref, and EnableCardsForPlayer reads on_table_cards[0],
                        // so at least one card must already be on the table.
                        EnableCardsForPlayer(ref p1, GameObject.Find("Hand").transform);
                    }

                }
            }
        }

        // Seat 2 block, same steps as seat 1 but for "p3(Clone)" and p2.
        if (GameObject.Find("p3(Clone)") && GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine)
        {

            if (nextStart == true)
            {
                ts += Time.deltaTime;
                if (ts > 3.5f)
                {
                    nextStart = false;
                    ts = 0;
                    if (Player_To_Start == 2)
                    {
                        StartCoroutine(MakeChildTrue(GameObject.Find("Hand").transform));
                    }
                }
            }
            else if (GameObject.Find("p3(Clone)").GetComponent<photonsview>().flag == true)
            {
                ts += Time.deltaTime;

                if (ts > 3.5f)
                {
                    GameObject.Find("p3(Clone)").GetComponent<photonsview>().flag = false;
                    ts = 0;
                    if (Player_To_Start == 2)
                    {
                        EnableCardsForPlayer(ref p2, GameObject.Find("Hand").transform);
                    }
                }
            }
        }

        // Seat 3 block for "p4(Clone)" and p3.
        if (GameObject.Find("p4(Clone)") && GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine)
        {

            if (nextStart == true)
            {
                ts += Time.deltaTime;
                if (ts > 3.5f)
                {
                    nextStart = false;
                    ts = 0;
                    if (Player_To_Start == 3)
                    {
                        StartCoroutine(MakeChildTrue(GameObject.Find("Hand").transform));
                    }
                }
            }
            else if (GameObject.Find("p4(Clone)").GetComponent<photonsview>().flag == true)
            {
                ts += Time.deltaTime;

                if (ts > 3.5f)
                {
                    GameObject.Find("p4(Clone)").GetComponent<photonsview>().flag = false;
                    ts = 0;
                    if (Player_To_Start == 3)
                    {
                        EnableCardsForPlayer(ref p3, GameObject.Find("Hand").transform);
                    }
                }
            }
        }

        // Seat 4 block for "p5(Clone)" and p4.
        if (GameObject.Find("p5(Clone)") && GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine)
        {

            if (nextStart == true)
            {
                ts += Time.deltaTime;
                if (ts > 3.5f)
                {
                    nextStart = false;
                    ts = 0;
                    if (Player_To_Start == 4)
                    {
                        StartCoroutine(MakeChildTrue(GameObject.Find("Hand").transform));
                    }
                }
            }
            else if (GameObject.Find("p5(Clone)").GetComponent<photonsview>().flag == true)
            {
                ts += Time.deltaTime;

                if (ts > 3.5f)
                {
                    GameObject.Find("p5(Clone)").GetComponent<photonsview>().flag = false;
                    ts = 0;
                    if (Player_To_Start == 4)
                    {
                        EnableCardsForPlayer(ref p4, GameObject.Find("Hand").transform);
                    }
                }
            }
        }
		
		
		
		// The countdown runs only in multiplayer and only while clicked is false, meaning a hand
		// is unlocked and no card has been played.
		if(FlipAnimation.isMultiPlayer){
		if(clicked == false)
            {
                GamePlay gp = GameObject.Find("TurnHandler").GetComponent<GamePlay>();
                Timers += Time.deltaTime;
				allow += Time.deltaTime;
                var time = Timers;
                // Remaining seconds: after 40.2 elapsed seconds time is 4.8, which is below 10, so
                // the text becomes "00:0" plus the float's own text.
                time = 45 - time;
                s = "00:";
                if(time<10)
                {
                       s = s+"0";
                }
                 s = s + time;
                gp.timertext.text = s;
                gp.timersSlider[0].transform.gameObject.SetActive(true);
				
                // Only the first owned seat object in this order sends the RPC, and the seat
                // number 1 to 4 tells other clients which seat's timer to show.
                if (GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine)
                {
                    gp.timersSlider[0].value = time;
					if(allow > 0.1f){
                // OthersBuffered also keeps the call for clients that join later; the allow gate
                // stops it being sent on every frame.
                GameObject.Find("p2(Clone)").GetComponent<PhotonView>().RPC("TimerShow", PhotonTargets.OthersBuffered, s, time, 1);
					allow = 0;
					}
                }
                else if (GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine)
                {
                    gp.timersSlider[0].value = time;
					if(allow > 0.1f){
                GameObject.Find("p3(Clone)").GetComponent<PhotonView>().RPC("TimerShow",    PhotonTargets.OthersBuffered, s, time, 2); 					
					allow = 0;     
					}
                }
                else if (GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine)
                {
                    gp.timersSlider[0].value = time;
					if(allow > 0.1f){
                GameObject.Find("p4(Clone)").GetComponent<PhotonView>().RPC("TimerShow",    PhotonTargets.OthersBuffered, s, time, 3);         
					allow = 0;					
					}
                }
                else if (GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine)
                {
                    gp.timersSlider[0].value = time;
					if(allow > 0.1f){
                    GameObject.Find("p5(Clone)").GetComponent<PhotonView>().RPC("TimerShow",    PhotonTargets.OthersBuffered, s, time, 4);     
					allow = 0;					
					}
                }
				
                // On expiry the countdown is stopped before autoPlay, so a hand with no enabled
                // card still ends the countdown.
                if (Timers > 45)
                {
                    Timers = 0;
                    clicked = true;
					autoPlay(GameObject.Find("Hand").transform);
                }
            }
		}
		
		 Debug.Log("P2 ID: " + p1.playerId);
		 Debug.Log("P3 ID: " + p2.playerId);
		
    }

    /// <summary>
    /// Plays for a player who ran out of time: finds the first card in the hand whose MyPlayer is
    /// enabled, hides the timer locally and on other clients, then calls that card's Timer(). The
    /// break ensures only one card is played; a hand with no enabled card does nothing.
    /// </summary>
    void autoPlay(Transform pTransform)
    {
        GamePlay gp = GameObject.Find("TurnHandler").GetComponent<GamePlay>();
		
		foreach (Transform child in pTransform)
            {
                if (child.GetComponent<MyPlayer>().enabled == true)
                {
                     gp.timersSlider[0].transform.gameObject.SetActive(false);
					clicked = true;
                    Timers = 0;
					allow = 0;
                    // The DisableSlider RPC carries the same seat number as TimerShow so other
                    // clients hide the matching slider.
                    if (GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        GameObject.Find("p2(Clone)").GetComponent<PhotonView>().RPC("DisableSlider", PhotonTargets.OthersBuffered, 1);
                    }
                    else if (GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        GameObject.Find("p3(Clone)").GetComponent<PhotonView>().RPC("DisableSlider", PhotonTargets.OthersBuffered, 2);
                    }
                    else if (GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        GameObject.Find("p4(Clone)").GetComponent<PhotonView>().RPC("DisableSlider", PhotonTargets.OthersBuffered, 3);
                    }
                    else if (GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        GameObject.Find("p5(Clone)").GetComponent<PhotonView>().RPC("DisableSlider", PhotonTargets.OthersBuffered, 4);
                    }
                    child.GetComponent<MyPlayer>().Timer();
                    break;
                }
            }
		
	
	}
	
	
	
	
    /// <summary>
    /// Called every frame while wonTheGame is true. During the first 1.5 seconds it shows the
    /// result popup and team pictures and scores the game once; after that it hides the popup,
    /// shows the end menu and clears wonTheGame so Update stops calling it. Equal team totals match
    /// neither branch, so no winner text is set and no stats are saved.
    /// </summary>
    public void when_game_won(float wonTimer)
    {
        CardsLogicNetwork cln = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();


        if (wonTimer <= 1.5f)
        {
            cln.popUpTextObj[1].SetActive(false);
            cln.popUpTextObj[2].SetActive(true);
            cln.popUpImageObj[1].SetActive(false);
            cln.popUpImageObj[2].SetActive(true);
            cln.popUp.SetActive(true);

            // Team 2 (seats 2 and 4, objects "p3(Clone)" and "p5(Clone)") wins when its summed
            // tricks_won is strictly greater.
            if (p2.tricks_won + p4.tricks_won > p1.tricks_won + p3.tricks_won)
            {
                cln.popUpText3.text = "Team 2 won the game";

                cln.winner1.sprite = GameObject.Find("p3(Clone)").GetComponent<Image>().sprite;
                cln.winner2.sprite = GameObject.Find("p5(Clone)").GetComponent<Image>().sprite;
                cln.looser1.sprite = GameObject.Find("p2(Clone)").GetComponent<Image>().sprite;
                cln.looser2.sprite = GameObject.Find("p4(Clone)").GetComponent<Image>().sprite;

                // Each client saves only for the seat object it owns, as a win or a loss depending
                // on its team.
                if (oneTimeEnterScore == true)
                {
                    oneTimeEnterScore = false;

                    if (GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        Debug.Log("In NetworkBroadcast I AM P1 LOSER saveState() called");
                        saveStats(false);
                    }


                    if (GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        Debug.Log("In NetworkBroadcast I AM P3 LOSER saveState() called");

                        saveStats(false);
                    }

                    if (GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        Debug.Log("In NetworkBroadcast I AM P2 WINNER saveState() called");

                        saveStats(true);
                    }

                    if (GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        Debug.Log("In NetworkBroadcast I AM P4 WINNER saveState() called");

                        saveStats(true);
                    }

                }


            }
            else if (p1.tricks_won + p3.tricks_won > p2.tricks_won + p4.tricks_won)
            {
                cln.popUpText3.text = "Team 1 won the game";
                cln.winner1.sprite = GameObject.Find("p2(Clone)").GetComponent<Image>().sprite;
                cln.winner2.sprite = GameObject.Find("p4(Clone)").GetComponent<Image>().sprite;
                cln.looser1.sprite = GameObject.Find("p3(Clone)").GetComponent<Image>().sprite;
                cln.looser2.sprite = GameObject.Find("p5(Clone)").GetComponent<Image>().sprite;

                if (oneTimeEnterScore == true)
                {
                    oneTimeEnterScore = false;

                    if (GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        Debug.Log("In NetworkBroadcast I AM P1 WINNER saveState() called");

                        saveStats(true);
                    }


                    if (GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        Debug.Log("In NetworkBroadcast I AM P3 WINNER saveState() called");

                        saveStats(true);
                    }

                    if (GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        Debug.Log("In NetworkBroadcast I AM P2 LOSER saveState() called");

                        saveStats(false);
                    }

                    if (GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine)
                    {
                        Debug.Log("In NetworkBroadcast I AM P4 LOSER saveState() called");

                        saveStats(false);
                    }

                }

            }
        }
        else
        {
            // Clearing the flag stops Update from calling this again, so the end menu is enabled
            // only once.
            wonTheGame = false;
            cln.popUp.SetActive(false);

            GamePlay gp = GameObject.Find("TurnHandler").GetComponent<GamePlay>();
            gp.endMenu.SetActive(true);


        }

    }

    /// <summary>
    /// Set true in Start and cleared by the first save, so a second saveStats call in the same game
    /// changes nothing.
    /// </summary>
    bool saveFlag;

    /// <summary>
    /// Updates stored statistics after one game, only when Facebook login is active and saveFlag is
    /// still set. A win adds a room-dependent amount to Coins and Total_Coins_Won and 50 rank
    /// points; a loss subtracts a room-dependent amount from Coins and adds 20 rank points. A room
    /// key matching none of the four names changes no coin values. long.Parse throws a
    /// FormatException if the stored coin text is not a whole number, and then nothing is written.
    /// </summary>
    public void saveStats(bool Win_Status)
    {


        if (FB.IsLoggedIn && saveFlag == true)
        {

            saveFlag = false;

            Debug.Log("Update save state in Network Broardcast");


            int total_games_played = PlayerPrefs.GetInt("Total_Games_Played");
            int games_won = PlayerPrefs.GetInt("Games_Won");
            int games_lost = PlayerPrefs.GetInt("Games_Lost");
            int rank_no = PlayerPrefs.GetInt("Rank_No");




            long coins = 0;
            long total_coins = 0;

            // Next rank threshold is the stored base plus half of it (integer division) plus 100:
            // a base of 0 gives 100, and a base of 100 gives 100 + 50 + 100 = 250.
            int rank_score_to_achieve = PlayerPrefs.GetInt("Rank_Score_To_Acheive") + (PlayerPrefs.GetInt("Rank_Score_To_Acheive") / 2) + 100;
            int rank_score_current = PlayerPrefs.GetInt("Current_Rank_Scores");

            Debug.Log(rank_score_to_achieve);
            Debug.Log(rank_score_current);


            if (Win_Status == true)
            {
                games_won++;
                string coins_text = PlayerPrefs.GetString("Coins");
                coins = long.Parse(coins_text);

                coins_text = PlayerPrefs.GetString("Total_Coins_Won");

                total_coins = long.Parse(coins_text);

                if (PlayerPrefs.GetString("room_selected").Equals("friends_room"))
                {
                    coins = coins + 25;
                    total_coins = total_coins + 50;
                }
                else if (PlayerPrefs.GetString("room_selected").Equals("new_delhi"))
                {
                    coins = coins + 175;

                    total_coins = total_coins + 200;
                }
                else if (PlayerPrefs.GetString("room_selected").Equals("lahore"))
                {
                    coins = coins + 375;

                    total_coins = total_coins + 400;
                }
                else if (PlayerPrefs.GetString("room_selected").Equals("agra"))
                {
                    total_coins = total_coins + 1200;
                    coins = coins + 1175;
                }

                // Rank score grows on every game, 50 for a win and 20 for a loss, so losses still
                // move the rank bar.
                rank_score_current = rank_score_current + 50;




            }
            else
            {
                games_lost++;

                string coins_text = PlayerPrefs.GetString("Coins");
                Debug.Log(coins_text);

                coins = long.Parse(coins_text);
                total_coins = long.Parse(PlayerPrefs.GetString("Total_Coins_Won"));

                if (PlayerPrefs.GetString("room_selected").Equals("friends_room"))
                {
                    coins = coins - 25;
                }
                else if (PlayerPrefs.GetString("room_selected").Equals("new_delhi"))
                {
                    coins = coins - 50;
                }
                else if (PlayerPrefs.GetString("room_selected").Equals("lahore"))
                {
                    coins = coins - 100;
                }
                else if (PlayerPrefs.GetString("room_selected").Equals("agra"))
                {
                    coins = coins - 300;
                }

                rank_score_current = rank_score_current + 20;
                Debug.Log(coins.ToString());



            }

            // Only one rank can be gained per game; reaching the threshold stores it as the new
            // base for the next threshold.
            if (rank_score_current >= rank_score_to_achieve)
            {
                PlayerPrefs.SetInt("Rank_Score_To_Acheive", rank_score_to_achieve);
                rank_no++;
            }

            // Progress bar value as a percent of the way from the stored base to the next
            // threshold: base 100 and score 130 give next 250, dividend 30, divisor 150, so 20.
            // The divisor is at least 100 while the base is not negative, so it is never zero.
            rank_score_to_achieve = PlayerPrefs.GetInt("Rank_Score_To_Acheive") + ((PlayerPrefs.GetInt("Rank_Score_To_Acheive") / 2)) + 100;
            int dividend = rank_score_current - PlayerPrefs.GetInt("Rank_Score_To_Acheive");
            int diviser = rank_score_to_achieve - PlayerPrefs.GetInt("Rank_Score_To_Acheive");
            float division_result = ((float)dividend / diviser) * 100f;
            PlayerPrefs.SetFloat("Slider_Value", division_result);


            total_games_played++;

            // game winning percentage calculation

            float win_percentage = ((float)games_won / total_games_played) * 100f;


            // Win share is rounded to one decimal: 3 wins in 7 games is 42.857, stored as 42.9.
            win_percentage = (float)Math.Round(win_percentage, 1);
            PlayerPrefs.SetInt("Rank_No", rank_no);
            PlayerPrefs.SetInt("Total_Games_Played", total_games_played);
            PlayerPrefs.SetInt("Games_Won", games_won);
            PlayerPrefs.SetInt("Games_Lost", games_lost);

            // Both values are reset to 0 after every saved game, win or loss.
            PlayerPrefs.SetInt("Coat_Won", 0);
            PlayerPrefs.SetInt("Goon_Coat_Won", 0);

            PlayerPrefs.SetString("Coins", coins.ToString());



            PlayerPrefs.SetFloat("Win_Percentage", win_percentage);
            Debug.Log(win_percentage);

            PlayerPrefs.SetString("Total_Coins_Won", total_coins.ToString());
            Debug.Log(total_coins.ToString());

            PlayerPrefs.SetInt("Current_Rank_Scores", rank_score_current);
            Debug.Log(rank_score_current);

        }

    }

	
	
	
    /// <summary>
    /// Unlocks every card in the given hand and starts a fresh countdown. All the work happens
    /// before the single yield, so the coroutine finishes in its first step.
    /// </summary>
    public IEnumerator MakeChildTrue(Transform pTransform)
    {
        foreach (Transform child in pTransform)
        {
            string s = child.name;
            child.GetComponent<MyPlayer>().enabled = true;
            var pp = child.GetComponent<MyPlayer>();
			 clicked = false;
             Timers = 0;
			 allow = 0;
        }
        yield return true;

    }
    /// <summary>
    /// Locks every card in the given hand and stops the countdown; like MakeChildTrue it does
    /// everything before its only yield.
    /// </summary>
    public IEnumerator MakeChildFalse(Transform pTransform)
    {
        foreach (Transform child in pTransform)
        {
            string s = child.name;
            child.GetComponent<MyPlayer>().enabled = false;
            var pp = child.GetComponent<MyPlayer>();
			clicked = true;
            Timers = 0;
			allow = 0;
			

        }
        yield return true;
    }

    /// <summary>
    /// Unlocks only the cards a following player may play: if p holds the led suit only that suit's
    /// cards are enabled, otherwise every card is. The suit counts are zeroed before and after, so
    /// they hold values only during this call. on_table_cards must not be empty, or reading index 0
    /// throws.
    /// </summary>
    public void EnableCardsForPlayer(ref Player p, Transform pTransform)
    {
        //1- CLUB 2 - DIAMOND 3 -HEART 4- SPADES
        p.ClubCount = 0;
        p.DiamondCount = 0;
        p.HeartCount = 0;
        p.SpadesCount = 0;
        p.suitCardCalculator();
        Debug.Log(p.ClubCount + "    " + p.DiamondCount + "  " + p.HeartCount + "  " + p.SpadesCount);

        // on_table_cards[0] is the led card, so its suit is the suit that must be followed.
        if (has_suit(p, on_table_cards[0].suit)) //if true
        {
            foreach (Transform child in pTransform)
            {
                string s = child.name;
                // A card's object name starts with its suit word followed by a space, such as
                // "Heart ..."; a name with any other first word maps to 0 and never matches a led
                // suit, so that card stays locked.
                string[] subs = s.Split(' ');

                int t = suitCheckerstringToInt(subs[0]);
                if (on_table_cards[0].suit != t)
                {
                    child.GetComponent<MyPlayer>().enabled = false;
                    var pp = child.GetComponent<MyPlayer>();
                    // Any call resets the countdown, so the 45 seconds restart from the moment the
                    // cards are unlocked.
                    clicked = false;
                    Timers = 0;
					allow = 0;

                }
                else
                {
                    child.GetComponent<MyPlayer>().enabled = true;
                    var pp = child.GetComponent<MyPlayer>();
                    clicked = false;
                    Timers = 0;
					allow = 0;

                }

            }
        }
        else
        {
            // Without the led suit any card may be played, so every card is enabled.
            foreach (Transform child in pTransform)
            {
                string s = child.name;
                child.GetComponent<MyPlayer>().enabled = true;
                var pp = child.GetComponent<MyPlayer>();
                clicked = false;
                Timers = 0;
				allow = 0;


            }
        }
        p.ClubCount = 0;
        p.DiamondCount = 0;
        p.HeartCount = 0;
        p.SpadesCount = 0;
    }

    /// <summary>
    /// Returns the position the first card of the led suit would have in the starting player's hand
    /// if it is grouped Club, Diamond, Heart, Spades: 3 clubs and 2 diamonds with a Heart lead give
    /// 3 + 2 = 5. It returns 0 when the led suit is Club or the player holds none of it. Counts are
    /// cleared before and after as in EnableCardsForPlayer, and on_table_cards must not be empty.
    /// </summary>
    public int returnIndex() {

        int index = 0;

        if (Player_To_Start == 1)
        {
            p1.ClubCount = 0;
            p1.DiamondCount = 0;
            p1.HeartCount = 0;
            p1.SpadesCount = 0;


            p1.suitCardCalculator();
            if (has_suit(p1, on_table_cards[0].suit))
            {
                if (on_table_cards[0].suit == 1)
                {
                    index = 0;

                }
                else if (on_table_cards[0].suit == 2)
                {
                    index = p1.ClubCount;

                }
                else if (on_table_cards[0].suit == 3)
                {
                    index = p1.ClubCount + p1.DiamondCount;

                }
                else if (on_table_cards[0].suit == 4)
                {
                    index = p1.ClubCount + p1.DiamondCount + p1.HeartCount;
                }

            }

            p1.ClubCount = 0;
            p1.DiamondCount = 0;
            p1.HeartCount = 0;
            p1.SpadesCount = 0;
        }

        else if (Player_To_Start == 2)
        {
            p2.ClubCount = 0;
            p2.DiamondCount = 0;
            p2.HeartCount = 0;
            p2.SpadesCount = 0;
            p2.suitCardCalculator();
            if (has_suit(p2, on_table_cards[0].suit))
            {
                if (on_table_cards[0].suit == 1)
                {
                    index = 0;

                }
                else if (on_table_cards[0].suit == 2)
                {
                    index = p2.ClubCount;

                }
                else if (on_table_cards[0].suit == 3)
                {
                    index = p2.ClubCount + p2.DiamondCount;

                }
                else if (on_table_cards[0].suit == 4)
                {
                    index = p2.ClubCount + p2.DiamondCount + p2.HeartCount;
                }

            }

            p2.ClubCount = 0;
            p2.DiamondCount = 0;
            p2.HeartCount = 0;
            p2.SpadesCount = 0;

        }
        else if (Player_To_Start == 3)
        {
            p3.ClubCount = 0;
            p3.DiamondCount = 0;
            p3.HeartCount = 0;
            p3.SpadesCount = 0;
            p3.suitCardCalculator();
            if (has_suit(p3, on_table_cards[0].suit))
            {
                if (on_table_cards[0].suit == 1)
                {
                    index = 0;

                }
                else if (on_table_cards[0].suit == 2)
                {
                    index = p3.ClubCount;

                }
                else if (on_table_cards[0].suit == 3)
                {
                    index = p3.ClubCount + p3.DiamondCount;

                }
                else if (on_table_cards[0].suit == 4)
                {
                    index = p3.ClubCount + p3.DiamondCount + p3.HeartCount;
                }

            }

            p3.ClubCount = 0;
            p3.DiamondCount = 0;
            p3.HeartCount = 0;
            p3.SpadesCount = 0;

        }
        else if (Player_To_Start == 4)
        {
            p4.ClubCount = 0;
            p4.DiamondCount = 0;
            p4.HeartCount = 0;
            p4.SpadesCount = 0;
            p4.suitCardCalculator();
            if (has_suit(p4, on_table_cards[0].suit))
            {
                if (on_table_cards[0].suit == 1)
                {
                    index = 0;

                }
                else if (on_table_cards[0].suit == 2)
                {
                    index = p4.ClubCount;

                }
                else if (on_table_cards[0].suit == 3)
                {
                    index = p4.ClubCount + p4.DiamondCount;

                }
                else if (on_table_cards[0].suit == 4)
                {
                    index = p4.ClubCount + p4.DiamondCount + p4.HeartCount;
                }

            }

            p4.ClubCount = 0;
            p4.DiamondCount = 0;
            p4.HeartCount = 0;
            p4.SpadesCount = 0;

        }
        return index;
    }

    /// <summary>
    /// Picks the first seat, checking 4 down to 1, whose consecutive_sir is 1 or whose consectiveP
    /// flag is set, and starts gathering the last four table cards. Seats that match neither
    /// condition start no animation.
    /// </summary>
    public void animateSur() 
    {
        Debug.Log("P4 " + p4.consecutive_sir);
        Debug.Log("P3 " + p3.consecutive_sir);
        Debug.Log("P2 " + p2.consecutive_sir);
        Debug.Log("P1 " + p1.consecutive_sir);
        Debug.Log("consectiveP4 " + consectiveP4);
        Debug.Log("consectiveP3 " + consectiveP3);
        Debug.Log("consectiveP2 " + consectiveP2);
        Debug.Log("consectiveP1 " + consectiveP1);

        if (p4.consecutive_sir == 1 || consectiveP4)
        {
            // Because firstTimeEntered is never set back to 0 in this class, only the first match
            // in a game clears that seat's counter here.
            if (firstTimeEntered == 0)
            {
                p4.consecutive_sir = 0;
                firstTimeEntered = 1;
            }
            // Keeps the trick count at the moment this gather started.
            total_trick_count_at_sur = total_trick_count;
            StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));

        }
        else if (p3.consecutive_sir == 1 || consectiveP3)
        {
            if (firstTimeEntered == 0)
            {
                p3.consecutive_sir = 0;
                firstTimeEntered = 1;
            }
            total_trick_count_at_sur = total_trick_count;
            StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));

        }
        else if (p2.consecutive_sir == 1 || consectiveP2)
        {
            if (firstTimeEntered == 0)
            {
                p2.consecutive_sir = 0;
                firstTimeEntered = 1;
            }
            total_trick_count_at_sur = total_trick_count;
            StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));

        }
        else if (p1.consecutive_sir == 1 || consectiveP1)
        {
            if (firstTimeEntered == 0)
            {
                p1.consecutive_sir = 0;
                firstTimeEntered = 1;
            }
            total_trick_count_at_sur = total_trick_count;
            StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));

        }

    }

    /// <summary>
    /// Returns the seat number 1 to 3 of the first player flagged isPlayerSenior, checked in that
    /// order, and 4 in every other case, including when no player is flagged.
    /// </summary>
    public int seniorSeat()
    {
        if (p1.isPlayerSenior) { 
           return 1;
        }
        else if (p2.isPlayerSenior)
        {
            return 2;
        }
        else if (p3.isPlayerSenior)
        {
            return 3;
        }
        else
        {
            return 4;
        }
    
    }
    
    /// <summary>
    /// Gathers the four most recent table cards: the last child gets the "GatherCard1" controller,
    /// the one before it "GatherCard2", and so on, each loaded from Resources and started by
    /// setting flag1. The table needs at least four children, or GetChild throws. All four
    /// animators start in the same frame, before the only yield.
    /// </summary>
    public IEnumerator FirstSur(Transform pTransform)
    {
        string s = string.Empty;
        for(var i =1; i < 5; i++)
        {
            


            Transform child = pTransform.GetChild(pTransform.childCount - i);
            Animator childAnimator = child.GetComponent<Animator>();
            Debug.Log(childAnimator);


            if (i == 1)
            {

                s = "GatherCard1";

            }
            else if (i == 2)
            {

                s = "GatherCard2";

            }
            else if (i == 3)
            {

                s = "GatherCard3";

            }
            else if (i == 4)
            {

                s = "GatherCard4";

            }

            Debug.Log(s);

            Debug.Log(CardsLogicNetwork.startPlayer);

            

            RuntimeAnimatorController anim = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
            childAnimator.runtimeAnimatorController = anim;
            childAnimator.enabled = true;
            childAnimator.SetBool("flag1", true);



        }
        yield return true;

    }

    /// <summary>
    /// Plays the "WonCard1" animation on every pending trick, then clears the pending count and,
    /// when turn is 1, writes the team totals as "team1\nteam2". Tricks are groups of four children
    /// counted from the end: with 12 children and 2 pending tricks, j = 0 covers indices 11 to 8
    /// and j = 1 covers 7 to 4.
    /// </summary>
    public void SecondSur(int turn)
    {
        Transform pTransform = GameObject.Find("Tabletop").transform;

        string s = string.Empty;
        GamePlay gp = GameObject.Find("TurnHandler").GetComponent<GamePlay>();

        for (var j = 0; j < total_trick_count_temp; j++)
        {
            for (var i = 1; i < 5; i++)
            {



                Transform child = pTransform.GetChild(pTransform.childCount - i - j * 4);
                Animator childAnimator = child.GetComponent<Animator>();


                if (i == 1)
                {

                    s = "WonCard1";

                }
                else if (i == 2)
                {

                    s = "WonCard1";

                }
                else if (i == 3)
                {

                    s = "WonCard1";

                }
                else if (i == 4)
                {

                    s = "WonCard1";

                }

                RuntimeAnimatorController anim = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                childAnimator.runtimeAnimatorController = anim;
                childAnimator.enabled = true;
                childAnimator.SetBool("flag1", true);




            }
        }

        Debug.Log(total_trick_count_temp);

        Debug.Log(total_trick_count);

        

        // Clearing the pending count keeps the same cards from being animated again by the next
        // call.
        total_trick_count_temp = 0;


        if (turn == 1)
        {
            gp.tricks_won_count.text = (p1.tricks_won + p3.tricks_won).ToString() + "\n" + (p2.tricks_won + p4.tricks_won).ToString();

        }

    }

    /// <summary>
    /// Same as SecondSur except that every card gets the "WonCard2" controller, so it differs only
    /// in where the collected cards animate to.
    /// </summary>
    public void SecondSur1(int turn)
    {
        Transform pTransform = GameObject.Find("Tabletop").transform;

        string s = string.Empty;
        GamePlay gp = GameObject.Find("TurnHandler").GetComponent<GamePlay>();

        for (var j = 0; j < total_trick_count_temp; j++)
        {
            for (var i = 1; i < 5; i++)
            {



                Transform child = pTransform.GetChild(pTransform.childCount - i - j * 4);
                Animator childAnimator = child.GetComponent<Animator>();


                if (i == 1)
                {

                    s = "WonCard2";

                }
                else if (i == 2)
                {

                    s = "WonCard2";

                }
                else if (i == 3)
                {

                    s = "WonCard2";

                }
                else if (i == 4)
                {

                    s = "WonCard2";

                }

                RuntimeAnimatorController anim = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                childAnimator.runtimeAnimatorController = anim;
                childAnimator.enabled = true;
                childAnimator.SetBool("flag1", true);



            }
        }
        Debug.Log(total_trick_count);

        Debug.Log(total_trick_count_temp);

        total_trick_count_temp = 0;


        int team1_count = p1.tricks_won + p3.tricks_won;
        int team2_count = p2.tricks_won + p4.tricks_won;

        if (turn == 1)
        {
            gp.tricks_won_count.text = (p1.tricks_won + p3.tricks_won).ToString() + "\n" + (p2.tricks_won + p4.tricks_won).ToString();

        }



    }

    /// <summary>
    /// Scores one finished trick for the seat flagged senior, checked 4 down to 1. The pending
    /// count rises by one and that seat's consecutive_sir by one while the others reset; at 2 the
    /// seat is credited with every pending trick. For example, seat 2 takes trick 1 (pending 1),
    /// seat 3 trick 2 (pending 2), and seat 3 trick 3, reaching 2 and gaining 3 tricks. If no seat
    /// is flagged, only the counts change and the table list is not cleared.
    /// </summary>
    public void FirstSurPange()
    {


        trick_count_won++;
        // Copied before any crediting, so SecondSur still knows how many tricks to animate after
        // trick_count_won is zeroed.
        total_trick_count_temp = trick_count_won;
        total_trick_count++;
        if (p4.isPlayerSenior)
        {
            Debug.Log(p4.consecutive_sir);

            p4.consecutive_sir = p4.consecutive_sir + 1;
            p1.consecutive_sir = 0;
            p2.consecutive_sir = 0;
            p3.consecutive_sir = 0;
            Debug.Log(CardsLogicNetwork.startPlayer);

            Debug.Log(total_trick_count_temp);

            // On the thirteenth trick a winner with a run of just one still collects everything
            // pending, so no tricks are left uncredited at the end.
            if (total_trick_count == 13 && p4.consecutive_sir == 1)
            {
                p4.tricks_won = p4.tricks_won + trick_count_won;
                trick_count_won = 0;
            }

            // Two tricks in a row by the same seat credits it with every pending trick and
            // restarts its run from 0.
            if (p4.consecutive_sir == 2)
            {
                consectiveP4 = true;
                p4.tricks_won = p4.tricks_won + trick_count_won;
                Debug.Log(p4.tricks_won);
                trick_count_won = 0;
                p4.consecutive_sir = 0;
            }

            Debug.Log(p4.consecutive_sir);

            // animateSur runs before the table list is cleared; it gathers cards from the scene,
            // not from on_table_cards.
            animateSur();
            on_table_cards.Clear();



        }
        else if (p3.isPlayerSenior)
        {
            Debug.Log(p3.consecutive_sir);

            p3.consecutive_sir = p3.consecutive_sir + 1;
            p1.consecutive_sir = 0;
            p2.consecutive_sir = 0;
            p4.consecutive_sir = 0;
            Debug.Log(CardsLogicNetwork.startPlayer);

            Debug.Log(total_trick_count_temp);

            if (total_trick_count == 13 && p3.consecutive_sir == 1)
            {
                p3.tricks_won = p3.tricks_won + trick_count_won;
                trick_count_won = 0;
            }

            if (p3.consecutive_sir == 2)
            {
                consectiveP3 = true;
                p3.tricks_won = p3.tricks_won + trick_count_won;
                Debug.Log(p3.tricks_won);
                trick_count_won = 0;
                p3.consecutive_sir = 0;
            }

            Debug.Log(p3.consecutive_sir);

            animateSur();
            on_table_cards.Clear();

        }
        else if (p2.isPlayerSenior)
        {
            Debug.Log(p2.consecutive_sir);

            p2.consecutive_sir = p2.consecutive_sir + 1;
            p1.consecutive_sir = 0;
            p3.consecutive_sir = 0;
            p4.consecutive_sir = 0;
            Debug.Log(CardsLogicNetwork.startPlayer);

            Debug.Log(total_trick_count_temp);

            if (total_trick_count == 13 && p2.consecutive_sir == 1)
            {
                p2.tricks_won = p2.tricks_won + trick_count_won;
                trick_count_won = 0;
            }

            if (p2.consecutive_sir == 2)
            {
                consectiveP2 = true;
                p2.tricks_won = p2.tricks_won + trick_count_won;
                Debug.Log(p2.tricks_won);
                trick_count_won = 0;
                p2.consecutive_sir = 0;
            }

            Debug.Log(p2.consecutive_sir);
            animateSur();
            on_table_cards.Clear();
        }

        else if (p1.isPlayerSenior)
        {
            Debug.Log(p1.consecutive_sir);

            p1.consecutive_sir = p1.consecutive_sir + 1;
            p3.consecutive_sir = 0;
            p2.consecutive_sir = 0;
            p4.consecutive_sir = 0;
            Debug.Log(CardsLogicNetwork.startPlayer);

            Debug.Log(total_trick_count_temp);

            if (total_trick_count == 13 && p1.consecutive_sir == 1)
            {
                p1.tricks_won = p1.tricks_won + trick_count_won;
                trick_count_won = 0;
            }

            if (p1.consecutive_sir == 2)
            {
                consectiveP1 = true;
                p1.tricks_won = p1.tricks_won + trick_count_won;
                Debug.Log(p1.tricks_won);
                trick_count_won = 0;
                p1.consecutive_sir = 0;
            }

            Debug.Log(p1.consecutive_sir);
            animateSur();
            on_table_cards.Clear();
        }
    }

    /// <summary>
    /// Returns whether p holds at least one card of the suit numbered 1 to 4, using the counts
    /// suitCardCalculator filled. Any other suit number returns false, and counts that were just
    /// zeroed also give false.
    /// </summary>
    public bool has_suit(Player p, int suit)
    {
        if (suit == 1 && p.ClubCount > 0)
        {
            return true;

        }
        else if(suit == 1 && p.ClubCount == 0)
        {
            return false; 
        }

        else if (suit == 2 && p.DiamondCount > 0)
        {
            return true;
        }
        else if (suit == 2 && p.DiamondCount == 0)
        {
            return false;
        }

        else if (suit == 3 && p.HeartCount > 0)
        {

            return true;
        }
        else if (suit == 3 && p.HeartCount == 0)
        {

            return false;
        }

        else if (suit == 4 && p.SpadesCount > 0)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Turns a card name's suit word into the suit number used by the led card. Only the exact
    /// words "Club", "Diamond", "Heart" and "Spades" match, with "Spades" plural; any other text
    /// returns 0.
    /// </summary>
    public int suitCheckerstringToInt(string suit)
    {
        int t = 0;
        //1- CLUB 2 - DIAMOND 3 -HEART 4- SPADES
        if (suit == "Club")
        {
            t = 1;
        }
        else if (suit == "Diamond")
        {
            t = 2;
        }
        else if (suit == "Heart")
        {
            t = 3;
        }
        else if (suit == "Spades")
        {
            t = 4;
        }

        return t;
    }

}
