// "Rung": the networked game's scene, and the seats' prefabs "p2".."p5".
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The four seats: PhotonView, photonsview and the seat's picture; the game's
        /// shared state (NetworkBroadcast) rides on the first seat.</summary>
        static void Prefabs()
        {
            // Seats 2..5 give the prefabs p2..p5. Each one is a root object registered under its
            // own name.
            for (int seat = 2; seat <= 5; seat++)
            {
                var prefab = new GameObject("p" + seat);
                prefab.AddComponent<PhotonView>();
                prefab.AddComponent<Image>();
                prefab.AddComponent<photonsview>();
                if (seat == 2) prefab.AddComponent<NetworkBroadcast>();
                Resources.Register(prefab.name, prefab);
            }
        }

        /// <summary>
        /// Builds Rung with the same table as Shuffle 1 plus the networked parts, all on one
        /// TurnHandler object. FlipAnimation must be added before GameTable, which looks it up with
        /// GetComponent.
        /// </summary>
        static void Multiplayer()
        {
            GameObject turnHandler = Obj("TurnHandler");
            turnHandler.AddComponent<FlipAnimation>();
            CardChangingMul changer = turnHandler.AddComponent<CardChangingMul>();
            CardsLogicNetwork logic = turnHandler.AddComponent<CardsLogicNetwork>();
            GamePlay gamePlay = turnHandler.AddComponent<GamePlay>();
            networking net = turnHandler.AddComponent<networking>();
            Table table = GameTable(turnHandler, gamePlay, logic);
            // The end menu exists only after GameTable has run. Here Play Again calls the network
            // logic's resetit, whereas Shuffle 1 calls StartGame.
            gamePlay.playAgain = Btn("Play Again", gamePlay.endMenu, logic, "resetit").gameObject;

            GameObject notes = Obj("Notes", null, false);
            // back and tossPlay come from GameTable: the back sprite and the 52 card animators.
            changer.back = gamePlay.backCard;
            changer.tossPlay = table.deck;
            // The toss and deal sounds are fresh AudioClips.
            changer.tossSound = new AudioClip();
            changer.cardsDistribution = new AudioClip();
            changer.t1 = Label("Toss Notes", notes);
            changer.t2 = Label("Deal Notes", notes);

            logic.rungCardss = table.rungCards;
            logic.rungAnimator = table.rungAnimators;
            logic.t2 = table.deckRect;
            logic.popUp = table.popUp;
            logic.popUpTextObj = table.popUpTexts;
            logic.popUpImageObj = table.popUpImages;
            logic.t = table.status;
            logic.RungShow = table.rungShown;
            logic.gameplayObj = gamePlay;
            logic.cardChangeObj = changer;
            logic.img = Obj("Waiting Image");
            logic.popup = Obj("Connection Popup", null, false);
            // Play Again Of Player 1..4 pictures under the end menu, all switched off on the next
            // line.
            logic.playAgainImages = Named("Play Again Of Player", gamePlay.endMenu, 4, (n, p) => Picture(n, p));
            foreach (GameObject image in logic.playAgainImages) image.SetActive(false);

            GameObject seats = Obj("Seats");
            // profiles and the seat names are indexed 0..3 for Players 1..4.
            logic.profiles = Enumerable.Range(1, 4).Select(i => Picture("Picture Of Player " + i, seats)).ToArray();
            net.playersName = Enumerable.Range(1, 4).Select(i => Label("Player " + i + " Name", seats)).ToArray();
            // Result starts inactive. Its pictures, names and winner and loser images are its
            // children, so they show only with it.
            logic.youWon = Obj("Result", null, false);
            logic.profilesofPLayers = Enumerable.Range(1, 4).Select(i => Picture("Result Picture " + i, logic.youWon)).ToArray();
            logic.pnameText = Enumerable.Range(1, 4).Select(i => Label("Result Name " + i, logic.youWon)).ToArray();
            logic.winner1 = Picture("Winner 1", logic.youWon);
            logic.winner2 = Picture("Winner 2", logic.youWon);
            logic.looser1 = Picture("Loser 1", logic.youWon);
            logic.looser2 = Picture("Loser 2", logic.youWon);

            net.t = Label("View Id", notes);
            net.t1 = Label("Room Notes", notes);
            net.defaultImg = Blank("Default Picture");
            net.firstimage = Obj("First Image", notes);
            // Server Full starts inactive, while No Network starts active with its text.
            net.Max_CCU_gameobject = Obj("Server Full", null, false);
            net.noNetwork = Obj("No Network");
            Label("No Network Text", net.noNetwork, "Connection lost");
            // This invitation is a plain Button with no onClick call, unlike the menu's.
            net.newGameAvailable = Add<Button>("New Game Available", notes);
        }
    }
}
