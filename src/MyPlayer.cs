/*
 * Handles clicks on a card in the local hand for a four-seat trick game, both offline against the
 * static CardsLogic state and online through the NetworkBroadcast component on "p2(Clone)". A card
 * is played in two clicks. The first click raises it 20 units and records its name under the
 * PlayerPrefs keys FirstClick and NameOfThisObject. A click on another card moves that mark, and a
 * second click on the raised card plays it. A play moves the card to Tabletop, removes it from the
 * seat's hand through ThrowCard, decides which seat is winning the trick with
 * CheckSeniorOverNetwork and checkSenior, advances turn and Player_To_Start, and tells other
 * clients through the OnePlayerAnimation RPC. Timer runs the same online play path for a card
 * taken from Hand without a click, and when turn reaches 5 the trick ends and the lead passes to
 * the winning seat, at once and again two seconds later in ReturnLeadToWinner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;



/// <summary>
/// Attached to each card object in the hand. The selection state lives in PlayerPrefs, so all cards
/// share one selection, and raising a new card lowers the one raised before.
/// </summary>
public class MyPlayer : MonoBehaviour,IPointerClickHandler {
    
    /// <summary>
    /// Reassigned from the card's own AudioSource on every play, so any value set in the inspector
    /// is replaced and every card object needs an AudioSource.
    /// </summary>
    public AudioSource audioSource;
    public Transform parentToReturnTo;

    /// <summary>
    /// Supplies map_gameObject_to_card, getMinimumCountSuit and the playCard clip, and offline also
    /// table_thrown_cards_list, myTurn, enableTurn and surFlag. Nothing here looks it up, so it
    /// must be assigned in the inspector.
    /// </summary>
    public GamePlay gamePlayObj;
    // Use this for initialization
    void Start () {

        // Each card instance runs Start, so every one rewrites these shared keys. FirstClick 0
        // means no card is currently raised.
        PlayerPrefs.SetInt("turn", 1);
        PlayerPrefs.SetInt("FirstClick", 0);

    }

  
    

        /// <summary>
        /// Unity's EventSystem calls this for a click on the card's UI object. The static
        /// FlipAnimation.isMultiPlayer chooses between the networked path and the offline
        /// CardsLogic path.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
    {
        if (FlipAnimation.isMultiPlayer)
        {
            Debug.Log(GamePlay.t.position);



            // Snapshot of the isPlayerSenior flags of seats p1 to p4, in that order, sent with the
            // RPC so the other clients learn who is winning the trick.
            bool[] arr = new bool[4] {false,false,false,false};
            // First click with nothing raised: the card's world position moves up 20 units and its
            // name is stored. Nothing is played yet.
            if (PlayerPrefs.GetInt("FirstClick") == 0)
            {
                // Clears nextStart, which the end of a trick sets back to true.
                GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().nextStart = false;
                RectTransform rectTransform = this.GetComponent<RectTransform>();
                rectTransform.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 20, this.transform.position.z);
                PlayerPrefs.SetInt("FirstClick", 1);
                PlayerPrefs.SetString("NameOfThisObject", this.name);
                Debug.Log(this.name);
            }
            else
            if (PlayerPrefs.GetInt("FirstClick") == 1 && PlayerPrefs.GetString("NameOfThisObject") == this.name)
            {

                // A second click on the raised card plays it. Before the card moves, the static
                // clicked flag is set and this client's first timer slider is hidden.
                NetworkBroadcast.clicked = true;
                GamePlay gp = GameObject.Find("TurnHandler").GetComponent<GamePlay>();
                gp.timersSlider[0].transform.gameObject.SetActive(false);

                

                // The chain stops at the first of the views p2(Clone) to p5(Clone) that this
                // client owns, and sends DisableSlider with seat number 1 to 4 to match. With
                // OthersBuffered, Photon keeps the call for clients that join later.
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


                


                // The card leaves Hand for Tabletop here. ThrowCard then moves it onto the
                // position of the static GamePlay.t.
                this.transform.SetParent(GameObject.Find("Tabletop").GetComponent<Transform>());
                
                // id starts as the card id mapped from the object's name. ThrowCard replaces it
                // with the card's position in the seat's hand, and that position is what the RPC
                // carries.
                int id = gamePlayObj.map_gameObject_to_card(this.name);

                NetworkBroadcast networkObj = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                // Started as a coroutine on this component, so its work on the Hand's children can
                // run over later frames while this method continues.
                StartCoroutine(networkObj.MakeChildFalse(GameObject.Find("Hand").transform));

                Debug.Log("photonsview4.photonView.isMine");
                Debug.Log(GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start);

                // Player_To_Start names the seat whose card this is, 1 to 4. Each branch throws
                // from that seat's hand and increments turn. It then checks ownership on the view
                // of the object one number higher: seat 1 uses p2(Clone), seat 2 p3(Clone), seat 3
                // p4(Clone) and seat 4 p5(Clone).
                if (networkObj.Player_To_Start == 1)
                {
                    
                    // ThrowCard runs while Player_To_Start is still 1, and CheckSeniorOverNetwork
                    // reads that value to know whose card it is judging.
                    id = ThrowCard(ref networkObj.p1, id);
                        Debug.Log("cardIndex   " + id);
                        // turn is incremented on every client that runs this, owner or not. After
                        // the increment, 5 means the fourth card of the trick has just been
                        // played.
                        GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn++;
                        photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                        // Stores the seat object's PhotonView in photonViewe before the isMine
                        // test below reads photonView.
                        seatView.photonViewe = seatView.GetComponent<PhotonView>();

                        // Only the owner of this seat view advances Player_To_Start, here from 1
                        // to 2, and broadcasts. start and turn are read after the change, so the
                        // RPC carries the next seat and the new turn count.
                        if (seatView.photonView.isMine)
                        {
                            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start = 2;
                            int start = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start;
                            int turn = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn;
                            // On the fourth card, ReturnLeadToWinner waits and then returns the lead to
                            // the winner. The argument is the seat that just played.
                            if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 5)
                            {
                                StartCoroutine(ReturnLeadToWinner(1));
                            }
                        arr[0] = networkObj.p1.isPlayerSenior;
                        arr[1] = networkObj.p2.isPlayerSenior;
                        arr[2] = networkObj.p3.isPlayerSenior;
                        arr[3] = networkObj.p4.isPlayerSenior;

                        Debug.Log(arr[0] + "    " + arr[1] + "    " + arr[2] + "    " + arr[3]);
                        Debug.Log("photonsview4.photonView.isMine");
                            // PhotonTargets.Others is used because the sender has already applied
                            // the play locally. The arguments are the seat object name, the hand
                            // position, the card object name, the next seat, turn and the
                            // seniority flags.
                            seatView.photonView.RPC("OnePlayerAnimation", PhotonTargets.Others, "p2", id, this.name, start, turn,arr);


                        }
                }
                else if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start == 2)
                {
                   // The same steps for seat 2: its hand is networkObj.p2, its view is on
                   // p3(Clone), and the next seat is 3.
                   id = ThrowCard(ref networkObj.p2,id);
                        Debug.Log("cardIndex   " + id);
                        GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn++;
                        photonsview seatView = GameObject.Find("p3(Clone)").GetComponent<photonsview>();
                        seatView.photonViewe = seatView.GetComponent<PhotonView>();

                        if (seatView.photonView.isMine)
                        {
                            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start = 3;
                            int start = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start;
                            int turn = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn;
                            if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 5)
                            {
                                StartCoroutine(ReturnLeadToWinner(2));
                            }
                        arr[0] = networkObj.p1.isPlayerSenior;
                        arr[1] = networkObj.p2.isPlayerSenior;
                        arr[2] = networkObj.p3.isPlayerSenior;
                        arr[3] = networkObj.p4.isPlayerSenior;

                        Debug.Log(arr[0] + "    " + arr[1] + "    " + arr[2] + "    " + arr[3]);

                        Debug.Log("photonsview4.photonView.isMine");
                            seatView.photonView.RPC("OnePlayerAnimation", PhotonTargets.Others, "p3", id, this.name, start, turn, arr);

                        }
                }
                else if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start == 3)
                {
                   // Seat 3: hand networkObj.p3, view on p4(Clone), next seat 4.
                   id = ThrowCard(ref networkObj.p3,id);
                        Debug.Log("cardIndex   " + id);
                        GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn++;
                        photonsview seatView = GameObject.Find("p4(Clone)").GetComponent<photonsview>();
                        seatView.photonViewe = seatView.GetComponent<PhotonView>();

                        if (seatView.photonView.isMine)
                        {
                            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start = 4;
                            int start = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start;
                            int turn = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn;
                            if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 5)
                            {
                                StartCoroutine(ReturnLeadToWinner(3));
                            }
                        arr[0] = networkObj.p1.isPlayerSenior;
                        arr[1] = networkObj.p2.isPlayerSenior;
                        arr[2] = networkObj.p3.isPlayerSenior;
                        arr[3] = networkObj.p4.isPlayerSenior;

                        Debug.Log(arr[0] + "    " + arr[1] + "    " + arr[2] + "    " + arr[3]);

                        Debug.Log("photonsview4.photonView.isMine");
                            seatView.photonView.RPC("OnePlayerAnimation", PhotonTargets.Others, "p4", id, this.name, start, turn, arr);
                        }
                }
                else if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start == 4)
                {
                    // Seat 4 wraps the order: its view is on p5(Clone) and Player_To_Start goes
                    // back to 1.
                    id = ThrowCard(ref networkObj.p4,id);
                        Debug.Log("cardIndex   " + id);
                        GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn++;
                        photonsview seatView = GameObject.Find("p5(Clone)").GetComponent<photonsview>();
                        seatView.photonViewe = seatView.GetComponent<PhotonView>();

                        if (seatView.photonView.isMine)
                        {
                            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start = 1;
                            int start = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start;
                            int turn = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn;
                            Debug.Log(turn);
                            if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 5)
                            {
                                StartCoroutine(ReturnLeadToWinner(4));
                            }

                        arr[0] = networkObj.p1.isPlayerSenior;
                        arr[1] = networkObj.p2.isPlayerSenior;
                        arr[2] = networkObj.p3.isPlayerSenior;
                        arr[3] = networkObj.p4.isPlayerSenior;
                        Debug.Log(arr[0] + "    " + arr[1] + "    " + arr[2] + "    " + arr[3]);
                        Debug.Log("photonsview4.photonView.isMine");
                            seatView.photonView.RPC("OnePlayerAnimation", PhotonTargets.Others, "p5", id, this.name, start, turn,arr);
                        }
                    
                }


                // Once a trick is complete, the next leader is taken from seniorSeat() and turn
                // restarts at 1.
                NetworkBroadcast networkBroad = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                // This runs in the same frame as the branch above, so it happens before
                // ReturnLeadToWinner resumes. That coroutine has only run up to its two-second
                // wait, and it may set Player_To_Start again later.
                if (networkBroad.turn == 5)
                {
                    // nextStart returns to true at the end of every trick. A first click on a card
                    // sets it false again.
                    networkBroad.nextStart = true;

                    networkBroad.Player_To_Start = networkBroad.seniorSeat();
                    networkBroad.turn = 1;



                }
            }


            else if (PlayerPrefs.GetInt("FirstClick") == 1 && PlayerPrefs.GetString("NameOfThisObject") != this.name)
            {
                // A click on a different card while one is raised: the earlier card, found by its
                // stored name, drops 20 units and this card rises in its place. Because the lookup
                // uses GameObject.Find by name, card object names must be unique among active
                // objects.
                GameObject parent1 = GameObject.Find(PlayerPrefs.GetString("NameOfThisObject"));
                RectTransform rectTransform1 = parent1.GetComponent<RectTransform>();
                rectTransform1.transform.position = new Vector3(parent1.transform.position.x, parent1.transform.position.y -20, parent1.transform.position.z);
                RectTransform rectTransform = this.GetComponent<RectTransform>();
                rectTransform.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 20, this.transform.position.z);
                PlayerPrefs.SetInt("FirstClick", 1);
                PlayerPrefs.SetString("NameOfThisObject", this.name);
                Debug.Log(this.name);
            }







        }

        else
        {


            Debug.Log(GamePlay.t.position);
            // Offline, the local player is seat 1 of CardsLogic. Clicks do anything only while
            // startPlayer is 1 and are otherwise ignored.
            if (CardsLogic.startPlayer == 1)
            {


                // The same raise-and-remember step as online, without touching NetworkBroadcast.
                if (PlayerPrefs.GetInt("FirstClick") == 0)
                {
                    RectTransform rectTransform = this.GetComponent<RectTransform>();
                    Debug.Log(rectTransform.transform.position);
                    rectTransform.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 20, this.transform.position.z);
                    Debug.Log(rectTransform.transform.position);

                    PlayerPrefs.SetInt("FirstClick", 1);
                    PlayerPrefs.SetString("NameOfThisObject", this.name);
                    Debug.Log(this.name);
                }
                else if (PlayerPrefs.GetInt("FirstClick") == 1 && PlayerPrefs.GetString("NameOfThisObject") == this.name)
                {
                    this.transform.SetParent(GameObject.Find("Tabletop").GetComponent<Transform>());


                    int id = gamePlayObj.map_gameObject_to_card(this.name);
                    // i is declared outside the loop because RemoveAt uses it later as the played
                    // card's position. The card is expected to be in CardsLogic.p1.cards.
                    int i = 0;
                    for (i = 0; i < CardsLogic.p1.cards.Count; i++)
                    {
                        if (id == CardsLogic.p1.cards[i].index)
                        {
                            // Appends a copy to table_thrown_cards_list, so in this path the
                            // list's last entry is the card just played.
                            gamePlayObj.table_thrown_cards_list.Add(new Card(CardsLogic.p1.cards[i].suit, CardsLogic.p1.cards[i].number, true, CardsLogic.p1.cards[i].index));
                            break;

                        }
                    }

                    // When myTurn is 0, this card opens the trick and seat 1 becomes senior
                    // without any comparison.
                    if (gamePlayObj.myTurn == 0)
                    {
                        CardsLogic.p1.isPlayerSenior = true;
                    }
                    else
                    {
                        // Seat 1's suit counts and least-held suit are refreshed before the card
                        // is judged. The counts are zeroed again after the play.
                        CardsLogic.p1.suitCardCalculator();
                        CardsLogic.p1.leastSuitNo = gamePlayObj.getMinimumCountSuit(CardsLogic.p1);
                        // The card to beat belongs to the current senior seat, found by how far
                        // back it lies in the list: seat 4 at Count-2, seat 3 at Count-3, seat 2
                        // at Count-4. For example, with four entries and seat 2 senior, the card
                        // at index 3 is compared with index 0.
                        if (CardsLogic.p4.isPlayerSenior)
                        {
                            Debug.Log("Player 4 senior tha");
                            checkSenior(gamePlayObj.table_thrown_cards_list[gamePlayObj.table_thrown_cards_list.Count - 1], gamePlayObj.table_thrown_cards_list[gamePlayObj.table_thrown_cards_list.Count - 2]);
                        }

                        else if (CardsLogic.p3.isPlayerSenior)
                        {
                            Debug.Log("Player 3 senior tha");
                            checkSenior(gamePlayObj.table_thrown_cards_list[gamePlayObj.table_thrown_cards_list.Count - 1], gamePlayObj.table_thrown_cards_list[gamePlayObj.table_thrown_cards_list.Count - 3]);
                        }

                        else if (CardsLogic.p2.isPlayerSenior)
                        {
                            Debug.Log("Player 2 senior tha");
                            checkSenior(gamePlayObj.table_thrown_cards_list[gamePlayObj.table_thrown_cards_list.Count - 1], gamePlayObj.table_thrown_cards_list[gamePlayObj.table_thrown_cards_list.Count - 4]);
                        }
                        Debug.Log(CardsLogic.p1.isPlayerSenior);
                        // Offline, checkSenior can only set this flag to true. When it is true,
                        // the other three flags are cleared so exactly one seat stays senior.
                        if (CardsLogic.p1.isPlayerSenior)
                        {
                            Debug.Log("Main Player 1 Senior hn");
                            CardsLogic.p4.isPlayerSenior = false;
                            CardsLogic.p3.isPlayerSenior = false;
                            CardsLogic.p2.isPlayerSenior = false;
                        }
                    }
                    // Removal uses i from the search loop, so the hand list must not change
                    // between that loop and this call.
                    CardsLogic.p1.cards.RemoveAt(i);

                    Debug.Log(CardsLogic.p1.cards.Count);
                    // The played card is moved onto the position of the static GamePlay.t
                    // transform.
                    this.transform.position = GamePlay.t.position;

                    audioSource = this.GetComponent<AudioSource>();
                    audioSource.PlayOneShot(gamePlayObj.playCard);


                    // Clearing FirstClick lets the next click on any card start a new selection.
                    PlayerPrefs.SetInt("FirstClick", 0);

                    // Seat 1's suit counts are zeroed so the next suitCardCalculator call starts
                    // from zero.
                    CardsLogic.p1.ClubCount = 0;
                    CardsLogic.p1.DiamondCount = 0;
                    CardsLogic.p1.HeartCount = 0;
                    CardsLogic.p1.SpadesCount = 0;


                    // myTurn counts seat 1's play. Unless it reaches 4, the turn passes to seat 2
                    // through startPlayer and enableTurn. At 4, startPlayer stays 1 and nothing is
                    // handed on here.
                    gamePlayObj.myTurn += 1;
                    if (gamePlayObj.myTurn != 4)
                    {

                        CardsLogic.startPlayer = 2;
                        gamePlayObj.enableTurn();
                    }
                    // surFlag is set after every offline play, whether or not the turn was handed
                    // on.
                    gamePlayObj.surFlag = true;
                }
                else if (PlayerPrefs.GetInt("FirstClick") == 1 && PlayerPrefs.GetString("NameOfThisObject") != this.name)
                {
                    // Same as online: the earlier raised card drops 20 units and this one rises
                    // and becomes the stored selection.
                    GameObject parent1 = GameObject.Find(PlayerPrefs.GetString("NameOfThisObject"));
                    RectTransform rectTransform1 = parent1.GetComponent<RectTransform>();
                    rectTransform1.transform.position = new Vector3(parent1.transform.position.x, parent1.transform.position.y - 20, parent1.transform.position.z);
                    RectTransform rectTransform = this.GetComponent<RectTransform>();
                    rectTransform.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 20, this.transform.position.z);
                    PlayerPrefs.SetInt("FirstClick", 1);
                    PlayerPrefs.SetString("NameOfThisObject", this.name);
                    Debug.Log(this.name);
                }

            }
        }

    }


    /// <summary>
    /// Removes the card whose index equals cardIndex from seat p's hand and records a copy in
    /// on_table_cards, then updates seniority. On turn 1 the seat simply becomes senior; otherwise
    /// CheckSeniorOverNetwork judges the card for the seat in Player_To_Start, which callers leave
    /// unchanged until this returns. It also moves this card object to GamePlay.t, plays the sound,
    /// clears FirstClick and zeroes p's suit counts. It returns the card's position in p.cards
    /// before removal, not its index, and p is passed by ref so the NetworkBroadcast seat field
    /// itself is used.
    /// </summary>
    private int ThrowCard(ref Player p ,int cardIndex)
    {
        // i outlives the loop and marks the matching card for both RemoveAt and the return value.
        // The card is expected to be in p.cards.
        int i = 0;
      
            NetworkBroadcast networkObj = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
            Debug.Log(p.cards.Count);
            for (i = 0; i < p.cards.Count; i++)
            {
                Debug.Log(p.cards[i].index);
                Debug.Log(cardIndex);
                if (cardIndex == p.cards[i].index)
                {
                    // on_table_cards grows by one entry per play, so its last entry is the card
                    // just thrown, which CheckSeniorOverNetwork reads at Count-1.
                    networkObj.on_table_cards.Add(new Card(p.cards[i].suit, p.cards[i].number, true, p.cards[i].index));
                    Debug.Log(GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn);
                    break;

                }
            }

            Debug.Log(GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn);
            // The caller increments turn only after this returns, so turn 1 here means this is the
            // lead card of the trick.
            if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 1)
            {
                p.isPlayerSenior = true;
            }
            else
            {
                CheckSeniorOverNetwork();
            }
            Debug.Log("photonsview4.photonView.isMine");
            p.cards.RemoveAt(i);
        Debug.Log(p.cards.Count);
            Debug.Log("photonsview4.photonView.isMine");




            this.transform.position = GamePlay.t.position;

            audioSource = this.GetComponent<AudioSource>();
            audioSource.PlayOneShot(gamePlayObj.playCard);


            PlayerPrefs.SetInt("FirstClick", 0);
            // turn still holds the value from before the increment, so 4 means the fourth card.
            // FirstSurPange runs before the caller sees turn 5.
            if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 4)
            {
                networkObj.FirstSurPange();
            }
            // The counts are zeroed so the next suitCardCalculator call for this seat starts from
            // zero.
            p.ClubCount = 0;
            p.DiamondCount = 0;
            p.HeartCount = 0;
            p.SpadesCount = 0;

        // Example: if the thrown card was third in a seven-card hand, 2 is returned and sent as
        // the position, and the hand shrinks to six.
        return i;
    }

    /// <summary>
    /// Plays a card for the current seat without a click, using the same per-seat steps as a manual
    /// online play. It does not set the clicked flag, hide the timer slider or send DisableSlider.
    /// </summary>
    public void Timer()
    {
        bool[] arr = new bool[4] { false, false, false, false };
        NetworkBroadcast networkObj = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
        Transform myHand;
        // id is first a child position in Hand, then the card id from that child's name, and
        // finally the hand position returned by ThrowCard.
        int id = 0;
        if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 1)
        {
            Transform t = GameObject.Find("Hand").transform;
            // On turn 1 the first child is taken, so Hand must have at least one child. Otherwise
            // returnIndex() must be below Hand's child count.
            myHand = t.GetChild(0);
        }
        else
        {
            id = networkObj.returnIndex();

            Transform t = GameObject.Find("Hand").transform;
            myHand = t.GetChild(id);
        }

        // The chosen child leaves Hand for Tabletop before its card is looked up by name.
        myHand.SetParent(GameObject.Find("Tabletop").GetComponent<Transform>());
        Debug.Log(myHand.gameObject.name);
        id = gamePlayObj.map_gameObject_to_card(myHand.gameObject.name);
        StartCoroutine(networkObj.MakeChildFalse(GameObject.Find("Hand").transform));

        Debug.Log("photonsview4.photonView.isMine");
        Debug.Log(GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start);

        // The same seat dispatch as a manual play: seat 1 uses p1 and p2(Clone), seat 2 p2 and
        // p3(Clone), and so on. Only the view's owner advances Player_To_Start and sends
        // OnePlayerAnimation.
        if (networkObj.Player_To_Start == 1)
        {

            id = ThrowCard(ref networkObj.p1, id);
            Debug.Log("cardIndex   " + id);
            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn++;
            photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
            seatView.photonViewe = seatView.GetComponent<PhotonView>();

            if (seatView.photonView.isMine)
            {
                GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start = 2;
                int start = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start;
                int turn = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn;
                if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 5)
                {
                    // Starts the two-second ReturnLeadToWinner with the seat that just played. The
                    // turn reset at the end of this method happens first.
                    StartCoroutine(ReturnLeadToWinner(1));
                }
                arr[0] = networkObj.p1.isPlayerSenior;
                arr[1] = networkObj.p2.isPlayerSenior;
                arr[2] = networkObj.p3.isPlayerSenior;
                arr[3] = networkObj.p4.isPlayerSenior;

                Debug.Log(arr[0] + "    " + arr[1] + "    " + arr[2] + "    " + arr[3]);
                Debug.Log("photonsview4.photonView.isMine");
                seatView.photonView.RPC("OnePlayerAnimation", PhotonTargets.Others, "p2", id, this.name, start, turn, arr);


            }
        }
        else if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start == 2)
        {
            // Suit counts are recomputed before ThrowCard here. CheckSeniorOverNetwork
            // resets and recomputes them again when turn is above 1.
            networkObj.p2.suitCardCalculator();
            id = ThrowCard(ref networkObj.p2, id);
            Debug.Log("cardIndex   " + id);
            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn++;
            photonsview seatView = GameObject.Find("p3(Clone)").GetComponent<photonsview>();
            seatView.photonViewe = seatView.GetComponent<PhotonView>();

            if (seatView.photonView.isMine)
            {
                GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start = 3;
                int start = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start;
                int turn = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn;
                if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 5)
                {
                    StartCoroutine(ReturnLeadToWinner(2));
                }
                arr[0] = networkObj.p1.isPlayerSenior;
                arr[1] = networkObj.p2.isPlayerSenior;
                arr[2] = networkObj.p3.isPlayerSenior;
                arr[3] = networkObj.p4.isPlayerSenior;

                Debug.Log(arr[0] + "    " + arr[1] + "    " + arr[2] + "    " + arr[3]);

                Debug.Log("photonsview4.photonView.isMine");
                seatView.photonView.RPC("OnePlayerAnimation", PhotonTargets.Others, "p3", id, this.name, start, turn, arr);

            }
        }
        else if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start == 3)
        {
            networkObj.p3.suitCardCalculator();
            id = ThrowCard(ref networkObj.p3, id);
            Debug.Log("cardIndex   " + id);
            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn++;
            photonsview seatView = GameObject.Find("p4(Clone)").GetComponent<photonsview>();
            seatView.photonViewe = seatView.GetComponent<PhotonView>();

            if (seatView.photonView.isMine)
            {
                GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start = 4;
                int start = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start;
                int turn = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn;
                if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 5)
                {
                    StartCoroutine(ReturnLeadToWinner(3));
                }
                arr[0] = networkObj.p1.isPlayerSenior;
                arr[1] = networkObj.p2.isPlayerSenior;
                arr[2] = networkObj.p3.isPlayerSenior;
                arr[3] = networkObj.p4.isPlayerSenior;

                Debug.Log(arr[0] + "    " + arr[1] + "    " + arr[2] + "    " + arr[3]);

                Debug.Log("photonsview4.photonView.isMine");
                seatView.photonView.RPC("OnePlayerAnimation", PhotonTargets.Others, "p4", id, this.name, start, turn, arr);
            }
        }
        else if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start == 4)
        {
            networkObj.p4.suitCardCalculator();
            id = ThrowCard(ref networkObj.p4, id);
            Debug.Log("cardIndex   " + id);
            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn++;
            photonsview seatView = GameObject.Find("p5(Clone)").GetComponent<photonsview>();
            seatView.photonViewe = seatView.GetComponent<PhotonView>();

            if (seatView.photonView.isMine)
            {
                // Seat 4 wraps Player_To_Start back to 1.
                GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start = 1;
                int start = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start;
                int turn = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn;
                Debug.Log(turn);
                if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 5)
                {
                    StartCoroutine(ReturnLeadToWinner(4));
                }

                arr[0] = networkObj.p1.isPlayerSenior;
                arr[1] = networkObj.p2.isPlayerSenior;
                arr[2] = networkObj.p3.isPlayerSenior;
                arr[3] = networkObj.p4.isPlayerSenior;
                Debug.Log(arr[0] + "    " + arr[1] + "    " + arr[2] + "    " + arr[3]);
                Debug.Log("photonsview4.photonView.isMine");
                seatView.photonView.RPC("OnePlayerAnimation", PhotonTargets.Others, "p5", id, this.name, start, turn, arr);
            }

        }

            // Unlike a manual play, this path does not set nextStart or fetch seniorSeat(). It only
            // wraps turn back to 1.
            if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn == 5)
        {
            GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().turn = 1;
        }
    }

    /// <summary>
    /// Coroutine that runs up to its yield when started, then two seconds later looks for the
    /// senior seat in the order p4, p3, p2, p1 and acts only on the first found. If that seat
    /// equals playertostart, it becomes Player_To_Start and MakeChildTrue is started on Hand;
    /// otherwise Player_To_Start is left alone. turn is set to 1 either way. Example: called with 3
    /// while p3 is senior, Player_To_Start becomes 3; called with 3 while p1 is senior, only turn
    /// changes.
    /// </summary>
    IEnumerator ReturnLeadToWinner(int playertostart)
    {
        Debug.Log("Wait Plaease");
        yield return new WaitForSeconds(2f);
        // The component is fetched after the wait, so the flags read here are those in place two
        // seconds after the fourth card.
        NetworkBroadcast networkObj = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();


        Debug.Log(networkObj.p1.isPlayerSenior);
        Debug.Log(networkObj.p2.isPlayerSenior);
        Debug.Log(networkObj.p3.isPlayerSenior);
        Debug.Log(networkObj.p4.isPlayerSenior);
        Debug.Log("playertostart " + playertostart);

        if (networkObj.p4.isPlayerSenior)
        {

            if (playertostart == 4)
            {
                networkObj.Player_To_Start = 4;

                StartCoroutine(networkObj.MakeChildTrue(GameObject.Find("Hand").transform));
            }
        }
        else if (networkObj.p3.isPlayerSenior)
        {

            if (playertostart == 3)
            {
                networkObj.Player_To_Start = 3;

                StartCoroutine(networkObj.MakeChildTrue(GameObject.Find("Hand").transform));
            }

        }
        else if (networkObj.p2.isPlayerSenior)
        {

            if (playertostart == 2)
            {
                networkObj.Player_To_Start = 2;

                StartCoroutine(networkObj.MakeChildTrue(GameObject.Find("Hand").transform));

            }

        }
        else if (networkObj.p1.isPlayerSenior)
        {
            if (playertostart == 1)
            {
                networkObj.Player_To_Start = 1;
                StartCoroutine(networkObj.MakeChildTrue(GameObject.Find("Hand").transform));
            }


        }

        networkObj.turn = 1;


    }

    /// <summary>
    /// Decides whether the card just played beats the card that was winning the trick. A card of
    /// the same suit wins only with a higher index. A card of another suit wins only when its suit
    /// is the running game's rung (CardsLogicNetwork.selectedRung online). In multiplayer the result is returned and the caller stores it.
    /// Offline it sets CardsLogic.p1.isPlayerSenior directly and the method then returns false, so
    /// offline callers must read the flag rather than the return value.
    /// </summary>
    bool checkSenior(Card currentCardThrown, Card previousCardThrown)
    {
        Debug.Log(currentCardThrown.index);
        Debug.Log(previousCardThrown.index);
        Debug.Log(currentCardThrown.suit);
        Debug.Log(previousCardThrown.suit);
        Debug.Log(CardsLogic.selectedRung);

        // Example: same suit with indices 11 over 7 wins, and 7 over 11 does not. With different
        // suits the indices are never compared.
        if (currentCardThrown.suit == previousCardThrown.suit)
        {
            if (currentCardThrown.index > previousCardThrown.index)
            {
                if (FlipAnimation.isMultiPlayer)
                {
                    return true;
                }
                else
                    CardsLogic.p1.isPlayerSenior = true;
            }
        }

        else
        {
            if (currentCardThrown.suit == (FlipAnimation.isMultiPlayer ? CardsLogicNetwork.selectedRung : CardsLogic.selectedRung))
            {
                if (FlipAnimation.isMultiPlayer)
                {
                    return true;
                }
                else
                    CardsLogic.p1.isPlayerSenior = true;
            }

        }
        return false;




    }

    /// <summary>
    /// Judges the card just played by the seat in Player_To_Start, and any value other than 1 to 3
    /// is treated as seat 4. It refreshes that seat's suit counts and leastSuitNo, then finds the
    /// current senior among the other three seats. It checks from the seat just before back to the
    /// seat three before, and compares the last card in on_table_cards with that senior's card,
    /// which lies 1, 2 or 3 entries earlier. The result becomes the seat's flag, and if none of the
    /// others is senior the flag stays unchanged.
    /// </summary>
    public void CheckSeniorOverNetwork()
    {
        
            if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start == 1)
            {
                NetworkBroadcast networkObj = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                networkObj.p1.ClubCount = 0;
                networkObj.p1.DiamondCount = 0;
                networkObj.p1.HeartCount = 0;
                networkObj.p1.SpadesCount = 0;

                networkObj.p1.suitCardCalculator();
                networkObj.p1.leastSuitNo = gamePlayObj.getMinimumCountSuit(networkObj.p1);
                // Example for seat 1 when seat 2 led: cards were appended in the order 2, 3, 4, 1.
                // With Count 4, seat 4's card is at index 2 (Count-2), seat 3's at 1 and seat 2's
                // at 0 (Count-4).
                if (networkObj.p4.isPlayerSenior)
                {
                    Debug.Log("Player 4 senior tha");
                    // The offset stays in range only when the senior seat has already played in
                    // this trick. Count-4, for example, needs at least four entries.
                    networkObj.p1.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count-1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 2]);
                }

                else if (networkObj.p3.isPlayerSenior)
                {
                    Debug.Log("Player 3 senior tha");
                    networkObj.p1.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 3]);
                    
                }

                else if (networkObj.p2.isPlayerSenior)
                {
                    Debug.Log("Player 2 senior tha");
                    networkObj.p1.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 4]);
                }
                // When seat 1 wins, the other three flags are cleared so only one seat is senior.
                if (networkObj.p1.isPlayerSenior)
                {
                    Debug.Log("Main Player 1 Senior hn");
                    networkObj.p2.isPlayerSenior = false;
                    networkObj.p3.isPlayerSenior = false;
                    networkObj.p4.isPlayerSenior = false;
                }
            }
            else if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start == 2)
            {
                NetworkBroadcast networkObj = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                networkObj.p2.ClubCount = 0;
                networkObj.p2.DiamondCount = 0;
                networkObj.p2.HeartCount = 0;
                networkObj.p2.SpadesCount = 0;

                networkObj.p2.suitCardCalculator();
                networkObj.p2.leastSuitNo = gamePlayObj.getMinimumCountSuit(networkObj.p2);
                // Seat 2: the earlier seats are checked as 1, 4, 3, at offsets 2, 3 and 4 from the
                // end.
                if (networkObj.p1.isPlayerSenior)
                {
                    Debug.Log("Player 4 senior tha");
                    networkObj.p2.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 2]);
                }

                else if (networkObj.p4.isPlayerSenior)
                {
                    Debug.Log("Player 3 senior tha");
                    networkObj.p2.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 3]);
                }

                else if (networkObj.p3.isPlayerSenior)
                {
                    Debug.Log("Player 2 senior tha");
                    networkObj.p2.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 4]);
                }
                if (networkObj.p2.isPlayerSenior)
                {
                    Debug.Log("Main Player 2 Senior hn");
                    networkObj.p1.isPlayerSenior = false;
                    networkObj.p3.isPlayerSenior = false;
                    networkObj.p4.isPlayerSenior = false;
                }
            }
            else if (GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start == 3)
            {
                NetworkBroadcast networkObj = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                networkObj.p3.ClubCount = 0;
                networkObj.p3.DiamondCount = 0;
                networkObj.p3.HeartCount = 0;
                networkObj.p3.SpadesCount = 0;

                networkObj.p3.suitCardCalculator();
                networkObj.p3.leastSuitNo = gamePlayObj.getMinimumCountSuit(networkObj.p3);
                // Seat 3: the earlier seats are checked as 2, 1, 4.
                if (networkObj.p2.isPlayerSenior)
                {
                    Debug.Log("Player 4 senior tha");
                    networkObj.p3.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 2]);
                }

                else if (networkObj.p1.isPlayerSenior)
                {
                    Debug.Log("Player 3 senior tha");
                    networkObj.p3.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 3]);
                }

                else if (networkObj.p4.isPlayerSenior)
                {
                    Debug.Log("Player 2 senior tha");
                    networkObj.p3.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 4]);
                }
                if (networkObj.p3.isPlayerSenior)
                {
                    Debug.Log("Main Player 3 Senior hn");
                    networkObj.p2.isPlayerSenior = false;
                    networkObj.p1.isPlayerSenior = false;
                    networkObj.p4.isPlayerSenior = false;
                }
            }
            else
            {
                // Any Player_To_Start other than 1 to 3 lands here as seat 4. The earlier seats
                // are checked as 3, 2, 1.
                NetworkBroadcast networkObj = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                networkObj.p4.ClubCount = 0;
                networkObj.p4.DiamondCount = 0;
                networkObj.p4.HeartCount = 0;
                networkObj.p4.SpadesCount = 0;

                networkObj.p4.suitCardCalculator();
                networkObj.p4.leastSuitNo = gamePlayObj.getMinimumCountSuit(networkObj.p4);
                if (networkObj.p3.isPlayerSenior)
                {
                    Debug.Log("Player 4 senior tha");
                    networkObj.p4.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 2]);
                }

                else if (networkObj.p2.isPlayerSenior)
                {
                    Debug.Log("Player 3 senior tha");
                    networkObj.p4.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 3]);
                }

                else if (networkObj.p1.isPlayerSenior)
                {
                    Debug.Log("Player 2 senior tha");
                    networkObj.p4.isPlayerSenior = checkSenior(networkObj.on_table_cards[networkObj.on_table_cards.Count - 1], networkObj.on_table_cards[networkObj.on_table_cards.Count - 4]);
                }
                if (networkObj.p4.isPlayerSenior)
                {
                    Debug.Log("Main Player 4 Senior hn");
                    networkObj.p2.isPlayerSenior = false;
                    networkObj.p1.isPlayerSenior = false;
                    networkObj.p3.isPlayerSenior = false;
                }
            }

        
    }
}
