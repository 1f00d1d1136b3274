using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// Quitting ends the program, so it is tried on a game of its own, started as a person would
    /// start it and given keys through the X server.
    /// </summary>
    public class QuitTest
    {
        static string Xdotool(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("xdotool", arguments) { RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Trim();
            }
        }

        [Fact]
        public void EnterOnTheQuitBoxEndsTheProgram()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Game.dll") + "\"") { RedirectStandardOutput = true };
            using (Process game = Process.Start(start))
            {
                try
                {
                    string window = Xdotool("search --sync --onlyvisible --pid " + game.Id).Split('\n')[0];
                    Xdotool("windowactivate --sync " + window + " sleep 5");
                    // The save device, then Escape on the main menu and Enter on the quit box.
                    foreach (string key in new[] { "Return", "Escape", "Return" })
                        Xdotool("keydown " + key + " sleep 0.2 keyup " + key + " sleep 1.5");
                    Assert.True(game.WaitForExit(20000), "the game is still running");
                }
                finally
                {
                    if (!game.HasExited)
                        game.Kill();
                }
            }
        }
    }
}
