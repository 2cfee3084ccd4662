using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace PlayerHost
{
    /// <summary>
    /// Runs the game client as the engine would: the boot scene with Main, then frames and the
    /// commands read from standard input, one a line (click PATH, type PATH TEXT, press PATH,
    /// release PATH, drag PATH DX DY, key KEYS, wait SECONDS, screen, quit). At the end of input it
    /// prints the screen and exits.
    /// Options: --streaming DIR (streaming assets, default src/StreamingAssets),
    /// --data DIR (the persistent data folder that keeps PlayerPrefs, default under the temp folder).
    /// Piped input runs one frame after each command, and `wait` runs 30 frames a second of game time
    /// (with a few real milliseconds after each, for the socket's replies). Typed
    /// input (a terminal) also runs frames at 30 a second while it waits for the next line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--streaming")
                {
                    Application.streamingAssetsPath = args[i + 1];
                }
                else if (args[i] == "--data")
                {
                    Application.persistentDataPath = args[i + 1];
                    Application.temporaryCachePath = System.IO.Path.Combine(args[i + 1], "cache");
                }
                else
                {
                    Console.Error.WriteLine("usage: Player [--streaming DIR] [--data DIR] < commands");
                    return 2;
                }
            }

            BootScene.Build();
            BootScene.Frame();
            bool quit = Console.IsInputRedirected ? RunPiped() : RunTyped();
            if (!quit)
            {
                Console.Write(UIScreen.Describe());
            }
            EngineLoop.SendToAll("OnApplicationQuit", null, false);
            Console.Out.Flush();
            // the game's socket threads must not keep the process alive
            Environment.Exit(0);
            return 0;
        }

        /// <summary>Commands in order, in game time only; true when the game or a command quit.</summary>
        static bool RunPiped()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!BootScene.Execute(line, Console.Out) || Application.quitRequested)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Frames at 30 a second of real time while waiting for the next typed line.</summary>
        static bool RunTyped()
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string l;
                while ((l = Console.ReadLine()) != null)
                {
                    lines.Add(l);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            while (!Application.quitRequested)
            {
                string line;
                if (lines.TryTake(out line, 1000 / BootScene.FramesPerSecond))
                {
                    if (!BootScene.Execute(line, Console.Out))
                    {
                        return true;
                    }
                }
                else if (lines.IsCompleted)
                {
                    return false;
                }
                else
                {
                    BootScene.Frame();
                }
            }
            return true;
        }
    }
}
