using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    // One start of the program as the example does it: scenes, the server stand-in on a free port,
    // the "Loader" scene, then typed commands; every Debug.Log line is kept.
    public sealed class Play
    {
        /// <summary>
        /// Only the newest Play collects log lines, because the hook in the static constructor
        /// writes to this one static field. That shared state is why test parallelization is turned
        /// off for the assembly.
        /// </summary>
        static Play current;
        static Play() { Host.Log += line => current?.Log.Add(line); }

        public readonly List<string> Log = new List<string>();
        public readonly GameServer Server;

        public Play(string dataPath = null)
        {
            // Set before anything runs, so lines logged during startup land in this Play's Log.
            current = this;
            Host.Reset();
            // a new process: the scripts' static registries start empty
            GameManager.clearbtn.Clear();
            GameManager.clearBtn.Clear();
            GameManager.clearBtnC.Clear();
            GameManager.clearbtnJJ.Clear();
            GameManager.clearbtnCJJ.Clear();
            GameManager.clearbtnGLC.Clear();
            // A null path gives every Play its own empty data folder; Restart passes the old path
            // so saved data carries over.
            Application.persistentDataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
            Scenes.Register();
            // Port 0 lets the system choose a free port. The chosen port must reach Scenes before
            // the Loader scene is loaded.
            Server = GameServer.Start("127.0.0.1", 0);
            Scenes.ServerPort = Server.Port;
            Host.LoadScene("Loader");
            Host.Run(2);
        }

        // a new start of the program on the same device (PlayerPrefs kept)
        public Play Restart() => new Play(Application.persistentDataPath);

        public Play Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                // The commands' own output is thrown away; only Debug.Log lines are kept in Log.
                Commands.Execute(command, TextWriter.Null);
            }
            return this;
        }

        public Play LogIn(string name = "demo", string password = "demo")
        {
            return Do("type login/name " + name, "type login/password " + password, "click loginButton", "wait 1");
        }

        public GameObject Find(string path) => GameObject.Find(path);
        public bool Shown(string path) => Find(path) != null;
        public string Text(string path) => Find(path).GetComponent<Text>().text;
    }

    // the server's random: every room draws its results[index % count] (by default 8: JJ's "20", the king of hearts)
    public sealed class FixedRandom : System.Random
    {
        readonly int index;
        public FixedRandom(int index = 8) { this.index = index; }
        /// <summary>
        /// Every draw is index % maxValue. For example, FixedRandom(37).Next(38) gives 37 and
        /// FixedRandom(17).Next(10) gives 7.
        /// </summary>
        public override int Next(int maxValue) => index % maxValue;
    }
}
