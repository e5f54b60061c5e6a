// Stand-in for the outside web services: starts WebServer on 127.0.0.1 at the port given.
using System;
using System.Threading;

namespace WebServices
{
    public class Program
    {
        public static void Main(string[] args)
        {
            WebServer.Start(int.Parse(args[0]));
            Console.WriteLine("Web services stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
