/*
 * Animator state callback that, on entering its state, picks at most one player whose consecutive
 * flag is set, or whose consecutive_sir is 1 once thirteen tricks are counted. It calls SecondSur
 * or SecondSur1 on the shared controller, clears that player's flag, and marks the game won at
 * thirteen tricks. Multiplayer reads NetworkBroadcast on p2(Clone) and chooses the call by local
 * seat. Single-player reads GamePlay on TurnHandler and CardsLogic.
 */
using UnityEngine;
using UnityEngine.UI;


public class SurStopper : StateMachineBehaviour {

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        // The static flag picks which controller holds the trick state; both paths keep the same
        // priority order and flag clearing.
        if (FlipAnimation.isMultiPlayer == true) // multiplayer section
        {
            Debug.Log("Animator : " + animator.name);
            // Every seat reads and writes the same NetworkBroadcast component on p2(Clone), so
            // that object must exist whenever this state is entered.
            NetworkBroadcast networkBroadcast = GameObject.Find("p2(Clone)").GetComponent<NetworkBroadcast>();


            Debug.Log("consectiveP4 " + networkBroadcast.consectiveP4);
            Debug.Log("consectiveP3 " + networkBroadcast.consectiveP3);
            Debug.Log("consectiveP2 " + networkBroadcast.consectiveP2);
            Debug.Log("consectiveP1 " + networkBroadcast.consectiveP1);


            // The else-if chain runs only the first matching player, checked from P1 to P4, even
            // when several flags are set. The second test also fires on the last trick when that
            // player's consecutive_sir is exactly 1.
            if (networkBroadcast.consectiveP1 == true || (networkBroadcast.total_trick_count == 13 && networkBroadcast.p1.consecutive_sir == 1))
            {

                // The local seat is the clone whose PhotonView isMine. For P1 and P3, the left and
                // right seats call SecondSur1 and the bottom and top seats call SecondSur; P2 and
                // P4 reverse this. For example, the bottom seat with consectiveP2 set calls
                // SecondSur1(1).
                if (GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine) // left player
                {

                    networkBroadcast.SecondSur1(1);
                }
                else if (GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine) // bottom player
                {

                    networkBroadcast.SecondSur(1);
                }
                else if (GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine) // right player
                {

                    networkBroadcast.SecondSur1(1);
                }
                else if (GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine) // top player
                {

                    networkBroadcast.SecondSur(1);
                }

                // Clearing only this player's flag keeps the same sequence from firing again on
                // the next entry; the other flags stay as they are.
                networkBroadcast.consectiveP1 = false;
            }

            else if (networkBroadcast.consectiveP2 == true || (networkBroadcast.total_trick_count == 13 && networkBroadcast.p2.consecutive_sir == 1))
            {

                if (GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine) // left player
                {

                    networkBroadcast.SecondSur(1);
                }
                else if (GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine) // bottom player
                {

                    networkBroadcast.SecondSur1(1);
                }
                else if (GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine) // right player
                {

                    networkBroadcast.SecondSur(1);
                }
                else if (GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine) // top player
                {

                    networkBroadcast.SecondSur1(1);
                }
                networkBroadcast.consectiveP2 = false;
            }

            else if (networkBroadcast.consectiveP3 == true || (networkBroadcast.total_trick_count == 13 && networkBroadcast.p3.consecutive_sir == 1))
            {

                if (GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine) // left player
                {

                    networkBroadcast.SecondSur1(1);
                }
                else if (GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine) // bottom player
                {

                    networkBroadcast.SecondSur(1);
                }
                else if (GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine) // right player
                {

                    networkBroadcast.SecondSur1(1);
                }
                else if (GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine) // top player
                {

                    networkBroadcast.SecondSur(1);
                }
                networkBroadcast.consectiveP3 = false;
            }

            else if (networkBroadcast.consectiveP4 == true || (networkBroadcast.total_trick_count == 13 && networkBroadcast.p4.consecutive_sir == 1))
            {

                if (GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine) // left player
                {

                    networkBroadcast.SecondSur(1);
                }
                else if (GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine) // bottom player
                {

                    networkBroadcast.SecondSur1(1);
                }
                else if (GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine) // right player
                {

                    networkBroadcast.SecondSur(1);
                }
                else if (GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine) // top player
                {

                    networkBroadcast.SecondSur1(1);
                }
                networkBroadcast.consectiveP4 = false;
            }

            Debug.Log(networkBroadcast.total_trick_count);

            // This runs whether or not a player branch fired, so reaching thirteen tricks alone
            // marks the game won.
            if (networkBroadcast.total_trick_count == 13)
            {
                networkBroadcast.wonTheGame = true;
            }
        }
        else
        { // singleplayer mode
            Debug.Log("Animator : " + animator.name);
            // Single-player reads trick state from GamePlay on TurnHandler and per-player counters
            // from the static CardsLogic players.
            GamePlay gamePlay = GameObject.Find("TurnHandler").GetComponent<GamePlay>();


            Debug.Log("consectiveP4 " + gamePlay.consectiveP4);
            Debug.Log("consectiveP3 " + gamePlay.consectiveP3);
            Debug.Log("consectiveP2 " + gamePlay.consectiveP2);
            Debug.Log("consectiveP1 " + gamePlay.consectiveP1);


            if (gamePlay.consectiveP1 == true || (gamePlay.total_trick_count == 13 && CardsLogic.p1.consecutive_sir == 1))
            {

                // With no seat checks, P1 and P3 always use SecondSur1 and P2 and P4 use
                // SecondSur, the same as the left and right seats in multiplayer.
                gamePlay.SecondSur1();
                gamePlay.consectiveP1 = false;
            }

            else if (gamePlay.consectiveP2 == true || (gamePlay.total_trick_count == 13 && CardsLogic.p2.consecutive_sir == 1))
            {

                gamePlay.SecondSur();
                gamePlay.consectiveP2 = false;
            }

            else if (gamePlay.consectiveP3 == true || (gamePlay.total_trick_count == 13 && CardsLogic.p3.consecutive_sir == 1))
            {

                gamePlay.SecondSur1();
                gamePlay.consectiveP3 = false;
            }

            else if (gamePlay.consectiveP4 == true || (gamePlay.total_trick_count == 13 && CardsLogic.p4.consecutive_sir == 1))
            {

                gamePlay.SecondSur();
                gamePlay.consectiveP4 = false;
            }

            Debug.Log(gamePlay.total_trick_count);

            if (gamePlay.total_trick_count == 13)
            {
                gamePlay.wonTheGame = true;
            }
        }
    }
}
