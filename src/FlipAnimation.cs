/*
 * Sits on the TurnHandler. FlipCard turns a thrown card face up and starts its throw clip, whose
 * CardThrown exit lays the card on its table slot. SortingHand2 re-lays the local hand, sorted,
 * when the hand's sorting clip ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlipAnimation : MonoBehaviour {

	// CardsLogicNetwork sets it in the multiplayer scene; every scene's TurnHandler clears it first.
	public static bool isMultiPlayer;

	void Awake () {
		isMultiPlayer = false;
	}

	public void FlipCard (GameObject card, Sprite back, Sprite front, int index, RectTransform slot, string controllerName) {
		card.GetComponent<Image> ().sprite = front;
		Animator animator = card.GetComponent<Animator> ();
		animator.runtimeAnimatorController = Resources.Load (controllerName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
		animator.enabled = true;
		animator.SetBool ("flag1", true);
	}

	public void SortingHand2 (string handName) {
		GamePlay gamePlay = GetComponent<GamePlay> ();
		if (!isMultiPlayer) {
			gamePlay.sortCardsOnTheScreen (CardsLogic.p1.cards, CardsLogic.startPlayer == 1);
			return;
		}
		// The views on p2(Clone) to p5(Clone) are seats 1 to 4; the local seat owns its view.
		NetworkBroadcast networkBroadcast = GameObject.Find ("p2(Clone)").GetComponent<NetworkBroadcast> ();
		Player[] seats = { networkBroadcast.p1, networkBroadcast.p2, networkBroadcast.p3, networkBroadcast.p4 };
		for (int seat = 1; seat <= 4; seat++) {
			if (GameObject.Find ("p" + (seat + 1) + "(Clone)").GetComponent<PhotonView> ().isMine) {
				gamePlay.sortCardsOnTheScreen (seats [seat - 1].cards, networkBroadcast.Player_To_Start == seat);
			}
		}
	}
}
