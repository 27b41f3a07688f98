/*
 * Drives the single-player card game through the engine host. Each test loads a scene, advances
 * simulated time frame by frame with Engine.Step and acts by clicking named objects through
 * Program.Click. It then checks scene names, static game state and UI text. Open resets the
 * scenes, points PlayerPrefs at a fresh temporary file and seeds the random generator, so a given
 * seed replays the same toss and deal. Until is the shared clock loop, and PlayUntil builds on it
 * to play the human seat's turns.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The single-player game through "Shuffle 1" as host/ builds it.
    public class SinglePlayerTests
    {
        /// <summary>
        /// This runs before anything reads the scene or the prefs, so every test starts with empty
        /// settings and normal game speed.
        /// </summary>
        static void Open(string scene, int seed = 1)
        {
            Scenes.Setup();
            // Each call gets its own temp file holding an empty JSON object, so no saved setting
            // carries over from an earlier test.
            PlayerPrefs.path = Path.GetTempFileName();
            File.WriteAllText(PlayerPrefs.path, "{}");
            Time.timeScale = 1;
            // Seeding fixes the toss and the deal, so the same seed always gives the same dealer
            // and starter.
            UnityEngine.Random.InitState(seed);
            Engine.LoadScene(scene);
            // One frame lets the loaded scene's objects start before the test inspects them.
            Engine.Step(Program.FrameTime);
        }

        /// <summary>Opens "Shuffle 1" with the first seed whose toss makes the human (or a computer seat) start.</summary>
        static void OpenWithStarter(bool human)
        {
            // The loop has no upper bound: it counts on some seed giving the wanted starter. Every
            // try reloads the scene, and starter 1 is the human seat.
            for (int seed = 1; ; seed++)
            {
                Open("Shuffle 1", seed);
                Assert.True(Until(() => CardsLogic.tossEnded, 120));
                if ((CardsLogic.startPlayer == 1) == human) return;
            }
        }

        /// <summary>Steps game time until the condition holds; false after the given seconds.</summary>
        public static bool Until(Func<bool> condition, float seconds)
        {
            // Time is counted in game frames, not wall clock, so a limit of 120 means 120 /
            // FrameTime steps of simulated time.
            for (float t = 0; t < seconds; t += Program.FrameTime)
            {
                if (condition()) return true;
                Engine.Step(Program.FrameTime);
            }
            // One last check after the final step, so a condition that became true on that step
            // still counts.
            return condition();
        }

        /// <summary>
        /// The object is looked up again on every use, because reloading the scene replaces it.
        /// </summary>
        static GamePlay Game { get { return GameObject.Find("TurnHandler").GetComponent<GamePlay>(); } }

        /// <summary>Plays the human's turns with the first card the rules allow (two clicks) until stop holds.</summary>
        static void PlayUntil(Func<bool> stop)
        {
            // Six hundred seconds of game time is enough for a whole game. On failure, the message
            // dumps the screen and the turn flags.
            Assert.True(Until(() =>
            {
                if (stop()) return true;
                // Only the hand's cards that the rules allow are enabled, and the first of them is
                // played.
                MyPlayer playable = GameObject.Find("Hand").GetComponentsInChildren<MyPlayer>().FirstOrDefault(p => p.enabled);
                // As a player would, it waits for the card before it to land on the table.
                if (CardsLogic.startPlayer == 1 && GamePlay.sortingComplete && GamePlay.gameStart && Game.myTurn < 4 && playable != null)
                {
                    // The first click leaves the card in the hand and the second throws it onto
                    // the table, as the rules test further down checks.
                    Program.Click(playable.name);
                    Program.Click(playable.name);
                }
                // Returning false keeps Until stepping frames, so the computer seats play in
                // between.
                return false;
            }, 600), Program.Show() + " start=" + CardsLogic.startPlayer + " sorted=" + GamePlay.sortingComplete + " myTurn=" + Game.myTurn + " gameStart=" + GamePlay.gameStart + " flag=" + GamePlay.flag + " tricks=" + Game.total_trick_count);
        }

        [Fact]
        public void SplashThenMenuThenSinglePlayer()
        {
            Open("Splash");
            Program.Click("Splash Text");
            Engine.Step(Program.FrameTime);
            Assert.Equal("MenuScene", Engine.SceneName);
            // An empty string from Click is treated as success throughout these tests.
            Assert.Equal("", Program.Click("Single Player"));
            Engine.Step(Program.FrameTime);
            Assert.Equal("Shuffle 1", Engine.SceneName);
        }

        [Fact]
        public void TossFindsTheDealerAndTheSeatAfterItGetsFiveCards()
        {
            Open("Shuffle 1");
            Assert.True(Until(() => CardsLogic.tossEnded, 120));
            CardsLogic logic = GameObject.Find("TurnHandler").GetComponent<CardsLogic>();
            Assert.Equal(Enumerable.Range(0, 52), logic._deck.Select(c => c.index));
            Assert.Equal("Player " + logic.yoTurn + " is Dealing", logic.t.text);
            // The starter is the seat after the dealer, wrapping around: with dealer 4, 4 % 4 + 1
            // = 1.
            Assert.Equal(logic.yoTurn % 4 + 1, CardsLogic.startPlayer);
            Player[] seats = { CardsLogic.p1, CardsLogic.p2, CardsLogic.p3, CardsLogic.p4 };
            // At this stage only the starter holds cards: five of them, and no other seat has any.
            Assert.True(Until(() => seats[CardsLogic.startPlayer - 1].cards.Count == 5, 20));
            Assert.Equal(5, seats.Sum(p => p.cards.Count));
        }

        [Fact]
        public void HumanChoosesTheRungThenAll52AreDealt()
        {
            OpenWithStarter(true);
            Assert.True(Until(() => Program.Show().Contains("Rung Heart"), 120));
            Assert.Equal("", Program.Click("Rung Heart"));
            // Rung numbers follow the suit numbering 1 to 4, and Heart is 3.
            Assert.Equal(3, CardsLogic.selectedRung);
            // Assert.False on a GameObject relies on Unity's implicit bool conversion, which is
            // false when the object is missing.
            Assert.False(GameObject.Find("Hand 4"));
            Assert.True(Until(() => GamePlay.gameStart, 120));
            Assert.All(new[] { CardsLogic.p1, CardsLogic.p2, CardsLogic.p3, CardsLogic.p4 }, p => Assert.Equal(13, p.cards.Count));
        }

        [Fact]
        public void ComputerChoosesTheRungAndTheDealGoesOn()
        {
            OpenWithStarter(false);
            Assert.True(Until(() => GamePlay.gameStart, 120));
            Assert.InRange(CardsLogic.selectedRung, 1, 4);
            // Scenes.Suits is indexed from 0, so rung n sits at position n - 1.
            Assert.Contains("Rung Of Player " + CardsLogic.startPlayer + ": " + Scenes.Suits[CardsLogic.selectedRung - 1], Program.Show());
            Assert.Equal(52, new[] { CardsLogic.p1, CardsLogic.p2, CardsLogic.p3, CardsLogic.p4 }.Sum(p => p.cards.Count));
        }

        [Fact]
        public void AWholeGameEndsWithItsWinnerAndPlayAgainStartsANewOne()
        {
            OpenWithStarter(true);
            Assert.True(Until(() => Program.Show().Contains("Rung Heart"), 120));
            Program.Click("Rung Heart");
            // The end menu appears after all 13 tricks have been played, with every card off the
            // hand.
            PlayUntil(() => Game.endMenu.activeSelf);
            Assert.Equal(13, Game.total_trick_count);
            Assert.Equal(0, GameObject.Find("Hand").transform.childCount);
            int team1 = CardsLogic.p1.tricks_won + CardsLogic.p3.tricks_won, team2 = CardsLogic.p2.tricks_won + CardsLogic.p4.tricks_won;
            Assert.Equal(13, team1 + team2);
            // Tricks are summed for partners 1 and 3 and for partners 2 and 4. With 13 tricks in
            // total a tie cannot happen.
            Assert.Equal(team1 > team2 ? "Team 1 won the game" : "Team 2 won the game", Game.wonTheText.text);
            Assert.Equal("", Program.Click("Play Again"));
            Engine.Step(Program.FrameTime);
            Engine.Step(Program.FrameTime);
            Assert.Equal("Shuffle 1", Engine.SceneName);
            // The new game starts with zero tricks and before its toss, so the statics were reset
            // by the reload.
            Assert.Equal(0, Game.total_trick_count);
            Assert.False(CardsLogic.tossEnded);
            Program.Click("Pause");
            Program.Click("Main Menu");
            Engine.Step(Program.FrameTime);
            Assert.Equal("MenuScene", Engine.SceneName);
        }

        [Fact]
        public void OnlyTheCardsTheRulesAllowCanBeThrown()
        {
            OpenWithStarter(true);
            Assert.True(Until(() => Program.Show().Contains("Rung Heart"), 120));
            Program.Click("Rung Heart");
            // The human leads first; after the computer seats' cards of a later trick, only the led suit is playable.
            PlayUntil(() => Game.myTurn == 3 && CardsLogic.startPlayer == 1 && GamePlay.gameStart);
            Card led = Game.table_thrown_cards_list[0];
            var hand = GameObject.Find("Hand").GetComponentsInChildren<MyPlayer>();
            bool hasSuit = CardsLogic.p1.cards.Any(c => c.suit == led.suit);
            // A card is enabled exactly when the hand lacks the led suit, or when the card's name
            // starts with the led suit's name.
            Assert.All(hand, p => Assert.Equal(!hasSuit || p.name.StartsWith(Scenes.Suits[led.suit - 1]), p.enabled));
            MyPlayer card = hand.First(p => p.enabled);
            Program.Click(card.name);
            Assert.Equal(GameObject.Find("Hand").transform, card.transform.parent);
            Program.Click(card.name);
            Assert.Equal("Tabletop", card.transform.parent.name);
            // The human's card takes myTurn from 3 to 4.
            Assert.Equal(4, Game.myTurn);
        }

        [Fact]
        public void PauseFreezesGameTimeAndQuitAsksFirst()
        {
            Open("Shuffle 1");
            Engine.Step(Program.FrameTime);
            Program.Click("Pause");
            // With timeScale at 0, a step leaves Time.time unchanged, which the next lines check.
            Assert.Equal(0, Time.timeScale);
            float before = Time.time;
            Engine.Step(Program.FrameTime);
            Assert.Equal(before, Time.time);
            Program.Click("Resume");
            Assert.Equal(1, Time.timeScale);
            Program.Click("Pause");
            Program.Click("Quit");
            // Quit first opens a confirmation popup. Answering Yes returns to the menu on the next
            // frame.
            Assert.True(GameObject.Find("Quit Popup"));
            Program.Click("Yes");
            Engine.Step(Program.FrameTime);
            Assert.Equal("MenuScene", Engine.SceneName);
        }
    }
}
