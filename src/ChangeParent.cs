/*
 * Moves a card into a player's hand when its animation state exits, and advances the shared turn
 * and deal counters that other game classes read. FlipAnimation.isMultiPlayer selects either the
 * CardsLogicNetwork and CardChangingMul statics or the CardsLogic and CardChanging statics. In the
 * toss phase (tosstrue) each exit gives one card to the current seat and passes the turn on. In
 * the dealing phase count and control group cards into batches, and the seat rotates after each
 * batch. When control reaches 13 the game is flagged as started; in multiplayer the owner of the
 * "p2(Clone)" view first sends all four hands to the other clients.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached to an Animator state, so Unity calls it once per card each time that state is left; it
/// keeps no fields and works only on other classes' statics.
/// </summary>
public class ChangeParent : StateMachineBehaviour
{
    /// <summary>
    /// All card movement and turn bookkeeping happens here, so the shared state changes once per
    /// exit. If turn is outside 1 to 4, no branch matches: no card is moved and its animator stays
    /// enabled.
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The multiplayer path below reads and writes only CardsLogicNetwork, CardChangingMul and
        // GamePlay statics, and the single-player path only CardsLogic, CardChanging and GamePlay,
        // so the two sets of state never mix within one call.
        if (FlipAnimation.isMultiPlayer)
        {
            Debug.Log(CardsLogicNetwork.turn);
            // Toss phase: one card per exit goes to the current seat, and the turn then moves on.
            // Here the order is 1 to 2 to 3 to 4 and back to 1, with seat 1 filling Hand, 2
            // filling Hand 3, 3 filling Hand 2 and 4 filling Hand 1.
            if (CardsLogicNetwork.tosstrue)
            {
                if (CardsLogicNetwork.turn == 1)
                {
                    Debug.Log(CardsLogicNetwork.tosstrue);
                    // GameObject.Find returns the first active object with this exact name, so
                    // card names must be unique in the scene; if none matches, g is null and
                    // SetParent throws.
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand").GetComponent<Transform>());
                    // The next seat is set directly here rather than by the modulo rotation used
                    // in the dealing branch, so each toss branch fixes its own successor.
                    CardsLogicNetwork.turn = 2;
                    // Each seat has its own direction counter, and each toss placement adds one to
                    // the counter for the seat that received the card; seat 1 uses the down
                    // counter.
                    CardsLogicNetwork.downanimatorDirectionHandler++;
                    g.transform.localScale = new Vector3(1, 1, 1);
                    CardsLogicNetwork.changeTurn = true;
                    // Disabling the Animator stops it updating the card, so the parent and scale
                    // set above are left as they are.
                    animator.enabled = false;
                }
                else if(CardsLogicNetwork.turn==4)
                {

                    // Seat 4 receives into Hand 1 and passes the turn back to seat 1, closing the
                    // toss cycle.
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 1").GetComponent<Transform>());
                    CardsLogicNetwork.turn = 1;
                    CardsLogicNetwork.rightanimatorDirectionHandler++;
                    // Cards in Hand 1 and Hand 3 get this non-uniform scale and a fixed layout
                    // size of 80 wide by 120 high, while Hand and Hand 2 cards get unit scale. The
                    // same pairing holds in every branch of this file. GetComponent returns null
                    // if the card has no LayoutElement, and the assignments then throw.
                    g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
                    LayoutElement l = g.GetComponent<LayoutElement>();
                    l.preferredHeight = 120f;
                    l.preferredWidth = 80f;
                    CardsLogicNetwork.changeTurn = true;
                    animator.enabled = false;
                }
                else if (CardsLogicNetwork.turn == 3)
                {
                    // Seat 3 receives into Hand 2 with unit scale and hands the turn to seat 4.
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 2").GetComponent<Transform>());
                    CardsLogicNetwork.turn = 4;
                    CardsLogicNetwork.upanimatorDirectionHandler++;
                    g.transform.localScale = new Vector3(1, 1, 1);
                    CardsLogicNetwork.changeTurn = true;
                    animator.enabled = false;
                }
                else if (CardsLogicNetwork.turn == 2)
                {
                    // Seat 2 receives into Hand 3 and hands the turn to seat 3.
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 3").GetComponent<Transform>());
                    CardsLogicNetwork.turn = 3;
                    CardsLogicNetwork.leftanimatorDirectionHandler++;
                    g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
                    LayoutElement l = g.GetComponent<LayoutElement>();
                    l.preferredHeight = 120f;
                    l.preferredWidth = 80f;
                    CardsLogicNetwork.changeTurn = true;
                    animator.enabled = false;
                }
                // Checked after the placement, every toss exit, until ChangeParent1 sets
                // tossEnded. Clearing tosstrue then sends later exits to the dealing branch, and
                // controlU is raised with it.
                if (CardsLogicNetwork.tossEnded)
                {
                    CardsLogicNetwork.tosstrue = false;
                    CardsLogicNetwork.controlU = true;
                }
            }
            else if (CardChangingMul.count >= 0 && CardChangingMul.count < 5)
            {

                // Dealing phase, reached only while count is 0 to 4; other counts leave the card
                // unmoved and its animator enabled. The seat pairing matches the toss branch: 1 to
                // Hand, 4 to Hand 1, 3 to Hand 2, 2 to Hand 3.
                if (CardsLogicNetwork.turn == 1)
                {
                    Debug.Log(CardChangingMul.count);
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand").GetComponent<Transform>());
                    g.transform.localScale = new Vector3(1, 1, 1);
                    // A card dealt at count 4 closes the batch. control counts finished batches,
                    // and the steps below reset the per-batch state and move to the next seat.
                    if (CardChangingMul.count == 4)
                    {
                        CardChangingMul.control++;
                        // Batches that end with control below 5 after the increment keep five
                        // cards; from the fifth finished batch on, batches hold four.
                        if (CardChangingMul.control < 5)
                        {
                            // Set to -1 because the count++ after this block still runs, leaving
                            // count at 0, so the next batch again sees counts 0 to 4, five cards.
                            CardChangingMul.count = -1;
                            if (CardChangingMul.control == 2)
                            {
                                // When the second batch finishes, toss mode is switched back on,
                                // so the following exits take the toss branch until tossEnded is
                                // seen there.
                                CardsLogicNetwork.tosstrue = true;
                            }
                        }
                        else
                        {
                            // The trailing count++ leaves count at 1, so each later batch runs
                            // counts 1 to 4 and holds four cards. Example: control goes from 4 to
                            // 5 here, count becomes 0 and then 1.
                            CardChangingMul.count = 0;
                           
                            // Reached when the thirteenth batch finishes; the hands are broadcast
                            // and gameStart is raised.
                            if (CardChangingMul.control == 13 && CardChangingMul.control == 13)
                            {



                                // The object named p2(Clone) holds both the photonsview and the
                                // NetworkBroadcast whose p1 to p4 card lists are sent below; the
                                // lookup must find it or the next line throws.
                                photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                                seatView.photonViewe = seatView.GetComponent<PhotonView>();
                                // Only the client that owns this view sends the hands, so one RPC
                                // goes out per game rather than one from each client.
                                if (seatView.photonView.isMine)
                                {
                                    Debug.Log("photonsview4.photonView.isMine");
                                    NetworkBroadcast networkBroadcast = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                                    Debug.Log(networkBroadcast.p1.cards.Count);
                                    // Fixed 13-slot arrays receive the cards. If p1 holds fewer
                                    // than 13, the remaining slots stay null; more than 13 throws
                                    // IndexOutOfRangeException.
                                    Card[] card1 = new Card[13];
                                    Card[] card2 = new Card[13];
                                    Card[] card3 = new Card[13];
                                    Card[] card4 = new Card[13];
                                    // All four lists are indexed up to p1's count, so p2 to p4
                                    // must hold at least as many cards as p1.
                                    for (int i = 0; i < networkBroadcast.p1.cards.Count; i++)
                                    {
                                        card1[i] = networkBroadcast.p1.cards[i];
                                        card2[i] = networkBroadcast.p2.cards[i];
                                        card3[i] = networkBroadcast.p3.cards[i];
                                        card4[i] = networkBroadcast.p4.cards[i];
                                        Debug.Log(card4[0].number);

                                    }
                                    // PhotonTargets.Others delivers the four arrays to every other
                                    // client in the room and not back to the sender.
                                    seatView.photonView.RPC("NetworkBroadcasting", PhotonTargets.Others,card1,card2,card3,card4);
                                }
                                // Set on every client that reaches this point, whether or not it
                                // sent the RPC.
                                GamePlay.gameStart = true;
                            }

                        }
                        // timer restarts together with the new batch.
                        CardChangingMul.timer = 0;
                        // Rotates the seat with wraparound: 1 becomes 2, 2 becomes 3, 3 becomes 4
                        // and 4 becomes 1. It runs only when a batch closes, so one seat receives
                        // a whole batch before the turn moves. Hands therefore fill in the order
                        // Hand, Hand 3, Hand 2, Hand 1.
                        CardsLogicNetwork.turn = (CardsLogicNetwork.turn) % 4 + 1;
                        // All five flags are reset to true for the next batch.
                        for (int i = 0; i < 5; i++)
                        {
                            CardChangingMul.flags[i] = true;
                        }
                        // flagistan is raised once per finished batch, after turn already names
                        // the next seat.
                        CardsLogicNetwork.flagistan = true;
                    }
                    // Runs for every dealt card after any reset above. Counts 0 to 3 step up by
                    // one, and count 4 becomes 0 or 1 through the reset, so count stays within 0
                    // to 4 between exits.
                    CardChangingMul.count++;
                    animator.enabled = false;
                   
                }

                else if (CardsLogicNetwork.turn == 4)
                {
                    // Seat 4 is dealt into Hand 1 with the same batch bookkeeping as seat 1.
                    Debug.Log(CardChangingMul.count);
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 1").GetComponent<Transform>());
                    g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
                    LayoutElement l = g.GetComponent<LayoutElement>();
                    l .preferredHeight = 120f;
                    l.preferredWidth = 80f;
                    if (CardChangingMul.count == 4)
                    {
                        CardChangingMul.control++;
                        if (CardChangingMul.control < 5)
                        {
                            CardChangingMul.count = -1;
                            if (CardChangingMul.control == 2)
                            {
                                CardsLogicNetwork.tosstrue = true;
                            }
                        }
                        else
                        {
                            CardChangingMul.count = 0;

                            // Same broadcast-and-start step as in the seat 1 branch.
                            if (CardChangingMul.control == 13)
                            {
                                photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                                seatView.photonViewe = seatView.GetComponent<PhotonView>();
                                if (seatView.photonView.isMine)
                                {
                                    Debug.Log("photonsview4.photonView.isMine");
                                    NetworkBroadcast networkBroadcast = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                                    Debug.Log(networkBroadcast.p1.cards.Count);
                                    Card[] card1 = new Card[13];
                                    Card[] card2 = new Card[13];
                                    Card[] card3 = new Card[13];
                                    Card[] card4 = new Card[13];
                                    for (int i = 0; i < networkBroadcast.p1.cards.Count; i++)
                                    {
                                        card1[i] = networkBroadcast.p1.cards[i];
                                        card2[i] = networkBroadcast.p2.cards[i];
                                        card3[i] = networkBroadcast.p3.cards[i];
                                        card4[i] = networkBroadcast.p4.cards[i];
                                        Debug.Log(card4[0].number);

                                    }
                                    seatView.photonView.RPC("NetworkBroadcasting", PhotonTargets.Others, card1, card2, card3, card4);
                                }
                                GamePlay.gameStart = true;
                            }
                        }
                        CardChangingMul.timer = 0;
                        CardsLogicNetwork.turn = (CardsLogicNetwork.turn) % 4 + 1;
                        for (int i = 0; i < 5; i++)
                        {
                            CardChangingMul.flags[i] = true;
                        }
                        CardsLogicNetwork.flagistan = true;
                    }
                    CardChangingMul.count++;
                    animator.enabled = false;
                }
                else if (CardsLogicNetwork.turn == 3)
                {
                    // Seat 3 is dealt into Hand 2 with unit scale and the same batch bookkeeping.
                    Debug.Log(CardChangingMul.count);
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 2").GetComponent<Transform>());
                    g.transform.localScale = new Vector3(1, 1, 1);
                    if (CardChangingMul.count == 4)
                    {
                        CardChangingMul.control++;
                        if (CardChangingMul.control < 5)
                        {

                            CardChangingMul.count = -1;
                            if (CardChangingMul.control == 2)
                            {
                                CardsLogicNetwork.tosstrue = true;
                            }
                        }
                        else
                        {
                            CardChangingMul.count = 0;

                            // Thirteenth batch finished while seat 3 was being dealt: same
                            // broadcast-and-start step.
                            if (CardChangingMul.control == 13)
                            {
                                photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                                seatView.photonViewe = seatView.GetComponent<PhotonView>();
                                if (seatView.photonView.isMine)
                                {
                                    Debug.Log("photonsview4.photonView.isMine");
                                    Debug.Log( GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().p1.cards[0].index);
                                    NetworkBroadcast networkBroadcast = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                                    Debug.Log(networkBroadcast.p1.cards.Count);
                                    Card[] card1 = new Card[13];
                                    Card[] card2 = new Card[13];
                                    Card[] card3 = new Card[13];
                                    Card[] card4 = new Card[13];
                                    for (int i = 0; i < networkBroadcast.p1.cards.Count; i++)
                                    {
                                        card1[i] = networkBroadcast.p1.cards[i];
                                        card2[i] = networkBroadcast.p2.cards[i];
                                        card3[i] = networkBroadcast.p3.cards[i];
                                        card4[i] = networkBroadcast.p4.cards[i];
                                        Debug.Log(card4[0].number);

                                    }
                                    seatView.photonView.RPC("NetworkBroadcasting", PhotonTargets.Others, card1, card2, card3, card4);
                                }
                                GamePlay.gameStart = true;
                            }
                        }
                        CardChangingMul.timer = 0;
                        CardsLogicNetwork.turn = (CardsLogicNetwork.turn) % 4 + 1;
                        for (int i = 0; i < 5; i++)
                        {
                            CardChangingMul.flags[i] = true;
                        }
                        CardsLogicNetwork.flagistan = true;
                    }
                    CardChangingMul.count++;
                    animator.enabled = false;

                }
                else if (CardsLogicNetwork.turn == 2)
                {
                    // Seat 2 is dealt into Hand 3; its batch end rotates the turn to seat 3.
                    Debug.Log(CardChangingMul.count);
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 3").GetComponent<Transform>());
                    LayoutElement l = g.GetComponent<LayoutElement>();
                    l.preferredHeight = 120f;
                    l.preferredWidth = 80f;
                    g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
                    if (CardChangingMul.count == 4)
                    {
                        CardChangingMul.control++;
                        if (CardChangingMul.control < 5)
                        {
                            CardChangingMul.count = -1;
                            if (CardChangingMul.control == 2)
                            {
                                CardsLogicNetwork.tosstrue = true;
                            }
                        }
                        else
                        {
                            CardChangingMul.count = 0;

                            // Thirteenth batch finished while seat 2 was being dealt: same
                            // broadcast-and-start step.
                            if (CardChangingMul.control == 13)
                            {
                                photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                                seatView.photonViewe = seatView.GetComponent<PhotonView>();
                                if (seatView.photonView.isMine)
                                {
                                    Debug.Log("photonsview4.photonView.isMine");
                                    Debug.Log(GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().p1.cards[0].index);
                                    NetworkBroadcast networkBroadcast = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
                                    Debug.Log(networkBroadcast.p1.cards.Count);
                                    Card[] card1 = new Card[13];
                                    Card[] card2 = new Card[13];
                                    Card[] card3 = new Card[13];
                                    Card[] card4 = new Card[13];
                                    for (int i = 0; i < networkBroadcast.p1.cards.Count; i++)
                                    {
                                        card1[i] = networkBroadcast.p1.cards[i];
                                        card2[i] = networkBroadcast.p2.cards[i];
                                        card3[i] = networkBroadcast.p3.cards[i];
                                        card4[i] = networkBroadcast.p4.cards[i];
                                        Debug.Log(card4[0].number);

                                    }
                                    seatView.photonView.RPC("NetworkBroadcasting", PhotonTargets.Others, card1, card2, card3, card4);
                                }
                                GamePlay.gameStart = true;
                            }
                        }
                        CardChangingMul.timer = 0;
                        // Example: 2 % 4 + 1 gives 3, so seat 3 receives the next batch.
                        CardsLogicNetwork.turn = (CardsLogicNetwork.turn) % 4 + 1;
                        Debug.Log(CardChangingMul.control);
                        for (int i = 0; i < 5; i++)
                        {
                            CardChangingMul.flags[i] = true;
                        }
                        CardsLogicNetwork.flagistan = true;
                    }
                    CardChangingMul.count++;
                    animator.enabled = false;

                }
            }
        }
        else
        {
            // Single-player toss: the same one-card handoff, but with a different seat-to-hand
            // pairing: 1 to Hand, 2 to Hand 1, 3 to Hand 2, 4 to Hand 3. The turn advances 1 to 2
            // to 3 to 4 to 1, and no direction counters are touched.
            if (CardsLogic.tosstrue)
            {
                if (CardsLogic.turn == 1)
                {
                    Debug.Log(CardsLogic.tosstrue);
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand").GetComponent<Transform>());
                    CardsLogic.turn = 2;
                    g.transform.localScale = new Vector3(1, 1, 1);
                    CardsLogic.changeTurn = true;
                    animator.enabled = false;
                }
                else if (CardsLogic.turn == 2)
                {
                    // Seat 2 goes to Hand 1, so it takes the non-uniform scale and the 80 by 120
                    // layout size.
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 1").GetComponent<Transform>());
                    CardsLogic.turn = 3;
                    g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
                    LayoutElement l = g.GetComponent<LayoutElement>();
                    l.preferredHeight = 120f;
                    l.preferredWidth = 80f;
                    CardsLogic.changeTurn = true;
                    animator.enabled = false;
                }
                else if (CardsLogic.turn == 3)
                {
                    // Seat 3 goes to Hand 2 with unit scale and passes the turn to seat 4.
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 2").GetComponent<Transform>());
                    CardsLogic.turn = 4;
                    g.transform.localScale = new Vector3(1, 1, 1);
                    CardsLogic.changeTurn = true;
                    animator.enabled = false;
                }
                else if (CardsLogic.turn == 4)
                {
                    // Seat 4 goes to Hand 3 and wraps the turn back to 1.
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 3").GetComponent<Transform>());
                    CardsLogic.turn = 1;
                    g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
                    LayoutElement l = g.GetComponent<LayoutElement>();
                    l.preferredHeight = 120f;
                    l.preferredWidth = 80f;
                    CardsLogic.changeTurn = true;
                    animator.enabled = false;
                }
                // As in the multiplayer toss, the return to dealing waits for
                // CardsLogic.tossEnded.
                if (CardsLogic.tossEnded)
                {
                    CardsLogic.tosstrue = false;
                    CardsLogic.controlU = true;
                }
            }
            else if (CardChanging.count >= 0 && CardChanging.count < 5)
            {

                // Single-player dealing: the batch logic matches the multiplayer branch but uses
                // CardChanging's count, control, timer and flags. Seats map 1 to Hand, 2 to Hand
                // 1, 3 to Hand 2, 4 to Hand 3.
                if (CardsLogic.turn == 1)
                {
                    Debug.Log(CardChanging.count);
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand").GetComponent<Transform>());
                    g.transform.localScale = new Vector3(1, 1, 1);
                    if (CardChanging.count == 4)
                    {
                        CardChanging.control++;
                        if (CardChanging.control < 5)
                        {
                            // -1 plus the trailing increment leaves count at 0, so the next batch
                            // again has five cards.
                            CardChanging.count = -1;
                            if (CardChanging.control == 2)
                            {
                                // The second finished batch turns the toss back on for CardsLogic.
                                CardsLogic.tosstrue = true;
                            }
                        }
                        else
                        {
                            CardChanging.count = 0;
                            // At control 13 the single-player game starts directly; nothing is
                            // broadcast.
                            if (CardChanging.control == 13)
                            {
                              
                                    GamePlay.gameStart = true;
                            }

                        }
                        CardChanging.timer = 0;
                        // Example: after seat 4's batch, 4 % 4 + 1 gives 1, so seat 1 is dealt
                        // next.
                        CardsLogic.turn = (CardsLogic.turn) % 4 + 1;
                        for (int i = 0; i < 5; i++)
                        {
                            CardChanging.flags[i] = true;
                            if (CardChanging.control == 13)
                            {
                               
                                    GamePlay.gameStart = true;
                            }
                           
                        }
                        // Raised once per finished batch, after turn has moved on.
                        CardsLogic.flagistan = true;
                    }
                    CardChanging.count++;
                    animator.enabled = false;

                }
                else if (CardsLogic.turn == 2)
                {
                    // Seat 2 is dealt into Hand 1 with the fixed layout size and the same batch
                    // bookkeeping.
                    Debug.Log(CardChanging.count);
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 1").GetComponent<Transform>());
                    g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
                    LayoutElement l = g.GetComponent<LayoutElement>();
                    l.preferredHeight = 120f;
                    l.preferredWidth = 80f;
                    if (CardChanging.count == 4)
                    {
                        CardChanging.control++;
                        if (CardChanging.control < 5)
                        {
                            CardChanging.count = -1;
                            if (CardChanging.control == 2)
                            {
                                CardsLogic.tosstrue = true;
                            }
                        }
                        else
                        {
                            CardChanging.count = 0;

                            if (CardChanging.control == 13)
                            {
                                
                                    GamePlay.gameStart = true;
                            }
                        }
                        CardChanging.timer = 0;
                        CardsLogic.turn = (CardsLogic.turn) % 4 + 1;
                        for (int i = 0; i < 5; i++)
                        {
                            CardChanging.flags[i] = true;
                        }
                        CardsLogic.flagistan = true;
                    }
                    CardChanging.count++;
                    animator.enabled = false;

                }
                else if (CardsLogic.turn == 3)
                {
                    // Seat 3 is dealt into Hand 2 with unit scale and the same batch bookkeeping.
                    Debug.Log(CardChanging.count);
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 2").GetComponent<Transform>());
                    g.transform.localScale = new Vector3(1, 1, 1);
                    if (CardChanging.count == 4)
                    {
                        CardChanging.control++;
                        if (CardChanging.control < 5)
                        {

                            CardChanging.count = -1;
                            if (CardChanging.control == 2)
                            {
                                CardsLogic.tosstrue = true;
                            }
                        }
                        else
                        {
                            CardChanging.count = 0;

                            if (CardChanging.control == 13)
                            {
                               
                                    GamePlay.gameStart = true;
                            }
                        }
                        CardChanging.timer = 0;
                        CardsLogic.turn = (CardsLogic.turn) % 4 + 1;
                        for (int i = 0; i < 5; i++)
                        {
                            CardChanging.flags[i] = true;
                        }
                        CardsLogic.flagistan = true;
                    }
                    CardChanging.count++;
                    animator.enabled = false;

                }
                else if (CardsLogic.turn == 4)
                {
                    // Seat 4 is dealt into Hand 3; its batch end wraps the turn back to 1.
                    Debug.Log(CardChanging.count);
                    GameObject g = GameObject.Find(animator.name);
                    g.transform.SetParent(GameObject.Find("Hand 3").GetComponent<Transform>());
                    LayoutElement l = g.GetComponent<LayoutElement>();
                    l.preferredHeight = 120f;
                    l.preferredWidth = 80f;
                    g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
                    if (CardChanging.count == 4)
                    {
                        CardChanging.control++;
                        if (CardChanging.control < 5)
                        {
                            CardChanging.count = -1;
                            if (CardChanging.control == 2)
                            {
                                CardsLogic.tosstrue = true;
                            }
                        }
                        else
                        {
                            CardChanging.count = 0;

                            if (CardChanging.control == 13)
                            {
                                
                                    GamePlay.gameStart = true;
                            }
                        }
                        CardChanging.timer = 0;
                        CardsLogic.turn = (CardsLogic.turn) % 4 + 1;
                        Debug.Log(CardChanging.control);
                        for (int i = 0; i < 5; i++)
                        {
                            CardChanging.flags[i] = true;
                        }
                        CardsLogic.flagistan = true;
                    }
                    // Starting from 0 to 4, count always lands back in 0 to 4 here, because count
                    // 4 is first reset to -1 or 0.
                    CardChanging.count++;
                    animator.enabled = false;
                }
            }
        }
    }
}
