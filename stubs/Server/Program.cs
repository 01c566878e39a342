// Server stand-in (not the real backend): run alone, `dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080`.
using System;

namespace GamesMedia.Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string urls = "http://127.0.0.1:5080";
            string dataDir = null;
            for (int i = 0; i < args.Length; i++)
            {
                string name = args[i], value = null;
                int eq = name.IndexOf('=');
                if (eq > 0) { value = name.Substring(eq + 1); name = name.Substring(0, eq); }
                else if (i + 1 < args.Length) value = args[i + 1];
                if (value != null && eq < 0 && (name == "--urls" || name == "--data")) i++;
                if (name == "--urls") urls = value;
                else if (name == "--data") dataDir = value;
            }
            // Only the port is taken: the stand-in listens on 127.0.0.1 whatever host is asked for.
            Uri first = new Uri(urls.Split(';')[0].Trim().Replace("*", "localhost").Replace("+", "localhost"));
            if (first.Host != "127.0.0.1" && first.Host != "localhost")
                Console.WriteLine("[server] listening on 127.0.0.1 only, not " + first.Host);
            using (ServerHandle server = ServerHost.Start(first.Port, dataDir, true))
            {
                Console.WriteLine("[server] " + server.BaseUrl + " data " + server.State.DataDir);
                server.WaitForShutdown();
            }
            return 0;
        }
    }
}
