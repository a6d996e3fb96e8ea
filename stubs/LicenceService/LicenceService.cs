// Stand-in for the maker's central licence web service (IWebServices of the set-up program,
// DorriRio), which can't be had. It answers on this machine, at the address that DorriRio's
// config names, and refuses every request: it gives no licence key, no address and no report,
// and answers each procedure with a refusal, which the set-up's screens take as "not done".
using System;
using System.ServiceModel;
using System.Xml.Linq;
using DorriRio.ServiceReference1;

namespace LicenceService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class RefusingWebServices : IWebServices
    {
        public XElement GetAllReportsMethod(string spName, string inputxele, string transType)
        {
            return Refusal();
        }

        public string GetLicenseKey(string inputxele)
        {
            return string.Empty;
        }

        public XElement GetLandevelIpAddressForWeb(string fileName)
        {
            return Refusal();
        }

        public XElement CommonMstForWeb(string spName, string inputxele, string transType)
        {
            return Refusal();
        }

        private static XElement Refusal()
        {
            return new XElement("Result", new XAttribute("Refused", "1"));
        }
    }

    public static class Program
    {
        /// <summary>Serves until Enter; the address may be given (default: DorriRio's config).</summary>
        public static void Main(string[] args)
        {
            Uri address = new Uri(args.Length > 0 ? args[0] : "http://localhost:59876/WebServices.svc");
            using (ServiceHost host = new ServiceHost(new RefusingWebServices()))
            {
                host.AddServiceEndpoint(typeof(IWebServices), new BasicHttpBinding(), address);
                host.Open();
                Console.WriteLine("Licence service stand-in, refusing every request, at " + address);
                Console.ReadLine();
            }
        }
    }
}
