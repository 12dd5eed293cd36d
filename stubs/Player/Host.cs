// The host's part, what the Unity player does for the game: it starts the server stand-in on a
// free loopback port, hands its address to the game through the setting GAME_SERVER, creates the
// game's start object (IxdeZo.GameManager), runs frames about thirty times a second and carries
// out the commands read from its input (show, click, type, wait, quit). Its output is the screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Stands in for the player's own loop. Frames run only between commands: one after each idle
    /// wait of about a thirtieth of a second, or during a command's RunFrames. The game therefore
    /// never advances while a line is being carried out.
    /// </summary>
    public static class Host
    {
        private const float FrameSeconds = 1f / 30f;

        public static int Main(string[] args)
        {
            return Run(args, Console.In, Console.Out);
        }

        public static int Run(string[] args, TextReader input, TextWriter output)
        {
            var world = Path.Combine(AppContext.BaseDirectory, "world.json");
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--world") world = args[i + 1];

            using (var host = Session.Start(world, output))
            {
                var lines = new BlockingCollection<string>();
                Task.Run(() =>
                {
                    string line;
                    while ((line = input.ReadLine()) != null) lines.Add(line);
                    lines.CompleteAdding();
                });
                while (!Engine.QuitRequested)
                {
                    if (!lines.TryTake(out var line, TimeSpan.FromMilliseconds(FrameSeconds * 1000)))
                    {
                        if (lines.IsCompleted) break;
                        host.RunFrames(0f);
                        continue;
                    }
                    if (line.Trim() == "quit") break;
                    host.Execute(line);
                }
            }
            return 0;
        }
    }

    /// <summary>The running game: its frames, and the player's commands on its screen.</summary>
    public sealed class Session : IDisposable
    {
        private readonly TextWriter _output;
        private readonly GameServer.Server _server;
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private double _lastFrame;

        private Session(GameServer.Server server, TextWriter output) { _server = server; _output = output; }

        /// <summary>Starts the server stand-in with that world, points the game at it and starts the game.</summary>
        public static Session Start(string worldFile, TextWriter output)
        {
            var server = GameServer.Server.Start(worldFile);
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
            var session = new Session(server, output);
            // The scene's object that the game finds by name: the floating combat text.
            new GameObject("UHUDText").AddComponent<UHUD.UHUDText>();
            new GameObject("GameManager").AddComponent<IxdeZo.GameManager>();
            session.RunFrames(0f);
            return session;
        }

        public void Dispose()
        {
            Engine.Reset();
            _server.Dispose();
        }

        /// <summary>Runs frames in real time for that many seconds (at least one frame).</summary>
        public void RunFrames(float seconds)
        {
            var end = _clock.Elapsed.TotalSeconds + seconds;
            do
            {
                var now = _clock.Elapsed.TotalSeconds;
                var wait = _lastFrame + 1.0 / 30 - now;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                now = _clock.Elapsed.TotalSeconds;
                // Each frame's delta is capped at 0.1 s, so after a 2-second stall game time moves
                // only 0.1 s, unlike the player's default cap of a third of a second. The sleep
                // above also holds frames to at most thirty a second.
                Engine.Frame((float)Math.Min(now - _lastFrame, 0.1));
                _lastFrame = now;
            } while (_clock.Elapsed.TotalSeconds < end && !Engine.QuitRequested);
        }

        public void Execute(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return;
            switch (parts[0])
            {
                case "show":
                    Show(parts.Length > 1 ? line.Trim().Substring(5).Trim() : null);
                    break;
                case "click":
                    var target = Find(parts.Length > 1 ? line.Trim().Substring(6).Trim() : "");
                    var button = target == null ? null : target.GetComponent<UIButton>();
                    if (button != null && !button.isEnabled) _output.WriteLine("disabled: " + parts[1]);
                    else if (target != null) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    break;
                case "type":
                    if (parts.Length < 2) { _output.WriteLine("usage: type PATH TEXT"); break; }
                    var field = Find(parts[1]);
                    var uiInput = field == null ? null : field.GetComponent<UIInput>();
                    var slider = field == null ? null : field.GetComponent<UISlider>();
                    float sliderValue = 0f;
                    if (field != null && uiInput == null && slider == null) _output.WriteLine("not an input or slider: " + parts[1]);
                    if (uiInput != null) { uiInput.value = parts.Length > 2 ? parts[2] : ""; uiInput.Submit(); }
                    else if (slider != null && (parts.Length < 3 || !float.TryParse(parts[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out sliderValue)))
                        _output.WriteLine("usage: type SLIDER NUMBER");
                    else if (slider != null) slider.value = sliderValue;
                    break;
                case "wait":
                    float seconds;
                    if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    { _output.WriteLine("usage: wait SECONDS"); break; }
                    RunFrames(seconds);
                    _output.Flush();
                    return;
                default:
                    _output.WriteLine("unknown command: " + parts[0] + " (show, click, type, wait, quit)");
                    break;
            }
            RunFrames(0f);
            _output.Flush();
        }

        private static IEnumerable<(GameObject go, string path)> Active()
        {
            foreach (var root in Engine.Roots.ToArray())
                foreach (var item in Walk(root, root.name))
                    yield return item;
        }

        private static IEnumerable<(GameObject, string)> Walk(GameObject go, string path)
        {
            if (!go.activeInHierarchy) yield break;
            yield return (go, path);
            foreach (Transform child in go.transform)
                foreach (var item in Walk(child.gameObject, path + "/" + child.name))
                    yield return item;
        }

        /// <summary>An object by its path from a root, or by the unique tail of that path; "PATH#N" is
        /// the Nth (from 1) of the objects that PATH names, such as the items of a list.</summary>
        public GameObject Find(string path)
        {
            var all = Active().ToList();
            var hash = path.LastIndexOf('#');
            int nth;
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out nth)) path = path.Substring(0, hash);
            else nth = 0;
            var exact = all.Where(a => a.path == path).ToList();
            var matches = exact.Count > 0 ? exact : all.Where(a => a.path.EndsWith("/" + path)).ToList();
            if (nth > 0 && nth <= matches.Count) return matches[nth - 1].go;
            if (matches.Count == 1) return matches[0].go;
            _output.WriteLine(matches.Count == 0 ? "no such object: " + path
                : "more than one object is " + path + ": " + string.Join(", ", matches.Select(m => m.path)));
            return null;
        }

        public void Show(string path)
        {
            IEnumerable<GameObject> tops;
            if (path != null)
            {
                var go = Find(path);
                if (go == null) return;
                tops = new[] { go };
            }
            else
            {
                tops = Engine.Roots.Where(r => r.activeInHierarchy && r.GetComponentsInChildren<UIWidget>().Length > 0).ToArray();
            }
            var text = new StringBuilder();
            foreach (var top in tops) Print(top, 0, text);
            _output.Write(text.ToString());
        }

        private static void Print(GameObject go, int depth, StringBuilder text)
        {
            if (!go.activeInHierarchy) return;
            text.Append(new string(' ', depth * 2)).Append(go.name);
            foreach (var c in go.GetComponents<MonoBehaviour>())
            {
                var reads = Reads(c);
                if (reads != null) text.Append("  ").Append(reads);
            }
            text.AppendLine();
            foreach (Transform child in go.transform) Print(child.gameObject, depth + 1, text);
        }

        /// <summary>What a person reads on a widget.</summary>
        private static string Reads(MonoBehaviour c)
        {
            if (!c.enabled) return null;
            if (c is UILabel label) return "\"" + label.text.Replace("\n", "\\n") + "\"";
            if (c is UIInput input) return "[" + input.value + "]";
            if (c is UISlider slider) return "slider:" + slider.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            if (c is UISprite sprite) return string.IsNullOrEmpty(sprite.spriteName) ? null : "sprite:" + sprite.spriteName;
            if (c is UITexture texture) return texture.mainTexture == null ? null : "texture:" + texture.mainTexture.name;
            if (c is UIButton button) return button.isEnabled ? null : "(disabled)";
            return null;
        }
    }
}
