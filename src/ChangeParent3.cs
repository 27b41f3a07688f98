/*
 * When a card's animation state exits, the card object named like the animator is parented to a
 * hand chosen by CardsLogicNetwork.turn, and turn advances while the toss runs. CardChangingMul on
 * TurnHandler is then asked to animate the next buffered card through FourthPlayerAnimator. The
 * steps match ChangeParent2, except that each seat goes to the next hand over: 4 to Hand, 3 to
 * Hand 1, 2 to Hand 2 and 1 to Hand 3. When the last buffered card is one of four set values, the
 * toss ends, startPlayer is fixed and the winner is logged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeParent3 : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator,AnimatorStateInfo stateInfo,int layerIndex){
		Debug.Log (CardsLogicNetwork.turn);
		// In distribution mode, turn is replaced by the turns entry at CardMatch's index, so the
		// hand follows that card's recorded seat.
		if (CardChangingMul.isdDistribute) {
			CardChangingMul distri = GameObject.Find ("TurnHandler").GetComponent<CardChangingMul> ();
			int ind = distri.CardMatch (animator.name);
			Debug.Log ((animator.name)+"     index    "+ind);
			CardsLogicNetwork.turn = distri.turns [ind];
			Debug.Log ("CardsLogicNetwork.turn   " + CardsLogicNetwork.turn);

		}

		// Seat 4 lands in Hand with unit scale; after placing, turn steps to the next seat, with 4
		// wrapping to 1, but only while tossEnded is false.
		if (CardsLogicNetwork.turn == 4) {
			Debug.Log (CardsLogicNetwork.tosstrue);
			GameObject temp = GameObject.Find(animator.name);
			temp.transform.SetParent(GameObject.Find("Hand").GetComponent<Transform>());
			temp.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			if (!CardsLogicNetwork.tossEnded) {
				CardsLogicNetwork.turn = 1;
				Debug.Log("No ");
			}
			animator.enabled = false;
			
		}else if(CardsLogicNetwork.turn == 3){
			GameObject temp = GameObject.Find(animator.name);
			temp.transform.SetParent(GameObject.Find("Hand 1").GetComponent<Transform>());
			// Seats 3 and 1 use the non-unit scale and set an 80 by 120 preferred size on the
			// card's LayoutElement, so the card needs that component.
			temp.transform.localScale = new Vector3(0.58f,-8.7f,1.0f);
			LayoutElement element = temp.GetComponent<LayoutElement>();
			element.preferredHeight = 120;
			element.preferredWidth = 80;
			if (!CardsLogicNetwork.tossEnded) {
				CardsLogicNetwork.turn = 4;
				
			}
			animator.enabled = false;
		}else if(CardsLogicNetwork.turn == 2){
			GameObject temp = GameObject.Find(animator.name);
			temp.transform.SetParent(GameObject.Find("Hand 2").GetComponent<Transform>());
			temp.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			if (!CardsLogicNetwork.tossEnded) {
				CardsLogicNetwork.turn = 3;
				Debug.Log("No ");
			}
			animator.enabled = false;
			
		}else if(CardsLogicNetwork.turn == 1){
			GameObject temp = GameObject.Find(animator.name);
			temp.transform.SetParent(GameObject.Find("Hand 3").GetComponent<Transform>());
			temp.transform.localScale = new Vector3(0.58f,-8.7f,1.0f);
			LayoutElement element = temp.GetComponent<LayoutElement>();
			element.preferredHeight = 120;
			element.preferredWidth = 80;
			if (!CardsLogicNetwork.tossEnded) {
				CardsLogicNetwork.turn = 2;
				Debug.Log("No ");
			}
			animator.enabled = false;
			
		}
		
		// anayDo is raised on every exit, whichever branch ran above.
		CardChangingMul.anayDo = true;
		Debug.Log (CardChangingMul.tempindex);
		if (!CardsLogicNetwork.tossEnded) {
			// While bufferindex leads currentindex, each exit animates cardIndexbuffer[tempindex]
			// and adds one to currentindex; with bufferindex 3 and currentindex 1, two more such
			// exits occur before they are equal.
			if (CardChangingMul.bufferindex > CardChangingMul.currentindex) {
				Debug.Log ("CardsLogic   " + CardsLogicNetwork.turn);
				CardChangingMul change = GameObject.Find ("TurnHandler").GetComponent<CardChangingMul> ();
				change.FourthPlayerAnimator (CardChangingMul.cardIndexbuffer [CardChangingMul.tempindex], 1);
				CardChangingMul.currentindex++;
			} else if (CardChangingMul.bufferindex == CardChangingMul.currentindex && CardChangingMul.another) {
				Debug.Log ("CardsLogic   " + CardsLogicNetwork.turn);
				if (CardChangingMul.tempindex + 1 == CardChangingMul.currentindex) {
					CardChangingMul.another = false;
				}
				CardChangingMul change = GameObject.Find ("TurnHandler").GetComponent<CardChangingMul> ();
				change.FourthPlayerAnimator (CardChangingMul.cardIndexbuffer [CardChangingMul.tempindex], 1);
				
			} else if (CardChangingMul.tempindex == CardChangingMul.currentindex) {
				Debug.Log (CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1]);
				if (CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1] == 12 || CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1] == 25 || CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1] == 38 || CardChangingMul.cardIndexbuffer [CardChangingMul.bufferindex - 1] == 51) {
					Debug.Log (CardChangingMul.bufferindex);
					
					CardsLogicNetwork cardNetwork = GameObject.Find ("TurnHandler").GetComponent <CardsLogicNetwork> ();
					cardNetwork.timerForPopup = 0f;
					// Because turn was already advanced, subtracting one recovers the seat that
					// took this card; a turn of 1 came from seat 4, which is why it is overridden
					// below.
					CardsLogicNetwork.startPlayer = CardsLogicNetwork.turn - 1;
					if(CardsLogicNetwork.turn == 1){
						CardsLogicNetwork.startPlayer = 4;
					}
					CardsLogicNetwork.tossEnded = true;
					Debug.Log ("Player " + CardsLogicNetwork.startPlayer + " won the toss");
					
					
				}
			}
			
			
		}
	}
}
