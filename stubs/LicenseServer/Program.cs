// Stand-in for the licence server: an HTTP listener at the address in the program's settings
// (appSettings LicenseServer) that refuses every activation.
using System;
using System.Configuration;
using System.Net;
using System.Threading;

namespace LicenseServer
{
    public static class Program
    {
        public static void Main()
        {
            Start(ConfigurationManager.AppSettings["LicenseServer"]);
            Console.WriteLine("Licence server stand-in: refusing every activation at " + ConfigurationManager.AppSettings["LicenseServer"]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(string address)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            listener.BeginGetContext(Refuse, listener);
        }

        private static void Refuse(IAsyncResult result)
        {
            HttpListener listener = (HttpListener)result.AsyncState;
            HttpListenerContext context = listener.EndGetContext(result);
            listener.BeginGetContext(Refuse, listener);
            context.Response.StatusCode = 403;
            context.Response.Close();
        }
    }
}
