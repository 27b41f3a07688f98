/*
 * When a card's animation state exits, the card object named like the animator is moved into one
 * of four hand containers picked by CardsLogicNetwork.turn. While the toss is still running, turn
 * then advances by one seat and the next buffered card is animated through CardChangingMul on the
 * TurnHandler object. During distribution the seat comes from CardChangingMul.turns rather than
 * from the current turn. The static indices bufferindex, currentindex and tempindex, shared with
 * CardChangingMul, decide whether another card is animated or the toss is settled. Settling sets
 * startPlayer and makes tossEnded true.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeParent2 : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator,AnimatorStateInfo stateInfo,int layerIndex){
		Debug.Log (CardsLogicNetwork.turn);
		// While distributing, the seat is taken from the turns entry at the index CardMatch
		// returns for this animator's name, replacing whatever turn held.
		if (CardChangingMul.isdDistribute) {
			CardChangingMul distri = GameObject.Find ("TurnHandler").GetComponent<CardChangingMul> ();
			int ind = distri.CardMatch (animator.name);
			Debug.Log ((animator.name)+"     index    "+ind);
			CardsLogicNetwork.turn = distri.turns [ind];
			Debug.Log ("CardsLogicNetwork.turn   " + CardsLogicNetwork.turn);

		}

		// Each seat maps to a fixed hand: 3 to Hand, 2 to Hand 1, 1 to Hand 2 and 4 to Hand 3; a
		// turn outside 1 to 4 moves nothing and leaves the animator enabled.
		if (CardsLogicNetwork.turn == 3) {
			Debug.Log (CardsLogicNetwork.tosstrue);
			GameObject temp = GameObject.Find(animator.name);
			temp.transform.SetParent(GameObject.Find("Hand").GetComponent<Transform>());
			temp.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			// Before the toss ends, turn moves on one seat, with 4 wrapping back to 1, so the next
			// card goes to the next hand.
			if (!CardsLogicNetwork.tossEnded) {
				CardsLogicNetwork.turn = 4;
				Debug.Log("No ");
			}
			// Disabling the animator ends this card's animation once it has been placed in its
			// hand.
			animator.enabled = false;
			
		}else if(CardsLogicNetwork.turn == 2){
			GameObject temp = GameObject.Find(animator.name);
			temp.transform.SetParent(GameObject.Find("Hand 1").GetComponent<Transform>());
			// Cards in Hand 1 and Hand 3 get this non-unit scale and an 80 by 120 preferred layout
			// size, while Hand and Hand 2 keep unit scale.
			temp.transform.localScale = new Vector3(0.58f,-8.7f,1.0f);
			LayoutElement element = temp.GetComponent<LayoutElement>();
			element.preferredHeight = 120;
			element.preferredWidth = 80;
			if (!CardsLogicNetwork.tossEnded) {
				CardsLogicNetwork.turn = 3;
				Debug.Log("No ");
			}
			animator.enabled = false;
		}else if(CardsLogicNetwork.turn == 1){
			GameObject temp = GameObject.Find(animator.name);
			temp.transform.SetParent(GameObject.Find("Hand 2").GetComponent<Transform>());
			temp.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			if (!CardsLogicNetwork.tossEnded) {
				CardsLogicNetwork.turn = 2;
				Debug.Log("No ");
			}
			animator.enabled = false;
			
		}else if(CardsLogicNetwork.turn == 4){
			GameObject temp = GameObject.Find(animator.name);
			temp.transform.SetParent(GameObject.Find("Hand 3").GetComponent<Transform>());
			temp.transform.localScale = new Vector3(0.58f,-8.7f,1.0f);
			LayoutElement element = temp.GetComponent<LayoutElement>();
			element.preferredHeight = 120;
			element.preferredWidth = 80;
			if (!CardsLogicNetwork.tossEnded) {
				CardsLogicNetwork.turn = 1;
				Debug.Log("No ");
			}
			animator.enabled = false;
			
		}
		
		CardChangingMul.anayDo = true;
		Debug.Log (CardChangingMul.tempindex);
	if (!CardsLogicNetwork.tossEnded) {
			// When more cards are buffered than counted, the card at tempindex is animated and
			// currentindex is incremented, so the next exit moves on.
			if (CardChangingMul.bufferindex > CardChangingMul.currentindex) {
				Debug.Log ("CardsLogic   " + CardsLogicNetwork.turn);
				CardChangingMul change = GameObject.Find ("TurnHandler").GetComponent<CardChangingMul> ();
				change.ThirdPlayerAnimator (CardChangingMul.cardIndexbuffer [CardChangingMul.tempindex], 1);
				CardChangingMul.currentindex++;
			} else if (CardChangingMul.bufferindex == CardChangingMul.currentindex && CardChangingMul.another) {
				Debug.Log ("CardsLogic   " + CardsLogicNetwork.turn);
				if (CardChangingMul.tempindex + 1 == CardChangingMul.currentindex) {
					CardChangingMul.another = false;
				}
				CardChangingMul change = GameObject.Find ("TurnHandler").GetComponent<CardChangingMul> ();
				change.ThirdPlayerAnimator (CardChangingMul.cardIndexbuffer [CardChangingMul.tempindex], 1);
					
			} else if (CardChangingMul.tempindex == CardChangingMul.currentindex) {
				Debug.Log (CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1]);
				// The last buffered card, at bufferindex - 1, is tested, so bufferindex must be at
				// least 1 here; if it matches one of the four listed values, the toss is settled.
				if (CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1] == 12 || CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1] == 25 || CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1] == 38 || CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1] == 51) {
					Debug.Log (CardChangingMul.bufferindex);

					CardsLogicNetwork cardNetwork = GameObject.Find ("TurnHandler").GetComponent <CardsLogicNetwork> ();
						cardNetwork.timerForPopup = 0f;
						// turn has already advanced, so turn - 1 is the seat that just received
						// the card; for example, turn 4 placed into Hand 3 becomes 1, which gives
						// 0, and that is wrapped to 4.
						CardsLogicNetwork.startPlayer = CardsLogicNetwork.turn - 1;
						if(CardsLogicNetwork.turn == 1){
							CardsLogicNetwork.startPlayer = 4;
						}
						CardsLogicNetwork.tossEnded = true;
			
			
				}
			}


		}
	}
}
