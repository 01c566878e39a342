// The start: plays the Unity player's and the launcher app's part. Commands come one a line from
// standard input, or from the file given as the first argument (README.md lists them).
using System;
using System.IO;

namespace GamesMedia.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            using (var session = HostSession.Start())
            {
                string line;
                while (!session.Finished && (line = input.ReadLine()) != null)
                {
                    try { session.Execute(line); }
                    catch (Exception e)
                    {
                        // A called method's own exception, with where it was thrown.
                        Exception inner = e.InnerException ?? e;
                        Console.WriteLine("[host] " + inner.GetType().Name + ": " + inner.Message + (e.InnerException != null ? " " + inner.StackTrace?.Split('\n')[0].Trim() : ""));
                    }
                }
            }
            return 0;
        }
    }
}
