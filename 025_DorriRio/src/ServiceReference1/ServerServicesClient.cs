namespace DorriRio.ServiceReference1
{
    /// <summary>The client of IServerServices (in Reference.cs), in the form of WebServicesClient.</summary>
    public class ServerServicesClient : System.ServiceModel.ClientBase<IServerServices>, IServerServices
    {
        public ServerServicesClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public string CommonMst(string spName, System.Xml.Linq.XElement parameter, string transType)
        {
            return base.Channel.CommonMst(spName, parameter, transType);
        }

        public string CommonMstForSync(string spName, System.Xml.Linq.XElement parameter, string transType)
        {
            return base.Channel.CommonMstForSync(spName, parameter, transType);
        }

        public System.Data.DataTable CommonList(string spName, System.Xml.Linq.XElement parameter, string transType)
        {
            return base.Channel.CommonList(spName, parameter, transType);
        }

        public string GetLandevelIpAddress(string fileName)
        {
            return base.Channel.GetLandevelIpAddress(fileName);
        }
    }
}
