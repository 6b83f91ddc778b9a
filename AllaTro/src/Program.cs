/*
 * Console entry point that reads the server URL, user, password and port settings and logs in
 * through MilestoneUtil. It then starts an HTTP server that prints the type, display name and id
 * of each received Alert, and finally stops the server and logs out.
 */
using System;
using TelleNia;

namespace AllaTro
{
    class Program
    {
        static void Main(string[] args)
        {
            // The first start writes these defaults into the registry, where they can be edited.
            string url = Util.LoadSetting(Util.MilestoneUrlKey, "localhost");
            string user = Util.LoadSetting(Util.MilestoneUser, "admin");
            string password = Util.LoadSetting(Util.MilestonePassword, "");
            int port = Util.LoadSetting(Util.ServerPort, 8080);

            MilestoneUtil.Login(url, user, password);

            var server = new HttpServer<Alert>();
            server.OnStatusChange = running => Console.WriteLine(running ? $"Listening on {server.HostName}" : "Stopped");
            server.OnRequest = (headers, alert, raw) => Console.WriteLine($"{alert.type} {alert.display_name} {alert.id}");
            server.OnError = ex => Console.WriteLine(ex.Message);
            server.Start(port);

            // Blocks on console input while the server keeps answering requests, so pressing Enter
            // leads to shutdown.
            Console.ReadLine();
            server.Stop();
            MilestoneUtil.Logout();
        }
    }
}
