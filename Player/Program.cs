// The start: dotnet run --project Player -- Game|Main [--server URL] [--data DIR] [--debug NAME,...] [--test-account NAME]
// then one command a line on stdin: click, toggle, type, send, tap, wait, show, quit.
using System;
using System.Collections.Generic;

namespace Player
{
    public static class Program
    {
        const string Usage = "usage: Player Game|Main [--server URL] [--data DIR] [--debug NAME,...] [--test-account NAME]";

        public static int Main(string[] args)
        {
            string scene = null, server = null, data = null, testAccount = null;
            List<string> debug = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--server") server = args[++i];
                else if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--debug") debug.AddRange(args[++i].Split(','));
                else if (args[i] == "--test-account") testAccount = args[++i];
                else scene = args[i];
            }
            if (scene == null)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            Host started;
            try { started = new Host(scene, server, data, debug, testAccount); }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine("error: " + e.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }
            using (Host host = started)
            {
                if (host.Server != null) Console.WriteLine("server stand-in at " + host.Server.BaseUrl);
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    try { Console.Write(host.Do(line)); }
                    catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
                }
            }
            return 0;
        }
    }
}
