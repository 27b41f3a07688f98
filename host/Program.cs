// The start: plays the engine's part. It opens the first scene, steps the frame loop in fixed
// frames of game time, passes typed commands to the game and prints the screen on `show`.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// One frame is always 1/30 s of game time. --speed changes only the real sleep between
        /// frames.
        /// </summary>
        public const float FrameTime = 1f / 30;

        public static int Main(string[] args)
        {
            // The defaults for each option. Later flag and value pairs in args override them.
            var options = new Dictionary<string, string> { ["--prefs"] = "prefs.json", ["--log"] = "player.log", ["--scene"] = "Splash", ["--speed"] = "1" };
            // Arguments are read in pairs, so an unpaired last argument is ignored.
            for (int i = 0; i + 1 < args.Length; i += 2) options[args[i]] = args[i + 1];
            PlayerPrefs.path = options["--prefs"];
            Debug.logPath = options["--log"];
            // Parsed with the invariant culture, so "0.5" reads the same everywhere. A speed of 0
            // or less skips the sleep entirely.
            float speed = float.Parse(options["--speed"], System.Globalization.CultureInfo.InvariantCulture);

            // A background thread reads stdin into a blocking queue so the frame loop never waits
            // on input. CompleteAdding marks the end of input.
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            // Setup registers the assets and scenes, and it has to run before LoadScene.
            Scenes.Setup();
            Engine.LoadScene(options["--scene"]);
            Console.WriteLine("scene " + Engine.SceneName + " (commands: click NAME, key escape, swipe left|right, wait SECONDS, show, quit)");
            // clock is game time in seconds, and waitUntil holds input back. For example, "wait 2"
            // at clock 1 sets waitUntil to 3, which is 60 frames with no command taken.
            float clock = 0, waitUntil = 0;
            while (!Engine.QuitRequested)
            {
                // As in the engine, a scene that has just opened runs its first frame (Start) before any input.
                if (clock >= waitUntil && Engine.Frame > Engine.SceneFrame)
                {
                    // IsCompleted is true only once CompleteAdding has run and the queue is empty,
                    // so the loop ends after the last line.
                    if (lines.IsCompleted) break;
                    // TryTake does not block, so the frame still steps when no line is waiting.
                    if (lines.TryTake(out string line))
                    {
                        // Splits at the first space only. "click Play Again" gives the verb click
                        // and the argument "Play Again".
                        string[] parts = line.Trim().Split(' ', 2);
                        string rest = parts.Length > 1 ? parts[1].Trim() : "";
                        if (parts[0] == "quit") break;
                        // wait runs no frame of its own. The loop keeps stepping until the clock
                        // catches up.
                        if (parts[0] == "wait") waitUntil = clock + float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture);
                        else Console.WriteLine(Command(parts[0], rest));
                    }
                }
                // Steps once on every pass whether or not a command ran, so at most one command is
                // taken per frame.
                Engine.Step(FrameTime);
                clock += FrameTime;
                // At speed 1 each frame sleeps 33 ms, and at speed 2 it sleeps 16 ms.
                if (speed > 0) Thread.Sleep((int)(FrameTime * 1000 / speed));
            }
            // Reached by quit, by the end of input or by Engine.QuitRequested, so prefs are
            // flushed on each of these.
            PlayerPrefs.Flush();
            return 0;
        }

        /// <summary>Runs one typed command and answers what the player sees of it.</summary>
        public static string Command(string verb, string argument)
        {
            switch (verb)
            {
                case "click": return Click(argument);
                case "key":
                    if (argument != "escape") return "unknown key " + argument;
                    Input.PressKey(KeyCode.Escape);
                    return "";
                case "swipe":
                    // Presses at mid-screen, steps one frame so the press is seen, then releases
                    // 300 units away. Any argument other than left counts as right.
                    var from = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                    Input.MouseDown(from);
                    Engine.Step(FrameTime);
                    Input.MouseUp(from + new Vector3(argument == "left" ? -300 : 300, 0, 0));
                    return "";
                case "show": return Show();
                default: return "unknown command " + verb;
            }
        }

        /// <summary>Active objects, less those moved off the screen and those under a rung card or
        /// dialog that has not been brought up yet (its "rung" clip not started).</summary>
        static IEnumerable<GameObject> Visible()
        {
            // Each transform is tested with Hidden, which walks up its parent chain.
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => !Hidden(g.transform));
        }

        static bool Hidden(Transform t)
        {
            Animator a = t.GetComponent<Animator>();
            // An object under a Rung Card controller hides itself and its children while the rung
            // flag is false.
            if (a != null && a.runtimeAnimatorController?.name == "Rung Card" && !a.GetBool("rung")) return true;
            // Anything past the top or right edge counts as hidden, and the OffScreen popups and
            // the invitation button start there.
            if (t.position.y > UnityEngine.Screen.height || t.position.x > UnityEngine.Screen.width) return true;
            // Hidden from a parent means hidden here too.
            return t.parent != null && Hidden(t.parent);
        }

        /// <summary>A click on the first active object of that name that takes it: a Button's
        /// onClick, else an enabled pointer-click handler. It is also a mouse press and release.</summary>
        public static string Click(string name)
        {
            // The press and release are sent before the lookup, so they happen even when no object
            // matches.
            var at = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            Input.MouseDown(at);
            Input.MouseUp(at);
            // Names repeat across panels (Yes, No, Sound, Play Again), so the first match in
            // FindObjectsOfType's order wins among the visible ones.
            GameObject g = Visible().FirstOrDefault(o => o.name == name && Clickable(o));
            if (g == null) return "nothing to click named " + name;
            Button button = g.GetComponent<Button>();
            // A Button runs only its onClick, and pointer-click handlers on the same object are
            // not called.
            if (button != null) button.onClick.Invoke();
            else
                foreach (IPointerClickHandler handler in g.GetComponents<MonoBehaviour>().Where(b => b.enabled && b is IPointerClickHandler).ToArray())
                    Engine.Guard(() => handler.OnPointerClick(new PointerEventData()));
            return "";
        }

        /// <summary>
        /// Returns "?" when no sprite is set.
        /// </summary>
        static string CardName(Image image) { return image.sprite == null ? "?" : image.sprite.name; }

        /// <summary>The renderer's stand-in: what the screen shows now.</summary>
        public static string Show()
        {
            // The header marks a timeScale of 0 as paused.
            var lines = new List<string> { "== " + Engine.SceneName + (Time.timeScale == 0 ? " (paused)" : "") };
            List<GameObject> visible = Visible().ToList();
            // Lists only enabled texts that are not empty, with each newline shown as " | ".
            foreach (Text text in visible.Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled && !string.IsNullOrEmpty(t.text)))
                lines.Add("  " + text.name + ": " + text.text.Replace("\n", " | "));
            GameObject hand = GameObject.Find("Hand");
            if (hand != null && hand.transform.childCount > 0)
                lines.Add("  your hand: " + string.Join(", ", hand.transform.Cast<Transform>().Select(c =>
                    c.name + (c.GetComponent<MyPlayer>() is MyPlayer p && p.enabled ? "*" : ""))));
            // The other three hands show only how many cards they hold.
            for (int i = 1; i <= 3; i++)
                if (GameObject.Find("Hand " + i) is GameObject other && other.transform.childCount > 0)
                    lines.Add("  Hand " + i + ": " + other.transform.childCount + " cards");
            GameObject tabletop = GameObject.Find("Tabletop");
            if (tabletop != null)
            {
                // A card is listed only when its sprite name equals its own name, such as "Heart
                // 7". A face-down card still has the Back sprite. Cards under a GatherCard or
                // WonCard controller are left out.
                var table = tabletop.transform.Cast<Transform>().Where(c => CardName(c.GetComponent<Image>()) == c.name && !Gathered(c)).Select(c => c.name);
                lines.Add("  table: " + string.Join(", ", table));
            }
            // A Rung image with a one-character sprite name is read as suit number 1..4, so "3"
            // gives Suits[2], Heart. The suit buttons' Images have no sprite and are skipped.
            foreach (Image rung in visible.Select(g => g.GetComponent<Image>()).Where(i => i != null && i.name.StartsWith("Rung") && i.sprite != null && i.sprite.name.Length == 1))
                lines.Add("  " + rung.name + ": " + Scenes.Suits[int.Parse(rung.sprite.name) - 1]);
            // Distinct, because several clickable objects share a name.
            lines.Add("  clickable: " + string.Join(", ", visible.Where(Clickable).Select(g => g.name).Distinct()));
            return string.Join(Environment.NewLine, lines);
        }

        static bool Gathered(Transform card)
        {
            RuntimeAnimatorController c = card.GetComponent<Animator>()?.runtimeAnimatorController;
            // Cards under GatherCard1..4 or WonCard1/WonCard2 count as collected.
            return c != null && (c.name.StartsWith("GatherCard") || c.name.StartsWith("WonCard"));
        }

        static bool Clickable(GameObject g)
        {
            Button b = g.GetComponent<Button>();
            // When there is a Button, it decides alone by being enabled and interactable.
            // Otherwise any enabled pointer-click handler makes the object clickable.
            return b != null ? b.enabled && b.interactable : g.GetComponents<MonoBehaviour>().Any(m => m.enabled && m is IPointerClickHandler);
        }
    }
}
