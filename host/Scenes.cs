// The engine's assets and scenes, made in code: the animator controllers and prefabs that the
// scripts load by name, and for each scene in build order just the objects that its scripts find
// by name or read through their public fields, wired as the scripts need them.
using System.Linq;
using Soomla.Store.IAP;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Set by the first Setup, so a later call registers nothing a second time.
        /// </summary>
        static bool ready;

        /// <summary>
        /// Index 0..3 stands for suit numbers 1..4, as used by Deck, the rung buttons and Show.
        /// </summary>
        public static readonly string[] Suits = { "Club", "Diamond", "Heart", "Spades" };

        /// <summary>Registers the assets and the scenes "Splash", "MenuScene", "Shuffle 1", "Rung".</summary>
        public static void Setup()
        {
            if (ready) return;
            ready = true;
            // Controllers and prefabs are registered before the scenes, whose builders load them
            // by name.
            Controllers();
            Prefabs();
            // Each scene name maps to the method that builds it when that scene is loaded.
            Engine.AddScene("Splash", Splash);
            Engine.AddScene("MenuScene", Menu);
            Engine.AddScene("Shuffle 1", SinglePlayer);
            Engine.AddScene("Rung", Multiplayer);
        }

        /// <summary>
        /// Builds a controller from name, length, start and behaviours and registers it under name.
        /// </summary>
        static void Controller(string name, float length, string[] start, params StateMachineBehaviour[] behaviours)
        {
            Resources.Register(name, new RuntimeAnimatorController(name, length, start, behaviours));
        }

        static void Controllers()
        {
            // The toss and deal controllers take both flags, while gathering and thrown-card
            // controllers take only flag1.
            string[] tossOrDeal = { "flag1", "flag2" }, flag1 = { "flag1" };
            // Seat 1 registers "P1 1", "P41", "P21", "P31" and "GatherCard1", so seats 1..4 give
            // 20 controllers.
            for (int seat = 1; seat <= 4; seat++)
            {
                Controller("P" + seat + " 1", 0.4f, tossOrDeal, new ChangeParent());
                Controller("P4" + seat, 0.4f, tossOrDeal, new ChangeParent1());
                Controller("P2" + seat, 0.4f, tossOrDeal, new ChangeParent2());
                Controller("P3" + seat, 0.4f, tossOrDeal, new ChangeParent3());
                Controller("GatherCard" + seat, 0.5f, flag1, new SurStopper());
            }
            // Registers CardThrown1..3.
            for (int i = 1; i <= 3; i++) Controller("CardThrown" + i, 0.5f, flag1, new CardThrown());
            Controller("Hand", 0.5f, new[] { "sorter" }, new SortHand2());
            Controller("Hand 1", 0.5f, null, new StopSorting());
            Controller("WonCard1", 0.5f, flag1);
            Controller("WonCard2", 0.5f, flag1);
            // Hands 1 to 3 all use this Other Hand controller.
            Controller("Other Hand", 0.5f, new[] { "flag" });
            // Its rung parameter is what Program.Hidden reads.
            Controller("Rung Card", 0.5f, new[] { "rung" });
        }

        static void Splash()
        {
            // The splash holds a click handler and a label, and "click Splash" reaches the
            // handler.
            Obj("Splash").AddComponent<LoadLevelOnClick>();
            Label("Splash Text", null, "Click to start");
        }

        /// <summary>The 52 cards "Club 1".."Spades 13" under "Tabletop"; card i is of suit i/13+1
        /// and number i%13+1.</summary>
        static Animator[] Deck(GameObject tabletop, Sprite back, GamePlay gamePlay)
        {
            var cards = new Animator[52];
            for (int i = 0; i < 52; i++)
            {
                // For example, i = 14 gives Suits[1] and 14 % 13 + 1 = 2, which is "Diamond 2". i
                // = 51 gives "Spades 13".
                GameObject card = Obj(Suits[i / 13] + " " + (i % 13 + 1), tabletop);
                // Each card starts with the back sprite, so Show counts it as face down until its
                // sprite name matches the card.
                card.AddComponent<Image>().sprite = back;
                cards[i] = card.AddComponent<Animator>();
                card.AddComponent<LayoutElement>();
                card.AddComponent<AudioSource>();
                MyPlayer player = card.AddComponent<MyPlayer>();
                // MyPlayer starts disabled, and Show's * marks the cards where it has been
                // enabled.
                player.enabled = false;
                player.gamePlayObj = gamePlay;
            }
            return cards;
        }

        static Animator[] Hands()
        {
            // Only the player's Hand uses the Hand controller, with SortHand2. The other hands use
            // Other Hand.
            return new[] { Animated(Obj("Hand"), "Hand"), Animated(Obj("Hand 1"), "Other Hand"),
                Animated(Obj("Hand 2"), "Other Hand"), Animated(Obj("Hand 3"), "Other Hand") };
        }

        static GameObject[] Named(string prefix, GameObject parent, int count, System.Func<string, GameObject, Component> make)
        {
            // Names run from prefix 1 to prefix count, for example "Popup Text 1".."Popup Text 3".
            return Enumerable.Range(1, count).Select(i => make(prefix + " " + i, parent).gameObject).ToArray();
        }

        /// <summary>What both games' scenes hold: the table, the hands, the rung dialog, the
        /// popups, the scores and the end menu.</summary>
        class Table
        {
            /// <summary>
            /// deck holds the 52 card animators. rungAnimators holds the dialog's first, then
            /// Players 2..4.
            /// </summary>
            public Animator[] deck, rungAnimators;
            public Image[] rungCards;
            public RectTransform deckRect;
            public GameObject popUp;
            public GameObject[] popUpTexts, popUpImages;
            public Text status;
            public Image rungShown;
            public SceneChanging scene;
        }

        /// <summary>
        /// The builder shared by both games. turnHandler must already carry FlipAnimation, and
        /// rungLogic receives the suit buttons' SelectRung calls.
        /// </summary>
        static Table GameTable(GameObject turnHandler, GamePlay gamePlay, MonoBehaviour rungLogic)
        {
            var table = new Table();
            turnHandler.AddComponent<AudioSource>();
            FlipAnimation flipper = turnHandler.GetComponent<FlipAnimation>();
            Sprite back = Blank("Back");
            table.deck = Deck(Obj("Tabletop"), back, gamePlay);

            // The rung dialog is named Hand 4 and runs the Rung Card controller, so it, its cards
            // and its suit buttons stay out of show until rung is set.
            GameObject rungDialog = Obj("Hand 4");
            Animator dialog = Animated(rungDialog, "Rung Card");
            table.rungCards = Enumerable.Range(1, 5).Select(i =>
            {
                Image card = Picture("Rung Card " + i, rungDialog);
                card.gameObject.AddComponent<RaiseOnClick>();
                return card;
            }).ToArray();
            // The buttons "Rung Club".."Rung Spades" pass 1..4 to SelectRung.
            for (int suit = 1; suit <= 4; suit++) Btn("Rung " + Suits[suit - 1], rungDialog, rungLogic, "SelectRung", suit);
            // Index 0 is the dialog, and 1..3 are Rung Of Player 2..4, built at the root.
            table.rungAnimators = new[] { dialog }.Concat(Enumerable.Range(2, 3).Select(seat =>
                Animated(Picture("Rung Of Player " + seat, null).gameObject, "Rung Card"))).ToArray();

            GameObject slots = Obj("Table");
            foreach (string slot in new[] { "Temp", "Temp 1", "Temp 2", "Temp 3" }) Obj(slot, slots);
            table.deckRect = Obj("Deck", slots).GetComponent<RectTransform>();
            table.popUp = Obj("Popup");
            table.popUpTexts = Named("Popup Text", table.popUp, 3, (n, p) => Label(n, p));
            table.popUpImages = Named("Popup Image", table.popUp, 3, (n, p) => Picture(n, p));
            table.status = Label("Status", null);
            table.rungShown = Picture("Rung Shown", null);

            // The hand objects are made here, so Show's Hand lookups find them only in the two
            // game scenes.
            gamePlay.hands = Hands();
            gamePlay.flipperObj = flipper;
            gamePlay.backCard = back;
            gamePlay.playCard = new AudioClip();
            gamePlay.TurnSound = new AudioClip();
            GameObject scores = Obj("Scores");
            gamePlay.tricks_count = Enumerable.Range(1, 4).Select(i => Label("Tricks Of Player " + i, scores)).ToArray();
            gamePlay.tricks_won_count = Label("Team Tricks", scores);
            gamePlay.wonText = Label("Won Text", scores);
            gamePlay.timertext = Label("Timer Text", scores);
            gamePlay.turns = Enumerable.Range(1, 4).Select(i => Picture("Turn " + i, scores)).ToArray();
            gamePlay.firstSur = Enumerable.Range(1, 4).Select(i => Picture("Sur " + i, scores)).ToArray();
            gamePlay.timersSlider = Enumerable.Range(1, 4).Select(i => Add<Slider>("Timer " + i, scores)).ToArray();
            gamePlay.winImage = Obj("Win Image");
            gamePlay.wonTheText = Label("Winner Text", gamePlay.winImage);

            GameObject buttons = Obj("Menu Buttons");
            // This scene's own SceneChanging lives on Menu Buttons, separate from the one built in
            // MenuScene.
            SceneChanging scene = table.scene = buttons.AddComponent<SceneChanging>();
            Btn("Pause", buttons, gamePlay, "pause");
            // Play Again is added to this end menu later, by each scene's builder.
            gamePlay.endMenu = Obj("End Menu", buttons);
            gamePlay.pauseOrEnd = Label("End Menu Title", gamePlay.endMenu);
            gamePlay.resume = Btn("Resume", gamePlay.endMenu, gamePlay, "resumeGame").gameObject;
            Btn("Main Menu", gamePlay.endMenu, scene, "MainMenu");
            Btn("Quit", gamePlay.endMenu, gamePlay, "quitToMain");
            scene.soundButton1 = Btn("Sound", gamePlay.endMenu, scene, "audioOffKr");
            scene.soundOn = Blank("Sound On");
            scene.soundOf = Blank("Sound Off");
            gamePlay.popupOfQuit = Obj("Quit Popup", buttons);
            Label("Quit Popup Text", gamePlay.popupOfQuit, "Quit to the main menu?");
            // Yes leaves through SceneChanging.ExitToMain, while No resumes the same way the
            // Resume button does.
            Btn("Yes", gamePlay.popupOfQuit, scene, "ExitToMain");
            Btn("No", gamePlay.popupOfQuit, gamePlay, "resumeGame");
            return table;
        }

        /// <summary>
        /// Builds Shuffle 1. Unlike Rung, it sets gamePlay.cardsLogicObj and adds no networking
        /// component.
        /// </summary>
        static void SinglePlayer()
        {
            GameObject turnHandler = Obj("TurnHandler");
            turnHandler.AddComponent<FlipAnimation>();
            CardChanging changer = turnHandler.AddComponent<CardChanging>();
            CardsLogic logic = turnHandler.AddComponent<CardsLogic>();
            GamePlay gamePlay = turnHandler.AddComponent<GamePlay>();
            Table table = GameTable(turnHandler, gamePlay, logic);
            // Play Again restarts through StartGame on the table's SceneChanging.
            gamePlay.playAgain = Btn("Play Again", gamePlay.endMenu, table.scene, "StartGame").gameObject;

            changer.back = gamePlay.backCard;
            changer.tossPlay = table.deck;
            changer.tossSound = new AudioClip();
            changer.cardsDistribution = new AudioClip();

            logic.rungCardss = table.rungCards;
            logic.rungAnimator = table.rungAnimators;
            logic.t2 = table.deckRect;
            logic.gamesPopup = Obj("Games Popup");
            logic.gamesPopupText = Label("Games Popup Text", logic.gamesPopup);
            logic.popUp = table.popUp;
            logic.popUpTextObj = table.popUpTexts;
            logic.popUpImageObj = table.popUpImages;
            logic.t = table.status;
            logic.RungShow = table.rungShown;
            logic.gameplayObj = gamePlay;
            logic.cardChangeObj = changer;
            gamePlay.cardsLogicObj = logic;

            FBdataFetcher fetcher = Obj("Player Info").AddComponent<FBdataFetcher>();
            fetcher.name = Label("Player Name", fetcher.gameObject, "You");
            fetcher.profilePic = Picture("Player Picture", fetcher.gameObject);
        }
    }
}
