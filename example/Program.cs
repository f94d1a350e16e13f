using System;
using StubServer;
using UnityEngine;

namespace Example
{
    // The program's start, doing the host's (Unity's) part: registers the scenes, starts the game server
    // stand-in, opens the "Loader" scene, runs the player loop and reads typed commands, one a line.
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Host messages go straight to the console, so scene and server output appears in the
            // terminal.
            Host.Log += Console.WriteLine;
            Scenes.Register();
            if (Array.IndexOf(args, "--no-server") < 0)
            {
                GameServer server = GameServer.Start(Scenes.ServerHost, Scenes.ServerPort);
                int version = Array.IndexOf(args, "--server-version");
                // A --server-version flag with nothing after it is ignored, and clientVersion
                // keeps its value.
                if (version >= 0 && version + 1 < args.Length)
                {
                    server.clientVersion = args[version + 1];
                }
            }
            Host.LoadScene("Loader");
            Host.Step();
            string line;
            // The loop stops at end of input or once the host asks to quit. A FormatException or
            // ArgumentException from a command prints a message and the loop goes on; any other
            // exception leaves Main.
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                try
                {
                    Commands.Execute(line, Console.Out);
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException)
                {
                    Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
                }
            }
        }
    }
}
