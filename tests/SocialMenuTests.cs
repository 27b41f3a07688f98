using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using System.Threading;
using Host;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    static class StatsProxy
    {
        /// <summary>
        /// Set once in Reserve, then read by Serve and by the slow-check test's own listener.
        /// </summary>
        public static int Port;

        /// <summary>The game's HTTP clients read http_proxy once, at their first request: before any
        /// test runs, it names the loopback port where SocialMenuTests start the stats server
        /// (requests made straight to loopback, as other tests make, go past it).</summary>
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Reserve()
        {
            // Binding port 0 lets the system pick a free port. The listener is stopped right away,
            // so the stats server or a test's listener can bind that port later.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // http_proxy sends the game's requests for outside hosts to the reserved port.
            // no_proxy keeps direct loopback requests away from the proxy.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
            Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
        }
    }

    // The social features through "MenuScene" as host/ builds it: sign-in, the name and picture
    // into a game, sign-out, friends and invitations, scores, and the stats on the stats server
    // (started here on loopback; with none started nothing answers, as with no network).
    public class SocialMenuTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each file keeps tests from sharing state, and Dispose deletes all three
        /// files.
        /// </summary>
        readonly string prefs = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid() + ".json");
        readonly string log = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid() + ".log");
        readonly string db = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid() + ".db.json");
        WebApplication server;

        /// <summary>
        /// xUnit builds this class once per test, so this setup runs again before every test.
        /// </summary>
        public SocialMenuTests()
        {
            Scenes.Setup();
            PlayerPrefs.path = prefs;
            Debug.logPath = log;
            Time.timeScale = 1;
            // With FB_USER set, sign-in succeeds as user 1001, the id later found in prefs and the
            // database. Tests that need a failed login clear it.
            Environment.SetEnvironmentVariable("FB_USER", "1001");
        }

        public void Dispose()
        {
            // Logging out first means the next test starts signed out.
            FB.Logout();
            Environment.SetEnvironmentVariable("FB_USER", null);
            // What the game keeps across scenes goes with the test.
            foreach (string name in new[] { "FB_Avatar", "FB_Username", "ButtonGameObject1" })
                for (GameObject g; (g = GameObject.Find(name)) != null && g.transform.parent == null; Engine.Step(Program.FrameTime))
                    UnityEngine.Object.Destroy(g);
            // Only tests that call Serve start a server, so it may be null here.
            server?.DisposeAsync().AsTask().GetAwaiter().GetResult();
            Debug.logPath = null;
            // File.Delete does not throw for a missing file, so files a test never wrote are fine.
            foreach (string f in new[] { prefs, log, db }) File.Delete(f);
        }

        void Serve(string rows = null)
        {
            // Given rows, the database starts from that JSON. Without them, no file is written
            // before the server starts.
            if (rows != null) File.WriteAllText(db, rows);
            // The server binds the reserved port, which is where the proxy setting sends the
            // game's requests.
            server = WebServer.StatsServer.Create(new[] { "--urls", "http://127.0.0.1:" + StatsProxy.Port, "--db", db });
            server.StartAsync().GetAwaiter().GetResult();
        }

        JsonNode Row(string id)
        {
            // The server may be rewriting the file during the read, so IO and JSON errors count as
            // no row yet, and the Until loop tries again.
            try { return JsonNode.Parse(File.ReadAllText(db))[id]; } catch (IOException) { return null; } catch (System.Text.Json.JsonException) { return null; }
        }

        /// <summary>Steps frames while the servers answer, up to ten seconds of wall clock.</summary>
        static bool Until(Func<bool> done)
        {
            // Wall-clock time is the limit here because the servers answer on their own threads.
            // The 2 ms sleep gives those threads time between frames.
            for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.ElapsedMilliseconds < 10000; Thread.Sleep(2))
            {
                if (done()) return true;
                Engine.Step(Program.FrameTime);
            }
            return done();
        }

        static void Wait(float seconds)
        {
            // The 0.001 margin stops float rounding from adding one extra frame beyond the
            // requested time.
            for (float t = 0; t < seconds - 0.001f; t += Program.FrameTime) Engine.Step(Program.FrameTime);
        }

        static void Open(string scene = "MenuScene")
        {
            Engine.LoadScene(scene);
            Engine.Step(Program.FrameTime);
        }

        static void Click(string name) { Assert.Equal("", Program.Click(name)); }
        static bool Shown(string name) { return GameObject.Find(name) != null; }
        static string Text(string name) { return GameObject.Find(name)?.GetComponent<Text>().text; }
        static Sprite Picture(string name) { return GameObject.Find(name)?.GetComponent<Image>().sprite; }
        static float Height(string name) { return GameObject.Find(name).transform.position.y; }
        static FBholder Fb { get { return GameObject.Find("Facebook").GetComponent<FBholder>(); } }
        /// <summary>
        /// Signed in means the short name is shown and the avatar's texture is 128 pixels wide,
        /// which is taken as the downloaded picture having loaded.
        /// </summary>
        static bool SignedIn() { return Text("FB_Username") == "Asha" && Picture("FB_Avatar").texture.width == 128; }
        /// <summary>
        /// Friend rows and leaderboard rows are both children of the same scroll list.
        /// </summary>
        static Transform[] Rows() { return Fb.friendScrollList.transform.Cast<Transform>().ToArray(); }
        static bool Pictured(Transform row) { return row.Find("dp").GetComponent<Image>().sprite?.texture.width == 128; }
        /// <summary>
        /// A missing log file reads as empty, since nothing may have been logged yet.
        /// </summary>
        string Log() { return File.Exists(log) ? File.ReadAllText(log) : ""; }

        /// <summary>Signs in through the social SDK alone, without the menu.</summary>
        static void LogIn()
        {
            // This bypasses the menu, so what the menu does on sign-in, such as copying the name
            // into prefs, does not happen.
            FB.Login("user_friends", null);
            Engine.Step(Program.FrameTime);
        }

        static void SignIn()
        {
            Open();
            Click("Facebook Login");
            Assert.True(Until(SignedIn), Program.Show());
        }

        [Fact]
        public void SignInShowsTheProfileAndTheNextStartSignsInByItself()
        {
            Serve();
            SignIn();
            Assert.True(Shown("Signed In Menu"));
            Assert.True(Shown("Facebook Logout"));
            Assert.False(Shown("Sign In"));
            Assert.Equal("Asha Rao", Fb.statsUserName.text);
            Assert.Same(Picture("FB_Avatar"), Fb.statsProfilePic.sprite);
            Assert.Equal("1001", PlayerPrefs.GetString("FB_ID"));
            // The first name is copied into all four seat names.
            for (int i = 1; i <= 4; i++) Assert.Equal("Asha", PlayerPrefs.GetString("name" + i));
            Assert.Equal("true", PlayerPrefs.GetString("FBSession"));

            FB.Logout(); // a new start: the social SDK knows no one yet
            Open();
            // The automatic sign-in comes from FBSession being "true" in prefs.
            Assert.True(Until(SignedIn));
            // Exceptions end up in the log rather than failing the test, so the log is searched
            // for them.
            Assert.DoesNotContain("Exception:", Log());
        }

        [Fact]
        public void NoConnectionShowsTheErrorStopEndsAutoSignInACancelledLoginStaysGuest()
        {
            // A saved session makes the menu try to sign in by itself as soon as it opens.
            PlayerPrefs.SetString("FBSession", "true");
            Open(); // signs in by itself, but nothing answers
            // The popup counts as shown once it has slid to half the screen height.
            Assert.True(Until(() => Height("Facebook Error Popup") == Screen.height / 2));
            Click("Stop Login");
            Assert.Equal("false", PlayerPrefs.GetString("FBSession"));
            Assert.False(Shown("Facebook Error Popup"));
            Assert.False(Shown("Connecting"));

            Serve();
            // With FB_USER cleared, the next login fails. The log records the failure and the menu
            // stays in guest mode.
            Environment.SetEnvironmentVariable("FB_USER", null);
            Open();
            Assert.False(Shown("Connecting")); // no automatic sign-in any more
            Click("Facebook Login");
            Assert.True(Until(() => Log().Contains("FB Login fail")));
            Assert.False(FB.IsLoggedIn);
            Assert.True(Shown("Play As Guest"));
            Assert.False(Shown("Top Bar"));
            Assert.Equal("false", PlayerPrefs.GetString("FBSession"));
        }

        [Fact]
        public void ASlowConnectivityCheckLeavesTheMenuRunning()
        {
            // Every page answers at once but the check's second one, which is held without an answer.
            var listener = new TcpListener(IPAddress.Loopback, StatsProxy.Port);
            // This listener takes the proxy port instead of the stats server. A request whose text
            // names the connectivity check's host is held open without an answer, and every other
            // request gets an empty 200 and is closed.
            listener.Start();
            var held = new System.Collections.Generic.List<TcpClient>();
            var request = new byte[4096];
            // The accept loop runs on a background task, and listener.Stop below ends it by making
            // AcceptTcpClient throw.
            System.Threading.Tasks.Task.Run(() =>
            {
                for (TcpClient c; (c = listener.AcceptTcpClient()) != null;)
                    if (System.Text.Encoding.ASCII.GetString(request, 0, c.GetStream().Read(request)).Contains("google.com")) held.Add(c);
                    else using (c) c.GetStream().Write(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            });
            Open();
            Click("Facebook Login");
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // After the request is held, one more second of game time passes well within the
            // wall-clock limit, and Connecting is still shown: waiting on the check does not block
            // frames.
            Assert.True(Until(() => held.Count == 1));
            Wait(1);
            Assert.InRange(clock.ElapsedMilliseconds, 0, 10000);
            Assert.True(Shown("Connecting"));
            // Stopping the listener ends the accept loop, and closing the held clients releases
            // the pending request.
            listener.Stop();
            held.ForEach(c => c.Close());
        }

        [Fact]
        public void TheNameAndPictureFollowThePlayerIntoAGame()
        {
            Serve();
            SignIn();
            Sprite avatar = Picture("FB_Avatar");
            Click("Single Player");
            // Two steps let the scene change happen before the names are checked.
            Engine.Step(Program.FrameTime);
            Engine.Step(Program.FrameTime);
            Assert.Equal("Shuffle 1", Engine.SceneName);
            Assert.Equal("Asha", Text("Player Name"));
            // Assert.Same checks that the same sprite object is carried into the game scene, not a
            // copy.
            Assert.Same(avatar, Picture("Player Picture"));
            Assert.Same(avatar, Picture("FB_Avatar"));
        }

        [Fact]
        public void SignOutAsksThenReloadsTheMenuAsGuest()
        {
            Serve();
            SignIn();
            Click("Facebook Logout");
            // 1.3 seconds of game time lets the popup slide to the middle of the screen.
            Wait(1.3f);
            Assert.Equal(Screen.height / 2, Height("Logout Popup"));
            Click("Logout Yes");
            Engine.Step(Program.FrameTime);
            Assert.False(FB.IsLoggedIn);
            Assert.Equal("false", PlayerPrefs.GetString("FBSession"));
            Assert.True(Shown("Facebook Login"));
            Assert.False(Shown("Signed In Menu"));
            Assert.False(Shown("Top Bar"));
        }

        [Fact]
        public void FriendsAreListedWithPicturesOnceSignedIn()
        {
            Serve();
            Open();
            Click("Play As Guest");
            Click("Multiplayer");
            Engine.Step(Program.FrameTime);
            Click("Lahore");
            Click("Create Game");
            Click("Play With Friends"); // signed out: the login popup instead
            Wait(1.3f);
            Assert.Equal(Screen.height / 2, Height("Not Logged In Popup"));
            Click("Login Now");
            Assert.True(Until(SignedIn));

            Click("Play With Friends");
            // The list is complete once four rows exist and every row's picture has loaded.
            Assert.True(Until(() => Rows().Length == 4 && Rows().All(Pictured)));
            Assert.Equal(new[] { "Bilal Khan", "Chen Li", "Dana Moss", "Emre Aydin" }, Rows().Select(r => r.Find("username").GetComponent<Text>().text));
            Assert.Equal("Chose a Partner", Text("Invite Text"));
        }

        [Fact]
        public void TheLeaderboardListsScoresWithPicturesAndInvitingSendsARequest()
        {
            Serve();
            SignIn();
            Click("Leaderboard");
            Assert.True(Until(() => Rows().Length == 5 && Rows().All(Pictured)));
            // Each score entry is a newline, the name, " - ", the score and ". ", listed highest
            // first.
            Assert.Equal("\nAsha Rao - 120. \nBilal Khan - 90. \nChen Li - 75. \nDana Moss - 60. \nEmre Aydin - 30. ", Text("Scores"));
            // Each row also holds the user's id in its id text.
            Assert.Equal("1002", Rows()[1].Find("id").GetComponent<Text>().text);
            Fb.Set_Scores();
            Click("Invite Friends");
            // The request callback writes this line to the log, which is how the test sees that
            // the request was sent.
            Assert.True(Until(() => Log().Contains("appRequestCallback2\nRequest sent")));
            Assert.DoesNotContain("Exception:", Log());
        }

        [Fact]
        public void ANewPlayerGetsARowOfDefaultsAndAGamesFiguresGoUpOnReturn()
        {
            Serve();
            SignIn();
            // The first sign-in creates a database row with 1000 coins.
            Assert.True(Until(() => Row("1001")?["Coins"]?.GetValue<long>() == 1000));
            Wait(3.1f); // the sign-in popups' time
            Click("Stats");
            Assert.Equal("1000", Text("Stats Coins"));
            Assert.Equal("0", Text("Games Played"));
            Assert.Equal("Newbie", Text("Rank Name"));
            Assert.Equal("0/100", Text("Rank Scores"));

            Click("Stats Back");
            Click("Single Player");
            Engine.Step(Program.FrameTime);
            Engine.Step(Program.FrameTime);
            GameObject.Find("TurnHandler").GetComponent<GamePlay>().saveStats(true); // a game won
            Click("Pause");
            Click("Main Menu");
            // Returning to the menu uploads the figures. The win adds 25 coins (1000 to 1025) and
            // 50 to Total_Coins_Won, and the top bar shows the new total.
            Assert.True(Until(() => Row("1001")?["Coins"]?.GetValue<long>() == 1025 && Text("Top Bar Coins") == "1025"));
            Assert.Equal(1, Row("1001")["Games_Won"].GetValue<long>());
            Assert.Equal(50, Row("1001")["Total_Coins_Won"].GetValue<long>());
            Assert.True(Until(() => Shown("Stats")));
            Click("Stats");
            Assert.Equal("1", Text("Games Won"));
            // The rank score is now 50 of the first rank's 100.
            Assert.Equal("50/100", Text("Rank Scores"));
            // One game won out of one played gives 100.0%.
            Assert.Equal("100.0%", Text("Win Percentage"));
        }

        [Fact]
        public void TheDownloadedRowIsStoredAndShownAndNamesTheRank()
        {
            // The stored row has 10 games and 4 wins, so the game shows 40%, not the row's own
            // Win_Percentage of 0.
            Serve("{\"1001\":{\"FB_ID\":\"1001\",\"Rank_No\":12,\"Total_Games_Played\":10,\"Games_Won\":4,\"Games_Lost\":6,\"Coat_Won\":1," +
                "\"Goon_Coat_Won\":2,\"Coins\":2300,\"Win_Percentage\":0,\"Total_Coins_Won\":200,\"Rank_Name\":\"Skilled\"," +
                "\"Current_Rank_Scores\":300,\"Rank_Score_To_Acheive\":250}}");
            Open();
            Click("Facebook Login");
            // Frames as fast as the host's --speed 0 runs them: the answer to /get takes several,
            // and the upload that follows it sends the downloaded figures.
            for (var clock = System.Diagnostics.Stopwatch.StartNew(); !Log().Contains("{\"result\":\"success\"}") && clock.ElapsedMilliseconds < 10000;)
                Engine.Step(Program.FrameTime);
            // The upload that follows the download sends the downloaded figures, so the row keeps
            // them.
            Assert.Equal(2300, Row("1001")["Coins"].GetValue<long>());
            Assert.Equal(10, Row("1001")["Total_Games_Played"].GetValue<long>());
            Assert.Equal("Skilled", Row("1001")["Rank_Name"].GetValue<string>());
            Click("Stats");
            Assert.Equal("2300", Text("Stats Coins"));
            Assert.Equal("10", Text("Games Played"));
            Assert.Equal("Skilled", Text("Rank Name"));
            PlayerStats stats = GameObject.Find("Player Stats").GetComponent<PlayerStats>();
            // The download also copies the row into PlayerPrefs, where Total_Coins_Won is stored
            // as a string.
            Assert.Equal(12, PlayerPrefs.GetInt("Rank_No"));
            Assert.Equal(4, PlayerPrefs.GetInt("Games_Won"));
            Assert.Equal(2, PlayerPrefs.GetInt("Goon_Coat_Won"));
            Assert.Equal(40f, PlayerPrefs.GetFloat("Win_Percentage"));
            Assert.Equal("200", PlayerPrefs.GetString("Total_Coins_Won"));
            Assert.Equal("Skilled", PlayerPrefs.GetString("Rank_Name"));
            Assert.Equal("2300", Text("Top Bar Coins"));
            Assert.Equal("12", Text("Top Bar Rank"));
            Assert.Equal("40.0%", stats.Win_percentage1.text);
            Assert.Equal("300/475", stats.Current_rank_scores1.text); // 250 + 250/2 + 100
            // The slider shows progress within the rank: (300 - 250) / (475 - 250) = 50/225, as a
            // percentage.
            Assert.Equal(50f / 225 * 100, stats.rankSlider.value, 3);

            // These check the rank-name boundaries: 4 still gives the first name and 5 the next,
            // 44 and 47 share a name, and 50 reaches the last.
            Assert.Equal("Newbie", stats.chooseRankName(4));
            Assert.Equal("Amature", stats.chooseRankName(5));
            Assert.Equal("Skilled", stats.chooseRankName(14));
            Assert.Equal("Legendary", stats.chooseRankName(44));
            Assert.Equal("Legendary", stats.chooseRankName(47));
            Assert.Equal("King", stats.chooseRankName(50));
        }

        [Fact]
        public void InvitationsFillPartnerThenOpponentsAndPartnerOnlySendsAtOnce()
        {
            // No stats server is started here, yet the friend rows still appear after signing in
            // without the menu.
            LogIn();
            Open();
            FBholder fb = Fb;
            fb.PlayWithFriends();
            Assert.True(Until(() => Rows().Length == 4));
            // The first Invite fills the partner slot and the second fills the first opponent
            // slot. Unfilled slots stay "0".
            Click("Invite");
            Click("Invite");
            Assert.Equal(new[] { "1002", "1003", "0" }, new[] { fb.PatnerId, fb.Challenger1, fb.Challenger2 });
            // Picked rows are hidden, so the same friend cannot be chosen twice.
            Assert.Equal(2, Rows().Count(r => !r.gameObject.activeSelf)); // a friend is picked once
            Assert.Equal("", PlayerPrefs.GetString("RoomName")); // nothing sent yet

            // Partner-only mode clears the picks and rebuilds the list, and in this mode the first
            // pick sends the invitation at once.
            fb.playWithPatnerOnly();
            Assert.Equal(new[] { "0", "0", "0" }, new[] { fb.PatnerId, fb.Challenger1, fb.Challenger2 });
            Engine.Step(Program.FrameTime); // the old rows go, the new ones come
            Click("Invite");
            // The room name joins the partner and the two opponents with '?', with the empty slots
            // written as 0.
            Assert.Equal("1002?0?0", PlayerPrefs.GetString("RoomName"));
            Assert.Equal("1002", PlayerPrefs.GetString("PatnerId"));
            Assert.True(Until(() => Engine.SceneName == "Rung"));
            Assert.Equal("false", PlayerPrefs.GetString("isRandomGame"));
            Engine.Step(Program.FrameTime);
            // In the networked Rung scene the deck also starts in index order, 0 to 51.
            Assert.Equal(Enumerable.Range(0, 52), GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>()._deck.Select(c => c.index));
        }

        [Fact]
        public void AWinOrALossMovesCoinsAndRankOnlyWhenSignedIn()
        {
            Open("Shuffle 1");
            GamePlay game = GameObject.Find("TurnHandler").GetComponent<GamePlay>();
            PlayerPrefs.SetString("Coins", "1000");
            PlayerPrefs.SetString("Total_Coins_Won", "0");
            PlayerPrefs.SetInt("Current_Rank_Scores", 80);
            // Still signed out at this point, so saveStats leaves the coins untouched.
            game.saveStats(true);
            Assert.Equal("1000", PlayerPrefs.GetString("Coins")); // signed out: nothing is saved

            LogIn();
            game.saveStats(true);
            // A second call within the same game changes nothing, so only one win is counted.
            game.saveStats(true); // once per game
            Assert.Equal("1025", PlayerPrefs.GetString("Coins"));
            Assert.Equal("50", PlayerPrefs.GetString("Total_Coins_Won"));
            Assert.Equal(130, PlayerPrefs.GetInt("Current_Rank_Scores"));
            Assert.Equal(1, PlayerPrefs.GetInt("Rank_No")); // 130 reached 0 + 0/2 + 100
            Assert.Equal(100, PlayerPrefs.GetInt("Rank_Score_To_Acheive"));
            Assert.Equal(100f, PlayerPrefs.GetFloat("Win_Percentage"));

            FB.Logout(); // the next game, signed in once it has started (no menu here to copy the name from)
            Open("Shuffle 1");
            LogIn();
            // This loss takes 25 coins (1025 to 1000), leaves coins won at 50, adds 20 rank points
            // (130 to 150) and counts the loss. One win in two games gives 50%.
            GameObject.Find("TurnHandler").GetComponent<GamePlay>().saveStats(false);
            Assert.Equal("1000", PlayerPrefs.GetString("Coins"));
            Assert.Equal("50", PlayerPrefs.GetString("Total_Coins_Won"));
            Assert.Equal(150, PlayerPrefs.GetInt("Current_Rank_Scores"));
            Assert.Equal(1, PlayerPrefs.GetInt("Rank_No")); // 150 is short of 100 + 50 + 100
            Assert.Equal(1, PlayerPrefs.GetInt("Games_Lost"));
            Assert.Equal(50f, PlayerPrefs.GetFloat("Win_Percentage"));

            // A networked game lost in Lahore: the coins won so far stay.
            GameObject seat = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("p2"));
            // One frame lets the new seat object start before its saveStats is called.
            Engine.Step(Program.FrameTime);
            // With this room selected, the lost networked game takes 100 coins (1000 to 900).
            PlayerPrefs.SetString("room_selected", "lahore");
            seat.GetComponent<NetworkBroadcast>().saveStats(false);
            Assert.Equal("900", PlayerPrefs.GetString("Coins"));
            Assert.Equal("50", PlayerPrefs.GetString("Total_Coins_Won"));
        }
    }
}
