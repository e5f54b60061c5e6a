using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using WebServices;
using Xunit;

// Forms, the registry and the language settings are shared by the tests: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class Helpers
    {
        /// <summary>Starts the web services stand-in on a free port and returns that port.</summary>
        public static int StartWebServices(out HttpListener server)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = WebServer.Start(port);
            return port;
        }

        /// <summary>Runs the given step on the next modal dialog, as a user answering it would.</summary>
        public static void WhenDialogShows(Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        timer.Stop();
                        answer(form);
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}
