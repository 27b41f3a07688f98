/*
 * When the animator state exits, it sets the global sorting-complete flag. In multiplayer it reads
 * the starting player from p2's NetworkBroadcast, and clears the shared clicked flag only if the
 * local client owns that player's PhotonView. It then disables the animator.
 */
using UnityEngine;

public class StopSorting : StateMachineBehaviour
{

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		GamePlay.sortingComplete = true;


		if (FlipAnimation.isMultiPlayer) {
			NetworkBroadcast networkBroadcastScript = GameObject.Find ("p2(Clone)").GetComponent<NetworkBroadcast> ();
			// Player_To_Start values 1 to 4 map to objects p2 to p5; any other value releases
			// nothing.
			if (networkBroadcastScript.Player_To_Start == 1) {
				photonsview seatView = GameObject.Find ("p2(Clone)").GetComponent<photonsview> ();
				seatView.photonViewe = seatView.GetComponent<PhotonView> ();
				// Only the client that owns the starting player's view unlocks input, so every
				// other client stays locked.
				if (seatView.photonView.isMine) {
					NetworkBroadcast.clicked = false;
				}
			} else if (networkBroadcastScript.Player_To_Start == 2) {
				photonsview seatView = GameObject.Find ("p3(Clone)").GetComponent<photonsview> ();
				seatView.photonViewe = seatView.GetComponent<PhotonView> ();
				if (seatView.photonView.isMine) {
					NetworkBroadcast.clicked = false;
				}
			} else if (networkBroadcastScript.Player_To_Start == 3) {
				photonsview seatView = GameObject.Find ("p4(Clone)").GetComponent<photonsview> ();
				seatView.photonViewe = seatView.GetComponent<PhotonView> ();
				if (seatView.photonView.isMine) {
					NetworkBroadcast.clicked = false;
				}
			} else if (networkBroadcastScript.Player_To_Start == 4) {
				photonsview seatView = GameObject.Find ("p5(Clone)").GetComponent<photonsview> ();
				seatView.photonViewe = seatView.GetComponent<PhotonView> ();
				if (seatView.photonView.isMine) {
					NetworkBroadcast.clicked = false;
				}
			}
		}

		// Runs in single and multiplayer alike and stops further state updates on this animator.
		animator.enabled=false;
	}
}
