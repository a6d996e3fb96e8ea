/*
 * Resolves the service URL the client should call. ServiceHelperForAddress asks a service at a
 * fixed address for an XML reply holding an IPAddress attribute, then wraps that address in an
 * http URL with a fixed port and path. If that fails, AddressesSession supplies the last endpoint
 * address found in the application's config file. Both lookups swallow every exception and return
 * an empty string instead, so the final result is empty when neither source yields an address.
 */
using System;
using System.Xml.Linq;
using System.IO;


namespace DorriRio
{
    public class ServiceHelperForAddress
    {
        public ServiceReference1.ServerServicesClient _client;
        public ServiceHelperForAddress()
        {
            // ClientBase takes its binding settings from the named endpoint configuration, which
            // must exist in the config file, while the remote address overrides the configured
            // one.
            _client = new ServiceReference1.ServerServicesClient("BasicHttpBinding_IServerServices", AddressesSession._landevelServerIPAdress);
        }
        public string GetResultFromLandevelDataBase()
        {
            string address = string.Empty;
            string serviceMethod = AddExtentionsToIPAddress(GetServiceIPAddress());

            if (!string.IsNullOrEmpty(serviceMethod) && serviceMethod.StartsWith("http")) address = serviceMethod;
            else address = AddressesSession.GetEndPointAddress();

            return address;
        }
        public string GetServiceIPAddress()
        { 
            string address = string.Empty;
            // A failed call, an unparsable reply or a missing attribute all leave the result
            // empty, which sends the caller to the config fallback.
            try
            {
                    string str1 = _client.GetLandevelIpAddress("Landevel_IP.txt");
                    if (!string.IsNullOrEmpty(str1))
                    {
                        XElement xele = XElement.Parse(str1);
                        if (xele.Attribute("IPAddress") != null) address = xele.Attribute("IPAddress").Value;
                    }
                
            }
            catch { }
            return address;
        }
        public string AddExtentionsToIPAddress(string address)
        {
            if (!string.IsNullOrEmpty(address)) {
                return "http://" + address + AddressesSession._serviceName;
            }
            else return string.Empty;
        }
    }
    public static class AddressesSession
    {
        public const string _ipAddressFileName = "Landevel_IP.txt";
        public const string _serviceName = ":59875/ServerServices.svc";
        public const string _landevelServerIPAdress = "http://services.example/ServerServices.svc";

        public static string _address;
        public static string GetEndPointAddress()
        {
            string address = string.Empty;
            try
            {

                // The path is the application base directory joined to a fixed config file name,
                // so it only resolves when the executable carries that name.
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "DorriRio.exe.config";
                FileInfo fInfo = new FileInfo(fileName);
                string text1 = fInfo.OpenText().ReadToEnd();
                XElement xele = XElement.Parse(text1);
                string ElementString = string.Empty;
                // All descendants of the config root are checked, and the last "endpoint" with
                // an address wins.
                foreach (XElement element in xele.Descendants())
                {
                    if (element.Name.ToString().Equals("endpoint"))
                    {
                        if (element.Attribute("address") != null) address = element.Attribute("address").Value;
                    }
                }
            }
            catch { }
            return address;
        }
    }
}
