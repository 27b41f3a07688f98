/*
 * On animator state exit, passes the animator's object name to the TurnHandler's flipper to
 * re-sort that hand.
 */
using UnityEngine;

public class SortHand2 : StateMachineBehaviour
{

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{


		GamePlay turnHandler = GameObject.Find ("TurnHandler").GetComponent<GamePlay> ();
		Debug.Log (animator.name);
		turnHandler.flipperObj.SortingHand2 (animator.name);
	}
}
