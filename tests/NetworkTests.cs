/*
 * Runs four-player networked games end to end. Each Client is a separate host process with its own
 * user number, prefs and log in one temp directory, pointed at a relay and a stats server that the
 * test starts on loopback. Clients are driven by writing commands to their standard input. They
 * are observed through the "show" command, whose printed screen Show assembles from lines an
 * output handler queues. Until polls every client's screen until a condition holds for all; its
 * optional action on each screen is how tests call the rung suit and play cards while waiting.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Tests
{
    // The networked game for four: four copies of host/, each its own signed-in user, through the
    // relay and the stats server started here on loopback.
    public class NetworkTests : IDisposable
    {
        /// <summary>
        /// The relay runs in this test process; clients are given its port from relay.Port.
        /// </summary>
        readonly Relay relay = new Relay(0);
        readonly WebApplication web;
        readonly string dir = Directory.CreateTempSubdirectory("net").FullName;
        readonly List<Client> clients = new List<Client>();

        public NetworkTests()
        {
            // Port 0 lets the server take any free port; the address it bound, read from web.Urls
            // after StartAsync, is what clients get. The stats file lives in this test's own
            // directory.
            web = WebServer.StatsServer.Create(new[] { "--urls", "http://127.0.0.1:0", "--db", Path.Combine(dir, "stats.json") });
            web.StartAsync().GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            // Hosts are killed first, while the relay and server they talk to are still up.
            foreach (Client c in clients) c.Dispose();
            relay.Stop();
            web.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        class Client : IDisposable
        {
            readonly Process process;
            /// <summary>
            /// Filled on the output handler's thread and drained by Show.
            /// </summary>
            readonly BlockingCollection<string> lines = new BlockingCollection<string>();
            public readonly string prefs;

            public Client(NetworkTests test, int user, float speed)
            {
                prefs = Path.Combine(test.dir, "prefs" + user + ".json");
                var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
                foreach (string a in new[] { typeof(Host.Program).Assembly.Location, "--scene", "MenuScene", "--speed", speed.ToString(),
                    "--prefs", prefs, "--log", Path.Combine(test.dir, "log" + user + ".log") })
                    start.ArgumentList.Add(a);
                // The child gets its user number, the stats server's address and the relay's
                // host:port through its environment.
                start.Environment["FB_USER"] = user.ToString();
                start.Environment["http_proxy"] = test.web.Urls.First();
                start.Environment["PHOTON_SERVER"] = "127.0.0.1:" + test.relay.Port;
                process = Process.Start(start);
                // The handler is attached before BeginOutputReadLine so no line is missed; the
                // null Data that ends the output is not queued.
                process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
                process.BeginOutputReadLine();
            }

            public void Send(params string[] commands) { foreach (string c in commands) process.StandardInput.WriteLine(c); }

            /// <summary>The screen as `show` prints it.</summary>
            public string Show()
            {
                Send("show");
                var screen = new List<string>();
                string line;
                // Each line is awaited for at most 30 s. Every "== " header starts the screen
                // over, so older output left in the queue is dropped and only the screen ending at
                // "  clickable:" is returned.
                while (lines.TryTake(out line, 30000))
                {
                    if (line.StartsWith("== ")) screen.Clear();
                    screen.Add(line);
                    if (line.StartsWith("  clickable:")) return string.Join("\n", screen);
                }
                throw new TimeoutException("no screen; exited: " + process.HasExited + "; " + string.Join(" / ", screen));
            }

            /// <summary>
            /// The returned line keeps its "  label:" prefix, which is why callers compare with
            /// text such as "  table: "; a missing label gives "".
            /// </summary>
            public string Line(string screen, string label) { return screen.Split('\n').FirstOrDefault(l => l.StartsWith("  " + label + ":")) ?? ""; }

            /// <summary>A stored preference; the file may be caught while the host rewrites it.</summary>
            public string Pref(string key)
            {
                // A host rewriting the file can cause an IO error or half-written JSON, so the
                // read is retried after 100 ms until it parses; a key not present gives "".
                try
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(prefs));
                    return doc.RootElement.TryGetProperty(key, out JsonElement v) ? v.ToString() : "";
                }
                catch (Exception e) when (e is IOException || e is JsonException)
                {
                    System.Threading.Thread.Sleep(100);
                    return Pref(key);
                }
            }

            public void Dispose() { if (!process.HasExited) process.Kill(); }
        }

        /// <summary>Polls every client's screen until the condition holds for all of them.</summary>
        static bool Until(IEnumerable<Client> group, Func<Client, string, bool> condition, int seconds, Action<Client, string> act = null)
        {
            var watch = Stopwatch.StartNew();
            var screens = new List<string>();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                bool all = true;
                screens.Clear();
                foreach (Client c in group)
                {
                    string screen = c.Show();
                    screens.Add(screen);
                    act?.Invoke(c, screen);
                    // &= does not short-circuit, so every client's screen is still fetched and act
                    // still runs on each after one fails. This lets CallRung answer on whichever
                    // client shows the dialog.
                    all &= condition(c, screen);
                }
                if (all) return true;
                System.Threading.Thread.Sleep(300);
            }
            // On timeout the last round of screens is written to network-screens.txt in the temp
            // folder.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "network-screens.txt"), string.Join("\n", screens));
            return false;
        }

        /// <summary>Starts a host signed in as the next user, in the signed-in menu.</summary>
        Client SignIn(float speed)
        {
            // Users are numbered from 1001 in sign-in order, so clients[i] is user 1001 + i; the
            // room-name checks depend on it.
            var c = new Client(this, 1001 + clients.Count, speed);
            clients.Add(c);
            c.Send("wait 1", "click Facebook Login");
            Assert.True(Until(new[] { c }, (me, screen) => screen.Contains("Multiplayer,"), 60));
            return c;
        }

        List<Client> Join(int count, float speed)
        {
            for (int i = 0; i < count; i++)
            {
                SignIn(speed).Send("click Multiplayer", "click Lahore", "click Join Game");
                System.Threading.Thread.Sleep(1000);
            }
            // The whole client list is returned, not just the new ones, so Join(1, 25)[1] in the
            // lone-player test is the second client overall.
            return clients;
        }

        /// <summary>The seat that starts chooses Heart when its dialog shows.</summary>
        static void CallRung(Client c, string screen)
        {
            // Only a client whose screen offers "Rung Heart" clicks it, making hearts the rung the
            // other tests count on.
            if (screen.Contains("Rung Heart")) c.Send("click Rung Heart");
        }

        [Fact]
        public void FourClientsMeetThenTossDealAndPlayAFirstTrick()
        {
            List<Client> four = Join(3, 4);
            SignIn(4).Send("click Multiplayer", "click Lahore", "click Join Game");
            // As its toss ends, each client names the dealer: the seat that drew the jack, one for all four.
            var dealer = new string[4];
            // Popup Text 2 is polled on each client until all four have shown a " is Dealing" line
            // or 120 s pass. A single distinct text means the four agree on the dealer.
            for (var watch = Stopwatch.StartNew(); dealer.Contains(null) && watch.Elapsed.TotalSeconds < 120;)
                for (int i = 0; i < 4; i++)
                    if (dealer[i] == null && four[i].Line(four[i].Show(), "Popup Text 2") is string popup && popup.Contains(" is Dealing")) dealer[i] = popup;
            Assert.All(dealer, Assert.NotNull);
            Assert.Single(dealer.Distinct());
            Assert.True(Until(four, (c, s) => s.Contains("Player 4 Name") && s.Contains("== Rung"), 120));
            string[] names = { "Asha", "Bilal", "Chen", "Dana" };
            for (int i = 0; i < 4; i++)
                Assert.Equal("  Player 1 Name: " + names[i], four[i].Line(four[i].Show(), "Player 1 Name"));
            // A 13-card hand on every client and 13 cards in Hand 3 mean the deal is done;
            // CallRung answers the rung dialog meanwhile.
            Assert.True(Until(four, (c, s) => c.Line(s, "your hand").Split(',').Length == 13 && s.Contains("Hand 3: 13 cards"), 240, CallRung));
            Assert.True(Until(four, (c, s) => c.Line(s, "your hand").Split(',').Length == 12, 240, (c, s) =>
            {
                // Playable cards carry a trailing "*". The first one is clicked twice, only while
                // the client's Timer Text line is present, until every hand is down to 12.
                string mine = c.Line(s, "your hand").Split(": ").Last().Split(", ").FirstOrDefault(card => card.EndsWith("*"));
                if (mine != null && c.Line(s, "Timer Text") != "") c.Send("click " + mine.TrimEnd('*'), "click " + mine.TrimEnd('*'));
            }));
            // The trick is over on every client: the lead has passed to its winner, whose cards are now playable.
            Assert.True(Until(four, (c, s) => c.Line(s, "table") == "  table: ", 60));
            // Take(1) just runs the check once per round; the condition itself looks at all four
            // hands and wants exactly one with playable cards.
            Assert.True(Until(four.Take(1), (first, s) => four.Count(c => c.Line(c.Show(), "your hand").Contains("*")) == 1, 60));
        }

        [Fact]
        public void ARungCardBeatsTheLedSuitOnEveryClient()
        {
            List<Client> four = Join(4, 25);
            // Hearts, the rung, are kept back but for one thrown by a seat without the led suit; the
            // trick counts only while no other heart follows it.
            int trumper = -1;
            bool spoiled = false;
            Client leader = null;
            // The action plays each client's turn; the condition only waits, up to 600 s, for a
            // leader to be recorded.
            Assert.True(Until(four, (c, s) => leader != null, 600, (c, s) =>
            {
                CallRung(c, s);
                string[] playable = c.Line(s, "your hand").Split(": ").Last().Split(", ").Where(card => card.EndsWith("*")).Select(card => card.TrimEnd('*')).ToArray();
                // Screens with no playable card or no turn timer are ignored, as is every screen
                // once the leader is known.
                if (playable.Length == 0 || c.Line(s, "Timer Text") == "" || leader != null) return;
                string table = c.Line(s, "table");
                // An empty table after a trick with one unspoiled heart means the client now on
                // turn won it and leads.
                if (table == "  table: " && trumper >= 0 && !spoiled) { leader = c; return; }
                // Any other empty table starts a fresh trick, so the heart bookkeeping is reset.
                if (table == "  table: ") { trumper = -1; spoiled = false; }
                string card = playable.FirstOrDefault(x => !x.StartsWith("Heart")) ?? playable[0];
                // The first seat able to throw a heart on a heartless trick does so and is
                // remembered; a later heart on that trick marks it spoiled.
                if (table != "  table: " && !table.Contains("Heart") && trumper < 0 && playable.FirstOrDefault(x => x.StartsWith("Heart")) is string heart)
                {
                    card = heart;
                    trumper = four.IndexOf(c);
                }
                else if (card.StartsWith("Heart") && trumper >= 0) spoiled = true;
                c.Send("click " + card, "click " + card);
            }));
            // The seat that trumped leads, and no other client has a playable card.
            Assert.Equal(trumper, four.IndexOf(leader));
            Assert.All(four.Where(c => c != leader), c => Assert.DoesNotContain("*", c.Line(c.Show(), "your hand")));
        }

        [Fact]
        public void AWholeGameThroughAutoPlayIsSavedOncePerSeatAndPlayedAgain()
        {
            List<Client> four = Join(4, 25);
            // Up to 900 s for every seat to save one finished game, with CallRung answering each
            // rung dialog.
            Assert.True(Until(four, (c, s) => c.Pref("Total_Games_Played") == "1", 900, CallRung));
            Assert.True(Until(four, (c, s) => s.Contains("Play Again"), 60));
            // Exactly two seats, one team, record a win; all clients show the same Team Tricks; a
            // winner holds 1375 coins and a loser 900.
            Assert.Equal(2, four.Count(c => c.Pref("Games_Won") == "1"));
            Assert.Single(four.Select(c => c.Line(c.Show(), "Team Tricks")).Distinct());
            Assert.All(four, c => Assert.Equal(c.Pref("Games_Won") == "1" ? "1375" : "900", c.Pref("Coins")));
            foreach (Client c in four) c.Send("click Play Again");
            Assert.True(Until(four, (c, s) => s.Contains(" cards") || s.Contains("your hand"), 120));
            // Play Again starts a new game without saving the first one again, so
            // Total_Games_Played stays 1.
            Assert.All(four, c => Assert.Equal("1", c.Pref("Total_Games_Played")));
        }

        [Fact]
        public void AloneInARoomTheWaitRunsOutBackToTheMenu()
        {
            Client alone = Join(1, 25)[0];
            // The waiting text with its "01:" time shows the countdown; once it runs out the host
            // is back in MenuScene.
            Assert.True(Until(new[] { alone }, (c, s) => s.Contains("Waiting For Players... | 01:"), 60));
            Assert.True(Until(new[] { alone }, (c, s) => s.Contains("== MenuScene"), 60));
            // Out of that room: joining again makes a room of its own that another player joins.
            alone.Send("click Multiplayer", "click Lahore", "click Join Game");
            Assert.True(Until(new[] { alone }, (c, s) => s.Contains("Player 1 Name: Asha"), 60));
            // Join adds a second client, Bilal, who joins Asha's new room.
            Client other = Join(1, 25)[1];
            Assert.True(Until(new[] { alone, other }, (c, s) => s.Contains("Name: Asha") && s.Contains("Name: Bilal"), 60));
        }

        [Fact]
        public void APlayerWhoLeavesEndsTheGameForTheOthers()
        {
            List<Client> four = Join(4, 4);
            Assert.True(Until(four, (c, s) => s.Contains("Hand 2: "), 240, CallRung));
            // The fourth seat quits once hands show; the other three record a played game and show
            // the result screen.
            four[3].Send("quit");
            List<Client> others = four.Take(3).ToList();
            Assert.True(Until(others, (c, s) => c.Pref("Total_Games_Played") == "1" && s.Contains("Result Name 1: "), 60));
        }

        [Fact]
        public void InvitedFriendsFindTheInvitersRoom()
        {
            Client inviter = SignIn(4);
            List<Client> friends = new[] { SignIn(4), SignIn(4), SignIn(4) }.ToList();
            // After Play With Friends and three Invite clicks, the saved room name is the invited
            // users' numbers joined by "?": 1002?1003?1004.
            inviter.Send("click Multiplayer", "click Lahore", "click Create Game", "click Play With Friends");
            Assert.True(Until(new[] { inviter }, (c, s) => s.Contains("Invite,"), 30));
            inviter.Send("click Invite", "click Invite", "click Invite");
            Assert.True(Until(new[] { inviter }, (c, s) => s.Contains("Waiting For Players"), 30));
            Assert.Equal("1002?1003?1004", inviter.Pref("RoomName"));
            Assert.True(Until(friends, (c, s) => s.Contains("== Rung"), 120, (c, s) =>
            {
                // Each friend accepts through "New Game Available" when it shows.
                if (s.Contains("New Game Available")) c.Send("click New Game Available");
            }));
            // All four clients, inviter included, then see a fourth player's name.
            Assert.True(Until(clients, (c, s) => s.Contains("Player 4 Name"), 60));
        }

        [Fact]
        public void APartnerOnlyInvitationBringsThePartnerIntoTheRoom()
        {
            Client inviter = SignIn(4), partner = SignIn(4);
            // Partner Only invites one user; the room name keeps three places, with 0 in the two
            // unused ones: 1002?0?0.
            inviter.Send("click Multiplayer", "click Lahore", "click Create Game", "click Select Partner", "click Partner Only");
            Assert.True(Until(new[] { inviter }, (c, s) => s.Contains("Invite,"), 30));
            inviter.Send("click Invite");
            Assert.True(Until(new[] { inviter }, (c, s) => s.Contains("Waiting For Players"), 30));
            Assert.Equal("1002?0?0", inviter.Pref("RoomName"));
            Assert.Equal("lahore", inviter.Pref("room_selected"));
            Assert.True(Until(new[] { partner }, (c, s) => s.Contains("== Rung"), 120, (c, s) =>
            {
                if (s.Contains("New Game Available")) c.Send("click New Game Available");
            }));
            Assert.True(Until(new[] { inviter, partner }, (c, s) => s.Contains("Name: Asha") && s.Contains("Name: Bilal"), 60));
        }
    }
}
