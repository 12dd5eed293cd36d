/*
 * Starts Player.dll under dotnet exec as a child process and gives it the world, written to a temp
 * file, and a data folder, passed in GAME_DATA_DIR. The commands go in on standard input, and the
 * run's standard output comes back as Screen and its standard error as Log. Passing the dataDir of
 * an earlier run lets two runs share one folder.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
    /// <summary>
    /// Runs the Player (the host that starts the game) as its own process, with a fresh data folder,
    /// the given world and the given commands; gives back the screen and the log.
    /// </summary>
    public sealed class PlayerRun
    {
        public string Screen;
        public string Log;
        public int ExitCode;

        public static PlayerRun Start(string commands, string world = null, string dataDir = null)
        {
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.ArgumentList.Add("exec");
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            if (world != null)
            {
                var file = Path.Combine(Path.GetTempPath(), "world-" + Guid.NewGuid().ToString("N") + ".json");
                File.WriteAllText(file, world);
                info.ArgumentList.Add("--world");
                info.ArgumentList.Add(file);
            }
            // Without a dataDir, each run gets a new, empty folder of its own.
            info.Environment["GAME_DATA_DIR"] = dataDir ?? NewDataDir();
            using (var process = Process.Start(info))
            {
                // Both streams are read before any input is written or the wait begins, so the
                // child cannot block on a full pipe while the test waits for it to exit.
                var log = process.StandardError.ReadToEndAsync();
                var screen = process.StandardOutput.ReadToEndAsync();
                // Carriage returns are stripped so each command ends in a bare \n, even when the
                // test's text was written with Windows line endings.
                process.StandardInput.Write(commands.Replace("\r", ""));
                // Closing standard input marks the end of the commands.
                process.StandardInput.Close();
                // 120000 ms is two minutes; on timeout the whole process tree is killed before the
                // throw.
                if (!process.WaitForExit(120000))
                {
                    process.Kill(true);
                    throw new TimeoutException("the Player did not end");
                }
                return new PlayerRun { Screen = screen.Result, Log = log.Result, ExitCode = process.ExitCode };
            }
        }

        public static string NewDataDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
