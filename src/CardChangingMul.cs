/*
 * Animates the dealing and tossing of cards for a four-seat networked card game on Unity UI
 * images. It uses its own static fields (control, flags, timer, the buffer indices and anayDo) and
 * reads turn, toss and card-number state from CardsLogicNetwork. Start resets all of these, so
 * every instance sees the same values. Update either plays one toss or deals up to five cards on a
 * 0.1-second stagger, adding each card to a hand and, on the client that owns the PhotonView on
 * "p2(Clone)", sending "othersToss" or "DistributeCards" RPCs to the other players. The three
 * *CardDistributionAnimator methods store each dealt card's seat and name at slot control-1 and
 * then advance control, with ChangeTurn choosing the seat; CardMatch searches those names later.
 * The three *PlayerAnimator methods play a toss, and anayDo lets only the first request through.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// All counters and flags below are static, so every instance reads and writes the same values, and
/// Start on any instance resets them for all.
/// </summary>
public class CardChangingMul : MonoBehaviour {
    /// <summary>
    /// Taken from this GameObject in Start and used for every PlayOneShot call. Without an
    /// AudioSource component those calls fail with a null reference.
    /// </summary>
    AudioSource audioSource;
    /// <summary>
    /// Face-down sprite. It is applied to every animated card except the one shown face up for the
    /// seat that matches the turn.
    /// </summary>
    public Sprite back;
    public Animator[] c1;
    /// <summary>
    /// One-based count of recorded deals. It starts at 1 in Start and rises once per
    /// *CardDistributionAnimator call. As control-1 it indexes turns and cardsName, so it must stay
    /// between 1 and 52 when those methods run. Update compares it with 13 and 5, and ChangeTurn
    /// uses it to pick a seat.
    /// </summary>
    public static int control;
    /// <summary>
    /// Gates both branches of Update. The toss branch clears it on its first frame, so one toss is
    /// handled per true value.
    /// </summary>
    public static bool controlUpdate;
    public static bool flag = false;
    public static int count;
    public AudioClip cardsDistribution;
    /// <summary>
    /// One arming flag per deal step, all true after Start. Update uses only flags[0] to flags[4]
    /// and clears each one as its card is dealt, so a card is dealt once even though the timer
    /// stays above its threshold on later frames.
    /// </summary>
    public static bool[] flags;
    public AudioClip tossSound;

    /// <summary>
    /// Indexed by card number 0 to 51, using the values from CardsLogicNetwork.num, num1 and the
    /// index parameters. Each animator's name is also used to find its GameObject and as the
    /// Resources path of the face-up sprite.
    /// </summary>
    public Animator[] tossPlay;
    /// <summary>
    /// Seconds accumulated only while the deal branch of Update runs. It is set back to 0 only in
    /// Start, so the deal thresholds are measured from then.
    /// </summary>
    public static float timer;
    /// <summary>
    /// Last controller name chosen. TurnAnimator and the *TurnAnimator mappers leave it unchanged
    /// for a turn outside 1 to 4, so the previous name is returned again.
    /// </summary>
    string s;


    /// <summary>
    /// Each toss appends "cardname controller" to this text, so it grows for the whole session.
    /// </summary>
    public Text t1;
    /// <summary>
    /// Deal methods append the seat and card name here, through the TurnHandler's instance rather
    /// than this one.
    /// </summary>
    public Text t2;


    /// <summary>
    /// Number of toss requests made with guard 2, and so also the next free slot in
    /// cardIndexbuffer.
    /// </summary>
    public static int bufferindex;
    /// <summary>
    /// Number of queued requests already caught up. The *PlayerAnimator methods raise it by at most
    /// one per call, and only while it is below bufferindex.
    /// </summary>
    public static int currentindex;
    /// <summary>
    /// Raised each time a toss actually starts.
    /// </summary>
    public static int tempindex;
  

    /// <summary>
    /// Holds the card index of each guard-2 toss request, in arrival order, at position
    /// bufferindex.
    /// </summary>
    public static int[] cardIndexbuffer;
    /// <summary>
    /// Set when a request catches up with the queue: true if a toss had already started (anayDo
    /// false), false if not.
    /// </summary>
    public static bool another;
    /// <summary>
    /// True until the first toss starts. The *PlayerAnimator methods clear it, and within this
    /// class only Start sets it true again.
    /// </summary>
    public static bool anayDo = true;
    
    // Use this for initialization
    void Start ()
    {
        // One name slot per recorded deal, filled at control-1 by the *CardDistributionAnimator
        // methods.
        cardsName = new string[52];
        isdDistribute = false;
        another = false;
        anayDo = true;
        bufferindex = 0;
        currentindex = 0;
        tempindex = 0;
        // Sized for one entry per card. The guard-2 path writes without a bounds check, so more
        // than 52 such requests would overflow it.
        cardIndexbuffer = new int[52];
        turns = new int[52];
        CardChangingMul.timer = 0;
        CardChangingMul.flag = false;
        CardChangingMul.count = 0;
        // Looked up before any sound plays. Update and the animator methods all depend on it being
        // set.
        audioSource = GetComponent<AudioSource>();
        // Starts at 1 so that control-1 addresses slot 0 on the first deal, and so that
        // ChangeTurn's "control == 1" case takes the caller's turn.
        CardChangingMul.control = 1;
        // All 52 entries start armed, so each timed deal step in Update can fire once.
        CardChangingMul.flags = new bool[]{true,true,true,true,true,true,true,true,true,true,
            true,true,true,true,true,true,true,true,true,true,
            true,true,true,true,true,true,true,true,true,true,
            true,true,true,true,true,true,true,true,true,true,
            true,true,true,true,true,true,true,true,true,true,
            true,true };
        // Arms Update so the first frame can enter either the toss branch or the deal branch.
        CardChangingMul.controlUpdate = true;
        count = 0;

    }

    

    /// <summary>
    /// Plays a toss using the "P4" controller family. With guard 2 it first queues the index. With
    /// guard 1, or once the queue catches up, it starts the toss only if no toss has started yet.
    /// The card passed in is the one animated, not a value read back from the buffer.
    /// </summary>
    public void SecondPlayerAnimator(int index, int guard)
    {
        // guard 2 means a new request: its index is stored and the queue length grows by one.
        if (guard == 2)
        {
            cardIndexbuffer[bufferindex] = index;
            bufferindex++;
            Debug.Log("bufferindex    " + bufferindex);
            Debug.Log("anayDo   " + anayDo);
        }


        // Catches up one step per call. Example: the first guard-2 call with anayDo true makes
        // bufferindex 1, raises currentindex from 0 to 1, sets another to false and animates. A
        // second guard-2 call makes both 2 and sets another to true, but anayDo is already false,
        // so nothing is animated.
        if (bufferindex > currentindex)
        {
            currentindex++;
            if (bufferindex == currentindex)
            {
                if (!anayDo)
                {
                    another = true;
                }
                else if (anayDo)
                {
                    another = false;
                }
                Debug.Log("another   " + another);
                Debug.Log(currentindex);
                // Reaching the end of the queue turns any guard into an animate request for this
                // same call.
                guard = 1;
            }
        }

        if (guard == 1)
        {
            // Only the first toss passes. anayDo is cleared before the animation so a second call
            // in the same frame is refused.
            if (anayDo)
            {
                anayDo = false;
                tempindex++;
                // The controller name is "P4" followed by the turn number. Only turn 2 shows the
                // card's face sprite here; every other turn shows the back. A turn outside 1 to 4
                // still clears anayDo and raises tempindex but plays nothing.
                if (CardsLogicNetwork.turn == 1)
                {
                    // GameObject.Find returns the first active object with that name, so card
                    // names need to be unique in the scene.
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P41";
                    // Resources.Load gives null if no controller of that name exists under a
                    // Resources folder, and the animator then has no controller.
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    // The controller is assigned and the animator enabled before SetBool, because
                    // the parameter belongs to the controller that is currently assigned.
                    tossPlay[index].runtimeAnimatorController = controller;
                    tossPlay[index].enabled = true;
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";

                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);
                }
                else if (CardsLogicNetwork.turn == 2)
                {
                    // The face sprite is loaded from Resources under the same name as the card's
                    // GameObject.
                    Sprite cardFront = (Sprite)Resources.Load(tossPlay[index].name, typeof(Sprite));
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = cardFront;
                    string controllerName = "P42";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";
                    tossPlay[index].enabled = true;

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
                else if (CardsLogicNetwork.turn == 3)
                {
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P43";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    tossPlay[index].enabled = true;
                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
                else if (CardsLogicNetwork.turn == 4)
                {
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P44";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    tossPlay[index].enabled = true;
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";
                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
            }
        }
    }
    /// <summary>
    /// Same queue-and-gate logic as SecondPlayerAnimator, but with the "P2" controller family. The
    /// face is shown only when the turn is 3.
    /// </summary>
    public void ThirdPlayerAnimator(int index, int guard)
    {
        if (guard == 2)
        {
            cardIndexbuffer[bufferindex] = index;
            bufferindex++;
            Debug.Log("bufferindex    " + bufferindex);
            Debug.Log("anayDo   " + anayDo);
        }

        if (bufferindex > currentindex)
        {
            currentindex++;
            if (bufferindex == currentindex)
            {
                if (!anayDo)
                {
                    another = true;
                }
                else if (anayDo)
                {
                    another = false;
                }
                Debug.Log("another   " + another);
                Debug.Log(currentindex);
                guard = 1;
            }
        }

        if (guard == 1)
        {
            if (anayDo)
            {
                // tempindex is raised before anayDo is cleared here; the order of these two steps
                // does not matter because both happen before the animation.
                tempindex++;
                anayDo = false;
                if (CardsLogicNetwork.turn == 1)
                {
                    // Controller name is "P2" followed by the turn; the back is shown for turns 1,
                    // 2 and 4.
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P21";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    tossPlay[index].enabled = true;
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";

                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
                else if (CardsLogicNetwork.turn == 2)
                {
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P22";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";
                    tossPlay[index].enabled = true;

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
                else if (CardsLogicNetwork.turn == 3)
                {
                    // Turn 3 is the one case in this method that shows the card face.
                    Sprite cardFront = (Sprite)Resources.Load(tossPlay[index].name, typeof(Sprite));
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = cardFront;
                    string controllerName = "P23";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    tossPlay[index].enabled = true;
                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
                else if (CardsLogicNetwork.turn == 4)
                {
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P24";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    tossPlay[index].enabled = true;
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";
                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
            }
        }
    }
    /// <summary>
    /// Same queue-and-gate logic again, with the "P3" controller family. The face is shown only
    /// when the turn is 4.
    /// </summary>
    public void FourthPlayerAnimator(int index, int guard)
    {
        if (guard == 2)
        {
            cardIndexbuffer[bufferindex] = index;
            bufferindex++;
            Debug.Log("bufferindex    " + bufferindex);
            Debug.Log("anayDo   " + anayDo);
        }


        if (bufferindex > currentindex)
        {
            currentindex++;
            if (bufferindex == currentindex)
            {
                if (!anayDo)
                {
                    another = true;
                }
                else if (anayDo)
                {
                    another = false;
                }
                Debug.Log("another   " + another);
                Debug.Log(currentindex);
                guard = 1;
            }
        }

        if (guard == 1)
        {
            if (anayDo)
            {
                tempindex++;
                anayDo = false;
                // Controller name is "P3" followed by the turn; the back is shown for turns 1 to
                // 3.
                if (CardsLogicNetwork.turn == 1)
                {
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P31";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    tossPlay[index].enabled = true;
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";

                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
                else if (CardsLogicNetwork.turn == 2)
                {
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P32";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";
                    tossPlay[index].enabled = true;

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
                else if (CardsLogicNetwork.turn == 3)
                {
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P33";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    tossPlay[index].enabled = true;
                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
                else if (CardsLogicNetwork.turn == 4)
                {
                    // Turn 4 is the one case in this method that shows the card face.
                    Sprite cardFront = (Sprite)Resources.Load(tossPlay[index].name, typeof(Sprite));
                    GameObject.Find(tossPlay[index].name).GetComponent<Image>().sprite = cardFront;
                    string controllerName = "P34";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[index].runtimeAnimatorController = controller;
                    tossPlay[index].enabled = true;
                    t1.text += tossPlay[index].name + " " + controllerName + "   ";
                    Debug.Log(tossPlay[index].name + " " + controllerName + "   ");

                    tossPlay[index].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                }
            }
        }
    }
    /// <summary>
    /// Adds the dealt card to the hand of the seat whose turn it is, on the NetworkBroadcast found
    /// on "p2(Clone)", and returns the deal controller for that seat. It also raises that seat's
    /// direction counter in CardsLogicNetwork. For a turn outside 1 to 4 it adds nothing and
    /// returns the previous s.
    /// </summary>
    string TurnAnimator(int cardNum)
    {
        Debug.Log(CardsLogicNetwork.turn);

        // This fails with a null reference if no object named "p2(Clone)" exists yet, so dealing
        // needs that player object to be spawned first.
        NetworkBroadcast networkBroadcast = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();

        // Splits a card number 0 to 51 into two 1-based values. Example: 27 / 13 + 1 = 3 and 27 %
        // 13 + 1 = 2. The first value ranges from 1 to 4 and the second from 1 to 13.
        int num1= cardNum /13 + 1;
        int num2 = cardNum % 13 + 1;
        // Turn 1 goes to p1 with "P1 1" and the down counter, turn 4 to p4 with "P2 1" and the
        // left counter, turn 3 to p3 with "P3 1" and the up counter, and turn 2 to p2 with "P4 1"
        // and the right counter. Update's toss branch uses the same controller pairing.
        if (CardsLogicNetwork.turn == 1)
        {
            // Each card is added face down (false), carrying its original number so it can be
            // matched back to tossPlay.
            networkBroadcast.p1.cards.Add(new Card(num1, num2, false, cardNum));
            s = "P1 1";
            CardsLogicNetwork.downanimatorDirectionHandler++;
        }
        else if (CardsLogicNetwork.turn == 4)
        {
            networkBroadcast.p4.cards.Add(new Card(num1, num2, false, cardNum));
            s = "P2 1";
            CardsLogicNetwork.leftanimatorDirectionHandler++;
        }
        else if (CardsLogicNetwork.turn == 3)
        {
            networkBroadcast.p3.cards.Add(new Card(num1, num2, false, cardNum));
            s = "P3 1";
            CardsLogicNetwork.upanimatorDirectionHandler++;
        }
        else if (CardsLogicNetwork.turn == 2)
        {
            networkBroadcast.p2.cards.Add(new Card(num1, num2, false, cardNum));
            s = "P4 1";
            CardsLogicNetwork.rightanimatorDirectionHandler++;
        }

        return s;
        
    }
    
    // Update is called once per frame
    void Update() {

        // Runs the toss branch when no turn change is pending. Clearing controlUpdate at once
        // means the branch is taken on only one frame per arming, whether or not a toss is
        // pending.
        if (!CardsLogicNetwork.changeTurn && CardChangingMul.controlUpdate)
        {
            CardChangingMul.controlUpdate = false;
            // tosstrue selects a single-card toss using CardsLogicNetwork.num1 instead of a deal.
            if (CardsLogicNetwork.tosstrue == true)
            {
               
                // Turn 1 shows the face sprite with "P1 1". The other turns show the back, with
                // the same turn-to-controller pairing used in TurnAnimator.
                if (CardsLogicNetwork.turn == 1)
                {
                    string controllerName = "P1 1";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[CardsLogicNetwork.num1].runtimeAnimatorController = controller;
                    // The card's face sprite is loaded from Resources by the animator's own name.
                    Sprite cardFront = (Sprite)Resources.Load(tossPlay[CardsLogicNetwork.num1].name, typeof(Sprite));
                    GameObject.Find(tossPlay[CardsLogicNetwork.num1].name).GetComponent<Image>().sprite = cardFront;
                    tossPlay[CardsLogicNetwork.num1].enabled = true;
                    Debug.Log(tossPlay[CardsLogicNetwork.num1] + " " + controllerName);
                    t1.text += tossPlay[CardsLogicNetwork.num1].name + " " + controllerName + "   ";

                    tossPlay[CardsLogicNetwork.num1].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                    // Only the client that owns this PhotonView sends the RPC, so other clients
                    // receive the toss once rather than from every player. The card index is the
                    // only parameter.
                    photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                    seatView.photonViewe = seatView.GetComponent<PhotonView>();
                    if (seatView.photonView.isMine)
                    {
                        Debug.Log("photonsview4.photonView.isMine");
                        object[] parameters = new object[] { CardsLogicNetwork.num1 };
                        seatView.photonView.RPC("othersToss", PhotonTargets.Others, parameters);
                    }
                }
                else if (CardsLogicNetwork.turn == 2)
                {
                    // Seat 2 sees the card back here, and it is the same card index that is sent
                    // to the others.
                    GameObject.Find(tossPlay[CardsLogicNetwork.num1].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P4 1";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[CardsLogicNetwork.num1].runtimeAnimatorController = controller;
                    tossPlay[CardsLogicNetwork.num1].enabled = true;
                    t1.text += tossPlay[CardsLogicNetwork.num1].name + " " + controllerName + "   ";

                    tossPlay[CardsLogicNetwork.num1].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                    photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                    seatView.photonViewe = seatView.GetComponent<PhotonView>();
                    if (seatView.photonView.isMine)
                    {
                        Debug.Log("photonsview4.photonView.isMine");
                        object[] parameters = new object[] { CardsLogicNetwork.num1 };
                        seatView.photonView.RPC("othersToss", PhotonTargets.Others, parameters);
                    }
                }
                else if (CardsLogicNetwork.turn == 3)
                {
                    // For this seat the sound plays before t1 is updated; the log order has no
                    // effect on the animation.
                    GameObject.Find(tossPlay[CardsLogicNetwork.num1].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P3 1";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[CardsLogicNetwork.num1].runtimeAnimatorController = controller;
                    tossPlay[CardsLogicNetwork.num1].enabled = true;

                    tossPlay[CardsLogicNetwork.num1].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                    t1.text += tossPlay[CardsLogicNetwork.num1].name + " " + controllerName + "   ";

                    photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                    seatView.photonViewe = seatView.GetComponent<PhotonView>();
                    if (seatView.photonView.isMine)
                    {
                        Debug.Log("photonsview4.photonView.isMine");
                        object[] parameters = new object[] { CardsLogicNetwork.num1 };
                        seatView.photonView.RPC("othersToss", PhotonTargets.Others, parameters);
                    }
                }
                else if (CardsLogicNetwork.turn == 4)
                {
                    GameObject.Find(tossPlay[CardsLogicNetwork.num1].name).GetComponent<Image>().sprite = back;
                    string controllerName = "P2 1";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(controllerName, typeof(RuntimeAnimatorController));
                    tossPlay[CardsLogicNetwork.num1].runtimeAnimatorController = controller;
                    tossPlay[CardsLogicNetwork.num1].enabled = true;

                    tossPlay[CardsLogicNetwork.num1].SetBool("flag1", true);

                    audioSource.PlayOneShot(tossSound);

                    t1.text += tossPlay[CardsLogicNetwork.num1].name + " " + controllerName + "   ";

                    photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                    seatView.photonViewe = seatView.GetComponent<PhotonView>();
                    if (seatView.photonView.isMine)
                    {
                        Debug.Log("photonsview4.photonView.isMine");
                        object[] parameters = new object[] { CardsLogicNetwork.num1 };
                        seatView.photonView.RPC("othersToss", PhotonTargets.Others, parameters);
                    }
                }

            }
        }
        else if (CardsLogicNetwork.tosstrue != true && CardChangingMul.controlUpdate)
        {
            // This branch is reached only when the first condition failed while controlUpdate is
            // true, which means changeTurn is true. The timer then advances each frame until the
            // five steps have fired.
            CardChangingMul.timer += Time.deltaTime;
            // Deals happen only while fewer than 13 deals have been recorded.
            if (CardChangingMul.control < 13)
            {
                // Each of num[0] to num[4] is dealt once its threshold passes: 0.2, 0.3, 0.4, 0.5
                // and 0.6 seconds. Its flag is cleared at the same moment, so a long frame that
                // passes several thresholds deals several cards in that one Update.
                if (CardChangingMul.timer > 0.2f && CardChangingMul.flags[0])
                {
                    photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                    seatView.photonViewe = seatView.GetComponent<PhotonView>();
                    if (seatView.photonView.isMine)
                    {
                        Debug.Log("photonsview4.photonView.isMine");
                        // The first card is sent with PhotonTargets.Others, which Photon does not
                        // keep for players who join later. The following cards use OthersBuffered,
                        // which it does keep.
                        seatView.photonView.RPC("DistributeCards", PhotonTargets.Others, CardsLogicNetwork.num[0], CardsLogicNetwork.turn);
                    }
                    Debug.Log(CardsLogicNetwork.num[0] + " sasa");
                    CardChangingMul.flags[0] = false;
                    // TurnAnimator adds the card to the current seat's hand before the animation
                    // is set up, and it returns the controller for that seat.
                    s = TurnAnimator(CardsLogicNetwork.num[0]);
                    Debug.Log(s);
                    GameObject.Find(tossPlay[CardsLogicNetwork.num[0]].name).GetComponent<Image>().sprite = back;
                    tossPlay[CardsLogicNetwork.num[0]].runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                    tossPlay[CardsLogicNetwork.num[0]].enabled = true;
                    // Deals set "flag2"; tosses set "flag1". Both are bool parameters of the
                    // loaded controllers.
                    tossPlay[CardsLogicNetwork.num[0]].SetBool("flag2", true);

                    audioSource.PlayOneShot(cardsDistribution);
                }

                if (CardChangingMul.timer > 0.3f && CardChangingMul.flags[1])
                {
                    photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                    seatView.photonViewe = seatView.GetComponent<PhotonView>();
                    if (seatView.photonView.isMine)
                    {
                        Debug.Log("photonsview4.photonView.isMine");
                        // Buffered, so a player who joins later is still sent this card.
                        seatView.photonView.RPC("DistributeCards", PhotonTargets.OthersBuffered, CardsLogicNetwork.num[1], CardsLogicNetwork.turn);
                    }
                    Debug.Log(CardsLogicNetwork.num[1] + " sasa");
                    CardChangingMul.flags[1] = false;
                    s = TurnAnimator(CardsLogicNetwork.num[1]);
                    Debug.Log(s);
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                    GameObject.Find(tossPlay[CardsLogicNetwork.num[1]].name).GetComponent<Image>().sprite = back;
                    tossPlay[CardsLogicNetwork.num[1]].enabled = true;
                    tossPlay[CardsLogicNetwork.num[1]].runtimeAnimatorController = controller;
                    tossPlay[CardsLogicNetwork.num[1]].SetBool("flag2", true);

                    audioSource.PlayOneShot(cardsDistribution);
                }

                if (CardChangingMul.timer > 0.4f && CardChangingMul.flags[2])
                {
                    photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                    seatView.photonViewe = seatView.GetComponent<PhotonView>();
                    if (seatView.photonView.isMine)
                    {
                        Debug.Log("photonsview4.photonView.isMine");
                        seatView.photonView.RPC("DistributeCards", PhotonTargets.OthersBuffered, CardsLogicNetwork.num[2], CardsLogicNetwork.turn);
                    }
                    Debug.Log(CardsLogicNetwork.num[2] + " sasa");
                    CardChangingMul.flags[2] = false;
                    s = TurnAnimator(CardsLogicNetwork.num[2]);
                    Debug.Log(s);
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                    GameObject.Find(tossPlay[CardsLogicNetwork.num[2]].name).GetComponent<Image>().sprite = back;
                    tossPlay[CardsLogicNetwork.num[2]].enabled = true;
                    tossPlay[CardsLogicNetwork.num[2]].runtimeAnimatorController = controller;
                    tossPlay[CardsLogicNetwork.num[2]].SetBool("flag2", true);

                    audioSource.PlayOneShot(cardsDistribution);
                }

                if (CardChangingMul.timer > 0.5f && CardChangingMul.flags[3])
                {
                    photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                    seatView.photonViewe = seatView.GetComponent<PhotonView>();
                    if (seatView.photonView.isMine)
                    {
                        Debug.Log("photonsview4.photonView.isMine");
                        seatView.photonView.RPC("DistributeCards", PhotonTargets.OthersBuffered, CardsLogicNetwork.num[3], CardsLogicNetwork.turn);
                    }
                    Debug.Log(CardsLogicNetwork.num[3] + " sasa");
                    CardChangingMul.flags[3] = false;
                    s = TurnAnimator(CardsLogicNetwork.num[3]);
                    Debug.Log(s);
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                    GameObject.Find(tossPlay[CardsLogicNetwork.num[3]].name).GetComponent<Image>().sprite = back;
                    tossPlay[CardsLogicNetwork.num[3]].runtimeAnimatorController = controller;
                    tossPlay[CardsLogicNetwork.num[3]].enabled = true;
                    tossPlay[CardsLogicNetwork.num[3]].SetBool("flag2", true);

                    audioSource.PlayOneShot(cardsDistribution);
                }

                // The fifth card is dealt only while control is below 5, that is, while fewer than
                // four deals have been recorded.
                if (CardChangingMul.control < 5 && CardChangingMul.timer > 0.6f && CardChangingMul.flags[4])
                {
                    photonsview seatView = GameObject.Find("p2(Clone)").GetComponent<photonsview>();
                    seatView.photonViewe = seatView.GetComponent<PhotonView>();
                    if (seatView.photonView.isMine)
                    {
                        Debug.Log("photonsview4.photonView.isMine");
                        seatView.photonView.RPC("DistributeCards", PhotonTargets.OthersBuffered, CardsLogicNetwork.num[4], CardsLogicNetwork.turn);
                    }
                    Debug.Log(CardsLogicNetwork.num[4] + " sasa");
                    CardChangingMul.flags[4] = false;
                    s = TurnAnimator(CardsLogicNetwork.num[4]);
                    Debug.Log(s);
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                    GameObject.Find(tossPlay[CardsLogicNetwork.num[4]].name).GetComponent<Image>().sprite = back;
                    tossPlay[CardsLogicNetwork.num[4]].runtimeAnimatorController = controller;
                    tossPlay[CardsLogicNetwork.num[4]].enabled = true;
                    tossPlay[CardsLogicNetwork.num[4]].SetBool("flag2", true);

                    audioSource.PlayOneShot(cardsDistribution);
                }
            }
        }
        if (GameObject.Find("p3(Clone)") != null && GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine)
        {
            if (CardChangingMul.control < 5)
            {
               
            }
        }
    }
    /// <summary>
    /// Seat number for each recorded deal, at slot control-1, as chosen by ChangeTurn. Later seats
    /// are derived from earlier entries, so the slots must be filled in order.
    /// </summary>
    public int[] turns;

    /// <summary>
    /// Picks "P4" followed by the seat stored for the current slot. Seats outside 1 to 4, including
    /// 0 from ChangeTurn, leave s unchanged. The caller has already written turns[control-1].
    /// </summary>
    String SecondPlayerTurnAnimator()
    {
        Debug.Log("turns[control - 1]   " + turns[control - 1]);
        if(turns[control - 1] == 1)
        {
            s = "P41";
        }
        else if(turns[control - 1] == 2)
        {
            s = "P42";
        }
        else if (turns[control - 1] == 3)
        {
            s = "P43";
        }
        else if (turns[control - 1] == 4)
        {
            s = "P44";
        }

        return s;
    }

    /// <summary>
    /// Like SecondPlayerTurnAnimator but returns names from the "P2" family.
    /// </summary>
    String ThirdPlayerTurnAnimator()
    {

        Debug.Log("turns[control - 1]   " + turns[control - 1]);
        if (turns[control - 1] == 1)
        {
            s = "P21";
        }
        else if (turns[control - 1] == 2)
        {
            s = "P22";
        }
        else if (turns[control - 1] == 3)
        {
            s = "P23";
        }
        else if (turns[control - 1] == 4)
        {
            s = "P24";
        }

        return s;
    }

    /// <summary>
    /// Like SecondPlayerTurnAnimator but returns names from the "P3" family.
    /// </summary>
    String FourthPlayerTurnAnimator()
    {
        Debug.Log("turns[control - 1]   " + turns[control - 1]);
        if (turns[control - 1] == 1)
        {
            s = "P31";
        }
        else if (turns[control - 1] == 2)
        {
            s = "P32";
        }
        else if (turns[control - 1] == 3)
        {
            s = "P33";
        }
        else if (turns[control - 1] == 4)
        {
            s = "P34";
        }

        return s;
    }



    /// <summary>
    /// Set true by every deal-replay method and false in Start; this class never reads it.
    /// </summary>
    public static bool isdDistribute;

    /// <summary>
    /// Replays one dealt card with the "P4" controller family. It records the card's seat and name
    /// at slot control-1, appends them to the TurnHandler's t2 text, animates the card face down
    /// with "flag2", plays the deal sound and then advances control. The turn argument is used only
    /// when control is 1.
    /// </summary>
    public void SecondPlayerCardDistributionAnimator(int cardNo, int turn)
    {
        isdDistribute = true;
        // The seat must be stored before SecondPlayerTurnAnimator runs, because that method reads
        // it back from the same slot.
        turns[control - 1] = ChangeTurn(turn);
        // The name stored here is what CardMatch searches later.
        cardsName[control - 1] = tossPlay[cardNo].name;
        // Writes to t2 on the TurnHandler object's instance, which may not be this one; the lookup
        // fails if that object or component is missing.
        CardChangingMul x = GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();

        Text playernametext = x.t2;
        string z1 = x.t2.text;
        playernametext.text = z1 + "  " + turns[control - 1] + "  " + cardsName[control - 1];
        // The controller is chosen from the stored seat rather than from the turn argument, so
        // later deals follow ChangeTurn's rotation.
        s = SecondPlayerTurnAnimator();
        Debug.Log(s);
        GameObject.Find(tossPlay[cardNo].name).GetComponent<Image>().sprite = back;
        tossPlay[cardNo].runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
        tossPlay[cardNo].enabled = true;
        tossPlay[cardNo].SetBool("flag2", true);

        audioSource.PlayOneShot(cardsDistribution);

        // Increments only after all slot writes, so every use of control-1 in this call points to
        // the same slot.
        control++;
        
    }
    /// <summary>
    /// Card name of each recorded deal by slot. Unfilled slots stay null.
    /// </summary>
    public string[] cardsName;
    /// <summary>
    /// Same steps as SecondPlayerCardDistributionAnimator, but with the "P2" controller family.
    /// </summary>
    public void ThirdPlayerCardDistributionAnimator(int cardNo, int turn)
    {
        isdDistribute = true;
        turns[control - 1] = ChangeTurn(turn);

        cardsName[control - 1] = tossPlay[cardNo].name;
        CardChangingMul x = GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();

        Text playernametext = x.t2;
        string z1 = x.t2.text;
        playernametext.text = z1 + "  " + turns[control - 1] + "  " + cardsName[control - 1];
        s = ThirdPlayerTurnAnimator();
        Debug.Log(s);
        GameObject.Find(tossPlay[cardNo].name).GetComponent<Image>().sprite = back;
         tossPlay[cardNo].runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
        tossPlay[cardNo].enabled = true;
        tossPlay[cardNo].SetBool("flag2", true);

        audioSource.PlayOneShot(cardsDistribution);
        control++;
        
    }
    /// <summary>
    /// Same steps as SecondPlayerCardDistributionAnimator, but with the "P3" controller family.
    /// </summary>
    public void FourthPlayerCardDistributionAnimator(int cardNo, int turn)
    {
        isdDistribute = true;
        turns[control - 1] = ChangeTurn(turn);
        cardsName[control - 1] = tossPlay[cardNo].name;
        CardChangingMul x = GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();

        Text playernametext = x.t2;
        string z1 = x.t2.text;
        playernametext.text = z1 + "  " + turns[control - 1] + "  " + cardsName[control - 1];
        s = FourthPlayerTurnAnimator();
        Debug.Log(s);
        GameObject.Find(tossPlay[cardNo].name).GetComponent<Image>().sprite = back;
        tossPlay[cardNo].runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
        tossPlay[cardNo].enabled = true;
        tossPlay[cardNo].SetBool("flag2", true);

        audioSource.PlayOneShot(cardsDistribution);
        control++;
        
    }

    /// <summary>
    /// Returns the first deal slot whose stored name equals cardName, searching all 52 slots.
    /// </summary>
    public int CardMatch(string cardName)
    {
        for(int i = 0; i < 52; i++)
        {
            if(cardsName[i] == cardName)
            {
                return i;
            }
        }

        // The same 0 is returned for a match in slot 0 and for no match, so the return value alone
        // cannot tell them apart.
        return 0;
    }

    /// <summary>
    /// Chooses the seat for deal slot control. Slots 1 to 20 come in four groups of five and slots
    /// 21 to 52 in eight groups of four, giving 52 in all. The first group takes the caller's turn,
    /// and each later group takes the seat after the last slot of the group before, read from
    /// turns.
    /// </summary>
    int ChangeTurn(int turn)
    {
        // Only the first deal uses the turn argument; every later seat is derived from turns.
        if (control == 1)
        {
            return turn;
        }
        // Slots 2 to 5 stay with the first seat, which is stored in turns[0].
        if (control >= 2 && control <= 5)
        {
            return turns[0];
        }
        // x % 4 + 1 moves to the next seat: 1 to 2, 2 to 3, 3 to 4 and 4 back to 1. Example: turn
        // 3 at slot 1 gives 3 for slots 1 to 5, 4 for slots 6 to 10, 1 for 11 to 15, 2 for 16 to
        // 20 and 3 for 21 to 24.
        if (control >= 6 && control <= 10)
        {
            return turns[4] % 4 + 1;
        }
        if (control >= 11 && control <= 15)
        {
            return turns[9] % 4 + 1;
        }
        if (control >= 16 && control <= 20)
        {
            return turns[14] % 4 + 1;
        }
        // From slot 21 on the groups hold four cards, so each one reads the last slot of the group
        // before: index 19, then 23, 27 and so on up to 47.
        if (control >= 21 && control <= 24)
        {
            return turns[19] % 4 + 1;
        }
        if (control >= 25 && control <= 28)
        {
            return turns[23] % 4 + 1;
        }
        if (control >= 29 && control <= 32)
        {
            return turns[27] % 4 + 1;
        }
        if (control >= 33 && control <= 36)
        {
            return turns[31] % 4 + 1;
        }
        if (control >= 37 && control <= 40)
        {
            return turns[35] % 4 + 1;
        }
        if (control >= 41 && control <= 44)
        {
            return turns[39] % 4 + 1;
        }
        if (control >= 45 && control <= 48)
        {
            return turns[43] % 4 + 1;
        }
        if (control >= 49 && control <= 52)
        {
            return turns[47] % 4 + 1;

        }
        // Returns 0 when control is outside 1 to 52. The *TurnAnimator mappers do not handle 0 and
        // keep the previous controller name.
        return 0;
    }
}
