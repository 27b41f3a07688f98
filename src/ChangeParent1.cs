/*
 * Places a card into a hand when its animation state exits during the multiplayer toss, then
 * starts the next buffered card animation or ends the toss. The seat comes from
 * CardsLogicNetwork.turn, or from CardChangingMul.turns when isdDistribute is set, and until
 * tossEnded the turn advances after each card. CardChangingMul's bufferindex, currentindex,
 * tempindex and another decide whether SecondPlayerAnimator is started again. A last buffered
 * index of 12, 25, 38 or 51 ends the toss and sets startPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeParent1 : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log(CardsLogicNetwork.turn);
        // In distribution mode, the index CardMatch returns for this card's name selects the entry
        // of turns, which overrides the shared turn before the seat choice below.
        if (CardChangingMul.isdDistribute)
        {
            CardChangingMul c = GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();
            int d = c.CardMatch(animator.name);
            Debug.Log(animator.name + "     index    " + d);
            CardsLogicNetwork.turn = c.turns[d];
            Debug.Log("CardsLogicNetwork.turn   " + CardsLogicNetwork.turn);
        }
        // Seat pairing here: 2 to Hand, 1 to Hand 1, 4 to Hand 2, 3 to Hand 3. Before the toss
        // ends the turn advances 2 to 3, 1 to 2, 4 to 1 and 3 to 4.
        if (CardsLogicNetwork.turn == 2 )
        {
            Debug.Log(CardsLogicNetwork.tosstrue);
            GameObject g = GameObject.Find(animator.name);
            g.transform.SetParent(GameObject.Find("Hand").GetComponent<Transform>());
            g.transform.localScale = new Vector3(1, 1, 1);
            if (!CardsLogicNetwork.tossEnded)
            {
                CardsLogicNetwork.turn = 3;
                Debug.Log("No ");
            }
            animator.enabled = false;
        }
        else if (CardsLogicNetwork.turn == 1)
        {
            GameObject g = GameObject.Find(animator.name);
            g.transform.SetParent(GameObject.Find("Hand 1").GetComponent<Transform>());
            g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
            LayoutElement l= g.GetComponent<LayoutElement>();
            l.preferredHeight = 120;
            l.preferredWidth = 80;
            if (!CardsLogicNetwork.tossEnded)
            {
                CardsLogicNetwork.turn = 2;
                Debug.Log("No ");
            }
            animator.enabled = false;
        }

        else if (CardsLogicNetwork.turn == 4)
        {
            GameObject g = GameObject.Find(animator.name);
            g.transform.SetParent(GameObject.Find("Hand 2").GetComponent<Transform>());
            g.transform.localScale = new Vector3(1, 1, 1);
            if (!CardsLogicNetwork.tossEnded)
            {
                CardsLogicNetwork.turn = 1;
                Debug.Log("No ");
            }
            animator.enabled = false;
        }
        else if (CardsLogicNetwork.turn == 3)
        {
            GameObject g = GameObject.Find(animator.name);
            g.transform.SetParent(GameObject.Find("Hand 3").GetComponent<Transform>());
            g.transform.localScale = new Vector3(0.58f, -8.7f, 1f);
            LayoutElement l = g.GetComponent<LayoutElement>();
            l.preferredHeight = 120;
            l.preferredWidth = 80;
            if (!CardsLogicNetwork.tossEnded)
            {
                CardsLogicNetwork.turn = 4;
                Debug.Log("No ");
            }
            animator.enabled = false;
        }
        CardChangingMul.anayDo = true;
        Debug.Log(CardChangingMul.tempindex);
        
       if (!CardsLogicNetwork.tossEnded)
        {
            // More cards are buffered than started, so the next buffered card is animated and
            // currentindex moves on by one.
            if (CardChangingMul.bufferindex > CardChangingMul.currentindex)
            {
                Debug.Log("CardsLogic   " + CardsLogicNetwork.turn);
                CardChangingMul l = GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();
                l.SecondPlayerAnimator(CardChangingMul.cardIndexbuffer[CardChangingMul.tempindex], 1);

                CardChangingMul.currentindex++;

            }
            else if (CardChangingMul.bufferindex == CardChangingMul.currentindex && CardChangingMul.another)
            {
                Debug.Log("CardsLogic   " + CardsLogicNetwork.turn);
                // another is cleared once currentindex is one past tempindex, so this equal-index
                // branch stops firing after that point.
                if (CardChangingMul.tempindex + 1 == CardChangingMul.currentindex)
                {

                    CardChangingMul.another = false;
                }
                CardChangingMul l = GameObject.Find("TurnHandler").GetComponent<CardChangingMul>();
                l.SecondPlayerAnimator(CardChangingMul.cardIndexbuffer[CardChangingMul.tempindex], 1);

            }
            else
            {
                if (CardChangingMul.tempindex == CardChangingMul.currentindex)
                {
                    Debug.Log(CardChangingMul.cardIndexbuffer[CardChangingMul.bufferindex - 1]);
                    // Reads the last buffered entry, so bufferindex must be at least 1 here. Any
                    // of these four indexes ends the toss.
                    if (CardChangingMul.cardIndexbuffer[CardChangingMul.bufferindex - 1] == 12 || CardChangingMul.cardIndexbuffer[CardChangingMul.bufferindex - 1] == 25 ||
                        CardChangingMul.cardIndexbuffer[CardChangingMul.bufferindex - 1] == 38 || CardChangingMul.cardIndexbuffer[CardChangingMul.bufferindex - 1] == 51)
                    {
                        Debug.Log(CardChangingMul.bufferindex);
                        CardsLogicNetwork cardsLogicNetwork = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
                        cardsLogicNetwork.timerForPopup = 0f;
                        // The starting player is the seat before the current turn, with 1 wrapping
                        // to 4. Example: a card exiting at turn 2 set turn to 3 above, so
                        // startPlayer becomes 2.
                        CardsLogicNetwork.startPlayer = CardsLogicNetwork.turn - 1;
                        if(CardsLogicNetwork.turn == 1)
                        {
                            CardsLogicNetwork.startPlayer = 4;
                        }
                        CardsLogicNetwork.tossEnded = true;
                    }
                }
            }
        }
    }
}
