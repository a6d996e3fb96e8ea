// Stand-in for the GST e-invoice portal: starts EInvoiceServer on loopback.
// mono EInvoiceServer.exe [settings.json] [port] [public-key-file]
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading;

namespace EInvoiceServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string settingsFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server-settings.json");
            int port = args.Length > 1 ? int.Parse(args[1]) : 0;
            string keyFile = args.Length > 2 ? args[2] : "EInvPublicKey.xml";
            EInvoiceServer server = new EInvoiceServer(JsonConvert.DeserializeObject<ServerSettings>(File.ReadAllText(settingsFile)), port);
            File.WriteAllText(keyFile, server.PublicKeyXml);
            server.Start();
            Console.WriteLine("E-invoice stand-in listening on " + server.BaseAddress + "; public key in " + Path.GetFullPath(keyFile));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
