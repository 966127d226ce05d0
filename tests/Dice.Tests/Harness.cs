using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using ProtoBuf.Meta;
using TorneVik.Common;
using Xunit;

namespace Dice.Tests
{
    // The server stand-in on a free 127.0.0.1 port, with the features named, and players started against it in their
    // own processes, each with its own persistent data, as the README runs them. The server's request log is kept.
    public sealed class Harness : IDisposable
    {
        private readonly StringWriter _serverLog = new StringWriter();
        private readonly TextWriter _stdout = Console.Out;
        private readonly WebApplication _server;
        private readonly List<Player> _players = new List<Player>();

        private static readonly TypeModel Model = new Dice.Client.Serializers();
        public readonly int Port;

        public Harness(params string[] features)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Console.SetOut(TextWriter.Synchronized(_serverLog));
            _server = GameServer.Program.Build(Port, features);
            _server.StartAsync().GetAwaiter().GetResult();
        }

        public string ServerLog
        {
            get { lock (_serverLog) return _serverLog.ToString(); }
        }

        public Player Start(string dataPath = null)
        {
            var player = new Player(Port, dataPath ?? Directory.CreateTempSubdirectory().FullName);
            _players.Add(player);
            return player;
        }

        // A new player, logged in as a new guest who keeps the suggested name, on the main menu: the application root,
        // which a new install takes.
        public Player Guest()
        {
            var player = Start();
            player.SkipTutorial();
            player.Tap("LoginViewModel", "LoginAsGuest");
            player.Until(() => player.Look().Contains("(_usernameViewModel)"), "the username dialog");
            player.Tap("LoginViewModel", "UpdateUsername");
            player.Until(() => player.Look().StartsWith("== ApplicationRootViewModel"), "the main menu");
            return player;
        }

        // A request of the client's own encoding straight to the server, with a session key or none; a Call<object>
        // gives the error alone.
        public Response<T> Call<T>(string verb, string path, object body, string sessionKey)
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(new System.Net.Http.HttpMethod(verb), "http://127.0.0.1:" + Port + "/" + path);
                if (body != null)
                {
                    var content = new MemoryStream();
                    Model.Serialize(content, body);
                    request.Content = new ByteArrayContent(content.ToArray());
                }
                if (sessionKey != null)
                {
                    request.Headers.Add("X-TorneVik-SessionToken", sessionKey);
                }
                var answer = client.Send(request).Content.ReadAsStream();
                return typeof(T) == typeof(object) ? new Response<T> { Error = ((Response)Model.Deserialize(answer, null, typeof(Response))).Error } : (Response<T>)Model.Deserialize(answer, null, typeof(Response<T>));
            }
        }

        public void Dispose()
        {
            foreach (var player in _players)
            {
                player.Dispose();
            }
            Console.SetOut(_stdout);
            _server.StopAsync().GetAwaiter().GetResult();
        }
    }

    public sealed class Player : IDisposable
    {
        private readonly Process _process;
        private readonly StringBuilder _log = new StringBuilder();
        private readonly StringBuilder _errors = new StringBuilder();
        private int _read;

        public readonly string DataPath;

        public Player(int port, string dataPath)
        {
            DataPath = dataPath;
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment["http_proxy"] = "http://127.0.0.1:" + port;
            start.Environment["OPENSSL_CONF"] = Path.Combine(AppContext.BaseDirectory, "openssl.cnf");
            start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataPath;
            _process = Process.Start(start);
            _process.OutputDataReceived += (sender, line) => { lock (_log) _log.AppendLine(line.Data); };
            _process.BeginOutputReadLine();
            _process.ErrorDataReceived += (sender, line) => { lock (_errors) _errors.AppendLine(line.Data); };
            _process.BeginErrorReadLine();
        }

        public string Log
        {
            get { lock (_log) return _log.ToString(); }
        }

        // What the player wrote to standard error: the game's warnings, errors and exceptions.
        public string Errors
        {
            get { lock (_errors) return _errors.ToString(); }
        }

        public void Send(string line)
        {
            _process.StandardInput.WriteLine(line);
        }

        // Waits for the text to be printed after what was read so far, sending the line again while it isn't, and
        // reads up to it; gives what was printed from there on.
        public string Until(string text, string line = null, int seconds = 30)
        {
            string found = null;
            Until(() =>
            {
                if (line != null)
                {
                    Send(line);
                    Thread.Sleep(200);
                }
                var log = Log;
                var at = log.IndexOf(text, _read, StringComparison.Ordinal);
                if (at < 0)
                {
                    return false;
                }
                found = log.Substring(at);
                _read = at + text.Length;
                return true;
            }, text, seconds);
            return found;
        }

        public void Until(Func<bool> done, string what, int seconds = 30)
        {
            for (var start = DateTime.UtcNow; !done(); Thread.Sleep(300))
            {
                Assert.True(DateTime.UtcNow - start < TimeSpan.FromSeconds(seconds), "not seen: " + what + "\n" + Log + "\n" + Errors);
            }
        }

        // Skips the tutorial once the landing screen is the screen on top: tapped before it has pushed itself onto the
        // view stack, it would push itself over the login screen.
        public void SkipTutorial()
        {
            OnTop("TutorialViewModel");
            Tap("TutorialViewModel", "Skip");
        }

        // Waits until the view is the screen on top.
        public void OnTop(string view)
        {
            Until("\n== " + view, "look", 60);
        }

        // Taps until the view shown has the button.
        public void Tap(string view, string command, string argument = null)
        {
            Until("Tapped " + command + " on " + view, "tap " + view + " " + command + (argument == null ? "" : " " + argument));
        }

        public void Type(string view, string field, string text)
        {
            Until("Typed " + text + " in " + field + " on " + view, "type " + view + " " + field + " " + text);
        }

        // What the display shows: what "look" prints, from its first line on.
        public string Look(string view = null)
        {
            _read = Log.Length;
            Send("look" + (view == null ? "" : " " + view));
            var block = Until("== ", null, 10);
            Thread.Sleep(300);
            block = Log.Substring(_read - 3);
            _read = Log.Length;
            return block.Trim();
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.StandardInput.Close();
                if (!_process.WaitForExit(5000))
                {
                    _process.Kill(true);
                }
            }
        }
    }
}
