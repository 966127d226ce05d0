using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Dice.Tests
{
    public class StartTests
    {
        private readonly StringWriter _output = new StringWriter();
        private TextWriter _log;

        // The server stand-in runs here; the player runs in its own process, as it is started by hand, so that the
        // engine's and the services' static state is its own.
        [Fact]
        public void GuestLogsInThroughThePlayerAndUnknownCommandsAreReported()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _log = TextWriter.Synchronized(_output);
            var stdout = Console.Out;
            Console.SetOut(_log);
            var server = GameServer.Program.Build(port);
            server.StartAsync().Wait();
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.Environment["http_proxy"] = "http://127.0.0.1:" + port;
            start.Environment["UNITY_PERSISTENT_DATA_PATH"] = Directory.CreateTempSubdirectory().FullName;
            var player = Process.Start(start);
            player.OutputDataReceived += (sender, line) => _log.WriteLine(line.Data);
            player.BeginOutputReadLine();
            try
            {
                Tap(player, "TutorialViewModel", "Skip");
                Tap(player, "LoginViewModel", "LoginAsGuest");
                // The guest account is made, and the session opens with the key it was given.
                Until("POST /users -> ok", () => { });
                Until("POST /device/open -> ok", () => { });

                Until("Unknown command: nosuchcommand", () => player.StandardInput.WriteLine("nosuchcommand 1"));
                player.StandardInput.Close();
                Assert.True(player.WaitForExit(10000) && player.ExitCode == 0);
            }
            finally
            {
                Console.SetOut(stdout);
                if (!player.HasExited)
                {
                    player.Kill(true);
                }
                server.StopAsync().Wait();
            }
        }

        // Taps until the screen on top has the button.
        private void Tap(Process player, string screen, string command)
        {
            Until("Tapped " + command + " on " + screen, () => player.StandardInput.WriteLine("tap " + screen + " " + command));
        }

        private void Until(string line, Action step)
        {
            Func<bool> seen = () => { lock (_log) return _output.ToString().Contains(line); };
            for (var start = DateTime.UtcNow; !seen() && DateTime.UtcNow - start < TimeSpan.FromSeconds(30); Thread.Sleep(300))
            {
                step();
            }
            Assert.True(seen(), "not seen: " + line);
        }
    }
}
