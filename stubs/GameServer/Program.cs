// Stand-in for the platform server, which cannot be had here: see PlatformServer.
using System;
using System.Threading;

namespace CyviNia.GamerGift.Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8099/";
            using (var server = new PlatformServer(prefix))
            {
                server.Start();
                Console.WriteLine("Stand-in platform server listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
