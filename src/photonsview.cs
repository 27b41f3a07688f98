/*
 * Relays a four-seat multiplayer card game's events over Photon RPCs: profile pictures and names,
 * turn timers, rung calls, card deals and throws, hand sorting and the play-again vote. Each
 * handler finds the seat objects "p2(Clone)" to "p5(Clone)" (seats 1 to 4) and the "TurnHandler"
 * object by name. It then uses whichever seat's PhotonView isMine to learn which seat this client
 * plays. Another seat's event is drawn in a local slot rotated from the sender, slot = (sender
 * seat − local seat) mod 4, so the sender's own client matches no branch. The hands, turn and
 * timers live in the NetworkBroadcast on "p2(Clone)"; UI and game logic sit in CardsLogicNetwork
 * and GamePlay on "TurnHandler", and all these objects must exist before an RPC arrives.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Sits on each seat object; the handlers act through scene-wide lookups by name. Apart from the
/// p2name, p3name and p4name fields, an RPC therefore has the same effect whichever seat object's
/// instance receives it.
/// </summary>
public class photonsview : Photon.MonoBehaviour {


	/// <summary>
	/// Written only on this instance, by ReceiveWebcamPNG on the client owning seat 1, when seat
	/// 2's picture arrives; p3name and p4name follow the same rule for seats 3 and 4.
	/// </summary>
	public string p2name;
	public  string p3name;
	public string p4name ;
	public PhotonView photonViewe;
	/// <summary>
	/// Allocated with four zero entries in Awake.
	/// </summary>
	public int[] viewIds ;
	public int j;
	public Text t;
	/// <summary>
	/// Set to 1 on a sender's seat object once its picture has been applied to a profile slot on
	/// some client; updateOthers copies a newcomer's picture only when this is 1.
	/// </summary>
	public int fbPicAlreadySet;
	/// <summary>
	/// Cleared in Awake and raised on a seat object by OnePlayerAnimation after a card throw.
	/// </summary>
	public bool flag;


	void Awake(){

		Debug.Log ("dasdas 2  "+gameObject.name);
		viewIds = new int[4];
		flag = false;

	}

	/// <summary>
	/// After a join, the seat just before the newest one calls updateOthers on the newest seat's
	/// view: with n players "p{n}(Clone)" targets "p{n+1}(Clone)", e.g. with 3 players p3 sends to
	/// p4. AllBuffered keeps the call in the room so clients that join later also run it.
	/// </summary>
	void Start(){
		CardsLogicNetwork cll =GameObject.Find ("TurnHandler").GetComponent<CardsLogicNetwork>();

		// Caches the room in the static networking.currentRoom, which updateOthers refreshes the
		// same way.
		networking.currentRoom = PhotonNetwork.room;
		Debug.Log (networking.currentRoom.playerCount);

		if (networking.currentRoom.playerCount == 2) {

			if (gameObject.name == "p2(Clone)") {

				
				GameObject.Find("p3(Clone)").GetComponent<PhotonView>().RPC("updateOthers",PhotonTargets.AllBuffered);

			}
		}else if(networking.currentRoom.playerCount == 3){
			if(gameObject.name == "p2(Clone)"){

			}else if(gameObject.name == "p3(Clone)"){
				GameObject.Find("p4(Clone)").GetComponent<PhotonView>().RPC("updateOthers",PhotonTargets.AllBuffered);

			}
		}else if(networking.currentRoom.playerCount == 4){
			if(gameObject.name == "p2(Clone)"){

			}else if(gameObject.name == "p3(Clone)"){

			}else if(gameObject.name == "p4(Clone)"){
				GameObject.Find("p5(Clone)").GetComponent<PhotonView>().RPC("updateOthers",PhotonTargets.AllBuffered);

			}
		}
		   
		
		 
		Debug.Log("dasdas");

	}

	/// <summary>
	/// s is the sender's seat, 1 to 4, and bytes an encoded image; the four branches differ only in
	/// which objects and slots they touch. Each branch shows the picture on the sender's seat
	/// object. On a client owning another seat it also fills the rotated profile slot, writes namef
	/// to the matching networking name field and "Player N Name" label, and marks the sender's
	/// fbPicAlreadySet. Slot k pairs with networking.p{k+1}name and the "Player {k+1} Name" label.
	/// An s outside 1 to 4 does nothing.
	/// </summary>
	[RPC]
	public void ReceiveWebcamPNG(byte[] bytes, int s,string namef, PhotonMessageInfo info)
	{
     
		CardsLogicNetwork cll =GameObject.Find ("TurnHandler").GetComponent<CardsLogicNetwork>();
		Debug.Log ("namef   "+namef);
		if(s==1){
			// An empty array is rejected before decoding; each branch repeats this check.
			if (bytes.Length < 1)
			{
				
				Debug.LogError("Received bad byte count from network.");
				return;
			}


			// LoadImage replaces the texture's size and pixels with the decoded image; the sprite
			// below takes a 128 by 128 rect from the bottom-left corner with a bottom-left pivot.
			Texture2D tex = new Texture2D(128, 128);
			tex.LoadImage(bytes);

			Sprite s1 = Sprite.Create(tex,new Rect(0,0,128,128),new Vector2(0,0));
			GameObject.Find("p2(Clone)").GetComponent<Image>().sprite = s1;

			Debug.Log("succ");

			// Seat 1's picture: the client owning seat 2 uses slot 3, seat 3 uses slot 2 and seat
			// 4 uses slot 1, e.g. (1 − 2) mod 4 = 3.
			if (GameObject.Find ("p3(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
					
					Debug.Log ("Hurry!!!");
					cll.profiles [3].sprite = s1;

					GameObject.Find ("TurnHandler").GetComponent<networking> ().p4name  =namef;

					GameObject.Find ("Player 4 Name").GetComponent<Text> ().text = namef;
					// The flag goes on the sender's seat object, here seat 1's, not on the
					// receiving client's own seat.
					GameObject.Find ("p2(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;
					 

				}
			}
			if (GameObject.Find ("p4(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("Hurry!!!");
					cll.profiles [2].sprite = s1;
					GameObject.Find ("TurnHandler").GetComponent<networking> ().p3name =namef ;
					GameObject.Find ("Player 3 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p2(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

				}
			}
			if (GameObject.Find ("p5(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("Hurry!!!");
					cll.profiles [1].sprite = s1;

					GameObject.Find ("TurnHandler").GetComponent<networking> ().p2name = namef;
					GameObject.Find ("Player 2 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p2(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

				}
			}




		}

		// Seat 2's picture: seat 1's client uses slot 1, seat 3's slot 3 and seat 4's slot 2, e.g.
		// (2 − 3) mod 4 = 3.
		if(s==2){

			if (bytes.Length < 1)
			{

				Debug.LogError("Received bad byte count from network.");
				return;
			}


			Texture2D tex = new Texture2D(128, 128);
			tex.LoadImage(bytes);

			Sprite s1 = Sprite.Create(tex,new Rect(0,0,128,128),new Vector2(0,0));
			GameObject.Find("p3(Clone)").GetComponent<Image>().sprite = s1;

			Debug.Log("succ 2");


			if (GameObject.Find ("p2(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log("Text 2  is "+namef);
					// For pictures of seats 2 to 4, the client owning seat 1 also keeps the name
					// in this instance's own field.
					p2name = namef;
					GameObject.Find("TurnHandler").GetComponent<networking>().p2name = namef;
					cll.profiles[1].sprite= s1;
					GameObject.Find ("Player 2 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p3(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

				}
			}
			if (GameObject.Find ("p4(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
					GameObject.Find("TurnHandler").GetComponent<networking>().p4name = namef;
					GameObject.Find ("Player 4 Name").GetComponent<Text> ().text = namef;
					Debug.Log ("Hurry!!!");
					GameObject.Find ("p3(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

					cll.profiles [3].sprite= s1;


				}
			}
			if (GameObject.Find ("p5(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("Hurry!!!");
					GameObject.Find("TurnHandler").GetComponent<networking>().p3name = namef;
					GameObject.Find ("Player 3 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p3(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

					cll.profiles [2].sprite= s1;


				}
			}



		}

		// Seat 3's picture: seat 1's client uses slot 2, seat 2's slot 1 and seat 4's slot 3.
		if(s==3){

			if (bytes.Length < 1)
			{

				Debug.LogError("Received bad byte count from network.");
				return;
			}


			Texture2D tex = new Texture2D(128, 128);
			tex.LoadImage(bytes);

			Sprite s1 = Sprite.Create(tex,new Rect(0,0,128,128),new Vector2(0,0));
			GameObject.Find("p4(Clone)").GetComponent<Image>().sprite = s1;

			Debug.Log("succ 3");


			if (GameObject.Find ("p2(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log("Text 3  is "+namef);
					p3name = namef;
					GameObject.Find("TurnHandler").GetComponent<networking>().p3name = namef;
					GameObject.Find ("Player 3 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p4(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

					cll.profiles[2].sprite= s1;


				}
			}
			if (GameObject.Find ("p3(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("Hurry!!!");
					GameObject.Find("TurnHandler").GetComponent<networking>().p2name = namef;
					GameObject.Find ("Player 2 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p4(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

					cll.profiles[1].sprite= s1;


				}
			}
			if (GameObject.Find ("p5(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("Hurry!!!");
					GameObject.Find("TurnHandler").GetComponent<networking>().p4name = namef;
					GameObject.Find ("Player 4 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p4(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

					cll.profiles[3].sprite= s1;


				}
			}



		}

		// Seat 4's picture: seat 1's client uses slot 3, seat 2's slot 2 and seat 3's slot 1.
		if(s==4){

			if (bytes.Length < 1)
			{

				Debug.LogError("Received bad byte count from network.");
				return;
			}


			Texture2D tex = new Texture2D(128, 128);
			tex.LoadImage(bytes);

			Sprite s1 = Sprite.Create(tex,new Rect(0,0,128,128),new Vector2(0,0));
			GameObject.Find("p5(Clone)").GetComponent<Image>().sprite = s1;

			Debug.Log("succ 4");


			if (GameObject.Find ("p2(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log("Text 4  is "+namef);
					p4name = namef;
					GameObject.Find("TurnHandler").GetComponent<networking>().p4name = namef;
					GameObject.Find ("Player 4 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p5(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

					cll.profiles[3].sprite= s1;


				}
			}
			if (GameObject.Find ("p3(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("Hurry!!!");
					GameObject.Find("TurnHandler").GetComponent<networking>().p3name = namef;
					GameObject.Find ("Player 3 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p5(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

					cll.profiles[2].sprite= s1;


				}
			}
			if (GameObject.Find ("p4(Clone)") != null) {
				Debug.Log ("Hurry!!!");
				if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("Hurry!!!");
					GameObject.Find("TurnHandler").GetComponent<networking>().p2name = namef;
					GameObject.Find ("Player 2 Name").GetComponent<Text> ().text = namef;
					GameObject.Find ("p5(Clone)").GetComponent<photonsview>().fbPicAlreadySet = 1;

					cll.profiles[1].sprite= s1;


				}
			}



		}

	}


	/// <summary>
	/// Counts replay votes, where aValue is the voter's seat. Other clients light the voter's
	/// rotated play-again image, and every client, the voter's own included, increments cll.value.
	/// At exactly 4 the seat objects are kept across the load, "Rung" is loaded through
	/// PhotonNetwork, images 0 to 3 are hidden and seat 1's NetworkBroadcast is restarted. An
	/// aValue outside 1 to 4 is ignored apart from the log.
	/// </summary>
	[RPC]
	public void playagain(int aValue, PhotonMessageInfo info)
	{
		CardsLogicNetwork cll =GameObject.Find ("TurnHandler").GetComponent<CardsLogicNetwork>();
		if(aValue==1){
			Debug.Log (aValue);
			// Seat 1's vote: seat 2's client shows image 3, seat 3's image 2 and seat 4's image 1;
			// the other branches use the same rotation.
			if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [3].SetActive (true);
			}else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [2].SetActive (true);
			}else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [1].SetActive (true);
			}

			// Every matched vote raises the count once; only a count equal to 4 triggers the
			// reload below.
			cll.value++;
		}else if(aValue ==2){
			Debug.Log (aValue);
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [1].SetActive (true);
			}else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [3].SetActive (true);
			}else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [2].SetActive (true);
			}

			cll.value++;
		}else if(aValue ==3){
			Debug.Log (aValue);
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [2].SetActive (true);
			}else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [1].SetActive (true);
			}else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [3].SetActive (true);
			}

			cll.value++;
		}else if(aValue ==4){
			Debug.Log (aValue);
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [3].SetActive (true);
			}else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [2].SetActive (true);
			}else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				cll.playAgainImages [1].SetActive (true);
			}

			cll.value++;
		}
		Debug.Log (cll.value);

		if(cll.value==4){

			// DontDestroyOnLoad keeps the seat objects and their PhotonViews alive through
			// LoadLevel, so the new scene finds them under the same names.
			DontDestroyOnLoad(GameObject.Find ("p2(Clone)"));
			DontDestroyOnLoad(GameObject.Find ("p3(Clone)"));
			DontDestroyOnLoad(GameObject.Find ("p4(Clone)"));
			DontDestroyOnLoad(GameObject.Find ("p5(Clone)"));
			PhotonNetwork.LoadLevel ("Rung");
			cll.playAgainImages [0].SetActive (false);
			cll.playAgainImages [1].SetActive (false);

			cll.playAgainImages [2].SetActive (false);

			cll.playAgainImages [3].SetActive (false);
			// Reruns the shared NetworkBroadcast's setup by calling its Start directly on seat 1's
			// object.
			GameObject.Find ("p2(Clone)").GetComponent<NetworkBroadcast> ().Start ();

		}



	}
	/// <summary>
	/// Tells the other clients that seat turn has chosen the rung. Each client calls the othersrung
	/// method numbered after its own seat, othersrung1 on seat 1's owner through othersrung4 on
	/// seat 4's, passing cards and turn. The static flags are raised on every client, the caller's
	/// own included, before this dispatch.
	/// </summary>
	[RPC]
	public void RungAnotherAnimator(int cards,int turn, PhotonMessageInfo info){

		CardsLogicNetwork cll =GameObject.Find ("TurnHandler").GetComponent<CardsLogicNetwork>();
		// The seat that chose has called the rung, so the dealer goes on dealing.
		CardsLogicNetwork.rungCaller = true;
		CardsLogicNetwork.flagistan = true;

		if(turn == 1){
			if(GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung2 (cards, turn);
			}else if(GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung3 (cards, turn);
			}else if(GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung4 (cards, turn);
			}
		}else if(turn == 2){
			if(GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung1 (cards, turn);
			}else if(GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung3 (cards, turn);
			}else if(GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung4 (cards, turn);
			}
		}else if(turn == 3){
			if(GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung1 (cards, turn);
			}else if(GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung2 (cards, turn);
			}else if(GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung4 (cards, turn);
			}
		}else if(turn == 4){
			if(GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung1 (cards, turn);
			}else if(GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung3 (cards, turn);
			}else if(GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine){
				cll.othersrung2 (cards, turn);
			}
		}
	}
	/// <summary>
	/// Only the client whose own seat equals turn runs RungSelected, and only for seats 2 to 4:
	/// seat 2 is "p3(Clone)", 3 is "p4(Clone)", 4 is "p5(Clone)". No branch handles a turn of 1.
	/// </summary>
	[RPC]
	public void RungSelector(int[] cards,int turn, PhotonMessageInfo info){

		if(GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine){
			Debug.Log ("1");
			if(turn==2){
				CardsLogicNetwork cll  = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
				cll.RungSelected (cards,turn);
			}
		}
		if(GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine){
			Debug.Log ("2");
			if(turn==3){
				CardsLogicNetwork cll  = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
				cll.RungSelected (cards,turn);
			}
		}
		if(GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine){
			Debug.Log ("3");
			if(turn==4){
				CardsLogicNetwork cll  = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
				cll.RungSelected (cards,turn);
			}
		}
	}



	/// <summary>
	/// Ends seat turn's countdown. Every client, including the one whose turn ended, zeroes Timers
	/// and allow on the shared NetworkBroadcast. The other clients also hide that seat's timer
	/// slider in its rotated slot.
	/// </summary>
	[RPC]
	public void DisableSlider(int turn, PhotonMessageInfo info){
		NetworkBroadcast nb = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
		GamePlay gp = GameObject.Find ("TurnHandler").GetComponent<GamePlay>();
		nb.Timers = 0f;
		nb.allow = 0f;
		Debug.Log ("turn   "+turn);
		// E.g. turn 1 on seat 3's client gives (1 − 3) mod 4 = 2, so slider 2 is hidden.
		if (turn == 1) {
			if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [3].transform.gameObject.SetActive (false);


			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [2].transform.gameObject.SetActive (false);
			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [1].transform.gameObject.SetActive (false);
			} 

		}else if (turn == 2) {
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [1].transform.gameObject.SetActive (false);


			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [3].transform.gameObject.SetActive (false);
			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [2].transform.gameObject.SetActive (false);
			} 

		} else if (turn == 3) {
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [2].transform.gameObject.SetActive (false);


			} else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [1].transform.gameObject.SetActive (false);
			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [3].transform.gameObject.SetActive (false);
			} 

		} else if (turn == 4) {
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [3].transform.gameObject.SetActive (false);


			} else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [2].transform.gameObject.SetActive (false);
			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [1].transform.gameObject.SetActive (false);
			} 

		}
	}

	/// <summary>
	/// Mirrors the active seat's countdown: every client writes s into the shared timer text. The
	/// other clients also show the slider in the slot rotated from seat turn and set its value.
	/// E.g. turn 4 on seat 2's client uses slider (4 − 2) = 2. Unity's Slider clamps value to its
	/// range.
	/// </summary>
	[RPC]
	public void TimerShow(string s,float value,int turn,PhotonMessageInfo info){
		GamePlay gp = GameObject.Find ("TurnHandler").GetComponent<GamePlay>();
		gp.timertext.text = s;
		if (turn == 1) {
			if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [3].transform.gameObject.SetActive (true);
				gp.timersSlider [3].value =value;


			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [2].transform.gameObject.SetActive (true);
				gp.timersSlider [2].value =value;
			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [1].transform.gameObject.SetActive (true);
				gp.timersSlider [1].value =value;
			}

		}else if (turn == 2) {
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [1].transform.gameObject.SetActive (true);
				gp.timersSlider [1].value =value;

			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [3].transform.gameObject.SetActive (true);
				gp.timersSlider [3].value =value;
			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [2].transform.gameObject.SetActive (true);
				gp.timersSlider [2].value =value;
			}

		} else if (turn == 3) {
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [2].transform.gameObject.SetActive (true);
				gp.timersSlider [2].value =value;

			} else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [1].transform.gameObject.SetActive (true);
				gp.timersSlider [1].value =value;
			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [3].transform.gameObject.SetActive (true);
				gp.timersSlider [3].value =value;
			}

		} else if (turn == 4) {
			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [3].transform.gameObject.SetActive (true);
				gp.timersSlider [3].value =value;

			} else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [2].transform.gameObject.SetActive (true);
				gp.timersSlider [2].value =value;
			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				gp.timersSlider [1].transform.gameObject.SetActive (true);
				gp.timersSlider [1].value =value;
			}

		}
	}

	/// <summary>
	/// Logs the received card's index and changes nothing.
	/// </summary>
	[RPC]
	public void othersTosss(Card card, PhotonMessageInfo info){
		Debug.Log ("Hehe");
		Debug.Log (card.index);
	}

	/// <summary>
	/// Applies one card throw by seat player, "p2" to "p5", on every client. It validates the
	/// input, stores seniority and moves the card from that seat's hand to on_table_cards. Other
	/// clients also animate the card with FlipCard towards a table spot. "p2" maps to hand nbc.p1,
	/// "p3" to nbc.p2, and so on. An unknown player name passes validation but changes only
	/// seniority and nextStart.
	/// </summary>
	[RPC]
	public void OnePlayerAnimation(string player, int index, string cardstring, int playerToStart, int realTurn, bool[] isPlayerSeniors,PhotonMessageInfo info){

		Debug.Log(player+"  cardstring  "+cardstring+"  index   "+index+"  playerToStart  "+playerToStart);
		NetworkBroadcast nbc = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
		GamePlay gp = GameObject.Find("TurnHandler").GetComponent<GamePlay>();
		// Seniority needs one flag per seat; a null or short array drops the throw before any
		// state changes.
		if (isPlayerSeniors == null || isPlayerSeniors.Length < 4) {
			Debug.LogError("Received bad seniority data from network.");
			return;
		}
		bool validIndex = true;
		if (player == "p2") {
			// The index must address a card in the thrower's hand as this client holds it, or the
			// lookups and RemoveAt below would throw.
			validIndex = index >= 0 && index < nbc.p1.cards.Count;
		} else if (player == "p3") {
			validIndex = index >= 0 && index < nbc.p2.cards.Count;
		} else if (player == "p4") {
			validIndex = index >= 0 && index < nbc.p3.cards.Count;
		} else if (player == "p5") {
			validIndex = index >= 0 && index < nbc.p4.cards.Count;
		}
		if (!validIndex) {
			Debug.LogError("Received bad card index from network.");
			return;
		}
		nbc.p1.isPlayerSenior = isPlayerSeniors[0];
		nbc.p2.isPlayerSenior = isPlayerSeniors[1];
		nbc.p3.isPlayerSenior = isPlayerSeniors[2];
		nbc.p4.isPlayerSenior = isPlayerSeniors[3];
		// A realTurn of 5 means the count has passed the fourth seat. The next leader becomes
		// seniorSeat() instead of the sent playerToStart, turn restarts at 1, and nextStart stays
		// true so no local flag is raised below.
		nbc.nextStart = false;
		if (realTurn == 5) {
			nbc.nextStart = true;
			playerToStart = nbc.seniorSeat ();
			realTurn = 1;

		}
		if (player == "p2") {
			// The card is copied to the table before RemoveAt, since after removal index points at
			// the following card.
			nbc.on_table_cards.Add (new Card (nbc.p1.cards [index].suit, nbc.p1.cards [index].number, true,nbc.p1.cards[index].index));
			nbc.p1.cards.RemoveAt (index);
			Debug.Log ("p2");
			GameObject cd = GameObject.Find (cardstring);
			Debug.Log (cd.name);
			gp.obj = cd;
			Sprite s =(Sprite) Resources.Load(cardstring, typeof(Sprite));

			// The table spot follows the rotated slot: slot 3 uses t1 and "CardThrown1", slot 2
			// uses t2, slot 1 uses t3, i.e. number = 4 − slot. For thrower seat 1, seat 2's client
			// has slot 3, so t1.
			if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				
				gp.rt = GamePlay.t1;

				gp.flipperObj.FlipCard (cd, gp.backCard, s, index, GamePlay.t1,"CardThrown1");



				// On seat 2's client this branch also raises seat 1's flag, whatever nextStart is.
				GameObject.Find ("p2(Clone)").GetComponent<photonsview>().flag = true;
				Debug.Log (nbc.nextStart);

				// The local seat's flag is raised only when realTurn was not 5.
				if (nbc.nextStart) {

				}else{

					GameObject.Find ("p3(Clone)").GetComponent<photonsview>().flag = true;
				}
			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				

				gp.rt = GamePlay.t2;

				gp.flipperObj.FlipCard (cd, gp.backCard, s, index, GamePlay.t2,"CardThrown2");

				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					
					GameObject.Find ("p4(Clone)").GetComponent<photonsview>().flag = true;
				}

			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				

				gp.rt = GamePlay.t3;

				gp.flipperObj.FlipCard (cd, gp.backCard, s, index, GamePlay.t3,"CardThrown3");

				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					GameObject.Find ("p5(Clone)").GetComponent<photonsview>().flag = true;
				}
			} 
			// Leader and turn are updated on every client, including the thrower's own, after any
			// animation has started.
			nbc.Player_To_Start = playerToStart;
			nbc.turn = realTurn;
		}else if (player == "p3") {
			nbc.on_table_cards.Add (new Card (nbc.p2.cards [index].suit, nbc.p2.cards [index].number, true,nbc.p2.cards[index].index));
			nbc.p2.cards.RemoveAt (index);
			Debug.Log ("p3");
			GameObject cd = GameObject.Find (cardstring);
			Sprite s =(Sprite) Resources.Load(cardstring, typeof(Sprite));
			gp.obj = cd;

			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				gp.rt = GamePlay.t3;
				gp.flipperObj.FlipCard (cd, gp.backCard, s, index, GamePlay.t3,"CardThrown3");

				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{

					GameObject.Find ("p2(Clone)").GetComponent<photonsview>().flag = true;
				}
			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				gp.rt = GamePlay.t1;

				gp.flipperObj.FlipCard (cd, gp.backCard, s, index, GamePlay.t1,"CardThrown1");

				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					GameObject.Find ("p4(Clone)").GetComponent<photonsview>().flag = true;
				}
			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				
				gp.rt = GamePlay.t2;

				gp.flipperObj.FlipCard (cd, gp.backCard, s, index, GamePlay.t2,"CardThrown2");

				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					GameObject.Find ("p5(Clone)").GetComponent<photonsview>().flag = true;
				}
			} 
			nbc.Player_To_Start = playerToStart;
			nbc.turn = realTurn;
		}else if (player == "p4") {
			nbc.on_table_cards.Add (new Card (nbc.p3.cards [index].suit, nbc.p3.cards [index].number, true,nbc.p3.cards[index].index));
			nbc.p3.cards.RemoveAt (index);
			Debug.Log ("p4");
			GameObject cd = GameObject.Find (cardstring);
			Sprite s =(Sprite) Resources.Load(cardstring, typeof(Sprite));
			gp.obj = cd;

			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				gp.rt = GamePlay.t2;
				gp.flipperObj.FlipCard(cd,gp.backCard,s,index,GamePlay.t2,"CardThrown2");
				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					GameObject.Find ("p2(Clone)").GetComponent<photonsview>().flag = true;
				}
			} else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				gp.rt = GamePlay.t3;
				gp.flipperObj.FlipCard(cd,gp.backCard,s,index,GamePlay.t3,"CardThrown3");
				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					GameObject.Find ("p3(Clone)").GetComponent<photonsview>().flag = true;
				}
			} else if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine) {
				gp.rt = GamePlay.t1;
				gp.flipperObj.FlipCard(cd,gp.backCard,s,index,GamePlay.t1,"CardThrown1");
				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					GameObject.Find ("p5(Clone)").GetComponent<photonsview>().flag = true;
				}
			} 

			nbc.Player_To_Start = playerToStart;
			nbc.turn = realTurn;

		}else if (player == "p5") {
			nbc.on_table_cards.Add (new Card (nbc.p4.cards [index].suit, nbc.p4.cards [index].number, true,nbc.p4.cards[index].index));
			nbc.p4.cards.RemoveAt (index);
			Debug.Log ("p5");


			GameObject cd = GameObject.Find (cardstring);
			Sprite s =(Sprite) Resources.Load(cardstring, typeof(Sprite));

			gp.obj = cd;

			if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
				
				gp.rt = GamePlay.t1;
				gp.flipperObj.FlipCard (cd, gp.backCard, s, index, GamePlay.t1,"CardThrown1");

				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					GameObject.Find ("p2(Clone)").GetComponent<photonsview>().flag = true;
				}
			} else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
				
				gp.rt = GamePlay.t2;
				gp.flipperObj.FlipCard (cd, gp.backCard, s, index, GamePlay.t2,"CardThrown2");
				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					GameObject.Find ("p3(Clone)").GetComponent<photonsview>().flag = true;
				}
			} else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
				
				gp.rt = GamePlay.t3;
				gp.flipperObj.FlipCard (cd, gp.backCard, s, index, GamePlay.t3,"CardThrown3");
				Debug.Log (nbc.nextStart);
				if (nbc.nextStart) {

				}else{
					GameObject.Find ("p4(Clone)").GetComponent<photonsview>().flag = true;
				}
			} 
			nbc.Player_To_Start = playerToStart;
			nbc.turn = realTurn;
		}
	}



	/// <summary>
	/// Records turn as the starting seat, both in the static CardsLogicNetwork.startPlayer and in
	/// NetworkBroadcast.Player_To_Start. It then sorts all four hands and clears
	/// OneTimeSortingFlag. Last it starts the hand animations, "sorter" on hands[0] and "flag" on
	/// hands 1 to 3.
	/// </summary>
	[RPC]
	public void SortHandOfPlayer(int turn,  PhotonMessageInfo info){

		CardsLogicNetwork.startPlayer = turn;
		GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start = turn;
		Debug.Log(GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>().Player_To_Start);
		NetworkBroadcast nb = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
		GamePlay gp = GameObject.Find("TurnHandler").GetComponent<GamePlay>();
		// Each sort is given a fixed length of 13, the number of cards NetworkBroadcasting loads
		// into every hand.
		nb.p1.cards = nb.p1.InsertionSorting (nb.p1.cards, 13);
		nb.p2.cards = nb.p2.InsertionSorting (nb.p2.cards, 13);
		nb.p3.cards = nb.p3.InsertionSorting (nb.p3.cards, 13);
		nb.p4.cards = nb.p4.InsertionSorting (nb.p4.cards, 13);
		gp.OneTimeSortingFlag = false;
		gp.hands [0].SetBool ("sorter", true);
		gp.hands [1].SetBool ("flag", true);
		gp.hands [2].SetBool ("flag", true);
		gp.hands [3].SetBool ("flag", true);
		Debug.Log ("Yeah :)");
	}
	/// <summary>
	/// On clients owning seats 2 to 4, runs the matching CardChangingMul animator, Second, Third or
	/// Fourth, with index1 and a fixed 2; seat 1's client does nothing.
	/// </summary>
	[RPC]
	public void othersToss(int index1, PhotonMessageInfo info){

		if(GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine){
			Debug.Log ("1");
			CardChangingMul ccl  = GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();
			ccl.SecondPlayerAnimator (index1,2);
		}
		if(GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine){
			Debug.Log ("2");
			CardChangingMul ccl  =GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();
			ccl.ThirdPlayerAnimator (index1,2);
		}
		if(GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine){
			Debug.Log ("3");
			CardChangingMul ccl  =GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();
			ccl.FourthPlayerAnimator (index1,2);
		}


	}

	/// <summary>
	/// Same dispatch as othersToss, for the deal animation, passing the received turn instead of a
	/// fixed value.
	/// </summary>
	[RPC]
	public void DistributeCards(int index1,int turn, PhotonMessageInfo info){

		if(GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine){
			Debug.Log ("1");
			CardChangingMul ccl  = GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();
			ccl.SecondPlayerCardDistributionAnimator (index1,turn);
		}
		if(GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine){
			Debug.Log ("2");
			CardChangingMul ccl  =GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();
			ccl.ThirdPlayerCardDistributionAnimator (index1,turn);
		}
		if(GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine){
			Debug.Log ("3");
			CardChangingMul ccl  =GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();
			ccl.FourthPlayerCardDistributionAnimator (index1,turn);
		}

	}

	/// <summary>
	/// Loads all four hands from the sender: cd1 into nbc.p1 (seat 1) through cd4 into nbc.p4 (seat
	/// 4). A null array, or one shorter than 13, rejects the whole message before the hands are
	/// cleared, so the previous hands stay as they were. Longer arrays are cut to their first 13
	/// cards.
	/// </summary>
	[RPC]
	public void NetworkBroadcasting(Card[] cd1, Card[] cd2,Card[] cd3, Card[] cd4,  PhotonMessageInfo info){

		// Logs this fixed text, not a card index.
		Debug.Log ("NetworkBroadcastObj.p1.cards[0].index");
		if (cd1 == null || cd2 == null || cd3 == null || cd4 == null ||
			cd1.Length < 13 || cd2.Length < 13 || cd3.Length < 13 || cd4.Length < 13) {
			Debug.LogError("Received bad card count from network.");
			return;
		}
		NetworkBroadcast nb = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
		nb.p1.cards.Clear ();
		nb.p2.cards.Clear ();
		nb.p3.cards.Clear ();
		nb.p4.cards.Clear ();
		Debug.Log (nb.p4.cards.Count);
		// This j is a local that hides the j field; the field is left unchanged.
		for (int j = 0; j < 13; j++) {
			nb.p1.cards.Add (cd1 [j]);
			nb.p2.cards.Add (cd2 [j]);
			nb.p3.cards.Add (cd3 [j]);
			nb.p4.cards.Add (cd4 [j]);

			Debug.Log ("  cd1[j].index   "+cd1[j].index);
			Debug.Log ("  cd2[j].index   "+cd2[j].index);
			Debug.Log ("  cd3[j].index   "+cd3[j].index);
			Debug.Log ("  cd4[j].index   "+cd4[j].index);

		}


	}

	/// <summary>
	/// Passes the suit string and number straight to CardsLogicNetwork.resets on every client,
	/// without checking them.
	/// </summary>
	[RPC]
	public void resetCards(string suitv, int i, PhotonMessageInfo info){
		Debug.Log ("1");
		CardsLogicNetwork cll  = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
		cll.resets (suitv,i);

	}


	/// <summary>
	/// Copies the newest seat's received picture into the profile slots of the earlier clients.
	/// With n players the newest seat object is "p{n+1}(Clone)"; its own client copies nothing.
	/// Elsewhere the slot is newest seat minus local seat, e.g. with 4 players seat 1's client uses
	/// slot 3. The copy happens only if the newest seat's fbPicAlreadySet is 1, because otherwise
	/// its Image holds no received picture yet.
	/// </summary>
	[RPC]
	public void updateOthers(PhotonMessageInfo info){
		CardsLogicNetwork cll =GameObject.Find ("TurnHandler").GetComponent<CardsLogicNetwork>();
		networking.currentRoom = PhotonNetwork.room;
		if (networking.currentRoom.playerCount == 2) {
			// With 2 players only seat 1's client passes this check, and seat 2's picture goes to
			// slot 1.
			if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine == false) {

				if (GameObject.Find ("p3(Clone)").GetComponent<photonsview> ().fbPicAlreadySet == 1) {
					cll.profiles [1].sprite = GameObject.Find ("p3(Clone)").GetComponent<Image> ().sprite;

				}
			}
		}else if(networking.currentRoom.playerCount == 3){
			// With 3 players the newest is seat 3: seat 1's client uses slot 2, seat 2's uses slot
			// 1.
			if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine == false) {
				Debug.Log ("p4");
				if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("p2");
				
					if (GameObject.Find ("p4(Clone)").GetComponent<photonsview> ().fbPicAlreadySet == 1) {
						cll.profiles [2].sprite = GameObject.Find ("p4(Clone)").GetComponent<Image> ().sprite;
					}

				} else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("p3");
					if (GameObject.Find ("p4(Clone)").GetComponent<photonsview> ().fbPicAlreadySet == 1) {
						cll.profiles [1].sprite = GameObject.Find ("p4(Clone)").GetComponent<Image> ().sprite;
					}
				}
			}
		}else if(networking.currentRoom.playerCount == 4){
			// With 4 players the newest is seat 4: seats 1, 2 and 3 use slots 3, 2 and 1.
			if (GameObject.Find ("p5(Clone)").GetComponent<PhotonView>().isMine == false) {
				Debug.Log ("p4");
				if (GameObject.Find ("p2(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("p2");
					if (GameObject.Find ("p5(Clone)").GetComponent<photonsview> ().fbPicAlreadySet == 1) {
						cll.profiles [3].sprite = GameObject.Find ("p5(Clone)").GetComponent<Image> ().sprite;
					}

				} else if (GameObject.Find ("p3(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("p3");
					if (GameObject.Find ("p5(Clone)").GetComponent<photonsview> ().fbPicAlreadySet == 1) {
						cll.profiles [2].sprite = GameObject.Find ("p5(Clone)").GetComponent<Image> ().sprite;
					}
				}else if (GameObject.Find ("p4(Clone)").GetComponent<PhotonView>().isMine) {
					Debug.Log ("p4");
					if (GameObject.Find ("p5(Clone)").GetComponent<photonsview> ().fbPicAlreadySet == 1) {
						cll.profiles [1].sprite = GameObject.Find ("p5(Clone)").GetComponent<Image> ().sprite;
					}
				}
				// Both branches raise the flag, so with 4 players every client that runs this
				// marks the multiplayer game as startable.
				CardsLogicNetwork.startGameInMultiplayer = true;
			}else{
				CardsLogicNetwork.startGameInMultiplayer = true;
			}
		}
		// Logs the sender, view and timestamp from PhotonMessageInfo.
		Debug.Log (string.Format ("Info: {0} {1} {2}", info.sender, info.photonView, info.timestamp));
	}
	void Update () {

	}
}
