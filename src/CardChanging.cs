/*
 * Drives the opening card animations from static state in CardsLogic: either one toss of card
 * CardsLogic.num1, or a timed deal of up to five cards listed in CardsLogic.num. For each card,
 * Update loads an animator controller from Resources named for the current turn's player, puts it
 * on that card's Animator, sets a bool to start it and plays a sound. During the deal,
 * TurnAnimator also adds each card to the current player's hand. Start resets the static fields,
 * and Update reads them between frames so each step happens once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardChanging : MonoBehaviour
{
	/// <summary>
	/// Played once per toss; cardsDistribution is played once per dealt card.
	/// </summary>
	public AudioClip tossSound;
    public AudioClip cardsDistribution;
    private AudioSource audioSource;
    /// <summary>
    /// Face-down sprite put on a card's Image before its deal or opponent-toss animation starts.
    /// </summary>
    public Sprite back;
    public static bool flag;
    public static int count;
    public Animator[] c1;
    public Animator[] tossPlay;
    /// <summary>
    /// Seconds the deal branch has been running; the per-card deal thresholds are measured against
    /// it.
    /// </summary>
    public static float timer = 0;
    /// <summary>
    /// Gate for Update: cleared when the toss branch runs so the toss plays once, and required true
    /// for the deal branch.
    /// </summary>
    public static bool controlUpdate;
    
    /// <summary>
    /// One entry per deal slot; a slot is dealt only while its entry is true, so each slot fires
    /// once. It has 52 entries, but only indices 0 to 4 are read here.
    /// </summary>
    public static bool[] flags;
    /// <summary>
    /// Compared with 13 to allow any dealing and with 5 to allow the fifth card; Start sets it to
    /// 1.
    /// </summary>
    public static int control;
    string s;
    /// <summary>
    /// Resets the shared static state whenever the component starts, since static fields otherwise
    /// keep their values across scene loads.
    /// </summary>
    void Start()
    {
        timer = 0;
        flag = false;
        count = 0;
        audioSource = GetComponent<AudioSource>();
        control = 1;
        flags = new bool[52];
        for (int i = 0; i < 52; i++)
        {
            flags[i] = true;
        }
        controlUpdate =true;
        count = 0;
    }
    /// <summary>
    /// Adds card cardNum to the hand of the player whose turn it is and returns that player's
    /// controller name. Suit is cardNum / 13 + 1 and value is cardNum % 13 + 1, so card 27 becomes
    /// suit 3, value 2, and card 51 becomes suit 4, value 13. A turn outside 1 to 4 adds nothing
    /// and returns whatever s last held.
    /// </summary>
    string TurnAnimator(int cardNum)
    {   Debug.Log(CardsLogic.turn);
        if (CardsLogic.turn == 1)
        { int suit = cardNum / 13 + 1;
            int value = cardNum % 13 + 1;
            CardsLogic.p1.cards.Add(new Card(suit, value, false,cardNum));
        s="P1 1";
        }
		else if(CardsLogic.turn==2)
        {
            int suit = cardNum / 13 + 1;
            int value = cardNum % 13 + 1;
            CardsLogic.p2.cards.Add(new Card(suit, value, false, cardNum));
         s="P2 1";
        }
		else if(CardsLogic.turn == 3)
        {
            int suit = cardNum/13+1;
            int value = cardNum%13+1;
            CardsLogic.p3.cards.Add(new Card(suit,value,false, cardNum));
            s = "P3 1";
        }
        else if(CardsLogic.turn == 4)
        {
            int suit = cardNum / 13 + 1;
            int value = cardNum % 13 + 1;
            CardsLogic.p4.cards.Add(new Card(suit, value, false,cardNum));
            s="P4 1";
        }
        return s;

    }

    /// <summary>
    /// Runs at most one branch per frame: the toss when changeTurn is false, or the timed deal when
    /// changeTurn is true and tosstrue is false; both need controlUpdate true.
    /// </summary>
    void Update()
    {
        if (CardsLogic.changeTurn == false && controlUpdate==true)
        {
            // Cleared first so the toss plays once; this also keeps the deal branch off until
            // controlUpdate is set true again.
            controlUpdate = false;
            
            if (CardsLogic.tosstrue== true)
            {
              
                // On turn 1 the tossed card is shown face up, using the Resources sprite named
                // like the animator's object; other turns show the back.
                if (CardsLogic.turn == 1)
                {
                    string str = "P1 1";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(str, typeof(RuntimeAnimatorController));
                    // tossPlay is indexed by card number, so CardsLogic.num1 selects the tossed
                    // card's animator.
                    tossPlay[CardsLogic.num1].runtimeAnimatorController = controller;
                    GameObject Go = GameObject.Find(tossPlay[CardsLogic.num1].name);
                    
                    Sprite cardFront = (Sprite)Resources.Load(tossPlay[CardsLogic.num1].name, typeof(Sprite));
                    Image imageGo = Go.GetComponent<Image>();
                    imageGo.sprite = cardFront;
                    tossPlay[CardsLogic.num1].enabled = true;
                    Debug.Log(tossPlay[CardsLogic.num1] + " " + str);
                    // flag1 starts the toss in the loaded controller; the deal uses flag2 instead.
                    tossPlay[CardsLogic.num1].SetBool("flag1", true);
                    audioSource.PlayOneShot(tossSound);
                }
                else if(CardsLogic.turn==2)
                {
                    string str1 = tossPlay[CardsLogic.num1].name;
                    Image imageGo = GameObject.Find(str1).GetComponent<Image>();
                    imageGo.sprite = back;
                    string str = "P2 1";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(str, typeof(RuntimeAnimatorController));
                    tossPlay[CardsLogic.num1].runtimeAnimatorController = controller;
                    tossPlay[CardsLogic.num1].enabled = true;
                    tossPlay[CardsLogic.num1].SetBool("flag1", true);
                    audioSource.PlayOneShot(tossSound);
                }
                else if(CardsLogic.turn ==3)
                {
                    string str1 = tossPlay[CardsLogic.num1].name;
                    Image imageGo = GameObject.Find(str1).GetComponent<Image>();
                    imageGo.sprite = back;
                    string str = "P3 1";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(str, typeof(RuntimeAnimatorController));
                    tossPlay[CardsLogic.num1].runtimeAnimatorController = controller;
                    tossPlay[CardsLogic.num1].enabled = true;
                    tossPlay[CardsLogic.num1].SetBool("flag1", true);
                    audioSource.PlayOneShot(tossSound);
                }
                else if(CardsLogic.turn ==4)
                {
                    string str1 = tossPlay[CardsLogic.num1].name;
                    Image imageGo = GameObject.Find(str1).GetComponent<Image>();
                    imageGo.sprite = back;
                    string str = "P4 1";
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(str, typeof(RuntimeAnimatorController));
                    tossPlay[CardsLogic.num1].runtimeAnimatorController = controller;
                    tossPlay[CardsLogic.num1].enabled = true;
                    tossPlay[CardsLogic.num1].SetBool("flag1", true);
                    audioSource.PlayOneShot(tossSound);
                }
            }
        }
        else if (CardsLogic.tosstrue == false && controlUpdate==true)
        {

            // Within this class only this branch advances timer, so the thresholds count time
            // spent dealing, not time since Start.
            timer += Time.deltaTime;


            if (control < 13)
            {
                // Cards go out 0.1 seconds apart, starting at 0.2 seconds. If one frame's
                // deltaTime jumps past several thresholds, all those cards are dealt in that
                // frame, in slot order. Each slot's flag is cleared before dealing so it fires
                // once.
                if(timer>0.2f&&flags[0]==true)
                {   flags[0] = false;
                    // TurnAnimator must run before the controller is loaded, because it records
                    // the card in the hand and also supplies the controller name s.
                    s = TurnAnimator(CardsLogic.num[0]);
                    Debug.Log(s);
                    string str1 = tossPlay[CardsLogic.num[0]].name;
                    Image imageGo = GameObject.Find(str1).GetComponent<Image>();
                    imageGo.sprite = back;
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                    tossPlay[CardsLogic.num[0]].runtimeAnimatorController = controller;
                    tossPlay[CardsLogic.num[0]].enabled = true;
                    tossPlay[CardsLogic.num[0]].SetBool("flag2", true);
                    audioSource.PlayOneShot(cardsDistribution);
                }

                if (timer > 0.3f && flags[1] == true)
                {
                    Debug.Log(CardsLogic.num[1]+" sasa");
                    flags[1] = false;
                    s = TurnAnimator(CardsLogic.num[1]);
                    Debug.Log(s);
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                    string str1 = tossPlay[CardsLogic.num[1]].name;
                    Image imageGo = GameObject.Find(str1).GetComponent<Image>();
                    imageGo.sprite = back;
                    tossPlay[CardsLogic.num[1]].enabled = true;
                    tossPlay[CardsLogic.num[1]].runtimeAnimatorController = controller;
                    tossPlay[CardsLogic.num[1]].SetBool("flag2", true);
                    audioSource.PlayOneShot(cardsDistribution);
                }

                if (timer > 0.4f && flags[2] == true)
                {
                    Debug.Log(CardsLogic.num[2] + " sasa");
                    flags[2] = false;
                    s = TurnAnimator(CardsLogic.num[2]);
                    Debug.Log(s);
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                    string str1 = tossPlay[CardsLogic.num[2]].name;
                    Image imageGo = GameObject.Find(str1).GetComponent<Image>();
                    imageGo.sprite = back;
                    tossPlay[CardsLogic.num[2]].enabled = true;
                    tossPlay[CardsLogic.num[2]].runtimeAnimatorController = controller;
                    tossPlay[CardsLogic.num[2]].SetBool("flag2", true);
                    audioSource.PlayOneShot(cardsDistribution);
                }

                if (timer > 0.5f && flags[3] == true)
                {
                    Debug.Log(CardsLogic.num[3] + " sasa");
                    flags[3] = false;
                    s = TurnAnimator(CardsLogic.num[3]);
                    Debug.Log(s);
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                    string str1 = tossPlay[CardsLogic.num[3]].name;
                    Image imageGo = GameObject.Find(str1).GetComponent<Image>();
                    imageGo.sprite = back;
                    tossPlay[CardsLogic.num[3]].runtimeAnimatorController = controller;
                    tossPlay[CardsLogic.num[3]].enabled = true;
                    tossPlay[CardsLogic.num[3]].SetBool("flag2", true);
                    audioSource.PlayOneShot(cardsDistribution);
                }

                // The fifth card is dealt only while control is below 5, so a deal at a higher
                // control gives four cards.
                if (control < 5 && timer > 0.6f && flags[4] == true)
                {
                    Debug.Log(CardsLogic.num[4] + " sasa");
                    flags[4] = false;
                    s = TurnAnimator(CardsLogic.num[4]);
                    Debug.Log(s);
                    RuntimeAnimatorController controller = (RuntimeAnimatorController)Resources.Load(s, typeof(RuntimeAnimatorController));
                  
                    string str1 = tossPlay[CardsLogic.num[4]].name;
                    Image imageGo = GameObject.Find(str1).GetComponent<Image>();
                    imageGo.sprite = back;
                    tossPlay[CardsLogic.num[4]].enabled = true;
                    tossPlay[CardsLogic.num[4]].runtimeAnimatorController = controller;
                    tossPlay[CardsLogic.num[4]].SetBool("flag2", true);
                    audioSource.PlayOneShot(cardsDistribution);
                }
            }

        }
    }
 }
