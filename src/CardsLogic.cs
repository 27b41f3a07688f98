/*
 * Runs the opening of a four-player card game on a 52-card deck. Update is a per-frame state
 * machine: it draws random cards one by one until one of four fixed indices turns up, which fixes
 * the dealer and the player after them. It then returns drawn cards to the table, deals five
 * cards, has a trump suit ("rung") chosen, and deals further batches of five or four. Static flags
 * (tossEnded, changeTurn, controlU, flagistan, rungCaller) and the shared num buffer carry state
 * between Update, the coroutines, the UI callback SelectRung and other classes such as
 * CardChanging and GamePlay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


/* JACK-> C-13=12  10=9  7=6  D-26=25  23=22  20=19   H-39=38  36=35  33=32   S-52=51  49=48  46=45 */

public class CardsLogic : MonoBehaviour
{
    public GameObject gamesPopup;
    public Text gamesPopupText;
    /// <summary>
    /// Player after the dealer, 1 to 4. Toss1 sets it, wrapping 4 to 1; this player deals first and
    /// chooses the rung.
    /// </summary>
    public static int startPlayer;
    public static Player p1;
    public static Player p2;
    public static Player p3;
    public static Player p4;
    public Text t;
    /// <summary>
    /// Update stays in its dealer-finding branch while tossEnded is false; Toss1 sets it true once
    /// a dealer is found.
    /// </summary>
    public static bool tosstrue;
    public static bool tossEnded;
    /// <summary>
    /// Gates each dealer-finding draw: Toss1 clears it, so Update draws once each time it is set
    /// true.
    /// </summary>
    public  static bool changeTurn;
    public static int turn;
    public static int num1;
    public static string[] cardsName;
    /// <summary>
    /// Trump suit 1 to 4, numbered as in suitChecker; set by rungCallup for players 2 to 4 or by
    /// SelectRung for player 1.
    /// </summary>
    public static int selectedRung;
    /// <summary>
    /// One-shot request read and cleared in Update's dealing branch; which step runs depends on
    /// CardChanging.control and rungCaller.
    /// </summary>
    public static bool flagistan;
    public Image RungShow;
    public RectTransform t2;
    public GamePlay gameplayObj;

    public CardChanging cardChangeObj;

    public Image[] rungCardss;
    /// <summary>
    /// Must be true before Update resets the table and deals the first five cards; that branch sets
    /// it back to false after dealing.
    /// </summary>
    public static bool controlU;
    /// <summary>
    /// wait1 delays the first deal, timer gates the toss and deal steps, and timerForPopup drives
    /// the staged popup texts.
    /// </summary>
    private float wait1, timer, timerForPopup;
    
    public Animator[] rungAnimator;
    // JACK-> C-13=12  10=9  7=6  D-26=25  23=22  20=19   H-39=38  36=35  33=32   S-52=51  49=48  46=45
    
    public List<Card> _deck = new List<Card>();
    /// <summary>
    /// Element-wise copy of the first five dealt indices, so flipCards can still show them after
    /// later Toss calls overwrite num.
    /// </summary>
    public int[] rungCards = new int[5];
    public bool flag1 = true;
    /// <summary>
    /// Shared draw buffer: Toss fills the first size entries and sorts them ascending; rungCallup
    /// scores all five entries.
    /// </summary>
    public static int[] num = new int[5];

    public void pointerd()
    {
        Debug.Log("He;z;cmczl");
    }
    void Start()
    {

        popupAllower = false;
        gamesPopup.SetActive(false);
        // Resets the time scale to 1 so the deltaTime timers and WaitForSeconds calls below
        // advance.
        Time.timeScale = 1;

        wait1 = 0;
        timer = 0;
        flag1 = true;
        // Requires at least three entries in popUpTextObj and popUpImageObj.
        popUpText1 = popUpTextObj[0].GetComponent<Text>();
        popUpText2 = popUpTextObj[1].GetComponent<Text>();
        popUpText3 = popUpTextObj[2].GetComponent<Text>();


       popUpImage1 = popUpImageObj[0].GetComponent<Image>();
       popUpImage2 = popUpImageObj[1].GetComponent<Image>();
       popUpImage3 = popUpImageObj[2].GetComponent<Image>();
        
        rungCaller = false;
       p1 = new Player ("John",1,3);
       p2 = new Player ("Tyrell",2,4);
       p3 = new Player ("Rob",3,1);
       p4 = new Player ("Tywin",4,2);
       flagistan = false;
       controlU = false;
       changeTurn = true;
			turn = 1;

        tosstrue = true;
		tossEnded = false;
        
        // Clearing first means the loops below leave exactly 52 cards.
        _deck.Clear();

        for (int i = 1; i <= 4; i++)
        {

            for (int j = 1; j <= 13; j++)
            {
                // cardNumber is the card's list position, (suit-1)*13 + rank-1.
                int cardNumber = ((i - 1) * 13 + j - 1);
                // Each card starts with status false, meaning not drawn; Toss1, Toss and reset
                // rely on it to keep draws unique. Example: suit 2, rank 1 gets number 13.
                _deck.Add(new Card(i, j, false, cardNumber));
            }
        }
        Debug.Log("Deck size: " + _deck.Count);
    }
    void Update()
    {
         if(tossEnded==false)
        {
        if(changeTurn == true)
        {
           // Popup stages: "You are Team 1" until 1.5 s, "Jack Piece" until 3 s, then the popup
           // hides and timer starts counting.
           timerForPopup += Time.deltaTime;
           t.text="Jack Piece";
           if(timerForPopup<1.5f)
           {
                 popUpText2.text="You are Team 1";
               popUpTextObj[0].SetActive(false);
                 popUpTextObj[1].SetActive(true);
                popUpImageObj[0].SetActive(false);
                 popUpImageObj[1].SetActive(true);
               popUp.SetActive(true);
           }
           else if(timerForPopup<3)
           {
               popUpText1.text="Jack Piece";
               popUpTextObj[0].SetActive(true);
                 popUpTextObj[1].SetActive(false);
                popUpImageObj[0].SetActive(true);
                 popUpImageObj[1].SetActive(false);
               popUp.SetActive(true);
            }
            else
           {
               Debug.Log(t.text);
             popUpTextObj[0].SetActive(false);
                 popUpTextObj[1].SetActive(true);
                popUpImageObj[0].SetActive(false);
                 popUpImageObj[1].SetActive(true);
             popUp.SetActive(false);
             timer+=Time.deltaTime;
            }
            // Toss1 runs once timer passes 0.3. Neither timer is reset here, so later rounds skip
            // the popups and draw on the first frame changeTurn is true again.
            if(timer>0.3)
            {
            Toss1();
        }
        }
        }


       else
        {
        // Toss1 zeroes timerForPopup when it finds the dealer, so these popups restart from zero.
        timerForPopup +=Time.deltaTime;
        if(timerForPopup<=1.5f)
        {
           
            popUpText2.text="Player "+yoTurn+" is Dealing";
            popUp.SetActive(true);
            // Holds timer at 0.4 while the dealer popup shows, so the deal below can start about
            // 0.1 s after the popups end.
            timer =0.4f;
        }
        else if(timerForPopup>1.5f && timerForPopup<2.5f)
        {
            popUpText2.text="Distributing Cards...";
            popUp.SetActive(true);
        }
        else if(GamePlay.gameStart==false)
        {
            popUp.SetActive(false);
            timer+=Time.deltaTime;
        }
        
{
            // Runs every frame whatever the popup stage above. reset is started on each frame this
            // holds. Once wait1 passes one second, five cards are dealt with turn set to the
            // player after the dealer.
            if(timer> 0.5 && controlU==true)
            {
                StartCoroutine(reset());
                wait1+=Time.deltaTime;
                if(wait1>1)
                {
                controlU = false;
                turn = startPlayer;
                print(turn); 
                Toss(5);
                CardChanging.controlUpdate = true;
                rungCards[0] = num[0];
                rungCards[1] = num[1];
                rungCards[2] = num[2];
                rungCards[3] = num[3];
                rungCards[4] = num[4];

                    wait1=0;
                }
            }
        }   

     // Clearing flagistan first makes each request run at most once.
     if(flagistan==true)
            {
            flagistan = false;
                // With no rung chosen, control equal to 2 starts rung selection; once rungCaller
                // is true, control below 5 deals five cards and control 5 to 12 deals four.
                // Example: control 7 with rungCaller true fails the first two tests and calls
                // Toss(4).
                if(CardChanging.control-1==1 && rungCaller==false)
                {
                    StartCoroutine(flipCards());
                    Debug.Log("Yup");
                }
                else if(CardChanging.control<5 && rungCaller==true)
                {
                    Toss(5);
                    Debug.Log("Hello");
                }
                else if(CardChanging.control<13 && rungCaller==true)
                {
                    Debug.Log("Hello12345");
                    Toss(4);
                }
            }
        }
        
    }
    IEnumerator flipCards()
    {
        float time = 0;
    // Waits about half a second of frames; the check after the loop then always holds.
    while(time <= 0.5f)
    {
        time+=Time.deltaTime;
        yield return null;
    }
    if(time>0.5f)
        {
            string s = null;
            
        // Players 2 to 4 pick the rung automatically; player 1 is shown the five cards and picks
        // through SelectRung.
        if(startPlayer !=1)
            {
                gamesPopup.SetActive(true);
                gamesPopupText.text="Player "+startPlayer+" is selecting rung";
                yield return new WaitForSeconds (2);
                gamesPopup.SetActive(false);
                rungCallup();
        if(startPlayer ==2)
        {
          // Uses the rungAnimator entry at index startPlayer - 1 and loads the sprite whose
          // resource name is the suit number.
          Image card = GameObject.Find(rungAnimator[1].name).GetComponent<Image>();
          card.color = new Color(255,255,255,255);
          var cardFront = Resources.Load(selectedRung.ToString(), typeof(Sprite)) as Sprite;
          card.sprite = cardFront;
          rungAnimator[1].SetBool("rung", true);
          
         
        }
        
        if(startPlayer == 3)
        {
            Image card = GameObject.Find(rungAnimator[2].name).GetComponent<Image>();
          card.color = new Color(255,255,255,255);
           var cardFront = Resources.Load(selectedRung.ToString(), typeof(Sprite)) as Sprite;
          card.sprite = cardFront;
          rungAnimator[2].SetBool("rung", true);
          
          
           
        }
        if(startPlayer == 4)
        {
            Image card = GameObject.Find(rungAnimator[3].name).GetComponent<Image>();
          card.color = new Color(255,255,255,255);
           var cardFront = Resources.Load(selectedRung.ToString(), typeof(Sprite)) as Sprite;
          card.sprite = cardFront;
          rungAnimator[3].SetBool("rung", true);
          
          

        }
         gamesPopup.SetActive(true);
                gamesPopupText.text="Player "+startPlayer+" selected "+suitChecker(selectedRung)+"as RUNG";
                yield return new WaitForSeconds (2);
                gamesPopup.SetActive(false);
                // Setting both flags lets the next Update take the rungCaller branches and deal
                // the next cards.
                rungCaller = true;
                flagistan = true;
    }
      else
                {   
                  gamesPopup.SetActive(true);
                gamesPopupText.text="Please select the rung";
                    yield return new WaitForSeconds (2);
                gamesPopup.SetActive(false);
                   
               
                   
                for(int i=0;i<5;i++)
            {
            
             // Sprite names come from the CardChanging tossPlay entries at the dealt indices kept
             // in rungCards.
             s = cardChangeObj.tossPlay[rungCards[i]].name;
            
            var cardFront = Resources.Load(s, typeof(Sprite)) as Sprite;
              rungCardss[i].sprite = cardFront;
                
            }
            
          rungAnimator[0].SetBool("rung", true);
                
                }
        }
    }

        /// <summary>
        /// Returns every drawn card (status true) to the tabletop face down and marks it undrawn
        /// again.
        /// </summary>
        IEnumerator reset()
        {
            for(int i=0;i<52;i++)
        {
          if(_deck[i].status== true)
          {
             _deck[i].status= false;
             string suitv = suitChecker(_deck[i].suit);
             // Builds the object name from the suit name, which ends in a space, plus the card's
             // number field; suit 3 with number 7 gives "Heart 7".
             suitv = suitv+_deck[i].number;
             GameObject otherCard1 = GameObject.Find(suitv);
             otherCard1.transform.SetParent(GameObject.Find("Tabletop").GetComponent<Transform>());
             // Reparents the card under "Tabletop" and sets its sibling index to its deck index.
             otherCard1.transform.SetSiblingIndex(i);
		          Animator resetAnimator = otherCard1.GetComponent<Animator>();
                resetAnimator.SetBool("flag2", false);
                resetAnimator.SetBool("flag1", false);

                // Disabling the animator and dropping its controller keeps the cleared flags from
                // replaying an animation.
                resetAnimator.enabled = false;

                resetAnimator.runtimeAnimatorController = null;
                otherCard1.transform.eulerAngles = new Vector3(0,0,0);
                otherCard1.transform.localScale = new Vector3(1,1,1);
                Image currentCard = otherCard1.GetComponent<Image>();
                currentCard.sprite = gameplayObj.backCard;
                // Copies anchors, offsets, scale and rotation from t2, so every returned card
                // takes t2's layout.
                RectTransform p2Rect = otherCard1.GetComponent<RectTransform>();
                p2Rect.anchorMax = t2.anchorMax;
                p2Rect.anchorMin = t2.anchorMin;
                p2Rect.transform.localScale = t2.transform.localScale;
                p2Rect.transform.eulerAngles = t2.transform.eulerAngles;
                p2Rect.offsetMin = new Vector2(t2.offsetMin.x, t2.offsetMin.y);
                p2Rect.offsetMax = new Vector2(t2.offsetMax.x, t2.offsetMax.y);
            
          }
        }
        // All the work happens before this single yield, so the reset completes in the first
        // frame.
        yield return null;
        }
    

    /// <summary>
    /// Maps suits 1 to 4 to names ending in a space; the names serve both popup text and card
    /// object names. Any other value gives an empty string.
    /// </summary>
    string suitChecker(int num)
    {
     string str = string.Empty;
           if(num==1)
           {
               str = "Club ";
           }
           else if(num==2)
           {
              str = "Diamond ";
           }
            else if(num==3)
           {
               str = "Heart ";
           }
           else if(num==4)
           {
               str = "Spades ";
           }
        return str;
    }
    
    /// <summary>
    /// Draws one random undrawn card; the dealer is found only when the card is one of four set
    /// indices.
    /// </summary>
    void Toss1()
    {
        changeTurn = false;
        num1 = Random.Range(0,52);
        // Redraws until it hits an undrawn card, so at least one card must be undrawn.
        while(_deck[num1].status==true)
        {
            num1 = Random.Range(0,52);
        }
        // Each of these four indices sits at offset 9 within its 13-card suit block.
        if(num1== 9 || num1==22 || num1==35 || num1==48)
        {
			

            t.text="Player "+turn + " is Dealing";
            Debug.Log("Player "+turn + " is Dealing");
            tossEnded = true;
            timerForPopup=0;
            // The current turn becomes the dealer (yoTurn), and startPlayer becomes the next
            // player; for example, dealer 4 makes startPlayer 1.
            startPlayer = turn;
            yoTurn = turn;
            Debug.Log(startPlayer);
            if(startPlayer==4)
            {
                startPlayer =1 ;
            }
            else
            {
                startPlayer++;
            }
            
        }
		// Every drawn card stays marked, so it is not drawn again until reset clears it.
		_deck[num1].status = true;
        
        Debug.Log(num1 + "    " + turn);
		CardChanging.controlUpdate = true;
	}


   
    /// <summary>
    /// Scores the five cards in num per suit and picks the highest-scoring suit.
    /// </summary>
    void rungCallup()
{
float clubScore=0F,diamondScore=0F,heartScore=0F,spadesScore=0F;
for(int i=0;i<5;i++)
{
     Debug.Log(num[i]);
    // Within each 13-index suit block, offset 12 scores 2, offsets 9 to 11 score 1.5, offsets 6 to
    // 8 score 0.9 and lower offsets 0.5. Example: {3, 12, 20, 25, 40} gives clubs 2.5, diamonds
    // 2.9, hearts 0, spades 0.5, so diamonds.
    if(num[i]>=0 && num[i]<=12)
    {
        if(num[i]==12)
        {
            clubScore+=2;
        }
        else if (num[i]>=9 && num[i]<=11)
         {
             clubScore+=1.50f;
         }
         else if (num[i]>=6 && num[i]<=8)
         {
             clubScore+=0.9f;
         }
         else
         {
             clubScore+=0.5f;
         }
    }
    else if(num[i]>=13 && num[i]<=25)
    {
       if(num[i]==25)
        {
         diamondScore+=2;
        }
        else if (num[i]>=22 && num[i]<=24)
         {
            diamondScore+=1.50f;
         }
         else if (num[i]>=19 && num[i]<=21)
         {
             diamondScore+=0.9f;
         }
         else
         {
            diamondScore+=0.5f;
         }
    }
     else if(num[i]>=26 && num[i]<=38)
    {
       if(num[i]==38)
        {
            heartScore+=2;
         }
        else if (num[i]>=35 && num[i]<=37)
         {
             heartScore+=1.50f;
         }
         else if (num[i]>=32 && num[i]<=34)
         {
             heartScore+=0.9f;
         }
         else
         {
             heartScore+=0.5f;
         }
    }
     else if(num[i]>=39 && num[i]<=51)
    {
        if(num[i]==51)
        {
            spadesScore+=2;
        }
        else if (num[i]>=48 && num[i]<=50)
         {
             spadesScore+=1.50f;
         }
         else if (num[i]>=45 && num[i]<=47)
         {
             spadesScore+=0.9f;
         }
         else
         {
             spadesScore+=0.5f;
         }
    }
}
// The >= comparisons send ties to the later suit; clubs 2.5 against diamonds 2.5 chooses diamonds.
float bestScore = clubScore;
 selectedRung= 1;
		if(diamondScore>=bestScore)
		{
			bestScore =diamondScore;
			selectedRung = 2;
		}
		if(heartScore>=bestScore)
			{
				bestScore = heartScore;
				selectedRung =3;
			}
		if(spadesScore>=bestScore)
			{
				bestScore =spadesScore;
				selectedRung = 4;
			}
        t.text += "   " +clubScore+"    "+diamondScore+"    "+heartScore+"    "+spadesScore+"    "+selectedRung;

Debug.Log(selectedRung);
}
	/// <summary>
	/// Deals size distinct undrawn cards into the first size entries of num and marks each one
	/// drawn.
	/// </summary>
	void Toss(int size)
	{
	
			for(int j=0;j<size;j++)
			{
            
					num[j] = Random.Range(0,52);
					// Needs at least size undrawn cards for these loops to end.
					while(_deck[num[j]].status==true)
					{
						num[j] = Random.Range(0,52);
					}
					_deck[num[j]].status=true;
			}
			
       num = InsertionSorting(num,size);
		// Always shows five entries; after Toss(4), num[4] still holds an earlier value.
		t.text = num[0] +","+ num[1] +","+ num[2] + ","+ num[3] +","+ num[4] ;
		tosstrue=false;
		 Debug.Log(num[0] +","+ num[1] +","+ num[2] + ","+ num[3] +","+ num[4]);

	}


    /// <summary>
    /// Values 1 to 4 set the rung; any other value only logs. GameObject.Find returns only active
    /// objects, so "Hand 4" must be active when a choice is made.
    /// </summary>
    public void SelectRung(int i)
    {
        GameObject hand4Dialog = GameObject.Find("Hand 4");
        if(i == 1)
        {
            selectedRung = 1;
            RungShow.color = new Color(255,255,255,255);
           var cardFront = Resources.Load("1", typeof(Sprite)) as Sprite;
            RungShow.sprite = cardFront;
			hand4Dialog.SetActive(false);
            string v= "You selected Club as RUNG";
            StartCoroutine(popUps(v));
        }
                else if(i==2)
        {
            selectedRung = 2;
            RungShow.color = new Color(255,255,255,255);
           var cardFront = Resources.Load("2", typeof(Sprite)) as Sprite;
            RungShow.sprite = cardFront;
			hand4Dialog.SetActive(false);
            string v= "You selected Diamond as RUNG";
            StartCoroutine(popUps(v));
        }
        else if(i==3)
        {
			selectedRung = 3;
            RungShow.color = new Color(255,255,255,255);
           var cardFront =Resources.Load("3", typeof(Sprite)) as Sprite;
            RungShow.sprite = cardFront;
			hand4Dialog.SetActive(false);
            string v= "You selected Heart as RUNG";
            StartCoroutine(popUps(v));
        }
        else if(i==4)
        {
			selectedRung = 4;
            RungShow.color = new Color(255,255,255,255);
           var cardFront = Resources.Load("4", typeof(Sprite)) as Sprite;
            RungShow.sprite = cardFront;
			hand4Dialog.SetActive(false);
            string v= "You selected Spades as RUNG";
            StartCoroutine(popUps(v));
        }
		Debug.Log(selectedRung);
    }
    /// <summary>
    /// Shows the choice for 1.7 s, then sets both flags so the next Update deals the following
    /// cards.
    /// </summary>
    IEnumerator popUps(string s)
    {
            gamesPopup.SetActive(true);
            gamesPopupText.text=s;
            yield return new WaitForSeconds (1.7f);
              gamesPopup.SetActive(false);
              rungCaller = true;
            flagistan  = true;
    }
	/// <summary>
	/// Sorts the first size entries in place and returns the same array. Example: {30, 5, 17}
	/// becomes {5, 30, 17} at i = 1 and {5, 17, 30} at i = 2.
	/// </summary>
	int[] InsertionSorting(int [] num,int size)
	{
        for(int i=1;i<size;i++)
        {
            int key =i;
            while(key>0)
            {
                if(num[key-1] > num[key])
                {
                    int temp = num[key-1];
                    num[key-1] = num[key];
                    num[key] = temp;
                    key--;
                }
                else
                {
                    break;
                }
            }
        }
        return num;
    }
    public GameObject[] popUpImageObj;
    public GameObject[] popUpTextObj;
    public Text popUpText1;
     public Text popUpText2;
      public Text popUpText3;
       public Image popUpImage1;
       public Image popUpImage2;
       public Image popUpImage3;
    public GameObject popUp;
    /// <summary>
    /// Set true once a rung is chosen; it switches the flagistan dispatch in Update from rung
    /// selection to dealing.
    /// </summary>
    public static bool rungCaller;
    /// <summary>
    /// The dealer's number, shown in the "is Dealing" popup.
    /// </summary>
    public int yoTurn;
     public bool popupAllower;

}
