/*
 * Runs the networked four-seat card table on each client: it builds a 52-card deck, shows a
 * two-minute lobby countdown until the room holds four players, then counts down the start and
 * drives the toss, the deal and the rung choice from Update. The client that owns p2(Clone) makes
 * every random draw (Toss1 for the toss, Toss for hands) and sends results out by Photon RPCs,
 * while other clients show the matching popups and apply received state through RungSelected,
 * resets and the othersrungN methods. Each card's status flag in _deck marks it as drawn, so later
 * draws skip it and reset knows which cards to return. Public statics carry the phase flags and
 * drawn cards, and some of them are exchanged with statics on CardChangingMul and GamePlay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

/// <summary>
/// One instance per client scene; Update acts as a state machine whose phase is picked by
/// startGameInMultiplayer, the room's player count, tossEnded and which seat object this client
/// owns.
/// </summary>
public class CardsLogicNetwork : MonoBehaviour
{
    /// <summary>
    /// Seat that follows the toss winner; Toss1 sets it with wrap-around (winner 4 gives 1), and
    /// the deal copies it into turn.
    /// </summary>
    public static int startPlayer;
    /// <summary>
    /// All 52 cards in index order, where index = (suit - 1) * 13 + number - 1; the status flag
    /// marks a card as drawn so Toss1 and Toss skip it and reset finds it.
    /// </summary>
    public List<Card> _deck = new List<Card>();
    public Text t;
    public Text popUpText1;
    public Text popUpText2;
    public Text popUpText3;
    public Image popUpImage1;
    public Image popUpImage2;
    public Image popUpImage3;
    public Image RungShow;
    public RectTransform t2;
    public GamePlay gameplayObj;
    public CardChangingMul cardChangeObj;
    public static bool tosstrue;
    /// <summary>
    /// False while the toss runs; Toss1 sets it when the drawn index is 12, 25, 38 or 51, which
    /// moves Update into the dealing branch.
    /// </summary>
    public static bool tossEnded;
    /// <summary>
    /// Gate for Toss1 on the p2 owner; Toss1 clears it, so there is one draw each time it is set
    /// true.
    /// </summary>
    public static bool changeTurn;
    public static int turn;
    public static int num1;
    public static int downanimatorDirectionHandler;
    public static int leftanimatorDirectionHandler;
    public static int upanimatorDirectionHandler;
    public static int rightanimatorDirectionHandler;
    public static string[] cardsName;
    /// <summary>
    /// Suit 1–4 chosen as rung; the same number doubles as the sprite resource name when the rung
    /// is shown.
    /// </summary>
    public static int selectedRung;
    /// <summary>
    /// Set by SelectRung; the p2 owner's Update branch clears it first and then picks Flip, Toss(5)
    /// or Toss(4), so each set is handled once.
    /// </summary>
    public static bool flagistan;
    /// <summary>
    /// Indices from the last Toss, sorted ascending over the drawn length; rungCallup scores them
    /// and the deal copies them into rungCards.
    /// </summary>
    public static int[] num = new int[5];
    public static bool startGameInMultiplayer;
    public Image[] rungCardss;
    /// <summary>
    /// Must be true, along with timer above 0.5, before the p2 owner resets the table and deals; it
    /// is cleared once the deal runs.
    /// </summary>
    public static bool controlU;
    /// <summary>
    /// Seconds spent waiting to deal; the deal fires once it passes 1 and it is then set back to 0.
    /// </summary>
    private float wait1 = 0f;
    private float timer = 0f;
    /// <summary>
    /// Clock for the current popup phase; Toss1 sets it back to 0 when the toss ends so the dealing
    /// popups start from zero.
    /// </summary>
    public float timerForPopup;
    /// <summary>
    /// Copy of the five cards dealt by the p2 owner, sent to others by Flip's RPC and shown face up
    /// by Flip or RungSelected.
    /// </summary>
    public int[] rungCards = new int[5];
    public Animator[] rungAnimator;
    public static bool rungCaller;
    public GameObject popUp;
    public GameObject[] popUpTextObj;
    public GameObject[] popUpImageObj;
    private int selectturn;
    /// <summary>
    /// Seat that won the toss on the p2 owner, shown in its dealing popup.
    /// </summary>
    private int yoTurn;
    /// <summary>
    /// Count of play-again presses seen by resetit; reaching 4 reloads the Rung scene.
    /// </summary>
    public int value = 0;
    public GameObject[] playAgainImages;

    public bool flag1 = true;
    public Image[] profiles;
    public Image[] profilesofPLayers;
    public Text[] pnameText;
    public GameObject img;
    public float connectionLostTimer = 0;
    /// <summary>
    /// Lobby seconds; the wait ends at 120.
    /// </summary>
    public float Timers = 0;
    /// <summary>
    /// Seconds since four players were present, used for the start countdown.
    /// </summary>
    public float startingGame = 0;
    private float value1;
    public GameObject popup;
    private string s;
    public GameObject youWon;
    public Image winner1, winner2, looser1, looser2;


    void Start()
    {
        youWon.SetActive(false);
        Timers = 0;
        startingGame = 0;
        connectionLostTimer = 0;
        FlipAnimation.isMultiPlayer = true;
        timerForPopup = 0;
        print(FB.IsLoggedIn);


        // The key is written just before it is read, so the branch below runs on every Start and
        // networking.create is called each time.
        PlayerPrefs.SetString("Scene", "Menu");
        if (PlayerPrefs.GetString("Scene") == "Menu")
        {
            networking net = GameObject.Find("TurnHandler").GetComponent<networking>();
            net.create();
        }

        selectturn = 0;

        startGameInMultiplayer = false;
        // A room already full at load starts the game at once; otherwise Update shows the lobby
        // countdown, and nothing in this class sets the flag later.
        if (PhotonNetwork.inRoom && (networking.currentRoom.playerCount == 4))
        {
            Debug.Log(startGameInMultiplayer);
			startGameInMultiplayer = true;
			img.SetActive(false);
        }



        // These statics keep their values across scene loads, so Start must clear what the
        // previous round left before the new one begins.
        Time.timeScale = 1;
        wait1 = 0;
        timer = 0;
        flag1 = true;
        // Popup slots 0, 1 and 2 hold the toss, dealing and waiting/countdown views that Update
        // switches between.
        popUpText1 = popUpTextObj[0].GetComponent<Text>();
        popUpText2 = popUpTextObj[1].GetComponent<Text>();
        popUpText3 = popUpTextObj[2].GetComponent<Text>();
        popUpImage1 = popUpImageObj[0].GetComponent<Image>();
        popUpImage2 = popUpImageObj[1].GetComponent<Image>();
        popUpImage3 = popUpImageObj[2].GetComponent<Image>();
        rungCaller = false;
        rightanimatorDirectionHandler = 1;
		leftanimatorDirectionHandler = 1;
		upanimatorDirectionHandler = 1;
		downanimatorDirectionHandler = 1;
		flagistan = false;
        controlU = false;
        changeTurn = true;       
		turn = 1;
        tosstrue = true;
        tossEnded = false;
        // Builds the deck suit by suit: suit 2, number 13 gets index (2 - 1) * 13 + 13 - 1 = 25,
        // one of the four indices that end the toss in Toss1.
        _deck.Clear();
        for (int i = 1; i <= 4; i++)
		{
			for (int j = 1; j <= 13; j++)
			{
				int index = ((i - 1) * 13 + j - 1);
				_deck.Add(new Card(i, j, false, index));
			}
        }
        Debug.Log("Deck size: " + _deck.Count);
        return;

    }

    // Update is called once per frame
    void Update()
    {
        // Lobby phase: Timers counts up and the popup shows 120 minus it as mm:ss; once that drops
        // below 0 the menu scene is loaded.
        if (!startGameInMultiplayer)
        {
            Timers = Timers + Time.deltaTime;
            value1 = Timers;
            value1 = 120 - value1;
            // Worked values: Timers 55 leaves 65, which takes the else branch, adds the leading
            // zero and shows 01:05; Timers 115 leaves 5 and shows 00:05. The int cast truncates,
            // so 5.9 shows as 05.
            if (value1 < 60)
            {
                if (value1 < 0)
                {
                    PhotonNetwork.LoadLevel("MenuScene");
                }
                s = "00:";
                if (value1 > -1 && value1 < 10)
                    s = s + "0";
                s = s + ((int)value1).ToString();
            }
            else
            {
                s = "01:";
                if (value1 > 59 && value1 < 70)
                    s = s + "0";
                value1 = value1 - 60;
                s = s + ((int)value1).ToString();

            }

            // Only the waiting slot is shown here; slot 0 is hidden so the toss view does not
            // overlap it.
            popUpText3.text = "Waiting For Players...\n" + s;
            popUpTextObj[0].SetActive(false);
            popUpTextObj[2].SetActive(true);
            popUpImageObj[0].SetActive(false);
            popUpImageObj[2].SetActive(true);

            popUp.SetActive(true);
        }
        if (startGameInMultiplayer)
        {
            if (PhotonNetwork.inRoom)
            {

                // While four players are present every client copies names and profile sprites
                // from the networking component each frame.
                if (networking.currentRoom.playerCount == 4)
                {
                    networking net = GameObject.Find("TurnHandler").GetComponent<networking>();
                    pnameText[0].text = net.playersName[0].text;
                    pnameText[1].text = net.playersName[1].text;
                    pnameText[2].text = net.playersName[2].text;
                    pnameText[3].text = net.playersName[3].text;
                    profilesofPLayers[0].sprite = profiles[0].sprite;
                    profilesofPLayers[1].sprite = profiles[1].sprite;
                    profilesofPLayers[2].sprite = profiles[2].sprite;
                    profilesofPLayers[3].sprite = profiles[3].sprite;

                    // Start countdown: value1 = 4 - startingGame, so during the first three
                    // seconds the text shows 3, 2 and 1 (startingGame 0.5 gives 3.5, truncated to
                    // 3).
                    startingGame += Time.deltaTime;
                    value1 = 4 - startingGame;
                    img.SetActive(false);
                    if (startingGame < 3)
                    {
                        popUpText3.text = "Starting Game in " + ((int)value1).ToString();

                        popUpTextObj[0].SetActive(false);
                        popUpTextObj[2].SetActive(true);
                        popUpImageObj[0].SetActive(false);
                        popUpImageObj[2].SetActive(true);
                    }
                    else
                    {
                        // Writes the local player's stored name into slot 0; the key follows the
                        // owned seat, name1 for p2 through name4 for p5.
                        networking net1 = GameObject.Find("TurnHandler").GetComponent<networking>();
                        if ((GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine))
                        {
                            string pname = PlayerPrefs.GetString("name1");
                            net1.playersName[0].text = pname;
                        }
                        else if ((GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine))
                        {
                            string pname = PlayerPrefs.GetString("name2");
                            net1.playersName[0].text = pname;
                        }
                        else if ((GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine))
                        {
                            string pname = PlayerPrefs.GetString("name3");
                            net1.playersName[0].text = pname;
                        }
                        else if ((GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine))
                        {
                            string pname = PlayerPrefs.GetString("name4");
                            net1.playersName[0].text = pname;
                        }

                        // Only the owner of p2(Clone) draws cards; it runs the toss, the deal and
                        // the rung follow-up, while other clients run the popup timing alone.
                        if ((GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine))
                        {
                            if (!tossEnded)
                            {
                                if (changeTurn == true)
                                {

                                    // The toss popup stays up for the first second; after that
                                    // timer counts and, once past 0.3 s, Toss1 draws while
                                    // changeTurn is set.
                                    timerForPopup = timerForPopup + Time.deltaTime;
                                    t.text = "Jack Piece";
                                    if (timerForPopup < 1f)
                                    {
                                        popUpText1.text = "Jack Piece";
                                        popUpTextObj[0].SetActive(true);
                                        popUpTextObj[1].SetActive(false);
                                        popUpTextObj[2].SetActive(false);
                                        popUpImageObj[0].SetActive(true);
                                        popUpImageObj[1].SetActive(false);
                                        popUpImageObj[2].SetActive(false);
                                        popUp.SetActive(true);
                                    }
                                    else
                                    {
                                        popUpTextObj[0].SetActive(false);
                                        popUpTextObj[1].SetActive(true);
                                        popUpImageObj[0].SetActive(false);
                                        popUpImageObj[1].SetActive(true);
                                        popUp.SetActive(false);
                                        timer = timer + Time.deltaTime;
                                    }
                                    if (timer > 0.3f)
                                        Toss1();
                                }
                            }
                            else
                            {
                                // Dealing phase: up to 1.5 s shows the dealer popup and holds
                                // timer at 0.5, up to 2.5 s shows the distributing text, then
                                // while GamePlay.gameStart is false the popup hides and timer
                                // grows past 0.5.
                                timerForPopup = timerForPopup + Time.deltaTime;
                                if (timerForPopup <= 1.5f)
                                {
                                    popUpText2.text = "Player " + yoTurn + " is Dealing";
                                    popUp.SetActive(true);
                                    timer = 0.5f;
                                }
                                else if (timerForPopup > 1.5f && timerForPopup < 2.5f)
                                {
                                    popUpText2.text = "Distributing Cards...";
                                    popUp.SetActive(true);
                                }
                                else if (GamePlay.gameStart == false)
                                {
                                    popUp.SetActive(false);
                                    timer = timer + Time.deltaTime;
                                }

                                // reset returns the drawn cards to the table; once wait1 passes 1
                                // second the deal runs: turn goes to startPlayer, the four
                                // direction handlers return to 1 and Toss(5) draws five unmarked
                                // cards.
                                if (timer > 0.5 && (controlU))
                                {
                                    StartCoroutine(reset());
                                    wait1 = wait1 + Time.deltaTime;
                                    if (wait1 > 1F)
                                    {

                                        controlU = false;
                                        turn = startPlayer;
                                        downanimatorDirectionHandler = 1;
                                        leftanimatorDirectionHandler = 1;
                                        upanimatorDirectionHandler = 1;
                                        rightanimatorDirectionHandler = 1;
                                        Toss(5);

                                        // Raises CardChangingMul's update flag for the new draw;
                                        // num already holds the five sorted indices, copied into
                                        // rungCards for Flip's RPC.
                                        CardChangingMul.controlUpdate = true;
                                        rungCards[0] = num[0];
                                        rungCards[1] = num[1];
                                        rungCards[2] = num[2];
                                        rungCards[3] = num[3];
                                        rungCards[4] = num[4];

                                        wait1 = 0;
                                    }
                                }
                                if (flagistan)
                                {
                                    flagistan = false;
                                    // With CardChangingMul.control at 2 and no rung called, Flip
                                    // shows or sends the dealt cards. Once a rung is called,
                                    // control below 5 draws five more and control 5–12 draws four,
                                    // because the < 5 test is checked first (3 gives Toss(5), 8
                                    // gives Toss(4)).
                                    if (CardChangingMul.control - 1 == 1 && !rungCaller)
                                    {
                                        StartCoroutine(Flip());
                                        Debug.Log("Yup");
                                    }
                                    else if ((CardChangingMul.control < 5) && rungCaller)
                                    {
                                        Toss(5);
                                        Debug.Log("Hello");
                                    }
                                    else if ((CardChangingMul.control < 13) && rungCaller)
                                    {
                                        Debug.Log("Hello12345");
                                        Toss(4);
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Other clients mirror the toss popup timing; timer counts here too,
                            // but they never draw.
                            if (!tossEnded)
                            {

                                timerForPopup = timerForPopup + Time.deltaTime;
                                Debug.Log(timerForPopup);
                                t.text = "Jack Piece";
                                if (timerForPopup < 1f)
                                {
                                    popUpText1.text = "Jack Piece";
                                    popUpTextObj[0].SetActive(true);
                                    popUpTextObj[1].SetActive(false);
                                    popUpTextObj[2].SetActive(false);
                                    popUpImageObj[0].SetActive(true);
                                    popUpImageObj[1].SetActive(false);
                                    popUpImageObj[2].SetActive(false);
                                    popUp.SetActive(true);
                                }
                                else
                                {
                                    popUpTextObj[0].SetActive(false);
                                    popUpTextObj[1].SetActive(true);
                                    popUpImageObj[0].SetActive(false);
                                    popUpImageObj[1].SetActive(true);
                                    popUp.SetActive(false);
                                    timer = timer + Time.deltaTime;
                                }

                            }
                            else
                            {
                                timerForPopup = timerForPopup + Time.deltaTime;
                                if (timerForPopup <= 1.5f)
                                {
                                    // This shows startPlayer, while the p2 owner shows yoTurn, the
                                    // seat that won its toss.
                                    popUpText2.text = "Player " + startPlayer + " is Dealing";
                                    popUp.SetActive(true);
                                    timer = 0.5f;
                                }
                                else if (timerForPopup > 1.5f && timerForPopup < 2.5f)
                                {
                                    popUpText2.text = "Distributing Cards...";
                                    popUp.SetActive(true);
                                }
                                else if (GamePlay.gameStart == false)
                                {
                                    popUp.SetActive(false);
                                    timer = timer + Time.deltaTime;
                                }

                            }
                        }
                    }
                }
                else
                {
                    // Result once the game has started but the room no longer holds four players.
                    // For the local seat, j counts whether its paired seat (p2 with p4, p3 with
                    // p5) is gone and c counts the missing seats of the other pair; on p5 with
                    // only p2 gone, c = 1 and j = 0, so saveStats(true) is recorded.
                    if((GameObject.Find("p5(Clone)") != null) &&  GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine) {
                        int c = 0;
                        int j = 0;
                        if (GameObject.Find("p2(Clone)") == null)
                        {
                            c++;
                        }

                        if (GameObject.Find("p3(Clone)") == null)
                        {
                            j++;
                        }
                        if (GameObject.Find("p4(Clone)") == null)
                        {
                            c++;
                        }
                        // Outcomes: other-pair seats gone with the pair intact is a win, only the
                        // paired seat gone is a loss, one from each pair is a draw with no stats
                        // saved, and c = 2 with j = 1 also counts as a win; c = 0 and j = 0 does
                        // nothing.
                        if (c == 1 && j == 0)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                        else if (c == 0 && j == 1)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(false);
                            Debug.Log("You have lost the game");
                        }
                        else if (c == 1 && j == 1)
                        {

                            youWon.SetActive(true);
                            Debug.Log("The game is a draw");
                        }
                        else if (c == 2 && j == 0)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                        else if (c == 2 && j == 1)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                    }
                    // Same rule for the p3 seat, whose paired seat is p5.
                    if((GameObject.Find("p3(Clone)") != null)  && GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine) {
                        int c = 0;
                        int j = 0;
                        if (GameObject.Find("p2(Clone)") == null)
                        {
                            c++;
                        }

                        if (GameObject.Find("p5(Clone)") == null)
                        {
                            j++;
                        }
                        if (GameObject.Find("p4(Clone)") == null)
                        {
                            c++;
                        }
                        if (c == 1 && j == 0)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                        else if (c == 0 && j == 1)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(false);
                            Debug.Log("You have lost the game");
                        }
                        else if (c == 1 && j == 1)
                        {

                            youWon.SetActive(true);
                            Debug.Log("The game is a draw");
                        }
                        else if (c == 2 && j == 0)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                        else if (c == 2 && j == 1)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                    }
                    // Same rule for the p4 seat, whose paired seat is p2.
                    if ((GameObject.Find("p4(Clone)") != null) &&  GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine) {
                        int c = 0;
                        int j = 0;
                        if (GameObject.Find("p3(Clone)") == null)
                        {
                            c++;
                        }
                        if (GameObject.Find("p2(Clone)") == null)
                        {
                            j++;
                        }
                        if (GameObject.Find("p5(Clone)") == null)
                        {
                            c++;
                        }
                        if (c == 1 && j == 0)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                        else if (c == 0 && j == 1)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(false);
                            Debug.Log("You have lost the game");
                        }
                        else if (c == 1 && j == 1)
                        {

                            youWon.SetActive(true);
                            Debug.Log("The game is a draw");
                        }
                        else if (c == 2 && j == 0)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                        else if (c == 2 && j == 1)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                    }
                    // Same rule for the p2 seat, whose paired seat is p4.
                    if(GameObject.Find("p2(Clone)") != null &&  GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine) {
                        int c = 0;
                        int j = 0;
                        if (GameObject.Find("p5(Clone)") == null)
                        {
                            c++;
                        }
                        if (GameObject.Find("p4(Clone)") == null)
                        {
                            j++;
                        }
                        if (GameObject.Find("p3(Clone)") == null)
                        {
                            c++;
                        }
                        if (c == 1 && j == 0)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                        else if (c == 0 && j == 1)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(false);
                            Debug.Log("You have lost the game");
                        }
                        else if (c == 1 && j == 1)
                        {

                            youWon.SetActive(true);
                            Debug.Log("The game is a draw");
                        }
                        else if (c == 2 && j == 0)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                        else if (c == 2 && j == 1)
                        {

                            youWon.SetActive(true);
                            GetComponent<GamePlay>().saveStats(true);
                            Debug.Log("You have won the game");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits about half a second (time grows by deltaTime / 0.5 until it passes 1), then shows the
    /// dealt cards. When startPlayer is not 1, the p2 owner sends rungCards and startPlayer to the
    /// other clients through the RungSelector RPC instead of showing them locally; when it is 1,
    /// this client sets selectturn to 1, loads each sprite by its tossPlay entry's name and starts
    /// rungAnimator[0].
    /// </summary>
    IEnumerator Flip()
    {

        float time = 0;
        while (time <= 1)
        {
            time += Time.deltaTime / .5f;
            yield return null;
        }
        Debug.Log("Nhe");

        // time is above 1 once the loop ends, so the check below always holds; the extra yield
        // only delays the display one frame.
        yield return null;
        if (time >= 1)
        {
            string frontName = null;
            if (startPlayer != 1)
            {
                Debug.Log("Nhe");
                photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                seatView.photonViewe = seatView.GetComponent<PhotonView>();
                Debug.Log(startPlayer);
                if (seatView.photonView.isMine)
                {
                    seatView.photonView.RPC("RungSelector", PhotonTargets.Others, rungCards, startPlayer);
                }
            }
            else
            {
                selectturn = 1;
                for (int i = 0; i < 5; i++)
                {
                    frontName = cardChangeObj.tossPlay[rungCards[i]].name;
                    Sprite cardFront = (Sprite)Resources.Load(frontName, typeof(Sprite));
                    rungCardss[i].sprite = cardFront;
                }
                rungAnimator[0].SetBool("rung", true);
            }

        }
    }

	 /// <summary>
	 /// Shows another seat's rung on the seat-1 client. cardValue is the calling seat, and its
	 /// animator slot is 4 minus (caller - local) mod 4: seat 2 uses slot 3, seat 3 slot 2, seat 4
	 /// slot 1. The rung number goes into selectedRung and names the sprite; a cardValue equal to 1
	 /// or outside 1–4 changes nothing.
	 /// </summary>
	 public void othersrung1(int rungnumber,int cardValue)
	 {
		 Debug.Log (cardValue);
		 if (cardValue == 2) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [3].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [3].SetBool ("rung", true);
		 } else if (cardValue == 3) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [2].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [2].SetBool ("rung", true);
		 } else if (cardValue == 4) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [1].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [1].SetBool ("rung", true);
		 }
	 }
	 /// <summary>
	 /// Seat-2 client version of the same mapping, slot = 4 - (caller - 2) mod 4: caller 1 uses
	 /// slot 1, caller 3 slot 3, caller 4 slot 2.
	 /// </summary>
	 public void othersrung2(int rungnumber,int cardValue)
	 {
		 Debug.Log (cardValue);
		 if (cardValue == 1) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [1].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [1].SetBool ("rung", true);
		 } else if (cardValue == 4) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [2].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [2].SetBool ("rung", true);
		 } else if (cardValue == 3) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [3].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [3].SetBool ("rung", true);
		 } 
	 }
	 /// <summary>
	 /// Seat-3 client version, slot = 4 - (caller - 3) mod 4: caller 1 uses slot 2, caller 2 slot
	 /// 1, caller 4 slot 3.
	 /// </summary>
	 public void othersrung3(int rungnumber,int cardValue)
	 {
		 Debug.Log (cardValue);
		 if (cardValue == 1) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [2].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [2].SetBool ("rung", true);
		 } else if (cardValue == 2) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [1].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [1].SetBool ("rung", true);
		 } else if (cardValue == 4) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [3].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [3].SetBool ("rung", true);
		 } 

	 }
	 /// <summary>
	 /// Seat-4 client version, slot = 4 - (caller - 4) mod 4: caller 1 uses slot 3, caller 2 slot
	 /// 2, caller 3 slot 1.
	 /// </summary>
	 public void othersrung4(int rungnumber,int cardValue)
	 {
		 Debug.Log (cardValue);
		 if (cardValue == 1) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [3].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [3].SetBool ("rung", true);
		 } else if (cardValue == 2) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [2].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [2].SetBool ("rung", true);
		 } else if (cardValue == 3) {
			 selectedRung = rungnumber;
			 Image img1 = GameObject.Find (rungAnimator [1].name).GetComponent<Image> ();
			 img1.color = new Color (255f, 255f, 255f, 255f);

			 Sprite cardFront = (Sprite)Resources.Load (selectedRung.ToString (), typeof(Sprite));
			 img1.sprite = cardFront;
			 rungAnimator [1].SetBool ("rung", true);
		 } 
	 }
    /// <summary>
    /// Receiving side of the dealt-card display, matching Flip's local branch: each of the five
    /// values must index cardChangeObj.tossPlay, whose entry names the sprite put into rungCardss;
    /// the sending turn is kept in selectturn and rungAnimator[0] starts.
    /// </summary>
    public void RungSelected(int[] rungCards, int turn)
    {
        string frontName = null;
        selectturn = turn;
        for (int i = 0; i < 5; i++)
        {
            frontName = cardChangeObj.tossPlay[rungCards[i]].name;
            Debug.Log(frontName);
            Sprite cardFront = (Sprite)Resources.Load(frontName, typeof(Sprite));
            rungCardss[i].sprite = cardFront;
        }
        rungAnimator[0].SetBool("rung", true);

    }
    /// <summary>
    /// Returns each drawn card to the table within one frame: marked _deck entries are unmarked and
    /// their GameObject found by name (suit 3, number 7 gives "Heart 7"). Each card is reparented
    /// under Tabletop at sibling index i, its animator cleared, its sprite set to the back and its
    /// anchors, offsets, scale and rotation copied from t2. The card name and index also go out
    /// through the resetCards RPC on p2(Clone), and resets holds the same per-card steps for a
    /// single card.
    /// </summary>
    IEnumerator reset()
    {


        for (int i = 0; i < 52; i++)
        {
            if (_deck[i].status)
            {
                _deck[i].status = false;

                string suitv = suitChecker(_deck[i].suit) + _deck[i].number;
                GameObject card = GameObject.Find(suitv);
                card.transform.SetParent(GameObject.Find("Tabletop").GetComponent<Transform>());
                // Sibling index i keeps the cards in deck order under Tabletop, and in Unity UI
                // that order sets which card draws on top.
                card.transform.SetSiblingIndex(i);
                Animator anm = card.GetComponent<Animator>();

                anm.SetBool("flag2", false);
                anm.SetBool("flag1", false);
                // The animator is disabled and its controller removed before the transform is
                // reset, so no flip animation writes over the rotation and scale set next.
                anm.enabled = false;
                anm.runtimeAnimatorController = null;
                card.transform.eulerAngles = new Vector3(0, 0, 0);
                card.transform.localScale = new Vector3(1, 1, 1);
                Image cardimg = card.GetComponent<Image>();
                cardimg.sprite = gameplayObj.backCard;
                RectTransform r = card.GetComponent<RectTransform>();
                r.anchorMax = t2.anchorMax;
                r.anchorMin = t2.anchorMin;
                r.transform.localScale = t2.transform.localScale;
                r.transform.eulerAngles = t2.transform.eulerAngles;
                r.offsetMin = new Vector2(t2.offsetMin.x, t2.offsetMin.y);
                r.offsetMax = new Vector2(t2.offsetMax.x, t2.offsetMax.y);

				photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
				seatView.photonViewe = seatView.GetComponent<PhotonView>();
				Debug.Log("photonsview4.photonView.isMine");
				seatView.photonView.RPC("resetCards", PhotonTargets.Others, suitv, i);
            }
        }
        yield return null;
    }
    /// <summary>
    /// Handles a play-again press: value counts it, playAgainImages[0] appears and the playagain
    /// RPC carries the local seat number (1 for p2 through 4 for p5) as a buffered RPC, so clients
    /// that join later still get it. When value reaches 4, the seat objects are kept across the
    /// load, the Rung scene loads, the indicators hide and NetworkBroadcast.Start runs on
    /// p2(Clone).
    /// </summary>
    public void resetit()
    {
        value++;
        Debug.Log(value);
        if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView> ().isMine) {
			playAgainImages[0].SetActive(true);
			photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
			seatView.photonViewe = seatView.GetComponent<PhotonView>();
			seatView.photonView.RPC("playagain", PhotonTargets.OthersBuffered, 1);
	    }
	    else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView> ().isMine) {
			playAgainImages[0].SetActive(true);
			photonsview seatView = GameObject.Find("p3(Clone)").GetComponent<photonsview>();
			seatView.photonViewe = seatView.GetComponent<PhotonView>();
			seatView.photonView.RPC("playagain", PhotonTargets.OthersBuffered, 2);
		} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView> ().isMine) {
			playAgainImages[0].SetActive(true);
			photonsview seatView = GameObject.Find("p4(Clone)").GetComponent<photonsview>();
			seatView.photonViewe = seatView.GetComponent<PhotonView>();
			seatView.photonView.RPC("playagain", PhotonTargets.OthersBuffered, 3);
		} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView> ().isMine) {
			playAgainImages[0].SetActive(true);
			photonsview seatView = GameObject.Find("p5(Clone)").GetComponent<photonsview>();
			seatView.photonViewe = seatView.GetComponent<PhotonView>();
			seatView.photonView.RPC("playagain", PhotonTargets.OthersBuffered, 4);
		}

        if (value == 4)
        {
            // Seat objects must be marked before LoadLevel, or the scene change destroys them
            // along with their PhotonViews.
            DontDestroyOnLoad(GameObject.Find("p2(Clone)"));
            DontDestroyOnLoad(GameObject.Find("p3(Clone)"));
            DontDestroyOnLoad(GameObject.Find("p4(Clone)"));
            DontDestroyOnLoad(GameObject.Find("p5(Clone)"));
             	PhotonNetwork.LoadLevel("Rung");
            playAgainImages[0].SetActive(false);
            playAgainImages[1].SetActive(false);
            playAgainImages[2].SetActive(false);
            playAgainImages[3].SetActive(false);
            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Start();
        }
    }
    /// <summary>
    /// Applies one card's reset received from another client; the steps match reset's loop body,
    /// but _deck status is not touched, so local marks stay as they were.
    /// </summary>
    public void resets(string suitv ,int i)
    {
       
        GameObject card = GameObject.Find(suitv);
        card.transform.parent = GameObject.Find("Tabletop").GetComponent<Transform>();
        card.transform.SetSiblingIndex(i);
        Animator anm = card.GetComponent<Animator>();

        anm.SetBool("flag2", false);
        anm.SetBool("flag1", false);
        anm.enabled = false;
        anm.runtimeAnimatorController = null;
        card.transform.eulerAngles = new Vector3(0, 0, 0);
        card.transform.localScale = new Vector3(1, 1, 1);
        Image cardimg = card.GetComponent<Image>();
        cardimg.sprite = gameplayObj.backCard;
        RectTransform r = card.GetComponent<RectTransform>();
        r.anchorMax = t2.anchorMax;
        r.anchorMin = t2.anchorMin;
        r.transform.localScale = t2.transform.localScale;
        r.transform.eulerAngles = t2.transform.eulerAngles;
        r.offsetMin = new Vector2(t2.offsetMin.x, t2.offsetMin.y);
        r.offsetMax = new Vector2(t2.offsetMax.x, t2.offsetMax.y);
    }
    /// <summary>
    /// Maps suit 1–4 to the name prefix of card GameObjects; the trailing space makes names such as
    /// "Club 12" once the number is appended, and any other value gives an empty prefix.
    /// </summary>
    private string suitChecker(int num)
    {
        string val = string.Empty;
        if (num == 1)
        {
            val = "Club ";

        }
        else if (num == 2)
        {
            val = "Diamond ";

        }
        else if (num == 3)
        {
            val = "Heart ";

        }
        else if (num == 4)
        {
            val = "Spades ";

        }
        return val;
    }

    /// <summary>
    /// One toss draw: picks a random unmarked index from 0 to 51 (the int Random.Range excludes 52)
    /// and marks it. An index of 12, 25, 38 or 51, the number-13 card of a suit, ends the toss:
    /// turn becomes yoTurn and startPlayer the next seat, wrapping 4 to 1, so turn 2 gives 3 and
    /// turn 4 gives 1. The redraw loop exits only on an unmarked card, so at least one must remain.
    /// </summary>
    void Toss1()
    {
        changeTurn = false;
        num1 = Random.Range(0, 52);
        while (_deck[num1].status)
            num1 = Random.Range(0, 52);
        if (num1 == 12 || num1 == 25 || num1 == 38 || num1 == 51)
        {
            Debug.Log("Player " + turn + " won toss");
            tossEnded = true;
            // Restarting timerForPopup starts the dealing popups in Update from zero.
            timerForPopup = 0;
            t.text = "Player " + turn + " is dealing";
            yoTurn = turn;
            startPlayer = turn;
            if (startPlayer == 4) startPlayer = 1;
            else startPlayer++;
        }
        else
        {
            _deck[num1].status = true;
        }
        _deck[num1].status = true;
        Debug.Log(num1 + "    " + turn);
        CardChangingMul.controlUpdate = true;
        return;
    }
    /// <summary>
    /// Scores the five cards in num by suit and picks the highest as selectedRung. Within each
    /// 13-index suit block the top index (number 13) adds 2, the next three add 1.5, the next three
    /// 0.9 and the lowest six 0.5; index 23 is diamond number 11 and adds 1.5.
    /// </summary>
    private void rungCallup()
    {
        float clubScore = 0;
        float diamondScore = 0;
        float heartScore = 0;
        float spadesScore = 0;
        for (int i = 0; i < 5; i++)
        {
            if (num[i] >= 0 && num[i] <= 12)
            {
                if (num[i] == 12)
                {
                    clubScore = clubScore + 2;
                }
                else if (num[i] >= 9 && num[i] <= 11)
                {
                    clubScore = clubScore + 1.5f;
                }
                else if (num[i] >= 6 && num[i] <= 8)
                {
                    clubScore = clubScore + 0.9f;
                }
                else
                {
                    clubScore = clubScore + 0.5f;
                }
            }
            else if (num[i] >= 13 && num[i] <= 25)
            {
                if (num[i] == 25)
                {
                    diamondScore = diamondScore + 2;
                }
                else if (num[i] >= 22 && num[i] <= 24)
                {
                    diamondScore = diamondScore + 1.5f;
                }
                else if (num[i] >= 19 && num[i] <= 21)
                {
                    diamondScore = diamondScore + 0.9f;
                }
                else
                {
                    diamondScore = diamondScore + 0.5f;
                }
            }
            else if (num[i] >= 26 && num[i] <= 38)
            {
                if (num[i] == 38)
                {
                    heartScore = heartScore + 2;
                }
                else if (num[i] >= 35 && num[i] <= 37)
                {
                    heartScore = heartScore + 1.5f;
                }
                else if (num[i] >= 32 && num[i] <= 34)
                {
                    heartScore = heartScore + 0.9f;
                }
                else
                {
                    heartScore = heartScore + 0.5f;
                }
            }
            else if (num[i] >= 39 && num[i] <= 51)
            {
                if (num[i] == 51)
                {
                    spadesScore = spadesScore + 2;
                }
                else if (num[i] >= 48 && num[i] <= 50)
                {
                    spadesScore = spadesScore + 1.5f;
                }
                else if (num[i] >= 45 && num[i] <= 47)
                {
                    spadesScore = spadesScore + 0.9f;
                }
                else
                {
                    spadesScore = spadesScore + 0.5f;
                }
            }
        }
        // Ties go to the higher suit, because each comparison uses >=. For example, num = {10, 12,
        // 40, 41, 51} gives clubScore = 1.5 + 2 = 3.5 and spadesScore = 0.5 + 0.5 + 2 = 3.0, so
        // suit 1 is chosen. If both totals were 3.5, suit 4 would win.
        float bestScore = clubScore;
        selectedRung = 1;
        if (diamondScore >= bestScore)
        {
            bestScore = diamondScore;
            selectedRung = 2;
        }
        if (heartScore >= bestScore)
        {
            bestScore = heartScore;
            selectedRung = 3;
        }
        if (spadesScore >= bestScore)
        {
            bestScore = spadesScore;
            selectedRung = 4;
        }
        // Appends the four totals and the chosen suit to the status text.
        t.text += "   " + clubScore + "    " + diamondScore + "    " + heartScore + "    " + spadesScore + "    " + selectedRung;
    }
    /// <summary>
    /// Draws size distinct unmarked cards into num[0..size-1], marking each in _deck, then sorts
    /// that prefix; size must not exceed 5, the length of num. With size 4, num[4] keeps its
    /// previous value and still appears in the text and log.
    /// </summary>
    void Toss(int size)
    {
        
        for (int i = 0; i < size; i++)
        {
            num[i] = Random.Range(0, 52);
            while (_deck[num[i]].status)
                num[i] = Random.Range(0, 52);
            _deck[num[i]].status = true;
        }
        // InsertionSorting sorts in place and returns the same array, so num stays the same array
        // object.
        num = InsertionSorting(num, size);
        t.text = num[0] + "," + num[1] + "," + num[2] + "," + num[3] + "," + num[4];
        tosstrue = false;
        Debug.Log(num[0] + "," + num[1] + "," + num[2] + "," + num[3] + "," + num[4]);
    }
    /// <summary>
    /// Called with a suit 1–4 when the local player picks the rung: it stores the suit, shows the
    /// sprite of that number in RungShow and hides Hand 4. It then sets rungCaller and flagistan
    /// for the p2 owner's Update branch and sends RungAnotherAnimator with the suit and the local
    /// seat number (1 for p2 through 4 for p5). A value outside 1–4 leaves selectedRung and the
    /// display unchanged but still sends the RPC.
    /// </summary>
    public void SelectRung(int i)
    {
        GameObject hand4 = GameObject.Find("Hand 4");
        if (i == 1)
        {
            selectedRung = 1;
            RungShow.color = new Color(255, 255, 255, 255);
            Sprite card = (Sprite)Resources.Load("1", typeof(Sprite));
            RungShow.sprite = card;
            hand4.SetActive(false);
        }
        else if (i == 2)
        {
            selectedRung = 2;
            RungShow.color = new Color(255, 255, 255, 255);
            Sprite card = (Sprite)Resources.Load("2", typeof(Sprite));
            RungShow.sprite = card;
            hand4.SetActive(false);
        }
        else if (i == 3)
        {
            selectedRung = 3;
            RungShow.color = new Color(255, 255, 255, 255);
            Sprite card = (Sprite)Resources.Load("3", typeof(Sprite));
            RungShow.sprite = card;
            hand4.SetActive(false);
        }
        else if (i == 4)
        {
            selectedRung = 4;
            RungShow.color = new Color(255, 255, 255, 255);
            Sprite card = (Sprite)Resources.Load("4", typeof(Sprite));
            RungShow.sprite = card;
            hand4.SetActive(false);
        }
        Debug.Log(selectedRung);
        rungCaller = true;
        flagistan = true;
        // rungCaller was set just above, so this block always runs.
        if (rungCaller)
        {
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView> ().isMine) {
				Debug.Log("photonsview4.photonView.isMine");
				GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().RPC("RungAnotherAnimator",PhotonTargets.Others,selectedRung, 1);
			} else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView> ().isMine) {
				Debug.Log("photonsview4.photonView.isMine");
				GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().RPC("RungAnotherAnimator",PhotonTargets.Others,selectedRung,2);
			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView> ().isMine) {
				Debug.Log("photonsview4.photonView.isMine");
				GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().RPC("RungAnotherAnimator",PhotonTargets.Others,selectedRung,3);
			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView> ().isMine) {
				Debug.Log("photonsview4.photonView.isMine");
				GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().RPC("RungAnotherAnimator",PhotonTargets.Others,selectedRung,4);
			}
        }

    }
    /// <summary>
    /// Sorts the first size entries ascending in place and returns the same array; entries past
    /// size are untouched. Each element is swapped left until its left neighbour is not larger, so
    /// {30, 4, 17, 4, 9} becomes {4, 4, 9, 17, 30}; equal values keep their order since only a
    /// strictly larger neighbour is swapped.
    /// </summary>
    private int[] InsertionSorting(int[] num, int size)
    {
        for (int i = 1; i < size; i++)
        {
            int j = i;
            while (j > 0)
            {
                if (num[j - 1] > num[j])
                {
                    int temp = num[j - 1];
                    num[j - 1] = num[j];
                    num[j] = temp;
                    j = j - 1;
                }
                else
                    break;
            }
        }
        return num;
    }
}
