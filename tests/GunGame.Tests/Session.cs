using System;
using System.IO;
using System.Linq;
using GameServer;
using Player;

namespace GunGame.Tests
{
    /// <summary>One run of Player's host on a scene, with its own data folder and server stand-in.</summary>
    public sealed class Session : IDisposable
    {
        public readonly Host Host;
        public readonly string Data;

        public Session(string scene, string data = null, string[] debug = null, string testAccount = null)
        {
            // The screens are checked in English, whatever the machine's language.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            Data = data ?? Directory.CreateTempSubdirectory("gungame-test").FullName;
            Host = new Host(scene, null, Data, debug, testAccount);
        }

        public State Server { get { return Host.Server.State; } }
        public GameServer.Player Me { get { return Server.players[NetEngine.PlayerManager.Instance.SelfInfo.uid]; } }

        /// <summary>Carries out the commands and returns what the screen shows then.</summary>
        public string Do(params string[] commands)
        {
            foreach (string c in commands)
            {
                string output = Host.Do(c);
                if (output.Length > 0) throw new InvalidOperationException(c + ": " + output);
            }
            return Host.Show();
        }

        /// <summary>The text of the newest warning popup on the screen.</summary>
        public static string LastWarning(string screen)
        {
            const string Warning = "Canvas/Obj_Warning(Clone)/Panel_Pop_Warning(Clone)/text_warning: ";
            return screen.Split('\n').Last(l => l.StartsWith(Warning)).Substring(Warning.Length);
        }

        public void Dispose() { Host.Dispose(); }
    }
}
