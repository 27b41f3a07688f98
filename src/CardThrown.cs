/*
 * When a card's animator state ends, this stops that animator and copies the trick count into
 * total_trick_count_at_sur on GamePlay, or on NetworkBroadcast in multiplayer. It then has
 * GamePlay place the card.
 */
using UnityEngine;

public class CardThrown : StateMachineBehaviour
{
	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.enabled = false;
		GamePlay stateMachine = GameObject.Find ("TurnHandler").GetComponent<GamePlay> ();
		Debug.Log(stateMachine);

		if(FlipAnimation.isMultiPlayer == false) {
			stateMachine.total_trick_count_at_sur = stateMachine.total_trick_count;
		}
		else {
			NetworkBroadcast networkBroadcast = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();
			networkBroadcast.total_trick_count_at_sur = networkBroadcast.total_trick_count;
		}
		stateMachine.SetCardAtPosition ();
	}
}
