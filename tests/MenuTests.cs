/*
 * Drives the menu scene in-process through the host's Engine and Program helpers. A test loads
 * "MenuScene", advances simulated time in fixed frames of Program.FrameTime, clicks objects by
 * name, and then checks GameObject.Find, PlayerPrefs and the log file. xUnit makes a new instance
 * for every test, so the constructor points PlayerPrefs and Debug at fresh temp files and resets
 * the static time scale and audio pause, and Dispose deletes those files. Timings such as "three
 * seconds later" are counted in stepped frames, not wall-clock time. One test instead starts the
 * host as a child process and feeds it commands on standard input.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using Soomla.Store;
using Soomla.Store.IAP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The main menu through "MenuScene" as host/ builds it, played by name as a player would.
    public class MenuTests : IDisposable
    {
        /// <summary>
        /// A new Guid in each name keeps one test's stored values and log apart from every other
        /// test's, including the child host that one test starts with these same paths.
        /// </summary>
        readonly string prefs = Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid() + ".json");
        readonly string log = Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid() + ".log");

        /// <summary>
        /// Time.timeScale and AudioListener.pause are static, so a value left by an earlier test
        /// would otherwise carry into this one.
        /// </summary>
        public MenuTests()
        {
            Scenes.Setup();
            PlayerPrefs.path = prefs;
            Debug.logPath = log;
            Time.timeScale = 1;
            AudioListener.pause = false;
        }

        public void Dispose()
        {
            Debug.logPath = null;
            // File.Delete does nothing for a file that was never written, so a test that saved
            // nothing still tears down without error.
            File.Delete(prefs);
            File.Delete(log);
        }

        /// <summary>
        /// One frame is stepped after loading, so a test's first lookup or click comes after the
        /// scene's first frame.
        /// </summary>
        static void Open()
        {
            Engine.LoadScene("MenuScene");
            Engine.Step(Program.FrameTime);
        }

        static void Wait(float seconds)
        {
            // The 0.001 slack absorbs float rounding in the running sum. With a frame time of
            // 0.02, Wait(1) should take 50 steps, but fifty float additions of 0.02 can land just
            // under 1, which without the slack would run a 51st frame.
            for (float t = 0; t < seconds - 0.001f; t += Program.FrameTime) Engine.Step(Program.FrameTime);
        }

        /// <summary>
        /// Program.Click answers "" when the click went through and a message otherwise, which is
        /// why tests that expect a refusal assert the opposite.
        /// </summary>
        static void Click(string name) { Assert.Equal("", Program.Click(name)); }

        static void Swipe(string way)
        {
            Program.Command("swipe", way);
            // The extra 0.1 s lets the tween pass its end, where the iTween here sets the exact
            // target scale, so the swipe tests can compare floats exactly.
            Wait(2.1f); // the scaling tween's 2 s
        }

        /// <summary>
        /// Shown is false when Find gives null; Text and At have no such check and throw if the
        /// object is missing.
        /// </summary>
        static bool Shown(string name) { return GameObject.Find(name) != null; }
        static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
        static Transform At(string name) { return GameObject.Find(name).transform; }

        [Fact]
        public void GuestSignInShowsTheMenuAndTopBar()
        {
            Open();
            Assert.False(Shown("Signed In Menu"));
            Click("Play As Guest");
            Assert.True(Shown("Signed In Menu"));
            Assert.True(Shown("Top Bar"));
            Assert.False(Shown("Sign In"));
            Assert.Equal("1000", Text("Top Bar Coins"));
            // The last line of Show's output lists what can be clicked, so these buttons are not
            // offered to a guest.
            string clickable = Program.Show().Split('\n').Last();
            Assert.DoesNotContain("Leaderboard", clickable); // a social user's alone
            Assert.DoesNotContain("Invite Friends", clickable);
            Wait(1);
            Assert.DoesNotContain("Exception", File.ReadAllText(log));
        }

        [Fact]
        public void TheHostGivesEachNewSceneItsFirstFrameBeforeACommand()
        {
            var start = new System.Diagnostics.ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            // With speed 0, the splash click loads the menu and Options follows at once. Options
            // only lands if the host ran the new scene's first frame before that command.
            foreach (string a in new[] { typeof(Program).Assembly.Location, "--scene", "Splash", "--speed", "0", "--prefs", prefs, "--log", log })
                start.ArgumentList.Add(a);
            using var host = System.Diagnostics.Process.Start(start);
            host.StandardInput.Write("click Splash\nclick Options\nquit\n"); // the press on the splash opens the menu
            host.StandardInput.Close();
            // Output is read to its end before WaitForExit, so a full redirected pipe cannot stall
            // the child while the test waits.
            host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            // Setting the path again reads the file the child wrote; audio 1 is what one Options
            // click stores, as the speaker test shows.
            PlayerPrefs.path = prefs;
            Assert.Equal(1, PlayerPrefs.GetInt("audio"));
            Assert.DoesNotContain("Exception", File.ReadAllText(log));
        }

        [Fact]
        public void HowToPlayAndBack()
        {
            Open();
            Click("Play As Guest");
            Click("How To Play");
            Assert.True(Shown("How To Play Popup"));
            Click("How To Play Back");
            Assert.False(Shown("How To Play Popup"));
            Assert.True(Shown("Single Player"));
        }

        [Fact]
        public void StatsShowTheStoredValues()
        {
            // Stored before Open so the scene reads them while loading; the float 40 is shown with
            // one decimal as "40.0%".
            PlayerPrefs.SetInt("Rank_No", 12);
            PlayerPrefs.SetInt("Total_Games_Played", 10);
            PlayerPrefs.SetInt("Games_Won", 4);
            PlayerPrefs.SetInt("Games_Lost", 6);
            PlayerPrefs.SetString("Coins", "2500");
            PlayerPrefs.SetFloat("Win_Percentage", 40);
            Open();
            Click("Play As Guest");
            Click("Stats");
            Assert.Equal("12", Text("Rank No"));
            Assert.Equal("10", Text("Games Played"));
            Assert.Equal("4", Text("Games Won"));
            Assert.Equal("2500", Text("Stats Coins"));
            Assert.Equal("40.0%", Text("Win Percentage"));
            Assert.Equal("Skilled", Text("Rank Name"));
            Click("Stats Back");
            Assert.False(Shown("Stats Popup"));
        }

        [Theory]
        [InlineData("Collect Coins", "Collect Coins Popup")]
        [InlineData("Shop", "Shop Popup")]
        [InlineData("Coins", "Coins Popup")]
        [InlineData("Multiplayer Rooms", "Multiplayer Rooms Popup")]
        public void APopupHidesThreeSecondsLater(string button, string popup)
        {
            Open();
            Click("Play As Guest");
            Click(button);
            // Checking at 2.9 s and again at 3.1 s brackets the three-second hide.
            Wait(2.9f);
            Assert.True(Shown(popup));
            Wait(0.2f);
            Assert.False(Shown(popup));
        }

        [Fact]
        public void MultiplayerCitiesCreateGameAndTheWayBack()
        {
            Open();
            Click("Play As Guest");
            Click("Multiplayer");
            Assert.False(Shown("Main Menu"));
            Engine.Step(Program.FrameTime);
            // New Delhi's button stays disabled until that city has the focus, so this click is
            // refused.
            Assert.NotEqual("", Program.Click("New Delhi")); // not in focus
            Click("Lahore");
            Assert.Equal("lahore", PlayerPrefs.GetString("room_selected"));
            Click("Agra");
            Assert.Equal("agra", PlayerPrefs.GetString("room_selected"));
            Assert.True(Shown("Join Or Create Popup"));
            Click("Create Game");
            Assert.False(Shown("Multiplayer Menu"));
            Click("Select Partner");
            Assert.True(Shown("Select Partner Panel"));
            Click("Back To Multiplayer");
            Assert.False(Shown("Select Player Popup"));
            Click("Back To Main Menu");
            Assert.False(Shown("Multiplayer Menu"));
            Assert.True(Shown("Main Menu"));
        }

        [Fact]
        public void SpeakerAndOptionsToggleTwice()
        {
            Open();
            // Sound toggles AudioListener.pause; Options mutes the music on ButtonGameObject1 and
            // saves audio as 1 when muted and 0 when not. Each change also shows in the button's
            // overrideSprite.
            Button speaker = GameObject.Find("Sound").GetComponent<Button>(), options = GameObject.Find("Options").GetComponent<Button>();
            AudioSource music = GameObject.Find("ButtonGameObject1").GetComponent<AudioSource>();
            Click("Sound");
            Assert.True(AudioListener.pause);
            Assert.Equal("Sound Off", speaker.image.overrideSprite.name);
            Click("Sound");
            Assert.False(AudioListener.pause);
            Assert.Equal("Sound On", speaker.image.overrideSprite.name);
            Click("Options");
            Assert.True(music.mute);
            Assert.Equal(1, PlayerPrefs.GetInt("audio"));
            Assert.Equal("Sound Off", options.image.overrideSprite.name);
            Click("Options");
            Assert.False(music.mute);
            Assert.Equal(0, PlayerPrefs.GetInt("audio"));
            Assert.Equal("Sound On", options.image.overrideSprite.name);
        }

        [Fact]
        public void EscapeSpringsTheExitPopupNoSendsItAwayYesQuits()
        {
            Open();
            // The exit popup waits at Screen.height + 800, above the screen. Escape brings it to
            // Screen.height / 2 and No sends it back, each move given 1.3 s before the exact
            // position is compared.
            Assert.Equal(Screen.height + 800, At("Exit Popup").position.y);
            Program.Command("key", "escape");
            Wait(1.3f);
            Assert.Equal(Screen.height / 2, At("Exit Popup").position.y);
            Click("No");
            Wait(1.3f);
            Assert.Equal(Screen.height + 800, At("Exit Popup").position.y);
            // Out of view, Yes refuses the click; once Escape brings the popup back, Yes sets
            // Engine.QuitRequested.
            Assert.NotEqual("", Program.Click("Yes")); // out of view
            Program.Command("key", "escape");
            Wait(1.3f);
            Click("Yes");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void SwipesMoveTheFocusBetweenTheCities()
        {
            Open();
            Click("Play As Guest");
            Click("Multiplayer");
            Engine.Step(Program.FrameTime);
            Button delhi = GameObject.Find("New Delhi").GetComponent<Button>();
            Transform agra = At("Agra"), lahore = At("Lahore");
            // These are the exact scales of the focused and the unfocused city.
            float big = 15.03466f, small = 8.350061f;
            Swipe("left");
            Assert.Equal(big, agra.localScale.x);
            Assert.Equal(small, lahore.localScale.x);
            Assert.False(delhi.enabled);
            // The left count is capped, so a further left swipe neither moves nor rescales Agra.
            Vector3 place = agra.position;
            Swipe("left"); // a third step the same way: nothing changes
            Assert.Equal(place, agra.position);
            Assert.Equal(big, agra.localScale.x);
            Swipe("right");
            Assert.Equal(big, lahore.localScale.x);
            Assert.Equal(small, agra.localScale.x);
            Swipe("right");
            Assert.Equal(big, delhi.transform.localScale.x);
            Assert.True(delhi.enabled);
            Click("New Delhi");
            Assert.Equal("new_delhi", PlayerPrefs.GetString("room_selected"));
            place = delhi.transform.position;
            // With New Delhi focused, a further right swipe likewise leaves its place and its
            // enabled button as they are.
            Swipe("right");
            Assert.Equal(place, delhi.transform.position);
            Assert.True(delhi.enabled);
        }

        [Fact]
        public void SwipeCountersStayWithinTheirBounds()
        {
            Open();
            Click("Play As Guest");
            Click("Multiplayer");
            Engine.Step(Program.FrameTime);
            SwipeFunctionMultiplayer swipe = GameObject.Find("Cities").GetComponent<SwipeFunctionMultiplayer>();
            // The counters are private, so they are read by reflection under these field names;
            // renaming a field makes GetField return null and the read throw.
            int Count(string field) => (int)typeof(SwipeFunctionMultiplayer).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(swipe);
            // Seed 3 makes the twelve swipes the same sequence on every run.
            var random = new System.Random(3);
            for (int i = 0; i < 12; i++)
            {
                Program.Command("swipe", random.Next(2) == 0 ? "left" : "right");
                Engine.Step(Program.FrameTime);
                int left = Count("left_swipe_count"), right = Count("right_swipe_count");
                // After every swipe and frame, the two counters sum to 2 with left between 0 and
                // 2. New Delhi's button is enabled exactly when the right count is 2.
                Assert.InRange(left, 0, 2);
                Assert.Equal(2, left + right);
                Assert.Equal(right == 2, GameObject.Find("New Delhi").GetComponent<Button>().enabled);
            }
        }

        [Fact]
        public void FreeCoinsCountDownAcrossARestartThenCollectFifty()
        {
            Open();
            Image fill = GameObject.Find("Free Coins Fill").GetComponent<Image>();
            Wait(300);
            // After 300 s the fill is about half, and after collecting, the countdown is back near
            // 600, so a full countdown is 600 s: 300 / 600 = 0.5.
            Assert.InRange(fill.fillAmount, 0.49f, 0.51f);
            Click("Collect Free Coins"); // early: the popup for 2.5 s, no coins
            Assert.True(Shown("Free Coins Popup"));
            Wait(2.6f);
            Assert.False(Shown("Free Coins Popup"));
            Assert.Equal("1000", PlayerPrefs.GetString("Coins"));

            PlayerPrefs.path = prefs; // a restart: everything read again from the file
            Open();
            // After the restart the countdown resumes from the saved value, 290 to 300 s left,
            // rather than from 600.
            Assert.InRange(PlayerPrefs.GetFloat("timeRemaining"), 290, 300);
            Wait(300);
            Click("Collect Free Coins");
            // Collecting once the countdown has run out adds 50 to the stored string, 1000 → 1050,
            // and shows no popup.
            Assert.Equal("1050", PlayerPrefs.GetString("Coins"));
            Assert.False(Shown("Free Coins Popup"));
            // One frame lets the reset countdown be saved before it is read.
            Engine.Step(Program.FrameTime);
            Assert.InRange(PlayerPrefs.GetFloat("timeRemaining"), 599, 600);
        }

        [Fact]
        public void FreeCoinsCountdownIsKeptEachFrame()
        {
            // Starting from 1 s left, 1.2 s of frames run the countdown out: collectCoins turns
            // true and the saved value is at or below zero, so it is written while the scene runs.
            PlayerPrefs.SetFloat("timeRemaining", 1);
            Open();
            freeCoins coins = GameObject.Find("Free Coins").GetComponent<freeCoins>();
            Assert.False(coins.collectCoins);
            Wait(1.2f);
            Assert.True(coins.collectCoins);
            Assert.True(PlayerPrefs.GetFloat("timeRemaining") <= 0);
        }

        [Fact]
        public void ABoughtCoinPackIsAnsweredUnpaidAndTheCoinsStay()
        {
            Open();
            // The store's first pack must be the thousand-coin pack that "Buy 1000 Coins" is
            // expected to ask for.
            Assert.Equal(MyIStoreAssets.THOUSAND_COINS_PACK_ITEM_ID, SoomlaStoreScript.Packs[0].ItemId);
            PurchasableVirtualItem cancelled = null;
            Action<PurchasableVirtualItem> watch = pvi => cancelled = pvi;
            // Removed in finally, so a failing assertion does not leave this handler on the static
            // event for later tests.
            StoreEvents.OnMarketPurchaseCancelled += watch;
            try
            {
                Click("Play As Guest");
                Click("Shop");
                Click("Buy 1000 Coins");
                // One frame lets the purchase come back as cancelled; the coin total stays at
                // 1000.
                Engine.Step(Program.FrameTime);
                Assert.Equal(MyIStoreAssets.THOUSAND_COINS_PACK_ITEM_ID, cancelled?.ItemId);
                Assert.Equal("1000", PlayerPrefs.GetString("Coins"));
            }
            finally { StoreEvents.OnMarketPurchaseCancelled -= watch; }
        }

        [Fact]
        public void ARungCardRisesTwentyWhileNoCardIsRaised()
        {
            // Each seed reloads the prefs and replays the toss. The loop ends only with a seed
            // whose toss lets player 1, the human seat, start.
            for (int seed = 1; ; seed++)
            {
                UnityEngine.Random.InitState(seed);
                PlayerPrefs.path = prefs;
                Open();
                Click("Single Player");
                Engine.Step(Program.FrameTime);
                Assert.Equal("Shuffle 1", Engine.SceneName);
                Engine.Step(Program.FrameTime); // its Start: a new toss
                Assert.True(SinglePlayerTests.Until(() => CardsLogic.tossEnded, 120));
                if (CardsLogic.startPlayer == 1) break; // the human chooses the rung
            }
            Assert.True(SinglePlayerTests.Until(() => Program.Click("Rung Card 1") == "", 60));
            Transform card = At("Rung Card 1");
            // Rung card 1 stands 20 above card 2 once clicked. With FirstClick set, a click on
            // card 2 leaves that 20 unchanged, so card 2 does not rise.
            Assert.Equal(20f, card.position.y - At("Rung Card 2").position.y);
            PlayerPrefs.SetInt("FirstClick", 1); // a card of the hand is raised
            Click("Rung Card 2");
            Assert.Equal(20f, card.position.y - At("Rung Card 2").position.y);
        }
    }
}
