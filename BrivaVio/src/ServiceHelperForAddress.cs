using System;
using System.Xml.Linq;

namespace BrivaVio
{
    public class ServiceHelperForAddress
    {
        /// <summary>
        /// Built by the constructor; GetServiceIPAddress calls the service through it.
        /// </summary>
        public DorriRio.ServiceReference1.ServerServicesClient _client;

        public ServiceHelperForAddress()
        {
            this._client = new DorriRio.ServiceReference1.ServerServicesClient("BasicHttpBinding_IServerServices", "http://orders.example/ServerServices.svc");
        }

        /// <summary>
        /// Reads the IPAddress attribute from the root element of the service's XML reply; a null
        /// or empty reply, a missing attribute, a parse error or a failed call all give an empty
        /// string.
        /// </summary>
        public string GetServiceIPAddress()
        {
            string ipAddress = string.Empty;
            try
            {
                string xmlText = _client.GetLandevelIpAddress("Landevel_IP.txt");

                if(!string.IsNullOrEmpty(xmlText))
                {
                    XElement root = XElement.Parse(xmlText);

                    if (root.Attribute("IPAddress") != null)
                        ipAddress = root.Attribute("IPAddress").Value;

                }
            }
            catch
            {

            }
            return ipAddress;
        }

        public string AddExtentionsToIPAddress(string address)
        {
            return "http://" + address + ":59875/ServerServices.svc";
        }
    }
}
