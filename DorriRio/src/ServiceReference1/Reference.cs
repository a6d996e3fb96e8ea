namespace DorriRio.ServiceReference1 {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IWebServices")]
    public interface IWebServices {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServices/GetAllReportsMethod", ReplyAction="http://tempuri.org/IWebServices/GetAllReportsMethodResponse")]
        System.Xml.Linq.XElement GetAllReportsMethod(string spName, string inputxele, string transType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServices/GetLicenseKey", ReplyAction="http://tempuri.org/IWebServices/GetLicenseKeyResponse")]
        string GetLicenseKey(string inputxele);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServices/GetLandevelIpAddressForWeb", ReplyAction="http://tempuri.org/IWebServices/GetLandevelIpAddressForWebResponse")]
        System.Xml.Linq.XElement GetLandevelIpAddressForWeb(string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServices/CommonMstForWeb", ReplyAction="http://tempuri.org/IWebServices/CommonMstForWebResponse")]
        System.Xml.Linq.XElement CommonMstForWeb(string spName, string inputxele, string transType);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WebServicesClient : System.ServiceModel.ClientBase<DorriRio.ServiceReference1.IWebServices>, DorriRio.ServiceReference1.IWebServices {
        
        public WebServicesClient() {
        }
        
        public WebServicesClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WebServicesClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebServicesClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebServicesClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Xml.Linq.XElement GetAllReportsMethod(string spName, string inputxele, string transType) {
            return base.Channel.GetAllReportsMethod(spName, inputxele, transType);
        }
        
        public string GetLicenseKey(string inputxele) {
            return base.Channel.GetLicenseKey(inputxele);
        }
        
        public System.Xml.Linq.XElement GetLandevelIpAddressForWeb(string fileName) {
            return base.Channel.GetLandevelIpAddressForWeb(fileName);
        }
        
        public System.Xml.Linq.XElement CommonMstForWeb(string spName, string inputxele, string transType) {
            return base.Channel.CommonMstForWeb(spName, inputxele, transType);
        }
    }
}

namespace DorriRio.ServiceReference1 {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IServerServices")]
    public interface IServerServices {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerServices/CommonMst", ReplyAction="http://tempuri.org/IServerServices/CommonMstResponse")]
        string CommonMst(string spName, System.Xml.Linq.XElement parameter, string transType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerServices/CommonMstForSync", ReplyAction="http://tempuri.org/IServerServices/CommonMstForSyncResponse")]
        string CommonMstForSync(string spName, System.Xml.Linq.XElement parameter, string transType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerServices/CommonList", ReplyAction="http://tempuri.org/IServerServices/CommonListResponse")]
        System.Data.DataTable CommonList(string spName, System.Xml.Linq.XElement parameter, string transType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerServices/GetLandevelIpAddress", ReplyAction="http://tempuri.org/IServerServices/GetLandevelIpAddressResponse")]
        string GetLandevelIpAddress(string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerServices/ExecuteSQLQuery", ReplyAction="http://tempuri.org/IServerServices/ExecuteSQLQueryResponse")]
        string ExecuteSQLQuery(string query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerServices/GetResultByXML", ReplyAction="http://tempuri.org/IServerServices/GetResultByXMLResponse")]
        string GetResultByXML(System.Xml.Linq.XElement inputXEle, string query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerServices/GetReportsResult", ReplyAction="http://tempuri.org/IServerServices/GetReportsResultResponse")]
        System.Data.DataTable GetReportsResult(string query);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServerServicesClient : System.ServiceModel.ClientBase<DorriRio.ServiceReference1.IServerServices>, DorriRio.ServiceReference1.IServerServices {
        
        public ServerServicesClient() {
        }
        
        public ServerServicesClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServerServicesClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string CommonMst(string spName, System.Xml.Linq.XElement parameter, string transType) {
            return base.Channel.CommonMst(spName, parameter, transType);
        }
        
        public string CommonMstForSync(string spName, System.Xml.Linq.XElement parameter, string transType) {
            return base.Channel.CommonMstForSync(spName, parameter, transType);
        }
        
        public System.Data.DataTable CommonList(string spName, System.Xml.Linq.XElement parameter, string transType) {
            return base.Channel.CommonList(spName, parameter, transType);
        }
        
        public string GetLandevelIpAddress(string fileName) {
            return base.Channel.GetLandevelIpAddress(fileName);
        }
        
        public string ExecuteSQLQuery(string query) {
            return base.Channel.ExecuteSQLQuery(query);
        }
        
        public string GetResultByXML(System.Xml.Linq.XElement inputXEle, string query) {
            return base.Channel.GetResultByXML(inputXEle, query);
        }
        
        public System.Data.DataTable GetReportsResult(string query) {
            return base.Channel.GetReportsResult(query);
        }
    }
}
