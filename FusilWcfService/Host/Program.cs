// Host start of the WCF data service: the service's own host (IIS) is not here. The endpoint,
// the DBConnection string and the Logging level come from App.config.
using System;
using System.ServiceModel;
using System.Threading;

namespace FusilWcfService.Host
{
    public static class Program
    {
        public static void Main()
        {
            ServiceHost host = new ServiceHost(typeof(ServerServices));
            host.Open();
            Console.WriteLine("ServerServices at " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
