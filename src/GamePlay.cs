/*
 * Runs the single-player trick loop of a four-hand card game and the start-up sort for the
 * multiplayer mode. Update waits about one second for each of the startPlayer values 2, 3 and 4,
 * then calls player2, player3 or player4 to pick and throw a card. Once four cards sit in
 * table_thrown_cards_list, it takes the trick winner from the isPlayerSenior flags, updates
 * consecutive_sir and tricks_won, and gives the lead to the winner. The card-choice helpers read
 * the four suit counts and assume each hand is grouped Club, Diamond, Heart, Spades, so their
 * results are positions into that Player's cards list. After a throw, FlipCard moves the card
 * toward a placeholder, and SetCardAtPosition places it and sets the static gameStart and flag
 * again so the next timer can fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
	public PlayerStats jsonUpdate;
	private int totalGames;
	private int totalGames_count;
	private int GamesWon;
	private int GamesLost;

	/// <summary>
	/// Holds the cards of the trick in progress in throw order, so element 0 is the lead card.
	/// player2, player3 and player4 append a copy before removing the card from the hand, and
	/// Update clears the list when myTurn reaches 4.
	/// </summary>
	public List<Card> table_thrown_cards_list = new List<Card>();

	public AudioClip TurnSound;

	private bool flag111 = true;

	public AudioClip playCard;

	/// <summary>
	/// Update's single-player branch only runs while this is not 13. A value of 13 also lets the
	/// final trick credit pending tricks to a winner whose run is 1.
	/// </summary>
	public int total_trick_count;
	// Count the number of total tricks / round thrown
	public int trick_count_won;
	// Count the number of tricks brow in a round

	public int total_trick_count_at_sur;
	// Equals to total tricks when Sur is thrown

	private float timer = 0.0f;
	// Timers for computer thrown
	private float timer1 = 0.0f;
	/// <summary>
	/// timer, timer1 and timer2 delay the moves for startPlayer 2, 3 and 4. Each fires once it
	/// passes one second, is lowered by 2 after a throw, and is reset to 0 only while startPlayer
	/// is 1.
	/// </summary>
	private float timer2 = 0.0f;

	/// <summary>
	/// Cleared when a timer fires so the same move is not started twice. SetCardAtPosition, or the
	/// retry branch taken while the hands are still unsorted, sets it again.
	/// </summary>
	static public bool flag = true;
	// Checks so that computer thrown just for one time

	public float wonTimer;
	// Particale won timer
	public Text wonText;

	public Transform parentToReturnTo;
	// Cards lerps back to thier parent to wait for thier position from server

	static public bool gameStart = false;
	// Starts the game when everything is Initiliazed

	private int index;
	// Holds the card number which the computer plays

	public Text timertext;
	/// <summary>
	/// When the hands are sorted, hands[0] receives the "sorter" bool and the other three the
	/// "flag" bool. sortCardsOnTheScreen also swaps hands[0]'s controller for the "Hand 1"
	/// resource.
	/// </summary>
	public Animator[] hands;

	/// <summary>
	/// Placeholders found by name in Start. t1, t2 and t3 are the targets passed to FlipCard by
	/// player2, player3 and player4, and each then becomes rt for SetCardAtPosition.
	/// </summary>
	static public RectTransform t;
	static public RectTransform t1;
	static public RectTransform t2;
	static public RectTransform t3;

	/// <summary>
	/// Whichever of Update, player2, player3 or player4 finds this true sorts all four hands once
	/// and clears it.
	/// </summary>
	public bool OneTimeSortingFlag = true;
	// Ensures sorting of player cards

	public int myTurn = 0;
	// If it is player's turn to throw


	static public bool sortingComplete = false;
	// Cards are sorted
	static public bool cardThrownCheck = false;
	// Sorted Card is thrown


	// Class to handle card flipping
	public FlipAnimation flipperObj;
	// Class to handle turns
	public CardsLogic cardsLogicObj;

	/// <summary>
	/// Set true after each completed trick and set false when a Sur branch starts its animation, so
	/// at most one Sur branch fires per trick.
	/// </summary>
	public bool surController = false;
	/// <summary>
	/// True means the Sur check waits for SetCardAtPosition. False means Update calls animateSur as
	/// soon as the trick closes, which happens only when startPlayer is 1 and surFlag is set at
	/// that moment.
	/// </summary>
	public bool surController_Controller = true;


	public Sprite backCard;		// Back of Card
	/// <summary>
	/// Holds the card object last thrown by player2, player3 or player4 so that SetCardAtPosition
	/// can move it.
	/// </summary>
	public GameObject obj;		// Card game object
	public RectTransform rt;	// Card's corrosponding rect transform

	/// <summary>
	/// player2 and player3 set this after a throw and player4 clears it. Update reads it together
	/// with startPlayer == 1 to choose when the Sur check runs.
	/// </summary>
	public bool surFlag = false;	// Sur is thrown

	/// <summary>
	/// Each flag is set when its Player reaches two consecutive tricks and is cleared only in
	/// Start. From then on, that Player's Sur branch fires whenever surController is true.
	/// </summary>
	public bool consectiveP1 = false;	// Current player has consecutive Suir
	public bool consectiveP2 = false;	// Current player has consecutive Suir
	public bool consectiveP3 = false;	// Current player has consecutive Suir
	public bool consectiveP4 = false;	// Current player has consecutive Suir

	/// <summary>
	/// Copied from trick_count_won after each trick. SecondSur and SecondSur1 use it as the number
	/// of four-card groups to animate and then reset it to 0.
	/// </summary>
	public int total_trick_count_temp;


	/// <summary>
	/// The index order is CardsLogic.p1, p3, p4, p2, so the labels do not follow the Player
	/// numbering.
	/// </summary>
	public Text[] tricks_count;
	/// <summary>
	/// Shows two lines: the p1 plus p3 total, then the p2 plus p4 total. These are the same pairs
	/// that when_game_won compares.
	/// </summary>
	public Text tricks_won_count;

	/// <summary>
	/// While this is set, Update calls when_game_won, which clears it again, so the end screen is
	/// built once each time it is set.
	/// </summary>
	public bool wonTheGame = false;	// Game has been won

	public GameObject endMenu;
	public GameObject popupOfQuit;
	public GameObject playAgain;
	public GameObject resume;

	/// <summary>
	/// Lets saveStats write the statistics once; only Start sets it back to true.
	/// </summary>
	private bool saveFlag = true;

	/// <summary>
	/// Turn markers: startPlayer 1 shows turns[3], 2 shows turns[1], 3 shows turns[2] and 4 shows
	/// turns[0].
	/// </summary>
	public Image[] turns;
	/// <summary>
	/// firstSur[n - 1] is shown for startPlayer n, which differs from the turns mapping.
	/// </summary>
	public Image[] firstSur;
	private int soundValue;
	/// <summary>
	/// Reset only in Awake, not in Start. The first Sur branch that runs zeroes that Player's
	/// consecutive_sir and sets this to 1, so the zeroing happens once per object.
	/// </summary>
	public int firstTimeEntered = 0;

	public Slider[] timersSlider;

	public GameObject winImage;
	public Text wonTheText;
	public Text pauseOrEnd;

	/// <summary>
	/// Output of heavy_wala_check, true only when it picked a trump whose index is above the senior
	/// card's. Callers copy it into the Player's isPlayerSenior and then clear it.
	/// </summary>
	private bool isSeniore = false;

	void Awake() {
        Debug.Log("Awake function Gameplay.");
        firstTimeEntered = 0;
    }
	/// <summary>
	/// Resets all per-game state, including the static flags, because static fields keep their
	/// values across scene loads. The four placeholder lookups at the end need active objects named
	/// "Temp" to "Temp 3"; otherwise GetComponent is called on null.
	/// </summary>
	void Start () {
		isSeniore = false;
		winImage.SetActive(false);
		pauseOrEnd.text = "Paused";
		// Keeps the screen from dimming or sleeping during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		total_trick_count_at_sur = 0;
		timertext.text=string.Empty;
		for(int i = 0; i < timersSlider.Length; i++) {
			timersSlider[i].transform.gameObject.SetActive(false);
			timersSlider[i].normalizedValue = 45f;
		}
		soundValue = PlayerPrefs.GetInt("audio");
		turns[0].enabled = false;
		turns[1].enabled = false;
		turns[2].enabled = false;
		turns[3].enabled = false;
		firstSur[0].enabled = false;
		firstSur[1].enabled = false;
		firstSur[2].enabled = false;
		firstSur[3].enabled = false;


		endMenu.SetActive(false);
		popupOfQuit.SetActive (false);
		Debug.Log (1);
		saveFlag = true;
		trick_count_won = 0;
		total_trick_count = 0;
		timer = 0;
		timer1 = 0;
		timer2 = 0;
        wonTimer = 0;
		// In this class, gameStart becomes true only in SetCardAtPosition and in the retry
		// branches of player2, player3 and player4.
		gameStart = false;
		flag = true;
		index = 0;
		flag111 = true;

		wonTheGame = false;

        totalGames_count = 0;
		total_trick_count_temp = trick_count_won;

		consectiveP1 = false;
		consectiveP2 = false;
		consectiveP3 = false;
		consectiveP4 = false;
		surFlag = false;
		surController_Controller = true;


		surController = false;
		sortingComplete = false;
		cardThrownCheck = false;
		myTurn = 0;
		OneTimeSortingFlag = true;

		t = GameObject.Find("Temp").GetComponent<RectTransform>();
		t1 = GameObject.Find("Temp 1").GetComponent<RectTransform>();
		t2 = GameObject.Find("Temp 2").GetComponent<RectTransform>();
		t3 = GameObject.Find("Temp 3").GetComponent<RectTransform>();
	}

	/// <summary>
	/// Swaps the end menu for the quit popup and leaves Time.timeScale as it is.
	/// </summary>
	public void quitToMain() {
		endMenu.SetActive (false);
		popupOfQuit.SetActive (true);
	}
	public void quitToMainDasti() {
		endMenu.SetActive (false);
	}

	/// <summary>
	/// Undoes pause: setting Time.timeScale back to 1 restarts Time.deltaTime, which the move
	/// timers and wonTimer depend on.
	/// </summary>
	public void resumeGame() {
		endMenu.SetActive (false);
		popupOfQuit.SetActive (false);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// With Time.timeScale at 0, Time.deltaTime is 0 in Update, so the move timers stop counting
	/// while the menu is open.
	/// </summary>
	public void pause() {
		resume.SetActive(true);
		playAgain.SetActive (false);
		endMenu.SetActive (true);
		Time.timeScale = 0f;
	}
			
	/// <summary>
	/// Picks the non-trump suit with the fewest cards, returning 1 Club, 2 Diamond, 3 Heart or 4
	/// Spades. It returns 0 when every non-trump suit is empty or the trump value is outside 1 to
	/// 4. For each suit, the four alternatives together mean its count is non-zero and no larger
	/// than any other non-empty non-trump count. The blocks run in suit order and later ones
	/// overwrite earlier ones, so a tie goes to the higher number: with Diamond trump and counts
	/// Club 3, Heart 3, Spades 4, Club sets 1 and Heart then sets 3.
	/// </summary>
	public int getMinimumCountSuit(Player p1) {
		int leastSuitNo = 0;
		// The trump suit comes from CardsLogicNetwork in the multiplayer mode and from CardsLogic
		// otherwise.
		int selectedRung = FlipAnimation.isMultiPlayer ? CardsLogicNetwork.selectedRung : CardsLogic.selectedRung;
		Debug.Log(p1.ClubCount + "   " + p1.DiamondCount + "   " + p1.HeartCount + "   " + p1.SpadesCount + "   ");

		// Club is a candidate only when it is not trump; the inner branch picks the two suits it
		// is compared against.
		if (selectedRung != 1) {
			if (selectedRung == 2) {
				// Example with Diamond trump and counts Club 2, Heart 0, Spades 5: the first two
				// tests fail because Heart is 0, and the third, which skips Heart, sets 1.
				if (p1.ClubCount <= p1.HeartCount && p1.ClubCount <= p1.SpadesCount && p1.ClubCount != 0) {
					leastSuitNo = 1;
				} else if (p1.ClubCount <= p1.HeartCount && p1.SpadesCount == 0 && p1.ClubCount != 0) {
					leastSuitNo = 1;
				} else if (p1.ClubCount <= p1.SpadesCount && p1.HeartCount == 0 && p1.ClubCount != 0) {
					leastSuitNo = 1;
				} else if (p1.HeartCount == 0 && p1.SpadesCount == 0 && p1.ClubCount != 0) {
					leastSuitNo = 1;
				}
			} else if (selectedRung == 3) {
				if (p1.ClubCount <= p1.DiamondCount && p1.ClubCount <= p1.SpadesCount && p1.ClubCount != 0) {
					leastSuitNo = 1;
				} else if (p1.ClubCount <= p1.DiamondCount && p1.SpadesCount == 0 && p1.ClubCount != 0) {
					leastSuitNo = 1;
				} else if (p1.ClubCount <= p1.SpadesCount && p1.DiamondCount == 0 && p1.ClubCount != 0) {
					leastSuitNo = 1;
				} else if (p1.SpadesCount == 0 && p1.DiamondCount == 0 && p1.ClubCount != 0) {
					leastSuitNo = 1;
				}
			} else if (selectedRung == 4) {
				if (p1.ClubCount <= p1.HeartCount && p1.ClubCount <= p1.DiamondCount && p1.ClubCount != 0) {
					leastSuitNo = 1;
				} else if (p1.ClubCount <= p1.HeartCount && p1.DiamondCount == 0 && p1.ClubCount != 0) {
					leastSuitNo = 1;
				} else if (p1.ClubCount <= p1.DiamondCount && p1.HeartCount == 0 && p1.ClubCount != 0) {
					leastSuitNo = 1;
				} else if (p1.HeartCount == 0 && p1.DiamondCount == 0 && p1.ClubCount != 0) {
					leastSuitNo = 1;
				}
			}
		}

		// The Diamond block is skipped when Diamond is trump. It runs after Club, so an equal
		// Diamond count replaces a Club result.
		if (selectedRung != 2) {
			if (selectedRung == 1) {
				if (p1.DiamondCount <= p1.HeartCount && p1.DiamondCount <= p1.SpadesCount && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				} else if (p1.DiamondCount <= p1.HeartCount && p1.SpadesCount == 0 && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				} else if (p1.DiamondCount <= p1.SpadesCount && p1.HeartCount == 0 && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				} else if (p1.HeartCount == 0 && p1.SpadesCount == 0 && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				}
			} else if (selectedRung == 3) {
				if (p1.DiamondCount <= p1.ClubCount && p1.DiamondCount <= p1.SpadesCount && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				} else if (p1.DiamondCount <= p1.ClubCount && p1.SpadesCount == 0 && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				} else if (p1.DiamondCount <= p1.SpadesCount && p1.ClubCount == 0 && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				} else if (p1.ClubCount == 0 && p1.SpadesCount == 0 && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				}
			} else if (selectedRung == 4) {
				if (p1.DiamondCount <= p1.HeartCount && p1.DiamondCount <= p1.ClubCount && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				} else if (p1.DiamondCount <= p1.HeartCount && p1.ClubCount == 0 && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				} else if (p1.DiamondCount <= p1.ClubCount && p1.HeartCount == 0 && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				} else if (p1.HeartCount == 0 && p1.ClubCount == 0 && p1.DiamondCount != 0) {
					leastSuitNo = 2;
				}
			}
		}

		// The Heart block applies the same tests against the two other non-trump suits.
		if (selectedRung != 3) {
			if (selectedRung == 1) {
				if (p1.HeartCount <= p1.DiamondCount && p1.HeartCount <= p1.SpadesCount && p1.HeartCount != 0) {
					leastSuitNo = 3;
				} else if (p1.HeartCount <= p1.DiamondCount && p1.SpadesCount == 0 && p1.HeartCount != 0) {
					leastSuitNo = 3;
				} else if (p1.HeartCount <= p1.SpadesCount && p1.DiamondCount == 0 && p1.HeartCount != 0) {
					leastSuitNo = 3;
				} else if (p1.DiamondCount == 0 && p1.SpadesCount == 0 && p1.HeartCount != 0) {
					leastSuitNo = 3;
				}
			} else if (selectedRung == 2) {
				if (p1.HeartCount <= p1.ClubCount && p1.HeartCount <= p1.SpadesCount && p1.HeartCount != 0) {
					leastSuitNo = 3;
				} else if (p1.HeartCount <= p1.ClubCount && p1.SpadesCount == 0 && p1.HeartCount != 0) {
					leastSuitNo = 3;
				} else if (p1.HeartCount <= p1.SpadesCount && p1.ClubCount == 0 && p1.HeartCount != 0) {
					leastSuitNo = 3;
				} else if (p1.ClubCount == 0 && p1.SpadesCount == 0 && p1.HeartCount != 0) {
					leastSuitNo = 3;
				}
			} else if (selectedRung == 4) {
				if (p1.HeartCount <= p1.ClubCount && p1.HeartCount <= p1.DiamondCount && p1.HeartCount != 0) {
					leastSuitNo = 3;
				} else if (p1.HeartCount <= p1.ClubCount && p1.DiamondCount == 0 && p1.HeartCount != 0) {
					leastSuitNo = 3;
				} else if (p1.HeartCount <= p1.DiamondCount && p1.ClubCount == 0 && p1.HeartCount != 0) {
					leastSuitNo = 3;
				} else if (p1.ClubCount == 0 && p1.DiamondCount == 0 && p1.HeartCount != 0) {
					leastSuitNo = 3;
				}
			}
		}

		// Spades runs last, so it wins any tie it takes part in.
		if (selectedRung != 4) {
			if (selectedRung == 1) {
				if (p1.SpadesCount <= p1.DiamondCount && p1.SpadesCount <= p1.HeartCount && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				} else if (p1.SpadesCount <= p1.DiamondCount && p1.HeartCount == 0 && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				} else if (p1.SpadesCount <= p1.HeartCount && p1.DiamondCount == 0 && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				} else if (p1.HeartCount == 0 && p1.DiamondCount == 0 && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				}
			} else if (selectedRung == 2) {
				if (p1.SpadesCount <= p1.ClubCount && p1.SpadesCount <= p1.HeartCount && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				} else if (p1.SpadesCount <= p1.ClubCount && p1.HeartCount == 0 && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				} else if (p1.SpadesCount <= p1.HeartCount && p1.ClubCount == 0 && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				} else if (p1.HeartCount == 0 && p1.ClubCount == 0 && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				}
			} else if (selectedRung == 3) {
				if (p1.SpadesCount <= p1.ClubCount && p1.SpadesCount <= p1.DiamondCount && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				} else if (p1.SpadesCount <= p1.ClubCount && p1.DiamondCount == 0 && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				} else if (p1.SpadesCount <= p1.DiamondCount && p1.ClubCount == 0 && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				} else if (p1.ClubCount == 0 && p1.DiamondCount == 0 && p1.SpadesCount != 0) {
					leastSuitNo = 4;
				}
			}
		}
		// The result stays 0 when no block matched. getAverageNoCard then treats 0 like Spades,
		// because only 1, 2 and 3 have their own branches there.
		return leastSuitNo;
	}
		
	public void win() {
		if (table_thrown_cards_list.Count == 4) {
		}
	}

	/// <summary>
	/// The trailing space lets callers append the number to get object and resource names such as
	/// "Heart 5". Values outside 1 to 4 give an empty prefix.
	/// </summary>
	public string suitChecker(int num) {
		string temp = string.Empty ;
		if (num == 1) {
			temp = "Club ";
		} else if (num == 2) {
			temp = "Diamond ";
		} else if (num == 3) {
			temp = "Heart ";
		} else if (num == 4) {
			temp = "Spades ";
		}
		return temp;
	}

	/// <summary>
	/// The inverse of suitChecker, for names already split at the space, so the input has no
	/// trailing space. Anything unknown gives 0, which matches no suit.
	/// </summary>
	public int suitCheckerstringToInt(string suit) {
		int temp = 0 ;
		if (suit == "Club") {
			temp = 1;
		} else if (suit == "Diamond") {
			temp = 2;
		} else if (suit == "Heart") {
			temp = 3;
		} else if (suit == "Spades") {
			temp = 4;
		}
		return temp;
	}

	/// <summary>
	/// Returns the position of the middle card of one suit inside the hand. It assumes the hand is
	/// grouped Club, Diamond, Heart, Spades, so each suit's block starts after the counts of the
	/// suits before it.
	/// </summary>
	public int getAverageNoCard(Player p, int leastSuitNo) {
		int suitCount = p.getSuitCount(leastSuitNo);
		int cardIndex = 0;
		Debug.Log(suitCount);
		// middle is the count halved and rounded up: 5 cards give 2.5 + 0.5 = 3, and 4 cards give
		// 2.5, truncated to 2. A count of 0 gives 0, so the result is one below the block start.
		double half = suitCount / 2.0;
		Debug.Log(half);
		half = half + 0.5;
		int middle = (int)half;
		Debug.Log(middle);
		// Example with Club 3, Diamond 4 and suit 2 of count 4: middle is 2, so the result is 3 +
		// 2 - 1 = 4, the second Diamond.
		if (leastSuitNo == 1) {
			cardIndex = middle - 1;
		} else if (leastSuitNo == 2) {
			cardIndex = p.ClubCount + middle - 1;
		} else if (leastSuitNo == 3) {
			cardIndex = p.ClubCount + p.DiamondCount + middle - 1;
		} else {
			cardIndex = p.ClubCount + p.DiamondCount + p.HeartCount + middle - 1;
		}
		return cardIndex;
	}

	/// <summary>
	/// Reorders the card objects under their parent to match a sorted list and reloads each card's
	/// sprite. It reads exactly 13 entries, so the list needs at least 13 cards. Each name built
	/// from suit and number must match an active object, or GameObject.Find returns null and the
	/// next line fails.
	/// </summary>
	public void sortCardsOnTheScreen(List<Card> cards, bool CardEnabler) {
		hands[0].runtimeAnimatorController = Resources.Load("Hand 1", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;

		string name = string.Empty;

		for(int i = 0; i < 13; i++) {
			name = suitChecker(cards[i].suit);
			name = name + cards[i].number;
			GameObject card = GameObject.Find(name);
			Debug.Log ("Card " + i + 1 + "   " + name);
			// Setting sibling index i makes the children follow the list order.
			card.transform.SetSiblingIndex(i);

			// Enables the swiper script to that particular card object
			if (FlipAnimation.isMultiPlayer) {
				Debug.Log(CardEnabler);
				if (CardEnabler)
					card.GetComponent<MyPlayer> ().enabled = true;
			} else {
				if (CardEnabler)
					card.GetComponent<MyPlayer> ().enabled = true;
			}

			// Resets the image of that card Object
			Sprite realImage = Resources.Load (name, typeof(Sprite)) as Sprite;
			// Loads the sprite named like the card, the same resource that player2 to player4 pass
			// to FlipCard as the real image.
			UnityEngine.UI.Image img = card.GetComponent<UnityEngine.UI.Image> ();
			img.sprite = realImage;
		}
	} 
	/// <summary>
	/// Turns an object name such as "Diamond 5" into 13 + 5 - 1 = 17, because each suit takes a
	/// block of 13 in Club, Diamond, Heart, Spades order. An unknown suit word returns 0, a name
	/// without a space fails when str[1] is read, and a non-numeric number makes int.Parse throw.
	/// </summary>
	public int map_gameObject_to_card(string cardName) {
		string[] str = cardName.Split(' ');
		int index = 0;
		Debug.Log (str [0] + " of " + str [1]);
		if (str [0] == "Club") {
			index = int.Parse (str [1]);
			index = 0 + index - 1;
		} else if (str [0] == "Diamond") {
			index = int.Parse (str [1]);
			index = 13 + index - 1;
		} else if (str [0] == "Heart") {
			index = int.Parse (str [1]);
			index = 26 + index - 1;
		} else if (str [0] == "Spades") {
			index = int.Parse (str [1]);
			index = 39 + index - 1;
		}
		Debug.Log("photonsview4.photonView.isMine");
		return index;
	}

	/// <summary>
	/// Moves obj, the card last thrown by player2, player3 or player4, under Tabletop. It copies
	/// anchors, scale, rotation and offsets from rt so the card takes that placeholder's place. In
	/// the single-player mode it then sets gameStart and flag again, letting Update start the next
	/// timer, and runs the pending Sur check.
	/// </summary>
	public void SetCardAtPosition() {
			Debug.Log("Assalam");
			obj.transform.SetParent(GameObject.Find ("Tabletop").GetComponent<Transform> ());
			RectTransform n = obj.GetComponent<RectTransform> ();
			n.anchorMax = rt.anchorMax;
			n.anchorMin = rt.anchorMin;
			n.transform.localScale = rt.transform.localScale;
			n.transform.eulerAngles = rt.transform.eulerAngles;
			n.offsetMin =  new Vector2(rt.offsetMin.x, rt.offsetMin.y);
			n.offsetMax =  new Vector2(rt.offsetMax.x, rt.offsetMax.y);

		
		// In the multiplayer mode, the broadcaster on "p2(Clone)" decides whether to call
		// FirstSurPange, and none of the single-player state below is touched.
		if (FlipAnimation.isMultiPlayer) {
			NetworkBroadcast nb = GameObject.Find ("p2(Clone)").GetComponent<NetworkBroadcast>();
			if (nb.nextStart)
				nb.FirstSurPange();
		}
		else {
			// Re-arms Update, since the next startPlayer timer can fire only while both of these
			// are true.
			gameStart = true;
			flag = true;

			// Turn Enabler

			if(myTurn!=4){
				// Skipped when myTurn is 4, because Update then moves the lead to the trick winner
				// and calls enableTurn itself.
				enableTurn();
			}

			Debug.Log("consectiveP4 "+consectiveP4);
			Debug.Log("consectiveP3 "+consectiveP3);
			Debug.Log("consectiveP2 "+consectiveP2);
			Debug.Log("consectiveP1 "+consectiveP1);
			// Sur Animation

			if(CardsLogic.p4.consecutive_sir == 1  && surController || consectiveP4 && surController){ 

				// The first Sur that runs in this object zeroes the counter of the Player it fires
				// for. Later Sur runs leave the counter alone.
				if (firstTimeEntered == 0) {
					CardsLogic.p4.consecutive_sir = 0;
					firstTimeEntered = 1;
				}
				// Cleared before the coroutine starts, so no further gather animation can start
				// until the next trick sets surController again.
				surController = false;
				StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));
			} else if(CardsLogic.p3.consecutive_sir == 1  && surController || consectiveP3 && surController){

				if (firstTimeEntered == 0) {
					CardsLogic.p3.consecutive_sir = 0;
					firstTimeEntered = 1;
				}
				surController = false;
				StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));

			} else if(CardsLogic.p2.consecutive_sir == 1  && surController || consectiveP2 && surController){

				if (firstTimeEntered == 0) {
					CardsLogic.p2.consecutive_sir = 0;
					firstTimeEntered = 1;
				}
				surController = false;
				StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));

			} else if(CardsLogic.p1.consecutive_sir == 1 && surController || consectiveP1 && surController){

				if (firstTimeEntered == 0) {
					CardsLogic.p1.consecutive_sir = 0;
					firstTimeEntered = 1;
				}
				surController = false;
				StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));
			}
		}
	}

	/// <summary>
	/// Drives both modes every frame. In the multiplayer mode it only performs the one-time sort
	/// and notifies the other clients. In the single-player mode it refreshes the trick labels,
	/// fires the delayed move for startPlayer 2 to 4, and settles a trick when myTurn reaches 4.
	/// </summary>
	void Update () {
		if (FlipAnimation.isMultiPlayer){
			// Sorting at the start of the game

			if (gameStart && total_trick_count != 13 && OneTimeSortingFlag) {
				Debug.Log (GameObject.Find ("p2(Clone)").GetComponent<PhotonView> ().viewID);
				// All four hands on the broadcaster are sorted here, and clearing
				// OneTimeSortingFlag below keeps this a one-time step.
				NetworkBroadcast nb = GameObject.Find ("p2(Clone)").GetComponent<NetworkBroadcast> ();
				nb.Player_To_Start = CardsLogicNetwork.startPlayer;
				nb.p1.cards = nb.p1.InsertionSorting (nb.p1.cards, 13);
				nb.p2.cards = nb.p2.InsertionSorting (nb.p2.cards, 13);
				nb.p3.cards = nb.p3.InsertionSorting (nb.p3.cards, 13);
				nb.p4.cards = nb.p4.InsertionSorting (nb.p4.cards, 13);

				OneTimeSortingFlag = false;
				hands [0].SetBool ("sorter", true);
				hands [1].SetBool ("flag", true);
				hands [2].SetBool ("flag", true);
				hands [3].SetBool ("flag", true);
				photonsview ps = GameObject.Find ("p2(Clone)").GetComponent<photonsview> ();
				ps.photonViewe = ps.GetComponent<PhotonView> ();
				// Only the client that owns this PhotonView sends SortHandOfPlayer to the others,
				// with the start player as its argument.
				if (ps.photonView.isMine) {
					Debug.Log ("photonsview4.photonView.isMine");
					Debug.Log (CardsLogicNetwork.startPlayer);
					Debug.Log (GameObject.Find ("p2(Clone)").GetComponent<NetworkBroadcast> ().Player_To_Start);
					ps.photonView.RPC ("SortHandOfPlayer", PhotonTargets.Others, CardsLogicNetwork.startPlayer);
				}
			}
		} else {
			// Single Player Gameplay

			if (wonTheGame) {
				// wonTimer only accumulates here. when_game_won clears wonTheGame on its first
				// call, so it runs once each time wonTheGame is set.
				wonTimer += Time.deltaTime;
				when_game_won (wonTimer);
			}

			if (gameStart && total_trick_count != 13) {
				// The start Player is player 1 at the beginning
				// cardsLogicObj is key master of the game.
				tricks_count [0].text = CardsLogic.p1.tricks_won.ToString ();
				tricks_count [1].text = CardsLogic.p3.tricks_won.ToString ();
				tricks_count [2].text = CardsLogic.p4.tricks_won.ToString ();
				tricks_count [3].text = CardsLogic.p2.tricks_won.ToString ();
				// The team totals pair p1 with p3 and p2 with p4.
				tricks_won_count.text = (CardsLogic.p1.tricks_won + CardsLogic.p3.tricks_won).ToString () + "\n" + (CardsLogic.p2.tricks_won + CardsLogic.p4.tricks_won).ToString (); 

				if (flag111) {
					flag111 = false;
				}
				// No automatic move is scheduled for startPlayer 1. This branch shows the sorting
				// popup until sortingComplete and keeps all three timers at 0.
				if (CardsLogic.startPlayer == 1) {
					// Sort's the cards in the beginning 
					if (!sortingComplete) {
						Debug.Log (cardsLogicObj.popUpText2.text);
						cardsLogicObj.popUpText2.text = "Sorting Cards...";
						cardsLogicObj.popUp.SetActive (true);
					} else {
						cardsLogicObj.popUp.SetActive (false);
					}
					// Resetting the timers here means each computer delay starts from zero after
					// the startPlayer 1 turn.
					timer = 0;
					timer1 = 0;
					timer2 = 0;

					// Sorts the card and insert the suits one after another

					if (OneTimeSortingFlag) {
						// All four hands are sorted at once so that every hand has the grouping
						// the index helpers rely on; 13 is the starting hand size.
						CardsLogic.p1.cards = CardsLogic.p1.InsertionSorting (CardsLogic.p1.cards, 13);
						CardsLogic.p2.cards = CardsLogic.p2.InsertionSorting (CardsLogic.p2.cards, 13);
						CardsLogic.p3.cards = CardsLogic.p3.InsertionSorting (CardsLogic.p3.cards, 13);
						CardsLogic.p4.cards = CardsLogic.p4.InsertionSorting (CardsLogic.p4.cards, 13);

						OneTimeSortingFlag = false;

						hands [0].SetBool ("sorter", true);
						hands [1].SetBool ("flag", true);
						hands [2].SetBool ("flag", true);
						hands [3].SetBool ("flag", true);
					}
				}
				else if (CardsLogic.startPlayer == 2 && flag) {

					// Timer for throwing card after player 1
					timer += Time.deltaTime;
					// One second after this branch starts, gameStart and flag are cleared so
					// player2 runs only once. They become true again in SetCardAtPosition, or in
					// player2's retry branch while sorting is still running. In the retry case
					// timer is still past one second, so player2 is called again on the next
					// frame.
					if (timer > 1f) {
						gameStart = false;
						// Until both timer are false
						flag = false;
						// Start player throw the card
						player2 ();
					}

				} else if (CardsLogic.startPlayer == 3 && flag) {

					// Timer for throwing card after player 2
					timer1 += Time.deltaTime;
					if (timer1 > 1f) {
						gameStart = false;
						// Until both timer are false
						flag = false;
						// Start player throw the card
						player3 ();
					}

				} else if (CardsLogic.startPlayer == 4 && flag) {

					// Timer for throwing card after player 3
					timer2 += Time.deltaTime;

					if (timer2 > 1f) {
						gameStart = false;
						// Until both timer are false
						flag = false;
						// Start player throw the card
						player4 ();
						Debug.Log (sortingComplete);
					}
				}

				// myTurn counts the cards in the current trick, so 4 means the trick is complete
				// and needs a winner.
				if (myTurn == 4) {

					// trick_count_won counts tricks not yet credited to any Player, while
					// total_trick_count counts every trick played.
					trick_count_won++;
					total_trick_count_temp = trick_count_won;
					total_trick_count++;


					// The winner is whichever Player has isPlayerSenior set, checked in the order
					// p4, p3, p2, with p1 as the fallback when none of those three has it.
					if (CardsLogic.p4.isPlayerSenior) {

						Debug.Log (CardsLogic.p4.consecutive_sir);
						// The winner's consecutive_sir goes up and the others go to 0, so the
						// counter holds the winner's current run.
						CardsLogic.p4.consecutive_sir++;

						CardsLogic.p1.consecutive_sir = 0;
						CardsLogic.p2.consecutive_sir = 0;
						CardsLogic.p3.consecutive_sir = 0;
						Debug.Log (CardsLogic.startPlayer);
						// surController_Controller is false only when startPlayer is still 1 with
						// surFlag set, which makes the Sur animation start at once below.
						if (CardsLogic.startPlayer == 1 && surFlag) {
							surController_Controller = false;
						} else {
							surController_Controller = true;
						}
						Debug.Log (total_trick_count_temp);
						// The winner leads the next trick.
						CardsLogic.startPlayer = 4;
						// On the final trick, a winner whose run is only 1 still collects every
						// pending trick, so none are left uncredited at the end.
						if (total_trick_count == 13 && CardsLogic.p4.consecutive_sir == 1) {
							CardsLogic.p4.tricks_won = CardsLogic.p4.tricks_won + trick_count_won;
							trick_count_won = 0;
						}
						// Two wins in a row credit all pending tricks. For example, if p3 wins
						// trick 1 and p2 wins tricks 2 and 3, trick_count_won is 3 when p2's run
						// reaches 2, so p2 gets all 3 and the counters restart at 0.
						if (CardsLogic.p4.consecutive_sir == 2) {
							consectiveP4 = true;
							CardsLogic.p4.tricks_won = CardsLogic.p4.tricks_won + trick_count_won;
							Debug.Log (CardsLogic.p4.tricks_won);
							trick_count_won = 0;
							CardsLogic.p4.consecutive_sir = 0;
						}
					} else if (CardsLogic.p3.isPlayerSenior) {

						Debug.Log (CardsLogic.p3.consecutive_sir);
						CardsLogic.p3.consecutive_sir++;

						CardsLogic.p1.consecutive_sir = 0;
						CardsLogic.p2.consecutive_sir = 0;
						CardsLogic.p4.consecutive_sir = 0;
						Debug.Log (CardsLogic.startPlayer);
						if (CardsLogic.startPlayer == 1 && surFlag) {
							surController_Controller = false;
						} else {
							surController_Controller = true;
						}
						Debug.Log (total_trick_count_temp);
						CardsLogic.startPlayer = 3;
						if (total_trick_count == 13 && CardsLogic.p3.consecutive_sir == 1) {
							CardsLogic.p3.tricks_won = CardsLogic.p3.tricks_won + trick_count_won;
							trick_count_won = 0;
						}
						if (CardsLogic.p3.consecutive_sir == 2) {
							consectiveP3 = true;
							CardsLogic.p3.tricks_won = CardsLogic.p3.tricks_won + trick_count_won;
							Debug.Log (CardsLogic.p3.tricks_won);
							trick_count_won = 0;
							CardsLogic.p3.consecutive_sir = 0;
						}
					} else if (CardsLogic.p2.isPlayerSenior) {
						Debug.Log (CardsLogic.p2.consecutive_sir);
						CardsLogic.p2.consecutive_sir++;

						CardsLogic.p1.consecutive_sir = 0;
						CardsLogic.p4.consecutive_sir = 0;
						CardsLogic.p3.consecutive_sir = 0;
						Debug.Log (CardsLogic.startPlayer);
						if (CardsLogic.startPlayer == 1 && surFlag) {
							surController_Controller = false;
						} else {
							surController_Controller = true;
						}
						Debug.Log (total_trick_count_temp);
						CardsLogic.startPlayer = 2;
						if (total_trick_count == 13 && CardsLogic.p2.consecutive_sir == 1) {
							CardsLogic.p2.tricks_won = CardsLogic.p2.tricks_won + trick_count_won;
							trick_count_won = 0;
						}
						if (CardsLogic.p2.consecutive_sir == 2) {
							consectiveP2 = true;
							CardsLogic.p2.tricks_won = CardsLogic.p2.tricks_won + trick_count_won;
							Debug.Log (CardsLogic.p2.tricks_won);
							trick_count_won = 0;
							CardsLogic.p2.consecutive_sir = 0;
						}
					} else {
						Debug.Log (CardsLogic.p1.consecutive_sir);
						CardsLogic.p1.consecutive_sir++;

						CardsLogic.p4.consecutive_sir = 0;
						CardsLogic.p2.consecutive_sir = 0;
						CardsLogic.p3.consecutive_sir = 0;
						if (CardsLogic.startPlayer == 1 && surFlag) {
							surController_Controller = false;
						} else {
							surController_Controller = true;
						}
						Debug.Log (total_trick_count_temp);
						CardsLogic.startPlayer = 1;
						// Re-enables MyPlayer on the "Hand" children when p1 takes the trick,
						// because player2 to player4 disabled them.
						StartCoroutine (MakeChildTrue (GameObject.Find ("Hand").transform));
						Debug.Log ("All true");
						if (total_trick_count == 13 && CardsLogic.p1.consecutive_sir == 1) {
							CardsLogic.p1.tricks_won = CardsLogic.p1.tricks_won + trick_count_won;
							trick_count_won = 0;
						}
						if (CardsLogic.p1.consecutive_sir == 2) {
							consectiveP1 = true;
							CardsLogic.p1.tricks_won = CardsLogic.p1.tricks_won + trick_count_won;
							Debug.Log (CardsLogic.p1.tricks_won);
							trick_count_won = 0;
							CardsLogic.p1.consecutive_sir = 0;
						}
					}
					// Both branches set surController, but only the second starts the animation
					// now. The first leaves it to SetCardAtPosition when the next card is placed.
					if (surController_Controller) {
						Debug.Log ("Hellu  ");
						surController = true;
					} else {
						Debug.Log ("Helu  ");
						surController = true;
						animateSur ();
					}

					Debug.Log ("CardsLogic.startPlayer  " + CardsLogic.startPlayer);
					// Marks the new leader and resets the per-trick state: myTurn returns to 0 and
					// the table list is cleared before the next card is recorded.
					enableTurn ();
					myTurn = 0;
					index = -2;
					table_thrown_cards_list.Clear ();
				}
			}
		}
	}
	/// <summary>
	/// Shows the firstSur image for the current startPlayer, where value n maps to firstSur[n - 1],
	/// and hides the other three. A value outside 1 to 4 changes nothing.
	/// </summary>
	public void firstSurImageShower() {
		if (CardsLogic.startPlayer == 1) {
			firstSur[0].enabled = true;
			firstSur[3].enabled = false;
			firstSur[1].enabled = false;
			firstSur[2].enabled = false;
		} else if (CardsLogic.startPlayer == 2) {
			firstSur[1].enabled = true;
			firstSur[0].enabled = false;
			firstSur[3].enabled = false;
			firstSur[2].enabled = false;
		} else if (CardsLogic.startPlayer == 3) {
			firstSur[2].enabled = true;
			firstSur[0].enabled = false;
			firstSur[1].enabled = false;
			firstSur[3].enabled = false;
		} else if (CardsLogic.startPlayer == 4) {
			firstSur[3].enabled = true;
			firstSur[0].enabled = false;
			firstSur[1].enabled = false;
			firstSur[2].enabled = false;
		}
	}
	/// <summary>
	/// Shows the turn marker for the Player about to move and hides the rest, reading the
	/// startPlayer of the current mode. The marker indices are not in Player order: 1 maps to
	/// turns[3] and 4 to turns[0].
	/// </summary>
	public void enableTurn() {
		if (FlipAnimation.isMultiPlayer) {
			if (CardsLogicNetwork.startPlayer == 1) {
				turns [3].enabled = true;
				turns [0].enabled = false;
				turns [1].enabled = false;
				turns [2].enabled = false;
			} else if (CardsLogicNetwork.startPlayer == 2) {
				turns [1].enabled = true;
				turns [0].enabled = false;
				turns [3].enabled = false;
				turns [2].enabled = false;
			} else if (CardsLogicNetwork.startPlayer == 3) {
				turns [2].enabled = true;
				turns [0].enabled = false;
				turns [1].enabled = false;
				turns [3].enabled = false;
			} else if (CardsLogicNetwork.startPlayer == 4) {
				turns [0].enabled = true;
				turns [3].enabled = false;
				turns [1].enabled = false;
				turns [2].enabled = false;
			}
		} else {
			if (CardsLogic.startPlayer == 1) {
				turns [3].enabled = true;
				turns [0].enabled = false;
				turns [1].enabled = false;
				turns [2].enabled = false;
			} else if (CardsLogic.startPlayer == 2) {
				turns [1].enabled = true;
				turns [0].enabled = false;
				turns [3].enabled = false;
				turns [2].enabled = false;
			} else if (CardsLogic.startPlayer == 3) {
				turns [2].enabled = true;
				turns [0].enabled = false;
				turns [1].enabled = false;
				turns [3].enabled = false;
			} else if (CardsLogic.startPlayer == 4) {
				turns [0].enabled = true;
				turns [3].enabled = false;
				turns [1].enabled = false;
				turns [2].enabled = false;
			}
		}
	}
	/// <summary>
	/// Starts the gather animation for the first Player, in the order p4, p3, p2, p1, whose run is
	/// 1 or whose consectiveP flag is set. It also records total_trick_count_at_sur. Update calls
	/// it as soon as a trick closes, whereas the same check in SetCardAtPosition waits for the next
	/// card.
	/// </summary>
	public void animateSur() {
		Debug.Log("P4 "+CardsLogic.p4.consecutive_sir);
		Debug.Log("P3 "+CardsLogic.p3.consecutive_sir);
		Debug.Log("P2 "+CardsLogic.p2.consecutive_sir);
		Debug.Log("P1 "+CardsLogic.p1.consecutive_sir);
		Debug.Log("consectiveP4 "+consectiveP4);
		Debug.Log("consectiveP3 "+consectiveP3);
		Debug.Log("consectiveP2 "+consectiveP2);
		Debug.Log("consectiveP1 "+consectiveP1);
		// && binds tighter than ||, so each branch needs surController whichever of its two
		// conditions holds.
		if(CardsLogic.p4.consecutive_sir == 1  && surController || consectiveP4 && surController){
			if (firstTimeEntered == 0) {
				CardsLogic.p4.consecutive_sir = 0;
				firstTimeEntered = 1;
			}
			surController = false;
			total_trick_count_at_sur = total_trick_count;
			StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));
		} else if(CardsLogic.p3.consecutive_sir == 1  && surController || consectiveP3 && surController){

			if (firstTimeEntered == 0) {
				CardsLogic.p3.consecutive_sir = 0;
				firstTimeEntered = 1;
			}
			surController = false;
			total_trick_count_at_sur = total_trick_count;
			StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));

		} else if(CardsLogic.p2.consecutive_sir == 1  && surController || consectiveP2 && surController){

			if (firstTimeEntered == 0) {
				CardsLogic.p2.consecutive_sir = 0;
				firstTimeEntered = 1;
			}
			surController = false;
			total_trick_count_at_sur = total_trick_count;
			StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));

		} else if(CardsLogic.p1.consecutive_sir == 1 && surController || consectiveP1 && surController){

			if (firstTimeEntered == 0) {
				CardsLogic.p1.consecutive_sir = 0;
				firstTimeEntered = 1;
			}
			surController = false;
			total_trick_count_at_sur = total_trick_count;
			StartCoroutine(FirstSur(GameObject.Find("Tabletop").transform));
		}
	}
	// Single player's gameplay
	public void player2() {
		// Chooses and throws a card for p2, using myTurn as its place in the trick. When leading,
		// it plays its highest card after winning the previous trick; otherwise it plays a middle
		// card of its only-trump or shortest suit, sometimes after trying point_8_Implemented.
		// When following, it defers to a winning partner through check_partner_senior and
		// otherwise tries to beat the current senior card. It then records the card, removes it
		// from the hand, starts the flip toward t1, and passes the turn to startPlayer 3.
		Debug.Log (OneTimeSortingFlag);

		// Disables MyPlayer on the "Hand" children while this Player moves. Update's MakeChildTrue
		// or player4's OverrideAllChildren enables them again.
		StartCoroutine(MakeChildFalse(GameObject.Find ("Hand").transform));

		if (!sortingComplete) {
			cardsLogicObj.popUpText2.text = "Sorting Cards...";
			cardsLogicObj.popUp.SetActive (true);
		}
		// Sort the cards one time
		if (OneTimeSortingFlag) {
			// The same one-time sort as in Update, for when this method runs before Update has
			// sorted.
			CardsLogic.p1.cards = CardsLogic.p1.InsertionSorting (CardsLogic.p1.cards, 13);
			CardsLogic.p2.cards = CardsLogic.p2.InsertionSorting (CardsLogic.p2.cards, 13);
			CardsLogic.p3.cards = CardsLogic.p3.InsertionSorting (CardsLogic.p3.cards, 13);
			CardsLogic.p4.cards = CardsLogic.p4.InsertionSorting (CardsLogic.p4.cards, 13);
			OneTimeSortingFlag = false;

			hands [0].SetBool ("sorter", true);
			hands [1].SetBool ("flag", true);
			hands [2].SetBool ("flag", true);
			hands [3].SetBool ("flag", true);
		}

			// Once all the cards are sorted
			if (sortingComplete) {
				// From here on the suit counts are used as block offsets into the sorted hand, and
				// they are zeroed again at the end of this branch.
				cardsLogicObj.popUp.SetActive (false);

				// Get the minimum count of suit
				CardsLogic.p2.suitCardCalculator ();
				CardsLogic.p2.leastSuitNo = getMinimumCountSuit (CardsLogic.p2);

				string name = "Club 2";

				// Throw cards
				if (myTurn == 0) {
					// A run of 1 sends the choice through check_senior, which returns -1 unless
					// the Player is still senior. A run of 0 uses the choice below.
					if (CardsLogic.p2.consecutive_sir == 1) {
							index = check_senior (CardsLogic.p2);
					}
					else if (CardsLogic.p2.consecutive_sir == 0) {
						Debug.Log (CardsLogic.p2.leastSuitNo);

						// Random.Range with int arguments excludes the upper bound, so number is 0
						// or 1, giving an even chance of trying point_8_Implemented first.
						int number = UnityEngine.Random.Range (0, 2);

						// When the hand holds only trump, suit is the trump suit and replaces the
						// shortest-suit choice, which would be 0 in that case.
						int suit = only_color_suit_left(CardsLogic.p2);
						Debug.Log("Suit " + suit);
						if (number == 1) {
							index = point_8_Implemented (CardsLogic.p2);
							Debug.Log("index in case 1 "+index);

							if (index == -1) {
								if (suit != -1) {
									index = getAverageNoCard (CardsLogic.p2, suit);
								} else {
									index = getAverageNoCard (CardsLogic.p2, CardsLogic.p2.leastSuitNo);
								}
							}
						} else {
							if (suit != -1) {
								index = getAverageNoCard (CardsLogic.p2, suit);
							} else {
								index = getAverageNoCard (CardsLogic.p2, CardsLogic.p2.leastSuitNo);
							}
						}	
					}
					Debug.Log("index "+index);
					// The leader holds the trick until a later card beats it.
					CardsLogic.p2.isPlayerSenior = true;
				} else if (myTurn == 1) {
					// When playing second, the lead card is both the suit to follow and the card
					// to beat.
					index = turn1Handler(CardsLogic.p2, table_thrown_cards_list[0], table_thrown_cards_list [0]);
				} else if (myTurn == 2 || myTurn == 3) {

					// check_partner_senior returns -1 when the partner is not senior, which sends
					// the choice to the opponent checks below.
					index = check_partner_senior (CardsLogic.p2);

					Debug.Log ("Player 1 "+CardsLogic.p1.isPlayerSenior);
					Debug.Log ("Player 3 "+CardsLogic.p3.isPlayerSenior);
					Debug.Log ("Player 2 "+index);

					if (index == -1) {
						if (myTurn == 2) {
							if (CardsLogic.p1.isPlayerSenior) {
								// At third place p4 led and p1 played second, so when p1 holds the
								// trick its card is at position 1. heavy_wala_check compares
								// against it, and its isSeniore output becomes p2's senior flag.
								index = heavy_wala_check (CardsLogic.p2, table_thrown_cards_list [0], table_thrown_cards_list [1]);
								CardsLogic.p2.isPlayerSenior = isSeniore;
								isSeniore = false;
								Debug.Log (index);
							}
						} else {
							if (CardsLogic.p3.isPlayerSenior) {
								// At fourth place p3 led. If p3 still holds the trick, cardChecker
								// measures against card 0; if p1 holds it, heavy_wala_check
								// measures against p1's card at position 2.
								index = cardChecker (CardsLogic.p2, table_thrown_cards_list [0], table_thrown_cards_list [0]);
								Debug.Log ("Player 1 " + index);
							}
							if (CardsLogic.p1.isPlayerSenior) {
								index = heavy_wala_check (CardsLogic.p2, table_thrown_cards_list [0], table_thrown_cards_list [2]);
								CardsLogic.p2.isPlayerSenior = isSeniore;
								isSeniore = false;
								Debug.Log ("Player 3 " + index);
							}
						}
					}
				}
				Debug.Log (CardsLogic.p2.isPlayerSenior);

				// A Player that has just become senior takes the flag from the others, so Update's
				// winner check finds this Player.
				if(CardsLogic.p2.isPlayerSenior) {
					CardsLogic.p1.isPlayerSenior = false;
					CardsLogic.p3.isPlayerSenior = false;
					CardsLogic.p4.isPlayerSenior = false;
				}
				// index is a position in p2's cards list. The name built from it must match both
				// an active card object and a sprite resource.
				name = suitChecker (CardsLogic.p2.cards [index].suit);
				name = name + CardsLogic.p2.cards [index].number;
				Debug.Log (name);

				myTurn++;
				// The card is copied into the table list before RemoveAt, because removal shifts
				// the later cards down and index would then point at the next card.
				table_thrown_cards_list.Add (new Card (CardsLogic.p2.cards [index].suit, CardsLogic.p2.cards [index].number, true,CardsLogic.p2.cards[index].index));

				CardsLogic.p2.cards.RemoveAt (index);

				GameObject c = GameObject.Find (name);
				Sprite realImage = Resources.Load (name, typeof(Sprite)) as Sprite;

				// FlipCard gets the old index and the t1 target. obj and rt are kept so
				// SetCardAtPosition can place this card afterwards.
				flipperObj.FlipCard (c, backCard, realImage, index, t1, "CardThrown1");
				obj = c;
				rt = t1;

				Debug.Log(obj.name);
				// Lowers timer to about -1, so unless the startPlayer 1 branch resets it, this
				// Player's next move waits about two seconds.
				timer -= 2;
				Debug.Log(myTurn);

				// Passes the turn to startPlayer 3.
				CardsLogic.startPlayer = 3;
				surFlag = true;

				//*Clear the values
				CardsLogic.p2.ClubCount = 0;
				CardsLogic.p2.DiamondCount = 0;
				CardsLogic.p2.HeartCount = 0;
				CardsLogic.p2.SpadesCount = 0;
			} else {
				// Have to make it true everytime where he throws card
				gameStart = true;
				// Sorting is still running, so both flags go back to true and Update calls this
				// method again on the next frame, since timer is still above one second.
				flag = true;
			}
	}
	// Single player's gameplay
	public void player3() {
			// Follows the same move logic as player2, but for p3, with partner p1, target t2, the
			// "CardThrown2" name and startPlayer 4 next.
			StartCoroutine(MakeChildFalse(GameObject.Find ("Hand").transform));
		Debug.Log (OneTimeSortingFlag);

		if (!sortingComplete) {
			cardsLogicObj.popUpText2.text = "Sorting Cards...";
			cardsLogicObj.popUp.SetActive (true);
		}
		// Sort the cards one time
		if (OneTimeSortingFlag) {
			CardsLogic.p1.cards = CardsLogic.p1.InsertionSorting (CardsLogic.p1.cards, 13);
			CardsLogic.p2.cards = CardsLogic.p2.InsertionSorting (CardsLogic.p2.cards, 13);
			CardsLogic.p3.cards = CardsLogic.p3.InsertionSorting (CardsLogic.p3.cards, 13);
			CardsLogic.p4.cards = CardsLogic.p4.InsertionSorting (CardsLogic.p4.cards, 13);
			OneTimeSortingFlag = false;

			hands [0].SetBool ("sorter", true);
			hands [1].SetBool ("flag", true);
			hands [2].SetBool ("flag", true);
			hands [3].SetBool ("flag", true);
		}

			// Once all the cards are sorted
			if (sortingComplete) {
				cardsLogicObj.popUp.SetActive (false);

				CardsLogic.p3.suitCardCalculator ();
				CardsLogic.p3.leastSuitNo = getMinimumCountSuit (CardsLogic.p3);

				string name = "Club 2";
				// Throw cards
				if (myTurn == 0) {
					if (CardsLogic.p3.consecutive_sir == 1) {
							index = check_senior (CardsLogic.p3);
					} else if (CardsLogic.p3.consecutive_sir == 0) {
						Debug.Log (CardsLogic.p3.leastSuitNo);

						int number = UnityEngine.Random.Range (0, 2);

						int suit = only_color_suit_left(CardsLogic.p3);
						Debug.Log("Suit " + suit);
						if (number == 1) {
							index = point_8_Implemented (CardsLogic.p3);
							Debug.Log("index in case 1 "+index);

							if (index == -1) {
								if (suit != -1) {
									index = getAverageNoCard (CardsLogic.p3, suit);
								} else {
									index = getAverageNoCard (CardsLogic.p3, CardsLogic.p3.leastSuitNo);
								}
							}
						} else {
							if (suit != -1) {
								index = getAverageNoCard (CardsLogic.p3, suit);
							} else {
								index = getAverageNoCard (CardsLogic.p3, CardsLogic.p3.leastSuitNo);
							}
						}	
					}
					Debug.Log("index "+index);
					CardsLogic.p3.isPlayerSenior = true;
				} else if (myTurn == 1) {
					index = turn1Handler (CardsLogic.p3, table_thrown_cards_list [0], table_thrown_cards_list [0]);
					Debug.Log ("Player 2 " + index);
				} else if (myTurn == 2 || myTurn == 3) {
						// At third place p1 led and p2 played second, so a senior p2 means its
						// card at position 1 beats the lead.
						index = check_partner_senior (CardsLogic.p3);
					Debug.Log ("Player 2 "+CardsLogic.p2.isPlayerSenior);
					Debug.Log ("Player 4 "+CardsLogic.p4.isPlayerSenior);
					Debug.Log ("Player 2 "+index);
						if(index == -1) {
							if (myTurn == 2) {
								if (CardsLogic.p2.isPlayerSenior) {
									index = heavy_wala_check (CardsLogic.p3, table_thrown_cards_list [0], table_thrown_cards_list [1]);
									CardsLogic.p3.isPlayerSenior = isSeniore;
									isSeniore = false;
									Debug.Log (index);
								}
							} else {
								// At fourth place p4 led, so card 0 is p4's and p2's card is at
								// position 2.
								if (CardsLogic.p4.isPlayerSenior) {
									index = cardChecker (CardsLogic.p3, table_thrown_cards_list [0], table_thrown_cards_list [0]);
									Debug.Log ("Player 4 " + index);
								}
								if (CardsLogic.p2.isPlayerSenior) {
									index = heavy_wala_check (CardsLogic.p3, table_thrown_cards_list [0], table_thrown_cards_list [2]);
									CardsLogic.p3.isPlayerSenior = isSeniore;
									isSeniore = false;
									Debug.Log ("Player 2 " + index);
								}
							}
						}
				}

				Debug.Log (CardsLogic.p3.isPlayerSenior);

				if(CardsLogic.p3.isPlayerSenior) {
					CardsLogic.p2.isPlayerSenior = false;
					CardsLogic.p4.isPlayerSenior = false;
					CardsLogic.p1.isPlayerSenior = false;
				}
				Debug.Log (index);

				name = suitChecker (CardsLogic.p3.cards [index].suit);
				name = name + CardsLogic.p3.cards [index].number;
				Debug.Log (name);

				myTurn++;
				table_thrown_cards_list.Add (new Card (CardsLogic.p3.cards [index].suit, CardsLogic.p3.cards [index].number, true,CardsLogic.p3.cards[index].index));

				CardsLogic.p3.cards.RemoveAt (index);
				Debug.Log(CardsLogic.p3.cards.Count);

				GameObject c = GameObject.Find (name);

				Sprite realImage = Resources.Load (name, typeof(Sprite)) as Sprite;
				flipperObj.FlipCard (c, backCard, realImage, index, t2, "CardThrown2");
				obj = c;
				rt = t2;

				// Applies the same two-second pushback as in player2, on timer1.
				timer1 -= 2;

				CardsLogic.startPlayer = 4;
				surFlag = true;
				//*Clear the values
				CardsLogic.p3.ClubCount = 0;
				CardsLogic.p3.DiamondCount = 0;
				CardsLogic.p3.HeartCount = 0;
				CardsLogic.p3.SpadesCount = 0;
			} else {
				gameStart = true;
				flag = true;
			}
	}
	/// <summary>
	/// Starts the "WonCard1" animation on the last 4 × total_trick_count_temp children of Tabletop,
	/// four per pending trick, then clears the count and refreshes the trick labels. Counting from
	/// the end, 12 children and a count of 2 animate the children at 11, 10, 9, 8 and then 7, 6, 5,
	/// 4. Tabletop needs at least that many children, or GetChild throws.
	/// </summary>
	public void SecondSur() {
		Transform t = GameObject.Find ("Tabletop").transform;

		string name = string.Empty;
		for (int i = 0; i < total_trick_count_temp; i++) {
			for(int j = 1; j < 5; j ++) {
				Transform childTransform = t.GetChild(t.childCount - j - (i*4));
			
				Animator childAnimator = childTransform.GetComponent<Animator>();

				if (j == 1) {
					name = "WonCard1";
				} else if (j == 2) {
					name = "WonCard1";
				} else if (j == 3) {
					name = "WonCard1";
				} else if (j == 4) {
					name = "WonCard1";
				}

				RuntimeAnimatorController anim2 =  Resources.Load(name, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
				childAnimator.runtimeAnimatorController = anim2;
				childAnimator.enabled = true;
				childAnimator.SetBool("flag1", true);
			}
		}
		Debug.Log (total_trick_count_temp);
		Debug.Log (total_trick_count);
		// Zeroing the count stops a later call from animating the same cards again.
		total_trick_count_temp = 0;

		tricks_count [0].text = CardsLogic.p1.tricks_won.ToString ();
		tricks_count [1].text = CardsLogic.p3.tricks_won.ToString ();
		tricks_count [2].text = CardsLogic.p4.tricks_won.ToString ();
		tricks_count [3].text = CardsLogic.p2.tricks_won.ToString ();

		tricks_won_count.text = (CardsLogic.p1.tricks_won + CardsLogic.p3.tricks_won).ToString () + "\n" + (CardsLogic.p2.tricks_won + CardsLogic.p4.tricks_won).ToString (); 

	}
	/// <summary>
	/// Same as SecondSur but loads "WonCard2", so the choice of method decides which animation the
	/// won cards play.
	/// </summary>
	public void SecondSur1() {
		Transform t = GameObject.Find ("Tabletop").transform;

		string name = string.Empty;

		for (int i = 0; i < total_trick_count_temp; i++) {
			for(int j = 1; j < 5; j ++) {
				Transform childTransform = t.GetChild(t.childCount - j - (i*4));

				Animator childAnimator = childTransform.GetComponent<Animator>();

				if (j == 1) {
					name = "WonCard2";
				} else if (j == 2) {
					name = "WonCard2";
				} else if (j == 3) {
					name = "WonCard2";
				} else if (j == 4) {
					name = "WonCard2";
				}

				RuntimeAnimatorController anim2 =  Resources.Load(name, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
				childAnimator.runtimeAnimatorController = anim2;
				childAnimator.enabled = true;
				childAnimator.SetBool("flag1", true);
			}
		}
		Debug.Log (total_trick_count);
		Debug.Log (total_trick_count_temp);
		total_trick_count_temp = 0;
		tricks_count [0].text = CardsLogic.p1.tricks_won.ToString ();
		tricks_count [1].text = CardsLogic.p3.tricks_won.ToString ();
		tricks_count [2].text = CardsLogic.p4.tricks_won.ToString ();
		tricks_count [3].text = CardsLogic.p2.tricks_won.ToString ();

		tricks_won_count.text = (CardsLogic.p1.tricks_won + CardsLogic.p3.tricks_won).ToString () + "\n" + (CardsLogic.p2.tricks_won + CardsLogic.p4.tricks_won).ToString (); 
	}
	/// <summary>
	/// Plays the gather animation on the last four children of Tabletop, giving the last child
	/// GatherCard1 and the fourth from the end GatherCard4. When any Player's run is 1 it shows the
	/// firstSur image for the current startPlayer; otherwise it hides all four. All the work
	/// happens before the single yield, so StartCoroutine finishes it in the same frame.
	/// </summary>
	public IEnumerator FirstSur(Transform pTransform){
		string name = string.Empty;

		for (int i = 1; i < 5; i ++) {
			Transform childTransform = pTransform.GetChild(pTransform.childCount - i);
			
			Animator childAnimator = childTransform.GetComponent<Animator>();

			Debug.Log(childAnimator);
			if (i == 1) {
				name = "GatherCard1";
			} else if (i == 2) {
				name = "GatherCard2";
			} else if (i == 3) {
				name = "GatherCard3";
			} else if (i == 4) {
				name = "GatherCard4";
			}
			Debug.Log(name);
			Debug.Log(CardsLogic.startPlayer);

			// This check runs on each of the four loop passes, and its result is the same each
			// time.
			if (CardsLogic.p4.consecutive_sir == 1 || CardsLogic.p3.consecutive_sir == 1 || CardsLogic.p2.consecutive_sir == 1 || CardsLogic.p1.consecutive_sir == 1) {
				firstSurImageShower ();
			} else {
				firstSur[0].enabled = false;
				firstSur[3].enabled = false;
				firstSur[1].enabled = false;
				firstSur[2].enabled = false;
			}

			RuntimeAnimatorController anim =  Resources.Load(name, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
			childAnimator.runtimeAnimatorController = anim;
			childAnimator.enabled = true;
			childAnimator.SetBool("flag1", true);
		}
		yield return true;
	}
	/// <summary>
	/// Builds the end screen. It hides some CardsLogic popups, names the team with more tricks (p2
	/// + p4 against p1 + p3), turns the pause menu into an end menu with play again instead of
	/// resume, and clears wonTheGame so Update calls it only once. Equal totals leave wonTheText
	/// unchanged.
	/// </summary>
	public void when_game_won(float wonTimer) {
		Debug.Log ("in WHEN_GAME_WON");
		CardsLogic c = GameObject.Find("TurnHandler").GetComponent<CardsLogic>();

		c.popUpTextObj[1].SetActive(false);
		c.popUpTextObj[2].SetActive(false);
		c.popUpImageObj[1].SetActive(false);
		c.popUpTextObj[2].SetActive(false);

		if (CardsLogic.p2.tricks_won + CardsLogic.p4.tricks_won > CardsLogic.p1.tricks_won + CardsLogic.p3.tricks_won) {
			wonTheText.text = "Team 2 won the game";
		} else if (CardsLogic.p1.tricks_won + CardsLogic.p3.tricks_won > CardsLogic.p2.tricks_won + CardsLogic.p4.tricks_won) {
			wonTheText.text = "Team 1 won the game";
		}
		Debug.Log ("WON WON WON WON");

		wonTheGame = false;
		winImage.SetActive(true);
		c.popUp.SetActive (true);
		GamePlay g = GameObject.Find("TurnHandler").GetComponent<GamePlay>();

		pauseOrEnd.text = "End Menu";
		resume.SetActive(false);
		playAgain.SetActive(true);
		g.endMenu.SetActive (true);
		Debug.Log ("out WHEN_GAME_WON");
	}

	/// <summary>
	/// Follows the same move logic as player2, but for p4, with partner p2 and target t3, plus a
	/// branch for myTurn beyond 3. It passes the turn to startPlayer 1 and then limits which "Hand"
	/// cards can be played.
	/// </summary>
	public void player4() {
		Debug.Log (OneTimeSortingFlag);
			StartCoroutine(MakeChildFalse(GameObject.Find ("Hand").transform));

		if (!sortingComplete) {
			cardsLogicObj.popUpText2.text = "Sorting Cards...";
			cardsLogicObj.popUp.SetActive (true);
		}
		// Sort the cards one time
		if (OneTimeSortingFlag) {
			CardsLogic.p1.cards = CardsLogic.p1.InsertionSorting (CardsLogic.p1.cards, 13);
			CardsLogic.p2.cards = CardsLogic.p2.InsertionSorting (CardsLogic.p2.cards, 13);
			CardsLogic.p3.cards = CardsLogic.p3.InsertionSorting (CardsLogic.p3.cards, 13);
			CardsLogic.p4.cards = CardsLogic.p4.InsertionSorting (CardsLogic.p4.cards, 13);
			OneTimeSortingFlag = false;

			hands [0].SetBool ("sorter", true);
			hands [1].SetBool ("flag", true);
			hands [2].SetBool ("flag", true);
			hands [3].SetBool ("flag", true);
		}

			// Once all the cards are sorted
			if (sortingComplete) {
				cardsLogicObj.popUp.SetActive (false);

				CardsLogic.p4.suitCardCalculator ();
				CardsLogic.p4.leastSuitNo = getMinimumCountSuit (CardsLogic.p4);

				string name = "Club 2";
				// Throw cards
				if (myTurn == 0) {
					if (CardsLogic.p4.consecutive_sir == 1) {
							index = check_senior (CardsLogic.p4);
					} else if (CardsLogic.p4.consecutive_sir == 0) {
						Debug.Log (CardsLogic.p4.leastSuitNo);

						int number = UnityEngine.Random.Range (0, 2);

						int suit = only_color_suit_left(CardsLogic.p4);
						Debug.Log("Suit " + suit);
						if (number == 1) {
							index = point_8_Implemented (CardsLogic.p4);
							Debug.Log("index in case 1 "+index);

							if (index == -1) {
								if (suit != -1) {
									index = getAverageNoCard (CardsLogic.p4, suit);
								} else {
									index = getAverageNoCard (CardsLogic.p4, CardsLogic.p4.leastSuitNo);
								}
							}
						} else {
							if (suit != -1) {
								index = getAverageNoCard (CardsLogic.p4, suit);
							} else {
								index = getAverageNoCard (CardsLogic.p4, CardsLogic.p4.leastSuitNo);
							}
						}
		
					}
					Debug.Log("index "+index);
					CardsLogic.p4.isPlayerSenior = true;
				} else if (myTurn == 1) {
					index = turn1Handler(CardsLogic.p4, table_thrown_cards_list[0], table_thrown_cards_list [0]);
				}	else if (myTurn == 2 || myTurn == 3) {
					index = check_partner_senior (CardsLogic.p4);

					Debug.Log ("Player 1 "+CardsLogic.p1.isPlayerSenior);
					Debug.Log ("Player 3 "+CardsLogic.p3.isPlayerSenior);
					Debug.Log ("Player 4 "+index);

					if (index == -1) {
						if (myTurn == 2) {
							// At third place p2 led and p3's card is at position 1. At fourth
							// place p1 led and p3's card is at position 2.
							if (CardsLogic.p3.isPlayerSenior) {
								index = heavy_wala_check (CardsLogic.p4, table_thrown_cards_list [0], table_thrown_cards_list [1]);
								Debug.Log (index);
								CardsLogic.p4.isPlayerSenior = isSeniore;
								isSeniore = false;
							}
						} else {
							if (CardsLogic.p1.isPlayerSenior) {
								index = cardChecker (CardsLogic.p4, table_thrown_cards_list [0], table_thrown_cards_list [0]);
								Debug.Log ("Player 1 index  " + index);
							}
							if (CardsLogic.p3.isPlayerSenior) {
								index = heavy_wala_check (CardsLogic.p4, table_thrown_cards_list [0], table_thrown_cards_list [2]);
								CardsLogic.p4.isPlayerSenior = isSeniore;
								isSeniore = false;
								Debug.Log ("Player 3 index" + index);
							}
						}
					}
				} else {
					// Reached only when myTurn is 4 or more; it then compares against the last
					// card on the table.
					index = CardsLogic.p4.checkGreaterCardAvailable (table_thrown_cards_list [myTurn - 1]);
				}
				Debug.Log (CardsLogic.p4.isPlayerSenior);

				if(CardsLogic.p4.isPlayerSenior) {
					CardsLogic.p3.isPlayerSenior = false;
					CardsLogic.p2.isPlayerSenior = false;
					CardsLogic.p1.isPlayerSenior = false;
				}

				Debug.Log (index);

				name = suitChecker (CardsLogic.p4.cards [index].suit);
				name = name + CardsLogic.p4.cards [index].number;

				myTurn++;
				table_thrown_cards_list.Add (new Card (CardsLogic.p4.cards [index].suit, CardsLogic.p4.cards [index].number, true,CardsLogic.p4.cards[index].index));

				CardsLogic.p4.cards.RemoveAt (index);
				Debug.Log(CardsLogic.p4.cards.Count);

				GameObject c = GameObject.Find (name);
				Sprite realImage = Resources.Load (name, typeof(Sprite)) as Sprite;
				flipperObj.FlipCard (c, backCard, realImage, index, t3, "CardThrown3");
				obj = c;
				rt = t3;

				timer2 -= 2;
				CardsLogic.startPlayer = 1;
				// surFlag is false right after p4 throws and true right after p2 or p3 throws.
				surFlag = false;
				CardsLogic.p4.ClubCount = 0;
				CardsLogic.p4.DiamondCount = 0;
				CardsLogic.p4.HeartCount = 0;
				CardsLogic.p4.SpadesCount = 0;

				Debug.Log(myTurn);
			// With myTurn 1 to 3 the trick is still open and the startPlayer 1 turn comes next, so
			// OverrideAllChildren enables only the cards that follow the lead suit. At 4 the trick
			// is closed and Update handles it.
			if (myTurn >= 1 && myTurn <= 3) {
				StartCoroutine (OverrideAllChildren (GameObject.Find ("Hand").transform));
			}
			} else {
				gameStart = true;
				flag = true;
			}
	}

	/// <summary>
	/// Chooses a card when an opponent holds the trick. If the lead was not trump but the senior
	/// card is trump, it follows with the lowest card of the lead suit when it can. Otherwise it
	/// overtrumps with the first trump whose index is above the senior card, setting isSeniore, or
	/// falls back to the lowest card. When both cards are trump or both are not, cardChecker
	/// decides, and a trump lead with a non-trump senior card returns -1.
	/// </summary>
	public int heavy_wala_check(Player p, Card firstPlayer, Card SeniorPlayer) {
		if (firstPlayer.suit != CardsLogic.selectedRung && SeniorPlayer.suit == CardsLogic.selectedRung ) {
			int index = -1;
			if (has_suit (p, firstPlayer.suit)) {	
				// get_minimum_suit_card returns the start of the suit's block, which is the lowest
				// card when each block is sorted ascending.
				return get_minimum_suit_card (p, firstPlayer.suit);


			}	else {
				// Void in the lead suit: with trump it searches the trump block below; without
				// trump, the else branch discards.
				if(has_suit(p,CardsLogic.selectedRung)) {

					// In this branch SeniorPlayer.suit equals the trump suit, so the block
					// searched below is the trump block.
					Card c = SeniorPlayer;

					if (c.suit == 1) {
						for(int i = 0; i < p.ClubCount; i ++) {
							// Scans the block from its low end and takes the first card with a
							// higher index, which is the smallest winning card when the block is
							// ascending.
							if (p.cards [i].index > c.index) {
								isSeniore = true;
								index = i;
								break;
							}
						}
						Debug.Log (index);
						if (index == -1) {
							// Holding trump but none high enough, it discards the lowest-numbered
							// card in the hand, of any suit.
							return check_smallest_card_without_rung (p);
						}
						return index;
					} else if(c.suit == 2) {
							for (int i = p.ClubCount; i < p.ClubCount + p.DiamondCount; i++) {
								if (p.cards [i].index > c.index) {
									isSeniore = true;
									index = i;
									break;
								}
							}
						Debug.Log (index);
						if (index == -1) {
							return check_smallest_card_without_rung (p);
						}
						return index;
					} else if(c.suit == 3) {
							// Example with Club 2, Diamond 3 and Heart 4: the Heart scan covers
							// positions 5 to 8.
							for (int i = p.ClubCount + p.DiamondCount; i < p.ClubCount + p.DiamondCount + p.HeartCount; i++) {
								if (p.cards [i].index > c.index) {
									isSeniore = true;
									index = i;
									break;
								}
							}
						Debug.Log (index);
						if (index == -1) {
							return check_smallest_card_without_rung (p);
						}
						return index;
					} else {
						for (int i = p.ClubCount + p.DiamondCount + p.HeartCount; i < p.ClubCount + p.DiamondCount + p.HeartCount + p.SpadesCount; i++) {
								if (p.cards [i].index > c.index) {
									isSeniore = true;
									index = i;
									break;
								}
							}
						Debug.Log(index);
						if (index == -1) {
							return check_smallest_card_without_rung(p);
						}
						return index;
					} 
				} else {
					if (index == -1){
						// index is -1 here, so a Player with neither the lead suit nor trump
						// discards its lowest non-trump card.
						return check_smallest_card_with_rung (p, CardsLogic.selectedRung);
					}
					return -1;
				}
			}
		} else if (firstPlayer.suit == CardsLogic.selectedRung && SeniorPlayer.suit == CardsLogic.selectedRung) {
			// When both cards are trump, or neither is (below), cardChecker looks for a card in
			// the lead suit above the senior one.
			return cardChecker (p, firstPlayer, SeniorPlayer);
		}
		else if (firstPlayer.suit != CardsLogic.selectedRung && SeniorPlayer.suit != CardsLogic.selectedRung) {
			return cardChecker (p, firstPlayer, SeniorPlayer);
		}
		return -1;
	}

	/// <summary>
	/// Picks a card for a Player following the lead card. With the lead suit, it asks
	/// checkLeastGreaterCard about that suit's block, passing previousCard as the card to beat and
	/// the block bounds as start and end. Without it, a non-trump lead is taken with the lowest
	/// trump and the Player is marked senior. If the lead is trump or the Player has no trump, the
	/// lowest-numbered card is discarded.
	/// </summary>
	private int cardChecker(Player p, Card firstCard, Card previousCard) {
		if (has_suit (p, firstCard.suit)) {
			if (firstCard.suit == 1) {
				// The block bounds are passed as start and end: with Club 2, Diamond 3, Heart 4
				// and Spades 4, Heart is passed as 5 and 9.
				return p.checkLeastGreaterCard (previousCard, 0, p.ClubCount);
			} else if (firstCard.suit == 2) {
				return p.checkLeastGreaterCard (previousCard, p.ClubCount , p.DiamondCount + p.ClubCount);
			} else if (firstCard.suit == 3) {
				return p.checkLeastGreaterCard (previousCard, p.DiamondCount + p.ClubCount, p.DiamondCount + p.ClubCount + p.HeartCount);
			}else {
				return p.checkLeastGreaterCard (previousCard, p.DiamondCount + p.ClubCount + p.HeartCount, p.DiamondCount + p.ClubCount + p.HeartCount + p.SpadesCount);
			}
		} else {
			if (firstCard.suit != CardsLogic.selectedRung) {
				// The block start is the lowest trump when the block is ascending; each branch
				// needs a non-zero trump count.
				if (CardsLogic.selectedRung == 1 && p.ClubCount != 0) {
					p.isPlayerSenior = true;
					return 0;
				} else if (CardsLogic.selectedRung == 2 && p.DiamondCount != 0) {
					p.isPlayerSenior = true;
					return p.ClubCount;
				} else if (CardsLogic.selectedRung == 3 && p.HeartCount != 0) {
					p.isPlayerSenior = true;
					return  p.DiamondCount + p.ClubCount;
				} else if (CardsLogic.selectedRung == 4 && p.SpadesCount != 0) {
					p.isPlayerSenior = true;
					return p.DiamondCount + p.ClubCount + p.HeartCount;
				}
				Debug.Log("Pehla");
				return check_smallest_card_without_rung(p);
			} else {
				Debug.Log("Dosra");
				return check_smallest_card_without_rung(p);
			}
		}
	}

	/// <summary>
	/// Runs the same follow-suit step as cardChecker for the second card of a trick. When void in a
	/// non-trump lead, it tries point_8_Implemented and marks the Player senior. If that returns
	/// -1, it discards the lowest non-trump card and clears the flag again.
	/// </summary>
	public int turn1Handler(Player p, Card firstCard, Card previousCard) {
		if (has_suit (p, firstCard.suit)) {
			if (firstCard.suit == 1) {
				return p.checkLeastGreaterCard (previousCard, 0, p.ClubCount);
			} else if (firstCard.suit == 2) {
				return p.checkLeastGreaterCard (previousCard, p.ClubCount , p.DiamondCount + p.ClubCount);
			} else if (firstCard.suit == 3) {
				return p.checkLeastGreaterCard (previousCard, p.DiamondCount + p.ClubCount, p.DiamondCount + p.ClubCount + p.HeartCount);
			}else {
				return p.checkLeastGreaterCard (previousCard, p.DiamondCount + p.ClubCount + p.HeartCount, p.DiamondCount + p.ClubCount + p.HeartCount + p.SpadesCount);
			}
		}
		else {
			if (firstCard.suit != CardsLogic.selectedRung) {
				// Writes the shared index field; callers assign the same value from the return.
				index = point_8_Implemented (p);
				p.isPlayerSenior = true;
				Debug.Log("Rung Case index is " + index);

				if (index == -1) {
					index = check_smallest_card_with_rung (p, CardsLogic.selectedRung);
					p.isPlayerSenior = false;
				}

				return index;
			} else {
				Debug.Log("Dosra");
				return check_smallest_card_without_rung(p);
			}
		}
	}

	/// <summary>
	/// Maps suits 1 to 3 to themselves and any other value to 4.
	/// </summary>
	public int return_suit(Card c) {
		if (c.suit == 1)
			return 1;
		else if (c.suit == 2) {
			return 2;
		} else if (c.suit == 3) {
			return 3;
		}

		return 4;

	}

	/// <summary>
	/// Decides whether to play a trump. It returns a trump position only when no trump card has an
	/// index above the per-suit threshold. With five or more trumps it returns the first; with one
	/// to four it returns the first, or the second when there are two or more. No trumps, a trump
	/// above the threshold, or a trump value outside 1 to 4 gives -1. Example with Diamond trump,
	/// Club 3, and Diamonds at indices 14, 16 and 19: all are at most 20, so the result is 3 + 1 =
	/// 4.
	/// </summary>
	public int point_8_Implemented(Player p) {
		bool case1 = true;
		bool case2 = true;
		bool case3 = true;

		Debug.Log (CardsLogic.selectedRung);
		if (CardsLogic.selectedRung == 1) {
			if (p.ClubCount >= 5) {
				for (int i = 0; i < p.ClubCount; i++) {
					// The thresholds 7, 20, 33 and 46 are 13 apart, matching the 13-wide suit
					// blocks of map_gameObject_to_card.
					if (p.cards [i].index > 7) {
						case1 = false;
						break;
					}
				}

				// Reaching here with case1 still true means no trump was above the threshold, so
				// the other two cases are switched off.
				if (case1) {
					case1 = true;
					case2 = false;
					case3 = false;
				}
			} else if (p.ClubCount <= 4 && p.ClubCount > 0) {
				for (int i = 0; i < p.ClubCount; i++) {
					if (p.cards [i].index > 7) {
						case2 = false;
						break;
					}
				}
				if (case2) {
					case2 = true;
					case1 = false;
					case3 = false;
				}
			} else {
				case2 = false;
				case1 = false;
				case3 = true;
			}
		} else if (CardsLogic.selectedRung == 2) {
			if (p.DiamondCount >= 5) {
				for (int i = p.ClubCount; i < p.ClubCount + p.DiamondCount; i++) {
					if (p.cards [i].index > 20) {
						case1 = false;
						break;
					}
				}

				if (case1) {
					case1 = true;
					case2 = false;
					case3 = false;
				}
			} else if (p.DiamondCount <= 4 && p.DiamondCount > 0) {
				for (int i = p.ClubCount; i < p.ClubCount + p.DiamondCount; i++) {
					if (p.cards [i].index > 20) {
						case2 = false;
						break;
					}
				}
				if (case2) {
					case2 = true;
					case1 = false;
					case3 = false;
				}
			} else {
				case2 = false;
				case1 = false;
				case3 = true;
			}
		} else if (CardsLogic.selectedRung == 3) {
			if (p.HeartCount >= 5) {
				for (int i = p.ClubCount + p.DiamondCount; i < p.ClubCount + p.DiamondCount + p.HeartCount; i++) {
					if (p.cards [i].index > 33) {
						case1 = false;
					}
				}

				if (case1) {
					case1 = true;
					case2 = false;
					case3 = false;
				}
			} else if (p.HeartCount <= 4 && p.HeartCount > 0) {
				for (int i = p.ClubCount + p.DiamondCount; i < p.ClubCount + p.DiamondCount + p.HeartCount; i++) {
					if (p.cards [i].index > 33) {
						case2 = false;
						break;
					}
				}
				if (case2) {
					case2 = true;
					case1 = false;
					case3 = false;
				}
			} else {
				case2 = false;
				case1 = false;
				case3 = true;
			}
		} else if (CardsLogic.selectedRung == 4) {
			if (p.SpadesCount >= 5) {
				for (int i = p.ClubCount + p.DiamondCount + p.HeartCount; i < p.ClubCount + p.DiamondCount + p.HeartCount + p.SpadesCount; i++) {
					if (p.cards [i].index > 46) {
						case1 = false;
					}
				}

				if (case1) {
					case1 = true;
					case2 = false;
					case3 = false;
				}
			} else if (p.SpadesCount <= 4 && p.SpadesCount > 0) {
				for (int i = p.ClubCount + p.DiamondCount + p.HeartCount; i < p.ClubCount + p.DiamondCount + p.HeartCount + p.SpadesCount; i++) {
					if (p.cards [i].index > 46) {
						case2 = false;
						break;
					}
				}

				if (case2) {
					case2 = true;
					case1 = false;
					case3 = false;
				}
			} else {
				case2 = false;
				case1 = false;
				case3 = true;
			}
		}
		// A trump above the threshold or an empty trump suit leaves case3 true, which skips this
		// branch and the next and ends at -1.
		if (case1 && !case3) {
			if (CardsLogic.selectedRung == 1) {
				return 0;
			} else if (CardsLogic.selectedRung == 2) {
				return p.ClubCount;
			} else if (CardsLogic.selectedRung == 3) {
				return p.ClubCount + p.DiamondCount;
			} else
				return p.ClubCount + p.DiamondCount + p.HeartCount;
		} else if (case2 && !case3) {
			if (CardsLogic.selectedRung == 1) {
				if (p.ClubCount == 1) {
					return 0;
				} else
					return 1;
			} else if (CardsLogic.selectedRung == 2) {
				if (p.DiamondCount == 1) {
					return p.ClubCount;
				} else
					return p.ClubCount + 1;
			} else if (CardsLogic.selectedRung == 3) {
				if (p.HeartCount == 1) {
					return (p.ClubCount + p.DiamondCount);
				} else
					return (p.ClubCount + p.DiamondCount + 1);
			} else {
				if (p.SpadesCount == 1) {
					return (p.ClubCount + p.DiamondCount + p.HeartCount);
				} else
					return (p.ClubCount + p.DiamondCount + p.HeartCount + 1);
			}
		} else if (case3) {
			return -1;
		}
		return -1;
	}

	/// <summary>
	/// Returns the index of the highest-numbered card. It only
	/// applies to a player who holds exactly one consecutive trick win and is still senior.
	/// Otherwise it returns -1, and an empty hand also gives -1.
	/// </summary>
	public int check_senior(Player p) {
		int index = -1;
		Debug.Log ("Is consecutive_sir " + p.consecutive_sir);
		Debug.Log ("Is Player Senior " + p.isPlayerSenior);
		if (p.consecutive_sir == 1 && p.isPlayerSenior) {
			if (p.ClubCount + p.DiamondCount + p.HeartCount + p.SpadesCount != 0) {
				int maxNumber = p.cards [0].number;
				index = 0;
				for (int i = 1; i < p.ClubCount + p.DiamondCount + p.HeartCount + p.SpadesCount; i++) {
					Debug.Log (maxNumber);
					if (maxNumber < p.cards [i].number) {
						index = i;
						maxNumber = p.cards [i].number;
					}
				}
			}
			return index;
		}
		return -1;
	}
	/// <summary>
	/// Returns the position of the lowest-numbered card in the whole hand, of any suit, keeping the
	/// first on ties. An empty hand, as measured by the suit counts, gives -1. The counts bound the
	/// scan, so they must be current.
	/// </summary>
	public int check_smallest_card_without_rung(Player p) {
		int index = -1;
		Debug.Log ("Is consecutive_sir " + p.consecutive_sir);
		Debug.Log ("Is Player Senior " + p.isPlayerSenior);
		if (p.ClubCount + p.DiamondCount + p.HeartCount + p.SpadesCount != 0) {
			int minNumber = p.cards [0].number;
			index = 0;
			for (int i = 1; i < p.ClubCount + p.DiamondCount + p.HeartCount + p.SpadesCount; i++) {
				Debug.Log ("Min" + minNumber);
				// The strict comparison keeps the earliest of equal numbers, so numbers 9, 4, 4
				// give position 1.
				if (minNumber > p.cards [i].number) {
					index = i;
					minNumber = p.cards [i].number;
				}
			}
		} 
		return index;
	}
	/// <summary>
	/// Returns the lowest-numbered card that is not trump. A hand of trumps alone gives its lowest
	/// card, as check_smallest_card_without_rung does.
	/// </summary>
	public int check_smallest_card_with_rung(Player p, int rungSuit) {
		// An empty hand, as measured by the suit counts, returns -1 without reading any cards.
		int index = -1;
		Debug.Log ("Is consecutive_sir " + p.consecutive_sir);
		Debug.Log ("Is Player Senior " + p.isPlayerSenior);
		if (p.ClubCount + p.DiamondCount + p.HeartCount + p.SpadesCount != 0) {
			int minNumber = 0;
			int startIndex = 0;

			startIndex = 0;
			// Skips the leading trump cards to find a starting minimum; if the whole list is
			// trump, it falls back to the lowest card overall.
			while (rungSuit == p.cards[startIndex].suit) {
				startIndex++;
				if (startIndex == p.cards.Count) return check_smallest_card_without_rung (p);
			}
			minNumber = p.cards [startIndex].number;
			Debug.Log (startIndex);
			index = startIndex;
			Debug.Log (index);
			for (; startIndex < p.ClubCount + p.DiamondCount + p.HeartCount + p.SpadesCount; startIndex++) {
				Debug.Log ("Min" + minNumber);
				Debug.Log (rungSuit);
				// Trump cards after the start are also ignored, so the result is the lowest
				// non-trump number, first on ties.
				if (minNumber > p.cards [startIndex].number && rungSuit != p.cards [startIndex].suit) {
					Debug.Log (index);
					index = startIndex;
					minNumber = p.cards [startIndex].number;
				}
			}
		}
		return index;
	}
	/// <summary>
	/// Returns the lead suit; the list needs at least one card or the indexing throws.
	/// </summary>
	public int get_suit_to_check() {
		return table_thrown_cards_list [0].suit;
	}

	/// <summary>
	/// Handles a Player at third or fourth place whose partner holds the trick; partners are p1
	/// with p3 and p2 with p4. With the lead suit, it plays that suit's lowest card and marks
	/// itself senior when that card outnumbers the partner's non-trump card. Without the lead suit,
	/// it discards the lowest non-trump card, or the lowest card when the lead was trump. It
	/// returns -1 when the partner does not hold the trick.
	/// </summary>
	public int check_partner_senior(Player p) {
		int suit = 0;
		int highestNumber = 0;
		if (p.playerId == 1) {	
			// Check if senior is partner
			// If partner is senior no need to find greater card
			if (CardsLogic.p3.isPlayerSenior) {
				int suitToCheck = get_suit_to_check ();
				if (has_suit (p, suitToCheck)) {
					// Find minimum card of that suit and return index along with setting senior to player
					int cardIndex = get_minimum_suit_card (p, suitToCheck);
					Debug.Log ("CardsLogic.p1.cards.number" + CardsLogic.p1.cards [cardIndex].number);
					// The partner's card is the lead at third place (myTurn 2) and the second card
					// at fourth place (myTurn 3).
					if (myTurn == 2) {
						highestNumber = table_thrown_cards_list [0].number;
						suit = table_thrown_cards_list [0].suit;
					} else if (myTurn == 3) {
						highestNumber = table_thrown_cards_list [1].number;
						suit = table_thrown_cards_list [1].suit;
					}
					// Only a number above the partner's card, when that card is not trump, makes
					// this Player senior; a trump partner card keeps the partner senior.
					if (CardsLogic.p1.cards [cardIndex].number > highestNumber && suit != CardsLogic.selectedRung) {
						CardsLogic.p1.isPlayerSenior = true;
						Debug.Log ("Hello Again");
					}
					return cardIndex;
				} else {
					// Find min card with or without rung
					if ((suitToCheck != CardsLogic.selectedRung)) {
						return this.check_smallest_card_with_rung (p, CardsLogic.selectedRung);
					}
					return this.check_smallest_card_without_rung (p);
				}
			}
			// -1 tells the caller the partner is not senior.
			return -1;
		} else if (p.playerId == 2) {
			// Check if senior is partner
			// If partner is senior no need to find greater card
			if (CardsLogic.p4.isPlayerSenior) {
				// Runs the same steps for p2, with partner p4.
				int suitToCheck = get_suit_to_check ();
				if (has_suit (p, suitToCheck)) {
					// Find minimum card of that suit and return index along with setting senior to player
					int cardIndex = get_minimum_suit_card (p, suitToCheck);
					Debug.Log ("CardsLogic.p2.cards.number" + CardsLogic.p2.cards [cardIndex].number);
					if (myTurn == 2) {
						highestNumber = table_thrown_cards_list [0].number;
						suit = table_thrown_cards_list [0].suit;
					} else if (myTurn == 3) {
						highestNumber = table_thrown_cards_list [1].number;
						suit = table_thrown_cards_list [1].suit;
					}
					if (CardsLogic.p2.cards [cardIndex].number > highestNumber && suit != CardsLogic.selectedRung) {
						CardsLogic.p2.isPlayerSenior = true;
						Debug.Log ("Hello Again");
					}
					return cardIndex;
				} else {
					// Find min card with or without rung
					if ((suitToCheck != CardsLogic.selectedRung)) {
						return this.check_smallest_card_with_rung (p, CardsLogic.selectedRung);
					}
					return this.check_smallest_card_without_rung (p);
				}
			}
			return -1;
		} else if (p.playerId == 3) {
			// Check if senior is partner
			// If partner is senior no need to find greater card
			if (CardsLogic.p1.isPlayerSenior) {
				// Runs the same steps for p3, with partner p1.
				Debug.Log("Hello");
				int suitToCheck = get_suit_to_check ();
				if (has_suit (p, suitToCheck)) {
					// Find minimum card of that suit and return index along with setting senior to player
					int cardIndex = get_minimum_suit_card (p, suitToCheck);
					Debug.Log ("CardsLogic.p3.cards.number" + CardsLogic.p3.cards [cardIndex].number);
					if (myTurn == 2) {
						highestNumber = table_thrown_cards_list [0].number;
						suit = table_thrown_cards_list [0].suit;
					} else if (myTurn == 3) {
						highestNumber = table_thrown_cards_list [1].number;
						suit = table_thrown_cards_list [1].suit;
					}
					if (CardsLogic.p3.cards [cardIndex].number > highestNumber && suit != CardsLogic.selectedRung) {
						CardsLogic.p3.isPlayerSenior = true;
						Debug.Log ("Hello Again");
					}
					return cardIndex;
				} else {
					// Find min card with or without rung
					if ((suitToCheck != CardsLogic.selectedRung)) {
						return this.check_smallest_card_with_rung (p, CardsLogic.selectedRung);
					}
					return this.check_smallest_card_without_rung (p);
				}
			}
			// Any other playerId is treated as p4, with partner p2.
			return -1;
		}	else {
			// Check if senior is partner
			// If partner is senior no need to find greater card
			if (CardsLogic.p2.isPlayerSenior) {
				int suitToCheck = get_suit_to_check ();
				if (has_suit (p, suitToCheck)) {
					// Find minimum card of that suit and return index along with setting senior to player
					int cardIndex = get_minimum_suit_card (p, suitToCheck);
					Debug.Log ("CardsLogic.p4.cards.number" + CardsLogic.p4.cards [cardIndex].number);
					if (myTurn == 2) {
						highestNumber = table_thrown_cards_list [0].number;
						suit = table_thrown_cards_list [0].suit;
					} else if (myTurn == 3) {
						highestNumber = table_thrown_cards_list [1].number;
						suit = table_thrown_cards_list [1].suit;
					}
					if (CardsLogic.p4.cards [cardIndex].number > highestNumber && suit != CardsLogic.selectedRung) {
						CardsLogic.p4.isPlayerSenior = true;
						Debug.Log ("Hello Again");
					}
					return cardIndex;
				} else {
					// Find min card with or without rung
					if ((suitToCheck != CardsLogic.selectedRung)) {
						return this.check_smallest_card_with_rung (p, CardsLogic.selectedRung);
					}
					return this.check_smallest_card_without_rung (p);
				}
			}
			return -1;
		}
	}
	/// <summary>
	/// True when the count for a suit from 1 to 4 is above 0; any other suit value gives false.
	/// </summary>
	public bool has_suit(Player p, int suit) {
		if (suit == 1 && p.ClubCount > 0)
			return true;
		else if (suit == 1 && p.ClubCount == 0)
			return false;
		else if (suit == 2 && p.DiamondCount > 0)
			return true;
		else if (suit == 2 && p.DiamondCount == 0)
			return false;
		else if (suit == 3 && p.HeartCount > 0)
			return true;
		else if (suit == 3 && p.HeartCount == 0)
			return false;
		else if (suit == 4 && p.SpadesCount > 0)
			return true;
		return false;
	}

	/// <summary>
	/// Returns the start of the suit's block in the grouped hand, or -1 for a suit outside 1 to 4.
	/// It does not check that the suit has cards, which is why callers test has_suit first.
	/// </summary>
	public int get_minimum_suit_card(Player p, int suit) {
		if (suit == 1) {
			return 0;
		} else if (suit == 2) {
			return p.ClubCount;
		} else if (suit == 3) {
			return p.ClubCount + p.DiamondCount;	
		} else if (suit == 4) {
			return p.ClubCount + p.DiamondCount + p.HeartCount;
		}
		return -1;
	}

	/// <summary>
	/// Returns the trump suit when the hand holds trump and nothing else, and -1 otherwise.
	/// </summary>
	public int only_color_suit_left(Player p) {
		if (CardsLogic.selectedRung == 1 && p.ClubCount > 0 && p.DiamondCount == 0 && p.HeartCount == 0 && p.SpadesCount == 0) {
			return 1;
		} else if (CardsLogic.selectedRung == 2 && p.ClubCount == 0 && p.DiamondCount > 0 && p.HeartCount == 0 && p.SpadesCount == 0) {
			return 2;
		} else if (CardsLogic.selectedRung == 3 && p.ClubCount == 0 && p.DiamondCount == 0 && p.HeartCount > 0 && p.SpadesCount == 0) {
			return 3;
		} else if (CardsLogic.selectedRung == 4 && p.ClubCount == 0 && p.DiamondCount == 0 && p.HeartCount == 0 && p.SpadesCount > 0) {
			return 4;
		}
		return -1;
	}
	/// <summary>
	/// Marks p1 senior when the current card beats the previous one, either by a higher index in
	/// the same suit or by trump over a different suit. It never clears the flag.
	/// </summary>
	private void checkSenior(Card currentCardThrown, Card previousCardThrown) {
		Debug.Log(currentCardThrown.index);
		Debug.Log(previousCardThrown.index);
		if (currentCardThrown.suit == previousCardThrown.suit) {
			if (currentCardThrown.index > previousCardThrown.index) {
				CardsLogic.p1.isPlayerSenior = true;
			}
		} else {
			if (currentCardThrown.suit == CardsLogic.selectedRung) {
				CardsLogic.p1.isPlayerSenior = true;
			}
		}
	}
	/// <summary>
	/// Limits which "Hand" cards are enabled for p1's turn. When p1 holds the lead suit, only those
	/// cards keep MyPlayer enabled; otherwise all are enabled. The suit is read from each child's
	/// name, so an unknown suit word maps to 0 and that child is disabled when p1 can follow.
	/// Afterwards it zeroes p1's suit counts, as the move methods do.
	/// </summary>
	public IEnumerator OverrideAllChildren(Transform pTransform) {
		CardsLogic.p1.suitCardCalculator ();
		if (has_suit (CardsLogic.p1, get_suit_to_check ())) {
			foreach (Transform child in pTransform) {
				String s1 = child.name;
				String[] str = s1.Split(' ');

				int suits = suitCheckerstringToInt (str [0]);
				if (get_suit_to_check () != suits) {
					child.GetComponent<MyPlayer> ().enabled = false;
				} else {
					child.GetComponent<MyPlayer> ().enabled = true;
				}
			}
		} else {
		foreach (Transform child in pTransform) {
				child.GetComponent<MyPlayer>().enabled = true;
			}
		}
		CardsLogic.p1.ClubCount = 0;
		CardsLogic.p1.DiamondCount = 0;
		CardsLogic.p1.HeartCount = 0;
		CardsLogic.p1.SpadesCount = 0;

		yield return true;
	}

	/// <summary>
	/// Disables MyPlayer on every child. The work runs before the first yield, so it completes
	/// within the StartCoroutine call.
	/// </summary>
	public IEnumerator MakeChildFalse(Transform pTransform) {
		foreach (Transform child in pTransform) {
			child.GetComponent<MyPlayer>().enabled = false;
		}
		yield return true;
	}

	/// <summary>
	/// Enables MyPlayer on every child, also within the StartCoroutine call.
	/// </summary>
	public IEnumerator MakeChildTrue(Transform pTransform) {
		foreach (Transform child in pTransform) {
			child.GetComponent<MyPlayer>().enabled = true;
		}
		yield return true;
	}
	/// <summary>
	/// Updates the saved statistics in PlayerPrefs once per game, and only while FB.IsLoggedIn:
	/// game counts, coins, rank with its progress slider, and win percentage.
	/// </summary>
	public void saveStats(bool Win_Status)
	{
		if (FB.IsLoggedIn && saveFlag) {
			saveFlag = false;
			Debug.Log ("Update save states in GamePlay");
			int total_games_played = PlayerPrefs.GetInt ("Total_Games_Played");
			int games_won = PlayerPrefs.GetInt ("Games_Won");
			int games_lost = PlayerPrefs.GetInt ("Games_Lost");
			int rank_no = PlayerPrefs.GetInt ("Rank_No");
			long coins = 0;
			long total_coins = 0;
			// The next rank target is the stored target plus half of it plus 100, so a stored 200
			// gives 400.
			int rank_score_to_achieve = PlayerPrefs.GetInt ("Rank_Score_To_Acheive") + PlayerPrefs.GetInt ("Rank_Score_To_Acheive") / 2 + 100;
			int rank_score_current = PlayerPrefs.GetInt ("Current_Rank_Scores");
			Debug.Log (rank_score_to_achieve);
			Debug.Log (rank_score_current);
			// A win adds 25 to Coins, 50 to Total_Coins_Won and 50 to the rank score.
			if (Win_Status) {
				games_won=games_won+1;
				string coins_text=PlayerPrefs.GetString("Coins");
				coins = long.Parse (coins_text);
				coins = coins + 25;
				coins_text=PlayerPrefs.GetString("Total_Coins_Won");
				total_coins = long.Parse (coins_text);
				total_coins = total_coins + 50;
				rank_score_current += 50;

			} else 
			{
				// A loss takes 25 from Coins, leaves Total_Coins_Won as read and still adds 20 to
				// the rank score.
				games_lost=games_lost+1;
				string coins_text=PlayerPrefs.GetString("Coins");
				Debug.Log (coins_text);
				coins = long.Parse (coins_text);
				coins = coins - 25;
				coins_text=PlayerPrefs.GetString("Total_Coins_Won");
				total_coins = long.Parse (coins_text);
				rank_score_current += 20;
				Debug.Log (coins.ToString());
			}
			// Reaching the target stores it as the new base and raises the rank by one; the score
			// itself is not reduced.
			if (rank_score_current >= rank_score_to_achieve) {
				PlayerPrefs.SetInt ("Rank_Score_To_Acheive", rank_score_to_achieve);
				rank_no = rank_no + 1;
			}
			// Recomputed from the base, which may have just moved: with base 200 and score 430,
			// the base moves to 400, giving a new target of 700.
			rank_score_to_achieve = PlayerPrefs.GetInt ("Rank_Score_To_Acheive") + PlayerPrefs.GetInt ("Rank_Score_To_Acheive") / 2 + 100;
			int x = rank_score_current - PlayerPrefs.GetInt ("Rank_Score_To_Acheive");
			int y = rank_score_to_achieve - PlayerPrefs.GetInt ("Rank_Score_To_Acheive");
			// Progress toward the next rank in percent: score 430 from base 400 to target 700
			// gives 30 / 300 × 100 = 10. y equals half the base plus 100, so it is at least 100
			// for a non-negative base.
			float sliderValue = ((float)x / y) * 100f;
			PlayerPrefs.SetFloat ("Slider_Value", sliderValue);
			total_games_played=total_games_played+1;
			// Computed after the games-played count is increased: 3 wins from 8 games give 37.5,
			// rounded to one decimal.
			float winPer=(((float)games_won/total_games_played)*100);
			winPer = (float) System.Math.Round(winPer, 1);
			PlayerPrefs.SetInt("Rank_No",rank_no);
			PlayerPrefs.SetInt("Total_Games_Played",total_games_played);
			PlayerPrefs.SetInt("Games_Won",games_won);
			PlayerPrefs.SetInt("Games_Lost",games_lost);
			PlayerPrefs.SetInt("Coat_Won", 0);
			PlayerPrefs.SetInt("Goon_Coat_Won", 0);
			PlayerPrefs.SetString("Coins",coins.ToString());
			PlayerPrefs.SetFloat ("Win_Percentage", winPer);
			Debug.Log (winPer);
			PlayerPrefs.SetString("Total_Coins_Won",total_coins.ToString());
			Debug.Log (total_coins.ToString());
			PlayerPrefs.SetInt ("Current_Rank_Scores", rank_score_current);
			Debug.Log (rank_score_current);
		}
	}
}
